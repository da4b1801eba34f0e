/*
 * Serializable settings for one award: ID, name, description, type, prefab and icon.
 */
using UnityEngine;

[System.Serializable]
public class Jump_awardConfig
{

    public int awardID;
    public string awardName;
    public string awardInfo;
    public int awardType;
    public GameObject awardObject;
    public Sprite awardIcon;
}
