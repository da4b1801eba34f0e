/*
 * Bridges the game to the Android host activity: initialisation fetches the current activity from
 * UnityPlayer, and each override forwards its call to a same-named Java method on it.
 */
using UnityEngine;


public class AndoridNativeManager : NativeManager
{
    private AndroidJavaClass mAndroidJC;
    private AndroidJavaObject mAndroidJO;
    protected override void DoInit()
    {
        mAndroidJC = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        mAndroidJO = mAndroidJC.GetStatic<AndroidJavaObject>("currentActivity");
        // The base init calls SetUnityReceiver, which uses mAndroidJO, so the activity must be
        // fetched before this call.
        base.DoInit();
    }

    protected override void SetUnityReceiver()
    {
        mAndroidJO.Call("SetUnityReceiver", gameObject.name);
    }

    public override void QuitPlug(bool isExit = false)
    {
        mAndroidJO.Call("QuitPlug",isExit);
    }

    public override void CallH5(string url)
    {
        mAndroidJO.Call("CallH5", url);
    }
}
