/// <summary>
/// 跳一跳的奖励信息: 库存里是奖励ID和数量, 上传奖励的返回里是奖励ID和获得的值
/// </summary>
[System.Serializable]
public class Jump_jsondata_Awardinfo
{
    public int prizeID;
    public int count;
    public int value;
}
