/*
 * Android back end that forwards each Bluetooth hook to a Java singleton reached through Unity's
 * JNI bridge. OnInit must run first, because every other override calls the native object it
 * stores.
 */
using UnityEngine;

public class Bluetooth_Android : Bluetooth
{
    AndroidJavaObject mNativeObject;

    public Bluetooth_Android()
    {

    }

    public override void OnInit(Transform trans)
    {
        base.OnInit(trans);
        AndroidJavaClass manager = new AndroidJavaClass("com.mmar.ibeacon.BeaconManager");
        mNativeObject = manager.CallStatic<AndroidJavaObject>("getInstance");
        // The GameObject name is handed to the native side as the receiver of its replies.
        mNativeObject.Call("onInit", trans.name);
    }

    public override void OnDestroy()
    {
        mNativeObject.Call("onDestroy");
    }

    public override void OnScanStart(string flag)
    {
        mNativeObject.Call("OnScanStart", flag);
    }

    public override void OnScanStop()
    {
        mNativeObject.Call("OnScanStop");
    }

    public override void RequestBluetoothIsEnable()
    {
        mNativeObject.Call("RequestBluetoothIsEnable");
    }

    public override void OpenBlueTooch()
    {
        mNativeObject.Call("OpenBluetooth");
    }
}
