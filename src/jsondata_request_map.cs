/*
 * Reply that RequestMapRolesOK decodes: an int flag of 0 stops processing, and result groups role
 * infos into one list per category.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class jsondata_request_map
{
    public int flag;
    public string content;
    public string msg;

    public MapRoleInfos result;
}

[Serializable]
public class MapRoleInfos
{
    public List<MapRoleInfo_Shop> store;
    public List<MapRoleInfo_Dragon> Wizard;
    public List<MapRoleInfo_Cat> Chest;
    public List<MapRoleInfo_HongBao> flyhb;
    public List<MapRoleInfo_Qiu> wallball;
    public List<MapRoleInfo_XiaoHuangRen> yellowrace;
    /// <summary>
    /// Every list's element type must derive from MapRoleBaseInfo, or CreateRoles will not accept
    /// it.
    /// </summary>
    public List<MapRole_qiqiu> qiqiu;
    public List<MapRoleBaseInfo> jump;
}
