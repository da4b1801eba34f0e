/// <summary>
/// Plain data row of two public integer rate fields, no behaviour.
/// </summary>
public class Data_Bag_Argment {
    public int baseCatchRate;           // 基础捕获率
    public int randomCatchRate;         // 随机捕获率
}
