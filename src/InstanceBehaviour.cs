using UnityEngine;

/// <summary>
/// 逻辑组件实例: Awake 时设置 Instance, 销毁后为空; Start 时执行 DoStart
/// </summary>
public class InstanceBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance { get; private set; }

    void Awake()
    {
        Instance = this as T;
    }

    void Start()
    {
        DoStart();
    }

    void OnDestroy()
    {
        if (Instance == this as T)
            Instance = null;
    }

    protected virtual void DoStart() { }
}
