/*
 * Shows and hides the intro overlay. Its start button hides the overlay and then invokes the
 * callback given to InitCallBack.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameIntroPanel : InstanceUI<GameIntroPanel>
{
    private OnCallBack startCallBack;

    public GameObject goGameIntro;

    private bool isShow;

    public Button startButton;

    private void Init()
    {
        startButton.onClick.AddListener(StartGameButton);
    }

    public void InitCallBack(OnCallBack callBack)
    {
        this.startCallBack = callBack;
        // Each call adds another click listener, so calling InitCallBack twice would run the start
        // callback twice per click.
        Init();
    }

    private void StartGameButton()
    {
        Debug.Log("StartGameButton");
        HideGameIntro();
        startCallBack();
    }   

    public void ShowGameIntro()
    {
        this.goGameIntro.SetActive(true);
    }

    public void HideGameIntro()
    {
        this.goGameIntro.SetActive(false);
    }

    public delegate void OnCallBack();
}
