/*
 * Base for the platform compass back ends: it stores the Transform from OnInit and leaves the
 * other hooks empty.
 */
using UnityEngine;

public class Compass
{
    public Compass()
    {

    }

    protected Transform mTransform;
    public virtual void OnInit(Transform trans)
    {
        mTransform = trans;
    }
    public virtual void OnDestroy()
    {

    }
    public virtual void OnStart()
    {

    }
    public virtual void OnStop()
    {

    } 

}
