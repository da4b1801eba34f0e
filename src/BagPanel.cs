/*
 * Drives the bag screen. Open starts five independent server requests: the bag contents, the JinBi
 * balance, the LiuLiang and HuaFei balances, and the MSG_IsClickBox check. Each reply callback
 * decrypts its DES payload, parses the JSON and fills only its own part of the panel. The bag
 * reply is stored in the static BagLogic.jsondataBag and drawn through the BagList of the
 * goBagList entry picked by currentPage. The panel is shown and hidden by scaling between one and
 * zero, and the buy buttons pass the shown balance to ExchangeLogic.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 背包的面板
/// </summary>
public class BagPanel : InstanceUI<BagPanel>
{
    public Button backButton;
    public Button BuyLiuliang;
    public Button BuyHuafei;

    public Text coinText;
    public Text liuliangText;
    public Text huafeiText;

    /// <summary>
    /// One tab object per page, indexed by the page number given to ShowBagListByPage; each entry
    /// read must carry a BagList component, and index 2 is never read.
    /// </summary>
    public List<GameObject> goBagList = new List<GameObject>();

    public GameObject kaquanContent;
    public Transform gotoKaquanPage;

    /// <summary>
    /// Starts at 0, so the first bag reply draws page 0 unless ShowBagListByPage already recorded
    /// another index.
    /// </summary>
    private int currentPage;


    private void Start()
    {
        backButton.onClick.AddListener(BackButton);
        BuyLiuliang.onClick.AddListener(BuyLiuliangButton);
        BuyHuafei.onClick.AddListener(BuyHuafeiButton);

        // The coupon content starts hidden; only MessageUserStateOK turns it back on.
        HideKaquanItem();
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // The detail popup is removed on any press except one that lands on UI while the
            // EventSystem has a selected object, so clicks on empty space or on non-selectable
            // graphics both dismiss it.
            if ((IsPointerOverUIObject() && EventSystem.current.currentSelectedGameObject != null) == false)
            {
                InstanceBehaviour<BagLogic>.Instance.DeleteBagDetailUI();
            }
        }
    }

    void MessageClickBoxOK(HttpRespondData data)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        string str = SingletonBehaviour<EncryManager>.Instance.Decrypt(data.respond, EncryType.DES);
        jsondata_TreasureBoxInfo message = JsonUtility.FromJson<jsondata_TreasureBoxInfo>(str);
        // Only a flag of "1" with status toclicked goes on; it sets the testButton flag and chains
        // a user-state request whose reply decides how the coupon buttons look.
        if (string.Equals(message.flag, "1"))
        {
            if (message.result.status == (int)AddressState.toclicked)
            {
                testButton.isShowkaquan = true;
                SingletonBehaviour<MessageManager>.Instance.HttpSend(MsgUrl.MSG_UserState,
                MessageUserStateOK, MessageUserStateError, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID);
            }
        }
    }

    void MessageClickBoxError(HttpRespondData data)
    {
        Debug.LogError("run here");
    }

    void MessageUserStateOK(HttpRespondData data)
    {
        string str = SingletonBehaviour<EncryManager>.Instance.Decrypt(data.respond, EncryType.DES);
        jsondata_User_State message = JsonUtility.FromJson<jsondata_User_State>(str);
        if (string.Equals(message.flag, "1"))
        {
            // Each recognised status shows kaquanContent and rewires the Content.Instance buttons;
            // RemoveAllListeners before AddListener keeps repeated replies from stacking handlers.
            // Other statuses leave the content as it was.
            if (message.result.status == (int)UserState.NotBinding)
            {
                kaquanContent.SetActive(true);
                Content.Instance._00Text.text = "查看详情";
                Content.Instance._00.onClick.RemoveAllListeners();
                Content.Instance._00.onClick.AddListener(Content.Instance._00method);
            }
            else if (message.result.status == (int)UserState.None)
            {
                kaquanContent.SetActive(true);
                Content.Instance._00Text.text = "查看详情";
                Content.Instance._00.onClick.RemoveAllListeners();
                Content.Instance._00.onClick.AddListener(Content.Instance._00method);

                Content.Instance._01.onClick.RemoveAllListeners();
                Content.Instance._01.onClick.AddListener(Content.Instance._01method);

                // The image object paired with the second button is hidden and the button is
                // tinted to 78% alpha.
                Content.Instance._01image.gameObject.SetActive(false);
                Content.Instance._01.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 0.78f);
            }
            else if (message.result.status == (int)UserState.Qualified)
            {
                kaquanContent.SetActive(true);
                Content.Instance._00Text.text = "已通过";
                Content.Instance._00.onClick.RemoveAllListeners();
                Content.Instance._00.onClick.AddListener(Content.Instance._00method);

                Content.Instance._01.onClick.RemoveAllListeners();
                Content.Instance._01.onClick.AddListener(Content.Instance._01method);

                Content.Instance._02.onClick.RemoveAllListeners();
                Content.Instance._02.onClick.AddListener(Content.Instance._02method);

                Content.Instance._01image.gameObject.SetActive(false);
                Content.Instance._01.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 0.78f);

                Content.Instance._02image.gameObject.SetActive(false);
                Content.Instance._02.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 0.78f);
            }
            else if (message.result.status == (int)UserState.Unqualified)
            {
                kaquanContent.SetActive(true);
                Content.Instance._00Text.text = "未通过";
                Content.Instance._00.onClick.RemoveAllListeners();
                Content.Instance._00.onClick.AddListener(Content.Instance._00method);

                // Unlike the other branches, no listener is attached to the second and third
                // buttons, and their paired images are shown.
                Content.Instance._01image.gameObject.SetActive(true);
                Content.Instance._01.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 0.78f);

                Content.Instance._02image.gameObject.SetActive(true);
                Content.Instance._02.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 0.78f);
            }
        }
    }

    void MessageUserStateError(HttpRespondData data)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        Debug.LogError("run here");
    }

    void HideKaquanItem()
    {
        if (kaquanContent.activeSelf == true)
        {
            kaquanContent.SetActive(false);
        }
    }



    /// <summary>
    /// 判断点击是否在UI上
    /// </summary>
    public bool IsPointerOverUIObject()
    {
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        eventData.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> results = new List<RaycastResult>();
        // RaycastAll queries every raycaster in the scene, so any UI graphic under the mouse
        // counts, interactive or not.
        EventSystem.current.RaycastAll(eventData, results);
        return results.Count > 0;
    }


    /// <summary>
    /// 返回按键
    /// </summary>
    void BackButton()
    {
        // Hides by scale first, then lets BagLogic dispose of the bag UI.
        Close();
        InstanceBehaviour<BagLogic>.Instance.DeleteBagUI();
    }

    #region 请求背包数据

    /// <summary>
    /// 请求数据
    /// </summary>
    public void Message_BagList()
    {
        // This loading overlay is closed by MessageOK or MessageError.
        SingletonUI<LoadingPanel>.Instance.Open(string.Empty, 0.0f);

        SingletonBehaviour<MessageManager>.Instance.HttpSend(MsgUrl.MSG_GetUserArticleid,
            MessageOK, MessageError, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID);
    }

    private void MessageOK(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        string str = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        Debug.Log("data=" + str);
        BagLogic.jsondataBag = JsonUtility.FromJson<jsondata_bag>(str);
        // The flag is compared as a string here; on any other value the overlay is closed but the
        // panel keeps its current scale.
        if (BagLogic.jsondataBag.flag == "1")
        {
            ShowBagListByPage(currentPage);

            // The panel is revealed only after the page has been filled.
            this.transform.localScale = Vector3.one;
        }
    }

    #endregion

    #region 请求自己的金币数量

    void Message_CustomJinBi()
    {
        SingletonBehaviour<MessageManager>.Instance.HttpSend(MsgUrl.MSG_CurrencyQuery,
            MessageCustomJinBiOK, MessageCustomJinBiError, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID, (int)GameEnum.GoodType.JinBi);
    }
    void MessageCustomJinBiOK(HttpRespondData respond)
    {
        string str = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        jsondata_currency message = JsonUtility.FromJson<jsondata_currency>(str);
        SetGoldText(message.result.numberCurrency.ToString());
    }
    /// <summary>
    /// 请求流量、话费数量
    /// </summary>
    void Message_Currency(GameEnum.GoodType type, System.Action<string> set)
    {
        // Uses the same URL as the JinBi query but sends the given GoodType as goodsType and
        // passes the balance string to the setter. One method therefore serves both LiuLiang (1)
        // and HuaFei (5), and errors only close the loading panel.
        SingletonBehaviour<MessageManager>.Instance.HttpSend(MsgUrl.MSG_CurrencyQuery, respond =>
        {
            string str = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
            set(JsonUtility.FromJson<jsondata_currency>(str).result.numberCurrency.ToString());
        }, MessageCustomJinBiError, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID, (int)type);
    }
    void MessageCustomJinBiError(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
    }
    #endregion

    #region 加载背包数据数据
    void SetGoldText(string num)
    {
        this.coinText.text = num;
    }

    /// <summary>
    /// 根据页数刷新显示 目前有三个tab 分别是 精灵 人物 优惠卷
    /// </summary>
    public void ShowBagListByPage(int pageIndex)
    {
        // Nothing is drawn, and the page is not recorded, until a bag reply has been stored.
        if (BagLogic.jsondataBag == null)
            return;
        currentPage = pageIndex;

        //pageIndex == 2 优惠卷的页面
        if (pageIndex == 2)
        {
            return;
        }

        goBagList[pageIndex].GetComponent<BagList>().ShowBagListByType();

    }


    private void MessageError(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();

        // Confirming the notice resends the bag request, which reopens the loading overlay.
        SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!",() => {
            Message_BagList();
        });
    }

    #endregion

    public void Open()
    {
        // ExchangeLogic is attached to this panel on first use so the buy buttons have an instance
        // to write into.
        if (InstanceBehaviour<ExchangeLogic>.Instance == null)
        {
            this.gameObject.AddComponent<ExchangeLogic>();
        }
        // The replies to these requests can arrive in any order; each one fills only its own
        // fields.
        Message_BagList();
        Message_CustomJinBi();
        SingletonBehaviour<MessageManager>.Instance.HttpSend(MsgUrl.MSG_IsClickBox, MessageClickBoxOK, MessageClickBoxError, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID);
        Message_Currency(GameEnum.GoodType.LiuLiang, SetLiuliang);
        Message_Currency(GameEnum.GoodType.HuaFei, SetHuafei);
    }

    /// <summary>
    /// 设置流量数量
    /// </summary>
    void SetLiuliang(string num)
    {
        this.liuliangText.text = num;
    }
    /// <summary>
    /// 设置话费数量
    /// </summary>
    void SetHuafei(string num)
    {
        this.huafeiText.text = num;
    }

    void BuyLiuliangButton()
    {
        // The balance is read back from the label, so the exchange screen works with whatever
        // figure the last currency reply wrote there.
        InstanceBehaviour<ExchangeLogic>.Instance.liuLiangCount = float.Parse(liuliangText.text);
        InstanceBehaviour<ExchangeLogic>.Instance.OpenExchangeUI(GameEnum.GoodType.LiuLiang);
    }

    void BuyHuafeiButton()
    {
        InstanceBehaviour<ExchangeLogic>.Instance.hauFeiCount = float.Parse(huafeiText.text);
        InstanceBehaviour<ExchangeLogic>.Instance.OpenExchangeUI(GameEnum.GoodType.HuaFei);
    }

    void Close()
    {
        // Scaling to zero keeps the object active, so Update keeps running and the listeners stay
        // registered.
        this.transform.localScale = Vector3.zero;
    }
}
