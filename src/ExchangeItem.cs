/*
 * Handles one prize row in the exchange list. ExchangePanel fills it through SetData, and its
 * button checks the shared ExchangeLogic balance for the active goodtype against the prize value
 * before asking for confirmation. Confirming sends a currency-reduce request. A flag of 1 lowers
 * the local balance by the prize value and writes it back to both BagPanel and ExchangePanel; any
 * other flag shows a failure notice.
 */
using UnityEngine;

/// <summary>
/// 兑换的单个列表
/// </summary>
public class ExchangeItem : MonoBehaviour
{
    public UnityEngine.UI.Text textName;
    public UnityEngine.UI.Text textDesc;
    public UnityEngine.UI.Button exchangeButton;

    /// <summary>
    /// Set only by SetData; the handlers read prizeValue, prizeName and prizeId from it.
    /// </summary>
    private jsondata_exchange_data exchange;

    void Start()
    {
        exchangeButton.onClick.AddListener(ExchangeButton);
    }

    void ExchangeButton()
    {
        if (InstanceBehaviour<ExchangeLogic>.Instance.goodtype == GameEnum.GoodType.LiuLiang)
        {
            // Example: with liuLiangCount 30 and prizeValue 50 the insufficient-balance notice
            // opens; at 50 or more a notice with the prize name opens, with SendCurrencyReduce
            // passed as its first callback.
            if (InstanceBehaviour<ExchangeLogic>.Instance.liuLiangCount < exchange.prizeValue)
                SingletonUI<NoticePanel>.Instance.Open("余额不足,不能兑换", () => { SingletonUI<NoticePanel>.Instance.Close(); });
            else
            {
                SingletonUI<NoticePanel>.Instance.Open(exchange.prizeName, SendCurrencyReduce,()=> {
                    SingletonUI<NoticePanel>.Instance.Close();
                });
            }
        }

        // goodtype can match at most one of the two checks, so only one notice opens.
        if (InstanceBehaviour<ExchangeLogic>.Instance.goodtype == GameEnum.GoodType.HuaFei)
        {
            if (InstanceBehaviour<ExchangeLogic>.Instance.hauFeiCount < exchange.prizeValue)
                SingletonUI<NoticePanel>.Instance.Open("余额不足,不能兑换", () => { SingletonUI<NoticePanel>.Instance.Close(); });
            else
            {
                SingletonUI<NoticePanel>.Instance.Open(exchange.prizeName, SendCurrencyReduce, () => {
                    SingletonUI<NoticePanel>.Instance.Close();
                });
            }
        }
    }

    void SendOk(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        string str = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        jsondata_currency message = JsonUtility.FromJson<jsondata_currency>(str);
        Debug.Log("data"+str);

        // Unlike BagPanel, the flag here is compared as an integer.
        if (message.flag == 1)
        {

            SingletonUI<NoticePanel>.Instance.Open("兑换成功",()=> {
                SingletonUI<NoticePanel>.Instance.Close();
            });

            if (InstanceBehaviour<ExchangeLogic>.Instance.goodtype == GameEnum.GoodType.LiuLiang)
            {
                // The balance is lowered locally, not queried again: 120 minus a prize of 50
                // leaves 70 in both panels.
                InstanceBehaviour<ExchangeLogic>.Instance.liuLiangCount = InstanceBehaviour<ExchangeLogic>.Instance.liuLiangCount - exchange.prizeValue;
                BagPanel.Instance.liuliangText.text = InstanceBehaviour<ExchangeLogic>.Instance.liuLiangCount.ToString();
            }

            if (InstanceBehaviour<ExchangeLogic>.Instance.goodtype == GameEnum.GoodType.HuaFei)
            {
                InstanceBehaviour<ExchangeLogic>.Instance.hauFeiCount = InstanceBehaviour<ExchangeLogic>.Instance.hauFeiCount - exchange.prizeValue;
                BagPanel.Instance.huafeiText.text = InstanceBehaviour<ExchangeLogic>.Instance.hauFeiCount.ToString();
            }
            ExchangePanel.Instance.UpdateCurrency();
        }
        else
        {
            SingletonUI<NoticePanel>.Instance.Open("余额不足，兑换失败", () => {
                SingletonUI<NoticePanel>.Instance.Close();
            });
        }

    }

    /// <summary>
    /// 兑换
    /// </summary>
    void SendCurrencyReduce()
    {
        SingletonUI<LoadingPanel>.Instance.Open("", 0.5f);
        // Arguments follow the URL's parameter order: customerId, numberCurrency as the prize
        // value, gameId as null, goodsType and prizeId.
        SingletonBehaviour<MessageManager>.Instance.HttpSend(MsgUrl.MSG_CurrencyReduce,
            SendOk, SendFaid
            , EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID,
            exchange.prizeValue, null, (int)InstanceBehaviour<ExchangeLogic>.Instance.goodtype, exchange.prizeId);
    }

    void SendFaid(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();

        SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!", () => {
            // Retrying resends the same prize and reopens the loading overlay.
            SendCurrencyReduce();;
        });
    }

    public void SetData(jsondata_exchange_data _exchange)
    {
        this.exchange = _exchange;
        textName.text = exchange.prizeName;
        textDesc.text = exchange.prizeDescription;
    }
}
