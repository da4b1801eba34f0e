/*
 * Shows the coin cost of the next revive, pays it through the server, and links to an activity web
 * page. Costs come from retryNeedsCoin indexed by currentRetryTimes. ResetRetryDesc, the request
 * in OnClickRetry and the local deduction in RequestRetryOK all read that same entry before the
 * count goes up. Exit returns to the start window and refreshes its score.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 复活界面
/// </summary>
public class wallball_window_retry : InstanceUI<wallball_window_retry>
{
    #region ui
    public Button retryButton;
    public Button exitButton;
    public Button webButton;

    public Text retryDescText;
    public Text webInfoText;
    #endregion

    public List<string> retryDescList = new List<string>();
    private string webLink;



    protected override void DoStart()
    {
        retryButton.onClick.AddListener(OnClickRetry);
        exitButton.onClick.AddListener(OnClickExit);
        webButton.onClick.AddListener(OnClickWebPage);
    }

    public void ResetRetryDesc()
    {
        Debug.Log("retry count:" + SingletonBehaviour<WallBallGameCacheManager>.Instance.currentRetryTimes);
        // currentRetryTimes is the index of the next cost. On the first revive it is 0, so
        // retryNeedsCoin[0] is shown; the list needs an entry for each allowed revive.
        retryDescText.text = string.Format("复活需要花费{0}金币",SingletonBehaviour<WallBallConfigManager>.Instance.retryNeedsCoin[SingletonBehaviour<WallBallGameCacheManager>.Instance.currentRetryTimes]);

        Message_RetryWebInfo();
    }

    private void OnClickRetry()
    {
        // Once the count reaches gameConfig.retry_max_times, the click does nothing.
        if (SingletonBehaviour<WallBallGameCacheManager>.Instance.currentRetryTimes >= SingletonBehaviour<WallBallConfigManager>.Instance.gameConfig.retry_max_times)
        {
            return;
        }

        SingletonUI<LoadingPanel>.Instance.Open(string.Empty,0.5f);
        // Sends the customer id and the current cost as the coins to spend.
        SingletonBehaviour<MessageManager>.Instance.HttpSend("/ball/Ball_resurrection?customerId;numberCurrency",RequestRetryOK,RequestRetryError,EncryType.DES,Singleton<GlobalDataManager>.Instance.global_user_info.customID,SingletonBehaviour<WallBallConfigManager>.Instance.retryNeedsCoin[SingletonBehaviour<WallBallGameCacheManager>.Instance.currentRetryTimes]);
    }

    private void OnClickExit()
    {
        UIManager.CloseUI(gameObject);
        SingletonBehaviour<UIManager>.Instance.OpenUI<GameObject>("wallball_window_start", ResourceSource.game, Anchor.Center_Center,UILayer.Top,false);

        // Asks the start window to refresh its score once it is open.
        InstanceUI<wallball_window_start>.Instance.Message_ScoreUpdate();
    }

    private void OnClickWebPage()
    {
        Message_RetryWebPage();
    }

    private void RequestRetryOK(HttpRespondData respond)
    {
        string result = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        SingletonUI<LoadingPanel>.Instance.Close();

        jsondata_scoreupdate json = JsonUtility.FromJson<jsondata_scoreupdate>(result);

        if (json.flag == "1")
        {
            // On success the window closes and the game revives before the gold label drops by the
            // cost.
            UIManager.CloseUI(gameObject);
            SingletonBehaviour<WallBallLogicManager>.Instance.ReviveGame();
            // The deduction must come before the increment below so it uses the same cost index
            // that was sent. With count 1 it subtracts retryNeedsCoin[1], then the count becomes
            // 2.
            InstanceUI<wallball_window_mainui>.Instance.SetGoldCount(-SingletonBehaviour<WallBallConfigManager>.Instance.retryNeedsCoin[SingletonBehaviour<WallBallGameCacheManager>.Instance.currentRetryTimes]);
            SingletonBehaviour<WallBallGameCacheManager>.Instance.currentRetryTimes++;
        }
        else
        {
            // Any flag other than 1 is shown as not enough gold.
            SingletonUI<NoticePanel>.Instance.Open("金币数量不足!");
        }
    }

    private void RequestRetryError(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        // Unlike the web requests, this notice only closes itself and does not resend.
        SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!",() => {
            
            SingletonUI<NoticePanel>.Instance.Close();
        });
    }

    #region web活动
    public void Message_RetryWebInfo()
    {
        SingletonBehaviour<MessageManager>.Instance.HttpSend("/ball/Ball_InformationD?Ballid", RequestRetryWebInfoOK, RequestRetryWebInfoError, EncryType.DES, "1");
    }

    private void RequestRetryWebInfoOK(HttpRespondData respond)
    {
        string result = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        jsondata_retrywebinfolist json = JsonUtility.FromJson<jsondata_retrywebinfolist>(result);

        if (json.flag == "1")
        {
            // The server text carries backslash-n as two characters; each pair becomes a real line
            // break.
            webInfoText.text = json.result.InformationD.Replace("\\n", "\n");
        }
    }

    private void RequestRetryWebInfoError(HttpRespondData respond)
    {
        SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!", () => Message_RetryWebInfo());
    }

    public void Message_RetryWebPage()
    {
        // Uses the same page endpoint as the piece award panel, but with id 1 instead of 2.
        SingletonBehaviour<MessageManager>.Instance.HttpSend("/ball/Ball_Web_page?Ballid", RequestRetryWebPageOK, RequestRetryWebPageError, EncryType.DES, "1");
    }

    private void RequestRetryWebPageOK(HttpRespondData respond)
    {
        string result = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        jsondata_retrywebpagelist json = JsonUtility.FromJson<jsondata_retrywebpagelist>(result);
        if (json.flag == "1")
        {
            print("click web page:" + json.result.web_age);

            SingletonBehaviour<WebManager>.Instance.Open(json.result.web_age, true);
        }
    }

    private void RequestRetryWebPageError(HttpRespondData respond)
    {
        SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!", () => Message_RetryWebPage());
    }
    #endregion
}
