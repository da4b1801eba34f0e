/*
 * Base for the platform location back ends: it stores the Transform from OnInit, and OpenGPS and
 * CloseGPS return true without doing anything.
 */
using UnityEngine;

public class Location
{
    public Location()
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
    public virtual bool OpenGPS()
    {
        return true;
    }

    public virtual bool CloseGPS()
    {
        return true;
    }

}
