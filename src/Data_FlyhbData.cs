/// <summary>
/// 飞行红包表(config/flyhb_data)的一行, 第一列为键; 读表后没有代码读取它的字段
/// </summary>
public class Data_FlyhbData
{
}
