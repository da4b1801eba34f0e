/*
 * Loads config tables from the lobby resources by name and parses each with ReadTable from row 1,
 * after the header. Each parsed dictionary is cached under its name, so later calls for that name
 * return the same object without reading the asset again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 配置表管理: 读取大厅资源中的 config/表名, 第一行为表头, 读过的表缓存起来
/// </summary>
public class ConfigManager
{
    protected Dictionary<string, object> mConfigs = new Dictionary<string, object>();

    /// <summary>
    /// 以整数ID为键的配置表
    /// </summary>
    public Dictionary<int, T> GetConfigData<T>(string name)
    {
        return GetConfigData<int, T>(name);
    }

    /// <summary>
    /// 以第一列为键的配置表
    /// </summary>
    public Dictionary<K, V> GetConfigData<K, V>(string name)
    {
        if (!mConfigs.ContainsKey(name))
        {
            TextAsset table = SingletonBehaviour<ResourceManager>.Instance.GetResource<TextAsset>(ResourceSource.lobby, SourceType.Config, name);
            mConfigs[name] = ReadTable.Read<Dictionary<K, V>>(table.text, 1);
        }
        // The cache is keyed by name alone, so a later call with the same name but other K or V
        // types gets null from the as-cast.
        return mConfigs[name] as Dictionary<K, V>;
    }
}
