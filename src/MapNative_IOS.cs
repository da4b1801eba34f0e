/*
 * iOS backend that forwards each operation to C functions linked into the app binary. OnInit first
 * registers the owning GameObject's name and then creates the native map view. Tilt, bearing,
 * center and zoom are read and set directly, and the relative operations are built here from a
 * read followed by a set. MoveMap and FromLocationToScreen convert between the points the native
 * side returns and screen pixels, while OnDestroy and both navigation methods keep the base
 * no-ops.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class MapNative_IOS : MapNative
{
    [DllImport("__Internal")]
    private static extern void IOS_Map_OnInit(string receiver);

    [DllImport("__Internal")]
    private static extern void MAMapUnityCreateMapView(int cameraDegree, int mapRotationDegree, int zoom);

    [DllImport("__Internal")]
    private static extern void MAMapUnityUpdateMapView(int width, int height);

    [DllImport("__Internal")]
    private static extern float MAMapUnityGetCameraDegree();

    [DllImport("__Internal")]
    private static extern void MAMapUnitySetCameraDegree(float cameraDegree);

    [DllImport("__Internal")]
    private static extern float MAMapUnityGetRotationDegree();

    [DllImport("__Internal")]
    private static extern void MAMapUnitySetRotationDegree(float rotateDegree);

    [DllImport("__Internal")]
    private static extern void MAMapUnitySetZoomLevel(float zoomLevel);

    [DllImport("__Internal")]
    private static extern float MAMapUnityGetZoomLevel();

    [DllImport("__Internal")]
    private static extern LocationCoor MAMapUnityGetCenterCoordinate();

    [DllImport("__Internal")]
    private static extern void MAMapUnitySetCenterCoordinate(double lat, double lon);

    [DllImport("__Internal")]
    private static extern LocationCoor MAMapUnityConvertPointToCoordinate(int x, int y);

    [DllImport("__Internal")]
    private static extern MapVector MAMapUnityConvertCoordinateToPoint(double lat, double lon);


    public override void OnInit(Transform trans, int cameraDegree, int mapRotationDegree, int zoom)
    {
        base.OnInit(trans, cameraDegree, mapRotationDegree, zoom);
        IOS_Map_OnInit(trans.name);
        MAMapUnityCreateMapView(cameraDegree, mapRotationDegree, zoom);
    }

    public override void SetMapSize(int wight, int height)
    {
        MAMapUnityUpdateMapView(wight, height);
    }

    //Camera degree
    public override float GetRotationMapCamera()
    {
        return MAMapUnityGetCameraDegree();
    }

    public override void RotationMapCamera(float degree)
    {
        MAMapUnitySetCameraDegree(degree);
    }

    //Rotation degree
    public override float GetRotationMap()
    {
        return MAMapUnityGetRotationDegree();
    }

    public override void RotationMap(float degree)
    {
        MAMapUnitySetRotationDegree(degree);
    }

    //Move
    public override void MoveToLatLng(double latitude, double longitude)
    {
        MAMapUnitySetCenterCoordinate(latitude, longitude);
    }

    public override void MoveMap(float xPixel, float yPixel)
    {
        // Panning works in point space. The current center is projected to a point, shifted by the
        // offsets, truncated to int and projected back, and the result becomes the new center. A
        // center at (200, 300) with offsets (10, -5) re-centers on the coordinate under (210,
        // 295).
        LocationCoor location = MAMapUnityGetCenterCoordinate();
        MapVector convertPoint = MAMapUnityConvertCoordinateToPoint(location.latitude, location.longitude);
        convertPoint.x = convertPoint.x + xPixel;
        convertPoint.y = convertPoint.y + yPixel;
        LocationCoor convertLocation = MAMapUnityConvertPointToCoordinate((int)convertPoint.x, (int)convertPoint.y);
        MoveToLatLng(convertLocation.latitude, convertLocation.longitude);
    }

    //Zoom
    public override void ZoomMap(float amount)
    {
        // Zoom is relative: amount is added to the current level, so 0.5 on level 15 sets 15.5.
        float currentLevel = MAMapUnityGetZoomLevel();
        MAMapUnitySetZoomLevel(currentLevel + amount);
    }
    //ConvertToLocation
    public override LocationCoor FromScreenToLocation(int px, int py)
    {
        return MAMapUnityConvertPointToCoordinate(px, py);
    }

    public override Vector3 FromLocationToScreen(double latitude, double longitude)
    {
        Vector3 position;
        MapVector vector = MAMapUnityConvertCoordinateToPoint(latitude, longitude);
        position = vector.ToVector3();
        Vector3 fixPosition;
        // There are two fixed mappings from native points to screen pixels. At exactly 1080x1920
        // the point is tripled, x is scaled by 512/621, and y is flipped against 2208 then scaled
        // by 960/1104. A point (100, 200) becomes about (247.3, 1398.3).
        if (Screen.width == 1080 && Screen.height == 1920)
        {
            fixPosition = position * 3;
            fixPosition.x = fixPosition.x * 512 / 621;
            fixPosition.y = (2208f - fixPosition.y) * 960 / 1104;
        }
        else
        {
            // On every other screen the point is doubled and y is flipped against Screen.height:
            // (100, 200) at a height of 1334 becomes (200, 934).
            fixPosition = position * 2;
            fixPosition.y = Screen.height - fixPosition.y;
        }
        return fixPosition;
    }
}
