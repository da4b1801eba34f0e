/*
 * Reply with an integer flag, a msg and a string result.
 */
using System;

[Serializable]
public class jsondata_userPref
{
    public int flag;
    public string msg;
    public string result;
}
