/*
 * Credit card application form. On submit, the name must be made up entirely of CJK ideographs and
 * the phone must be exactly 11 characters; otherwise bank_warnPanel opens and the form stays. A
 * valid form shows a loading panel, sends the customer id, name and phone as a DES request, and
 * closes itself straight away. The success callback hides the loading panel and, when the flag is
 * "1", opens the returned result in WebManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardInterface : SingletonBehaviour<CardInterface>
{
    [Header("返回按钮")]
    [SerializeField]
    public Button exitButton;

    [SerializeField]
    [Header("申请信用卡按钮")]
    public Button cardButton;

    [SerializeField]
    [Header("名字文本输入框")]
    public InputField nameInput;

    [Header("电话文本输入框")]
    [SerializeField]
    public InputField phoneInput;

    private void Start()
    {
        exitButton.onClick.AddListener(Close);
        cardButton.onClick.AddListener(ApplyCard);
    }

    private void ApplyCard()
    {
        if (CheckName(nameInput.text) && CheckPhone(phoneInput.text))
        {
            SingletonUI<LoadingPanel>.Instance.Open(string.Empty, 0.5f);
            SingletonBehaviour<MessageManager>.Instance.HttpSend("/kotlin/registUsr?customerId;name;phoneNum", Ok, Error, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID, nameInput.text, phoneInput.text);
            Close();
            return;
        }
        Open();
    }

    private bool CheckName(string name)
    {
        // Returns true only when every character is in the ideograph range. The first other
        // character breaks the loop, and an empty name gives false because the last index is never
        // reached. Example: "中文" passes at i=1, while "中a" breaks at i=1.
        char[] chars = name.ToCharArray();
        if (name != null)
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
        return false;
    }

    private bool isChinese(char c)
    {
        // U+4E00 to U+9FA5 is the main CJK unified ideograph block; spaces, digits, punctuation
        // and Latin letters fall outside it.
        return c >= '一' && c <= '龥';
    }

    private bool CheckPhone(string phone)
    {
        // Length is the only check, so any 11 characters pass.
        return phone.Length == 11;
    }

    private void Ok(HttpRespondData data)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        string json = SingletonBehaviour<EncryManager>.Instance.Decrypt(data.respond, EncryType.DES);
        jsondata_GarteRiaBank bankReply = JsonUtility.FromJson<jsondata_GarteRiaBank>(json);
        if (string.Equals(bankReply.flag, "1"))
        {
            SingletonBehaviour<WebManager>.Instance.Open(bankReply.result, false);
        }
    }

    private void Error(HttpRespondData data)
    {
        // A failed request only hides the loading panel; no message is shown.
        SingletonUI<LoadingPanel>.Instance.Close();
    }

    public void Close()
    {
        UIManager.CloseUI(gameObject);
    }

    public void Open()
    {
        SingletonBehaviour<UIManager>.Instance.OpenUI<GameObject>("bank_warnPanel", ResourceSource.lobby, Anchor.Center_Center, UILayer.Top, false);
    }
}
