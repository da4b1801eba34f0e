/*
 * Pairs a pooled GameObject with the name of the pool table it belongs to.
 */
using UnityEngine;


/// <summary>
/// Jump_pool.
/// 游戏对象池相关
/// </summary>
[System.Serializable]
public struct Jump_PoolObject
{
    public GameObject poolobject;
    public string gameTable;

    public Jump_PoolObject(GameObject g, string t)
    {
        this.poolobject = g;
        this.gameTable = t;
    }

}
