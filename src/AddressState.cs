/// <summary>
/// 宝箱的点击状态
/// </summary>
public enum AddressState
{
    toclicked = 1,
}
