/*
 * JsonUtility target for award-list replies: flag and msg, plus the list of award entries.
 */
using System.Collections.Generic;

/// <summary>
/// 跳一跳奖励列表的返回(奖励库存, 上传奖励)
/// </summary>
[System.Serializable]
public class Jump_jsondata_requstAwardinfo
{
    public string flag;
    public string msg;
    public List<Jump_jsondata_Awardinfo> result;
}
