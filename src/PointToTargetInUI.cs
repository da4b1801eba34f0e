/*
 * Keeps a UI arrow on the border of its parent rect, pointing toward a 3D target that may be off
 * screen. Init must be called first with the camera and the target; until then Update does
 * nothing. Each frame, the target's direction becomes a screen angle, the arrow is rotated to it,
 * and the object is moved to where a ray at that angle from the centre meets the parent's edge.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PointToTargetInUI : UnityEngine.MonoBehaviour {
	/// <summary>
	/// public
	/// </summary>
	public Camera theCamera;//ui摄像机
	public GameObject theTarget;//指向目标
	public RectTransform theArrow;//ui指针左下角锚点
	/// <summary>
	/// private
	/// </summary>
	private RectTransform arrow;
	private Transform cameraTran;
	private Transform targetTran;
	private float angleInScreen;
	private RectTransform selfRect;
	private RectTransform fatherRect;
	private bool isEnable = false ;
	private float posx, posy;
    public void Init(Camera ca,GameObject tar)
	{

		// Without a separate arrow, this object itself is rotated.
		if (theArrow == null)
		{
			arrow = (RectTransform)this.transform;	
		}
		else
		{
			arrow = theArrow;
		}
		theCamera = ca;
		theTarget = tar;
		targetTran = theTarget.transform;
		cameraTran = theCamera.transform;
		selfRect = (RectTransform)this.transform;
		// The parent must be a RectTransform, such as the Canvas the caller parents to before
		// Init; its size is the area the arrow stays inside.
		fatherRect = (RectTransform)this.transform.parent;
		isEnable = true;
	}

	void Update () {
		if (isEnable) 
		{
			angleInScreen = getTheAngleInScreen ();
			arrow.transform.localEulerAngles = new Vector3 (0f, 0f, angleInScreen);
			placeArrowToScreenEdge (angleInScreen);
		}
	}

	/// <summary>
	/// 得到ui指针应有的角度
	/// </summary>
	/// <returns>The the angle in screen.</returns>
	private float getTheAngleInScreen()
	{
		var newdis = targetTran.position - cameraTran.position;
		// Horizontal distance to the target; the aim point lies that far along camera forward, so
		// dir is how far the target sits off the view line.
		float lengthxy = Mathf.Sqrt(Mathf.Pow(newdis.z,2)+Mathf.Pow(newdis.x,2));
		Vector3 aimpoint = cameraTran.position + lengthxy * cameraTran.forward;

		var dir = targetTran.position - aimpoint;

		dir = Quaternion.Inverse(Quaternion.Euler(cameraTran.eulerAngles)) * dir;
		// 57.29578 converts radians to degrees, and dir's camera-space x and y give the on-screen
		// angle. A camera-space z larger than the horizontal distance is treated as behind the
		// camera and remapped.
		float angleView = Mathf.Atan2(dir.y,dir.x) * 57.29578f;
		float angleXZ = Mathf.Atan2(dir.z, dir.x)* 57.29578f;
		//是否在摄像机后面
		if(Mathf.Abs(dir.z)> lengthxy){
			//目标点positon
			angleView = rejustAngleInBack(angleView);
		}
		return angleView;
	}

	/// <summary>
	/// 如果目标在摄像机后面
	/// </summary>
	/// <returns>The angle in back.</returns>
	/// <param name="angleIn">Angle in.</param>
	private float rejustAngleInBack(float angleIn){
		float angleOut;
		// Pulls the angle halfway toward the horizontal axis: 60 becomes 30, 120 becomes 150 and
		// -150 becomes -165.
		if (Mathf.Abs (angleIn) < 90f)
		{
			angleOut = angleIn/2f;
		} 
		else
		{
			angleOut =angleIn/2f+90f*Mathf.Sign(angleIn);
		}
		return angleOut;
	}
	/// <summary>
	/// 位置适配 使其不超过屏幕
	/// </summary>
	/// <param name="angleIn">Angle in.</param>
	private void placeArrowToScreenEdge(float angleIn)
	{
		float screenY = 0f;
		float screenX =0f;
		screenX = fatherRect.rect.width / 2f;
		// Starts on a side edge at half the width. If the height there reaches half the parent
		// height, it moves to the top or bottom edge. With 720x1280, 30 degrees gives (360, 207.8)
		// and 80 degrees about (112.8, 640).
		screenY = fatherRect.rect.width / 2f*Mathf.Tan (Mathf.Deg2Rad * angleIn);
		if (Mathf.Abs (screenY) * 2 >= fatherRect.rect.height) {
			screenX = fatherRect.rect.height / 2f/Mathf.Tan (Mathf.Deg2Rad * angleIn);
			screenY = fatherRect.rect.height / 2f;
		}
		// Insets by half the arrow size, then applies signs by quadrant: negative angles go below
		// the centre, and angles beyond ±90 go to the left.
		screenX = Mathf.Abs (screenX)-arrow.rect.width/2f;
		screenY = Mathf.Abs (screenY)-arrow.rect.height/2f;
		if(angleIn <0){
			screenY = -1f*screenY;
		}
		if (Mathf.Abs (angleIn) > 90) {
			screenX = -1f*screenX;
		}
		posx = screenX;
		posy = screenY;
		selfRect.anchoredPosition = new Vector2(screenX,screenY);
	}
}
