/*
 * Serializable map role data for the shop, adding no fields to MapRoleBaseInfo.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class MapRoleInfo_Shop : MapRoleBaseInfo
{
    public MapRoleInfo_Shop() { }
}
