/// <summary>
/// Holds one row of the exchange table that DuihuanList looks up by string key.
/// </summary>
public class Data_Duihuan
{
    public string duihuan_id;
    public string duihuan_name;
    public string duihuan_res;
}
