/*
 * Keeps at most one scan window. Opening loads and attaches the window only when none is held,
 * then passes the role info to the scan panel. Deleting destroys the window and clears the
 * reference, so the next open loads it afresh.
 */
using UnityEngine;

public class MapRoleScanLogic : InstanceBehaviour<MapRoleScanLogic>
{
    GameObject mRoleScanGo;
    public void OpenMapRoleScanUI(MapRoleBaseInfo info)
    {
        if (mRoleScanGo == null)
        {
            mRoleScanGo = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.lobby, "prefab/shop/", "mrolescan");
            mRoleScanGo.transform.localPosition = Vector3.zero;
            SingletonBehaviour<UIManager>.Instance.AddUI(mRoleScanGo, Anchor.Center_Center, UILayer.Top);
        }
        InstanceUI<MapRoleScanPanel>.Instance.OpenMapRoleScan(info);
    }


    public void DeleteMapRoleScanUI()
    {
        if (mRoleScanGo != null)
        {
            Destroy(mRoleScanGo);
            mRoleScanGo = null;
        }
    }
}
