/*
 * One shop entry. SetData fills its labels, icon and buy button from a sale record and the
 * matching bag item, and the buy button sends a DES encrypted purchase with the customer, sale and
 * store ids. A successful purchase lowers the shared gold count, then either uses the item at once
 * (bag type "3") or adds it to the backpack and shows the success panel, and finally refreshes the
 * shop list. Network errors close the loading panel and offer a retry of the same request.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class ShopBuyItem : MonoBehaviour {

    /// <summary>
    /// 购买按钮
    /// </summary>
    public Button buyButton;
    /// <summary>
    /// 物品Icon
    /// </summary>
    public Image iconImage;
    /// <summary>
    /// 数目底图
    /// </summary>
    public Image numBg;
    /// <summary>
    /// 金币数
    /// </summary>
    public Text goldText;
    /// <summary>
    /// 商品名
    /// </summary>
    public Text nameText;
    /// <summary>
    /// 商品描述
    /// </summary>
    public Text descText;
    /// <summary>
    /// 购买次数
    /// </summary>
    public Text buyCountText;
    /// <summary>
    /// 特价标签
    /// </summary>
    public GameObject tagObj;

    /// <summary>
    /// Set by SetData and read by Message_Buy, so SetData must run before the button is clicked.
    /// </summary>
    private jsondata_shop_buy_data buyData;
    /// <summary>
    /// Bag table entry looked up by goods id in SetData; it is used for the type check after buying
    /// and for the success panel.
    /// </summary>
    private Data_Bag dataBag;
    /// <summary>
    /// Last purchase response; Message_Use sends its result field, so it only works after a
    /// successful buy.
    /// </summary>
    private jsondata_shop_buy_result result;

    /// <summary>
    /// 购买次数文本
    /// </summary>
    public string strBuyText = "剩余购买{0}次数";
    /// <summary>
    /// 错误提示
    /// </summary>
    private string msg;

    void Start()
    {
        buyButton.onClick.AddListener(BuyButton);
    }

    void BuyButton()
    {
        Message_Buy();
    }

    //--------------------------------------协议请求-----------------------------------------

    /// <summary>
    /// 商城物品购买
    /// </summary>
    public void Message_Buy()
    {
        // The loading panel stays up until one of the callbacks closes it.
        SingletonUI<LoadingPanel>.Instance.Open(string.Empty, 0f);
        // The names after '?' list the parameters in the order of the trailing arguments.
        SingletonBehaviour<MessageManager>.Instance.HttpSend("/game/merchandiseSale?customerId;saleId;storeID", MessageBuyOK, MessageBuyError, EncryType.DES,
            Singleton<GlobalDataManager>.Instance.global_user_info.customID, buyData.sale_id,
            ShopPanel.shopId);
    }

    void MessageBuyOK(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        string data = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        UnityEngine.Debug.Log("data" + data);
        result = JsonUtility.FromJson<jsondata_shop_buy_result>(data);
        //1-购买成功 2-余额不足 3-超过限购数量 4-未找到物品信息
        if (result.flag == "1")
        {
            UnityEngine.Debug.Log("result" + result.result);
            // Gold is deducted locally from the shared ShopPanel count by the sale price, not read
            // back from the server.
            ShopPanel.currGoldCount -= buyData.sale_price;
            InstanceUI<ShopPanel>.Instance.SetGoldText(ShopPanel.currGoldCount.ToString());

            // Trimmed so that padding in the table value does not stop type "3" items from being
            // used at once.
            if (dataBag.bag_goods_type.Trim() == "3")
            {
                Message_Use();
            }
            else
            {
                InstanceBehaviour<BagLogic>.Instance.UpdateBackpackData(BagLogic.FillType.ServerOk,
                    buyData.goods_id, buyData.goods_count);
                OpenBuySuccessPanel(dataBag, buyData.goods_count);
            }
            //更新数据
            InstanceUI<ShopPanel>.Instance.Message_ShopUpdateList();
        }
        else
        {
            SingletonUI<NoticePanel>.Instance.Open(result.msg, SingletonUI<NoticePanel>.Instance.Close);
        }
    }

    /// <summary>
    /// 打开购买成功界面
    /// </summary>
    /// <param name="data"></param>
    /// <param name="goodsCount">物品数量</param>
    void OpenBuySuccessPanel(Data_Bag data, int goodsCount)
    {
        //检查界面是否存在,不存在加载
        GameObject obj = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.lobby, "prefab/shop/", "shopbuysuccesspanel");
        // If the prefab cannot be loaded, the success panel is skipped without notice.
        if (obj != null)
        {
            SingletonBehaviour<UIManager>.Instance.AddUI(obj, Anchor.Center_Center, UILayer.Top);
            InstanceUI<ShopBuySuccessPanel>.Instance.Open(data, goodsCount);
        }
    }

    /// <summary>
    /// 使用
    /// </summary>
    public void Message_Use()
    {
        SingletonUI<LoadingPanel>.Instance.Open(string.Empty, 0f);

        string deviceID = "1918FC02E8CF";
        SingletonBehaviour<MessageManager>.Instance.HttpSend("/util/useArticle?customerId;pId;longitude;latitude;deviceID", MessageUseOK, MessageUseError, EncryType.DES,
            Singleton<GlobalDataManager>.Instance.global_user_info.customID, result.result,
            LocationManager.gLocation.longitude, LocationManager.gLocation.latitude, deviceID);
    }

    void MessageUseOK(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();

        string data = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        UnityEngine.Debug.Log("data" + data);
        jsondata_result parse = JsonUtility.FromJson<jsondata_result>(data);
        //1-成功 2-无效的用户 3-未找到该物品 4-物品不属于该用户 5-物品为非普通物品6-未知失败
        if (parse.flag == "1")
        {
            UnityEngine.Debug.LogError("result.result" + parse.result);
            // On success the result is a link, which opens in WebManager.
            SingletonBehaviour<WebManager>.Instance.Open(parse.result, true);
        }
        else
        {
            SingletonUI<NoticePanel>.Instance.Open(parse.msg, SingletonUI<NoticePanel>.Instance.Close);
        }
    }

    void MessageUseError(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        // The retry calls Message_Use again, which reuses the stored purchase result.
        SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!", Message_Use);
    }

    void MessageBuyError(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!", Message_Buy);
    }

    //----------------------------------------------------------------------------

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="data"></param>
    public void SetData(jsondata_shop_buy_data data)
    {
        buyData = data;

        //绿币和Icon数据不能根据表读取
        if (buyData.goods_count > 1)
        {
            numBg.gameObject.SetActive(true);
            numBg.GetComponentInChildren<Text>().text = "x" + buyData.goods_count;
        }
        else
            numBg.gameObject.SetActive(false);
        setTag(data);
        SetBuyCountText(data.countDown);
        goldText.text = buyData.sale_price.ToString();
        // goods_id must be a key of BagLogic.mBagDict, or the indexer throws KeyNotFoundException.
        dataBag = BagLogic.mBagDict[buyData.goods_id];
        descText.text = dataBag.bag_desc;
        SetIcon(dataBag.bag_icon);
        nameText.text = dataBag.bag_name;
    }
    /// <summary>
    /// 检查Tag
    /// </summary>
    /// <param name="data"></param>
    private void setTag(jsondata_shop_buy_data data)
    {
        // A negative countDown hides the tag; zero or more shows it.
        if (data.countDown < 0)
        {
            tagObj.SetActive(false);
        }
        else
        {
            tagObj.SetActive(true);
        }
    }

    /// <summary>
    /// 设置购买次数描述
    /// </summary>
    /// <param name="count"></param>
    private void SetBuyCountText(int count)
    {
        // Above zero, the remaining count is shown and buying is enabled, so 3 gives "剩余购买3次数".
        // Zero shows the count but disables the button. A negative count clears the text and
        // leaves buying enabled.
        if (count > 0)
        {
            buyCountText.text = string.Format(strBuyText, count);
            buyButton.interactable = true;
        }
        else if (count == 0)
        {
            buyCountText.text = string.Format(strBuyText, count);
            buyButton.interactable = false;
        }
        else
        {
            buyCountText.text = string.Empty;
            buyButton.interactable = true;
        }
    }

    /// <summary>
    /// 设置图标
    /// </summary>
    /// <param name="textureName"></param>
    void SetIcon(string textureName)
    {
        Texture2D tex = SingletonBehaviour<ResourceManager>.Instance.GetResource<Texture2D>(ResourceSource.lobby, "icon/", textureName);
        if (tex != null)
            iconImage.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0, 0));
    }
}
