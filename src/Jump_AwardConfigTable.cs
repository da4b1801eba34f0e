/*
 * Asset that lists award configs and turns them into a lookup keyed by awardID, which
 * Jump_AwardManager uses for prize names and prefabs.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Jump_awardTable
/// 跳一跳奖励配置表
/// </summary>
[System.Serializable]
public class Jump_AwardConfigTable : ScriptableObject
{
    [Header("配置文件名")]
    public string configName;
    [Header("说明")]
    public string configInfo;
    [Header("奖励音效")]
    public AudioClip awardAudio;
    [Header("奖励配置表")]
    public List<Jump_awardConfig> award;

    /// <summary>
    /// 根据配置表获取id的字典
    /// 字典的key = ID
    /// value = 对应配置
    /// </summary>
    /// <returns></returns>
    public Dictionary<int, Jump_awardConfig> GetDictionary()
    {
        Debug.Log("读取奖励配置表: { " + configName + " }");
        var configDic = new Dictionary<int, Jump_awardConfig>();
        award.ForEach(a =>
        {
            // Duplicate IDs keep the first entry: two entries with awardID 5 yield one key holding
            // the earlier one.
            if (!configDic.ContainsKey(a.awardID))
            {
                configDic.Add(a.awardID, a);
            }
        });
        return configDic;
    }
}
