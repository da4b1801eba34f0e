/*
 * Moves the rabbit fish along a per-frame path and then opens the fish detail panel. resetFish
 * starts phase one. Boolean flags then hand control from a straight swim out along x to a left arc
 * and then a right arc, all sharing posx. The end of the last arc shows the detail panel with type
 * index 4 and destroys the scan panel.
 */
using UnityEngine;

public class ScienceFFRabbitFishAnimationControl : MonoBehaviour {

	private float posx;

	private bool isSwimmingOut,isArcingLeft,isArcingRight;

	// Use this for initialization
	void Start () {
		posx = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (isSwimmingOut) {
						fishAni1 ();
				}
		if(isArcingLeft) {
				fishAni2();
		}
		if(isArcingRight){
				fishAni3();
		}
	}

	private void fishAni1()
	{
		// At 0.002 per frame, phase one covers 0 to 0.3 in about 150 frames. Each arc spans 0.6
		// and takes about 300 frames.
		posx += 0.002f;
		if (posx < 0.3f) {
				gameObject.transform.GetComponent <Transform>().localPosition =new Vector3(posx,0,0) ;
			} else {
				gameObject.transform.GetComponent <Transform>().localPosition =new Vector3(0.3f,0,0) ;
				isSwimmingOut = false;
				// Update checks the next flag in the same frame, so the first arc step also runs
				// on the frame this phase ends.
				isArcingLeft = true;
			}
	}

	private void fishAni2()
	{
		posx -= 0.002f;
		if (posx > -0.3f) {
			// z = (10/3)x² - 0.3 is 0 at x = ±0.3 and -0.3 at x = 0. The yaw 270 - 300x turns from
			// 180 to 360 degrees along the arc.
			gameObject.transform.GetComponent <Transform>().localPosition =new Vector3(posx,0f,(10f/3)*posx*posx-0.3f);
			gameObject.transform.GetComponent <Transform>().localRotation = Quaternion.Euler(new Vector3(0f,270-300*posx,0f));
		} else {
			gameObject.transform.GetComponent <Transform>().localPosition =new Vector3(-0.3f,0,0) ;
			isArcingLeft =false;
			isArcingRight = true;
		}

	}
	
	private void fishAni3()
	{
		posx += 0.002f;
		if (posx < 0.3f) {
			// The mirrored arc peaks at z = 0.3 at x = 0, with the yaw going from 0 to 180
			// degrees.
			gameObject.transform.GetComponent <Transform>().localPosition =new Vector3(posx,0f,-(10f/3)*posx*posx+0.3f);
			gameObject.transform.GetComponent <Transform>().localRotation = Quaternion.Euler(new Vector3(0f,90+300*posx,0f));
		} else {
			gameObject.transform.GetComponent <Transform>().localPosition =new Vector3(0.3f,0,0) ;
			isArcingRight = false;
			isArcingLeft =false;
			showFishDetail();
		}

	}

	public void resetFish()
	{
		isSwimmingOut = true;
		isArcingLeft = false;
		isArcingRight = false;
		posx = 0;
		gameObject.transform.GetComponent <Transform>().localRotation = Quaternion.Euler(new Vector3(0f,90f,0f));
	}

	void showFishDetail()
	{
		GameObject sciencebutterfishpanel = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game,"prefab/ui/","sciencebutterfishpanel");
		sciencebutterfishpanel.SetActive(true);
		sciencebutterfishpanel.transform.GetComponent <ScienceButterfishPanelControl>().SetFishTypeIndex(4);

		GameObject canvas= GameObject.Find("Canvas");
		sciencebutterfishpanel.transform.SetParent (canvas.transform); 
		Vector2 anchorVector2 = Vector2.zero;
		anchorVector2 = new Vector2(0.5f, 0.5f);
		sciencebutterfishpanel.GetComponent <RectTransform>().anchorMin = anchorVector2;
		sciencebutterfishpanel.GetComponent <RectTransform>().anchorMax = anchorVector2;
		sciencebutterfishpanel.GetComponent <RectTransform>().anchoredPosition = Vector3.zero;
		sciencebutterfishpanel.GetComponent <RectTransform>().localScale = Vector3.one;
		sciencebutterfishpanel.GetComponent <RectTransform>().sizeDelta = new Vector2 (720, 1280);
		
		Transform scanpanel = sciencebutterfishpanel.transform.parent.Find("sciencescanpanel");
		if (scanpanel != null) Destroy(scanpanel.gameObject);
	}

}
