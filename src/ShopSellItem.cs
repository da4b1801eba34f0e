/*
 * Declares the JsonUtility data shapes for shop replies and ShopSellItem, a row that sells one
 * backpack item to the current shop. SetData fills the row from an acquire entry. It also looks up
 * the player's held item and the bag config for name and icon. The sell button is disabled when
 * the player holds none. Pressing sell sends the customer ID, acquire ID and the static
 * ShopPanel.shopId. On flag "1" the row adds the price to the shared gold count and refreshes the
 * gold text, backpack and shop list. Otherwise it shows the server message.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections.Generic;

[Serializable]
public class jsondata_shop
{
    public string msg;
    /// <summary>
    /// acquireMsg entries are the data ShopSellItem rows are built from.
    /// </summary>
    public List<jsondata_shop_sell_data> acquireMsg;
    public List<jsondata_shop_exchange_list> ExchangeMsg;
    public List<jsondata_shop_buy_data> saleMsg;
    public string flag;
    public string storeID;
    public string longitude;
    public string latitude;
}
[Serializable]
public class jsondata_shop_sell_data
{
    public float acquire_price;
    public string goods_id;
    public string acquire_id;
}
[Serializable]

public class jsondata_shop_exchange_list
{
    public List<jsondata_shop_exchange_data> exchangeList;
    public string timeRange;
    public string exchangeId;
    public string exchangeGoodsId;
    public int exchangeCount;
    public string countDown;
}
[Serializable]
public class jsondata_shop_exchange_data
{
    public string requireGoodsId;
    public int requireCount;
}
[Serializable]
public class jsondata_shop_buy_data
{
    public string sale_id;
    public string goods_id;
    public float sale_price;
    public int goods_count;
    public int countDown;
}
[Serializable]
public class jsondata_shop_buy_result
{
    public string flag;
    public string msg;
    public string result;
}

public class ShopSellItem:MonoBehaviour
{
    public Button sellButton;
    public Image iconImage;
    public Image numBg;
    public Text goldText;
    public Text nameText;
    /// <summary>
    /// sellData is set by SetData. Message_Sell and MessageSellOK both read it, so SetData must run
    /// before the button is pressed.
    /// </summary>
    jsondata_shop_sell_data sellData;
    jsondata_backpack_data backpackData;
    /// <summary>
    /// Bag config entry looked up by goods_id, used only for the row's icon and name.
    /// </summary>
    Data_Bag dataBag;
    void Start()
    {
        sellButton.onClick.AddListener(SellButton);
    }

    void SellButton()
    {
        Message_Sell();
    }
    public void Message_Sell()
    {
        SingletonUI<LoadingPanel>.Instance.Open(string.Empty, 0f);
        SingletonBehaviour<MessageManager>.Instance.HttpSend("/game/merchandiseAcquire?customerId;acquireId;storeID", MessageSellOK, MessageSellError, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID,sellData.acquire_id, ShopPanel.shopId);
    }
    void MessageSellOK(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        string data = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        Debug.Log("data"+data);
        jsondata_result result = JsonUtility.FromJson<jsondata_result>(data);
        // Success is signalled by the string "1" in flag.
        if (result.flag == "1")
        {
            // The gold total is kept locally in a static field. For example, 50 gold plus an
            // acquire_price of 12.5 becomes 62.5, and that value is shown.
            ShopPanel.currGoldCount += sellData.acquire_price;
            InstanceUI<ShopPanel>.Instance.SetGoldText(ShopPanel.currGoldCount.ToString());
            InstanceBehaviour<BagLogic>.Instance.UpdateBackpackData(1, backpackData.articleid, 1);
            InstanceUI<ShopPanel>.Instance.UpdateShopList();
        }
        else
        {
            // The notice's callback is its own Close, so confirming just dismisses it.
            SingletonUI<NoticePanel>.Instance.Open(result.msg, SingletonUI<NoticePanel>.Instance.Close);
        }
    }
    void MessageSellError(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        // The notice's callback is Message_Sell, so confirming resends the same sell request with
        // the same sellData.
        SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!", Message_Sell);
    }

    public void SetData(jsondata_shop_sell_data data)
    {
        sellData = data;
        backpackData=InstanceBehaviour<BagLogic>.Instance.GetDataById(sellData.goods_id);
        // A null backpack entry means the player does not hold this goods_id, so the row is shown
        // but cannot be pressed.
        if (backpackData != null)
        {
            sellButton.interactable=true;
            // The count badge appears only above one. A count of 3 shows "x3", and a count of 1
            // hides the badge.
            if (backpackData.articleQy > 1)
            {
                numBg.gameObject.SetActive(true);
                numBg.GetComponentInChildren<Text>().text="x"+backpackData.articleQy;
            }
            else
            {
                numBg.gameObject.SetActive(false);
            }
        }
        else
        {
            sellButton.interactable=false;
            numBg.gameObject.SetActive(false);
        }
        goldText.text = sellData.acquire_price.ToString();
        // The name and icon come from the bag config, not from the reply, so goods_id must be a
        // key in BagLogic.mBagDict.
        dataBag = BagLogic.mBagDict[sellData.goods_id];
        SetIcon(dataBag.bag_icon);
        nameText.text = dataBag.bag_name;
    }


    void SetIcon(string textureName)
    {
        Texture2D tex = SingletonBehaviour<ResourceManager>.Instance.GetResource<Texture2D>(ResourceSource.lobby, "icon/", textureName);
        if (tex != null)
        {
            // The sprite covers the whole texture with a bottom-left pivot. If the texture is not
            // found, the Image keeps its previous sprite.
            iconImage.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0, 0));
        }
    }
}
