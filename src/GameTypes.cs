/*
 * Plain serializable data shapes and enums used across the game: the structs pair ids or labels
 * with sprites, buttons or prefabs for Inspector setup, and the enums name goods, panels and
 * wall-ball directions.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public struct Details
{
    public int id;
    public Sprite title_img;
    public string text;
    public string text_name;
}

[System.Serializable]
public struct Exchange_class
{
    public GoodsEnum type;
    public Button button;
}

/// <summary>
/// 物品类型
/// </summary>
public enum GoodsEnum
{
    LiuLiang = 1,
    JiFen = 2,
    JinBi = 3,
    ShiWu = 4,
    HuaFei = 5,
    /// <summary>
    /// Values are explicit and 6 is skipped, so casting the int 6 to GoodsEnum yields an unnamed
    /// value.
    /// </summary>
    JingShi = 7,
}

[System.Serializable]
public enum Jump_PanelName
{
    NONE,
    HomePanel,
    GamePanel,
    OverPanel,
    RankPanel,
    HintPanel,
}

[System.Serializable]
public struct Jump_poolObjectConfig
{
    [Header("标签")]
    public string table;
    [Header("预制体")]
    public GameObject poolObject;
    [Header("备注")]
    public string msg;
}

public enum WallBallDirection
{
    WBD_Start_Create,
    WBD_Start_Revive,
    WBD_Left,
    WBD_Right,
    WBD_None,
}

[System.Serializable]
public struct chip
{
    public int id;
    public Sprite img;
}
