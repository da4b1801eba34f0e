/*
 * Drives this object's rotation from the device gyroscope, smoothing toward the new attitude once
 * per frame. AttachGyro runs at Start to capture a horizontal calibration and a fixed base
 * orientation. These combine into referanceRotation, which every attitude reading is multiplied by
 * before its handedness is flipped. Update then applies the axis locks, cameraBase and the chosen
 * output mode, and slerps toward the result. covertRotation and getGyroRotation use the same
 * conversion so callers can read or remap angles outside the frame loop.
 */
using UnityEngine;


/*
加速度的封装
主输入角度为gyro.attidue
*******************************************
---------------------------------------------
变量:
bool:gyroEnable,启用陀螺仪(如果机器不支持，则失效)
float:lowPassFilterFactor,陀螺仪转换时的平滑系数，原则上乘以gyro.attidue和camerabase之后获得当前的rotation
方法:
void setRotateMode(int),接口1，设置角度输出模式
void resetLockCameraBase(bool)，接口2，锁定camerabase的值，使之不随着初始化旋转值改变而改变
void resetLockCameraBase(Quaternion)，接口3，锁定camerabase的值，使之赋值成新的Ｑuaternion
void setRotateSpeed(float),接口4，设置旋转模拟滤波的硬度
Quaternion covertRotation(Quaternion,coordinateType,coordinateType),接口5，坐标系变换，Quaternion(输入的角度),coordinateType(输入角度的坐标系),coordinateType(输出角度的坐标系)
Quaternion getGyroRotation(coordinateType),接口6，获取当前的角度值，传入坐标系类型判定接口输出角度坐标系
*/
public class GyroController : MonoBehaviour {
    public int rotateMode = 0; //输出角度模式，0：输出camerabase与陀螺仪的拟合角度 1：输出强制取反后的角度(用于摄像机背面) 2：输出之前的值强制旋转90度 3：输出取反后再强制旋转90度
    public bool lockCameraBase = false; //是否需要camearbase不随着初始化时的角度改变

    public enum coordinateType {
        Gyro = 0, //陀螺仪系的角度值，软件本身获取值的坐标系，这三个值的坐标系定义在软件中
        Unity = 1, //Unity默认的坐标系
        ArCamera = 2 //Easyar的坐标系
    }


    private bool gyroEnabled = true;
    private float lowPassFilterFactor = 0.5f; //speed of rotate接口4容器

    /// <summary>
    /// Points the reference 90° about x. That way a phone lying flat face-up maps to a camera
    /// looking along the horizon.
    /// </summary>
    private readonly Quaternion baseIdentity = Quaternion.Euler(90f, 0f, 0f);
    private readonly Quaternion landscapeRight = Quaternion.Euler(0f, 0f, 90f);
    private readonly Quaternion landscapeLeft = Quaternion.Euler(0f, 0f, -90f);
    private readonly Quaternion upsideDown = Quaternion.Euler(0f, 0f, 180f);

    /// <summary>
    /// Left-multiplied onto every frame's target. It stays identity unless locked, so an unlocked
    /// camera follows the sensor alone.
    /// </summary>
    private Quaternion cameraBase = Quaternion.identity;
    private Quaternion calibration = Quaternion.identity;
    private Quaternion baseOrientation = Quaternion.Euler(90f, 0f, 0f);
    private Quaternion baseOrientationRotationFix = Quaternion.identity;
    private Quaternion referanceRotation = Quaternion.identity;

    private bool debug = false;
    private Quaternion gyroAttitude;

    public void setRotateMode(int theMode) //接口1
    {
        rotateMode = theMode;
    }

    public void resetLockCameraBase(bool theMode) //接口2
    {
        lockCameraBase = theMode;
        UpdateCameraBaseRotation(true);
        // Overwrites whatever UpdateCameraBaseRotation chose. The current rotation becomes the
        // base even when theMode is false.
        cameraBase = this.transform.rotation;
    }

    public void resetLockCameraBase(Quaternion theMode) //接口3
    {
        lockCameraBase = true;
        UpdateCameraBaseRotation(true);
        // The value passed in replaces the one just captured from the transform.
        cameraBase = theMode;
    }

    public void setRotateSpeed(float angelPerSecond) //接口4
    {
        // Time.deltaTime is read once, at the call, and not every frame. For example, 30 with a
        // 0.02 s frame gives a fixed factor of 0.6.
        lowPassFilterFactor = angelPerSecond * Time.deltaTime;
    }


    public Quaternion covertRotation(Quaternion q, coordinateType typeIn, coordinateType typeOut) {
        Quaternion eulerRotation = q;

        switch (typeIn) {
            case coordinateType.Gyro:
                eulerRotation = ConvertRotation(referanceRotation * eulerRotation) * GetRotFix();
                break;
            case coordinateType.Unity:
                break;
            case coordinateType.ArCamera:
                var temppq = eulerRotation.eulerAngles;
                // Remaps an ArCamera angle into Unity: (x, y, z) becomes (y, -x, z - 90). This
                // undoes the output branch below.
                eulerRotation.eulerAngles = new Vector3(temppq.y, -eulerRotation.eulerAngles.x, eulerRotation.eulerAngles.z - 90f);
                break;
            default:
                break;
        }
        switch (typeOut) {
            case coordinateType.Gyro:
                eulerRotation = ConvertRotation(referanceRotation * eulerRotation) * GetRotFix();
                break;
            case coordinateType.Unity:
                break;
            case coordinateType.ArCamera:
                var temppq = eulerRotation.eulerAngles;
                // Remaps a Unity angle into ArCamera: (10, 20, 30) becomes (-20, 10, 120). The
                // input branch turns that back into (10, 20, 30), up to 360° wrap.
                eulerRotation.eulerAngles = new Vector3(-temppq.y, eulerRotation.eulerAngles.x, eulerRotation.eulerAngles.z + 90f);
                break;
            default:
                break;
        }

        return eulerRotation;
    }

    public Quaternion getGyroRotation(coordinateType t) //接口6
    {
        Quaternion temp = getGyroAttitude();
        switch (t) {
            // Gyro returns the raw sensor attitude. The other cases repeat Update's conversion but
            // skip the axis locks, cameraBase, the mode and the smoothing.
            case coordinateType.Gyro:
                break;
            case coordinateType.Unity:
                temp = ConvertRotation(referanceRotation * getGyroAttitude()) * GetRotFix();
                break;
            case coordinateType.ArCamera:
                temp = ConvertRotation(referanceRotation * getGyroAttitude()) * GetRotFix();

                var temppq = temp.eulerAngles;
                temp.eulerAngles = new Vector3(-temppq.y, temp.eulerAngles.x, temp.eulerAngles.z + 90f);
                break;
        }

        return temp;
    }

    private Quaternion rejustWhenAxisLocked(Quaternion toRotation)
    {
        // Starts from zero, so each locked axis ends at 0° instead of holding its previous value.
        Quaternion tempGyroEular = Quaternion.Euler(0, 0, 0);
        if (lockXAxis == false)
        {
            tempGyroEular = Quaternion.Euler(toRotation.eulerAngles.x, tempGyroEular.eulerAngles.y, tempGyroEular.eulerAngles.z);
        }
        if (lockYAxis == false)
        {
            tempGyroEular = Quaternion.Euler(tempGyroEular.eulerAngles.x, toRotation.eulerAngles.y, tempGyroEular.eulerAngles.z);
        }
        if (lockZAxis == false)
        {
            tempGyroEular = Quaternion.Euler(tempGyroEular.eulerAngles.x, tempGyroEular.eulerAngles.y, toRotation.eulerAngles.z);
        }

        return tempGyroEular; 
    }

    Quaternion getGyroAttitude()
    {
        return Input.gyro.attitude;
    }

    public bool lockXAxis = false;
    public bool lockYAxis = false;
    public bool lockZAxis = false;

    protected void Start()
    {
        Input.gyro.enabled = true;
        AttachGyro();
    }

    protected void Update()
    {
        if (!gyroEnabled)
            return;

        // The reference is applied before the handedness flip, so calibration works in sensor
        // space.
        var to = ConvertRotation(referanceRotation * getGyroAttitude()) * GetRotFix();

        // Locks are applied before cameraBase and the mode, so they act on sensor-derived angles
        // only.
        to = rejustWhenAxisLocked(to); 

        switch (rotateMode)
        {

            case 0:
                to = cameraBase * to;
                break;
            case 1:
                // Inverting reverses every rotation direction, as needed when the view faces the
                // opposite way.
                to = Quaternion.Inverse(to);
                to = cameraBase * to;
                break;
            case 2:
                to = cameraBase * to;
                var tempeq = to.eulerAngles;
                // Uses the same Euler remap as Unity→ArCamera in covertRotation, applied after
                // cameraBase.
                to.eulerAngles = new Vector3(-tempeq.y, to.eulerAngles.x, to.eulerAngles.z + 90f);
                break;
            case 3:
                to = Quaternion.Inverse(to);
                to = cameraBase * to;
                var tempq = to.eulerAngles;
                to.eulerAngles = new Vector3(-tempq.y, to.eulerAngles.x, to.eulerAngles.z + 90f);
                break;
        }
        
        // Slerp clamps the factor to 0..1. At 0 the camera never moves, at 1 it snaps to the
        // target, and 0.5 covers half the remaining angle each frame.
        transform.rotation = Quaternion.Slerp(transform.rotation, to, lowPassFilterFactor);
    }

    protected void OnGUI()
    {
        if (!debug)
            return;

        GUIStyle fontStyle = new GUIStyle();
        fontStyle.normal.textColor = Color.cyan;
        fontStyle.fontSize = 40;
        GUILayout.Label("Camera base: " + cameraBase.eulerAngles);
        GUILayout.Label("input.gyro.attitude: " + getGyroAttitude().eulerAngles, fontStyle);
        GUILayout.Label("transform.rotation: " + transform.rotation.eulerAngles, fontStyle);
    }

    /// <summary>
    /// The order matters: RecalculateReferenceRotation reads both baseOrientation and calibration,
    /// so those two must be set first.
    /// </summary>
    public void AttachGyro()
    {
        gyroEnabled = true;
        ResetBaseOrientation();
        UpdateCalibration(true);
        UpdateCameraBaseRotation(true);
        RecalculateReferenceRotation();
    }

    public void DetachGyro()
    {
        gyroEnabled = false;
    }

    private void UpdateCalibration(bool onlyHorizontal)
    {
        if (onlyHorizontal)
        {
            // Projects the device's backward axis onto the x-y plane. This keeps only its heading,
            // so tilt is ignored.
            var fw = (getGyroAttitude()) * (-Vector3.forward);
            fw.z = 0;
            // A device lying exactly flat gives a zero projection, which has no direction.
            // Identity is used there, as in the unrotated case where (0,0,-1) collapses to zero.
            if (fw == Vector3.zero)
            {
                calibration = Quaternion.identity;
            }
            else
            {
                calibration = (Quaternion.FromToRotation(baseOrientationRotationFix * Vector3.up, fw));
            }
        }
        else
        {
            calibration = getGyroAttitude();
        }
    }

    private void UpdateCameraBaseRotation(bool onlyHorizontal)
    {
        if (lockCameraBase)
        {
            cameraBase = this.transform.rotation;
        }
        else
        {
            cameraBase = Quaternion.identity;
        }
    }

    private static Quaternion ConvertRotation(Quaternion q)
    {
        // Negating z and w describes the same rotation as negating x and y. This mirrors the
        // rotation across the z axis and switches handedness.
        return new Quaternion(q.x, q.y, -q.z, -q.w);
    }

    private Quaternion GetRotFix()
    {
        return Quaternion.identity;
    }

    public void ResetBaseOrientation()
    {
        baseOrientationRotationFix = GetRotFix();
        baseOrientation = baseOrientationRotationFix * baseIdentity;
    }

    private void RecalculateReferenceRotation()
    {
        // With identity calibration this equals Euler(-90, 0, 0), the inverse of the base tilt,
        // which cancels it.
        referanceRotation = Quaternion.Inverse(baseOrientation) * Quaternion.Inverse(calibration);
    }
}
