/*
 * Swims an object along a fixed three-phase path in its parent's space, then opens the fish detail
 * panel. Nothing moves until resetFish sets the first flag. Update then steps posx by 0.002 per
 * frame, and each phase hands over to the next by swapping flags.
 */
using UnityEngine;

public class ScienceAngelFishAnimationControl : MonoBehaviour {

	private float posx;
	private bool isSwimmingOut, isArcingLeft, isArcingRight;
	// Use this for initialization
	void Start () {
		posx = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (isSwimmingOut)
		{
			fishAni1 ();
		} 
		if (isArcingLeft)
		{
			fishAni2 ();
		}
		if (isArcingRight) 
		{
			fishAni3 ();
		}
	}

	//在一个平面上向右移动
	private void fishAni1()
	{
		// Going from 0 to 0.3 at 0.002 per frame takes about 150 frames; at the end the position
		// snaps to exactly 0.3.
		posx += 0.002f;
		if (posx < 0.3f) 
		{
			GetComponent<Transform> ().localPosition = new Vector3 (posx, 0, 0);
		}
		else
		{
			GetComponent<Transform> ().localPosition = new Vector3 (0.3f, 0, 0);
			isSwimmingOut = false;
			isArcingLeft = true;
		}
	}
	//做向右的弧形向左运动
	private void fishAni2()
	{
		posx -= 0.002f;
		if (posx > -0.3f) 
		{
			// 3.3333333 is 0.3 divided by 0.3 squared, so z is 0 at x = ±0.3 and -0.3 at x = 0;
			// along the way, the yaw goes from 180 to 360.
			GetComponent<Transform>().localPosition = new Vector3(posx, 0, 3.3333333f*posx*posx-0.3f);
			GetComponent<Transform>().localRotation = Quaternion.Euler(0, 270 - 300*posx, 0);
		}
		else
		{
			GetComponent<Transform> ().localPosition = new Vector3 (-0.3f, 0, 0);
			isArcingLeft = false;
			isArcingRight = true;
		}
	}
	//做向左弧形洗向右运动 然后显示详细介绍
	private void fishAni3()
	{
		posx += 0.002f;
		if (posx < 0.3f) 
		{
			// The mirror arc: z peaks at 0.3 at x = 0, and the yaw turns from 0 to 180.
			GetComponent<Transform> ().localPosition = new Vector3 (posx, 0, -3.3333333f * posx * posx + 0.3f);
			GetComponent<Transform> ().localRotation = Quaternion.Euler (0, 90 + 300 * posx, 0);
		}
		else 
		{
			GetComponent<Transform>().localPosition = new Vector3 (0.3f, 0, 0);
			isArcingRight = false;
			isArcingLeft = false;
			showFishDetail ();
		}
	}
	//重置科学鱼的状态
	public void resetFish()
	{
		isSwimmingOut = true;
		isArcingLeft = false;
		isArcingRight = false;
		posx = 0;
		GetComponent<Transform>().localRotation = Quaternion.Euler (0, 90,0);
	}
	//显示科学鱼的详情
	private void showFishDetail()
	{
        GameObject fishpanel = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/ui/", "sciencebutterfishpanel");
		fishpanel.SetActive (true);
		fishpanel.GetComponent<ScienceButterfishPanelControl> ().SetFishTypeIndex (0);
		GameObject cavas = GameObject.Find ("Canvas");
		fishpanel.transform.SetParent (cavas.transform);

		Vector2 vec = Vector2.zero;
		vec = new Vector2 (0.5f, 0.5f);
		fishpanel.GetComponent<RectTransform>().anchorMin = vec;
		fishpanel.GetComponent<RectTransform>().anchorMax = vec;
		fishpanel.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
		fishpanel.GetComponent<RectTransform>().localScale = Vector3.one;
		fishpanel.GetComponent<RectTransform>().sizeDelta = new Vector2 (720, 1280);
		// Any sibling named sciencescanpanel under the same canvas is destroyed once the detail
		// panel appears.
		Transform scanpanel = fishpanel.transform.parent.Find("sciencescanpanel");
		if (scanpanel != null) Destroy(scanpanel.gameObject);
	}
}
