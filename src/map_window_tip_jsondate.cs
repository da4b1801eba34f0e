/*
 * JsonUtility shape of the notification reply; result is passed to the tip window.
 */
using System;

[Serializable]
public class map_window_tip_jsondate
{
    public string msg;
    public int[] result;
    public string flag;
}
