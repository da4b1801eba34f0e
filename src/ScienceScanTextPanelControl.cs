/*
 * Runs the text detail panel, which shows the Canvas child Cbg while it is open. Its back button
 * hides Cbg, puts the scan panel back under Canvas at 720 by 1280 and destroys itself.
 * createSprite turns a texture from the texture folder into a sprite.
 */
using UnityEngine;

public class ScienceScanTextPanelControl : MonoBehaviour {
	// Use this for initialization
	void Start () {

		// transform.parent is Canvas here, because the opener parents the panel before Start runs.
		transform.parent.Find("Cbg").gameObject.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	//点击返回按钮
	public void didClickScienceScanDetailBackBtn(){
		print (" did click scanText Back btn");

		GameObject Panel = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/ui/", "sciencescanpanel");
		
		Panel.SetActive(true);
		
		GameObject canvas = GameObject.Find("Canvas");

		transform.parent.Find("Cbg").gameObject.SetActive(false);

		Panel.transform.SetParent(canvas.transform);
		
		Vector2 pivot = Vector2.zero;
		pivot = new Vector2(0.5f, 0.5f);
		
		Panel.GetComponent<RectTransform>().anchorMin = pivot;
		Panel.GetComponent<RectTransform>().anchorMax = pivot;
		
		Panel.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
		Panel.GetComponent<RectTransform>().localScale = Vector3.one;
		Panel.GetComponent<RectTransform>().sizeDelta = new Vector2(720, 1280);

		Destroy (gameObject);
	}

	//使用图片名称 加载图片
	private Sprite createSprite(string picName){
		
		Texture2D tex = SingletonBehaviour<ResourceManager>.Instance.GetResource<Texture2D>(ResourceSource.game, "texture/", picName);
		
		// The rect covers the whole texture, and pivot (0,0) is its bottom-left corner.
		return Sprite.Create(tex, new Rect(0,0, tex.width, tex.height),new Vector2(0,0));
		
	}

}
