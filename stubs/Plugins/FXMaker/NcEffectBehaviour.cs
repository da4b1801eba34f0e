// Stand-in for FXMaker's effect base class and manager: effect speed and recursive activation, with no particles.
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
