/*
 * Holds the download and server base addresses plus the plugin settings record. gPlug_Conf starts
 * as a default json_plug_conf, and LoadConf replaces it whole with a record parsed from a
 * key-value text resource in the plug source. Any code that reads settings before LoadConf runs
 * sees the field initializers.
 */
using System;
using UnityEngine;


public class GameConfig
{
    //下载后台地址
    public static string    cDownAddress                = "http://plugin-resources.example/res/"; // 正式
    public static string    cServerAddress              = "http://203.0.113.10:8080/ZHBSManage"; // 测试

    public const string     cServerListAddress          = "http://203.0.113.20:6957";

    public static json_plug_conf gPlug_Conf = new json_plug_conf();

    public static void LoadConf()
    {
        // Loads the TextAsset named config from the config/ folder of the plug resources.
        // ReadKeyValue parses its text into a new record, which replaces the current one.
        TextAsset plugTxt = SingletonBehaviour<ResourceManager>.Instance.GetResource<TextAsset>(ResourceSource.plug, "config/", "config", true);
        gPlug_Conf = ReadKeyValue.Read<json_plug_conf>(plugTxt.text);
    }
}
/// <summary>
/// Serializable record of plugin settings. The initializers are the values in use before LoadConf
/// runs, for example seven download threads.
/// </summary>
[Serializable]
public class json_plug_conf
{
    //游戏渠道
    public int          channel_id              = 0;

    //服务器列表版本号
    public int          server_code_version     = 0;

    //底层功能版本号
    public int          sdk_code_version        = 0;

    //底层功能资源包版本号
    public int          sdk_bundle_version      = 0;

    //下载线程数量
    public int          downthread_count        = 7;

    //是否开启逻辑日志
    public bool         use_logiclog            = false;

    //是否显示包的版本号
    public bool         show_package_version    = false;

    //是否用原始包提供的最新资源包覆盖
    public bool         is_native_package       = true;

    //某些情况需要获取一次适配iOS的列表
    public bool         need_request_serverlist = true;
}
