/*
 * Reply shape holding string msg and flag plus a list of entries, each with an integer article id,
 * a count and a pid string.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class jsondata_getCreature
{
    public string msg;

    public List<jsondata_getCreature_data> result;

    public string flag;
}


[Serializable]
public class jsondata_getCreature_data
{
    public int articleid;
    public int count;
    public string pid;
}
