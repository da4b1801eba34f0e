/*
 * Runs a timed balloon game from setup to prize and score reporting. Start hands IntiGame to the
 * AR setup, and IntiGame loads the config tables, resets the shared QiqiuUtils state, creates the
 * balloon parent, wires the panels and shows the intro. The start button leads to StartGame, then
 * a three-second countdown, then StartBalloon. After that, Update drives UpdateBalloon, which adds
 * a batch of balloons for each second of game time. When the time runs out and the last balloon is
 * gone, Update sends the score. The reply chain CheckAwardOK, then an optional award, then
 * AddSendOK ends with the end panel showing the score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class QiqiuManager : MonoBehaviour
{
    /// <summary>
    /// Parent of every spawned balloon. Its child count is how Update tells that the field is
    /// empty, and DeleteAll walks it to remove balloons.
    /// </summary>
    private GameObject balloonParent;
    /// <summary>
    /// Set by UpdateBalloon when time runs out. Update clears it after handling it, so the score
    /// request is sent once per round.
    /// </summary>
    private bool isEnd;
    /// <summary>
    /// Award model shown by CheckAwardOK and destroyed by HideAward three seconds later.
    /// </summary>
    private GameObject goAward;
    private Dictionary<int, Data_QiqiuAward> qiqiuAward;
    /// <summary>
    /// Running balloon number for the round, used in balloon names and compared with the spawn
    /// target in UpdateBalloon.
    /// </summary>
    private int balloonIndex;
    /// <summary>
    /// Number of balloons spawned since the last special balloon; see ShowBalloon.
    /// </summary>
    private int specialCount;
    /// <summary>
    /// Game-time accumulator for the one-second ticks in UpdateBalloon.
    /// </summary>
    private float updateTime;
    public Color[] balloonColor = new Color[5]
    {
        Color.green,
        Color.blue,
        Color.yellow,
        Color.red,
        Color.cyan
    };

    /// <summary>
    /// Type 0 starts looping background music and type 2 plays the countdown sound; any other value
    /// plays nothing.
    /// </summary>
    public void PlaySound(int type)
    {
        switch (type)
        {
            case 0:
                SingletonBehaviour<SoundManager>.Instance.PlayMusic(ResourceSource.game, "bgm", true, 1f, true, false);
                break;            
            case 2:
                SingletonBehaviour<SoundManager>.Instance.PlaySound(ResourceSource.game, "daoshu", false, 1f, 0f, false, 1f);
                break;
        }
    }

    public void ShowGameIntro()
    {
        InstanceUI<GameIntroPanel>.Instance.ShowGameIntro();
    }

    public void ShowBgTips(string content)
    {
    }

    private void Init()
    {
        // Hands IntiGame to the AR setup as its callback, so game setup runs from there rather
        // than directly in Start.
        EasyAR.EasyARTools.InitAR(IntiGame, 1f);
    }

    private void IntiGame()
    {
        // The config has to load first, because the next lines read qiqiuConfig.timeCount.
        this.InitConfig();
        QiqiuUtils.sorce = 0;
        QiqiuUtils.timeCount = QiqiuUtils.qiqiuConfig.timeCount;
        QiqiuUtils.isUpdateBalloon = false;
        balloonIndex = 0;
        // The parent has to exist before DeleteAll below walks its children.
        InitTransParent();
        InitUI();
        ShowGameIntro();
        DeleteAll();
        // Lets StartGamePanel's Update start redrawing the score.
        QiqiuUtils.isStartBalloonGame = true;
        PlaySound(0);
    }

    private void InitConfig()
    {
        Dictionary<int, Data_QiqiuConfig> dic = ReadTable.Read<Dictionary<int, Data_QiqiuConfig>>(SingletonBehaviour<ResourceManager>.Instance.GetResource<TextAsset>(ResourceSource.game, "config/", "qiqiu_config").text, 1);
        // Only the row with key 1 of the config table is used. If that key is missing, the
        // dictionary indexer throws KeyNotFoundException.
        QiqiuUtils.qiqiuConfig = dic[1];
        this.qiqiuAward = ReadTable.Read<Dictionary<int, Data_QiqiuAward>>(SingletonBehaviour<ResourceManager>.Instance.GetResource<TextAsset>(ResourceSource.game, "config/", "qiqiu_award").text, 1);
    }

    private void InitUI()
    {
        // The UI root is renamed so that the GameObject.Find("qiqiuui") lookups in StartCount,
        // CheckAwardOK and ScoreTextPanel match it.
        SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/ui/", "qiqiuui").name = "qiqiuui";
        InstanceUI<StartGamePanel>.Instance.Init();
        // The intro's start button leads to StartGame, and the end panel's retry button leads to
        // TryAgain.
        InstanceUI<GameIntroPanel>.Instance.InitCallBack(StartGame);
        InstanceUI<EndGamePanel>.Instance.InitCallBack(TryAgain);
    }


    public void InitTransParent()
    {
        // The parent sits at the origin with no rotation and unit scale, so a balloon's
        // coordinates are the same whether read locally or in world space.
        GameObject go = new GameObject("BalloonParent");
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.Euler(Vector3.zero);
        go.transform.localScale = Vector3.one;
        this.balloonParent = go;
        Debug.Log("InitTransParent");
    }

    private void InitAttachGyro()
    {
        GyroController gyroController = Camera.main.GetComponent<GyroController>();
        gyroController.AttachGyro();
    }

    void Start()
    {
        Init();
    }

    public void HideGameIntro()
    {
        InstanceUI<GameIntroPanel>.Instance.HideGameIntro();
    }

    public void StartGame()
    {
        // Reached both from the intro's start button and from TryAgain.
        InitAttachGyro();
        InstanceUI<StartGamePanel>.Instance.StartGame();
        StartCoroutine(StartCount());
    }

    private IEnumerator StartCount()
    {
        // Shows 3, 2 and 1 one second apart, each with the countdown sound, and then starts
        // spawning.
        int count = 3;
        while (count > 0)
        {
            // Each number gets a new tips panel under the UI canvas; TipsPanel.ShowNum destroys it
            // after one second.
            GameObject go = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/ui/", "tipspanel");
            go.transform.SetParent(GameObject.Find("qiqiuui").transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.GetComponent<TipsPanel>().ShowNum("" + count, Color.white);
            this.PlaySound(2);
            yield return new WaitForSeconds(1f);
            count--;
        }
        StartBalloon();
    }

    private void StartBalloon()
    {
        // ShowTime resets timeCount and addTimeCount, and the spawn target in UpdateBalloon
        // depends on both.
        InstanceUI<StartGamePanel>.Instance.ShowTime();
        this.specialCount = 0;
        QiqiuUtils.isUpdateBalloon = true;
        // Spawns balloons 1 to oneSecondsCount as the first batch and leaves balloonIndex one past
        // that batch. With a count of 5, balloons 1 to 5 appear and the index ends at 6.
        balloonIndex = 1;
        while (balloonIndex <= QiqiuUtils.qiqiuConfig.oneSecondsCount)
        {
            ShowBalloon("balloon" + balloonIndex, 1, balloonIndex % 6);
            balloonIndex = balloonIndex + 1;
        }
    }

    private void UpdateBalloon()
    {
        // While the ice skill is on, game time runs at a fifth of real time. A tick then takes
        // five real seconds, which slows both the clock and spawning.
        if (QiqiuUtils.isIceSkill)
        {
            updateTime += Time.deltaTime * 0.2f;
        }
        else
        {
            updateTime += Time.deltaTime;
        }
        // Each full second of game time lowers the remaining time by one. Any time past 1 in the
        // accumulator is dropped, not carried over.
        if (updateTime > 1f)
        {
            updateTime = 0f;
            QiqiuUtils.timeCount--;
            if (QiqiuUtils.timeCount > 0)
            {
                // The target is oneSecondsCount × (1 + elapsed seconds), where elapsed =
                // configured time + addTimeCount − remaining time. With a count of 5, 60 seconds
                // and nothing added, the first tick leaves 59 seconds, so the target is 10 and
                // balloons 6 to 10 spawn.
                while (balloonIndex <= (QiqiuUtils.qiqiuConfig.oneSecondsCount + ((QiqiuUtils.qiqiuConfig.timeCount + QiqiuUtils.addTimeCount) - QiqiuUtils.timeCount) * QiqiuUtils.qiqiuConfig.oneSecondsCount))
                {
                    ShowBalloon("balloon" + balloonIndex, 1, balloonIndex % 6);
                    balloonIndex = balloonIndex + 1;
                }
            }
        }
        // This check runs every frame, not only on ticks, so spawning stops as soon as timeCount
        // is zero or below.
        if (QiqiuUtils.timeCount <= 0)
        {
            QiqiuUtils.isUpdateBalloon = false;
            updateTime = 0f;
            this.isEnd = true;
        }
    }

    public void ShowBalloon(string _balloonName, int level, int index)
    {
        GameObject balloonModelS = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/model/", "qiqiu_model");
        // The circle point has a length from 0 up to 26 and is pushed out by 22, so balloons land
        // 22 to 48 units from the centre and 25 units below it. For example, (3,4), with length 5,
        // becomes (16.2, 21.6), with length 27.
        Vector2 circlePoint = Random.insideUnitCircle * 26f;
        Vector2 ringPoint = circlePoint.normalized * (22f + circlePoint.magnitude);
        Vector3 offset = new Vector3(ringPoint.x, -25, ringPoint.y);
        // This centre matches the camera position that ResetCamera restores, so balloons surround
        // that viewpoint.
        balloonModelS.transform.localPosition = offset + new Vector3(1000f, 0f, -30f);
        // The final scale falls between 2.4 and 6.
        balloonModelS.transform.localScale = Vector3.one * 3f * Random.Range(0.8f, 2f);
        balloonModelS.transform.parent = this.balloonParent.transform;
        balloonModelS.name = _balloonName;
        Balloon balloon = balloonModelS.GetComponent<Balloon>();
        // Integer Random.Range excludes its upper bound, so ball is 0 to 3. It picks one of the
        // first four colours and is also the move type passed to DoMove.
        int ball = Random.Range(0, 4);
        balloonModelS.SetActive(true);
        balloon.SetScoreColor(this.balloonColor[ball]);
        // The counter starts at 0 in StartBalloon, so the 122nd balloon of a round is the first
        // special one. After that, every 121st balloon is special and uses move type 4.
        if (this.specialCount > 120)
        {
            this.specialCount = 0;
            balloon.SetSpecial(true);
            balloon.DoMove(4);
        }
        else
        {
            balloon.DoMove(ball);
        }
        this.specialCount++;
    }

    public void DeleteAll()
    {
        // Destroy takes effect at the end of the frame, so the child count and child indexes stay
        // the same while this loop runs.
        int balloonNum = this.balloonParent.transform.childCount;
        for (int i = 0; i < balloonNum; i++)
        {
            Destroy(this.balloonParent.transform.GetChild(i).gameObject);
        }
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Retry hides the end panel, clears leftover balloons and reruns StartGame, which skips the
    /// intro.
    /// </summary>
    public void TryAgain()
    {
        InstanceUI<EndGamePanel>.Instance.HideEnd();
        DeleteAll();
        this.StartGame();
    }

    void Update()
    {
        // Fires once the timer has ended and the parent has no balloons left. It restores the
        // camera, hides the in-game display and sends the score for a prize lookup, whose reply
        // goes to CheckAwardOK.
        if (this.isEnd && (this.balloonParent.transform.childCount < 1))
        {
            InstanceUI<StartGamePanel>.Instance.EndTime();
            ResetCamera();
            this.isEnd = false;
            InstanceUI<StartGamePanel>.Instance.HideStart();
            SingletonBehaviour<MessageManager>.Instance.HttpSend("/qiqiou/getPrizeInfo?actId;gameData;customerId", delegate(HttpRespondData respond) {
                this.CheckAwardOK(respond);
            }, null, EncryType.DES, Singleton<GlobalDataManager>.Instance.enter_scene_info.enter_scene_mould_id, QiqiuUtils.sorce, Singleton<GlobalDataManager>.Instance.global_user_info.customID);
        }

        if (QiqiuUtils.isUpdateBalloon)
        {
            UpdateBalloon();
        }
    }

    /// <summary>
    /// Linear search of the award table. It returns the first entry whose award_itemId matches, or
    /// null if none does.
    /// </summary>
    private Data_QiqiuAward GetAwardByItem(int itemId)
    {
        foreach (KeyValuePair<int, Data_QiqiuAward> kv in this.qiqiuAward)
        {
            if (kv.Value.award_itemId == itemId)
            {
                return kv.Value;
            }
        }
        return null;
    }

    private void CheckAwardOK(HttpRespondData respond){
        string result = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        InstanceUI<EndGamePanel>.Instance.ShowBg();
        Debug.Log("Qiqiu CheckAwardOK " + result);
        jsondata_qiqiu_checkaward checkAward = JsonUtility.FromJson<jsondata_qiqiu_checkaward>(result);
        // An award is shown only when the flag is "1" and the prize id is in the award table;
        // otherwise the score is submitted at once. Both paths end in AddSendOK.
        if (checkAward.flag == "1" && this.GetAwardByItem(checkAward.result.prizeId) != null)
        {
            Data_QiqiuAward award = this.GetAwardByItem(checkAward.result.prizeId);
            if (award != null)
            {
                Debug.Log(award.award_res);
                GameObject.Find("qiqiuui").GetComponent<Canvas>().worldCamera = Camera.main;
                this.goAward = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/model/", award.award_res);
                this.goAward.SetActive(true);
                // HideAward submits the score once the award has been on screen for three seconds.
                StartCoroutine(HideAward());
                // Only positive prize ids are claimed; GetAwaredOk only logs the reply.
                if (checkAward.result.prizeId > 0)
                {
                    SingletonBehaviour<MessageManager>.Instance.HttpSend("/qiqiou/getRealPrize?actId;customerId;prizeId", delegate(HttpRespondData res)
                    {
                      this.GetAwaredOk(res);
                    }, null, EncryType.DES, Singleton<GlobalDataManager>.Instance.enter_scene_info.enter_scene_mould_id, Singleton<GlobalDataManager>.Instance.global_user_info.customID, checkAward.result.prizeId);
                }
            }
            return;
        }
        else
        {
            SingletonBehaviour<MessageManager>.Instance.HttpSend("/qiqiou/fractionRanking?customerId;score;gameId", delegate(HttpRespondData res)
            {
                this.AddSendOK(res);
            }, null, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID, QiqiuUtils.sorce , Singleton<GlobalDataManager>.Instance.enter_scene_info.enter_scene_mould_id);
        }   
    }

    private IEnumerator HideAward()
    {
        yield return new WaitForSeconds(3f);
        // After the award model is removed, the score is submitted the same way as on the no-prize
        // path.
        this.goAward.SetActive(false);
        Destroy(this.goAward);
        SingletonBehaviour<MessageManager>.Instance.HttpSend("/qiqiou/fractionRanking?customerId;score;gameId", delegate (HttpRespondData res)
        {
            this.AddSendOK(res);
        }, null, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID, QiqiuUtils.sorce, Singleton<GlobalDataManager>.Instance.enter_scene_info.enter_scene_mould_id);
    }

    private void GetAwaredOk(HttpRespondData respond){
        string result = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        Debug.Log("Qiqiu GetAwaredOk " + result);
    }

    private void AddSendOK(HttpRespondData respond){
        string result = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        jsondata_qiqiu_score scoreData = JsonUtility.FromJson<jsondata_qiqiu_score>(result);
        // Stored for RankPage, whose header reads the score and id from it.
        GlobalMsgData.qiqiuScoreData = scoreData.result;
        // Hides the background that CheckAwardOK showed and brings up the score view.
        InstanceUI<EndGamePanel>.Instance.HideBg();
        InstanceUI<EndGamePanel>.Instance.ShowScore();
        Debug.Log("qiqiuScoreData" + GlobalMsgData.qiqiuScoreData.score + "id" + GlobalMsgData.qiqiuScoreData.id);
    }

    public void ResetCamera()
    {
        GyroController gyroController = Camera.main.GetComponent<GyroController>();
        // Undoes the gyro attachment from StartGame and returns the camera to the centre that
        // balloons spawn around.
        gyroController.DetachGyro();
        Camera.main.transform.localPosition = new Vector3(1000f, 0f, -30f);
        Camera.main.transform.localRotation = Quaternion.Euler(Vector3.zero);
        Camera.main.transform.localScale = Vector3.one;
    }
}
