/*
 * Draws a bar along the bottom of the screen with a frame-rate estimate and version numbers from
 * GameConfig.gPlug_Conf; GlobalManager adds it only when show_package_version is set.
 */
using UnityEngine;
/// <summary>
/// 基础包显示管理器
/// </summary>
public class PackageShowManager : SingletonBehaviour<PackageShowManager>
{
    /// <summary>
    /// 帧率
    /// </summary>
    private int FPS_count = 0;
    /// <summary>
    /// 计时
    /// </summary>
    private float Time_count = 0;
    /// <summary>
    /// Shown until the first full second has been measured.
    /// </summary>
    private int FPS = 60;
    void Update()
    {
       FPS_count++;
        Time_count += Time.deltaTime;
        // Frames are counted until at least one second has passed, e.g. 59 frames over 1.01 s
        // gives FPS 59; the surplus time is dropped on reset.
        if(Time_count >= 1)
        {
            FPS = FPS_count;
            FPS_count = 0;
            Time_count = 0;
        }
    }
    void OnGUI()
    {
        string message = "@FPS :" + FPS.ToString();
        if (GameConfig.gPlug_Conf.need_request_serverlist)
        {
            message += ",渠道ID:" + GameConfig.gPlug_Conf.channel_id;
        }
        message += ",服务器代码版本:" + GameConfig.gPlug_Conf.server_code_version;
        message += ",SDK代码版本:" + GameConfig.gPlug_Conf.sdk_code_version;
        message += ",SDK资源版本:" + GameConfig.gPlug_Conf.sdk_bundle_version;

        GUIStyle style = new GUIStyle(GUI.skin.box);
        style.alignment = TextAnchor.MiddleCenter;
        style.fontSize = 22;
        GUI.Box(new Rect(-2, Screen.height - 60, Screen.width + 4, 60), message,style);
    }
}
