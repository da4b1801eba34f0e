/*
 * Requests creditcardStatus with the customer id when ClickBox is called, and on flag "1" parses
 * the result as an integer to choose which screen to open. A result of -1 opens the full-screen
 * card interface, 0 the waiting tip, 99 the write-again tip and 1 the success tip. Any other
 * number opens nothing. A failed request or a flag other than "1" only logs an error.
 */
using UnityEngine;

public class testButton : MonoBehaviour {

    /// <summary>
    /// Static, so it is shared by every instance and reset to false by each instance's Start.
    /// </summary>
    public static bool isShowkaquan;

    private GameObject bank_alreadyApply;
    public string bankInfo;

    // Use this for initialization
    void Start () {
        isShowkaquan = false;
    }

    public void ClickBox () {
        SingletonUI<LoadingPanel>.Instance.Open(string.Empty, 0);
        MessageManager.Instance.HttpSend("/kotlin/creditcardStatus?customerId", Ok, Error, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID);
    }

    private void Ok(HttpRespondData data)
    {
        SingletonUI<LoadingPanel>.Instance.Close();

        string json = EncryManager.Instance.Decrypt(data.respond, EncryType.DES);

        jsondata_GarteRia_UserState userState = JsonUtility.FromJson<jsondata_GarteRia_UserState>(json);

        if (string.Equals(userState.flag, "1"))
        {
            // int.Parse throws a FormatException when result is not an integer, and the handler
            // does not catch it.
            switch (int.Parse(userState.result))
            {
                case -1:
                    SingletonBehaviour<UIManager>.Instance.OpenUI<GameObject>("bank_cardinterface", ResourceSource.lobby, Anchor.Full_Screen, UILayer.Top, false);
                    break;
                case 0:
                    SingletonBehaviour<UIManager>.Instance.OpenUI<GameObject>("bank_tipWait", ResourceSource.lobby, Anchor.Center_Center, UILayer.Top, false);
                    break;
                case 99:
                    SingletonBehaviour<UIManager>.Instance.OpenUI<GameObject>("bank_tip_write_again", ResourceSource.lobby, Anchor.Center_Center, UILayer.Top, false);
                    break;
                case 1:
                    SingletonBehaviour<UIManager>.Instance.OpenUI<GameObject>("bank_tip_bankSuccess", ResourceSource.lobby, Anchor.Center_Center, UILayer.Top, false);
                    break;
            }
        }
        else
        {
            Debug.LogError("run  here");
        }

    }

    private void Error(HttpRespondData data)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        Debug.LogError("run here");
    }
}
