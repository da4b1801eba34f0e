/*
 * Shows the exchange list for the goodtype chosen in ExchangeLogic. Open sets the bottle icon and
 * balance, reveals the panel and requests the prize list. The reply is parsed into exchange,
 * copied into listItem and handed to a UIWarpContentBag, whose onInitializeItem callback binds
 * each row's ExchangeItem by index. Close destroys the rows, resets the scroll position, hides the
 * panel and asks ExchangeLogic to release it.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 兑换的面板
/// </summary>
public class ExchangePanel : InstanceUI<ExchangePanel>
{
    public Button quitButton;
    public Transform goParentTrans;

    private UIWarpContentBag warpContent;
    private List<jsondata_exchange_data> listItem;
    private jsondata_exchange exchange;

    public Image  redBottle;
    public Image  blueBottle;
    public Text currencyText;


    protected override void DoStart()
    {
        quitButton.onClick.AddListener(Close);
    }

    public void Open()
    {
        ShowBottle();
        UpdateCurrency();
        this.transform.localScale = Vector3.one;
        Send_ActivityCargoInquiries();
    }


    public void UpdateCurrency()
    {
        // Only LiuLiang and HuaFei are handled; for any other goodtype the text keeps its previous
        // value.
        if (InstanceBehaviour<ExchangeLogic>.Instance.goodtype == GameEnum.GoodType.LiuLiang)
        {
            currencyText.text = InstanceBehaviour<ExchangeLogic>.Instance.liuLiangCount.ToString();
        }

        if (InstanceBehaviour<ExchangeLogic>.Instance.goodtype == GameEnum.GoodType.HuaFei)
        {
            currencyText.text = InstanceBehaviour<ExchangeLogic>.Instance.hauFeiCount.ToString();
        }
    }

    void ShowBottle()
    {
        // Each bottle is active only for its own currency, so both are hidden for other types.
        blueBottle.gameObject.SetActive(InstanceBehaviour<ExchangeLogic>.Instance.goodtype == GameEnum.GoodType.LiuLiang);
        redBottle.gameObject.SetActive(InstanceBehaviour<ExchangeLogic>.Instance.goodtype == GameEnum.GoodType.HuaFei);
    }

    void Send_ActivityCargoInquiries()
    {
        SingletonUI<LoadingPanel>.Instance.Open(string.Empty, 0.0f);

        SingletonBehaviour<MessageManager>.Instance.HttpSend(MsgUrl.MSG_ActivityCargoInquiries,
                 SendOK, SendFaild
                 , EncryType.DES, (int)InstanceBehaviour<ExchangeLogic>.Instance.goodtype);
    }

    void SendOK(HttpRespondData respond)
    {
        string str = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        SingletonUI<LoadingPanel>.Instance.Close();
        exchange = JsonUtility.FromJson<jsondata_exchange>(str);
        ShowList();
        this.transform.localScale = Vector3.one;
    }

    void SendFaild(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();

        SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!", () => {
            Send_ActivityCargoInquiries();
        });
    }

    public void DeleteAllChild()
    {
        // Destroy is deferred to the end of the frame, so the child count and indices stay stable
        // during the loop.
        int length = this.goParentTrans.transform.childCount;
        for (int i = 0; i < length; i++)
        {
            Destroy(this.goParentTrans.transform.GetChild(i).gameObject);
        }
    }

    public void ShowList()
    {
        listItem = new List<jsondata_exchange_data>();
        // A null reply leaves listItem empty, so the list starts with zero rows.
        if (exchange != null)
        {
            for (int i = 0; i < exchange.result.Count; i++)
            {
                listItem.Add(exchange.result[i]);
            }
        }
        warpContent = this.gameObject.transform.GetComponentInChildren<UIWarpContentBag>();
        warpContent.onInitializeItem = onInitializeItem;
        // Only the row count is passed; each row's data is looked up by dataIndex when it is
        // initialised.
        warpContent.Init(listItem.Count, ResourceSource.lobby, "prefab/bag/");
        warpContent.UpdateRectItem();
    }

    private void onInitializeItem(GameObject go, int dataIndex)
    {
        go.GetComponent<ExchangeItem>().SetData(listItem[dataIndex]);
    }

    public void Close()
    {
        DeleteAllChild();
        // Moves the scroll content back to its origin, so the next open starts from there.
        this.goParentTrans.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        this.transform.localScale = Vector3.zero;
        InstanceBehaviour<ExchangeLogic>.Instance.DeleteExchangeUI();
    }

}
