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
        SingletonBehaviour<MessageManager>.Instance.HttpSend("/wizarduration/checkInDaily?customerId", login_award_response, null, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID);
    }

    public void init()
    {
        //打开小菊花菊花播放不透明度设为0.5
        SingletonUI<LoadingPanel>.Instance.Open("", 0.5f);

        SingletonBehaviour<MessageManager>.Instance.HttpSend("/game/notification?customerId", response, null, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID);
    }

    void login_award_response(HttpRespondData respond)
    {
        //关闭小菊花
        SingletonUI<LoadingPanel>.Instance.Close();
        //获取返回信息
        string              temp_result     = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        jsondata_loginaward temp_jsondata   = (jsondata_loginaward)JsonUtility.FromJson<jsondata_loginaward>(temp_result);
        print(" 每日登录奖励 : " + temp_result);

        if (temp_jsondata.flag == "1")
        {
            LoginAwardPanel temp_window = SingletonBehaviour<UIManager>.Instance.OpenUI<LoginAwardPanel>("map_window_loginaward", ResourceSource.lobby, Anchor.Center_Center, UILayer.Top, false);
            temp_window.init_item(temp_jsondata.result);
        }
        else
        {
            init();
        }

    }

    void response(HttpRespondData respond)
    {
        //关闭小菊花
        SingletonUI<LoadingPanel>.Instance.Close();
        //获取返回信息
        string                  temp_result     = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        map_window_tip_jsondate temp_jsondata   = (map_window_tip_jsondate)JsonUtility.FromJson<map_window_tip_jsondate>(temp_result);

        //若请求成功，result（被解析数据的结果）为非空，且长度大于0，则打开UI界面
        if (temp_jsondata.flag == "1")
        {
            if (temp_jsondata.result != null)
                if (temp_jsondata.result.Length > 0)
                {
                    map_window_tip temp_window = SingletonBehaviour<UIManager>.Instance.OpenUI<map_window_tip>("map_window_tip", ResourceSource.lobby, Anchor.Center_Center, UILayer.Top, false);
                    temp_window.GetComponent<Animator>().enabled = false;
                    temp_window.init(temp_jsondata.result);
                }
        }
    }
}
