/*
 * Shows a prize by loading an award prefab from prefab/award/ under this panel and making the
 * panel visible at scale one; the second Open also fills the introduction, turning '`' into spaces
 * and '^' into line breaks. Close hides the panel with scale zero, closes "prizepanel" through
 * UIManager and then runs the stored callback, which is how the prize flow continues.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class PrizePanel : InstanceUI<PrizePanel>
{
    private bool open = false;

    public bool _Open
    {
        get
        {
            return open;
        }
        set
        {
            open = value;
        }
    }

	private Action complete;

	private GameObject award;

	public void Open(string resAward, string value, Action _complete)
	{
		open = true;
		// Only the latest callback is kept; a second Open before Close replaces it.
		complete = _complete;
        award = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/award/", resAward);
        award.transform.SetParent(this.gameObject.transform);
        award.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
        award.transform.localScale = Vector3.one;
        award.GetComponent<PrizeItem>().SetText(value);
        transform.localScale = Vector3.one;
    }

	public void Open(string resAward, string value, string url, string introduce, Action _complete)
	{
		open = true;
		complete = _complete;
        award = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/award/", resAward);
		award.transform.SetParent (gameObject.transform);
		award.GetComponent<RectTransform> ().anchoredPosition = Vector3.zero;
		award.transform.localScale = Vector3.one;
		award.GetComponent<PrizeItem> ().SetText (value);
		if (introduce != null) {
			introduce = introduce.Replace ('`', ' ');
			introduce = introduce.Replace ('^', '\n');
		}
		award.GetComponent<PrizeItem> ().SetInfo (introduce, url);
		transform.localScale = Vector3.one;
	}
	public void Close()
	{
		open = false;
		transform.localScale = Vector3.zero;
		UIManager.CloseUI ("prizepanel");
		// A null callback is skipped.
		if (complete != null) 
		{
			complete.Invoke ();
		}
	}
}
