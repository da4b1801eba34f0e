/// <summary>
/// 跳一跳排行榜的返回
/// </summary>
[System.Serializable]
public class Jump_jsondata_ranklist
{
    public string flag;
    public Jump_RankInfo[] result;
}
