/*
 * Bootstraps the app's global services: on init it attaches the manager components to its own
 * GameObject, loads the config, picks a native bridge and optionally the version overlay, then
 * keeps the object alive across scene loads. Each frame it ticks the sound and message managers,
 * and on focus changes it lets OpcodeManager save or trim the action log. Exiting goes through a
 * confirm dialog that sends the action log, and the send callbacks then call OnPlugRelease to drop
 * the user info and quit through the native manager.
 */
using UnityEngine;

public class GlobalManager : SingletonBehaviour<GlobalManager>
{
    protected override void DoInit()
    {
        AddGlobalComponent();
        DontDestroyOnLoad(this.gameObject);
    }

    void Update()
    {
        SingletonBehaviour<SoundManager>.Instance.OnUpdate(Time.deltaTime);
        SingletonBehaviour<MessageManager>.Instance.OnUpdate(Time.deltaTime);
    }
    void AddGlobalComponent()
    {
        gameObject.AddComponent<EncryManager>();
        gameObject.AddComponent<MessageManager>();
        gameObject.AddComponent<ResourceManager>();
        gameObject.AddComponent<UIManager>();
        gameObject.AddComponent<LogicManager>();
        gameObject.AddComponent<GloSceneManager>();
        gameObject.AddComponent<SoundManager>();
        gameObject.AddComponent<OpcodeManager>();
        gameObject.AddComponent<PlugStateManager>();
        gameObject.AddComponent<WebManager>();
        // Config is loaded after the components are added but before AddNativeManager and
        // AddShowPackageLabel, both of which read GameConfig.gPlug_Conf.
        GameConfig.LoadConf();
        AddNativeManager();
        AddShowPackageLabel();
    }
    void AddNativeManager()
    {
        // Non-native packages always get the Windows manager; native ones choose by platform,
        // falling back to Windows for anything other than iPhone or Android.
        if (!(GameConfig.gPlug_Conf.is_native_package))
        {
            gameObject.AddComponent<WindowsNativeManager>();
        }
        else
        {
            RuntimePlatform target_platform = GameHelper.GetPlatform();
            if (target_platform == RuntimePlatform.IPhonePlayer)
                gameObject.AddComponent<IOSNativeManager>();
            else if (target_platform == RuntimePlatform.Android)
                gameObject.AddComponent<AndoridNativeManager>();
            else
                gameObject.AddComponent<WindowsNativeManager>();
        }
    }
    void AddShowPackageLabel()
    {
        if (GameConfig.gPlug_Conf.show_package_version)
        {
            gameObject.AddComponent<PackageShowManager>();
        }
    }


    /// <summary>
    /// 游戏主动退出程序
    /// </summary>
    public void ExitPlug()
    {
        SingletonUI<NoticePanel>.Instance.Open("是否退出程序?",
            () =>
            {

                SingletonBehaviour<OpcodeManager>.Instance.SendOperate();
            },
            () =>
            {
                SingletonUI<NoticePanel>.Instance.Close();
            });
    }

    /// <summary>
    /// 游戏结束以后处理内容(*** 退出游戏时执行 ***)
    /// </summary>
    public void OnPlugRelease()
    {
        /*退出游戏*/
        Singleton<GlobalDataManager>.Instance.global_user_info = null;
        SingletonBehaviour<NativeManager>.Instance.QuitPlug(true);
        Debug.Log("------------------------------------退出程序");
    }
    void OnApplicationFocus(bool focus)
    {
        SingletonBehaviour<OpcodeManager>.Instance.OnFocusRecord(focus);
    }
}
