/*
 * Keeps every opened UI under one persistent "mainui" root, registered by GameObject name. Opening
 * loads the prefab through ResourceManager, then AttachToManager reparents it, sets its anchors
 * from an Anchor value, places it at a sibling index and resets its position and scale. Closing
 * destroys the object and drops its registration, and the static wrappers forward only while the
 * singleton exists.
 */
using UnityEngine;
using System.Collections.Generic;
using System;



public class UIManager : SingletonBehaviour<UIManager>
{
    protected GameObject mMainUI;

    protected Dictionary<string, GameObject> mUIs = new Dictionary<string, GameObject>();

    protected override void DoInit()
    {
        mMainUI = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.plug, "prefab/ui/", "mainui",true);
        DontDestroyOnLoad(mMainUI);

        // mBaseLayer is read after these four panels are closed, so it records the root's child
        // count at that point.
        SingletonUI<DownProgressPanel>.Instance.Close();
        SingletonUI<LoadProgressPanel>.Instance.Close();
        SingletonUI<LoadingPanel>.Instance.Close();
        SingletonUI<NoticePanel>.Instance.Close();

        mBaseLayer = mMainUI.transform.childCount;
    }

    /// <summary>
    /// Child count of the root at init; Top-layer UIs use the current child count minus this as
    /// their sibling index.
    /// </summary>
    protected int mBaseLayer;
    /// <summary>
    /// T must be GameObject or a Component type, because the object to attach is taken from one of
    /// those two.
    /// </summary>
    public T OpenUI<T>(string name, ResourceSource loadfrom,Anchor anchor,UILayer uilayer = UILayer.Top, bool package_resource = false) where T:UnityEngine.Object
    {
        T asset = SingletonBehaviour<ResourceManager>.Instance.GetResource<T>(loadfrom, "prefab/ui/", name,package_resource);
        if (asset == null)
        {
            return null;
        }
        GameObject ui = null;
        if (typeof(T) == typeof(GameObject))
        {
            ui = asset as GameObject;
        }
        else
        {
            ui = (asset as Component).gameObject;
        }
        
        if (uilayer == UILayer.Top)
        {
            // The index is computed before the new UI is reparented. For example, with mBaseLayer
            // 3 and 5 children, the UI is attached and then moved to sibling index 2.
            AttachToManager(ui, anchor, mMainUI.transform.childCount - mBaseLayer);
        }
        else
        {
            // Index 0 puts the UI first among its siblings, so it draws behind the others.
            AttachToManager(ui, anchor, 0);
        }
        return asset;
    }

    /// <summary>
    /// Same as the overload above, but the caller gives the exact sibling index.
    /// </summary>
    public T OpenUI<T>(string name, ResourceSource loadfrom, Anchor anchor,int uilayer, bool package_resource = false) where T : UnityEngine.Object
    {
        T asset = SingletonBehaviour<ResourceManager>.Instance.GetResource<T>(loadfrom, "prefab/ui/", name,package_resource);
        if (asset == null)
        {
            return null;
        }
        GameObject ui = null;
        if (typeof(T) == typeof(GameObject))
        {
            ui = asset as GameObject;
        }
        else
        {
            ui = (asset as Component).gameObject;
        }

        AttachToManager(ui, anchor, uilayer);

        return asset;
    }

    public void AddUI(GameObject ui,Anchor anchor,UILayer uilayer = UILayer.Top)
    {
        if (uilayer == UILayer.Top)
        {
            AttachToManager(ui, anchor, mMainUI.transform.childCount - mBaseLayer);
        }
        else
        {
            AttachToManager(ui, anchor, 0);
        }
    }

    public void AddUI(GameObject ui, Anchor anchor, int layer)
    {
        AttachToManager(ui,anchor,layer);
    }

    protected void Close_UI(string name)
    {
        if (mMainUI == null)
        {
            return;
        }
        // A registered UI is removed from the dictionary even if its object is already destroyed,
        // which the Unity null check in the next test detects.
        if (mUIs.ContainsKey(name))
        {
            GameObject ui = mUIs[name];
            if (ui)
            {
                GameObject.Destroy(ui);
            }
            mUIs.Remove(name); 
            return;
        }
        // An unregistered name falls back to a direct child of the root with that name.
        Debug.LogError("关闭UI:" + name + "失败");
        Transform trans = mMainUI.transform.Find(name);
        if (trans == null)
        {
            return;
        }
        GameObject.Destroy(trans.gameObject); 
    }

    protected void Close_UI(GameObject ui)
    {
        if (mMainUI == null || ui == null)
        {
            return;
        }
        // The object is destroyed even when no registration matches its name.
        if (mUIs.ContainsKey(ui.name))
        {
            mUIs.Remove(ui.name);
        }
        else
        {
            Debug.LogError("run here");
        }
        GameObject.Destroy(ui);
    }

    protected void OnRelease_UI()
    {
        // Values are copied out first because Close_UI removes entries from mUIs, and changing a
        // dictionary while enumerating its keys throws.
        List<GameObject> uis = new List<GameObject>();
        foreach(string name in mUIs.Keys)
        {
            uis.Add(mUIs[name]);
        }
        for (int i = 0; i < uis.Count; i++)
        {
            Close_UI(uis[i]);
        }
        mUIs.Clear();
    }
    

    protected void AttachToManager(GameObject ui, Anchor anchor, int layer)
    {
        if (ui == null)
        {
            Debug.LogError("UI Is Null");
            return;
        }
        // A duplicate name keeps the first registration, but the new object is still attached
        // below.
        if (mUIs.ContainsKey(ui.name))
        {
            Debug.LogError("已经存在了UI:" + ui.name);
        }
        else
        {
            mUIs.Add(ui.name, ui);
        }
        
        ui.transform.SetParent(mMainUI.transform);
        RectTransform rect = ui.GetComponent<RectTransform>();
        Vector2 amin = Vector2.zero;
        Vector2 amax = Vector2.zero;
        // Point anchors set min and max to the same corner or edge midpoint; any Anchor not listed
        // leaves both at (0,0).
        if (anchor == Anchor.Top_Left)
        {
            amin = new Vector2(0,1);
            amax = amin;
        }
        else if (anchor == Anchor.Left_Center)
        {
            amin = new Vector2(0, 0.5f);
            amax = amin;
        }
        else if (anchor == Anchor.Left_Bottom)
        {
            amin = new Vector2(0, 0);
            amax = amin;
        }
        else if (anchor == Anchor.Center_Top)
        {
            amin = new Vector2(0.5f, 1);
            amax = amin;
        }
        else if (anchor == Anchor.Center_Center)
        {
            amin = new Vector2(0.5f, 0.5f);
            amax = amin;
        }
        else if (anchor == Anchor.Center_Bottom)
        {
            amin = new Vector2(0.5f, 0);
            amax = amin;
        }
        else if (anchor == Anchor.Right_Top)
        {
            amin = new Vector2(1, 1);
            amax = amin;
        }
        else if (anchor == Anchor.Right_Center)
        {
            amin = new Vector2(1, 0.5f);
            amax = amin;
        }
        else if (anchor == Anchor.Right_Bottom)
        {
            amin = new Vector2(1, 0);
            amax = amin;
        }
        else if (anchor == Anchor.Full_Screen)
        {
            // Stretch anchors span the parent between min and max, and a zero sizeDelta makes the
            // rect exactly that span; Full_Screen fills the whole parent.
            amin = new Vector2(0, 0);
            amax = new Vector2(1, 1);
            rect.sizeDelta = Vector2.zero;
        }
        else if (anchor == Anchor.Top_Horizontal_Full_Screen)
        {
            amin = new Vector2(0, 1);
            amax = new Vector2(1, 1);
            rect.sizeDelta = Vector2.zero;
        }
        else if (anchor == Anchor.Center_Horizontal_Full_Screen)
        {
            amin = new Vector2(0, 0.5f);
            amax = new Vector2(1, 0.5f);
            rect.sizeDelta = Vector2.zero;
        }

        rect.anchorMin = amin;
        rect.anchorMax = amax;

        rect.SetSiblingIndex(layer);

        // Runs after SetParent so the UI sits on its anchor point at unit scale, whatever
        // transform it had before.
        rect.anchoredPosition = Vector3.zero;
        rect.localScale = Vector3.one;
    }

    public static void CloseUI(string name)
    {
        if (SingletonBehaviour<UIManager>.Instance)
        {
            SingletonBehaviour<UIManager>.Instance.Close_UI(name);
        }
    }

    public static void CloseUI(GameObject ui)
    {
        if (SingletonBehaviour<UIManager>.Instance)
        {
            SingletonBehaviour<UIManager>.Instance.Close_UI(ui);
        }
    }

    public static void OnReleaseUI()
    {
        if (SingletonBehaviour<UIManager>.Instance)
        {
            SingletonBehaviour<UIManager>.Instance.OnRelease_UI();
        }
    }
}
