/*
 * Serializable reply holding an integer flag and a message.
 */
using UnityEngine;

[System.Serializable]
public class jsondata_entergame
{
    public int flag;
    public string msg;
}
