/*
 * Runs the AR scan screen that opens over the map. On start it wires its buttons, hides the map
 * (main camera off, map UI scaled to zero, role layer hidden, music stopped) and starts EasyAR
 * with CreateTargets as the callback. The targets built there report back through ScanSuccess, and
 * the canScan flag lets only one report through until ResetScan rebuilds the targets. The back
 * button undoes each step of OpenMapScan and destroys every target held in targetlist.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EasyAR;

public class MapScan : InstanceUI<MapScan>
{
    public Button backBtn;
    public Button hideTipBtn;
    public Button showTipBtn;
    public Image scanImage;
    private MapRoleBaseInfo info;
    public GameObject tipGo;
    public GameObject lockGo;

    //EasyAR
    public string scanPicName;
    public string scanmovieName;
    public List<string> scanMovieNames = new List<string>();
    private Camera ca;
    private GameObject mapui;
    private Transform mapcharTrans;
    /// <summary>
    /// ScanSuccess clears this flag and only ResetScan sets it again, so each scan is handled once.
    /// </summary>
    private bool canScan = true;//是否可以发起扫描
    /// <summary>
    /// Holds every target made by CreateTargets, so that DestoryTarget can destroy them together.
    /// </summary>
    private List<ImageTargetBaseBehaviour> targetlist = new List<ImageTargetBaseBehaviour>();
    protected override void DoStart()
    {
        Init();
        OpenMapScan();       
    }
    /// <summary>
    /// 初始化
    /// </summary>
    void Init() { 
        backBtn.onClick.AddListener(DidclickBackBtn);
        hideTipBtn.onClick.AddListener(DidClickHideTipBtn);
        showTipBtn.onClick.AddListener(DidClickShowTipBtn);
    }
    /// <summary>
    /// 退出界面
    /// </summary>
    void DidclickBackBtn()
    {
        // Reverses OpenMapScan, so the cached camera, map UI and role parent must already be set,
        // which means OpenMapScan has to have run first.
        EasyARTools.DestoryAR();
        ca.enabled = true;
        mapui.transform.localScale = Vector3.one;
        mapcharTrans.gameObject.SetActive(true);
        DestoryTarget();
        //播放地图背景音乐
        SingletonBehaviour<SoundManager>.Instance.PlayMusic(ResourceSource.lobby, "music03", true, 1f, true);
        UIManager.CloseUI(gameObject);
    }
    /// <summary>
    /// 关闭提示
    /// </summary>
    void DidClickHideTipBtn()
    {
        tipGo.SetActive(false);
    }
    /// <summary>
    /// 开启提示
    /// </summary>
    void DidClickShowTipBtn()
    {
        tipGo.SetActive(true);
    }
    /// <summary>
    /// 打开Mapscan界面
    /// </summary>
    void OpenMapScan()
    {
        // The camera, map window and role parent are looked up once and cached, so the back button
        // restores the same objects it hid.
        if (ca == null)
        {
            ca = Camera.main;
        }
        ca.enabled = false;
        if(mapui==null)
        {
            mapui = transform.parent.Find("map_window_mainui").gameObject;
        }
        mapui.transform.localScale = Vector3.zero;
        info = info;
        if(mapcharTrans==null)
        {
            mapcharTrans = SingletonBehaviour<MapRoleManager>.Instance.mCharacterParent.parent;
        }
        mapcharTrans.gameObject.SetActive(false);
        //停止地图背景音乐
        SingletonBehaviour<SoundManager>.Instance.StopMusic("music03");
        SendEasyARKey();
    }
    /// <summary>
    /// 扫描成功
    /// </summary>
    /// <param name="id">图片id</param>
    public void ScanSuccess(string id)
    {
        if (!canScan)
        {
            return;
        }
        canScan = false;
        // Only the picture card (id "0") loads the tree object and clears the targets here; other
        // ids just lock scanning and hide the buttons below.
        if (id == "0")//图卡
        {            
            SingletonBehaviour<ResourceManager>.Instance.GetResource<Map_scan_object>(ResourceSource.lobby, "prefab/model/", "map_scan_christmastree", false);
            DestoryTarget();
        }
        lockGo.SetActive(false);
        showTipBtn.gameObject.SetActive(false);
        backBtn.gameObject.SetActive(false);
    }
    public void ResetScan()
    {
        canScan = true;
        lockGo.SetActive(true);
        showTipBtn.gameObject.SetActive(true);
        backBtn.gameObject.SetActive(true);
        // The targets were destroyed on success or on loss, so a fresh set is created for the next
        // scan.
        CreateTargets();
    }

    public void DestoryTarget()
    {
        for (int i = 0; i < targetlist.Count; i++)
        {
            GameObject.Destroy(targetlist[i].gameObject);
        }
        // Clearing the list after destroying keeps CreateTargets from appending to entries that
        // were already destroyed.
        targetlist.Clear();
    }
    /// <summary>
    /// 设置图标
    /// </summary>
    /// <param name="textureName"></param>
    void SetIcon(string textureName)
    {
        Texture2D texture = SingletonBehaviour<ResourceManager>.Instance.GetResource<Texture2D>(ResourceSource.lobby, "icon/", textureName);
        if (texture != null)
            scanImage.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
    }
    /// <summary>
    /// easyAR.key
    /// </summary>
    void SendEasyARKey()
    {
        // CreateTargets is handed to InitAR as a callback, so the targets are made only when
        // EasyAR calls it back.
        EasyARTools.InitAR(CreateTargets, 0.5f);
        lockGo.SetActive(true);
        tipGo.SetActive(true);
    }
    void CreateTargets()
    {
        // Builds one picture target plus one video target per entry in scanMovieNames, all bound
        // to the first ImageTrackerBehaviour found and sized 8 by 8. Video prefabs are looked up
        // by index, so entry 2 uses "mapscanvideotarget2".
        ImageTrackerBehaviour iTracker = FindObjectOfType<ImageTrackerBehaviour>();

        //图片目标
        ImageTargetBaseBehaviour mIT = SingletonBehaviour<ResourceManager>.Instance.GetResource<ImageTargetBaseBehaviour>(ResourceSource.lobby, "prefab/model/", "mapscantarget", false);
        mIT.Bind(iTracker);
        mIT.SetupWithImage(EasyARTools.GetARDataPath(scanPicName, ResourceSource.lobby), StorageType.Absolute, scanPicName, new Vector2(8, 8));
        targetlist.Add(mIT);
        //视频目标
        for (int i = 0; i < scanMovieNames.Count; i++)
        {
            string networkIt_videoTarget = "mapscanvideotarget" + i;
            ImageTargetBaseBehaviour mIT_network = SingletonBehaviour<ResourceManager>.Instance.GetResource<ImageTargetBaseBehaviour>(ResourceSource.lobby, "prefab/model/", networkIt_videoTarget, false);
            mIT_network.Bind(iTracker);
            mIT_network.SetupWithImage(EasyARTools.GetARDataPath(scanMovieNames[i], ResourceSource.lobby), StorageType.Absolute, scanMovieNames[i], new Vector2(8, 8));
            targetlist.Add(mIT_network);
        }
    }

}
