/*
 * Sets up the map from the screen size and, in Start, wires together a tagged role camera, added
 * MapRender and MapTouch components, and a platform-specific MapNative. Each frame it updates
 * touch first, then native. LocationToWorldPosition turns a coordinate into a screen point through
 * MapNative, then casts a ray from the role camera onto the MapPlane layer. MapVector is a
 * double-precision pair with float conversions. MapNavigation saves MapTouch's interaction flags,
 * switches to a zoom-only mode and restores the saved flags when navigation stops.
 */
using UnityEngine;

public class MapManager : SingletonBehaviour<MapManager>
{
    //地图宽度
    [HideInInspector]
    public int mMapWidth;

    //地图高度
    [HideInInspector]
    public int mMapHeight;

    [HideInInspector]
    public Camera mRoleCamera;

    [HideInInspector]
    public MapNative mMapNative;

    [HideInInspector]
    public MapRender mMapRender;

    [HideInInspector]
    public MapTouch mMapTouch;

    protected override void DoInit()
    {
        mMapWidth = Screen.width;
        mMapHeight = Screen.height;
    }

    void Start()
    {
        // Needs a GameObject tagged MapRoleCamera; without one, FindGameObjectWithTag returns null
        // and GetComponent throws.
        mRoleCamera = GameObject.FindGameObjectWithTag("MapRoleCamera").GetComponent<Camera>();
        mMapRender = gameObject.AddComponent<MapRender>();
        mMapTouch = gameObject.AddComponent<MapTouch>();
        InitMapNative();
        // InitMapNative must run first, because it creates the object initialised here.
        mMapNative.OnInit(transform, 60, 0, 18);        
        mMapRender.OnInit(this);
        mMapTouch.OnInit(this);
    }

    protected override void DoDestory()
    {
        mMapNative.OnDestroy();
        mMapTouch.OnRelease();
    }

    void InitMapNative()
    {
        RuntimePlatform platform = GameHelper.GetPlatform();
        if (platform == RuntimePlatform.Android)
        {
            mMapNative = new MapNative_Android();
        }
        else if (platform == RuntimePlatform.IPhonePlayer)
        {
            mMapNative = new MapNative_IOS(); 
        }
        else
        {
            mMapNative = new MapNative_PC();
        }
    }

    /// <summary>
    /// Touch input is processed before the native map update each frame.
    /// </summary>
    void Update()
    {
        mMapTouch.OnUpdate(Time.deltaTime);
        mMapNative.OnUpdate(Time.deltaTime);
    }

    //地理坐标转化世界坐标
    public bool LocationToWorldPosition(double latitude, double longitude, out Vector3 world)
    {
        Vector3 screen = mMapNative.FromLocationToScreen(latitude, longitude);

        RaycastHit hit;
        //这里只发射射线检测MapPlane层
        if (Physics.Raycast(mRoleCamera.ScreenPointToRay(screen), out hit, 10000.0f, 1 << LayerMask.NameToLayer("MapPlane")))
        {
            world = hit.point;
            return true;
        }
        // When nothing is hit, world is Vector3.zero and the result is false, so callers must
        // check the return value.
        world = Vector3.zero;
        return false;
    }
}


public struct MapVector
{
    public MapVector(double x, double y)
    {
        this.x = x;
        this.y = y;
    }

    public double x;
    public double y;

    /// <summary>
    /// Converting to float keeps only about seven significant digits.
    /// </summary>
    public Vector2 ToVector2()
    {
        return new Vector2((float)x, (float)y);
    }

    public Vector3 ToVector3()
    {
        return new Vector3((float)x, (float)y, 0);
    }
}

public class MapNavigation
{

    protected MapManager mMapManager;
    public bool mPreEnableMoveMap = false;
    public bool mPreEnableZoomMap = false;
    public bool mPreEnableRotationMap = true;
    public bool mPreRotationMapByCompass = true;
    public bool mNavigating = false;
    public MapNavigation() { }

    public void OnInit(MapManager manager)
    {
        mMapManager = manager;
    }

    /// <summary>
    /// Saves the current MapTouch flags, then allows zooming only. Start and Stop must alternate,
    /// because a second start would save the navigation flags in place of the user's.
    /// </summary>
    public void StartNavigation(LocationCoor start, LocationCoor end)
    {
        mPreEnableMoveMap = mMapManager.mMapTouch.mEnableMoveMap;
        mPreEnableZoomMap = mMapManager.mMapTouch.mEnableZoomMap;
        mPreEnableRotationMap = mMapManager.mMapTouch.mEnableRotationMap;
        mPreRotationMapByCompass = mMapManager.mMapTouch.mRotationMapByCompass;
        mMapManager.mMapTouch.mEnableMoveMap = false;
        mMapManager.mMapTouch.mEnableZoomMap = true;
        mMapManager.mMapTouch.mEnableRotationMap = false;
        mMapManager.mMapTouch.mRotationMapByCompass = false;

        mNavigating = true;
    }

    /// <summary>
    /// Called without a prior start, this restores the field defaults: move off, zoom off, rotation
    /// on, compass rotation on.
    /// </summary>
    public void StopNavigation()
    {
        mMapManager.mMapTouch.mEnableMoveMap = mPreEnableMoveMap;
        mMapManager.mMapTouch.mEnableZoomMap = mPreEnableZoomMap;
        mMapManager.mMapTouch.mEnableRotationMap = mPreEnableRotationMap;
        mMapManager.mMapTouch.mRotationMapByCompass = mPreRotationMapByCompass;

        mNavigating = false;
    }

    public void OnUpdate(float deltaTime)
    {

    }
}
