/*
 * Serializable pair of an integer id and string key.
 */
using UnityEngine;

[System.Serializable]
public class jsondata_des
{
    public int secId;
    public string secKey;
}
