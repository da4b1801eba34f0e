/// <summary>
/// 跳一跳的排行榜数据: 全省/全市的排行榜和用户自己的排名
/// </summary>
public class Jump_RankInfoMix
{
    /// <summary>
    /// Each of these fields stays null when its request failed during a rank refresh.
    /// </summary>
    public Jump_jsondata_ranklist province_Rank;
    public Jump_jsondata_ranklist city_Rank;
    public Jump_jsondata_user province_info;
    public Jump_jsondata_user city_info;
}
