/*
 * Serializable holder for two strings, preData and lastData.
 */
using UnityEngine;


[System.Serializable]
public class jsondata_server_data
{
    public string preData;
    public string lastData;
   
}
