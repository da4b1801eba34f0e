using UnityEngine;

/// <summary>
/// 打开的界面实例(与 InstanceBehaviour 相同): Awake 时设置 Instance, 销毁后为空; Start 时执行 DoStart
/// </summary>
public class InstanceUI<T> : InstanceBehaviour<T> where T : MonoBehaviour
{
}
