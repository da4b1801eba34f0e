/*
 * Handles the three buttons of the scan panel. The detail and video buttons each show another
 * prefab panel from ResourceManager under Canvas, centred at 720 by 1280, and then destroy this
 * panel. The video button first passes on the index stored by SetScienceVideoIndex. The exit
 * button sends the GameOver event to LogicManager.
 */
using UnityEngine;

public class ScienceScanPanelControl : MonoBehaviour {

	/// <summary>
	/// Clip index handed to the video panel. It is 0 unless SetScienceVideoIndex was called.
	/// </summary>
	private int videoIndex;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//点击了查看详情按钮
	public void didClickScienceScanDetailBtn(){

		GameObject Panel = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/ui/", "sciencescantextpanel");
		
		Panel.SetActive(true);

		GameObject canvas = GameObject.Find("Canvas");
		
		Panel.transform.SetParent(canvas.transform);
		
		Vector2 pivot = Vector2.zero;
		pivot = new Vector2(0.5f, 0.5f);
		
		// Both anchors at the centre with zero offset pin the panel's centre to the Canvas centre,
		// so sizeDelta alone makes it 720 by 1280.
		Panel.GetComponent<RectTransform>().anchorMin = pivot;
		Panel.GetComponent<RectTransform>().anchorMax = pivot;
		
		Panel.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
		Panel.GetComponent<RectTransform>().localScale = Vector3.one;
		Panel.GetComponent<RectTransform>().sizeDelta = new Vector2(720, 1280);

		Destroy (gameObject);

	}

	public void didClickScienceVideoBtn(){
		
		GameObject Panel = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/ui/", "sciencevideoplaypanel");
		
		Panel.SetActive(true);
		
		GameObject canvas = GameObject.Find("Canvas");
		
		Panel.transform.SetParent(canvas.transform);
		
		Vector2 pivot = Vector2.zero;
		pivot = new Vector2(0.5f, 0.5f);
		
		Panel.GetComponent<RectTransform>().anchorMin = pivot;
		Panel.GetComponent<RectTransform>().anchorMax = pivot;
		
		Panel.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
		Panel.GetComponent<RectTransform>().localScale = Vector3.one;
		Panel.GetComponent<RectTransform>().sizeDelta = new Vector2(720, 1280);

		// This call comes after SetActive but before the video panel's Start runs, so Start opens
		// the clip for this index.
		Panel.transform.GetComponent<RenderHeads.Media.AVProVideo.Demos.ScienceVideoPlayPanelControl>().setVideoIndex(videoIndex);
		
		Destroy (gameObject);
		
	}

	public void SetScienceVideoIndex(int index){
		videoIndex = index;

	}

	public void didClickScienceScanExitBtn(){
		print ("click science scan exit");
		SingletonBehaviour<LogicManager>.Instance.SentEvent("GameOver");
	}

}
