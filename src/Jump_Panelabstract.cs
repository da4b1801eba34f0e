/*
 * Base for the UI panels: subclasses supply a one-time Init and a per-open panelInit, and Escape
 * key presses are routed to the overridable escOnClick.
 */
using UnityEngine;

public abstract class Jump_Panelabstract : MonoBehaviour
{
    public Jump_PanelName panelName;

    public abstract void panelInit();

    public abstract void Init();

    /// <summary>
    /// esc 事件触发
    /// </summary>
    public virtual void escOnClick()
    {
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            escOnClick();
        }
    }
}
