/*
 * Draws prizes for the jump game from a stock list fetched through Jump_HttpManager, and records
 * what the player wins. Init must run first to load the award config asset and build jumpConfig.
 * RefashAward clears both lists and requests fresh stock, and its callback copies awardInfoMix
 * into AwardInfo. GetAward draws a prize, lowers its stock and builds a pooled award object.
 * setUserAward tallies wins per prizeID, and UpdataAward sends that tally back.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Jump_AwardManager.
/// 奖励管理类
/// </summary>
public class Jump_AwardManager : MonoBehaviour
{
    //服务器下载的奖励信息
    private List<Jump_jsondata_Awardinfo> AwardInfo;
    //奖励配置表
    public Jump_AwardConfigTable AwardConfigTable;
    //映射奖励配置表
    public Dictionary<int, Jump_awardConfig> jumpConfig;
    //用户的奖励记录
    public List<Jump_jsondata_Awardinfo> UserAwardInfo;

    public void Init()
    {
        AwardConfigTable = SingletonBehaviour<ResourceManager>.Instance.GetResource<Jump_AwardConfigTable>(ResourceSource.game, "config/", "awardconfig");
        jumpConfig = AwardConfigTable.GetDictionary();
    }

    /// <summary>
    /// 刷新奖励信息
    /// </summary>
    public void RefashAward()
    {
        AwardInfo = new List<Jump_jsondata_Awardinfo>();
        UserAwardInfo = new List<Jump_jsondata_Awardinfo>();
        Jump_GameManager.Instance.httpComponent.RefashAwardInfo(getAwardInfo);
    }

    /// <summary>
    /// Gets the award info.
    /// </summary>
    private void getAwardInfo()
    {
        // Runs as the RefashAward callback; until it does, AwardInfo is empty and GetAward returns
        // null.
        this.AwardInfo.AddRange(Jump_GameManager.Instance.httpComponent.awardInfoMix);
        UserAwardInfo = new List<Jump_jsondata_Awardinfo>();
    }

    public void UpdataAward(Action<Jump_jsondata_requstAwardinfo> action)
    {
        // With no wins recorded, nothing is sent and the action is never invoked.
        if (UserAwardInfo.Count > 0)
        {
            Jump_GameManager.Instance.httpComponent.UpDataAwardInfo(UserAwardInfo, action);
        }
    }


    /// <summary>
    /// Gets the award.
    /// 获取构建好的奖励
    /// </summary>
    /// <returns>The award.</returns>
    public Jump_AwardAbstract GetAward()
    {
        if (AwardInfo == null || AwardInfo.Count == 0)
        {
            return null;
        }
        return creatAward(csalculationAward());
    }


    /// <summary>
    /// Csalculations the award.
    /// 算法计算奖励
    /// </summary>
    /// <returns>The award.</returns>
    private int csalculationAward()
    {
        // Integer Random.Range excludes the upper bound, so i is always a valid index. One entry
        // is picked uniformly whatever its stock, and an entry that has run out yields -1. With
        // four entries and one at zero, a quarter of draws give nothing.
        int i = UnityEngine.Random.Range(0, AwardInfo.Count);
        if (i < AwardInfo.Count && AwardInfo[i].count > 0)
        {
            AwardInfo[i].count--;
            return AwardInfo[i].prizeID;
        }
        return -1;
    }

    /// <summary>
    /// Creats the award.
    /// </summary>
    /// <returns>The award.</returns>
    /// <param name="awardID">Award identifier.</param>
    private Jump_AwardAbstract creatAward(int awardID)
    {
        if (awardID == -1 || jumpConfig.Count == 0)
        {
            return null;
        }
        // Starts as a blank config and is replaced by the entry whose key equals awardID.
        Jump_awardConfig config = new Jump_awardConfig();
        foreach (int id in jumpConfig.Keys)
        {

            if (id == awardID)
            {
                config = jumpConfig[id];
            }
        }

        Jump_AwardAbstract award = SingletonTemplate<Jump_GamePool>.Instance.InstantiatePoolObject<Jump_AwardAbstract>("award", Vector3.zero, Quaternion.identity);
        award.Init(config);
        return award;
    }

    public void setUserAward(int awardID)
    {
        foreach (var item in UserAwardInfo)
        {

            if (item.prizeID == awardID)
            {
                // Wins are tallied per prizeID: winning prize 3 twice leaves one entry with count
                // 2.
                item.count++;
                return;
            }
        }
        Jump_jsondata_Awardinfo awardinfo = new Jump_jsondata_Awardinfo();
        awardinfo.count = 1;
        awardinfo.prizeID = awardID;
        UserAwardInfo.Add(awardinfo);
    }
}
