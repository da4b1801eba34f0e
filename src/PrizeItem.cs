/*
 * One prize's UI inside PrizePanel: the panel sets its value text and optional introduction and
 * URL, clicking the award image closes the panel, and ToWeb opens the stored URL.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PrizeItem : MonoBehaviour {

	public Text textValue;

	public Text textIntroduce;

	public Image awardImage;

	public string URL;
	// Use this for initialization
	void Start () {
		awardImage.GetComponent<Button> ().onClick.AddListener (Close);
	}

	public void SetText(string value)
	{
		textValue.text=value;
	}
	public void SetInfo(string introduce, string url)
	{
		if (textIntroduce != null)
		{
			textIntroduce.text = introduce;
		}
		URL = url;
	}
		
	public void ToWeb(){
		SingletonBehaviour<WebManager>.Instance.Open (URL, true);
	}

	private void Close()
	{
		InstanceUI<PrizePanel>.Instance.Close();
	}
}
