/// <summary>
/// 对象池里的奖励物体(表 "award")
/// </summary>
public class Jump_Award : Jump_AwardAbstract
{
}
