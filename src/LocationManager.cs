/*
 * Picks a location back end for the platform, opens GPS one frame after startup and closes it on
 * teardown. Fixes come back as JSON strings through OnLocation or OnUpdateLocation. Each one
 * overwrites the static gLocation, and the matching static delegate receives both the previous and
 * the new coordinate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class LocationManager : SingletonBehaviour<LocationManager>
{
    //记录格子定位坐标
    public static LocationCoor gLocation;
    public static System.Action<LocationCoor, LocationCoor> gLocationDelegate;

    //记录格子更新定位坐标
    public static System.Action<LocationCoor, LocationCoor> gUpdateLocationDelegate;

    public Location mLocation;

    protected override void DoInit()
    {
        RuntimePlatform platform = GameHelper.GetPlatform();
        if (platform == RuntimePlatform.Android)
        {
            mLocation = new Location_Android();
        }
        else if (platform == RuntimePlatform.IPhonePlayer)
        {
            mLocation = new Location_IOS();
        }
        else
        {
            mLocation = new Location_PC();
        }
        mLocation.OnInit(transform);
    }

    IEnumerator Start()
    {
        // Yielding once delays OpenGPS until after the first frame's other Start calls. This
        // matters on desktop, where OpenGPS fires the location delegate immediately.
        yield return null;
        mLocation.OpenGPS();
    }

    protected override void DoDestory()
    {
        mLocation.CloseGPS();
        mLocation.OnDestroy();
    }

   
    //得到计算后的定位信息
    public void OnLocation(string location)
    {
        // The old value is captured before it is overwritten; on the first fix it is the default
        // (0, 0).
        LocationCoor lastLocation = gLocation;

        gLocation = JsonUtility.FromJson<LocationCoor>(location);

        if (gLocationDelegate != null)
        {
            gLocationDelegate(lastLocation, gLocation);
        }
    }

    //得到更新后的定位信息
    public void OnUpdateLocation(string location)
    {
        LocationCoor lastLocation = gLocation;
        gLocation = JsonUtility.FromJson<LocationCoor>(location);
        if (gUpdateLocationDelegate!= null)
        {
            gUpdateLocationDelegate(lastLocation, gLocation);
        }
    }
}
