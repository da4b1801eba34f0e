/*
 * Plays one lap of the puffer fish path and then opens its detail panel. Nothing moves until
 * resetFish, called when the image target is found, sets the swim-out flag. posx then rises by
 * 0.002 per Update from 0 to 0.3, which takes about 150 frames, and two parabolic arcs carry the
 * fish to -0.3 and back. At the end showFishDetail shows the shared fish panel with type index 1
 * under Canvas and removes the scan panel.
 */
using UnityEngine;

public class SciencePufferFishAnimationControl : MonoBehaviour {

	private float posx;
	private bool isSwimmingOut;
	private bool isArcingLeft;
	private bool isArcingRight;
	
	void Start () {
		
		posx = 0f;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (isSwimmingOut) {
			
			fishAni1();
			
		}
		if (isArcingLeft) {
			
			fishAni2();
			
		}
		if (isArcingRight) {
			
			fishAni3();
			
		}
		
		
	}
	
	
	private void fishAni1(){
		posx += 0.002f;
		
		if(posx < 0.3f){
			transform.GetComponent <Transform>().localPosition = new Vector3(posx, 0, 0);
		}else{
			transform.GetComponent <Transform>().localPosition = new Vector3(0.3f, 0, 0);
			isSwimmingOut = false;
			isArcingLeft = true;
		}
	}
	
	
	//绕边抛物线 向左
	private void fishAni2(){
		posx -= 0.002f;
		
		if(posx > -0.3f){
			transform.GetComponent <Transform>().localPosition = new Vector3(posx, 0, 10f/3 * posx * posx - 0.3f);
			
			transform.GetComponent <Transform>().localRotation = Quaternion.Euler(0,270 -300*posx,0);
		}else{
			transform.GetComponent <Transform>().localPosition = new Vector3(-0.3f, 0, 0);
			isArcingLeft = false;
			isArcingRight = true;
		}
	}
	//绕边抛物线 向右
	private void fishAni3(){
		posx += 0.002f;
		
		if(posx < 0.3f){
			// This mirrors the left arc: z is 0 at x ±0.3 and peaks at 0.3 at x 0. The yaw goes
			// from 0 at x -0.3 through 90 to 180 at 0.3.
			transform.GetComponent <Transform>().localPosition = new Vector3(posx, 0, -10f/3 * posx * posx + 0.3f);
			
			transform.GetComponent <Transform>().localRotation = Quaternion.Euler(0,90 + 300*posx,0);
		}else{
			transform.GetComponent <Transform>().localPosition = new Vector3(0.3f, 0, 0);
			isArcingRight = false;
			isArcingLeft = false;
			//鱼类扫描完毕，展示鱼类信息
			showFishDetail();
		}
		
	}
	
	
	public void resetFish(){
		isSwimmingOut = true;
		isArcingLeft = false;
		isArcingRight = false;
		posx = 0;
		
		transform.GetComponent <Transform>().localRotation = Quaternion.Euler(0,90,0);
		
	}

	private void showFishDetail(){
		GameObject Panel = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/ui/", "sciencebutterfishpanel");
		
		Panel.SetActive(true);
		
		// Type index 1 marks the puffer fish, while the lion fish passes 2 to the same panel
		// component.
		Panel.transform.GetComponent<ScienceButterfishPanelControl>().SetFishTypeIndex(1);
		
		GameObject canvas = GameObject.Find("Canvas");
		
		Panel.transform.SetParent(canvas.transform);
		
		Vector2 pivot = Vector2.zero;
		pivot = new Vector2(0.5f, 0.5f);
		
		Panel.GetComponent<RectTransform>().anchorMin = pivot;
		Panel.GetComponent<RectTransform>().anchorMax = pivot;
		
		Panel.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
		Panel.GetComponent<RectTransform>().localScale = Vector3.one;
		Panel.GetComponent<RectTransform>().sizeDelta = new Vector2(720, 1280);
		
		// The lookup goes through the panel's new parent, Canvas. A missing scan panel is skipped.
		Transform scanpanel = Panel.transform.parent.Find("sciencescanpanel");
		if (scanpanel != null) Destroy(scanpanel.gameObject);
	}
}
