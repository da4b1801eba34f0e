using UnityEngine;
using System;

/// <summary>
/// Receives JSON location strings through OnLocation and OnUpdateLocation, stores the result in its
/// own static gLocation and passes only the new coordinate to the matching delegate. It has no back
/// end of its own, and its gLocation is separate from LocationManager's.
/// </summary>
public class MapLocationManager : SingletonBehaviour<MapLocationManager>
{
    //记录格子定位坐标
    public static LocationCoor gLocation;
    public static System.Action<LocationCoor> gLocationDelegate;

    //记录格子更新定位坐标
    public static System.Action<LocationCoor> gUpdateLocationDelegate;


    //得到计算后的定位信息
    public void OnLocation(string location)
    {
        gLocation = JsonUtility.FromJson<LocationCoor>(location);

        if (gLocationDelegate != null)
        {
            gLocationDelegate(gLocation);
        }
    }

    //得到更新后的定位信息
    public void OnUpdateLocation(string location)
    {
        gLocation = JsonUtility.FromJson<LocationCoor>(location);
        if (gUpdateLocationDelegate != null)
        {
            gUpdateLocationDelegate(gLocation);
        }
    }
}
