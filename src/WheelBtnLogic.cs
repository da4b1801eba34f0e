/*
 * Fetches the current customer's wheel data with a DES-encrypted request and, on success, opens
 * the wheel panel and fills it. The response's award ids become the wheel's draw list, wheeler
 * becomes its slice count, and show decides whether the code input appears. The WheelBtnLogic
 * passed to the request is stored and handed to the panel, whose exit button destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

public class WheelBtnLogic : SingletonBehaviour<WheelBtnLogic>
{
    private WheelBtnLogic wheelBtnLogic;

    /// <summary>
    /// 请求转盘数据
    /// </summary>
    public void AskUserItem_TimeServer(WheelBtnLogic btn)
    {
        // Kept so the success callback can hand it to the wheel panel.
        wheelBtnLogic = btn;

        SingletonUI<LoadingPanel>.Instance.Open(string.Empty, 0.5f);
        SingletonBehaviour<MessageManager>.Instance.HttpSend("/game/spinWheel?customerId", AskUserItem_TimeSuccess, AskUserItem_TimeFaild, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID);        
    }

    void AskUserItem_TimeSuccess(HttpRespondData data)
    {   //关闭小菊花
        SingletonUI<LoadingPanel>.Instance.Close();
        string result = SingletonBehaviour<EncryManager>.Instance.Decrypt(data.respond, EncryType.DES);

        jsondata_wheel jsonData = JsonUtility.FromJson<jsondata_wheel>(result);
        // Any flag other than "1" ends here, with only the loading panel closed.
        if (jsonData.flag.Equals("1"))
        {
            Map_wheel_spinTheWheel ui = SingletonBehaviour<UIManager>.Instance.OpenUI<Map_wheel_spinTheWheel>("map_wheel_spinthewheel", ResourceSource.lobby, Anchor.Full_Screen, UILayer.Top, false);
            ui.itemNum              = jsonData.result.wheeler;
            ui.itme                 = jsonData.result.awardId;
            ui.wheelBtnLogic        = wheelBtnLogic;
            ui.ruleText.text        = jsonData.result.msg;                              /***后台传过来的文字规则****/
            ui.isShowCommand        = jsonData.result.show;
        }

    }

    void AskUserItem_TimeFaild(HttpRespondData data)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!");
    }

}
