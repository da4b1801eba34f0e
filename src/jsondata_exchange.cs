/*
 * Exchange reply mapped by JsonUtility: msg, a string flag and a list of prizes with ID, value,
 * description and name.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class jsondata_exchange
{
    public string msg;
    public List<jsondata_exchange_data> result;
    public string flag;
}

[System.Serializable]
public class jsondata_exchange_data
{    
    public string prizeId;          //服务器奖品ID
    public float prizeValue;        //奖品价值
    public string prizeDescription; //奖品描述
    public string prizeName;        //奖品名称
}
