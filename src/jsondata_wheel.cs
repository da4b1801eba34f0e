/*
 * JsonUtility shapes of the wheel replies, where a flag of "1" means success.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class jsondata_wheel
{
    public string msg;
    public AwardId_WheelNum result;
    public string flag;
}
[Serializable]
public class AwardId_WheelNum
{
    /// <summary>
    /// Award ids that become the wheel's draw list; wheeler is its slice count.
    /// </summary>
    public List<int> awardId;
    public int wheeler;
    public string msg;
    public bool show;
}

[Serializable]
public class jsondataAward_Interface
{
    public string msg;
    public string result;
    public string flag;
}
[Serializable]
public class jsondataCommand_Interface
{
    public string msg;
    /// <summary>
    /// Award id returned for a redeemed code.
    /// </summary>
    public int result;
    public string flag;
}
