/*
 * Serializable map role data with the same float activity id and capture difficulty fields.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class MapRoleInfo_HongBao : MapRoleBaseInfo
{
    public MapRoleInfo_HongBao() { }

    public float activityid;//对应的活动ID

    public float capturedifficulty;//捕获难度
}
