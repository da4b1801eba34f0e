/*
 * JsonUtility-serializable reply shapes for backpack and exchange queries. Each reply holds msg,
 * flag and a result list, and jsondata_bag can pick one backpack entry out of its list by type.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Fields are public because JsonUtility maps only public or SerializeField fields.
/// </summary>
[System.Serializable]
public class jsondata_bag
{
    public string msg;
    public List<jsondata_backpack> result;
    public string flag;

    public string quantity;

    //获取结果中对应背包类型数据
    public jsondata_backpack GetBackpackByType( string type)
    {
        // A linear scan that returns the first entry whose backpackType equals type, or null when
        // none matches.
        for( int i = 0; i < result.Count; i++)
        {
            if(result[i].backpackType == type)
            {
                return result[i];
            }
        }

        return null;
    }
}

[System.Serializable]
public class jsondata_backpack
{
    public string backpackType;
    public List<jsondata_backpack_data> backpacklist;
    public string quantity;
}

[System.Serializable]
public class jsondata_backpack_data
{
    public int articleQy;
    public string articleid;
    public int id;
    public string time;

    /// <summary>
    /// 1正常 0已使用
    /// </summary>
    public int state;
}


[System.Serializable]
public class jsondata_duihuan
{
    public string msg;
    public List<jsondata_duihuanlist> result;
    public string flag;
}

[System.Serializable]
public class jsondata_duihuanlist
{
    public string articleid;
    public string type;
}

[System.Serializable]
public class jsondata_duihuan_checkanduse
{
    public string msg;
    public string result;
    public string flag;
}
