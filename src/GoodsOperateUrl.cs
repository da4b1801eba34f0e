/*
 * Endpoint paths for the activity-currency requests. The semicolon list after "?" names the
 * parameters in the same order as the value arrays built for each request.
 */
using UnityEngine;

public class GoodsOperateUrl
{
    public const string MSG_Goods_Query = "/activityConfiguration/activityCurrencyQuery?customerId;goodsType";
    public const string MSG_Goods_Add = "/activityConfiguration/activityCurrencyAdd?customerId;numberCurrency;gameId;goodsType";
    public const string MSG_GoodsReduce = "/activityConfiguration/activityCurrencyReduce?customerId;numberCurrency;gameId;goodsType;prizeId";
    public GoodsOperateUrl()
    {

    }
}
