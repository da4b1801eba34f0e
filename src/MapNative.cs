/*
 * Base map backend that platform subclasses override; most operations are virtual no-ops or fixed
 * defaults. It also provides an animated move that every subclass inherits. MoveToLatLngAnimation
 * stores a start and an end coordinate and resets the blend factor to 0. Each later OnUpdate call
 * then blends toward the end and pushes the result through the overridable MoveToLatLng, stopping
 * once the factor reaches 1. The owner must call OnUpdate every frame with the frame time, or the
 * animation never advances.
 */
using DG.Tweening;
using UnityEngine;

public class MapNative
{
    protected Transform mTransform;

    protected bool mMoveAnimating = false;
    /// <summary>
    /// Blend factor of the move animation: 1 means idle or finished, 0 means just started, and
    /// OnUpdate raises it by three times the frame time.
    /// </summary>
    protected float mMoveCurrentFactor = 1f;
    protected LocationCoor mMoveDes;
    protected LocationCoor mCurrentDes;

    public virtual void OnInit(Transform trans, int cameraDegree, int mapRotationDegree, int zoom)
    {
        mTransform = trans;
    }

    public virtual void OnDestroy() { }
    public virtual void SetMapSize(int wight, int height) { }
    //Camera degree
    public virtual float GetRotationMapCamera() { return 60f; }
    public virtual void RotationMapCamera(float degree) { }
    //Rotation degree
    public virtual float GetRotationMap() { return 200f; }
    public virtual void RotationMap(float degree) { }
    //Move
    public virtual void MoveToLatLng(double latitude, double longitude) { }
    public virtual void SetPointToMapCenter(int px, int py) { }
    public virtual void MoveMap(float xPixel, float yPixel) { }
    //Zoom
    public virtual void ZoomMap(float amount) { }
    /// <summary>
    /// The touch point is made the map center first, so the zoom that follows happens around it.
    /// </summary>
    public virtual void ZoomMap(float amount, int px, int py)
    {
        SetPointToMapCenter(px, py);
        ZoomMap(amount);
    }
    //ConvertToLocation
    public virtual LocationCoor FromScreenToLocation(int px, int py) { return default(LocationCoor); }
    public virtual Vector3 FromLocationToScreen(double latitude, double longitude) { return default(Vector3); }
    //Navigaiton
    public virtual void StartNavigation(double start_latitude, double start_longitude,
        double end_latitude, double end_longitude) { }

    public virtual void StopNavigation()
    { }
    public void OnUpdate(float delta)
    {
        if (!mMoveAnimating)
            return;

        // mCurrentDes is overwritten with each result, so each step blends from the last point
        // shown rather than the original start. Coordinates are scaled by 1000 for the float lerp
        // and back by 0.001 afterwards. At 0.1 s per frame the factor runs 0, 0.3, 0.6, 0.9, 1.2,
        // and Mathf.Lerp clamps it at 1, so the fifth call lands on the target.
        float tmpLongitude = Mathf.Lerp((float)(mCurrentDes.longitude * 1000), (float)(mMoveDes.longitude * 1000), mMoveCurrentFactor);
        float tmpLatitude = Mathf.Lerp((float)(mCurrentDes.latitude * 1000), (float)(mMoveDes.latitude * 1000), mMoveCurrentFactor);
        mCurrentDes = new LocationCoor(tmpLatitude * 0.001, tmpLongitude * 0.001);
        MoveToLatLng(mCurrentDes.latitude, mCurrentDes.longitude);

        // The step run at a factor of 1 or more has already placed the map exactly on mMoveDes
        // before the animation stops.
        if (mMoveCurrentFactor >= 1f)
            StopMoveAnimation();
        else
            mMoveCurrentFactor += delta * 3f;
    }

    public void StopMoveAnimation()
    {
        mMoveAnimating = false;
        mMoveCurrentFactor = 1f;
    }

    public void MoveToLatLngAnimation(LocationCoor lastloction, LocationCoor location)
    {
        // When both coordinates are exactly equal it returns early, leaving any running animation
        // as it was.
        if (lastloction.latitude == location.latitude && lastloction.longitude == location.longitude)
        {
            Debug.LogError("Sam");
            return;
        }

        Debug.LogError("Dis");
        mMoveAnimating = true;
        mMoveCurrentFactor = 0;
        mMoveDes = new LocationCoor(location);
        mCurrentDes = new LocationCoor(lastloction);
    }
}
