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
    public int Shard_01;
    public int Shard_02;
    public int Shard_03;
    public int Shard_04;
    public int Shard_05;
    public int Shard_06;
    public int Shard_07;
    public int Shard_08;
    public int Shard_09;
    public Dictionary<string, int> get_Chip_map()
    {
        Dictionary<string, int> Map_o=new Dictionary<string, int>();
        Map_o.Add("1",Shard_01);
        Map_o.Add("2", Shard_02);
        Map_o.Add("3", Shard_03);
        Map_o.Add("4", Shard_04);
        Map_o.Add("5", Shard_05);
        Map_o.Add("6", Shard_06);
        Map_o.Add("7", Shard_07);
        Map_o.Add("8", Shard_08);
        Map_o.Add("9", Shard_09);

        return Map_o;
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
