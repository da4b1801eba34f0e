/*
 * JsonUtility shape of the wall ball ranking reply; every field arrives as a string.
 */
using System;

[Serializable]
public class jsondata_canshowwallballawardtipdetail
{
    public string province;
    public string highest;
    public string city;
    public string allCount;
    public string allAbove;
    public string content;
}
