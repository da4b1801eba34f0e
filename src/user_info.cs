using UnityEngine;

[System.Serializable]
public class user_info
{
    /// <summary>
    /// 设备ID
    /// </summary>
    public string userDesID;

    /// <summary>
    /// 客户ID
    /// </summary>
    public string customID;

    /// <summary>
    /// Token
    /// </summary>
    public string token;

    /// <summary>
    ///是否是vip
    /// </summary>
    public int vip;

    /// <summary>
    /// 进入的场景
    /// </summary>
    public int enterSceneID;

    public string packageID;
}
