/*
 * Start screen of the wall-ball game: on start it wires its four buttons, shows award info,
 * requests the player's best score and ranks, and hides the map tiles. Score upload and rank fetch
 * go through MessageManager.HttpSend with DES; each OK handler decrypts the reply and parses it
 * with JsonUtility. Every OK score upload, including one the server flags as failed, is followed
 * by a fresh rank request that refreshes the three rank texts and WallBallMapManager.maxScore.
 * Network errors open a NoticePanel with an action that resends the same request.
 */
using UnityEngine;
using UnityEngine.UI;

public class wallball_window_start : InstanceUI<wallball_window_start>
{
    public Button playButton;
    public Button exitButton;
    public Button rankButton;
    public Button summitButton;
    public Text scoreText, cityRankText, provinceRankText, awardText;

    protected override void DoStart()
    {
        playButton.onClick.AddListener(OnClickPlay);
        exitButton.onClick.AddListener(OnClickExit);
        rankButton.onClick.AddListener(OnClickRank);
        summitButton.onClick.AddListener(OnClickSummit);
        ShowInfo();
        Message_GetScoreAndRank();

        WallBallMapManager.Instance.HideTiles();
    }

    void ShowInfo()
    {
        awardText.text = WallBallAwardGoodsManager.Instance.GetGetAwardInfo();
    }

    void RequestRankOK(HttpRespondData respond)
    {
        string msg = EncryManager.Instance.Decrypt(respond.respond, EncryType.DES);
    }

    #region BUTTON

    void OnClickSummit()
    {
        UIManager.CloseUI(this.gameObject);
        UIManager.Instance.OpenUI<GameObject>("wallball_window_summon", ResourceSource.game, Anchor.Center_Center, UILayer.Top);
    }

    void OnClickPlay()
    {
        WallBallConfigManager.Instance.Message_RetryState();

        UIManager.CloseUI(this.gameObject);
        WallBallLogicManager.Instance.StartGame();
    }

    void OnClickRank()
    {
        UIManager.Instance.OpenUI<GameObject>("wallball_window_rank", ResourceSource.game, Anchor.Center_Center, UILayer.Top);
    }

    void OnClickExit()
    {
        WallBallLogicManager.Instance.ExitGame();
    }
    #endregion

    #region PIPE

    public void Message_ScoreUpdate()
    {
        print("id:" + GlobalDataManager.Instance.global_user_info.customID + "  ==score:" + InstanceUI<wallball_window_mainui>.Instance._ScoreCount);
        // The path lists customerId and score after '?', matching the two trailing arguments in
        // order; the score is read from the main UI singleton's _ScoreCount at send time.
        MessageManager.Instance.HttpSend("/ball/Ball_fraction_Updated?customerId;score", RequestScoreUpdateOK, RequestScoreUpdateError, EncryType.DES, GlobalDataManager.Instance.global_user_info.customID, InstanceUI<wallball_window_mainui>.Instance._ScoreCount);
    }

    void RequestScoreUpdateOK(HttpRespondData respond)
    {
        Debug.Log("[RequestScoreUpdateOK] :" + respond.respond);
        string msg = EncryManager.Instance.Decrypt(respond.respond, EncryType.DES);
        jsondata_scoreupdate scoreUpdate = JsonUtility.FromJson<jsondata_scoreupdate>(msg);
        print("update score :" + scoreUpdate.result);

        // Any flag other than "1" counts as failure; the notice is given a resend action and a
        // close action.
        if (scoreUpdate.flag != "1")
        {
            NoticePanel.Instance.Open("上传分数失败，请重试！", () => Message_ScoreUpdate(), () =>
             {
                 NoticePanel.Instance.Close();
             });
        }

        // Runs whether or not the upload succeeded, so the shown ranks refresh after every OK
        // reply.
        Message_GetScoreAndRank();
    }

    void RequestScoreUpdateError(HttpRespondData respond)
    {
        // Retry posts the current score, since Message_ScoreUpdate reads _ScoreCount again.
        NoticePanel.Instance.Open("网络异常,请检查网络,重试!", () => Message_ScoreUpdate());
    }

    public void Message_GetScoreAndRank()
    {
        MessageManager.Instance.HttpSend("/ball/Ball_Provincial_Ranking?customerId", RequestGetScoreAndRankOK, RequestGetScoreAndRankError, EncryType.DES, GlobalDataManager.Instance.global_user_info.customID);
    }

    void RequestGetScoreAndRankOK(HttpRespondData respond)
    {
        string msg = EncryManager.Instance.Decrypt(respond.respond, EncryType.DES);
        jsondata_scoreandrank data = JsonUtility.FromJson<jsondata_scoreandrank>(msg);
        print("score=" + data.score + " province:" + data.province + " city:" + data.city);

        scoreText.text = string.Format("您的最高分：{0}分", data.score);
        provinceRankText.text = string.Format("全省排名：第{0}名", data.province);
        cityRankText.text = string.Format("全市排名：第{0}名", data.city);

        // Copies the server's best score into the map manager's maxScore.
        WallBallMapManager.Instance.maxScore = data.score;
    }

    void RequestGetScoreAndRankError(HttpRespondData respond)
    {
        NoticePanel.Instance.Open("网络异常,请检查网络,重试!", () => Message_GetScoreAndRank());
    }
    #endregion
}
