/*
 * Holds the three step buttons _00, _01 and _02, with their overlay images and labels, and the
 * handlers those buttons run. Each handler opens a loading panel and sends a DES request with the
 * customer id. On reply it decrypts the JSON, joins the location list into one CRLF-separated
 * string, and opens a panel chosen by the returned status. _00method queries the user state;
 * _01method and _02method post activation with article ids 140002 and 140003. Every error callback
 * hides the loading panel and shows a network notice whose retry reruns the same method. Other
 * panels rewire the buttons through the public fields; ButtonLister is the only place this class
 * wires one itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class Content : SingletonBehaviour<Content>
{
    public Button _00;

    public Button _01;

    public Button _02;

    public Image _00image;

    public Image _01image;

    public Image _02image;

    public Text _00Text;

    public Text _01Text;

    public Text _02Text;

    /// <summary>
    /// These fields hold the GameObject most recently returned by OpenUI for each panel and are
    /// overwritten on every open. bank_alreadyApply also receives the bank_ErrorInfo panel for
    /// Unqualified.
    /// </summary>
    public GameObject giftInfoPanel;

    public GameObject bank_alreadyApply;

    public GameObject bank_stepTwoPanel;

    public GameObject buttonGroup;

    public void _00method()
    {
        SingletonUI<LoadingPanel>.Instance.Open(string.Empty, 0f);
        SingletonBehaviour<MessageManager>.Instance.HttpSend("/game/TorneRiaStatus?customerId", UserState_OK, UserState_Error, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID);
    }

    private void UserState_OK(HttpRespondData data)
    {
        string locations = string.Empty;
        SingletonUI<LoadingPanel>.Instance.Close();
        string json = SingletonBehaviour<EncryManager>.Instance.Decrypt(data.respond, EncryType.DES);
        jsondata_User_State userState = JsonUtility.FromJson<jsondata_User_State>(json);
        // Each location is followed by CRLF, so entries a and b give "a\r\nb\r\n" with a trailing
        // break, and an empty list leaves the text empty.
        for (int i = 0; i < userState.location.Count; i++)
        {
            locations += userState.location[i] + "\r\n";
        }
        // NotBinding opens the application form. None and Qualified both open bank_alreadyApply
        // with the locations. A status outside the four UserState values opens nothing.
        int status = userState.result.status;
        if (status == (int)UserState.NotBinding)
        {
            giftInfoPanel = SingletonBehaviour<UIManager>.Instance.OpenUI<GameObject>("bank_giftInfoPanel", ResourceSource.lobby, Anchor.Center_Center, UILayer.Middle, false);
            giftInfoPanel.GetComponent<GiftInfoPanel>().bankInfo.text = locations;
            return;
        }
        if (status == (int)UserState.None)
        {
            bank_alreadyApply = SingletonBehaviour<UIManager>.Instance.OpenUI<GameObject>("bank_alreadyApply", ResourceSource.lobby, Anchor.Center_Center, UILayer.Top, false);
            bank_alreadyApply.GetComponent<AlreadyApply>().bankText.text = locations;
            return;
        }
        if (status == (int)UserState.Qualified)
        {
            bank_alreadyApply = SingletonBehaviour<UIManager>.Instance.OpenUI<GameObject>("bank_alreadyApply", ResourceSource.lobby, Anchor.Center_Center, UILayer.Top, false);
            bank_alreadyApply.GetComponent<AlreadyApply>().bankText.text = locations;
            return;
        }
        if (status != (int)UserState.Unqualified)
        {
            return;
        }
        // Unqualified opens bank_ErrorInfo without filling in any location text.
        bank_alreadyApply = SingletonBehaviour<UIManager>.Instance.OpenUI<GameObject>("bank_ErrorInfo", ResourceSource.lobby, Anchor.Center_Center, UILayer.Top, false);
    }

    private void UserState_Error(HttpRespondData data)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        Debug.LogError("run here");
        SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!", _00method);
    }

    /// <summary>
    /// Called by GiftInfoPanel after a successful registration. It hides _01's overlay, tints the
    /// button, and replaces its listeners so that each click runs _01method once.
    /// </summary>
    public void ButtonLister()
    {
        _01image.gameObject.SetActive(false);
        _01.gameObject.GetComponent<Image>().color = new UnityEngine.Color(1f, 1f, 1f, 0.78f);
        _01.onClick.RemoveAllListeners();
        _01.onClick.AddListener(_01method);
    }

    public void _01method()
    {
        SingletonUI<LoadingPanel>.Instance.Open(string.Empty, 0f);
        SingletonBehaviour<MessageManager>.Instance.HttpSend("/game/TorneRiaActivation?customerId;articleId", StepTwo_OK, StepTwo_Error, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID, 140002);
    }

    private void StepTwo_OK(HttpRespondData data)
    {
        string locations = string.Empty;
        SingletonUI<LoadingPanel>.Instance.Close();
        string json = SingletonBehaviour<EncryManager>.Instance.Decrypt(data.respond, EncryType.DES);
        Isalive isalive = JsonUtility.FromJson<Isalive>(json);
        for (int i = 0; i < isalive.location.Count; i++)
        {
            locations += isalive.location[i] + "\r\n";
        }
        // If the flag is not "1", or the status is outside 10000 to 10003, the loading panel is
        // still hidden but nothing else opens.
        if (string.Equals(isalive.flag, "1"))
        {
            // 10000 opens the step-two panel with its button unchanged, and 10001 opens it with
            // the activate button disabled and grey. 10002 labels it activated and disables the
            // button, and 10003 opens bank_ErrorInfo on the low layer.
            switch (isalive.result.status)
            {
                case 10000:
                    bank_stepTwoPanel = SingletonBehaviour<UIManager>.Instance.OpenUI<GameObject>("bank_stepTwoPanel", ResourceSource.lobby, Anchor.Center_Center, UILayer.Middle, false);
                    bank_stepTwoPanel.GetComponent<Bank_stepTwoPanel>().bankText.text = locations;
                    break;
                case 10001:
                    bank_stepTwoPanel = SingletonBehaviour<UIManager>.Instance.OpenUI<GameObject>("bank_stepTwoPanel", ResourceSource.lobby, Anchor.Center_Center, UILayer.Middle, false);
                    bank_stepTwoPanel.GetComponent<Bank_stepTwoPanel>().bankText.text = locations;
                    bank_stepTwoPanel.GetComponent<Bank_stepTwoPanel>().jihuoButton.enabled = false;
                    bank_stepTwoPanel.GetComponent<Bank_stepTwoPanel>().jihuoButton.gameObject.GetComponent<Image>().color = Color.gray;
                    break;
                case 10002:
                    bank_stepTwoPanel = SingletonBehaviour<UIManager>.Instance.OpenUI<GameObject>("bank_stepTwoPanel", ResourceSource.lobby, Anchor.Center_Center, UILayer.Middle, false);
                    SingletonBehaviour<Bank_stepTwoPanel>.Instance.mText.text = "已激活";
                    bank_stepTwoPanel.GetComponent<Bank_stepTwoPanel>().bankText.text = locations;
                    bank_stepTwoPanel.GetComponent<Bank_stepTwoPanel>().jihuoButton.enabled = false;
                    break;
                case 10003:
                    SingletonBehaviour<UIManager>.Instance.OpenUI<GameObject>("bank_ErrorInfo", ResourceSource.lobby, Anchor.Center_Center, UILayer.Low, false);
                    break;
            }
        }
    }

    private void StepTwo_Error(HttpRespondData data)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        Debug.LogError("run here");
        SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!", _01method);
    }

    public void _02method()
    {
        SingletonUI<LoadingPanel>.Instance.Open(string.Empty, 0f);
        // Same endpoint as _01method but with article id 140003; replies open bank_GetPrize
        // instead of the step-two panel.
        SingletonBehaviour<MessageManager>.Instance.HttpSend("/game/TorneRiaActivation?customerId;articleId", GetPrize_OK, GetPrize_Error, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID, 140003);
    }

    private void GetPrize_OK(HttpRespondData data)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        string json = SingletonBehaviour<EncryManager>.Instance.Decrypt(data.respond, EncryType.DES);
        Isalive isalive = JsonUtility.FromJson<Isalive>(json);
        if (string.Equals(isalive.flag, "1"))
        {
            // Same status mapping as StepTwo_OK. 10000 opens bank_GetPrize unchanged, 10001 greys
            // and disables its button, 10002 labels it activated and disables the button, and
            // 10003 opens bank_ErrorInfo. Any other status does nothing.
            int status = isalive.result.status;
            if (status != 10000)
            {
                if (status != 10001)
                {
                    if (status != 10002)
                    {
                        if (status != 10003)
                        {
                            return;
                        }
                        SingletonBehaviour<UIManager>.Instance.OpenUI<GameObject>("bank_ErrorInfo", ResourceSource.lobby, Anchor.Center_Center, UILayer.Low, false);
                        return;
                    }
                    else
                    {
                        SingletonBehaviour<UIManager>.Instance.OpenUI<GameObject>("bank_GetPrize", ResourceSource.lobby, Anchor.Center_Center, UILayer.High, false);
                        SingletonBehaviour<Bank_GetPrize>.Instance.mText.text = "已激活";
                        SingletonBehaviour<Bank_GetPrize>.Instance.jibuoButton.enabled = false;
                    }
                }
                else
                {
                    // Here OpenUI returns the Bank_GetPrize component directly, so the grey tint
                    // goes to the returned instance while the disable goes through the singleton.
                    Bank_GetPrize instance = SingletonBehaviour<UIManager>.Instance.OpenUI<Bank_GetPrize>("bank_GetPrize", ResourceSource.lobby, Anchor.Center_Center, UILayer.High, false);
                    instance.jibuoButton.gameObject.GetComponent<Image>().color = Color.gray;
                    SingletonBehaviour<Bank_GetPrize>.Instance.jibuoButton.enabled = false;
                }
                return;
            }
            SingletonBehaviour<UIManager>.Instance.OpenUI<GameObject>("bank_GetPrize", ResourceSource.lobby, Anchor.Center_Center, UILayer.High, false);
        }
    }

    private void GetPrize_Error(HttpRespondData data)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        Debug.LogError("run here");
        SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!", _02method);
    }
}
