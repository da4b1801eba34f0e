/// <summary>
/// 跳一跳用户自己排名的返回
/// </summary>
[System.Serializable]
public class Jump_jsondata_user
{
    public string flag;
    public Jump_RankInfo result;
}
