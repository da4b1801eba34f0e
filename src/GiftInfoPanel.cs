/*
 * Application form that Content opens when the user state is NotBinding; bankInfo shows the
 * locations Content passes in. Apply checks that the name is made up of CJK ideographs and the
 * phone has 11 characters, and opens bank_warnPanel if either check fails. Otherwise it sends both
 * values with the customer id as a DES request. On a flag of "1", the returned result opens in
 * WebManager, this form closes, and Content.ButtonLister wires the _01 step button. Network errors
 * offer a retry of apply, which reads the current inputs again.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftInfoPanel : SingletonBehaviour<GiftInfoPanel>
{
    public Button goforApplyButton;

    public Button closeButton;

    public GameObject warnPanel;

    public InputField nameInputField;

    public InputField phoneInputField;

    public Text bankInfo;

    private void Start()
    {
        InitButton();
    }

    private void InitButton()
    {
        goforApplyButton.onClick.AddListener(apply);
        closeButton.onClick.AddListener(closeApplyforPanel);
    }

    private void apply()
    {
        string customerName = nameInputField.text;
        string customerNumber = phoneInputField.text;
        // Logs the raw name at error level on every attempt, before validation.
        Debug.LogError(customerName);
        if (checkNameString(customerName) && checkPhoneString(customerNumber))
        {
            SingletonUI<LoadingPanel>.Instance.Open(string.Empty, 0f);
            SingletonBehaviour<MessageManager>.Instance.HttpSend("/game/TorneRiaBankH5?customerId;customerName;customerNumber", requestOk, requestError, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID, customerName, customerNumber);
            return;
        }
        warnPanel = SingletonBehaviour<UIManager>.Instance.OpenUI<GameObject>("bank_warnPanel", ResourceSource.lobby, Anchor.Center_Center, UILayer.Top, false);
    }

    private bool checkPhoneString(string phoneNum)
    {
        return phoneNum.Length == 11;
    }

    public bool isChinese(char c)
    {
        return c >= '一' && c <= '龥';
    }

    private bool checkNameString(string info)
    {
        // Same rule as CardInterface.CheckName: true only when all characters are CJK ideographs,
        // false for empty input, with an error logged before every false return.
        char[] chars = info.ToCharArray();
        if (info != null)
        {
            for (int i = 0; i < chars.Length; i++)
            {
                if (isChinese(chars[i]))
                {
                    if (i == chars.Length - 1)
                    {
                        return true;
                    }
                }
                else
                {
                    break;
                }
            }
        }
        Debug.LogError("输入的文本内容不正确");
        return false;
    }

    private void requestOk(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        string json = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        Debug.LogError("data" + json);
        RegisterUser registerUser = JsonUtility.FromJson<RegisterUser>(json);
        // Any other flag only logs; the form stays open, and the loading panel has already been
        // hidden.
        if (registerUser.flag == "1")
        {
            SingletonBehaviour<WebManager>.Instance.Open(registerUser.result, false);
            UIManager.CloseUI(gameObject);
            SingletonBehaviour<Content>.Instance.ButtonLister();
            return;
        }
        Debug.LogError("run here");
    }

    private void requestError(HttpRespondData data)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        Debug.LogError("run here");
        SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!", apply);
    }

    private void closeApplyforPanel()
    {
        UIManager.CloseUI(gameObject);
    }
}
