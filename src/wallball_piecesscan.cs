/*
 * Runs the image-recognition view for finding a piece. It hides the main game UI and builds an
 * image target bound to the scene's tracker. On recognition it spawns the interactive scan object
 * and blocks further scans. The flow is DoStart, then ScanSuccess on recognition, then ResetScan
 * from the award panel, which rebuilds the target. The back button instead destroys the target and
 * returns to the summon window.
 */
using EasyAR;
using UnityEngine;
using UnityEngine.UI;

public class wallball_piecesscan : InstanceUI<wallball_piecesscan>
{
    #region ui
    public Button backBtn;

    public Button hideTipBtn;
    public Button showTipBtn;

    public Image scanImage;
    #endregion

    private MapRoleBaseInfo info;
    public GameObject tipGo;

    
    public GameObject lockGo;

    #region 本地字符串
    public string scanPicName;
    #endregion

    private ImageTargetBaseBehaviour angelTB;
    private GameObject mainui;

    /// <summary>
    /// Guards ScanSuccess, so a target recognized again before ResetScan does not spawn a second
    /// object.
    /// </summary>
    private bool canScan = true;

    #region 公有方法
    protected override void DoStart()
    {
        Init();
        CreateTargets();


        // Limits which layers the render camera draws while this view is open.
        GameObject.Find("RenderCamera").GetComponent<Camera>().cullingMask = -135266305;
    }
    #endregion

    #region 私有方法
    private void Init()
    {
        backBtn.onClick.AddListener(DidclickBackBtn);
        hideTipBtn.onClick.AddListener(DidClickHideTipBtn);
        showTipBtn.onClick.AddListener(DidClickShowTipBtn);

        if (mainui == null)
        {
            mainui = transform.parent.FindChild("wallball_window_mainui").gameObject;
        }

        // Scaling the main UI to zero hides it without deactivating it; the back button restores
        // scale one.
        mainui.transform.localScale = Vector3.zero;
    }

    private void DidclickBackBtn()
    {
        // angelTB must still exist here. ScanSuccess also destroys it, which is why it hides the
        // back button.
        Destroy(angelTB.gameObject);

        UIManager.CloseUI(gameObject);
        SingletonBehaviour<UIManager>.Instance.OpenUI<GameObject>("wallball_window_summon", ResourceSource.game, Anchor.Center_Center);

        mainui.transform.localScale = Vector3.one;
    }

    private void DidClickHideTipBtn()
    {
        tipGo.SetActive(false);
    }

    private void DidClickShowTipBtn()
    {
        tipGo.SetActive(true);
    }



    #region 识别碎片
    public void ScanSuccess()
    {
        if(!canScan)
        return;

        canScan = false;

        // The loaded object's OnInit places it in front of the camera, and its own click handling
        // opens the award panel.
        SingletonBehaviour<ResourceManager>.Instance.GetResource<wallball_scan_object>(ResourceSource.game, "prefab/model/", "wallball_scan_christmastree").OnInit();

        lockGo.SetActive(false);



        //隐藏自身ui
        showTipBtn.gameObject.SetActive(false);
        backBtn.gameObject.SetActive(false);


        // Removing the target stops further recognition until ResetScan creates a new one.
        Destroy(angelTB.gameObject);
    }
    #endregion

    public void ResetScan()
    {
        canScan = true;

        lockGo.SetActive(true);
        showTipBtn.gameObject.SetActive(true);
        backBtn.gameObject.SetActive(true);
        CreateTargets();


    }

    private void SetIcon(string textureName)
    {
        Texture2D mTex2D = SingletonBehaviour<ResourceManager>.Instance.GetResource<Texture2D>(ResourceSource.lobby, "icon/", textureName);
        if (mTex2D != null)
        {
            scanImage.sprite = Sprite.Create(mTex2D, new Rect(0, 0, mTex2D.width, mTex2D.height), new Vector2(0.0f, 0.0f));
        }
    }

    /// <summary>创建目标的游戏对象</summary>
    void CreateTargets()
    {
        ImageTrackerBehaviour findAugmentanTargets = FindObjectOfType<ImageTrackerBehaviour>();

        angelTB = SingletonBehaviour<ResourceManager>.Instance.GetResource<ImageTargetBaseBehaviour>(ResourceSource.game, "prefab/model/", "wallball_piecesscantarget");
        angelTB.Bind(findAugmentanTargets);
        // The tracked image is read from the AR data path for scanPicName and registered under
        // that name with a size of 8 by 8.
        angelTB.SetupWithImage(EasyARTools.GetARDataPath(scanPicName, ResourceSource.game), StorageType.Absolute, scanPicName, new Vector2(8, 8));
    }
    #endregion
}
