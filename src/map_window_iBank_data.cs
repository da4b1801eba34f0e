/*
 * Serializable reply for the bank list, holding a flag, a list of iBank_data entries and a
 * message. Each entry carries an activity name and number as strings.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class iBank_datas
{
    public string flag;

    public List<iBank_data> result;

    public string msg;
}

[Serializable]
public class iBank_data
{
    public string act_name;

    public string act_num;
}
