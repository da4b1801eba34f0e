/*
 * Turns touch input into pan, pinch zoom and rotation on the manager's backend, or drives rotation
 * from the compass every frame. OnUpdate is called by its owner each frame: it applies compass
 * rotation first, then sends one-finger touches to pan or finger rotation and two-finger touches
 * to zoom. A one-finger gesture only begins when the first touch misses both UI and colliders on
 * the MapObject layer, and it stays active until all touches end. OnInit and OnRelease start and
 * stop the compass when rotation is enabled.
 */
using UnityEngine;

public class MapTouch : MonoBehaviour
{
    protected MapManager mMapManager;

    public bool mEnableMoveMap = false;
    public bool mEnableZoomMap = false;
    public bool mEnableRotationMap = true;
    public bool mIsOperateMaping = false;
    public bool mRotationMapByCompass = true;

    /// <summary>
    /// Shared between gestures: the last pan position, the rotation start point, or the first pinch
    /// finger.
    /// </summary>
    protected Vector2 mTouchOnePoint = new Vector2();
    protected Vector2 mTouchTwoPoint = new Vector2();
    protected float mMapDegree;

    private float degree;
    private float totledegree;
    private int waitTime;

    public MapTouch() { }

    public void OnInit(MapManager manager)
    {
        mMapManager = manager;

        if (mEnableRotationMap)
            OpenCompass(true);
    }

    public void EnableRotationByCompass(bool enable)
    {
        mRotationMapByCompass = enable;
    }

    public void OnUpdate(float deltaTime)
    {
        if (mEnableRotationMap && mRotationMapByCompass)
            RotationMapByCompass(deltaTime);

        if (Input.touchCount <= 0)
        {
            mIsOperateMaping = false;
            return;
        }

        if (!mIsOperateMaping)
            mIsOperateMaping = IsClickMap(Input.GetTouch(0).position);
        else
            mIsOperateMaping = Input.touchCount > 0;

        // Two-finger input reaches TouchTwo whether or not a one-finger gesture has begun.
        if (mIsOperateMaping && Input.touchCount == 1)
            TouchOne(Input.GetTouch(0).phase, Input.GetTouch(0).position);
        else if (Input.touchCount == 2)
            TouchTwo(Input.GetTouch(0).phase, Input.GetTouch(0).position, Input.GetTouch(1).phase, Input.GetTouch(1).position);
    }

    protected void TouchOne(TouchPhase type, Vector2 pos)
    {
        if (mEnableMoveMap)
            MoveMap(type, pos);
        else if (mEnableRotationMap && !mRotationMapByCompass)
            RotationMapByFinger(type, pos);

        mIsOperateMaping = true;
    }

    protected void TouchTwo(TouchPhase type1, Vector2 pos1, TouchPhase type2, Vector2 pos2)
    {
        mIsOperateMaping = true;
        if (!mEnableZoomMap) return;

        if (type1 == TouchPhase.Moved && type2 == TouchPhase.Moved)
        {
            float amount;
            Vector2 diff = pos2 - pos1;
            // The ratio of the current to the previous finger distance, minus one: fingers going
            // from 200 to 220 px apart give 0.1, which is applied as a relative zoom.
            amount = diff.magnitude / (mTouchTwoPoint - mTouchOnePoint).magnitude - 1f;

            // 过滤
            if (Mathf.Abs(amount) < 0.3f)
            {
                Vector2 anchor = (pos2 + pos1) * 0.5f;
                mMapManager.mMapNative.ZoomMap(amount, (int)anchor.x, (int)anchor.y);
            }
        }

        // Stored on every phase, including Began, so the next Moved frame measures against this
        // frame.
        mTouchOnePoint = pos1;
        mTouchTwoPoint = pos2;
    }

    protected void RotationMapByFinger(TouchPhase type, Vector2 pos)
    {
        if (type == TouchPhase.Began)
        {
            mTouchOnePoint = pos;
            mMapDegree = mMapManager.mMapNative.GetRotationMap();
        }
        else if (type == TouchPhase.Moved)
        {
            // Horizontal drag maps one pixel to one degree: starting at 90° and dragging 30 px
            // right gives 120°.
            mMapManager.mMapNative.RotationMap(mMapDegree + pos.x - mTouchOnePoint.x);
        }
    }

    protected void RotationMapByCompass(float deltaTime)
    {
        // Sets rotation from the compass heading every frame, so finger rotation only runs when
        // mRotationMapByCompass is false.
        mMapDegree = CompassManager.Instance.GetDegree();
        mMapManager.mMapNative.RotationMap(mMapDegree);
    }

    protected void MoveMap(TouchPhase type, Vector2 pos)
    {
        // Flips y against the manager's map height, so the stored and current points share the
        // same axis.
        pos.y = mMapManager.mMapHeight - pos.y;

        if (type == TouchPhase.Moved)
        {
            // The previous position minus the current one is the pan offset: moving from (100,
            // 500) to (120, 480) pans by (-20, 20).
            mTouchOnePoint -= pos;
            Debug.LogError(mTouchOnePoint);
            mMapManager.mMapNative.MoveMap(mTouchOnePoint.x, mTouchOnePoint.y);
        }

        mTouchOnePoint = pos;
    }

    bool IsClickMap(Vector2 pos)
    {
        if (GameTools.IsClickOnUI())
            return false;

        return !IsClickMapCharacter(pos);
    }

    bool IsClickMapCharacter(Vector2 pos)
    {
        if (!UnityEngine.Camera.main)
            return false;

        Ray ray = UnityEngine.Camera.main.ScreenPointToRay(pos);
        // Casts up to 10000 units against the MapObject layer only; a hit means the touch landed
        // on a map object rather than the map.
        if (Physics.Raycast(ray, 10000, 1 << LayerMask.NameToLayer("MapObject")))
            return true;

        return false;
    }

    void OpenCompass(bool open)
    {
        if (open)
        {
            if (CompassManager.Instance)
                CompassManager.Instance.StartCompass();
        }
        else
        {
            if (CompassManager.Instance)
                CompassManager.Instance.StopCompass();
        }
    }

    public void OnRelease()
    {
        // Stops the compass under the same flag OnInit used to start it.
        if (mEnableRotationMap)
            OpenCompass(false);
    }
}
