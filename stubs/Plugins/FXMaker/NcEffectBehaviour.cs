// Stand-in for FXMaker's effect base class, its manager and its UV scroller: effect speed, recursive activation and the
// scroll offset, with no particles or textures.
using UnityEngine;

public class NcEffectBehaviour : MonoBehaviour
{
    public virtual void OnUpdateEffectSpeed(float fSpeedRate, bool bRuntime) { }
    public virtual void OnSetActiveRecursively(bool bActive) { }
}

public static class NsEffectManager
{
    public static void AdjustSpeedRuntime(GameObject target, float fSpeedRate)
    {
        foreach (NcEffectBehaviour e in target.GetComponentsInChildren<NcEffectBehaviour>(true)) e.OnUpdateEffectSpeed(fSpeedRate, true);
    }
    public static void SetActiveRecursively(GameObject target, bool bActive)
    {
        foreach (NcEffectBehaviour e in target.GetComponentsInChildren<NcEffectBehaviour>(true)) e.OnSetActiveRecursively(bActive);
        target.SetActive(bActive);
    }
}

// FXMaker's texture scroller: the offset moves by the scroll speed each frame (there is no texture to move).
public class NcUvAnimation : NcEffectBehaviour
{
    public float m_fScrollSpeedX = 1f;
    public float m_fOffsetX;

    void Update() { m_fOffsetX += m_fScrollSpeedX * Time.deltaTime; }
}
