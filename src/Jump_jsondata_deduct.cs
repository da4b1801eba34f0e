/// <summary>
/// 跳一跳复活价格的返回
/// </summary>
[System.Serializable]
public class Jump_jsondata_deduct
{
    public string flag;
    public string msg;
    /// <summary>
    /// Jump_HttpManager stores this result without checking flag.
    /// </summary>
    public Jump_DeductCount result;
}
