using UnityEngine;
using System;
using System.Linq;

public class GoodsOperateManager : Singleton<GoodsOperateManager>
{
    public GoodsOperateManager()
    {

    }

    /// <summary>
    ///    活动-玩家货币查询
    /// </summary>
    public void RequestQueryGoods(int goodsID, System.Action<HttpRespondData> ok, System.Action<HttpRespondData> fail, params object[] parms)
    {
        // customerId 客户编码 (string类型不需要引号 int类型需要引号 Sign类型数据传值时需要加Sign(void getSign(Object t) t为方法里面的参数)  float类型需要用 Ffloat(Object t）--t 参数
        // goodsType  货币类型 int或 string（比如 1代表积分 则传值时传1 如果是string需要加上""）

        SingletonBehaviour<MessageManager>.Instance.HttpSend(GoodsOperateUrl.MSG_Goods_Query, ok, fail, EncryType.DES, new object[] { 
                                                            /* 顺序一致 */
                                                            Singleton<GlobalDataManager>.Instance.global_user_info.customID,
                                                            goodsID }.Concat(parms).ToArray());

    }

    /// <summary>
    /// 活动-玩家货币新增
    /// </summary>
    public void RequestAddGoods(int goodsID, int addnum, int activityid, System.Action<HttpRespondData> ok, System.Action<HttpRespondData> fail, params object[] parms)
    {
        ///customerId 客户编码(int或string类型) Sign类型数据传值时需要加Sign， float类型的需要加Ffloat
        ///gameInfo 活动信息(对应activity_id字段 int类型) goodsType 货币类型(int 或string 类型) numberCurrency 货币数(Ffloat类型)
        SingletonBehaviour<MessageManager>.Instance.HttpSend(GoodsOperateUrl.MSG_Goods_Add, ok, fail, EncryType.DES, new object[] {
                                                    /* 顺序一致 */
                                                    Singleton<GlobalDataManager>.Instance.global_user_info.customID,
                                                    addnum,
                                                    activityid,
                                                    goodsID }.Concat(parms).ToArray());
    }

    public void RequestReduceGoods(int goodsID, int reducenum, int activityid, System.Action<HttpRespondData> ok, System.Action<HttpRespondData> fail, params object[] parms)
    {
        ///customerId 客户编码(int或string类型) Sign类型数据传值时需要加Sign， float类型的需要加Ffloat
        ///gameInfo 活动信息(对应activity_id字段 int类型) goodsType 货币类型(int 或string 类型) numberCurrency 货币数(Ffloat类型)
        SingletonBehaviour<MessageManager>.Instance.HttpSend(GoodsOperateUrl.MSG_GoodsReduce, ok, fail, EncryType.DES, new object[] {
                                                    /* 顺序一致 */
                                                    Singleton<GlobalDataManager>.Instance.global_user_info.customID,
                                                    reducenum,
                                                    activityid,
                                                    goodsID }.Concat(parms).ToArray());

        
    }
}
