/*
 * Component on each list item that stores its data index. Setting Index moves the item to the
 * owner's cell position, resets its scale, renames the object and runs the owner's
 * onInitializeItem for indices of 0 or more.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class UIWarpContentItemBag : MonoBehaviour
{
    private int         index;
    private UIWarpContentBag  warpContent;

    void OnDestroy()
    {        
        warpContent = null;
    }

    public UIWarpContentBag WarpContent
    {
        set
        {
            warpContent = value;
        }
    }

    /// <summary>
    /// Item index
    /// </summary>
    public int Index
    {
        get
        {
            return index;
        }
        set
        {
            index = value;
            //更新位置
            transform.localPosition = warpContent.getLocalPositionByIndex(index);
            transform.localScale = Vector3.one;
            // Indices below 10 get a leading zero, so 7 becomes "07" while 12 stays "12".
            this.gameObject.name = ((index >= 10) ? string.Empty : "0") + index;
            if (warpContent.onInitializeItem != null && index >= 0)
            {
                warpContent.onInitializeItem(this.gameObject, index);
            }
        }
    }  
}
