/*
 * Every frame turns an arrow toward a world target as seen from a camera, and moves this UI
 * element to the matching point on its parent's edge. The angle comes from the target offset in
 * camera space, and the edge position comes from that angle. Start needs the camera and target set
 * and a RectTransform parent.
 */
using UnityEngine;
/// <summary>
/// 箭头指向
/// </summary>
public class TargetInUI : MonoBehaviour
{
    #region 推荐做法：设计脚本的时候，被依附对象的属性公布，而不是直接让主角写进去。这样，这个脚本拿到任何模型上面都能用。
    /*在用脚本时，把主角对象拖进去*/
    public Camera theCamera;
    public GameObject theTarget;
    public RectTransform theArrow;

    #endregion

    /*内部状态变量*/
    RectTransform arrow;
    Transform cameraTran;
    Transform targetTran;
    float angleInScreen;
    RectTransform selfRect;
    RectTransform fatherRect;

    float posx;
    float posy;

    // Use this for initialization
    void Start()
    {
        if (theArrow == null)
        {
            arrow = (RectTransform)this.transform;
        }
        else
        {
            arrow = theArrow;
        }
        targetTran = theTarget.transform;
        cameraTran = theCamera.transform;

        selfRect = (RectTransform)this.transform;
        fatherRect = (RectTransform)this.transform.parent;
    }

    // Update is called once per frame
    void Update()
    {
        angleInScreen = getTheAngleInScreen();//获取目标和相机的角度

        arrow.transform.localEulerAngles = new Vector3(0, 0, angleInScreen);//箭头指向目标角度
        placeArrowToScreenEdge(angleInScreen);
    }

    private float getTheAngleInScreen()
    {
        Vector3 targetOffset = targetTran.position - cameraTran.position;
        float judgeDepthRoot = Mathf.Sqrt(Mathf.Pow(targetOffset.z, 2) + Mathf.Pow(targetOffset.x, 2));
        //这是一个在xz平面矢量的思路，可以解决俯视时死值带来的问题。如果不是俯视截图的话，可以改判断bug
        Vector3 judgePlanePositon = cameraTran.position + judgeDepthRoot * cameraTran.forward;
        Vector3 screenPositionOfTargetXYZ = targetTran.position - judgePlanePositon;//将世界位置转换成屏幕位置

        //消除镜头X轴旋转影响
        screenPositionOfTargetXYZ = Quaternion.Inverse(Quaternion.Euler(cameraTran.eulerAngles)) * screenPositionOfTargetXYZ;

        float angleInScreenY = Mathf.Atan2(screenPositionOfTargetXYZ.y, screenPositionOfTargetXYZ.x) * Mathf.Rad2Deg;
        float angleInScreenX = Mathf.Atan2(screenPositionOfTargetXYZ.z, screenPositionOfTargetXYZ.x) * Mathf.Rad2Deg;
        if (Mathf.Abs(screenPositionOfTargetXYZ.z) > judgeDepthRoot)
        {
            angleInScreenY = rejustAngleInBack(angleInScreenY);
        }

        return angleInScreenY;
    }

    private float rejustAngleInBack(float angleIn)//将处于Z轴小于judgeDepthRoot部分进行angle重新映射到[-180,-90],[90,180]区间内
    {
        // Example: 60 becomes 30, 120 becomes 150 and -120 becomes -150.
        if (Mathf.Abs(angleIn) < 90)
        {
            return angleIn / 2;
        }
        else
        {
            return angleIn / 2 + 90 * Mathf.Sign(angleIn);
        }
    }

    private void placeArrowToScreenEdge(float angleIn)
    {
        float yPlace = 0;
        float xPlace = 0;

        xPlace = fatherRect.rect.width / 2;

        // For an 800x600 parent and a 50x50 arrow, 30 degrees gives y 230.9, inside the half
        // height, so the result is (375, 205.9) after the inset; 60 degrees would give 692.8, so
        // it is clamped to the top edge, giving (148.2, 275).
        yPlace = fatherRect.rect.width / 2 * Mathf.Tan(Mathf.Deg2Rad * angleIn);
        if (Mathf.Abs(yPlace) * 2 >= fatherRect.rect.height)
        {
            xPlace = fatherRect.rect.height / 2 / Mathf.Tan(Mathf.Deg2Rad * angleIn);
            yPlace = fatherRect.rect.height / 2;
        }

        xPlace = Mathf.Abs(xPlace) - arrow.rect.width / 2;
        yPlace = Mathf.Abs(yPlace) - arrow.rect.height / 2;

        if (angleIn < 0)
        {
            yPlace = -1 * yPlace;
        }

        // Signs come back from the angle, so 150 degrees lands on the left edge.
        if (Mathf.Abs(angleIn) > 90)
        {
            xPlace = -1 * xPlace;
        }
        posx = xPlace;
        posy = yPlace;
        selfRect.anchoredPosition = new Vector2(xPlace, yPlace);
    }
}
