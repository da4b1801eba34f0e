/*
 * Classes shaped for JsonUtility to parse server replies: a rank list, shard ownership, a shard
 * gain result and a scan draw result. Each one carries flag and msg strings next to its payload.
 */
using System.Collections.Generic;

[System.Serializable]
//排行榜Json数据格式
public class wallball_json_rank
{
    public string msg;
    public List<wallball_json_rank_data> result;
    public string flag;
    public string content;
}

[System.Serializable]
public class wallball_json_rank_data
{
    public string id;

    public string customerId;

    public string score;
}

//--------------------这几个类用来实现碎片数据解析--------------
[System.Serializable]
public class wallball_json_chip_info
{
    public string flag;
    public string msg;
    public wallball_json_chip_single result;
}
[System.Serializable]
public class wallball_json_chip_single
{
    /// <summary>
    /// JsonUtility matches fields by name, so these names must equal the JSON keys. The summon
    /// window treats a value of 1 as owned.
    /// </summary>
    public int Shard_01;
    public int Shard_02;
    public int Shard_03;
    public int Shard_04;
    public int Shard_05;
    public int Shard_06;
    public int Shard_07;
    public int Shard_08;
    public int Shard_09;
    /// <summary>
    /// Builds a new dictionary on every call, mapping key "n" to Shard_0n for n from 1 to 9.
    /// </summary>
    public Dictionary<string, int> get_Chip_map()
    {
        Dictionary<string, int> chip_map=new Dictionary<string, int>();
        chip_map.Add("1",Shard_01);
        chip_map.Add("2", Shard_02);
        chip_map.Add("3", Shard_03);
        chip_map.Add("4", Shard_04);
        chip_map.Add("5", Shard_05);
        chip_map.Add("6", Shard_06);
        chip_map.Add("7", Shard_07);
        chip_map.Add("8", Shard_08);
        chip_map.Add("9", Shard_09);

        return chip_map;
    }
}
//------------------这几个类用来实现获得碎片数据解析------------
[System.Serializable]
public class wallball_json_get_chip
{
    public int result;
    public string flag;
    public string msg;
}

[System.Serializable]
//这几个类用来实现扫描后的数据解析
public class wallball_json_chip_draw
{
    public string result;
    public string flag;
    public string msg;
}
