using EasyAR;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScanMainLogic : MonoBehaviour {

    // 配置数据
    Dictionary<int, Data_MapTreasure> treasureDic;
    Dictionary<string, Data_Bag> itemDic;

    // UI
    ScanScanScanPanel UIRoot;

    // 当前奖品
    int currentTreasureId;                 //宝藏类型
    int maxAwardTime;             //宝藏允许领取奖励的最大次数
    int currentAwardTime;         //当前领取次数
    string prefKey;               //服务器偏好存储KEY

	void Start () 
    {
        InitConfig();
        InitEasyAR();
        InitUI();

    }
    private void Update()
    {
#if UNITY_EDITOR
        //TEST
        if (Input.GetKeyDown(KeyCode.A))
        {
            StartGetTreasureAward(31002);
        }
#endif
    }

    void InitUI()
    {
        GameObject UIPrefab = SingletonBehaviour<UIManager>.Instance.OpenUI<GameObject>("scanscanscanpanel", ResourceSource.game, Anchor.Center_Center, UILayer.Top, false);
        UIRoot = UIPrefab.GetComponent<ScanScanScanPanel>();
        UIRoot.ScanManager = this;
    }

    void InitConfig()
    {
        treasureDic = Singleton<ConfigManager>.Instance.GetConfigData<int, Data_MapTreasure>("treasure");
        itemDic = Singleton<ConfigManager>.Instance.GetConfigData<string, Data_Bag>("item");
    }

   
    // easyAR 初始化
    void InitEasyAR()
    {
        EasyARTools.InitAR(CreateArTargets, 0.5f);
    }

    // 获取easyARKey
    void GetEasyARKey()
    {
    }
    void GetEasyARKey_Ok(HttpRespondData respones)
    {
        SingletonUI<LoadingPanel>.Instance.Close();

        string plainData = SingletonBehaviour<EncryManager>.Instance.Decrypt(respones.respond, EncryType.DES);
        jsondata_easyar_key key = JsonUtility.FromJson<jsondata_easyar_key>(plainData);

        CreateArTargets();

        SingletonUI<LoadingPanel>.Instance.Close();
    }

    void GetEasyARKey_Error(HttpRespondData respones)
    {
        SingletonUI<NoticePanel>.Instance.Open("网络错误，请重试", ExitGame);
    }

    // 创建easyAR目标
    void CreateArTargets()
    {
        foreach (int treasureId in ScanGameParams.treasures)
        {
            ImageTargetType1 target = CreateTargets(treasureDic[treasureId].data_maptreasure_scanstate, treasureDic[treasureId].arTarget);
            target.treasureId = treasureId;
            target.AblityTrigger += StartGetTreasureAward;
            target.TargetFound += TargetFound;
            target.TargetLost += TargetLost;
        }
    }

    ImageTargetType1 CreateTargets(string scanPicName, string modelName)
    {
        ImageTrackerBehaviour tracker = GameObject.FindObjectOfType<ImageTrackerBehaviour>();
        ImageTargetType1 ib = SingletonBehaviour<ResourceManager>.Instance.GetResource<ImageTargetType1>(ResourceSource.game, "prefab/model/", modelName, false);
        ib.Bind(tracker);
        ib.SetupWithImage(EasyARTools.GetARDataPath(scanPicName, ResourceSource.game), StorageType.Absolute, scanPicName, new Vector2(8, 8));
        return ib;
    }

    // 获取当前奖品的领取次数
    void StartGetTreasureAward(int _treasureId)
    {
        StopScan();
        SingletonUI<LoadingPanel>.Instance.Open(string.Empty, 0.5f);
        this.currentTreasureId = _treasureId;
        this.prefKey = _treasureId.ToString();
        this.maxAwardTime = treasureDic[_treasureId].maxAwardTime;

        Singleton<ServerRequestManager>.Instance.GetCustomerPref(prefKey, GetPref_Ok, GetPref_Error);
    }

    void GetPref_Ok(string value)
    {
        Debug.Log("领取次数：" + value + "奖品id：" + this.currentTreasureId);
        if (!int.TryParse(value, out this.currentAwardTime))
        {
            this.currentAwardTime = 0;
        }

        if (currentAwardTime < maxAwardTime)
        {
            Message_GetCreature();
        }
        else
        {
            SingletonUI<LoadingPanel>.Instance.Close();
            SingletonUI<NoticePanel>.Instance.Open("已经领取过奖励了", StartScan);
        }
    }

    void GetPref_Error(string value)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        SingletonUI<NoticePanel>.Instance.Open("奖励获取失败，请重试", StartScan);
    }
    void Message_GetCreature()
    {
        SingletonBehaviour<MessageManager>.Instance.HttpSend("/util/getCreature?customerId;dId", MessageGetCreatureOK, MessageGetCreatureError, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID, this.currentTreasureId);
    }

    void MessageGetCreatureOK(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();

        string plainData = string.Empty;
        if (respond.respond != string.Empty)
        {
            plainData = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        }
        else
        {
            Debug.Log("返回错误"+respond.respond);

            jsondata_getCreature redata = new jsondata_getCreature();
            redata.flag = "0";
            redata.msg = string.Empty;
            redata.result = new List<jsondata_getCreature_data>();
            jsondata_getCreature_data item = new jsondata_getCreature_data();
            plainData = JsonUtility.ToJson(redata);
        }

        Debug.Log("MessageGetCreatureOK data"+plainData);
            jsondata_getCreature jsondata = JsonUtility.FromJson<jsondata_getCreature>(plainData);

            if (jsondata.flag == "1")
            {
                AddAwardCount();
                OpenAwardPanel(jsondata.result);
            }
            else
            {
                SingletonUI<LoadingPanel>.Instance.Close();
                SingletonUI<NoticePanel>.Instance.Open("奖励获取失败，请重试", StartScan);
            }
        
    }

    void MessageGetCreatureError(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        SingletonUI<NoticePanel>.Instance.Open("奖励获取失败，请重试", StartScan);
    }


    void AddAwardCount()
    {
        Singleton<ServerRequestManager>.Instance.SetCustomerPref(prefKey, (currentAwardTime + 1).ToString(), SetPref_Ok, SetPref_Error);
    }

    void SetPref_Ok(string value)
    { }
    void SetPref_Error(string value)
    { }

    void OpenAwardPanel(List<jsondata_getCreature_data> awardData)
    {
        SingletonUI<LoadingPanel>.Instance.Close();

        List<ItemGroup> itemGroupList = new List<ItemGroup>();
        foreach (jsondata_getCreature_data data in awardData)
        {
            ItemGroup itemGroup = new ItemGroup(this.itemDic[data.articleid.ToString()], data.count);
            itemGroupList.Add(itemGroup);
        }
        UIRoot.OpenAwardPanel(itemGroupList);
    }

    public void StartScan()
    {
        UIRoot.ScanPanel.SetActive(true);
        EasyARTools.StartTrack();
    }

    public void StopScan()
    {
        UIRoot.ScanPanel.SetActive(false);
        EasyARTools.StopTrack();
    }

    void TargetFound(TargetAbstractBehaviour tar)
    {
        UIRoot.ScanPanel.SetActive(false);
    }

    void TargetLost(TargetAbstractBehaviour tar)
    {
        UIRoot.ScanPanel.SetActive(true);
    }

    public void ExitGame()
    {
        SingletonBehaviour<LogicManager>.Instance.SentEvent("GameOver");
    }
}
