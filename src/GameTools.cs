/*
 * Click helpers that read the left mouse button and its position, and ask the current EventSystem
 * whether that point lies over UI.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 点击相关的工具方法
/// </summary>
public class GameTools
{
    /// <summary>
    /// 本帧是否按下了屏幕
    /// </summary>
    public static bool IsClickDownScreen()
    {
        // True only in the frame the button goes down, not while it is held.
        return Input.GetMouseButtonDown(0);
    }

    /// <summary>
    /// 点击位置是否在UI上
    /// </summary>
    public static bool IsClickOnUI()
    {
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        eventData.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> results = new List<RaycastResult>();
        // Any raycaster hit counts, including graphics that are not interactive;
        // EventSystem.current must not be null here.
        EventSystem.current.RaycastAll(eventData, results);
        return results.Count > 0;
    }

    /// <summary>
    /// 点击的屏幕位置
    /// </summary>
    public static Vector3 GetClickScreenPoint()
    {
        // The z of mouse position is 0, so only x and y carry the point.
        return Input.mousePosition;
    }
}
