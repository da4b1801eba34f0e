/*
 * Prize panel where the activation button sends a DES-encrypted request with the user's customer
 * ID and a fixed article number, and the exit button closes the panel through UIManager. A reply
 * with flag "1" updates mText and switches off the activation button, while a failed request is
 * only logged.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bank_GetPrize : SingletonBehaviour<Bank_GetPrize>
{
    public Button jibuoButton, exitButton;
    public Text mText;
	// Use this for initialization
	void Start ()
    {
        jibuoButton.onClick.AddListener(JihuoPrize);
        exitButton.onClick.AddListener(ExitPrizePanel);
	}

    private void JihuoPrize()
    {
        // The trailing arguments follow the order of the names after the '?' in the path: customer
        // ID first, then the article number.
        SingletonBehaviour<MessageManager>.Instance.HttpSend("/game/usrActivation?customerId;articleId", OK,
            Error, EncryType.DES,
            Singleton<GlobalDataManager>.Instance.global_user_info.customID, 140003);       
    }


    private void OK(HttpRespondData data)
    {
        string mjson = SingletonBehaviour<EncryManager>.Instance.Decrypt(data.respond, EncryType.DES);

        GetPrize getP = JsonUtility.FromJson<GetPrize>(mjson);

        if (string.Equals(getP.flag, "1"))
        {
            mText.text = "已激活";
            // Disabling the Button component rather than the game object leaves the button visible
            // but stops it from reacting to clicks.
            jibuoButton.enabled = false;
        }
    }

    private void Error(HttpRespondData data)
    {
        Debug.LogError("run here");
    }

    private void ExitPrizePanel()
    {
        UIManager.CloseUI(this.gameObject);
    }

    
}
