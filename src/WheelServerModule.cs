/*
 * Handles the wheel's two server calls for the current customer, both DES-encrypted.
 * AskRewardInterfaceSever reports a drawn award id, and its reply handling reacts only to failure,
 * by opening the error popup. AskCommandInterfaceServer sends a redeem code and keeps the wheel's
 * award list and counter label. On success it appends the returned award id, refreshes the count
 * and shows a success popup that closes itself after three seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class WheelServerModule : SingletonBehaviour<WheelServerModule>
{

    private GameObject              map_wheel_command_success;

    /// <summary>
    /// Same list object as the wheel's itme, so adding here changes the wheel's remaining draws.
    /// </summary>
    private System.Collections.Generic.List<int> m_Item;
    private Text                    m_TimeText;

    //请求使用奖品
    public void AskRewardInterfaceSever(int awardId)
    {
        SingletonBehaviour<MessageManager>.Instance.HttpSend("/game/useAward?customerId;awardId", AskRewardInterfaceOK, AskRewardInterfaceError, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID, awardId);
    }

    void AskRewardInterfaceOK(HttpRespondData data)
    {

        string result = SingletonBehaviour<EncryManager>.Instance.Decrypt(data.respond, EncryType.DES);
        jsondataAward_Interface jsonData = JsonUtility.FromJson<jsondataAward_Interface>(result);

        // The wheel has already removed the award locally; a failed report only shows the error
        // popup.
        if (!jsonData.flag.Equals("1"))
        {
            SingletonBehaviour<UIManager>.Instance.OpenUI<ServerError>("map_wheel_spinthewheel_servererror", ResourceSource.lobby, Anchor.Center_Center, UILayer.Top, false);
        }
        
    }

    void AskRewardInterfaceError(HttpRespondData data)
    {
        SingletonBehaviour<UIManager>.Instance.OpenUI<ServerError>("map_wheel_spinthewheel_servererror", ResourceSource.lobby, Anchor.Center_Center, UILayer.Top, false);
    }

    //请求兑换口令
    public void AskCommandInterfaceServer(string code, System.Collections.Generic.List<int> item,Text timeText)
    {
        // Saved before sending because the success callback reads them.
        m_Item = item;
        m_TimeText = timeText;
        SingletonUI<LoadingPanel>.Instance.Open(string.Empty, 0);   //加载中
        SingletonBehaviour<MessageManager>.Instance.HttpSend("/game/code?customerId;code", AskCommandInterfaceOK, AskCommandInterfaceError, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID, code);
    }

    void AskCommandInterfaceOK(HttpRespondData data)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        string result = SingletonBehaviour<EncryManager>.Instance.Decrypt(data.respond, EncryType.DES);

        jsondataCommand_Interface jsonData = JsonUtility.FromJson<jsondataCommand_Interface>(result);

        if(jsonData.flag.Equals("1"))
        {
            map_wheel_command_success = SingletonBehaviour<UIManager>.Instance.OpenUI<GameObject>("map_wheel_command_success", ResourceSource.lobby, Anchor.Center_Center, UILayer.Top, false);
            // Example: with two draws left, the list grows to three and the label shows 3.
            m_Item.Add(jsonData.result);
            m_TimeText.text = "剩余抽奖次数 " + m_Item.Count.ToString() + " 次";
            // Invoke finds the method by name, so the string must match DelayDestory.
            Invoke("DelayDestory", 3.0f);

        }else
        {
            SingletonBehaviour<UIManager>.Instance.OpenUI<ServerError>("map_wheel_spinthewheel_servererror", ResourceSource.lobby, Anchor.Full_Screen, UILayer.Top, false);
            return;
        }


    }

    void AskCommandInterfaceError(HttpRespondData data)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        SingletonBehaviour<UIManager>.Instance.OpenUI<ServerError>("map_wheel_spinthewheel_servererror", ResourceSource.lobby, Anchor.Full_Screen, UILayer.Top, false);
    }

    /// <summary>
    /// Closes the success popup saved in map_wheel_command_success.
    /// </summary>
    void DelayDestory()
    {
        UIManager.CloseUI(map_wheel_command_success);
    }

}
