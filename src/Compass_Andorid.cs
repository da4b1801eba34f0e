/*
 * Android compass back end that forwards init, destroy, start and stop to a Java singleton fetched
 * in OnInit. It passes the GameObject's name as the receiver, so OnInit must run before the other
 * calls.
 */
using UnityEngine;

public class Compass_Andorid : Compass
{
    AndroidJavaObject mNativeObject;
    public Compass_Andorid()
    {

    }
    public override void OnInit(Transform trans)
    {
        base.OnInit(trans);
        AndroidJavaClass manager = new AndroidJavaClass("com.mmar.compass.CompassManager");
        mNativeObject = manager.CallStatic<AndroidJavaObject>("getInstance");
        mNativeObject.Call("onInit", trans.name);
    }

    public override void OnDestroy()
    {
        mNativeObject.Call("onDestroy");
    }

    public override void OnStart()
    {
        mNativeObject.Call("onStart");
    }
    public override void OnStop()
    {
        mNativeObject.Call("onStop");
    }
}
