/*
 * Runs the end-of-game screen, which switches between a score view (goEnd) and a ranking view
 * (goRank). InitCallBack stores the retry callback and then runs Init, which hides the background,
 * rank page and image and wires the three buttons, so it has to be called before the panel is
 * used. The rank button opens the ranking page, and that page's quit callback brings the score
 * view back. The quit button raises the "GameOver" event.
 */
using UnityEngine.UI;
using UnityEngine;

public class EndGamePanel : InstanceUI<EndGamePanel>
{
    public OnCallBack tryCallBack;

    public Text scoreText;

    public Text rankText;

    public Text hintText;

    public Button tryAgainButton;

    public Button rankButton;

    public Button quitButton;

    public Image bgImage;

    public GameObject goRank;

    public GameObject goEnd;

    public Image image;

    private void Init()
    {
        bgImage.gameObject.SetActive(false);
        // The rank page's quit button calls back into QuitCallBack, which returns from the ranking
        // view to the score view.
        goRank.GetComponent<RankPage>().SetCallBack(QuitCallBack);
        goRank.SetActive(false);
        image.gameObject.SetActive(false);
        InitButton();
    }

    public void ShowBg()
    {
        bgImage.gameObject.SetActive(true);
    }

    public void HideBg()
    {
        bgImage.gameObject.SetActive(false);
    }

    private void InitButton()
    {
        tryAgainButton.onClick.AddListener(TryAgainButton);
        rankButton.onClick.AddListener(RankButton);
        quitButton.onClick.AddListener(QuitButton);
    }

    public void ShowScore()
    {
        ShowEnd();
        // The score comes from the shared QiqiuUtils counter, so it shows whatever the last round
        // left there.
        this.scoreText.text = QiqiuUtils.sorce.ToString();
        goRank.SetActive(false);
    }

    public void InitCallBack(OnCallBack tryAgainCallBack)
    {
        this.tryCallBack = tryAgainCallBack;
        Init();
    }
    
    public void ShowEnd()
    {        
        goEnd.SetActive(true);
        image.gameObject.SetActive(true);
    }
    

    public void HideEnd()
    {        
        this.goEnd.SetActive(false);
        image.gameObject.SetActive(false);
    }

    public void ShowRank()
    {        
        HideEnd();
        // HideEnd has just turned the image off, so it is switched back on here to stay behind the
        // ranking view.
        image.gameObject.SetActive(true);
        // Open asks the server for the ranking list and clears the old rows; the rows are filled
        // in later, when the reply arrives.
        goRank.GetComponent<RankPage>().Open();
        this.goRank.SetActive(true);
    }

    public void HideRank()
    {        
        this.goRank.SetActive(false);
    }

    public void TryAgainButton()
    {
        tryCallBack();
    }

    public void RankButton()
    {
        ShowRank();
    }

    public void QuitButton()
    {
        SingletonBehaviour<LogicManager>.Instance.SentEvent("GameOver");
    }

    public void QuitCallBack()
    {
        HideRank();
        ShowEnd();
    }

    public delegate void OnCallBack();

}
