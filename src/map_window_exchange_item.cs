/*
 * Declares the reply shape for an activity-currency amount and an exchange row. The row shows a
 * prize's name, description and price, and uses its owning panel for the current balance.
 * Chick_exchange asks for confirmation only when the balance covers the price. exchange then sends
 * the customer ID, the price, the panel's nowType and the prize ID. A flag of "1" reports success
 * and passes the price to the panel's set_huobi. A failed reply or network error asks the panel to
 * query the currency again.
 */
using UnityEngine;
using System;
using UnityEngine.UI;


[Serializable]
public class jsondate_exchange_numberCurrency
{

    public string msg;
    public  jsondate_exchange_numberCurrency_number result;

    public string flag;
}
[Serializable]
public class jsondate_exchange_numberCurrency_number
{
    /// <summary>
    /// The currency amount is a float, matching the float comparison with prizeValue in
    /// Chick_exchange.
    /// </summary>
    public float numberCurrency;
 
}

/// <summary>
///进行兑换的条目
/// </summary>
public class map_window_exchange_item : MonoBehaviour
{
    private jsondata_exchange_data data;
    private map_window_exchange_panel exchange_panel;

    [Header("Name Text")]
    [SerializeField]
    private Text exchangeName;

    [Header("介绍Text")]
    [SerializeField]
    private Text exchangeText;

    [Header("所需金币Text")]
    [SerializeField]
    private Text exchangeValue;

    /// <summary>
    /// init must run before either Chick_exchange or exchange, because both read data and
    /// exchange_panel.
    /// </summary>
    public void init(jsondata_exchange_data jdata, map_window_exchange_panel exchange_panel)
    {
        data = jdata;
        exchangeName.text = jdata.prizeName;
        exchangeText.text = jdata.prizeDescription;
        exchangeValue.text = jdata.prizeValue + string.Empty;
        this.exchange_panel = exchange_panel;
    }

    public void Chick_exchange()
    {
        float huobi = exchange_panel.get_huobi();
        // The test is inclusive. A balance of 100 against a prizeValue of 100 still proceeds to
        // confirmation.
        if (huobi >= data.prizeValue)
        {
            // Confirming the notice runs exchange.
            SingletonUI<NoticePanel>.Instance.Open("是否要兑换" + data.prizeName + "?", exchange, null);
        }
        else {
            SingletonUI<NoticePanel>.Instance.Open("当前还无法兑换");
        }
    }

    public void exchange() {

        SingletonUI<LoadingPanel>.Instance.Open("兑换中...", 0.5f);
        // nowType is sent as its int value in the goodsType position.
        SingletonBehaviour<MessageManager>.Instance.HttpSend("/activityConfiguration/activityCurrencyReduce?customerId;numberCurrency;gameId;goodsType;prizeId", exchangeRespond, exchangeError, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID, data.prizeValue, null, (int)exchange_panel.nowType, data.prizeId);
    }
    public void exchangeRespond(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        string data = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        jsondata_award reply = JsonUtility.FromJson<jsondata_award>(data);
        if (reply.flag == "1")
        {
            SingletonUI<NoticePanel>.Instance.Open("兑换成功！");
            // this.data is required here because the local string named data hides the field.
            exchange_panel.set_huobi(this.data.prizeValue);
        }
        else
        {
            SingletonUI<NoticePanel>.Instance.Open("兑换失败！请稍后重试！");
            // A failed exchange re-queries the balance so the panel shows the server's amount.
            exchange_panel.update_ActivityCurrencyQuery();
        }
    }
    void exchangeError(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        SingletonUI<NoticePanel>.Instance.Open("兑换失败！请稍后重试！");
        exchange_panel.update_ActivityCurrencyQuery();
    }
}
