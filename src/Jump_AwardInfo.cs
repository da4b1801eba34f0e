/*
 * Component holding an award's ID, name and description, all as strings.
 */
using UnityEngine;

/// <summary>
/// Jump_AwardInfo.
/// 用于读取奖励的内容
/// </summary>

[System.Serializable]
public class Jump_AwardInfo : MonoBehaviour
{

    public string awardID;
    public string awardName;
    public string awardInfo;
}
