/*
 * Serializable map role data with a float activity id and a float capture difficulty.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class MapRole_qiqiu : MapRoleBaseInfo
{
    public MapRole_qiqiu() { }

    public float activityid;//对应的活动ID

    public float capturedifficulty;//捕获难度
}
