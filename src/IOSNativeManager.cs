using UnityEngine;
using System.Runtime.InteropServices;



public class IOSNativeManager : NativeManager 
{
#if UNITY_IOS
    [DllImport("__Internal")]
    private static extern void IOS_SetUnityReceiver(string objName);
    [DllImport("__Internal")]
    private static extern void IOS_QuitPlug();
    [DllImport("__Internal")]
    private static extern void IOS_CallH5(string url);
#endif
    protected override void SetUnityReceiver()
    {
#if UNITY_IOS && !UNITY_EDITOR
        IOS_SetUnityReceiver(gameObject.name);
#endif
    }

    public override void QuitPlug(bool isExit = false)
    {
        SingletonBehaviour<LogicManager>.Instance.GoToState("Init");
#if UNITY_IOS && !UNITY_EDITOR
        IOS_QuitPlug();
#endif
    }

    public override void CallH5(string url)
    {
#if UNITY_IOS && !UNITY_EDITOR
        IOS_CallH5(url);
#endif
    }
}
