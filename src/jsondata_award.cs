//抽奖
[System.Serializable]
public class jsondata_award
{
    public string msg;
    /// <summary>
    /// The prize details arrive as a nested object, whose class is also marked Serializable so a
    /// serializer can fill it.
    /// </summary>
    public jsondata_award_result result;
    public string flag;
}

[System.Serializable]
public class jsondata_award_result
{
    public string prizeName;
    public string prizeType;
    public int prizeId;
    public string url;
    public int orgId;
    public float prizeValue;

}
