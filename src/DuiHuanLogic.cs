/*
 * Loads the exchange panel prefab and adds it to the top UI layer the first time only, keeping a
 * reference so later opens just refresh it through DuiHuanPanel.Open. DeleteShopUI closes it and
 * clears the reference, so the next open loads the prefab again.
 */
using UnityEngine;

public class DuiHuanLogic : InstanceBehaviour<DuiHuanLogic>
{
    private GameObject goDuihuan;

    public void OpenDuiHuanUI()
    {
        if (goDuihuan == null)
        {
            goDuihuan = ResourceManager.Instance.GetResource<GameObject>(ResourceSource.lobby, "prefab/shop/", "duihuanpanel", false);
            SingletonBehaviour<UIManager>.Instance.AddUI(goDuihuan, Anchor.Center_Center, UILayer.Top);
        }

        InstanceUI<DuiHuanPanel>.Instance.Open();
    }

    public void DeleteShopUI()
    {
        if (goDuihuan != null)
        {
            UIManager.CloseUI(goDuihuan);
            goDuihuan = null;
        }
    }
}
