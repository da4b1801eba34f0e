/*
 * Holds a single in-game flag that OpcodeManager reads to decide whether to add or remove ExitGame
 * entries.
 */
using UnityEngine;
/// <summary>
/// 插件状态管理器
/// </summary>
public class PlugStateManager : SingletonBehaviour<PlugStateManager> {
    private bool m_IsInGame;
    public void OnInit()
    {
        m_IsInGame = false;
    }
    public void OnEnterGame()
    {
        m_IsInGame = true;
    }
    public void OnExitGame()
    {
        m_IsInGame = false;
    }
    public bool IsInGame()
    {
        return m_IsInGame;
    }
};
