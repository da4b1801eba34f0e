using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 背包的数据
/// </summary>
public class Data_Bag
{
    /// <summary>
    /// id
    /// </summary>
    public string bag_id;
    /// <summary>
    /// 预制体名字
    /// </summary>
    public string bag_perfab;
    /// <summary>
    /// 物品名字
    /// </summary>
    public string bag_name;
    /// <summary>
    /// 物品描述
    /// </summary>
    public string bag_desc;
    /// <summary>
    /// 物品图标资源
    /// </summary>
    public string bag_icon;
    /// <summary>
    /// 是否能丢在地图上
    /// </summary>
    public string bag_isDrop;
    /// <summary>
    /// 最大持有数量
    /// </summary>
    public int bag_maxNum;
    /// <summary>
    /// 物品种类
    /// </summary>
    public string bag_type;
    /// <summary>
    /// 策划自定义参数
    /// </summary>
    public string bag_dict_argment;
    /// <summary>
    /// 物品的子类型（物品、任务、碎片）
    /// </summary>
    public string bag_goods_type;

    /// <summary>
    ///背包中需要使用按钮的类型
    /// </summary>
    List<string> NeedUseButtonTypes = new List<string>() { "0", "4" };

    /// <summary>
    /// 获取精灵配置数据(格式为 baseCatchRate,randomCatchRate)
    /// </summary>
    public Data_Bag_Argment GetBagArgment()
    {
        foreach (var item in GetDictParame())
        {
            Data_Bag_Argment data = new Data_Bag_Argment();
            data.baseCatchRate = int.Parse(item.Key);
            data.randomCatchRate = item.Value;

            return data;
        }

        return null;
    }
    /// <summary>
    /// 在背包界面是否需要使用按钮
    /// </summary>
    public bool CanUseInBag()
    {
        if (NeedUseButtonTypes.Contains(bag_goods_type))
            return true;

        return false;
    }

    /// <summary>
    /// 获取参数词典
    /// </summary>
    public Dictionary<string, int> GetDictParame()
    {
        var _parame = bag_dict_argment;

        var _dict = new Dictionary<string, int>();
        string[] strList = _parame.Split(';');
        if (strList != null)
        {
            foreach (var strValue in strList)
            {
                string[] str = strValue.Split(',');
                if (str.Length > 1)
                {
                    int num;
                    int.TryParse(str[1], out num);
                    _dict.Add(str[0], num);
                }
            }
        }
        return _dict;
    }
}

public struct ItemGroup
{
    public Data_Bag item;
    public int num;

    public ItemGroup(Data_Bag _item, int _num)
    {
        item = _item;
        num = _num;
    }
}
