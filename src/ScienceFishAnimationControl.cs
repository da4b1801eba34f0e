/*
 * Loops a fish along a fixed path in its parent's local space, moving posx by 0.002 per Update
 * call. The fish swims straight out from x 0 to 0.3. It then alternates forever between a leftward
 * parabolic arc on the z < 0 side down to x -0.3 and a rightward arc on the z > 0 side back to
 * 0.3, turning its yaw as it goes. resetFish sends it back to the swim-out phase.
 */
using UnityEngine;

public class ScienceFishAnimationControl : MonoBehaviour {
	public float posx;
	private bool isSwimmingOut;
	private bool isArcingLeft;
	private bool isArcingRight;
	// Use this for initialization
	void Start () {
	
		posx = 0f;
		isSwimmingOut = true;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (isSwimmingOut) {

			fishAni1();

		}
		// These are separate ifs, not else-if. When a phase ends and sets the next flag, the next
		// phase also runs in the same frame, except arc right to arc left, whose check has already
		// passed.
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
			transform.GetComponent <Transform>().localPosition = new Vector3(posx, 0, -10f/3 * posx * posx + 0.3f);

			transform.GetComponent <Transform>().localRotation = Quaternion.Euler(0,90 + 300*posx,0);
		}else{
			transform.GetComponent <Transform>().localPosition = new Vector3(0.3f, 0, 0);
			isArcingRight = false;
			isArcingLeft = true;
		}

	}


	public void resetFish(){
		isSwimmingOut = true;
		isArcingLeft = false;
		isArcingRight = false;
		posx = 0;

		transform.GetComponent <Transform>().localRotation = Quaternion.Euler(0,90,0);

	}
}
