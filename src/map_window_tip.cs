/*
 * Builds a vertical list of banners from an array of IDs, loading one prefab per known ID and
 * giving each banner its ID and this window. getbanner_name maps IDs to prefab names. An unknown
 * ID closes the whole window and stops the loop, and banners already added stay in place.
 */
using UnityEngine;
using UnityEngine.UI;

public class map_window_tip : InstanceUI<map_window_tip>
{
    public Animator animatorComponent;

    public AnimationClip off_animation;

    public Transform banner_view;


    public void init(int[] bannerArray)
    {
        Debug.Log(bannerArray);
        banner_view.GetComponent<VerticalLayoutGroup>().enabled = true;
        // Each banner takes 450 units of height, so 3 IDs give 1350. Banners are sized 519 by 445,
        // which leaves a 5-unit gap between them.
        banner_view.GetComponent<RectTransform>().sizeDelta = new Vector2(0, bannerArray.Length * 450);
        if (bannerArray.Length == 1)//弹幕个数等于1的时候，将弹幕定位到中间
        {
            RectTransform wRectTransform = transform as RectTransform;
            wRectTransform.anchoredPosition = new Vector3(0, -250, 0);
        }
        foreach (int bannerId in bannerArray)
        {
            string name = getbanner_name(bannerId);
            if (name == null)
            {
                UIManager.CloseUI(gameObject);
                return;
            }
            GameObject banner = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.lobby, "prefab/ui/", name);

            banner.transform.parent = banner_view;
            banner.GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 0, 0);
            banner.GetComponent<RectTransform>().sizeDelta = new Vector2(519, 445);
            banner.GetComponent<RectTransform>().localScale = Vector3.one;
            banner.GetComponent<map_window_tip_banner>().init(this, bannerId);
        }
    }

    public string getbanner_name(int i)
    {
        // Returns null for any ID other than 1, 2 or 3, and init treats that as a reason to close
        // the window.
        string name = null;
        switch(i)
        {
            case 1:
                name = "map_window_tip_banner_hb";
                break;
            case 2:
                name = "map_window_tip_banner_gunxueqiu";
                break;
            case 3:
                name = "map_window_tip_banner_garteria";
                break;
        }
        return name;
    }
    public void button_exit()
    {
        UIManager.CloseUI(gameObject);
        
    }
}
