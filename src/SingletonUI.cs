using UnityEngine;

/// <summary>
/// mainui 内的界面单例: Awake 时设置 Instance, 自己驱动 DoStart/DoUpdate
/// </summary>
public class SingletonUI<T> : MonoBehaviour where T : MonoBehaviour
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

    void Update()
    {
        DoUpdate(Time.deltaTime);
    }

    void OnDestroy()
    {
        if (Instance == this as T)
            Instance = null;
    }

    protected virtual void DoStart() { }
    protected virtual void DoUpdate(float delta) { }
}
