/*
 * Main map toolbar that links each button to the window or action it opens. Start attaches and
 * initializes a BagLogic component before registering listeners, and the package button reuses it.
 * The compass button toggles map rotation by compass and enables or disables the icon script to
 * match. The shop and wheel buttons each add a new logic component to this object on every click.
 */
using UnityEngine;
using UnityEngine.UI;

public class map_window_mainui : InstanceUI<map_window_mainui>
{
    /// <summary>
    /// Both values are passed unchanged to OpenShopUI when the shop button is pressed.
    /// </summary>
    public int shopId = 1;      // 默认商店ID
    public string shopName = "远程商店";

    public Button quitButton;
    public Button compassButton;
    public Button activityButton;
    public Button packageButton;
    public Button exchangeButton;
    public Button scanButton;
    public Button shopButon;
    public Button spinTheWheel;

    protected override void DoStart()
    {
        gameObject.AddComponent<BagLogic>();
        InstanceBehaviour<BagLogic>.Instance.Init();
        quitButton.onClick.AddListener(OnClickQuitBtn);
        compassButton.onClick.AddListener(OnClickCompassBtn);
        activityButton.onClick.AddListener(OnClickActivityBtn);
        packageButton.onClick.AddListener(OnClickPackageBtn);
        exchangeButton.onClick.AddListener(OnClickExchangeBtn);
        scanButton.onClick.AddListener(OnClickScanBtn);
        shopButon.onClick.AddListener(OnClickShopBtn);
        spinTheWheel.onClick.AddListener(OnClickSpinTheWheelBtn);
    }

    #region 按钮事件
   
    void OnClickShopBtn()
    {
        // AddComponent runs on every click, so repeated clicks leave one more ShopLogic component
        // on this object each time.
        gameObject.AddComponent<ShopLogic>();
        InstanceBehaviour<ShopLogic>.Instance.OpenShopUI(shopId, shopName);
    }

    void OnClickQuitBtn()
    {
        SingletonBehaviour<GlobalManager>.Instance.ExitPlug();
    }

    void OnClickCompassBtn()
    {
        // The current compass flag selects the branch, so each click flips it. Enabling or
        // disabling the icon script triggers its OnEnable or OnDisable, which changes the icon's
        // look.
        if (SingletonBehaviour<MapManager>.Instance.mMapTouch.mRotationMapByCompass)
        {
            SingletonBehaviour<MapManager>.Instance.mMapTouch.EnableRotationByCompass(false);
            compassButton.GetComponentInChildren<map_window_mainui_item_compass>().enabled = false;
        }
        else
        {
            SingletonBehaviour<MapManager>.Instance.mMapTouch.EnableRotationByCompass(true);
            compassButton.GetComponentInChildren<map_window_mainui_item_compass>().enabled = true;
        }
    }

    void OnClickActivityBtn()
    {
        SingletonBehaviour<UIManager>.Instance.OpenUI<GameObject>("map_window_activity", ResourceSource.lobby, Anchor.Center_Center,UILayer.Top,false);
        InstanceUI<map_window_activity>.Instance.Open();
    }

    public void OnClickPackageBtn()
    {
        // Init runs again before each bag open, not only at start.
        InstanceBehaviour<BagLogic>.Instance.Init();
        InstanceBehaviour<BagLogic>.Instance.OpenBagUI();
    }

    void OnClickExchangeBtn()
    {
        SingletonBehaviour<UIManager>.Instance.OpenUI<map_window_exchange_panel>("map_window_exchangepanel", ResourceSource.lobby, Anchor.Center_Center, UILayer.Top, false);

    }

    void OnClickScanBtn()
    {
        // The operation is recorded before the scan window opens.
        SingletonBehaviour<OpcodeManager>.Instance.RecordOperate("mapscan");
        SingletonBehaviour<UIManager>.Instance.OpenUI<GameObject>("mapscan", ResourceSource.lobby, Anchor.Center_Center,UILayer.Top,false);
    }
    void OnClickSpinTheWheelBtn()
    {//转盘
        SingletonBehaviour<OpcodeManager>.Instance.RecordOperate("Spinwheel");
        // Each press adds another WheelBtnLogic, and the new component is passed to its own
        // request method.
        WheelBtnLogic wbLogic = gameObject.AddComponent<WheelBtnLogic>();
        wbLogic.AskUserItem_TimeServer(wbLogic);
    }
    #endregion
}
