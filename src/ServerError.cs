/*
 * Error popup whose OK button closes its own UI object; the listener is bound in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ServerError : SingletonBehaviour<ServerError>
{
    public Button OkBtn;

    void Start()
    {
        OkBtn.onClick.AddListener(OkEvent);
    }
    /// <summary>
    /// 请求失败
    /// </summary>
    void OkEvent()
    {
        UIManager.CloseUI(gameObject);
    }

}
