//资源包数据
public class Data_Bundle
{
    //资源包MD5码
    public string   bundle_md5;

    //资源包名字
    public string   bundle_name;

    //资源包大小
    public string   bundle_size;

    // 资源包网络路径
    public string   bundle_net_path;

    //资源包本地路径
    public string   bundle_local_path;

    //资源包真实名字
    public string   bundle_really_name;

    //是否为AR资源包
    public int      is_ardata;
}
//游戏资源数据
public class Game_Res
{
    //资源名字
    public string   res_name;

    //资源所在包名字
    public string   bundle_name;

    //资源所在包资源名字
    public string   bundle_res_name;
}
//消息位置和名字对应数据
public class Data_Msg
{
    //消息ID
    public int      msg_id;

    //消息位置
    public string   msg_url;
}
