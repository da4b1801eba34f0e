using UnityEngine;

/// <summary>
/// 游戏的枚举
/// </summary>
public class GameEnum
{
    /// <summary>
    /// 道具类型
    /// </summary>
    public enum GoodType
    {
        /// <summary>
        /// 流量币
        /// </summary>
        LiuLiang=1,
        /// <summary>
        /// 积分
        /// </summary>
        JiFen = 2,
        /// <summary>
        /// 金币
        /// </summary>
        JinBi = 3,
        /// <summary>
        /// 实物
        /// </summary>
        ShiWu = 4,
        /// <summary>
        /// 话费
        /// </summary>
        HuaFei = 5,
        /// <summary>
        /// 知识产权、素材资源
        /// </summary>
        JinShi=7,

    }
    /// <summary>
    /// 游戏状态
    /// </summary>
    public enum GameState
    {
        None,
        /// <summary>
        /// 扫描
        /// </summary>
        Scan,
        /// <summary>
        /// 蓝牙
        /// </summary>
        Bluetooth,
        /// <summary>
        /// 游戏中
        /// </summary>
        Game,
        /// <summary>
        /// 游戏结束
        /// </summary>
        End,
    }
    public enum WallBallType
    {
        /// <summary>
        /// 随机道具
        /// </summary>
        SuiJi = 0,

        /// <summary>
        /// 金币
        /// </summary>
        JinBi = 101,

        /// <summary>
        /// 流量
        /// </summary>
        LiuLiang = 102,

        /// <summary>
        /// 话费
        /// </summary>
        HuaFei = 103,

        /// <summary>
        /// 实物
        /// </summary>
        ShiWu = 104,

        /// <summary>
        /// 积分
        /// </summary>
        JiFen = 201,

        /// <summary>
        /// 速度
        /// </summary>
        SuDu = 202,

        /// <summary>
        /// 装饰物
        /// </summary>
        ZhuangShi = 301,

        /// <summary>
        /// 牌坊
        /// </summary>
        PaiFang = 302,

        /// <summary>
        /// 路标
        /// </summary>
        LuBiao = 303,
    }

    /// <summary>
    /// 背包物品类型
    /// </summary>
    public enum BagType
    {
        /// <summary>
        /// 精灵
        /// </summary>
        Elf = 1,
        /// <summary>
        /// 道具
        /// </summary>
        Prop=2,
        /// <summary>
        /// 优惠券
        /// </summary>
        Coupon=3,

        /// <summary>
        /// 任务
        /// </summary>
        Task = 4,
    }
}
