/*
 * Serializable data classes for a rank response: flag, msg, content and a list of id, customerId
 * and score string entries.
 */
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public class jsondata_rank
{
    public string msg;
    public List<jsondata_rank_data> result;
    public string flag;
    public string content;
}

[System.Serializable]
public class jsondata_rank_data
{
    public string id;
    public string customerId;
    public string score;
}
