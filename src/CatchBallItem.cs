/*
 * One slot in the ball bar that shows a ball's icon and count; a click tells the logic manager
 * which bag slot was chosen and then asks it to add a ball.
 */
using UnityEngine;
using UnityEngine.UI;

//捕捉道具栏
public class CatchBallItem : MonoBehaviour {

    public Button clickButton;
    public Image iconImage;
    public GameObject goItemNum;

    private int bagIndex;
    /// <summary>
    /// While false, clicks on this slot do nothing.
    /// </summary>
    public bool isSelect=true;

	// Use this for initialization
	protected void Start () {
        clickButton.onClick.AddListener(()=> Click());
	}
	
	private void Click()
    {
        if (isSelect)
        {
            // The index goes into a static field before AddBall, so the logic manager reads the
            // chosen slot from there.
            CatchDragonLogicManager.bagIndex = bagIndex;
            CatchDragonLogicManager.Instance.AddBall();
        }
        else
        {
            return;
        }
    }

    public void SetData(jsondata_ballInfo data, int _bagIndex)
    {
        bagIndex = _bagIndex;
        // The count badge appears only above one, so a single ball shows no number.
        if (data.articleQy > 1)
        {
            goItemNum.SetActive(true);
            goItemNum.GetComponentInChildren<Text>().text = data.articleQy.ToString();
        }
        
        else
        {
            goItemNum.SetActive(false);
        }
        SetIcon(CatchDragonLogicManager.Instance.mDictConfig[data.articleid].icon);
    }

    public void SetData(int ballNum)
    {
        goItemNum.GetComponentInChildren<Text>().text = ballNum.ToString();
    }

    private void SetIcon(string textureName)
    {
        Texture2D tex = ResourceManager.Instance.GetResource<Texture2D>(ResourceSource.game, "icon/", textureName);
        if (tex != null)
        {
            // The sprite covers the whole texture with its pivot at the bottom-left; if the
            // texture is not found, the old sprite stays.
            iconImage.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0, 0));
        }
    }
}
