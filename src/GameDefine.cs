/*
 * Names the resource list files for common and plugin bundles.
 */
using UnityEngine;

public class GameDefine
{
    /* 公共常量 */

    //通用资源列表
    public const string cCommonResourceBundle = "commonconf.txt";

    //插件资源列表
    public const string cPlugResourceBundle = "plugconf.txt";
}
