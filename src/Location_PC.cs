using UnityEngine;

/// <summary>
/// Desktop back end whose OpenGPS immediately sends LocationManager one fixed JSON position and
/// returns true.
/// </summary>
public class Location_PC : Location 
{
    public Location_PC()
    {

    }
    public override bool OpenGPS()
    {
        SingletonBehaviour<LocationManager>.Instance.OnLocation("{\"longitude\":\"104.067943\",\"latitude\":\"30.545861\"}");
        return true;
    }
}
