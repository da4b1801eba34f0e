/*
 * Shows one reward on the result panel; Init sets its sprite and its text together.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 结算面板上的奖励图标
/// </summary>
public class Jump_AwardIcon : MonoBehaviour
{
    public Image icon;
    public Text info;

    public void Init(Sprite sprite, string text)
    {
        icon.sprite = sprite;
        info.text = text;
    }
}
