using UnityEngine;

/// <summary>
/// mainui 内的界面单例: 同 InstanceBehaviour, 另外自己驱动 DoUpdate
/// </summary>
public class SingletonUI<T> : InstanceBehaviour<T> where T : MonoBehaviour
{
    void Update()
    {
        DoUpdate(Time.deltaTime);
    }

    protected virtual void DoUpdate(float delta) { }
}
