/*
 * Destroys its whole GameObject as soon as Awake runs, so the object never stays in the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class NcDontActive : NcEffectBehaviour
{
	// Use this for initialization
	void Awake()
    {
        // 아무 기능 없는 오브젝트 활성화 시점을 알기 위해 쓰는 스크립트다. 
        //좀더 효율을 중요시한다면 Destroy(gameObject)를 사용하자.
        Destroy(gameObject);
	}

	void OnEnable () {
	
	}
}
