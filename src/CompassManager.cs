/*
 * Picks a compass back end for the platform and holds the latest heading, which arrives as a
 * string through OnCompassUpdate and is read with GetDegree. StartCompass and StopCompass track
 * whether the sensor is running, so teardown stops it only when needed.
 */
using UnityEngine;

public class CompassManager : SingletonBehaviour<CompassManager>
{
    protected float mDegree = 0;
    protected Compass mCompass;
    protected bool mIsStart = false;
    protected override void DoInit()
    {
        RuntimePlatform platform = GameHelper.GetPlatform();
        if (platform == RuntimePlatform.Android)
        {
            mCompass = new Compass_Andorid();
        }
        else if (platform == RuntimePlatform.IPhonePlayer)
        {
            mCompass = new Compass_IOS();
        }
        else
        {
            mCompass = new Compass_PC();
        }
        mCompass.OnInit(transform);
    }

    protected override void DoDestory()
    {
        if (mIsStart)
        {
            StopCompass();
        }
        mCompass.OnDestroy();
    }

    public void OnCompassUpdate(string degree)
    {
        // When parsing fails, TryParse sets mDegree to 0, so bad input resets the heading to 0
        // instead of keeping the previous value.
        float.TryParse(degree, out mDegree);
    }

    public float GetDegree()
    {
        return mDegree;
    }

    public void StartCompass()
    {
        mIsStart = true;
        mCompass.OnStart();
    }
    public void StopCompass()
    {
        mIsStart = false;
        mCompass.OnStop();
    }
   
}
