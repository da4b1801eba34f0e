/*
 * Serializable reply wrapper holding a flag string, one iBank_detail_data result and a message.
 */
using System;

[Serializable]
public class iBank_detail_datas
{
    public string flag;

    public iBank_detail_data result;

    public string msg;
}
