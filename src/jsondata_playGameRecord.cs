/*
 * Reply shape holding a list of records, each with its own msg and a time string.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class jsondata_playGameRecord
{
    public string msg;
    public List<jsondata_recondCount> result;
    public string flag;
}

[Serializable]
public class jsondata_recondCount
{
    public string msg;
    public string time;
}
