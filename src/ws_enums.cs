using UnityEngine;

/// <summary>
/// 场景
/// </summary>
public enum SceneType
{
    lobby,
    Game
}

#region 插件项目


/// <summary>
/// 连接websockets服务器返回状态码
/// </summary>
public enum OperateType
{
    /// <summary>
    /// 进入游戏
    /// </summary>
    EnterPlug = 10000,

    /// <summary>
    /// 退出插件
    /// </summary>
    ExitPlug = 10001,

    /// <summary>
    /// 退出游戏
    /// </summary>
    ExitGame = 30000,

    /// <summary>
    /// 点击猫
    /// </summary>
    ClickCat = 40000,

    /// <summary>
    /// 点击商城
    /// </summary>
    ClickShop = 40001,

    /// <summary>
    /// 点击银行
    /// </summary>
    ClickBank = 40002,

    /// <summary>
    /// 点击契约
    /// </summary>
    ClickPactet = 40003,


}
#endregion

public interface Jump_AwardInterface
{
    void OpenAward();
    void AwardShow();
}

/// <summary>
/// 资源位置
/// </summary>
public enum ResourceLocation
{
    /// <summary>
    /// 网络资源
    /// </summary>
    Net,
    /// <summary>
    /// 在unity编辑器状态从本地assets文件夹读取
    /// </summary>
    Editor_Resource,
    /// <summary>
    ///从本地读取assetbundle,用于开发时测试，后续缓存在持久化目录下的assetbundle
    /// </summary>
    Local_Bundle_Cache,
    /// <summary>
    ///从本地读取assetbundle,用于开发时测试，只读streaming assets路径下的assetbundle
    /// </summary>
    Local_Bundle_StreamingAssets
}

/// <summary>
/// 资源来源
/// </summary>
public enum ResourceSource
{
    plug,
    lobby,
    game,
}

/// <summary>
/// 锚点
/// </summary>
public enum Anchor
{
    Left_Top,
    Left_Center,
    Left_Bottom,
    Center_Top,
    Center_Center,
    Center_Bottom,
    Right_Top,
    Right_Center,
    Right_Bottom,
    Full_Screen,
    Top_Horizontal_Full_Screen,
    Center_Horizontal_Full_Screen,
    Top_Left = Left_Top
}

/// <summary>
/// 界面层级
/// </summary>
public enum UILayer
{
    Top,
    Bottom,
    Middle = Top,
    Low = Top,
    High = Top
}

/// <summary>
/// 加密方式
/// </summary>
public enum EncryType
{
    SimpleRSA,
    RSA,
    DES
}

public enum UniWebViewOrientation
{
    Portrait,
    LandScape
}

public enum UniWebViewTransitionEdge
{
    None,
    Top,
    Left,
    Bottom,
    Right,
}
