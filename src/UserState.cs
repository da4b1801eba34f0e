/// <summary>
/// 用户办卡状态(与银行面板中的状态码相同)
/// </summary>
public enum UserState
{
    /// <summary>
    /// Explicit values let an int status code cast straight to UserState.
    /// </summary>
    NotBinding = 10000,
    None = 10001,
    Qualified = 10002,
    Unqualified = 10003,
}
