/*
 * Holds the state shared by the exchange screens. This is the active goodtype plus the LiuLiang
 * and HuaFei balances, which BagPanel writes and ExchangeItem lowers. It also loads the exchange
 * panel prefab once and reuses it until DeleteExchangeUI releases it.
 */
using UnityEngine;

/// <summary>
/// 兑换流程
/// </summary>
public class ExchangeLogic : InstanceBehaviour<ExchangeLogic>
{

    private GameObject  goExchange;

    public string exchangeTxtName = "exchange";

    /// <summary>
    /// 金币数量
    /// </summary>
    public float currentCurrency;

    public GameEnum.GoodType goodtype;

    /// <summary>
    /// 流量币
    /// </summary>
    public float liuLiangCount;

    /// <summary>
    /// 话费币
    /// </summary>
    public float hauFeiCount;

    /// <summary>
    /// 打开兑换界面
    /// </summary>
    public void OpenExchangeUI(GameEnum.GoodType type)
    {
        goodtype = type;

        // The prefab is loaded and added to the top UI layer only when no copy is held; later
        // opens reuse it.
        if (goExchange == null)
        {
            goExchange = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.lobby, "prefab/bag/", "exchangepanel", false);
            SingletonBehaviour<UIManager>.Instance.AddUI(goExchange, Anchor.Center_Center, UILayer.Top);
        }

        ExchangePanel.Instance.Open();
    }

    /// <summary>
    /// 关闭兑换界面
    /// </summary>
	public void DeleteExchangeUI()
    {
        if (goExchange != null)
        {
            UIManager.CloseUI("exchangepanel");
            // Clearing the reference makes the next OpenExchangeUI load a fresh copy.
            goExchange = null;
        }
    }

}
