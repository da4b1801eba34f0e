/*
 * Talks to the jump game's server. Every request goes through Send, which hands the URL, the
 * customer id and any extra arguments to MessageManager.HttpSend using DES. Send decrypts the
 * reply before the per-call handler parses it with JsonUtility. Results are cached in public
 * fields for other code to read. The rank refresh fires four requests together and publishes only
 * after all four have answered or failed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 跳一跳的网络管理: 奖励库存, 上传奖励, 排行榜, 复活价格和复活, 上传分数
/// </summary>
public class Jump_HttpManager : MonoBehaviour
{
    /// <summary>
    /// 奖励库存
    /// </summary>
    public const string MSG_Jump_Award = "/jump/Jump_award?customerId";

    /// <summary>
    /// 上传获得的奖励(listdata: 奖励ID,数量;奖励ID,数量)
    /// </summary>
    public const string MSG_Jump_AwardUpdated = "/jump/Jump_award_Updated?customerId;listdata";

    /// <summary>
    /// 省份排名
    /// </summary>
    public const string MSG_Jump_ProvinceRank = "/jump/Jump_province_ranking?customerId;limitTotals";

    /// <summary>
    /// 城市排名
    /// </summary>
    public const string MSG_Jump_CityRank = "/jump/Jump_city_ranking?customerId;limitTotals";

    /// <summary>
    /// 自己的省份排名
    /// </summary>
    public const string MSG_Jump_ProvinceUser = "/jump/Jump_province_user?customerId";

    /// <summary>
    /// 自己的城市排名
    /// </summary>
    public const string MSG_Jump_CityUser = "/jump/Jump_city_user?customerId";

    /// <summary>
    /// 复活价格
    /// </summary>
    public const string MSG_Jump_ResurrectionData = "/jump/Jump_resurrection_data?customerId";

    /// <summary>
    /// 复活(第几次复活)
    /// </summary>
    public const string MSG_Jump_Resurrection = "/jump/Jump_resurrection?customerId;times";

    /// <summary>
    /// 上传分数
    /// </summary>
    public const string MSG_Jump_ScoreUpdate = "/jump/Jump_fraction_Updated?customerId;score";

    //排行榜的条数
    public int rankCount = 20;
    //服务器的奖励库存
    public List<Jump_jsondata_Awardinfo> awardInfoMix = new List<Jump_jsondata_Awardinfo>();
    //排行榜数据
    public Jump_RankInfoMix rankInfoMix = new Jump_RankInfoMix();
    //复活价格, 每局开始时清空
    public Jump_DeductCount jDeductCount;

    /// <summary>
    /// 刷新奖励库存
    /// </summary>
    public void RefashAwardInfo(Action action)
    {
        // Only the success path sets awardInfoMix and calls action, so on a failed request the old
        // stock stays and action is never called here.
        Send(MSG_Jump_Award, msg =>
        {
            awardInfoMix = JsonUtility.FromJson<Jump_jsondata_requstAwardinfo>(msg).result;
            action();
        }, null, CustomID());
    }

    /// <summary>
    /// 上传获得的奖励, 返回实际得到的奖励
    /// </summary>
    public void UpDataAwardInfo(List<Jump_jsondata_Awardinfo> awardInfo, Action<Jump_jsondata_requstAwardinfo> action)
    {
        // Builds "id,count" pairs joined by semicolons, e.g. entries (3,2) and (5,1) give
        // "3,2;5,1"; an empty list gives an empty string.
        string listdata = string.Join(";", awardInfo.ConvertAll(a => a.prizeID + "," + a.count).ToArray());
        Send(MSG_Jump_AwardUpdated, msg => action(JsonUtility.FromJson<Jump_jsondata_requstAwardinfo>(msg)), null, CustomID(), listdata);
    }

    /// <summary>
    /// 刷新排行榜: 全省/全市的排行和自己的排名都返回后替换 rankInfoMix,
    /// 自己的全省排名带回历史最高分
    /// </summary>
    public void RefashRankInfoMix(Action action)
    {
        Jump_RankInfoMix mix = new Jump_RankInfoMix();
        // Counts outstanding replies: every success or failure calls done, so whichever of the
        // four replies arrives last triggers the publish. A failed request leaves its part of mix
        // null.
        int left = 4;
        Action done = () =>
        {
            if (--left > 0)
                return;
            // The new set replaces rankInfoMix only once, after all four replies, so readers see
            // either the previous set or this whole refresh.
            rankInfoMix = mix;
            if (mix.province_info != null && mix.province_info.result != null)
            {
                // HistoryScore is updated only when the own-province request succeeded and carried
                // a result; otherwise it keeps its old value.
                Jump_GameManager.Instance.HistoryScore = mix.province_info.result.score;
            }
            Jump_GameManager.Instance.isRefashScore = false;
            if (action != null)
                action();
        };
        Action<HttpRespondData> fail = r => done();
        Send(MSG_Jump_ProvinceRank, msg => { mix.province_Rank = JsonUtility.FromJson<Jump_jsondata_ranklist>(msg); done(); }, fail, CustomID(), rankCount);
        Send(MSG_Jump_CityRank, msg => { mix.city_Rank = JsonUtility.FromJson<Jump_jsondata_ranklist>(msg); done(); }, fail, CustomID(), rankCount);
        Send(MSG_Jump_ProvinceUser, msg => { mix.province_info = JsonUtility.FromJson<Jump_jsondata_user>(msg); done(); }, fail, CustomID());
        Send(MSG_Jump_CityUser, msg => { mix.city_info = JsonUtility.FromJson<Jump_jsondata_user>(msg); done(); }, fail, CustomID());
    }

    /// <summary>
    /// 刷新本局的复活价格
    /// </summary>
    public void RefashDeductCount()
    {
        // There is no failure handler, so on error jDeductCount keeps its previous value, and if
        // that is null GetDeductGold returns -1.
        Send(MSG_Jump_ResurrectionData, msg => jDeductCount = JsonUtility.FromJson<Jump_jsondata_deduct>(msg).result, null, CustomID());
    }

    /// <summary>
    /// 下一次复活要花的货币, 没有复活价格或次数用完为 -1
    /// </summary>
    public int GetDeductGold()
    {
        // The game manager's DeductCount indexes arr, e.g. arr ["0","10","20"] with DeductCount 1
        // gives 10, and DeductCount 3 gives -1.
        int index = Jump_GameManager.Instance.DeductCount;
        if (jDeductCount == null || index >= jDeductCount.arr.Length)
        {
            return -1;
        }
        return int.Parse(jDeductCount.arr[index]);
    }

    /// <summary>
    /// 复活: 回调(剩余货币, 消息), 失败时剩余货币为 -1
    /// </summary>
    public void GetDeduct(Action<int, string> action, int index)
    {
        Send(MSG_Jump_Resurrection, msg =>
        {
            jsondata_result data = JsonUtility.FromJson<jsondata_result>(msg);
            // Success needs flag to be exactly "1", and then result is parsed as the remaining
            // currency. Any other flag yields -1 with the server's msg, and a network failure
            // yields -1 with a fixed message.
            action(data.flag == "1" ? int.Parse(data.result) : -1, data.msg);
        }, r => action(-1, "网络异常,请检查网络"), CustomID(), index);
    }

    /// <summary>
    /// 上传分数
    /// </summary>
    public void UpDataUserScore(int score)
    {
        // The reply is only logged, and with no failure handler a failed upload is not reported or
        // retried here.
        Send(MSG_Jump_ScoreUpdate, msg => Debug.Log("[UpDataUserScore] " + msg), null, CustomID(), score);
    }

    private void Send(string url, Action<string> ok, Action<HttpRespondData> fail, params object[] data)
    {
        // The reply body is DES-decrypted here, so every ok handler receives plain text ready for
        // JsonUtility.
        SingletonBehaviour<MessageManager>.Instance.HttpSend(url, respond => ok(SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES)), fail, EncryType.DES, data);
    }

    private string CustomID()
    {
        // customID is filled in by MainLogic_Init after a successful login, so requests sent
        // before that carry whatever it held.
        return Singleton<GlobalDataManager>.Instance.global_user_info.customID;
    }
}
