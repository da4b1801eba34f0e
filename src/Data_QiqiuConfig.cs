public class Data_QiqiuConfig
{
    /// <summary>
    /// 字段名称：Id
    /// </summary>
    public int id;

    /// <summary>
    /// 字段名称：增加时间
    /// </summary>
    public int addTimeCount;

    /// <summary>
    /// 字段名称：每秒气球
    /// </summary>
    public int oneSecondsCount;

    /// <summary>
    /// 字段名称：时间
    /// </summary>
    public int timeCount;

    /// <summary>
    /// 字段名称：魔力时间
    /// </summary>
    public int skillTime;

    /// <summary>
    /// 字段名称：冻结时间
    /// </summary>
    public int skillIceTime;
}
