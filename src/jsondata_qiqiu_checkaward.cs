/*
 * Serializable data classes for the award-check response: flag, msg and one prize with its name,
 * type, value, prize id and org id.
 */
using UnityEngine;

[System.Serializable]
public class jsondata_qiqiu_checkaward
{
    public string msg;
    public jsondata_qiqiu_checkaward_data result;
    public string flag;
}
[System.Serializable]
public class jsondata_qiqiu_checkaward_data
{
    public string prizeName;
    public string prizeType;
    public int prizeId;
    public int orgId;
    public string prizeValue;
}
