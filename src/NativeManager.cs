/*
 * Base for the platform bridge singleton: initialisation registers a receiver, and the platform
 * hooks are empty virtuals that subclasses override. The protected callbacks turn native replies
 * into game state, parsing JSON into the global user info or storing a server address.
 */
using UnityEngine;

public class NativeManager : SingletonBehaviour<NativeManager>{
    protected override void DoInit()
    {
        SetUnityReceiver();
    }

    protected virtual void SetUnityReceiver()
    {

    }

    public virtual void GetNativeInfo()
    {

    }

    public virtual void QuitPlug(bool isExit=false)
    {

    }

    public virtual void CallH5(string url)
    {

    }

    protected void CallBack_NativeInfo(string info)
    {
        // JsonUtility fills only those fields of user_info whose names match keys in the JSON
        // text.
        Singleton<GlobalDataManager>.Instance.global_user_info= JsonUtility.FromJson<user_info>(info);
        Debug.LogError("CallBack: native info received");
    }

    protected void CallBack_ServerAddress(string address)
    {
        GameConfig.cServerAddress=address;
    }
}

[System.Serializable]
public class NativeInfo
{
    public string phoneNum;
    public string orgID;
    public string isScSelmelin;
    public string customerLongitude;
    public string customerLatitude;
    public int userID;
    public string bundleid;
    public string vip;
    public int enterSceneID;
}
