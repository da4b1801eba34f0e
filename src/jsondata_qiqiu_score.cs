/*
 * Serializable data classes for a score response: flag, msg, content and one result holding id and
 * score as strings.
 */
using UnityEngine;

[System.Serializable]
 public class jsondata_qiqiu_score
{
    public string msg;
    public jsondata_qiqiu_score_data result;
    public string flag;
    public string content;
}

[System.Serializable]
public class jsondata_qiqiu_score_data
{
    public string id;
    public string score;
}
