/*
 * Serializable map role data that adds the texture names whose scan brings up this role.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class MapRoleInfo_XiaoHuangRen: MapRoleBaseInfo
{
    public MapRoleInfo_XiaoHuangRen() { }
    public string[] scanTextureNames;//扫到图片跳出小黄人
}
