/*
 * One row of the warp list. Setting Index asks the owning list for the row's position, resets its
 * scale, names it by index, and fills it through the list's onInitializeItem callback.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class UIWarpContentItemQiQiu : MonoBehaviour
{
    private int index;

    private UIWarpContentQiQiu warpContent;

    private void OnDestroy()
    {
        this.warpContent = null;
    }

    public UIWarpContentQiQiu WarpContent
    {
        set
        {
            this.warpContent = value;
        }
    }

    public int Index
    {
        get
        {
            return this.index;
        }
        set
        {
            this.index = value;
            // WarpContent has to be set before Index, because this line uses it.
            base.transform.localPosition = this.warpContent.getLocalPositionByIndex(this.index);
            base.transform.localScale = Vector3.one;
            // Single-digit indexes get a leading zero, so 7 becomes "07" and 12 stays "12".
            base.gameObject.name = (this.index >= 10) ? (string.Empty + this.index) : ("0" + this.index);
            // Negative indexes move the row without calling the fill callback.
            if (this.warpContent.onInitializeItem != null && this.index >= 0)
            {
                this.warpContent.onInitializeItem(base.gameObject, this.index);
            }
        }
    }
}
