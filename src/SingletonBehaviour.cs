/*
 * Keeps a static Instance for a MonoBehaviour subclass: Awake stores it and then calls the DoInit
 * hook, and OnDestroy runs DoDestory and then clears it. DoUpdate, DoLateUpdate and DoFixedUpdate
 * run only when an owner calls the matching On method with a delta.
 */
using UnityEngine;

/// <summary>
/// 单例组件基类: Awake 时设置 Instance 并执行 DoInit(AddComponent 时立即执行);
/// 帧更新由拥有者手动调用 OnUpdate/OnLateUpdate/OnFixedUpdate
/// </summary>
public class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance { get; private set; }

    void Awake()
    {
        Instance = this as T;
        DoInit();
    }

    void OnDestroy()
    {
        DoDestory();
        // Clears Instance only if it still points at this object, so a newer instance stays
        // registered.
        if (Instance == this as T)
            Instance = null;
    }

    public void OnUpdate(float delta)
    {
        DoUpdate(delta);
    }

    public void OnLateUpdate(float delta)
    {
        DoLateUpdate(delta);
    }

    public void OnFixedUpdate(float delta)
    {
        DoFixedUpdate(delta);
    }

    protected virtual void DoInit() { }
    protected virtual void DoUpdate(float delta) { }
    protected virtual void DoLateUpdate(float delta) { }
    protected virtual void DoFixedUpdate(float delta) { }
    protected virtual void DoDestory() { }
}
