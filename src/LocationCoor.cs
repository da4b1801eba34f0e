/*
 * Latitude/longitude pair with two flat-plane distance helpers.
 */
using UnityEngine;

//经纬度坐标
public struct LocationCoor
{
    //纬度
    public double latitude;

    //经度
    public double longitude;

    public LocationCoor(double x, double y)
    {
        latitude = x;
        longitude = y;
    }

    public LocationCoor(LocationCoor lo)
    {
        latitude = lo.latitude;
        longitude = lo.longitude;
    }

    //计算两个坐标之间的距离
    public float Distance(LocationCoor lo)
    {
        // Treats the degrees as plane coordinates, so the result is in degrees, not metres.
        Vector3 a = new Vector3((float)latitude, (float)longitude, 0);
        Vector3 b = new Vector3((float)lo.latitude, (float)lo.longitude, 0);
        return Vector3.Distance(a, b);
    }

    //计算两个坐标之间的距离，单位是米
    public float DistanceMeters(LocationCoor lo)
    {
        //纬度每度111319.5米
        float cLatVal = 111319.5f;
        //经度每度96405.2
        float cLonVal = 96405.2f;
        // Each axis is scaled by a fixed metres-per-degree before taking the Euclidean distance.
        // For example, a latitude difference of 0.001° gives about 111.3 m. The longitude scale is
        // one constant and does not change with latitude.
        Vector3 a = new Vector3((float)latitude * cLatVal, (float)longitude * cLonVal, 0);
        Vector3 b = new Vector3((float)lo.latitude * cLatVal, (float)lo.longitude * cLonVal, 0);
        return Vector3.Distance(a, b);
    }
}
