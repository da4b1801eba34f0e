/*
 * Serializable map role data that adds an activity id and a capture difficulty, both as floats.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class MapRoleInfo_Dragon : MapRoleBaseInfo
{
    public MapRoleInfo_Dragon() { }

    public float activityid;//对应的活动ID

    public float capturedifficulty;//捕获难度
}
