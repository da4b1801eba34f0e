/*
 * Serializable shape of the currency-reduce reply, with its amount nested under result as
 * currentnum.
 */
using UnityEngine;

[System.Serializable]
public class goods_reduce_json
{
    public int flag;
    public jsondata_current_num result;
    public string content;
    public string msg;
}

[System.Serializable]
public class jsondata_current_num
{
    public float currentnum;
}
