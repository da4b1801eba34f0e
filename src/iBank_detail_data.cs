/*
 * Serializable detail record for one bank activity, holding its description, time range, location
 * and icon as strings.
 */
using System;

[Serializable]
public class iBank_detail_data
{
    public string act_describe;

    public string time_range;

    public string loc;

    public string act_icon;
}
