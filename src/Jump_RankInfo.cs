/// <summary>
/// 跳一跳排行榜的一行: 用户ID, 名次, 分数
/// </summary>
[System.Serializable]
public class Jump_RankInfo
{
    public string customer_id;
    public int rownum;
    public int score;
}
