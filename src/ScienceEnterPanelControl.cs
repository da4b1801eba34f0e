/*
 * Fades in the entry panel's logo. It then waits for any left mouse press, and replaces itself
 * with the science scan panel placed under Canvas.
 */
using UnityEngine;
using UnityEngine.UI;
public class ScienceEnterPanelControl : MonoBehaviour {

	private float logoAlpha;

	private bool isFadingLogo = false;

	// Use this for initialization
	void Start () {
		isFadingLogo = true;
	} 
	
	// Update is called once per frame
	void Update () {
		if (isFadingLogo) {
				changeLogoAlpha ();
		} else {
			if(Input.GetMouseButtonDown(0)) {
				clickEnterAr();
			}
		}
	}

	private void changeLogoAlpha()
	{
		// logoAlpha starts at 0 and gains 0.01 per frame, so the fade takes about 100 frames,
		// roughly 1.7 seconds at 60 frames per second. Clicks are ignored until the fade ends.
		logoAlpha += 0.01f;
		if(logoAlpha<1)
		{
			transform.Find("logo").GetComponent<Image>().color = new Color(1,1,1,logoAlpha);
		}
		else{
			transform.Find("logo").GetComponent<Image>().color = new Color(1,1,1,1);
			isFadingLogo = false;
		}
	}
	
	public void clickEnterAr()
	{
		print ("click sicence enterar btn");
		
		GameObject sciencescanpanel = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game,"prefab/ui/","sciencescanpanel");
		sciencescanpanel.SetActive (true);
		
		GameObject canvas= GameObject.Find("Canvas");
		sciencescanpanel.transform.SetParent (canvas.transform); 
		
		Vector2 anchorVector2 = Vector2.zero;
		anchorVector2 = new Vector2(0.5f, 0.5f);
		sciencescanpanel.GetComponent <RectTransform>().anchorMin = anchorVector2;
		sciencescanpanel.GetComponent <RectTransform>().anchorMax = anchorVector2;
		// With both anchors at the centre, sizeDelta is the panel's actual size. After
		// reparenting, the panel therefore sits centred at 720 by 1280, whatever its earlier
		// placement.
		sciencescanpanel.GetComponent <RectTransform>().anchoredPosition = Vector3.zero;
		sciencescanpanel.GetComponent <RectTransform>().localScale = Vector3.one;
		sciencescanpanel.GetComponent <RectTransform>().sizeDelta = new Vector2 (720, 1280);

		Destroy (gameObject);
	
	}



}
