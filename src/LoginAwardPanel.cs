/*
 * Shows a list of login rewards, one loaded item per entry under a parent transform. The panel is
 * hidden and shown through its scale rather than by deactivating it. Every close, from the OK
 * button or a direct call, asks the server whether a follow-up tip should appear. A flag of "1"
 * opens the end-of-activity tip window, and any other flag runs the map tip manager's init. A
 * network error shows a notice that is given the same request as its callback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoginAwardPanel : InstanceUI<LoginAwardPanel>
{
    public Button okButton;

    public Transform goParentTrans;

    protected override void DoStart()
    {
        okButton.onClick.AddListener(OKButton);
    }
    /// <summary>
    /// The child count is read once and children are destroyed by index. This works because Unity's
    /// Destroy takes effect at the end of the frame, so the indices stay valid during the loop.
    /// </summary>
    public void DeleteAllChild()
    {
        int count = goParentTrans.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            Destroy(goParentTrans.transform.GetChild(i).gameObject);
        }
    }
    void OKButton()
    {
        Close();
    }
    /// <summary>
    /// Existing children are kept, so calling this twice without DeleteAllChild shows each entry
    /// twice. The scale is set to one only after all items are attached.
    /// </summary>
    public void init_item(List<jsondata_loginaward_data> listLoginAward)
    {
        for (int i = 0; i < listLoginAward.Count; i++)
        {
            GameObject item = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.lobby, "prefab/ui/", "map_window_loginaward_item_award");
            item.transform.SetParent(goParentTrans);
            item.transform.localPosition = Vector3.zero;
            item.GetComponent<LoginAwardItem>().SetData(listLoginAward[i]);
        }
        transform.localScale = Vector3.one;
    }
    /// <summary>
    /// Zero scale hides the panel before UIManager closes it. The server check then runs on every
    /// close.
    /// </summary>
    public void Close()
    {
        transform.localScale = Vector3.zero;
        UIManager.CloseUI(gameObject);

        Message_ShowWallBallAwardTip();
    }

    #region  一元风暴界面判断
    /// <summary>
    /// The parameter name after '?' lines up with the extra argument passed to HttpSend, here the
    /// customer ID.
    /// </summary>
    public const string MSG_Ball_CANSHOWTIP = "/ball/isShow?customerId";
    void Message_ShowWallBallAwardTip()
    {
        SingletonBehaviour<MessageManager>.Instance.HttpSend(MSG_Ball_CANSHOWTIP, RequestWallBallAwardTipOK, RequestWallBallAwardTipError, global::EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID);
    }
    void RequestWallBallAwardTipOK(HttpRespondData respond)
    {
        var data = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        jsondata_canshowwallballawardtip json = JsonUtility.FromJson<jsondata_canshowwallballawardtip>(data);

        print("can show wallball award tip:" + json.flag);
        // The flag is compared as a string, so only exactly "1" opens the end-of-activity tip.
        if (json.flag == "1")
        {
            //判断有没有一元风暴
            map_window_wallBallEndActivityTip tip = SingletonBehaviour<UIManager>.Instance.OpenUI<map_window_wallBallEndActivityTip>("map_window_wallballendactivitytip", ResourceSource.lobby, Anchor.Center_Center, UILayer.Top, false);
            tip.init();
        }
        else
        {
            SingletonBehaviour<map_window_tip_manager>.Instance.init();
        }
    }
    void RequestWallBallAwardTipError(HttpRespondData respond)
    {
        // The send method itself is handed to the notice as its callback, so the same request can
        // be issued again from the error notice.
        SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!", Message_ShowWallBallAwardTip);
    }  
    #endregion
}
/// <summary>
/// JsonUtility fills these public fields by name from the decrypted reply. Only flag is read.
/// </summary>
[System.Serializable]
public class jsondata_canshowwallballawardtip
{
    public string msg;
    public string result;
    public string flag;
}
