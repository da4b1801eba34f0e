using UnityEngine;

public struct MapVector
{
    public MapVector(double x, double y)
    {
        this.x = x;
        this.y = y;
    }

    public double x;
    public double y;

    public Vector2 ToVector2()
    {
        return new Vector2((float)x, (float)y);
    }

    public Vector3 ToVector3()
    {
        return new Vector3((float)x, (float)y, 0);
    }
}

public class MapNavigation
{

    protected MapManager mMapManager;
    public bool mPreEnableMoveMap = false;
    public bool mPreEnableZoomMap = false;
    public bool mPreEnableRotationMap = true;
    public bool mPreRotationMapByCompass = true;
    public bool mNavigating = false;
    public MapNavigation() { }

    public void OnInit(MapManager manager)
    {
        mMapManager = manager;
    }

    public void StartNavigation(LocationCoor start, LocationCoor end)
    {
        mPreEnableMoveMap = mMapManager.mMapTouch.mEnableMoveMap;
        mPreEnableZoomMap = mMapManager.mMapTouch.mEnableZoomMap;
        mPreEnableRotationMap = mMapManager.mMapTouch.mEnableRotationMap;
        mPreRotationMapByCompass = mMapManager.mMapTouch.mRotationMapByCompass;
        mMapManager.mMapTouch.mEnableMoveMap = false;
        mMapManager.mMapTouch.mEnableZoomMap = true;
        mMapManager.mMapTouch.mEnableRotationMap = false;
        mMapManager.mMapTouch.mRotationMapByCompass = false;

        mNavigating = true;
    }

    public void StopNavigation()
    {
        mMapManager.mMapTouch.mEnableMoveMap = mPreEnableMoveMap;
        mMapManager.mMapTouch.mEnableZoomMap = mPreEnableZoomMap;
        mMapManager.mMapTouch.mEnableRotationMap = mPreEnableRotationMap;
        mMapManager.mMapTouch.mRotationMapByCompass = mPreRotationMapByCompass;

        mNavigating = false;
    }

    public void OnUpdate(float deltaTime)
    {

    }
}
