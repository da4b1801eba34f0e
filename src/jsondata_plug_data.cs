using UnityEngine;

[System.Serializable]
public class jsondata_plug_data
{
    public string content;
    public int flag;
    public string msg;
    public jsondata_enter_plug_data result;
}


[System.Serializable]
public class jsondata_enter_plug_data
{
    /// <summary>
    /// 服务器初始化数据
    /// </summary>
    public string scene_info;

    /// <summary>
    /// 当前渠道
    /// </summary>
    public int channel_id;

    /// <summary>
    /// 服务器当前版本
    /// </summary>
    public int server_version;

    /// <summary>
    /// 用户id
    /// </summary>
    public string customerId;
}
