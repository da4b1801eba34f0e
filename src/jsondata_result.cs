/*
 * General reply whose msg, flag and result are all strings.
 */
using System;

[Serializable]
public class jsondata_result
{
    public string msg;
    public string flag;
    public string result;
}
