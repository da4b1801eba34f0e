/// <summary>
/// 红包奖励表(config/award)的一行, 第一列 award_id 为键
/// </summary>
public class Data_Award
{
    /// <summary>
    /// 字段名称：奖励id
    /// </summary>
    public int award_id;

    /// <summary>
    /// 字段名称：奖励预制(prefab/award/下的名称)
    /// </summary>
    public string award_res;

    /// <summary>
    /// 字段名称：奖励类型 1:没有奖励 2:数值奖励 3:邮寄 4:网页 5:H5
    /// </summary>
    public string award_type;

    /// <summary>
    /// 字段名称：奖励描述({0}为奖励数值)
    /// </summary>
    public string award_desc;

    /// <summary>
    /// 字段名称：描述图片的地址
    /// </summary>
    public string award_desc_url;
}
