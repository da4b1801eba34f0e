/*
 * Deactivates each direct child of the panel; the panel itself and deeper descendants keep their
 * own active flags.
 */
using UnityEngine;

/// <summary>
/// 飞行红包的提示界面(每个红包的提示/倒计时), 每轮开始前隐藏全部
/// </summary>
public class FlyHBHintPanel : InstanceUI<FlyHBHintPanel>
{
    public void HideAllUI()
    {
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(false);
        }
    }
}
