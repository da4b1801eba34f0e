/*
 * Reuses GameObjects grouped by table name. A table must first be given a prefab through
 * loadingPrefab. Getting an object reuses an inactive one of that table, or else instantiates the
 * prefab under the game manager's transform, and recycling only deactivates objects. Entries whose
 * objects were destroyed are pruned before each lookup.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 跳一跳的对象池: 按表名登记预制体, 取对象时先复用该表中隐藏的对象, 没有再实例化到游戏根物体下
/// </summary>
public class Jump_GamePool
{
    //表名对应的预制体
    private Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
    //池里的对象
    private List<Jump_PoolObject> poolObjects = new List<Jump_PoolObject>();

    /// <summary>
    /// 表是否已经登记了预制体
    /// </summary>
    public bool SelectObject(string table)
    {
        return prefabs.ContainsKey(table) && prefabs[table] != null;
    }

    /// <summary>
    /// 登记表的预制体
    /// </summary>
    public void loadingPrefab(string table, GameObject prefab)
    {
        prefabs[table] = prefab;
    }

    /// <summary>
    /// 从表里取出一个对象, 放到位置上并显示
    /// </summary>
    public T InstantiatePoolObject<T>(string table, Vector3 position, Quaternion rotation) where T : Component
    {
        return GetPoolObject(table, position, rotation).GetComponent<T>();
    }

    /// <summary>
    /// 从表里取出一个对象并设置缩放, 缩放为负数时用预制体的缩放
    /// </summary>
    public T InstantiatePoolObject<T>(string table, Vector3 position, Quaternion rotation, Vector3 scale) where T : Component
    {
        GameObject go = GetPoolObject(table, position, rotation);
        // Only scale.x is checked: any negative x, e.g. (-1, 1, 1), restores the prefab's own
        // scale, and otherwise the given vector is used as it is.
        go.transform.localScale = scale.x < 0 ? prefabs[table].transform.localScale : scale;
        return go.GetComponent<T>();
    }

    /// <summary>
    /// 表里所有显示中的对象
    /// </summary>
    public List<GameObject> GetActiveObjectAll(string table)
    {
        // Destroyed Unity objects compare equal to null, so pruning them first keeps activeSelf
        // from being read on a destroyed object.
        poolObjects.RemoveAll(p => p.poolobject == null);
        return poolObjects.FindAll(p => p.gameTable == table && p.poolobject.activeSelf).ConvertAll(p => p.poolobject);
    }

    /// <summary>
    /// 隐藏表里所有对象(回收)
    /// </summary>
    public void DisableObjectWitchTable(string table)
    {
        GetActiveObjectAll(table).ForEach(go => go.SetActive(false));
    }

    private GameObject GetPoolObject(string table, Vector3 position, Quaternion rotation)
    {
        poolObjects.RemoveAll(p => p.poolobject == null);
        GameObject go = poolObjects.Find(p => p.gameTable == table && !p.poolobject.activeSelf).poolobject;
        if (go == null)
        {
            // prefabs[table] throws KeyNotFoundException for a table never passed to
            // loadingPrefab; SelectObject can be used to check this first.
            go = Object.Instantiate(prefabs[table], position, rotation, Jump_GameManager.Instance.transform);
            poolObjects.Add(new Jump_PoolObject(go, table));
        }
        // Position and rotation are set again because a reused object keeps wherever it was last
        // left.
        go.transform.position = position;
        go.transform.rotation = rotation;
        go.SetActive(true);
        return go;
    }
}
