/*
 * Serializable map role data that extends MapRoleBaseInfo with one articleid string.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class MapRoleInfo_Cat : MapRoleBaseInfo
{
    public MapRoleInfo_Cat() { }
    public string articleid;//用到的道具物品
}
