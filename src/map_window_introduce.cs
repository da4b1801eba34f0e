/*
 * Shows an introduction picture, loaded by name from the icon folder, and closes through its back
 * button. When the texture can't be loaded, the image keeps its previous sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class map_window_introduce : InstanceUI<map_window_introduce>
{
    public Image descImage;        // 简介图片
    public Button backButton;       //返回按钮

    protected override void DoStart()
    {
        backButton.onClick.AddListener(OnClickBackBtn);
    }

    #region 按钮事件

    void OnClickBackBtn()
    {
        UIManager.CloseUI(gameObject);
    }

    #endregion

    public void SetIcon(string picName)
    {
        Texture2D texture = SingletonBehaviour<ResourceManager>.Instance.GetResource<Texture2D>(ResourceSource.lobby, "icon/", picName);
        if (texture != null)
        {
            descImage.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
        }
    }
}
