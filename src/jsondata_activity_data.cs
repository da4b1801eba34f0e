/*
 * Serializable record of one activity entry; Clone copies every field from another instance into
 * this existing one.
 */
using UnityEngine;

[System.Serializable]
public class jsondata_activity_data
{
    public jsondata_activity_data()
    {
        
    }

    public int activityId;
    public int gameId;
    public int operatingPositionNo;
    public string gameName;
    public string gameSourceName;
    public string mouldName;
    public string activityData;

    /// <summary>
    /// The argument must not be null; all seven fields are copied by value or reference.
    /// </summary>
    public void Clone(jsondata_activity_data data)
    {
        this.activityId = data.activityId;
        this.gameId = data.gameId;
        this.operatingPositionNo = data.operatingPositionNo;
        this.gameName = data.gameName;
        this.gameSourceName = data.gameSourceName;
        this.mouldName = data.mouldName;
        this.activityData = data.activityData;
    }
}
