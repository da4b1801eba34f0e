public class Data_QiqiuAward
{
    /// <summary>
    /// 字段名称：奖励id
    /// </summary>
    public string award_id;

    /// <summary>
    /// 字段名称：物品Id
    /// </summary>
    public int award_itemId;

    /// <summary>
    /// 字段名称：奖励图王土
    /// </summary>
    public string award_res;

    /// <summary>
    /// 字段名称：物品描述
    /// </summary>
    public string award_desc;
}
