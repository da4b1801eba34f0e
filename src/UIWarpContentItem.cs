/*
 * Each pooled list item stores its index. Setting Index moves it to the position its UIWarpContent
 * computes for that index, resets its scale, renames it and runs the item-initialization callback.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class UIWarpContentItem : MonoBehaviour {
	
	private int index;
	private UIWarpContent warpContent;
	
	private void OnDestroy(){
		warpContent = null;
	}
	public UIWarpContent WarpContent{
		set{warpContent = value;}
	}
	public int Index{
		get{return index;}
		set{
			index = value;
			transform.localPosition = warpContent.getLocalPositionByIndex(index);
			transform.localScale = Vector3.one;
			// Pads one-digit indices with a zero, so index 7 gets the name "07" and index 12 gets
			// "12".
			name = index>=10?string.Empty+index:"0" + index;
			
			if (warpContent.onInitializeItem!= null && index >= 0)
			{
				warpContent.onInitializeItem(this, index);
			}
		}
	}
}
