using System;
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
            SingletonBehaviour<MessageManager>.Instance.HttpSend("/kotlin/registUsr?customerId;name;phoneNum", new Action<HttpRespondData>(Ok), new Action<HttpRespondData>(Error), EncryType.DES, new object[]
            {
                Singleton<GlobalDataManager>.Instance.global_user_info.customID,
                nameInput.text,
                phoneInput.text
            });
            Close();
            return;
        }
        Open();
    }

    private bool CheckName(string name)
    {
        char[] array = name.ToCharArray();
        if (name != null)
        {
            for (int i = 0; i < array.Length; i++)
            {
                if (isChinese(array[i]))
                {
                    int num = 0;
                    num += i;
                    if (num == array.Length - 1)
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
        return c >= '一' && c <= '龥';
    }

    private bool CheckPhone(string phone)
    {
        return phone.Length == 11;
    }

    private void Ok(HttpRespondData data)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        string json = SingletonBehaviour<EncryManager>.Instance.Decrypt(data.respond, EncryType.DES);
        jsondata_GarteRiaBank jsondata_GarteRiaBank = JsonUtility.FromJson<jsondata_GarteRiaBank>(json);
        if (string.Equals(jsondata_GarteRiaBank.flag, "1"))
        {
            SingletonBehaviour<WebManager>.Instance.Open(jsondata_GarteRiaBank.result, false);
        }
    }

    private void Error(HttpRespondData data)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
    }

    public void Close()
    {
        UIManager.CloseUI(base.gameObject);
    }

    public void Open()
    {
        GameObject gameObject = SingletonBehaviour<UIManager>.Instance.OpenUI<GameObject>("bank_warnPanel", ResourceSource.lobby, Anchor.Center_Center, UILayer.Top, false);
    }
}
