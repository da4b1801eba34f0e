/*
 * Drives the exchange window for the LiuLiang and HuaFei goods types. On start it selects the
 * LiuLiang tab, which clears the list, recolors the tab buttons and requests that type's item
 * list. It also requests the user's balance for both types. Balances are kept in two floats
 * mirrored in two texts. get_huobi reads the balance of the active tab, and set_huobi deducts from
 * it. Each request opens the loading panel, and its reply or error closes it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class map_window_exchange_panel : InstanceUI<map_window_exchange_panel>
{
    [Header("列表信息预制体")]
    [SerializeField]
    GameObject exchange_item;
    [SerializeField]
    [Header("预制体父对象坐标")]
    Transform item_center;
    [Header("兑换类型按钮")]
    [SerializeField]
    Exchange_class[] exchange_buttons;

    [SerializeField]
    [Header("可兑换流量Text")]
    Text enchange_liuliang_info;
    [Header("可兑换话费Text")]
    [SerializeField]
    Text enchange_huafei_info;

    public Button closeBtn;

    public float liuliang;
    public float huafei;

    public GoodsEnum nowType;
    List<GameObject> exchange_list = new List<GameObject>();
    protected override void DoStart()
    {
        closeBtn.onClick.AddListener(exit);
        Debug.Log("初始化 兑换页面");
        click_enchangebutton(GoodsEnum.LiuLiang);

        update_ActivityCurrencyQuery();
    }

    public void update_ActivityCurrencyQuery()
    {
        // One loading panel is opened for two requests, so the first reply to arrive closes it.
        SingletonUI<LoadingPanel>.Instance.Open(string.Empty);
        // Both requests use the same path and differ only in the goodsType argument. A separate
        // success handler for each type is what tells the code which balance to fill.
        SingletonBehaviour<MessageManager>.Instance.HttpSend("/activityConfiguration/activityCurrencyQuery?customerId;goodsType", activityCurrencyQuery_respond_liuliang, respond_error, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID, (int)GoodsEnum.LiuLiang);
        SingletonBehaviour<MessageManager>.Instance.HttpSend("/activityConfiguration/activityCurrencyQuery?customerId;goodsType", activityCurrencyQuery_respond_Huafei, respond_error, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID, (int)GoodsEnum.HuaFei);
    }
    void activityCurrencyQuery_respond_liuliang(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        var data = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        Debug.Log(data);
        jsondate_exchange_numberCurrency msg = JsonUtility.FromJson<jsondate_exchange_numberCurrency>(data);
        // When the flag is anything other than "1", the stored balance and its text keep their
        // previous values.
        if (msg.flag == "1")
        {
            liuliang = msg.result.numberCurrency;
            Debug.Log("流量" + msg.result.numberCurrency);
            enchange_liuliang_info.text = msg.result.numberCurrency + "";
        }
    }

    void activityCurrencyQuery_respond_Huafei(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        var data = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        jsondate_exchange_numberCurrency msg = JsonUtility.FromJson<jsondate_exchange_numberCurrency>(data);
        if (msg.flag == "1")
        {
            huafei = msg.result.numberCurrency;
            Debug.Log("话费" + msg.result.numberCurrency);
            enchange_huafei_info.text = msg.result.numberCurrency + "";
        }
    }

    /// <summary>
    /// Shared by all three requests. It closes the loading panel and shows a notice with no retry
    /// action.
    /// </summary>
    void respond_error(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!");
    }

    void updata_enchange_list_info()
    {
        SingletonUI<LoadingPanel>.Instance.Open(string.Empty);
        SingletonBehaviour<MessageManager>.Instance.HttpSend("/activityConfiguration/activityCargoInquiries?goodsType", enchange_list_info, respond_error, EncryType.DES, (int)nowType);
    }

    void enchange_list_info(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        var data = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        Debug.Log(data);
        jsondata_exchange msg = JsonUtility.FromJson<jsondata_exchange>(data);
        if (msg.flag == "1")
        {
            show_list_info(msg.result);
        }
    }
    void show_list_info(List<jsondata_exchange_data> result)
    {
        // Content height is 20 plus 175 per item, so 4 items give 720. A width of 0 leaves the
        // width to the anchors.
        item_center.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 20 + result.Count * 175);
        foreach (jsondata_exchange_data temp in result)
        {
            // Each new item is recorded in exchange_list so that the next tab switch can destroy
            // it.
            GameObject temp_info = Instantiate(exchange_item, item_center);
            exchange_list.Add(temp_info);
            temp_info.GetComponent<map_window_exchange_item>().init(temp, this);
        }
    }
    /// <summary>
    /// Old items are destroyed and nowType is updated before the list request goes out, so the
    /// request asks for the newly selected type.
    /// </summary>
    public void click_enchangebutton(GoodsEnum buttonid)
    {
        foreach (GameObject temp in exchange_list)
        {
            Destroy(temp);
        }
        exchange_list.Clear();
        nowType = buttonid;


        foreach (Exchange_class temp in exchange_buttons)
        {
            if (temp.type == buttonid)
            {
                // The selected tab gets a white background with blue text, and every other tab
                // gets the reverse.
                temp.button.image.color = new Color(1f, 1f, 1f, 1f);
                temp.button.transform.Find("Text").GetComponent<Text>().color = new Color(0.24444444f, 0.60888886f, 0.93777776f, 1f);
            }
            else
            {
                temp.button.image.color = new Color(0.24444444f, 0.60888886f, 0.93777776f, 1f);
                temp.button.transform.Find("Text").GetComponent<Text>().color = new Color(1f, 1f, 1f, 1f);
            }
        }

        updata_enchange_list_info();
    }
    /// <summary>
    /// 1 maps to LiuLiang and 2 to HuaFei. Any other value falls back to LiuLiang.
    /// </summary>
    public void click_exchange(int buttonid)
    {
        GoodsEnum type = GoodsEnum.LiuLiang;
        if (buttonid == 1)
        {
            type = GoodsEnum.LiuLiang;
        }
        else if (buttonid == 2)
        {
            type = GoodsEnum.HuaFei;
        }
        click_enchangebutton(type);
    }
    public void exit()
    {
        UIManager.CloseUI(gameObject);
    }

    /// <summary>
    /// Returns 0 when nowType is neither HuaFei nor LiuLiang.
    /// </summary>
    public float get_huobi()
    {
        if (nowType == GoodsEnum.HuaFei)
        {
            return huafei;
        }
        else if (nowType == GoodsEnum.LiuLiang)
        {
            return liuliang;
        }
        else
        {
            return 0;
        }
    }
    /// <summary>
    /// Subtracts only from the active tab's balance, then rewrites both texts. For example, huafei
    /// 10 with value 3 on the HuaFei tab leaves 7. With any other nowType, nothing is deducted but
    /// the texts are still rewritten.
    /// </summary>
    public void set_huobi(float value)
    {
        if (nowType == GoodsEnum.HuaFei)
        {
            huafei -= value;
        }
        else if (nowType == GoodsEnum.LiuLiang)
        {
            liuliang -= value;
        }
        enchange_liuliang_info.text = liuliang + "";
        enchange_huafei_info.text = huafei + "";
    }
}
