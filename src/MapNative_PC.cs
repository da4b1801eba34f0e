/*
 * PC fallback with no native map. It only records center, size, rotation and zoom, and projects
 * coordinates onto a flat plane around the center. MoveToLatLng, SetMapSize and RotationMap feed
 * FromLocationToScreen, and every other operation keeps the base no-op or default.
 */
using UnityEngine;

public class MapNative_PC : MapNative
{
    //PC上没有原生地图: 以地图中心为原点的平面地图, 北方朝上按旋转角度旋转
    protected LocationCoor mCenter;
    protected int mMapWidth;
    protected int mMapHeight;
    protected float mRotationDegree;
    protected int mZoom;

    public MapNative_PC()
    { }

    public override void OnInit(Transform trans, int cameraDegree, int mapRotationDegree, int zoom)
    {
        base.OnInit(trans, cameraDegree, mapRotationDegree, zoom);
        mRotationDegree = mapRotationDegree;
        mZoom = zoom;
    }

    public override void SetMapSize(int wight, int height)
    {
        mMapWidth = wight;
        mMapHeight = height;
    }

    public override float GetRotationMap()
    {
        return mRotationDegree;
    }

    public override void RotationMap(float degree)
    {
        mRotationDegree = degree;
    }

    public override void MoveToLatLng(double latitude, double longitude)
    {
        mCenter = new LocationCoor(latitude, longitude);
    }

    public override Vector3 FromLocationToScreen(double latitude, double longitude)
    {
        //每个像素代表的米数(按缩放级别), 每度的米数与 LocationCoor.DistanceMeters 相同
        double metersPerPixel = 156543.03392 * System.Math.Cos(mCenter.latitude * Mathf.Deg2Rad) / System.Math.Pow(2, mZoom);
        float east = (float)((longitude - mCenter.longitude) * 96405.2 / metersPerPixel);
        float north = (float)((latitude - mCenter.latitude) * 111319.5 / metersPerPixel);
        // The east/north offsets are rotated by mRotationDegree about the center, then shifted so
        // the center lands at half the map size. The division is integer, so odd sizes lose half a
        // pixel.
        float cos = (float)System.Math.Cos(mRotationDegree * Mathf.Deg2Rad), sin = (float)System.Math.Sin(mRotationDegree * Mathf.Deg2Rad);
        return new Vector3(mMapWidth / 2 + east * cos - north * sin, mMapHeight / 2 + east * sin + north * cos, 0);
    }
}
