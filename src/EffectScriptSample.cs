/*
 * An empty NcEffectBehaviour subclass whose Unity message methods all do nothing, including the
 * editor-only OnDrawGizmos.
 */
using UnityEngine;

public class EffectScriptSample : NcEffectBehaviour
{
    // Use this for initialization
    void Awake ()
    {
	
	}
	
	void Start()
    {
	
	}

    void Update ()
    {

	}

    void FixedUpdate()
    {

    }

    public void LateUpdate()
    {

    }

    // 유니티 Scene화면에서만 보여지는 실젝 재생시에는 보이지 않는다. 계산의 오차등으로 인해 실제위치와 조금 차이가 있을수 있으니 로직과는 조금 차이가 있을수 있다.
    void OnDrawGizmos()
    {

    }
}
