/// <summary>
/// Plain data row for a map treasure entry, where every field is a string except the goods id array
/// and the integer cap on awards a player can receive.
/// </summary>
public class Data_MapTreasure
{
    public string data_maptreasure_id;
    public string data_maptreasure_name;
    public string data_maptreasure_perfab;

    public string data_maptreasure_type;

    public string data_maptreasure_bluestate;
    public string data_maptreasure_scanstate;
    public string[] data_maptreasure_gooodsId;
    public string data_maptreasure_scale;
    public string data_maptreasure_hint01;
    public string data_maptreasure_hint02;
    public string arTarget;
    public int maxAwardTime;        // 玩家发现后的最大获奖次数
}
