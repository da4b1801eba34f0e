/*
 * Android backend that drives a Java map through JNI. It uses a manager singleton, the Unity
 * activity, a map singleton and the view that the map's Init returns. Camera changes follow one
 * path: a static CameraUpdateFactory call builds an update object, and MoveMapCamera passes it to
 * the view's moveCamera. The getters read tilt and bearing from the view's camera position, and
 * conversions go through the view's projection object. OnInit must run first, since the factory
 * and view are only assigned there.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class MapNative_Android : MapNative
{
    [DllImport("UnityMapRender")]
    private static extern void InitMap();

    protected AndroidJavaClass mMapClass;
    protected AndroidJavaObject mMap;
    protected AndroidJavaObject mMapView;
    /// <summary>
    /// Holds the CameraUpdateFactory class rather than an instance, and is used only for static
    /// calls that build camera updates.
    /// </summary>
    protected AndroidJavaObject mMapCamera;
    private AndroidJavaObject mAndroidContext;
    protected AndroidJavaObject mMapProjection;

    protected AndroidJavaObject mNativeObject;

    public MapNative_Android()
    { }

    public override void OnInit(Transform trans, int cameraDegree, int mapRotationDegree, int zoom)
    {
        base.OnInit(trans, cameraDegree, mapRotationDegree, zoom);
        AndroidJavaClass managerClass = new AndroidJavaClass("com.alrano.map.MapManager");
        mNativeObject = managerClass.CallStatic<AndroidJavaObject>("getInstance");
        // Hands the Java manager the name of the GameObject that owns the map transform.
        mNativeObject.Call("onInit", trans.name);

        AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        mAndroidContext = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");

        mMapClass = new AndroidJavaClass("com.amap.api.maps.UnityMap");
        mMapCamera = new AndroidJavaClass("com.amap.api.maps.CameraUpdateFactory");

        mMap = mMapClass.CallStatic<AndroidJavaObject>("getInstance");
        // Init receives the activity, tilt and bearing as floats and zoom as an int, and returns
        // the view that all later camera and projection calls use.
        mMapView = mMap.Call<AndroidJavaObject>("Init", mAndroidContext, (float)cameraDegree, (float)mapRotationDegree, zoom);
        mMapProjection = mMapView.Call<AndroidJavaObject>("getProjection");

        // The native render plugin is initialised last, after the Java map view exists.
        InitMap();
    }

    public override void OnDestroy()
    {
        mNativeObject.Call("onDestroy");
    }

    public override void SetMapSize(int wight, int height)
    {
        if (mMap != null)
        {
            mMap.Call("setSize", wight, height);
        }
    }

    //Camera degree
    public override float GetRotationMapCamera()
    {
        // The using block releases the Java camera-position reference once tilt is read, so
        // repeated polling does not pile up JNI references.
        using (AndroidJavaObject cameraPosition = GetCameraPosition())
        {
            return cameraPosition.Get<float>("tilt");
        }
    }

    public override void RotationMapCamera(float degree)
    {
        using (AndroidJavaObject cameraPos = mMapCamera.CallStatic<AndroidJavaObject>("changeTilt", degree))
        {
            MoveMapCamera(cameraPos);
        }
    }

    //Rotation degree
    public override float GetRotationMap()
    {
        using (AndroidJavaObject cameraPosition = GetCameraPosition())
        {
            return cameraPosition.Get<float>("bearing");
        }
    }

    public override void RotationMap(float degree)
    {
        using (AndroidJavaObject cameraPos = mMapCamera.CallStatic<AndroidJavaObject>("changeBearing", degree))
        {
            MoveMapCamera(cameraPos);
        }
    }

    //Move
    public override void MoveToLatLng(double latitude, double longitude)
    {
        using (AndroidJavaObject latLng = NewLatLng(latitude, longitude))
        using (AndroidJavaObject cameraPos = mMapCamera.CallStatic<AndroidJavaObject>("newLatLng", latLng))
        {
            MoveMapCamera(cameraPos);
        }
    }

    public override void SetPointToMapCenter(int px, int py)
    {
        if (mMapView != null)
        {
            mMapView.Call("setPointToCenter", px, py);
        }
    }

    public override void MoveMap(float xPixel, float yPixel)
    {
        // Builds an update that shifts the camera by the given pixel offsets and applies it like
        // every other camera change.
        using (AndroidJavaObject cameraPos = mMapCamera.CallStatic<AndroidJavaObject>("scrollBy", xPixel, yPixel))
        {
            MoveMapCamera(cameraPos);
        }
    }

    //Zoom
    public override void ZoomMap(float amount)
    {
        // zoomBy is relative to the current level, so amount is a change in level rather than a
        // target level.
        using (AndroidJavaObject cameraPos = mMapCamera.CallStatic<AndroidJavaObject>("zoomBy", amount))
        {
            MoveMapCamera(cameraPos);
        }
    }

    /// <summary>
    /// Same order as the base: the view's setPointToCenter moves the touch point to the center,
    /// then zoomBy zooms around it.
    /// </summary>
    public override void ZoomMap(float amount, int px, int py)
    {
        SetPointToMapCenter(px, py);
        ZoomMap(amount);
    }

    //ConvertToLocation
    public override LocationCoor FromScreenToLocation(int px, int py)
    {
        // Fetches the projection again if OnInit did not get one.
        UpdateProjection();

        // If the Java call returns null, the freshly constructed LocationCoor is returned
        // unchanged.
        LocationCoor location = new LocationCoor();
        using (AndroidJavaObject point = NewPoint(px, py))
        using (AndroidJavaObject latLng = mMapProjection.Call<AndroidJavaObject>("fromScreenLocation", point))
        {
            if (latLng != null)
            {
                location.latitude = latLng.Get<double>("latitude");
                location.longitude = latLng.Get<double>("longitude");
            }
        }

        return location;
    }

    public override Vector3 FromLocationToScreen(double latitude, double longitude)
    {
        UpdateProjection();

        Vector3 screenPoint = new Vector3();
        using (AndroidJavaObject latLng = NewLatLng(latitude, longitude))
        using (AndroidJavaObject point = mMapProjection.Call<AndroidJavaObject>("toScreenLocation", latLng))
        {
            if (point != null)
            {
                screenPoint.x = point.Get<int>("x");
                // Android point y grows downward and Unity screen y grows upward, so y is flipped
                // against Screen.height: at a height of 1920, a point at y 100 becomes 1820.
                screenPoint.y = Screen.height - point.Get<int>("y");
            }
        }

        return screenPoint;
    }

    public override void StartNavigation(double start_latitude, double start_longitude,
        double end_latitude, double end_longitude)
    { }

    public override void StopNavigation()
    { }

    /// <summary>
    /// Every camera change passes through here. It does nothing before the view exists or when the
    /// factory returned null.
    /// </summary>
    protected void MoveMapCamera(AndroidJavaObject cameraPos)
    {
        if (mMapView != null && cameraPos != null)
            mMapView.Call("moveCamera", cameraPos);
    }

    /// <summary>
    /// The caller owns the returned Java object and disposes it, as the using blocks above do.
    /// </summary>
    protected AndroidJavaObject NewLatLng(double latitude, double longitude)
    {
        return new AndroidJavaObject("com.amap.api.maps.model.LatLng", latitude, longitude);
    }

    protected AndroidJavaObject NewPoint(int px, int py)
    {
        return new AndroidJavaObject("android.graphics.Point", px, py);
    }

    protected void UpdateProjection()
    {
        if (mMapProjection == null && mMapView != null)
            mMapProjection = mMapView.Call<AndroidJavaObject>("getProjection");
    }

    protected AndroidJavaObject GetCameraPosition()
    {
        return mMapView.Call<AndroidJavaObject>("getCameraPosition");
    }
}
