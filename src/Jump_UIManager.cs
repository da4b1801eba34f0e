/*
 * Collects every Jump_Panelabstract under this object once, inactive ones included, then opens or
 * closes panels by Jump_PanelName. Opening moves the panel to the last sibling so it draws on top,
 * and calls panelInit every time. init must run first, or panels is null.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 跳一跳的UI管理: 管理画布下所有的面板(Jump_Panelabstract), 按面板名打开和关闭
/// </summary>
public class Jump_UIManager : MonoBehaviour
{
    private List<Jump_Panelabstract> panels;

    /// <summary>
    /// 找到所有面板并初始化
    /// </summary>
    public void init()
    {
        panels = new List<Jump_Panelabstract>(GetComponentsInChildren<Jump_Panelabstract>(true));
        panels.ForEach(p => p.Init());
    }

    /// <summary>
    /// 打开面板, 关闭其他面板
    /// </summary>
    public void selectPanelcloseOthen(Jump_PanelName panelName)
    {
        panels.ForEach(p =>
        {
            if (p.panelName != panelName)
                p.gameObject.SetActive(false);
        });
        selectPanel(panelName, true);
    }

    /// <summary>
    /// 在最上层打开面板, 或关闭面板
    /// </summary>
    public void selectPanel(Jump_PanelName panelName, bool isOpen)
    {
        // If no panel has this name, panel is null and panel.gameObject throws a
        // NullReferenceException.
        Jump_Panelabstract panel = getJump_Panel<Jump_Panelabstract>(panelName);
        panel.gameObject.SetActive(isOpen);
        if (isOpen)
        {
            panel.transform.SetAsLastSibling();
            panel.panelInit();
        }
    }

    /// <summary>
    /// 按面板名取面板
    /// </summary>
    public T getJump_Panel<T>(Jump_PanelName panelName) where T : Jump_Panelabstract
    {
        // Find returns the first panel with the name, and the as-cast gives null when that panel
        // is not a T.
        return panels.Find(p => p.panelName == panelName) as T;
    }
}
