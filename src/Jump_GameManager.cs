/*
 * Runs the jump game as a singleton set in Awake, owning the sound, scene, HTTP, UI and award
 * components and wiring them together in Init. GameStart clears the last run, then spawns the
 * first floor and the player on it. NextFloor extends the path with a pooled floor along +x or +z,
 * retires floors behind the camera and now and then fades the background colour. Update eases the
 * camera toward the midpoint of the current and next floors. On death the game offers revivals
 * from the server's deduct data, then either spawns a new player or shows the over panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Jumps the game manager.
/// 游戏管理
/// </summary>
public class Jump_GameManager : MonoBehaviour
{
    //体感摄像机
    public Transform CameraTransform;
    //主角预制体
    public GameObject Player_prefab;
    //对象池的配置
    private Jump_PoolObjectTable poolConfig;
    /// <summary>
    /// 当前地板的位置.
    /// </summary>
    [HideInInspector]
    public Vector3 nowFloor;
    /// <summary>
    /// 下一个出现地板的位置.
    /// </summary>
    [HideInInspector]
    public Vector3 nextFloor;
    /// <summary>
    /// 当前主角是否跳跃的状态
    /// </summary>
    [HideInInspector]
    public bool isJumping;
    //主角脚本控制器
    private Jump_PlayerContorller Player;
    /// <summary>
    /// 记录死亡次数
    /// </summary>
    public int DeductCount;
    /// <summary>
    /// 是否正在游戏
    /// </summary>
    [HideInInspector]
    public bool isGameing;
    //分数
    public int Score;
    public int HistoryScore;
    public bool isRefashScore;
    /// <summary>
    /// 背景图的材质，用于切换背景.
    /// </summary>
    [Header("天空材质")]
    public Material skyMaterial;
    /// <summary>
    /// True when the most recent floor was placed along +x, false when along +z.
    /// </summary>
    [HideInInspector]
    public bool isLeft;

    #region 全局变量

    //单例
    private static Jump_GameManager instance;
    /// <summary>
    /// 声音控制器
    /// </summary>
    public Jump_SoundContorller soundContorllerComponent;
    /// <summary>
    /// 场景物体管理器
    /// </summary>
    public Jump_SceneMould sceneMouldComponent;
    /// <summary>
    /// 网络管理
    /// </summary>
    [HideInInspector]
    public Jump_HttpManager httpComponent;
    /// <summary>
    /// UI管理
    /// </summary>
    public Jump_UIManager uiComponent;
    /// <summary>
    /// 奖励管理
    /// </summary>
    public Jump_AwardManager awardComponent;
    /// <summary>
    /// 用于对分数的事件监听
    /// </summary>
    public System.Action<int> scoreAction;

    /// <summary>
    /// Floors left before the next background change; it starts at 0, so the first NextFloor call
    /// triggers one.
    /// </summary>
    private int nestSkyCount;

    /// <summary>
    /// While true, addScore ignores points; creatPlayer sets it to true for each new or revived
    /// player.
    /// </summary>
    public bool isFristJump = true;

    #endregion
    #region 单例内容

    /// <summary>
    /// 单例实现
    /// </summary>
    /// <value>The instance.</value>
    public static Jump_GameManager Instance
    {
        get
        {
            if (instance != null)
            {
                return instance;
            }
            return null;
        }
    }

    /// <summary>
    /// 单例初始化
    /// </summary>
    void Awake()
    {
        this.name = "Jump_GameManager";
        // Each Awake overwrites the static instance, so the last manager awakened is the one other
        // scripts reach.
        instance = this;
    }
    #endregion

    #region 初始化

    void Start()
    {
        Init();
    }

    void Update()
    {
        // During play the camera moves 5% of the remaining distance each frame toward the midpoint
        // of nowFloor and nextFloor at y 0. With nowFloor (0, -9, 0) and nextFloor (4, -9, 0), it
        // heads for (2, 0, 0).
        if (isGameing)
        {
            //镜头跟随
            CameraTransform.position = Vector3.Lerp(CameraTransform.position, new Vector3((nextFloor.x - nowFloor.x) * 0.5f + nowFloor.x, 0, (nextFloor.z - nowFloor.z) * 0.5f + nowFloor.z), 0.05f);
        }
    }

    private void Init()
    {
        soundContorllerComponent = this.GetComponent<Jump_SoundContorller>();
        sceneMouldComponent = this.GetComponent<Jump_SceneMould>();
        // httpComponent is added before awardComponent because Jump_AwardManager reaches it
        // through Jump_GameManager.Instance.
        httpComponent = this.gameObject.AddComponent<Jump_HttpManager>();
        awardComponent = this.gameObject.AddComponent<Jump_AwardManager>();
        awardComponent.Init();

        uiComponent = this.gameObject.GetComponent<Jump_UIManager>();
        uiComponent.init();

        sceneMouldComponent.SetSmoke(false);

        // Pool prefabs load before GameHome so floors and awards can be spawned once a game
        // starts; a missing table is skipped.
        poolConfig = SingletonBehaviour<ResourceManager>.Instance.GetResource<Jump_PoolObjectTable>(ResourceSource.game, "config/", "poolconfig");
        if (poolConfig != null)
        {
            poolConfig.LoadingToPool();
        }
        //获取排行榜数据
        httpComponent.RefashRankInfoMix(null);
        GameHome();
    }
    #endregion

    #region 公共方法,事件动作控制等

    /// <summary>
    /// 游戏的主页面
    /// </summary>
    public void GameHome()
    {
        uiComponent.selectPanelcloseOthen(Jump_PanelName.HomePanel);
        sceneMouldComponent.SetSmoke(false);
        isGameing = false;
    }

    /// <summary>
    /// 开始游戏的设置
    /// </summary>
    public void GameStart()
    {
        clearPlayer();
        clearScence();

        creatScence();
        creatPlayer();
    }

    /// <summary>
    /// 角色死亡开关
    /// </summary>
    public void PlayerDeath()
    {

        Debug.Log("主角死亡");
        isGameing = false;
        int deductGold = httpComponent.GetDeductGold();
        // Revival is offered only while deduct data exists, fewer revivals have been used than its
        // times list holds, and GetDeductGold is not negative. Otherwise the over panel opens
        // after 0.5 s.
        if (httpComponent.jDeductCount != null && DeductCount < httpComponent.jDeductCount.times.Count && deductGold >= 0)
        {
            Jump_panel_hint hintPanel = uiComponent.getJump_Panel<Jump_panel_hint>(Jump_PanelName.HintPanel);
            string hintText = string.Empty;
            // A cost of "0" at this revival's index means a free revival. Otherwise the price is
            // named by the award config keyed by jDeductCount.type, which must exist in
            // jumpConfig.
            if (!httpComponent.jDeductCount.arr[DeductCount].Equals("0"))
            {
                hintText = string.Format("本次复活需要花费<b>{0}</b>{1}，是否复活?", deductGold, awardComponent.jumpConfig[httpComponent.jDeductCount.type].awardName);
            }
            else
            {
                hintText = "您为优享会员，本次复活免费，是否复活？";
            }
            hintPanel.OpenHint("复 活", hintText, GameDeduct, 0);
        }
        else
        {
            StartCoroutine(delayedTime(GameOver, 0.5F));
        }
    }

    //选择是否复活
    public void GameDeduct(bool isDeduct)
    {
        if (isDeduct)
        {
            // The request uses the count before the increment: the first revival sends index 0 and
            // leaves DeductCount at 1.
            httpComponent.GetDeduct(GameContinue, DeductCount);
            DeductCount++;
        }
        else
        {
            StartCoroutine(delayedTime(GameOver, 0.5F));
        }
    }

    /// <summary>
    /// 继续游戏
    /// </summary>
    public void GameContinue(int left, string msg)
    {
        // -1 means the revival was refused. Otherwise a new player spawns on the last floor
        // reached, and Score is kept.
        if (left != -1)
        {
            creatPlayer();
        }
        else
        {
            Jump_panel_hint hintPanel = uiComponent.getJump_Panel<Jump_panel_hint>(Jump_PanelName.HintPanel);
            hintPanel.OpenHint("复活失败", msg, GameOver, 1);
        }
    }

    /// <summary>
    /// 游戏结束，是不是进行了角色死亡判断
    /// </summary>
    public void GameOver(bool isDeath)
    {
        // The flag from the hint panel is not read; both choices end the game.
        GameOver();
    }

    /// <summary>
    /// 游戏结束
    /// </summary>
    public void GameOver()
    {

        uiComponent.selectPanelcloseOthen(Jump_PanelName.OverPanel);
        soundContorllerComponent.gameOver();
        isGameing = false;
    }

    /// <summary>
    /// 角色死亡
    /// </summary>
    public void PlayerDeath(float time)
    {
        // isGameing is cleared at once to freeze the camera, and the revival check runs after the
        // given delay.
        isGameing = false;
        StartCoroutine(delayedTime(PlayerDeath, time));
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    public void ExitGame()
    {
        sceneMouldComponent.SetSmoke(false);
        SingletonBehaviour<LogicManager>.Instance.SentEvent("GameOver");
    }

    /// <summary>
    /// 下一个地板
    /// </summary>
    /// <param name="pos">Position.</param>
    public void NextFloor(Vector3 pos)
    {
        // With nestSkyCount at 1, this call drops it to 0, starts a colour fade and resets it to
        // 2, 3 or 4.
        nestSkyCount--;
        if (nestSkyCount <= 0)
        {
            StartCoroutine(changeBreak());
            nestSkyCount = Random.Range(2, 5);
        }
        nowFloor = pos;
        // Random.Range(0, 2) gives 0 or 1, so each direction has even odds.
        isLeft = Random.Range(0, 2) >= 1 ? false : true;
        float floor_scale = Random.Range(1.5F, 2.5F);  // 柱子的粗细
        // Floors are 1.5 to 2.5 wide and 3 to 6 apart at y -9. With nowFloor (0, -9, 0), isLeft
        // and a distance of 4, the next floor sits at (4, -9, 0).
        float floor_dis = Random.Range(3F, 6F);
        if (isLeft)
        {
            nextFloor = SingletonTemplate<Jump_GamePool>.Instance.InstantiatePoolObject<Transform>("floor_prefab", new Vector3(nowFloor.x + floor_dis, -9, nowFloor.z), Quaternion.identity, new Vector3(floor_scale, 1, floor_scale)).position;
        }
        else
        {
            nextFloor = SingletonTemplate<Jump_GamePool>.Instance.InstantiatePoolObject<Transform>("floor_prefab", new Vector3(nowFloor.x, -9, nowFloor.z + floor_dis), Quaternion.identity, new Vector3(floor_scale, 1, floor_scale)).position;
        }
        clearFloor();
    }

    /// <summary>
    /// 清理超出屏幕的地板
    /// </summary>
    public void clearFloor()
    {
        SingletonTemplate<Jump_GamePool>.Instance.GetActiveObjectAll("floor_prefab").ForEach(floorT =>
        {
            // The path only advances in +x or +z, so a floor 8 or more units behind the camera on
            // either axis is disabled. Camera x 10 and floor x 2 gives 8, so that floor goes.
            if (CameraTransform.position.x - floorT.transform.position.x >= 8F || CameraTransform.position.z - floorT.transform.position.z >= 8F)
            {
                floorT.SetActive(false);
            }
        });
    }

    /// <summary>
    /// Creats the player.
    /// 创建主角
    /// </summary>
    public void creatPlayer()
    {
        isFristJump = true;
        // The player drops from 3 units above nowFloor, and the camera snaps there before play
        // resumes.
        Player = Instantiate(Player_prefab, new Vector3(nowFloor.x, 3, nowFloor.z), Quaternion.identity).GetComponent<Jump_PlayerContorller>();
        CameraTransform.position = new Vector3(nowFloor.x, 0, nowFloor.z);
        isGameing = true;
    }

    /// <summary>
    /// Clears the player.
    /// 销毁主角
    /// </summary>
    public void clearPlayer()
    {
        if (Player != null)
        {
            Destroy(Player.gameObject);
            Player = null;
        }
    }

    /// <summary>
    /// Creats the scence.
    /// 创建场景
    /// </summary>
    public void creatScence()
    {
        // Requests fresh award stock and revival data for this run.
        awardComponent.RefashAward();
        httpComponent.RefashDeductCount();
        Score = 0;
        uiComponent.selectPanelcloseOthen(Jump_PanelName.GamePanel);
        sceneMouldComponent.SetSmoke(true);
        nowFloor = Vector3.zero;
        nextFloor = Vector3.zero;
        CameraTransform.position = Vector3.zero;
        // The first floor is requested at (0, -9, 0) and its position becomes nowFloor; nextFloor
        // stays at zero until NextFloor runs.
        nowFloor = SingletonTemplate<Jump_GamePool>.Instance.InstantiatePoolObject<Transform>("floor_prefab", new Vector3(0, -9, 0), Quaternion.identity, new Vector3(-100,-100,-100)).position;
    }

    /// <summary>
    /// Clears the scence.
    /// 清理场景
    /// </summary>
    public void clearScence()
    {
        // The revival count and deduct data reset per run, so PlayerDeath offers revivals afresh.
        DeductCount = 0;
        httpComponent.jDeductCount = null;
        SingletonTemplate<Jump_GamePool>.Instance.DisableObjectWitchTable("floor_prefab");
        SingletonTemplate<Jump_GamePool>.Instance.DisableObjectWitchTable("floorEffect_prefab");
        SingletonTemplate<Jump_GamePool>.Instance.DisableObjectWitchTable("award");
        SingletonTemplate<Jump_GamePool>.Instance.DisableObjectWitchTable("awardIcon");
    }

    #endregion



    #region 分数管理

    /// <summary>
    /// 增加分数
    /// </summary>
    /// <param name="scoreValue">Score value.</param>
    public void addScore(int scoreValue)
    {
        if (isFristJump)
        {
            return;
        }
        Score += scoreValue;
        // scoreAction is invoked without a null check, so a listener must be attached before
        // scoring starts.
        scoreAction(Score);
    }
    #endregion

    #region 背景变化

    /// <summary>
    /// Changes the break.
    /// 背景颜色变化
    /// </summary>
    /// <returns>The break.</returns>
    private IEnumerator changeBreak()
    {
        Color oldColor = skyMaterial.color;
        Color[] prefabsColor = new Color[4] { new Color(135 / 255F, 135 / 255F, 255 / 255F), new Color(106 / 255F, 233 / 255F, 222 / 255F), new Color(255 / 255F, 154 / 255F, 252 / 255F), new Color(158 / 255F, 147 / 255F, 247 / 255F) };
        Color newColor = prefabsColor[Random.Range(0, prefabsColor.Length)];
        float count = 2;
        // count falls by 0.02 per frame from 2, so the fade lasts about 100 frames. Each frame
        // moves the camera background 5% closer to the new colour, and it is set exactly at the
        // end.
        while (count >= 0)
        {
            count -= 0.02f;
            Camera.main.backgroundColor = Color.Lerp(Camera.main.backgroundColor, newColor, 0.05f);
            yield return 0;
        }
        Camera.main.backgroundColor = newColor;
        yield return 0;
    }
    #endregion

    private IEnumerator delayedTime(System.Action action, float timeValue)
    {
        // Waits in scaled game time, then invokes the action once.
        yield return new WaitForSeconds(timeValue);
        action();
    }
}
