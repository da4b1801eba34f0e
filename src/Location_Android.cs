/*
 * Android location back end that forwards to a Java singleton fetched in OnInit and reports the
 * native boolean result of opening and stopping GPS.
 */
using UnityEngine;

public class Location_Android : Location
{
    AndroidJavaObject mNativeObject;
    public Location_Android()
    {

    }
    public override void OnInit(Transform trans)
    {
        base.OnInit(trans);
        // The using block disposes only the class handle; the instance it returns stays referenced
        // in mNativeObject.
        using (AndroidJavaClass manager = new AndroidJavaClass("com.mmar.location.ARLocationManager"))
        {
            mNativeObject = manager.CallStatic<AndroidJavaObject>("getInstance");
        }
        mNativeObject.Call("onInit", trans.name);
    }

    public override void OnDestroy()
    {
        mNativeObject.Call("onDestroy");
    }

    public override bool OpenGPS()
    {
        return mNativeObject.Call<bool>("OpenGPS");
    }

    public override bool CloseGPS()
    {
        return mNativeObject.Call<bool>("StopGPS");
    }
}
