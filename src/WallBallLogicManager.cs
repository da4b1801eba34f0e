/*
 * Sets up and drives the wall-ball game. Start adds the config, cache, award, map, role and camera
 * managers to this object, opens the top bar and start windows, and begins AR setup. Every frame
 * it updates the role, then the map, in Update, the camera in LateUpdate, and role physics in
 * FixedUpdate, passing the delta times down. The public methods order calls across those managers
 * and the UI to start, revive, pause, end and leave a run.
 */
using UnityEngine;

/// <summary>
/// 逻辑管理
/// </summary>
public class WallBallLogicManager : SingletonBehaviour<WallBallLogicManager>
{
    /// <summary>
    /// Speed over run time, in seconds, as read by GetCurve; the role manager samples it with its
    /// own elapsed running time.
    /// </summary>
    public AnimationCurve mSpeedCurve;

    private void Start()
    {
        // Update and FixedUpdate reach these managers through their singleton instances, so they
        // are added here on this object before the first frame update.
        gameObject.AddComponent<WallBallConfigManager>();
        gameObject.AddComponent<WallBallGameCacheManager>();
        gameObject.AddComponent<WallBallAwardGoodsManager>();
        gameObject.AddComponent<WallBallMapManager>();
        gameObject.AddComponent<WallBallRoleManager>();
        gameObject.AddComponent<WallBallCameraManager>();


        //UI 
        //头部UI
        UIManager.Instance.OpenUI<GameObject>("wallball_window_mainui", ResourceSource.game, Anchor.Top_Horizontal_Full_Screen,UILayer.Top);
        //开始UI
        UIManager.Instance.OpenUI<GameObject>("wallball_window_start", ResourceSource.game ,Anchor.Center_Center,UILayer.Top);

        EasyAR.EasyARTools.InitAR(InitOK);
    }

    void InitOK()
    {
        // Runs when AR setup reports success. Clearing only depth keeps whatever was drawn earlier
        // in the frame visible behind the game objects.
        Camera.main.clearFlags = CameraClearFlags.Depth;
    }

    void Update()
    {
        // The role moves before the map updates its falling tiles.
        SingletonBehaviour<WallBallRoleManager>.Instance.OnUpdate(Time.deltaTime);
        SingletonBehaviour<WallBallMapManager>.Instance.OnUpdate(Time.deltaTime);
    }

    void LateUpdate()
    {
        SingletonBehaviour<WallBallCameraManager>.Instance.OnLateUpdate(Time.deltaTime);
    }

    void FixedUpdate()
    {
        SingletonBehaviour<WallBallRoleManager>.Instance.OnFixedUpdate(Time.fixedDeltaTime);
    }

    #region 外部调用接口

    public float GetCurve(float time)
    {
        return mSpeedCurve.Evaluate(time);
    }

    /// <summary>
    /// The start path is built before OnReady because CreateRole reads the start tile's position.
    /// The retry counter is reset here, but ReviveGame does not reset it.
    /// </summary>
    public void StartGame()
    {
        SingletonBehaviour<WallBallMapManager>.Instance.CreatStartWay();
        SingletonBehaviour<WallBallRoleManager>.Instance.OnReady(false);
        SingletonBehaviour<WallBallCameraManager>.Instance.OnBeginFollow();
        InstanceUI<wallball_window_mainui>.Instance.ResetScoreCount(0);
        SingletonBehaviour<WallBallAwardGoodsManager>.Instance.ClearAward();
        //重置次数
        SingletonBehaviour<WallBallGameCacheManager>.Instance.currentRetryTimes = 0;

    }

    /// <summary>
    /// The revive tile is created by CreateReviveWay before OnReady(true) asks for its position.
    /// </summary>
    public void ReviveGame()
    {
        SingletonBehaviour<WallBallMapManager>.Instance.CreateReviveWay();
        SingletonBehaviour<WallBallRoleManager>.Instance.OnReady(true);
        SingletonBehaviour<WallBallCameraManager>.Instance.OnBeginFollow();
    }

    public void PauseGame(bool pause)
    {
        // A time scale of 0 makes Time.deltaTime 0 and stops FixedUpdate calls, so the role and
        // map managers stop moving.
        if (pause)
        {
            //关闭音效
            Time.timeScale = 0.0f;
            SingletonBehaviour<SoundManager>.Instance.PauseSound();
        }
        else
        {
            //打开音效
            Time.timeScale = 1.0f;
            SingletonBehaviour<SoundManager>.Instance.StopPauseSound();
        }
    }

    public void GameOver()
    {
        // OnDead stops the role before any window opens. The retry window is offered only while
        // currentRetryTimes is below retry_max_times; with a max of 3 it appears at counts 0, 1
        // and 2. Otherwise the start window opens and refreshes its score.
        SingletonBehaviour<WallBallRoleManager>.Instance.OnDead();
        SingletonBehaviour<WallBallCameraManager>.Instance.OnStopFollow();
        SingletonBehaviour<SoundManager>.Instance.StopMusic("localforecastelevator");
        SingletonBehaviour<SoundManager>.Instance.PlaySound(ResourceSource.game, "falling");
        //弹出复活界面
        if (SingletonBehaviour<WallBallGameCacheManager>.Instance.currentRetryTimes < SingletonBehaviour<WallBallConfigManager>.Instance.gameConfig.retry_max_times)
        {
            GameObject retry = UIManager.Instance.OpenUI<GameObject>("wallball_window_retry", ResourceSource.game, Anchor.Center_Horizontal_Full_Screen,UILayer.Top);
            retry.GetComponent<wallball_window_retry>().ResetRetryDesc();
        }
        else
        {
            //弹出游戏结束
            UIManager.Instance.OpenUI<GameObject>("wallball_window_start", ResourceSource.game, Anchor.Center_Center,UILayer.Top);
            InstanceUI<wallball_window_start>.Instance.Message_ScoreUpdate();
            
        }
    }

    public void ExitGame()
    {
        // A paused game has a time scale of 0, so it is set back to 1 before the GameOver event is
        // sent.
        if (Time.timeScale == 0.0f)
        {
            Time.timeScale = 1.0f;
        }
        LogicManager.Instance.SentEvent("GameOver");
    }

    #endregion
}
