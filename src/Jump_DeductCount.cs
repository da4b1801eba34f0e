using System.Collections.Generic;

/// <summary>
/// 跳一跳的复活价格: times 每次复活的价格, arr 本用户每次复活要花的货币("0" 为会员免费), type 货币类型(奖励配置表的ID)
/// </summary>
[System.Serializable]
public class Jump_DeductCount
{
    public List<int> times;
    public string[] arr;
    public int type;
}
