/*
 * Shows gold and score in the game overlay and offers pause and exit. Gold starts from a server
 * query in DoStart and then changes locally through SetGoldCount, for example when a revive is
 * paid. SetScoreCount raises the score and ResetScoreCount sets it outright.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏界面里面的信息ui
/// 默认挂系统载点
/// </summary>
public class wallball_window_mainui : InstanceUI<wallball_window_mainui>
{
    #region UI
    public Button pauseButton;
    public Button exitButton;

    public Text goldCountLabel;
    public Text scoreLabel;

    protected int goldCount;
    protected int scoreCount;

    protected bool pauseGame;
    #endregion

    public int _GoldCount
    {
        get { return goldCount; }
        set { goldCount = value; }
    }

    public int _ScoreCount
    {
        get { return scoreCount; }
        set { scoreCount = value; }
    }

    protected override void DoStart()
    {
        pauseButton.onClick.AddListener(OnClickPause);
        exitButton.onClick.AddListener(OnClickExit);

        // Requests the gold balance for this customer and goods type. Only the success path is
        // handled, and it updates the label.
        SingletonBehaviour<MessageManager>.Instance.HttpSend("/activityConfiguration/activityCurrencyQuery?customerId;goodsType", RequestGoldOK,null,EncryType.DES,Singleton<GlobalDataManager>.Instance.global_user_info.customID,(int)GoodsEnum.JinBi);

    }

    private void OnClickPause()
    {
        // Toggles pause. Only the pausing click opens the notice, and its callback unpauses
        // through OnClickPauseOff.
        pauseGame = !pauseGame;

        SingletonBehaviour<WallBallLogicManager>.Instance.PauseGame(pauseGame);

        if (pauseGame)
        {
            SingletonUI<NoticePanel>.Instance.Open("继续游戏?", OnClickPauseOff);
        }
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    void OnClickExit()
    {
        SingletonBehaviour<WallBallLogicManager>.Instance.ExitGame();
    }

    private void RequestGoldOK(HttpRespondData respond)
    {
        string result = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        goods_query_json json = JsonUtility.FromJson<goods_query_json>(result);

        // The server number is cast to int and replaces any local total.
        goldCount = (int)json.result.num;
        goldCountLabel.text = goldCount.ToString();
    }

    private void OnClickPauseOff()
    {
        pauseGame = false;

        SingletonBehaviour<WallBallLogicManager>.Instance.PauseGame(pauseGame);
    }

    /// <summary>
    /// 增加金币
    /// </summary>
    public void SetGoldCount(int num)
    {
        // Adds to the current total, so negative values subtract, as the revive window does with
        // the cost.
        _GoldCount += num;
        goldCountLabel.text = _GoldCount.ToString();
    }

    /// <summary>
    /// 提高分数
    /// </summary>
    public void SetScoreCount(int score)
    {
        _ScoreCount += score;
        scoreLabel.text = _ScoreCount.ToString();
    }

    /// <summary>
    /// 复活重置 分数
    /// </summary>
    public void ResetScoreCount(int score)
    {
        _ScoreCount = score;
        scoreLabel.text = _ScoreCount.ToString();
    }
}
