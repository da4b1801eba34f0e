/*
 * Shows one login-reward entry and declares the serializable shapes that JsonUtility fills from
 * server replies. SetData shows a count badge only when the quantity is above one. It then looks
 * up the item's icon name and display name in BagLogic.mBagDict, keyed by the article id as a
 * string. SetIcon loads that texture through ResourceManager and wraps it in a sprite. Many of the
 * reply classes share a msg, flag and result trio, where result may be a plain string, a nested
 * object or a list, and flag is a string in some replies and an int in others.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoginAwardItem : MonoBehaviour {
    public Image iconImage;
    public Text nameText;
    public Image numBg;

    public void SetData(jsondata_loginaward_data data) {
        // A quantity of 1 or less hides the badge, so a single item shows no number; articleQy 3
        // shows "3" on the badge's child Text.
        if (data.articleQy > 1) {
            numBg.gameObject.SetActive(true);
            numBg.GetComponentInChildren<Text>().text = data.articleQy.ToString();
        } else {
            numBg.gameObject.SetActive(false);
        }

        // The integer article id is turned into its decimal string because the lookup takes a
        // string key; article_id 1002 looks up "1002".
        Data_Bag bagInfo = BagLogic.mBagDict[data.article_id.ToString()];
        SetIcon(bagInfo.bag_icon);
        nameText.text = bagInfo.bag_name;
    }

    private void SetIcon(string textureName) {
        // The texture is loaded from the lobby source under "icon/"; when the load yields null,
        // the existing sprite is left as it was.
        Texture2D icon = ResourceManager.Instance.GetResource<Texture2D>(ResourceSource.lobby, "icon/", textureName);
        if (icon != null) {
            // The sprite covers the whole texture and puts its pivot at the bottom-left corner
            // (0,0) instead of the centre.
            iconImage.sprite = Sprite.Create(icon, new Rect(0, 0, icon.width, icon.height), new Vector2(0, 0));
        }
    }
}
[System.Serializable]
public class jsondata_Store {
    public string msg;
    public List<jsondata_huoguoInfo> result;
    public string flag;
}
[System.Serializable]
public class jsondata_huoguoInfo{
    public string  mall_name;
    public int mall_num;
}
//商家描述
[System.Serializable]
public class jsondata_activity_info
{
    public string flag;
    public string msg;
    public Describe result;
}
[System.Serializable]
public class Describe
{
    public string mall_describe;
    public string time_range;
}
//银行
[System.Serializable]
public class jsondata_GarteRiaBank
{
    public string  msg;
    public string result;
    public string flag;
}
[System.Serializable]
public class jsondata_GarteRia_UserState
{
    public string msg;
    public string result;
    public string flag;
}
//商家列表
[System.Serializable]
public class jsondata_activity_list
{
    /// <summary>
    /// Unlike the string flags in the other replies here, this flag is parsed as an int.
    /// </summary>
    public int flag;
    public string msg;
    public List<jsondata_activity> result;
}

[System.Serializable]
public class jsondata_activity
{
    public int id;
    public float mi;
}

[System.Serializable]
public class jsondata_award2
{
    public string msg;
    public jsondata_award_info result;
    public string flag;
}

[System.Serializable]
public class jsondata_award_info
{
    public string awardId;
    public string data;
    public string reminder;
    public string url;
}


[System.Serializable]
public class jsondata_User_State
{
    public string msg;
    public string flag;
    public User_State result;
    public List<string> location;
}

[System.Serializable]

public class User_State
{
    public int status;
}


[System.Serializable]
public class jsondata_TreasureBoxInfo
{
    public string msg;
    public string flag;
    public IsClickInfo result;
}

[System.Serializable]
public class IsClickInfo
{
    public int status;
}


[System.Serializable]
public class RegisterUser
{
    public string msg;
    public string flag;
    public string result;
}
[System.Serializable]
public class Isalive
{
    public string msg;
    public AliveState result;
    public string flag;
    public List<string> location;
}
[System.Serializable]
public class AliveState
{
    public int status;
}
[System.Serializable]
public class GetPrize
{
    public string flag;
    public string msg;
    public string result;
}
[System.Serializable]
public class jsondata_common_awardData {
    public string model;
    public List<string> textParams;
    public List<string> urlParams;
    public List<string> picParams;
    public List<string> sCodeParams;
}
