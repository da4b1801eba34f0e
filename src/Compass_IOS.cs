/*
 * iOS compass back end that binds four C functions linked into the app through
 * DllImport("__Internal"). Each override calls its matching function, and OnInit passes the
 * GameObject's name as the receiver of heading updates.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class Compass_IOS : Compass
{
    [DllImport("__Internal")]
    private static extern void IOS_Compass_OnInit(string receiver);

    [DllImport("__Internal")]
    private static extern void IOS_Compass_OnDestroy();

    [DllImport("__Internal")]
    private static extern void IOS_Compass_OnStart();

    [DllImport("__Internal")]
    private static extern void IOS_Compass_OnStop();

    public Compass_IOS()
    {

    }
    public override void OnInit(Transform trans)
    {
        base.OnInit(trans);
        IOS_Compass_OnInit(trans.name);
    }

    public override void OnDestroy()
    {
        IOS_Compass_OnDestroy();
    }

    public override void OnStart()
    {
        IOS_Compass_OnStart();
    }
    public override void OnStop()
    {
        IOS_Compass_OnStop();
    }
}
