/*
 * Shows one page of shop goods in a recycling scroll view, and pageType picks the page: 0 for sell
 * goods, 1 for buy goods, 2 for exchange offers. ShowBagListByType removes the old rows and copies
 * the matching list out of the shop data. If that list is not empty, it sets up UIWarpContentBag,
 * whose onInitializeItem callback binds each row to the entry at its data index.
 */
using System.Collections.Generic;
using UnityEngine;


public class ShopList : MonoBehaviour
{
    public Transform goParentTrans;

    private UIWarpContentBag warpContent;

    private List<jsondata_shop_sell_data> listAcquireItem = new List<jsondata_shop_sell_data>();

    private List<jsondata_shop_buy_data> listSaleItem = new List<jsondata_shop_buy_data>();

    private List<jsondata_shop_exchange_list> listExchangeItem = new List<jsondata_shop_exchange_list>();

    public int pageType = 1;

    public void ShowBagListByType(jsondata_shop shop)
    {
        DeleteAllChild();

        switch (pageType)
        {
            case 0:
                ShowSellList(shop);
                break;
            case 1:
                ShowBuyList(shop);
                break;
            case 2:
                ShowExchangeList(shop);
                break;
        }
    }

    private void ShowSellList(jsondata_shop shop)
    {
        // A null shop keeps the previously copied list, so the page is redrawn from the cached
        // entries.
        if (shop != null)
        {
            listAcquireItem.Clear();
            for (int i = 0; i < shop.acquireMsg.Count; i++)
            {
                listAcquireItem.Add(shop.acquireMsg[i]);
            }
        }

        //刷新一键售出金额
        InstanceUI<ShopPanel>.Instance.ShowAllPrice(InstanceBehaviour<ShopLogic>.Instance.GetAllPrice());

        // The one-click sell total is refreshed before this check, so it updates even when the
        // sell list is empty. That total is computed from ShopLogic.shop, not from the shop
        // argument.
        if (listAcquireItem.Count > 0)
        {
            InitList();
        }

    }

    private void ShowBuyList(jsondata_shop shop)
    {
        if (shop != null)
        {
            listSaleItem.Clear();
            for (int i = 0; i < shop.saleMsg.Count; i++)
            {
                listSaleItem.Add(shop.saleMsg[i]);
            }
        }

        // With an empty list InitList is skipped, so the only change is that the old rows are
        // destroyed.
        if (listSaleItem.Count > 0)
        {
            InitList();
        }

    }

    private void ShowExchangeList(jsondata_shop shop)
    {

        if (shop != null)
        {
            listExchangeItem.Clear();
            for (int i = 0; i < shop.ExchangeMsg.Count; i++)
            {
                listExchangeItem.Add(shop.ExchangeMsg[i]);
            }
        }

        if (listExchangeItem.Count > 0)
        {
            InitList();
        }
    }

    private void InitList()
    {
        warpContent = gameObject.transform.GetComponentInChildren<UIWarpContentBag>();
        warpContent.onInitializeItem = onInitializeItem;
        switch (pageType)
        {
            case 0:
                warpContent.Init(listAcquireItem.Count,ResourceSource.lobby, "prefab/shop/");
                break;
            case 1:
                warpContent.Init(listSaleItem.Count, ResourceSource.lobby, "prefab/shop/");
                break;
            case 2:
                warpContent.Init(listExchangeItem.Count, ResourceSource.lobby, "prefab/shop/");
                break;
        }
       
        warpContent.UpdateRectItem();

        transform.localScale = Vector3.one;


    }

    public void DeleteAllChild()
    {
        // The child count is read once and children are fetched by index. Unity defers Destroy
        // until the end of the frame, so the indices stay valid throughout the loop.
        int childCout = goParentTrans.transform.childCount;
        for (int i = 0; i < childCout; i++)
        {
            Destroy(goParentTrans.transform.GetChild(i).gameObject);
        }

    }

    /// <summary>
    /// Called by the warp content for each row. The row's prefab must carry the component that
    /// matches pageType, and dataIndex must lie within the list whose count was passed to Init.
    /// </summary>
    void onInitializeItem(GameObject go, int dataIndex)
    {
        switch (pageType)
        {
            case 0:
                go.GetComponent<ShopSellItem>().SetData(listAcquireItem[dataIndex]);
                break;
            case 1:
                go.GetComponent<ShopBuyItem>().SetData(listSaleItem[dataIndex]);
                break;
            case 2:
                go.GetComponent<ShopExchangeList>().SetData(listExchangeItem[dataIndex]);
                break;
        }

    }
}
