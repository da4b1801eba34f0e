/*
 * iOS back end that forwards each Bluetooth hook to a C function of the same role. With
 * DllImport("__Internal"), Unity resolves these functions from native code linked into the app
 * itself. OnInit passes the GameObject's name as the receiver, and the other overrides are
 * one-to-one calls that take no extra state.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class Bluetooth_IOS : Bluetooth
{
    [DllImport("__Internal")]
    private static extern void IOS_Bluetooth_OnInit(string receiver);

    [DllImport("__Internal")]
    private static extern void IOS_Bluetooth_OnDestroy();

    [DllImport("__Internal")]
    private static extern void IOS_Bluetooth_OnScanStart(string flag);

    [DllImport("__Internal")]
    private static extern void IOS_Bluetooth_OnScanStop();

    [DllImport("__Internal")]
    private static extern void IOS_Bluetooth_RequestBluetoothIsEnable();

    [DllImport("__Internal")]
    private static extern void IOS_Bluetooth_OpenBlueTooch();

    public Bluetooth_IOS()
    {

    }
    public override void OnInit(Transform trans)
    {
        base.OnInit(trans);
        IOS_Bluetooth_OnInit(trans.name);
    }

    public override void OnDestroy()
    {
        IOS_Bluetooth_OnDestroy();
    }

    public override void OnScanStart(string flag)
    {
        IOS_Bluetooth_OnScanStart(flag);
    }
    public override void OnScanStop()
    {
        IOS_Bluetooth_OnScanStop();
    }
    public override void RequestBluetoothIsEnable()
    {
        IOS_Bluetooth_RequestBluetoothIsEnable();
    }

    public override void OpenBlueTooch()
    {
        IOS_Bluetooth_OpenBlueTooch();
    }
}
