/*
 * Links an effect object to a host, so speed changes and activation on the host are passed on to
 * the linked object through NsEffectManager.
 */
using UnityEngine;

public class NcDetachObject : NcEffectBehaviour
{
	public GameObject			m_LinkGameObject = null;

	public static NcDetachObject Create(GameObject  parentObj, GameObject linkObject)
    {
        NcDetachObject coDetachObject = parentObj.AddComponent<NcDetachObject>();
        coDetachObject.m_LinkGameObject = linkObject;
        return coDetachObject;
    }

    public override void OnUpdateEffectSpeed(float fSpeedRate, bool bRuntime)
	{
		// Speed is passed on only for runtime changes.
		if (bRuntime)
			NsEffectManager.AdjustSpeedRuntime(m_LinkGameObject, fSpeedRate);
	}

	public override void OnSetActiveRecursively(bool bActive)
	{
		if (m_LinkGameObject != null)
            NsEffectManager.SetActiveRecursively(m_LinkGameObject, bActive);
	}

}
