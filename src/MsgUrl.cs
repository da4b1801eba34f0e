using UnityEngine;

/// <summary>
/// 协议的键
/// </summary>
public class MsgUrl {


    /// <summary>
    /// 申请卡
    /// </summary>
    public const string MSG_ApplyForCard = "/util/newUsr?usrName;customerId";

    /// <summary>
    /// 获取领卡状态
    /// </summary>
    public const string MSG_StateForCard = "/util/usrStatus?userId;customerId";

    /// <summary>
    /// 获取流量
    /// </summary>
    public const string MSG_HeBao = "/util/hebao?customerId";

    /// <summary>
    /// 获取话费,优惠卷,和流量
    /// </summary>
    public const string MSG_GetGoods = "/util/usrAward?customerId";

    #region 道具使用
    /// <summary>
    /// 请求背包数据
    /// </summary>
    public const string MSG_GetUserArticleid = "/game/getUserArticleid?customerId";

    /// <summary>
    /// 扔物品
    /// </summary>
    public const string MSG_SanUserArticleid = "/game/sanUserArticleid?customerId;itemid;quantity";

    /// <summary>
    /// 使用物品
    /// </summary>   
    public const string MSG_UseUserArticleid = "/game/useUserArticleid?customerId;itemid;quantity";

    /// <summary>
    /// 查询现有的货币
    /// </summary>
    public const string MSG_CurrencyQuery = "/activityConfiguration/activityCurrencyQuery?customerId;goodsType";

    /// <summary>
    /// 添加货币
    /// </summary>
    public const string MSG_CurrencyAdd = "/activityConfiguration/activityCurrencyAdd?customerId;numberCurrency;gameId;goodsType";

    /// <summary>
    /// 消费货币
    /// </summary>
    public const string MSG_CurrencyReduce = "/activityConfiguration/activityCurrencyReduce?customerId;numberCurrency;gameId;goodsType;prizeId";

    /// <summary>
    /// 查询背包里面的物品
    /// </summary>
    public const string MSG_UseArticle = "/util/useArticle?customerId;pId;longitude;latitude;deviceID";

    /// <summary>
    /// 兑换商品查询
    /// </summary>
    public const string MSG_ActivityCargoInquiries = "/activityConfiguration/activityCargoInquiries?goodsType";

    /// <summary>
    /// 协议-流量兑换协议
    /// </summary>
    public const string MSG_DuiHuan_AwardMsg = "/util/awardMsg?customerId";

    /// <summary>
    ///  流量兑换协议-使用兑换奖励
    /// </summary>
    public const string MSG_DuiHuan_UseAward = "/util/useAward?customerId;articleid";

    /// <summary>
    /// 使用过的流量兑换记录
    /// </summary>
    public const string MSG_DuiHuan_UsrAwardMsg = "/util/usrAwardMsg?customerId";

    /// <summary>
    /// 流量商品使用后，从在用流量奖励变为已用流量奖励
    /// </summary>
    public const string MSG_DuiHuan_MinusDogs = "/util/minusGogs?customerId;articleid";

    #endregion

    /// <summary>
    /// 请求地图上活动的标志位
    /// </summary>
    public const string MSG_RequestMapFlag = "/wizarduration/wizardRequest?longitude;latitude;customerId";

    /// <summary>
    /// 请求获取用户的游戏记录
    /// </summary>
    public const string MSG_PlayGameRecord = "/util/notes?customerId";

    /// <summary>
    /// 玩家通过定位请求可参加活动的列表
    /// </summary>
    public const string MSG_RequestActivityInfo = "/ActivityIdcontroller/activityid?longitude;latitude;customerId";

    /// <summary>
    /// 将设置保存/床用户状态参数
    /// </summary>
    public const string MSG_SetUserPref = "/ActivityIdcontroller/setuserpref?customerId;userKey;dataUser";

    /// <summary>
    /// 获取储存在服务器用户状态参数
    /// </summary>
    public const string MSG_GetUserPref = "/ActivityIdcontroller/getuserpref?customerId;userKey;dataUser";


    /// <summary>
    /// ---------------------领券中心----------------------
    /// </summary>

    /// <summary>
    /// 判断入口是否存在  领券中心
    /// </summary>
    public const string MSG_IsClickBox = "/game/TorneRiaIsExist?customerId;entranceID";

    /// <summary>
    /// 判断手机是否被申请
    /// </summary>
    public const string MSG_UserState = "/game/TorneRiaStatus?customerId";

    /// <summary>
    /// 跳转web
    /// </summary>
    public const string MSG_OpenH5Web = "/game/TorneRiaBankH5?customerId;customerName;customerNumber";

    /// <summary>
    /// 判断是否激活
    /// </summary>
    public const string MSG_Isalive = "/game/TorneRiaActivation?customerId;articleId";

    /// <summary>
    /// 领取奖励的接口
    /// </summary>
    public const string MSG_GetPrize = "/game/usrActivation?customerId;articleId";


    ///--------------------火锅店新接口---------------------///

    /// <summary>
    /// 火锅店各大店请求
    /// </summary>
    public const string MSG_HuoGuoInfo = "/game/centermall?customerId";

    /// <summary>
    /// 单个火锅店的详情
    /// </summary>
    public const string MSG_StoreInfo = "/game/mallDetail?mallID";


    /// <summary>
    /// 请求银行的列表
    /// </summary>
    public const string MSG_IBank_BankList = "/game/bankList?customerId";

    /// <summary>
    /// 请求银行的详情
    /// </summary>
    public const string MSG_IBank_BankDetail = "/game/bankDetail?customerId;actID;longitude;latitude";


    ///----------------新的银行领卷需求---------------------///

    /// <summary>
    /// 判断手机是否被申请
    /// </summary>
    public const string MSG_New_GarteRia_BankState = "/kotlin/creditcardStatus?customerId";

    /// <summary>
    /// 跳转web
    /// </summary>
    public const string MSG_New_GarteRia_GoBankWeb = "/kotlin/registUsr?customerId;name;phoneNum";

    /// <summary>
    /// 优惠券数据获取
    /// </summary>
    public const string MSG_GetVoucherList = "/game/getVoucherList?customerId;VoucherSource";

    #region 商城订单
    /// <summary>
    /// 点击“立即领取按钮，记录用户领取的商品及下单用户信息
    /// </summary>
    public const string MSG_SaveOrder = "/game/saveOrder?userName;userPhone;userAddress";

    #endregion

    #region 门店商品详情

    /// <summary>
    /// 门店商品详情
    /// </summary>
    public const string MSG_StoreAndMerchandise = "/game/storeAndMerchandise?customerId;storeID";

    /// <summary>
    /// 获取门店商品详情
    /// </summary>
    public const string MSG_MerchandiseAcquire = "/game/merchandiseAcquire?customerId;acquireId;storeID";

    /// <summary>
    /// 出售门店商品详情
    /// </summary>
    public const string MSG_MerchandiseSale = "/game/merchandiseSale?customerId;saleId;storeID";

    /// <summary>
    /// 兑换门店商品详情
    /// </summary>
    public const string MSG_MerchandiseExchange = "/game/merchandiseExchange?customerId;exchangeId;storeID";

    #endregion


    /// <summary>
    /// 玩家的签到
    /// </summary>
    public const string MSG_CheckInDaily = "/wizarduration/checkInDaily?customerId";

    /// <summary>
    /// 判断玩家的经纬度信息和商家的匹配关系
    /// </summary>
    public const string MSG_BusinessLocation = "/wizarduration/businessLocation?longitude;latitude;shulang;type";

    /// <summary>
    /// 获取EasyAr的Key
    /// </summary>
    public const string MSG_Get_EasyAR_Key = "/plugout/appInitialization?appId";

    #region 转盘相关协议

    /// <summary>
    /// 跑马灯的内容
    /// </summary>
    public const string MSG_Drumbeating_Info = "/util/topMessage?customerId";

    /// <summary>
    /// 转盘界面获取奖励次数
    /// </summary>
    public const string MSG_Notification = "/game/notification?customerId";

    /// <summary>
    /// 转盘
    /// </summary>
    public const string MSG_UserItem_Time = "/game/spinWheel?customerId";
    /// <summary>
    /// 单个兑换
    /// </summary>
    public const string MSG_CommandSuccess = "/game/code?customerId;code";
    /// <summary>
    /// 应该是领取转盘的奖励
    /// </summary>
    public const string MSG_RewardInterface = "/game/useAward?customerId;awardId";

    #endregion

    #region 打点统计


    /// <summary>
    /// 玩家登录协议
    /// </summary>
    public const string MSG_Login = "/activityConfiguration/activityToConfigure?enterSceneID;token;vip";

    /// <summary>
    /// 玩家操作 统计协议
    /// </summary>
    public const string MSG_UserOperate = "/plugout/saveUserOperate?customerId;opCode";

    #endregion


    /// <summary>
    /// 玩家的道具信息
    /// </summary>
    public const string MSG_UserInfo = "/game/getUserArticleidTheBall?customerId";

    /// <summary>
    /// 删除物品
    /// </summary>
    public const string MSG_DeletBall = "/game/listsanUserArticleid?customerId;listdata";

    /// <summary>
    /// 获取精灵
    /// </summary>
    public const string MSG_GetCreature = "/util/getCreature?customerId;dId";

    #region  飞红包

    /// <summary>
    /// 飞红包是否需要显示图标 和 倒计时
    /// </summary>
    public const string MSG_Flyhb_GetPrizeCondition = "/game/getPrizeCondition?actId;customerId";


    /// <summary>
    /// 获取飞红包详情
    /// </summary>
    public const string MSG_Flyhb_FindEnvelop = "/util/findEnvelopMsg?customerId";

    /// <summary>
    /// 上报飞红包的抓取状态
    /// </summary>
    public const string MSG_Flyhb_ReportEnvelop = "/util/reportEnvelopeMsg?customerId;eId;pid";

    /// <summary>
    /// 检查飞红包的领取条件
    /// </summary>
    public const string MSG_GetPrizeInfo = "/game/getPrizeInfo?actId;gameData;customerId;eId";

    /// <summary>
    /// 飞红包展示时间
    /// </summary>
    public const string MSG_Flyhb_EnvelopCount = "/game/envelopCount?customerId";

    /// <summary>
    /// 领取飞红包奖励
    /// </summary>
    public const string MSG_Flyhb_EnvelopAward = "/game/envelopeAward?customerId";


    #endregion

    #region  气球游戏

    /// <summary>
    /// 是否可以领取奖励
    /// </summary>
    public const string MSG_Qiqiu_CheckAward = "/qiqiou/getPrizeInfo?actId;gameData;customerId";

    /// <summary>
    /// 领取奖励
    /// </summary>
    public const string MSG_Qiqiu_GetAward = "/qiqiou/getRealPrize?actId;customerId;prizeId";

    /// <summary>
    /// 气球游戏数据
    /// </summary>
    public const string MSG_Qiqiu_Rank = "/qiqiou/getRankingList?customerId;gameId";

    /// <summary>
    /// 气球游戏积分排名
    /// </summary>
    public const string MSG_Qiqiu_AddRank = "/qiqiou/fractionRanking?customerId;score;gameId";

    #endregion

    #region 碎片算法

    /// <summary>
    /// 获取奖励
    /// </summary>
    public const string MSG_Ball_Award = "/ball/Ball_award?customerId";

    /// <summary>
    /// 获取碎片逻辑
    /// </summary>
    public const string MSG_Ball_RequestGetChip = "/ball/Ball_Shard?customerId";

    /// <summary>
    /// 获取全部碎片
    /// </summary>
    public const string MSG_Ball_RequestChipALLInfo = "/ball/Ball_getShard?customerId";

    /// <summary>
    /// 开启碎片抽奖
    /// </summary>
    public const string MSG_Ball_RequestChipDraw = "/ball/Ball_lottery?customerId";

    /// <summary>
    /// 计算分数
    /// </summary>
    public const string MSG_Ball_ScoreUpdate = "/ball/Ball_fraction_Updated?customerId;score";

    /// <summary>
    /// 省份排名
    /// </summary>
    public const string MSG_Ball_ProvinceRank = "/ball/Ball_province_ranking?customerId;limitTotals";

    /// <summary>
    /// 城市排名
    /// </summary>
    public const string MSG_Ball_CityRank = "/ball/Ball_city_ranking?customerId;limitTotals"; 

    /// <summary>
    /// 获取自己排行信息
    /// </summary>
    public const string MSG_Ball_GetScoreAndRank = "/ball/Ball_Provincial_Ranking?customerId";

    /// <summary>
    /// Ball 获取分享赚兑币次数
    /// </summary>
    public const string MSG_Ball_GetRetryState = "/ball/Ball_resurrection_data?customerId";

    /// <summary>
    /// 分享赚兑币奖励
    /// </summary>
    public const string MSG_Ball_Retry = "/ball/Ball_resurrection?customerId;numberCurrency";

    /// <summary>
    /// 复活页面 web
    /// </summary>
    public const string MSG_Ball_GetRetryWebInfo = "/ball/Ball_InformationD?Ballid";

    /// <summary>
    /// web页面信息
    /// </summary>
    public const string MSG_Ball_GetRetryWebPage = "/ball/Ball_Web_page?Ballid";
    
    /// <summary>
    /// 兑币add
    /// </summary>
    public const string MSG_Ball_CurrencyAdd = "/ball/Ball_currencyadd?customerId;goodsType";
    
    #endregion
}
