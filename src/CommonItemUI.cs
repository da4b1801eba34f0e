/*
 * Fills one item slot from an ItemGroup. The icon texture named by the item's bag_icon is looked
 * up in game resources first, then in lobby resources, and turned into a sprite. The count, name
 * and description texts are each set only when that field is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommonItemUI : MonoBehaviour {
    public Image icon;
    public Text num;
    public Text itemName;
    public Text desc;

    public void InitData(ItemGroup data)
    {
        Texture2D itemIcon = SingletonBehaviour<ResourceManager>.Instance.GetResource<Texture2D>(ResourceSource.game, "icon/", data.item.bag_icon);
        if (null == itemIcon )
        {
            itemIcon = SingletonBehaviour<ResourceManager>.Instance.GetResource<Texture2D>(ResourceSource.lobby, "icon/", data.item.bag_icon);
        }

        // With no texture in either source, the icon keeps whatever sprite it already had.
        if( itemIcon != null)
            icon.sprite = Sprite.Create(itemIcon, new Rect(0, 0, itemIcon.width, itemIcon.height), new Vector2(0, 0));


        if (num!=null)
        {
            num.text = data.num.ToString();
        }

        if (itemName != null)
        {
            itemName.text = data.item.bag_name;
        }

        if (desc != null)
        {
            desc.text = data.item.bag_desc;
        }
    }
}
