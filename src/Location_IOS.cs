/*
 * iOS location back end that binds four C functions linked into the app through
 * DllImport("__Internal"). OnInit passes the GameObject's name as the receiver, and OpenGPS and
 * CloseGPS return the native boolean unchanged.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class Location_IOS : Location
{
    [DllImport("__Internal")]
    private static extern void IOS_Location_OnInit(string receiver);

    [DllImport("__Internal")]
    private static extern void IOS_Location_OnDestroy();

    [DllImport("__Internal")]
    private static extern bool IOS_Location_OpenGPS();

    [DllImport("__Internal")]
    private static extern bool IOS_Location_CloseGPS();

    public Location_IOS()
    {

    }
    public override void OnInit(Transform trans)
    {
        base.OnInit(trans);
        IOS_Location_OnInit(trans.name);
    }

    public override void OnDestroy()
    {
        IOS_Location_OnDestroy();
    }

    public override bool OpenGPS()
    {
        return IOS_Location_OpenGPS();
    }

    public override bool CloseGPS()
    {
        return IOS_Location_CloseGPS();
    }
}
