/*
 * Holds fixed notice texts shown to the user for network errors, server maintenance, exit
 * confirmation, a full disk, a missing activity and failed record sending.
 */
using UnityEngine;

public class Const_Notice
{
    public const string cNetError = "网络异常,请检查网络,重试!";

    public const string cServerError = "服务器正在维护,请稍后重试!";

    public const string cExitPlug = "是否退出程序?";

    public const string cDownError = "磁盘空间已满,请先清理磁盘!";

    public const string cEnterGameError = "活动不存在!";

    public const string cNotNet = "网络未开启,请先检查网络!";

    public const string cNetError2 = "网络异常,发送记录失败\n请检查网络,重试!";
}
