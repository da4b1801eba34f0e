/*
 * Stands in for the native side on Windows: init feeds a fixed JSON user record to the info
 * callback, and quitting closes the application.
 */
using UnityEngine;

public class WindowsNativeManager : NativeManager
{
    protected override void DoInit()
    {
        // base.DoInit is not called here, so SetUnityReceiver never runs on this platform.
        GetNativeInfo();
    }

    public override void GetNativeInfo()
    {
        string testStr = "10000000000";

        CallBack_NativeInfo("{\"token\":\"" + testStr + "\",\"vip\":\"1\",\"enterSceneID\":\"1001\",\"packageID\":\"com.test.map\"}");
    }

    public override void QuitPlug(bool isExit = false)
    {
        Application.Quit();
    }
}
