/*
 * Small platform, clock and network helpers; GetPlatformString maps the running platform to a
 * folder name.
 */
using System;
using UnityEngine;

/// <summary>
/// 游戏辅助方法
/// </summary>
public class GameHelper
{
    public static RuntimePlatform GetPlatform()
    {
        return Application.platform;
    }

    /// <summary>
    /// 资源包路径中的平台文件夹名
    /// </summary>
    public static string GetPlatformString()
    {
        RuntimePlatform platform = GetPlatform();
        if (platform == RuntimePlatform.Android)
            return "Android";
        // Only Android and iPhone get their own names; every other platform, the editor included,
        // falls back to "Windows".
        if (platform == RuntimePlatform.IPhonePlayer)
            return "iOS";
        return "Windows";
    }

    public static string GetSysTime(string format)
    {
        // Uses local time with a .NET format string, so "HH:mm" gives "14:05" at 2:05 pm.
        return DateTime.Now.ToString(format);
    }

    public static bool IsNetWorkEnable()
    {
        // Any reachability other than NotReachable counts as enabled, whether carrier data or
        // local network.
        return Application.internetReachability != NetworkReachability.NotReachable;
    }
}
