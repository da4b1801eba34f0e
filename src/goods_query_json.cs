/*
 * Serializable shapes for the currency-query reply: a flag, message fields and a nested numeric
 * amount.
 */
using UnityEngine;

[System.Serializable]
public class goods_query_json
{
    public int flag;
    public goods_json_num result;
    public string content;
    public string msg;
}

[System.Serializable]
public class goods_json_num
{
    public float num;
}
