/*
 * Base for the platform Bluetooth back ends. It keeps the Transform passed to OnInit so subclasses
 * can address Unity messages to it, and every other hook is an empty virtual default.
 */
using UnityEngine;

public class Bluetooth
{
    protected Transform mTransform;

    public Bluetooth()
    {

    }

    public virtual void OnInit(Transform trans)
    {
        mTransform = trans;
    }

    public virtual void OnDestroy()
    {

    }

    public virtual void OnScanStart(string flag)
    {
        
    }

    public virtual void OnScanStop()
    {

    }

    public virtual void RequestBluetoothIsEnable()
    {

    }

    public virtual void OpenBlueTooch()
    {

    }
    
}
