/*
 * Fills one reward entry: it looks up the item's config by its id as a string, then shows the
 * config's name and its icon.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 获取的物品
/// </summary>
public class CatchDragonItem : MonoBehaviour
{
    public Image iconImage;
    public Text nameText;

    private jsondata_getCreature_data iconData;

    public void SetData(jsondata_getCreature_data _data)
    {
        iconData = _data;
        Data_Ball_Config data = CatchDragonLogicManager.Instance.mDictConfig[iconData.articleid.ToString()];
        SetIcon(data.icon);
        nameText.text = data.name;
    }

    private void SetIcon(string textureName)
    {
        // If the texture is not found, the previous sprite stays in place.
        Texture2D tex = SingletonBehaviour<ResourceManager>.Instance.GetResource<Texture2D>(ResourceSource.game, "icon/", textureName);
        if (tex != null)
        {
            iconImage.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0, 0));
        }
    }
}
