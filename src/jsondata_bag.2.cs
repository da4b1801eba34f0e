using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class jsondata_duihuan
{
    public string msg;
    public List<jsondata_duihuanlist> result;
    public string flag;
}

[System.Serializable]
public class jsondata_duihuanlist
{
    public string articleid;
    public string type;
}

[System.Serializable]
public class jsondata_duihuan_checkanduse
{
    public string msg;
    public string result;
    public string flag;
}
