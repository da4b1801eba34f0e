/*
 * Serializable data classes for the game-ending response. It holds flag, msg and a result made of
 * a rank list and the player's own entry, each entry keeping customer id, rank id and total time
 * as strings.
 */
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public class jsondata_gameEnding
{
    public string flag;
    public jsondata_gameEnding_data result;
    public string msg;
}
[System.Serializable]
public class jsondata_gameEnding_data
{
    public List<gameEnding_rankList_data> rankList;
    public gameEnding_selfInfo_data selfInfo;
}
[System.Serializable]
public class gameEnding_selfInfo_data
{
    public string alltime;
    public string customer_id;
    public string rankId;
}
[System.Serializable]
public class gameEnding_rankList_data
{
    public string customer_id;
    public string rankId;
    public string alltime;
}
