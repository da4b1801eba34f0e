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

    public Jump_PoolObject(GameObject poolobject, string gameTable)
    {
        this.poolobject = poolobject;
        this.gameTable = gameTable;
    }

}
