/*
 * Asset listing prefabs to preload into the shared Jump_GamePool. LoadingToPool calls
 * loadingPrefab only for entries whose table SelectObject reports false, so a table already found
 * is not loaded again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Jump_PoolObjectTable.
/// poolobject对象池的配置表
/// </summary>
[System.Serializable]
public class Jump_PoolObjectTable : ScriptableObject
{
    [Header("配置表名称")]
    public string tableName;
    [Header("预加载对象")]
    public List<Jump_poolObjectConfig> poolObject;

    public void LoadingToPool()
    {
        poolObject.ForEach(p =>
        {
            if (!SingletonTemplate<Jump_GamePool>.Instance.SelectObject(p.table))
            {
                SingletonTemplate<Jump_GamePool>.Instance.loadingPrefab(p.table, p.poolObject);
            }
        });
    }
}
