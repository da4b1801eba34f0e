using UnityEngine;
/// <summary>
/// 小游戏奖励的道具类，对应服务器中的类
/// </summary>
public class wallball_config_awarditem
{
    /// <summary>
    /// 服务器返回的道具ID
    /// </summary>
    public int id;
    /// <summary>
    /// 道具名称
    /// </summary>
    public string name;
    /// <summary>
    /// 贴图资源名称
    /// </summary>
    public string resource;
    /// <summary>
    /// 道具类型，对应	[WallBall2ServerTypes]_goods_type
    /// </summary>
    public int goodstype;
    /// <summary>
    /// 数量
    /// </summary>
    public int addnum;
    /// <summary>
    /// 所加的分数
    /// </summary>
    public int addscore;
    /// <summary>
    /// 是否是限量道具
    /// </summary>
    public byte isLimitGoods;
    /// <summary>
    /// 掉落的概率
    /// </summary>
    public int rate;
    /// <summary>
    /// 当什么时候之后会掉落
    /// </summary>
    public float minCreateTime;
    /// <summary>
    /// 描述
    /// </summary>
    public string desc;
}


/// <summary>
/// 在该类中保存小游戏中的全局变量，对应服务器中的类
/// </summary>
public class wallball_config_game
{
    /// <summary>
    /// 充值的最大次数
    /// </summary>
    public int retry_max_times;
    /// <summary>
    /// 要充值需要的道具，对应	WallBall2ServerTypes.goods_type
    /// </summary>
    public int retry_need_goods_type;
    /// <summary>
    /// 充值需要的道具数量
    /// </summary>
    public int retry_need_goods_num;
    /// <summary>
    /// 奖励道具出现的概论
    /// </summary>
    public int award_rate;
    /// <summary>
    /// 特殊的比较稀有的奖励出现的概论
    /// </summary>
    public int limitaward_rate;
    /// <summary>
    /// 正确下落一次奖励的积分
    /// </summary>
    public int onewayaddscore;
    /// <summary>
    /// 小球的直径
    /// </summary>
    public int smalldoor;
    /// <summary>
    /// 墙壁的宽度
    /// </summary>
    public int bigdoor;
}
