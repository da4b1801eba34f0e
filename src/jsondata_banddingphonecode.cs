/*
 * Reply shape holding string flag and msg plus a list of item entries, each with string ids and an
 * integer quantity.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class jsondata_user_data
{
    public string flag;
    public string msg;
    public List<jsondata_ballInfo> result;
}

[Serializable]
public class jsondata_ballInfo
{
    public string Incrementid;
    public string articleid;
    public int articleQy;
}
