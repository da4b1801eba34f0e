[System.Serializable]
public class ConfigData_Activity
{
    /// <summary>
    /// 活动Id
    /// </summary>
    public int id;
    /// <summary>
    /// 活动名称
    /// </summary>
    public string name;
    /// <summary>
    /// 活动简介量
    /// </summary>
    public string brief;
    /// <summary>
    /// 活动图标
    /// </summary>
    public string icon;
    /// <summary>
    /// 活动海报
    /// </summary>
    public string poster;
    /// <summary>
    /// 规则文本
    /// </summary>
    public string ruleText;
    /// <summary>
    /// 奖励文本
    /// </summary>
    public string awardText;
    /// <summary>
    /// 参加活动文本
    /// </summary>
    public string joinText;
    /// <summary>
    /// 显示活动详细信息窗口名
    /// </summary>
    public string detailPanel;
    /// <summary>
    /// 显示距离
    /// </summary>
    public float distance;
}
