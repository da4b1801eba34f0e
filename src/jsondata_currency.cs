/*
 * Currency query reply: an integer flag plus the balance as a float inside result.
 */
using UnityEngine;


[System.Serializable]
public class jsondata_currency 
{
    public int flag;
    public jsondata_currency_num result;
    public string content;
    public string msg;
}

[System.Serializable]
public class jsondata_currency_num
{
    public float numberCurrency;
}
