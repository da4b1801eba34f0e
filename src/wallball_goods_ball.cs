/*
 * Base ball component holding a rigidbody and the map manager passed in OnInit. When the ball
 * leaves a trigger collider carrying a wallball_goods_way, it reports that tile to the manager. It
 * then adds the configured onewayaddscore to the main UI's score.
 */
using UnityEngine;


/// <summary>
/// 小球的基类，包含一般小球的必要属性
/// </summary>
public class wallball_goods_ball : MonoBehaviour
{
    /// <summary>
    /// 小球的刚体
    /// </summary>
    public Rigidbody mRigidbody;


    /// <summary>
    /// 游戏管理器
    /// </summary>
    protected WallBallMapManager mManager;
    /// <summary>
    /// Must run before the ball can exit a way trigger, because OnTriggerExit calls into mManager.
    /// </summary>
    public virtual void OnInit(WallBallMapManager manager)
    {
        mManager = manager;
    }
    void OnTriggerEnter(Collider other)
    {

    }
    /// <summary>
    /// solid的Box中的collider触发时，调用这个方法
    /// </summary>
    /// <param name="collider"></param>
    void OnTriggerExit(Collider collider)
    {
        wallball_goods_way way = collider.gameObject.GetComponent<wallball_goods_way>();
        if (way)
        {
            /// 将这个小球所对应的wall前进一节
            mManager.OnTileFall(way);
            InstanceUI<wallball_window_mainui>.Instance.SetScoreCount(SingletonBehaviour<WallBallConfigManager>.Instance.gameConfig.onewayaddscore);
        }
    }
}
