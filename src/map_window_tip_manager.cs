/*
 * Chains the popups shown on entering the map. DoInit opens a loading panel and asks for the daily
 * check-in award. If the flag is "1", it opens the login award panel with the result. Otherwise it
 * calls init, which asks for notifications and opens the tip window when the flag is "1" and the
 * result holds at least one id. The wall ball result tip also calls init when it closes.
 */
using UnityEngine;

public class map_window_tip_manager : SingletonBehaviour<map_window_tip_manager>
{
    protected override void DoInit()
    {
        //打开小菊花菊花播放不透明度设为0.5
        SingletonUI<LoadingPanel>.Instance.Open("", 0.5f);

        init_login_award();
    }

    public void init_login_award()
    {
        // The failure callback is null, so nothing in this class handles a failed request.
        SingletonBehaviour<MessageManager>.Instance.HttpSend("/wizarduration/checkInDaily?customerId", login_award_response, null, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID);
    }

    public void init()
    {
        //打开小菊花菊花播放不透明度设为0.5
        SingletonUI<LoadingPanel>.Instance.Open("", 0.5f);

        SingletonBehaviour<MessageManager>.Instance.HttpSend("/game/notification?customerId", notification_response, null, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID);
    }

    void login_award_response(HttpRespondData respond)
    {
        //关闭小菊花
        SingletonUI<LoadingPanel>.Instance.Close();
        //获取返回信息
        string              json     = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        jsondata_loginaward loginAward   = JsonUtility.FromJson<jsondata_loginaward>(json);
        print(" 每日登录奖励 : " + json);

        if (loginAward.flag == "1")
        {
            LoginAwardPanel awardPanel = SingletonBehaviour<UIManager>.Instance.OpenUI<LoginAwardPanel>("map_window_loginaward", ResourceSource.lobby, Anchor.Center_Center, UILayer.Top, false);
            awardPanel.init_item(loginAward.result);
        }
        else
        {
            // No award today leads straight to the notification check.
            init();
        }

    }

    void notification_response(HttpRespondData respond)
    {
        //关闭小菊花
        SingletonUI<LoadingPanel>.Instance.Close();
        //获取返回信息
        string                  json     = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        map_window_tip_jsondate notification   = JsonUtility.FromJson<map_window_tip_jsondate>(json);

        //若请求成功，result（被解析数据的结果）为非空，且长度大于0，则打开UI界面
        if (notification.flag == "1")
        {
            // Both checks are needed: a null array and an empty one both open no window.
            if (notification.result != null)
                if (notification.result.Length > 0)
                {
                    map_window_tip tipWindow = SingletonBehaviour<UIManager>.Instance.OpenUI<map_window_tip>("map_window_tip", ResourceSource.lobby, Anchor.Center_Center, UILayer.Top, false);
                    // The Animator is turned off before init fills the window.
                    tipWindow.GetComponent<Animator>().enabled = false;
                    tipWindow.init(notification.result);
                }
        }
    }
}
