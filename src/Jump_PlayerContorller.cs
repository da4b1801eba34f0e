/*
 * Drives the player: Update turns a press, hold and release into charge time, and Jump turns that
 * time into a launch velocity. OnCollisionEnter decides whether a landing counts. Landing on a new
 * floor collects its awards, advances the game a floor, adds one point and places the next award.
 * Landing off the top, or falling below y = -1, calls Death, which hands off to the game manager.
 */
using UnityEngine;

/// <summary>
/// 主角控制: 按住屏幕蓄力, 松开后跳向下一个地板, 蓄力越久跳得越远.
/// 落到新的地板上拿走地板上的奖励, 生成下一个地板并加分; 没有落到地板上就死亡
/// </summary>
public class Jump_PlayerContorller : MonoBehaviour
{
    [Header("每秒蓄力跳出的距离")]
    public float jumpPower = 4f;
    [Header("起跳的竖直速度")]
    public float jumpSpeed = 8f;

    private Rigidbody body;
    //正在蓄力
    private bool isCharge;
    //蓄力的时间
    private float chargeTime;
    //在空中(出生时从空中落下)
    private bool isAir = true;
    private bool isDead;
    //上一个落地特效
    private GameObject floorEffect;

    void Awake()
    {
        body = GetComponent<Rigidbody>();
        //跟随游戏根物体一起销毁
        transform.parent = Jump_GameManager.Instance.transform;
    }

    void Update()
    {
        if (isDead)
            return;
        //掉下地板
        if (transform.position.y < -1F)
        {
            Death();
            return;
        }
        // Input is ignored while airborne or while the game is not running, so a press in mid-air
        // never starts a charge.
        if (isAir || !Jump_GameManager.Instance.isGameing)
            return;
        if (Input.GetMouseButtonDown(0))
        {
            isCharge = true;
            chargeTime = 0;
        }
        else if (isCharge && Input.GetMouseButton(0))
        {
            chargeTime += Time.deltaTime;
        }
        if (isCharge && Input.GetMouseButtonUp(0))
        {
            isCharge = false;
            // Distance is charge seconds times jumpPower, e.g. holding 0.5 s with jumpPower 4
            // gives 2 units.
            Jump(chargeTime * jumpPower);
        }
    }

    /// <summary>
    /// 向下一个地板的方向起跳, 落回同样高度时水平走过 distance
    /// </summary>
    private void Jump(float distance)
    {
        Vector3 direction = Jump_GameManager.Instance.isLeft ? Vector3.right : Vector3.forward;
        // This is the time to rise and fall back to launch height, t = 2v/g. With jumpSpeed 8 and
        // gravity -9.81 it is about 1.63 s, so a horizontal speed of distance/t lands exactly
        // distance away.
        float flyTime = 2 * jumpSpeed / -Physics.gravity.y;
        body.velocity = direction * (distance / flyTime) + Vector3.up * jumpSpeed;
        isAir = true;
        Jump_GameManager.Instance.isJumping = true;
        Jump_GameManager.Instance.soundContorllerComponent.jump();
    }

    void OnCollisionEnter(Collision collision)
    {
        // Only counts while airborne and alive, and only against an active object from the pooled
        // "floor_prefab" table; awards and effects are ignored.
        if (!isAir || isDead || !SingletonTemplate<Jump_GamePool>.Instance.GetActiveObjectAll("floor_prefab").Contains(collision.gameObject))
            return;
        //中心没有落在地板上(踩到边缘或撞到侧面)就掉下去
        Bounds floor = collision.collider.bounds;
        Vector3 pos = transform.position;
        // Only the x and z of the player's pivot are tested against the floor's bounds. E.g. with
        // a floor spanning x 0 to 1, a pivot at x 1.2 dies even though the colliders touched.
        if (pos.x < floor.min.x || pos.x > floor.max.x || pos.z < floor.min.z || pos.z > floor.max.z)
        {
            Death();
            return;
        }
        isAir = false;
        body.velocity = Vector3.zero;
        Jump_GameManager.Instance.isJumping = false;
        //落回原来的地板
        if (!Jump_GameManager.Instance.isFristJump && collision.transform.position == Jump_GameManager.Instance.nowFloor)
            return;
        Landing(collision.transform.position);
    }

    /// <summary>
    /// 落到新的地板上
    /// </summary>
    private void Landing(Vector3 floorPos)
    {
        Jump_GameManager game = Jump_GameManager.Instance;
        //拿走这个地板上的奖励
        SingletonTemplate<Jump_GamePool>.Instance.GetActiveObjectAll("award").ForEach(a =>
        {
            // Awards are matched by exact float equality on x and z, which relies on them being
            // placed at a floor's x and z as done at the end of this method.
            if (a.transform.position.x == floorPos.x && a.transform.position.z == floorPos.z)
            {
                Jump_AwardAbstract award = a.GetComponent<Jump_AwardAbstract>();
                award.OpenAward();
                game.awardComponent.setUserAward(award.awardConfig.awardID);
            }
        });
        // Only one landing effect stays visible: the previous one goes back to the pool before a
        // new one is taken.
        if (floorEffect != null)
            floorEffect.SetActive(false);
        floorEffect = SingletonTemplate<Jump_GamePool>.Instance.InstantiatePoolObject<Transform>("floorEffect_prefab", transform.position, Quaternion.identity).gameObject;

        // game.nextFloor is read after this call to position the next award.
        game.NextFloor(floorPos);
        game.addScore(1);
        game.isFristJump = false;

        //下一个地板上放奖励
        Jump_AwardAbstract nextAward = game.awardComponent.GetAward();
        if (nextAward != null)
        {
            nextAward.transform.position = new Vector3(game.nextFloor.x, transform.position.y, game.nextFloor.z);
            nextAward.ShowAward();
        }
    }

    /// <summary>
    /// 死亡: 穿过地板掉下去, 一秒后判断复活
    /// </summary>
    private void Death()
    {
        isDead = true;
        GetComponent<Collider>().enabled = false;
        Jump_GameManager.Instance.isJumping = false;
        Jump_GameManager.Instance.PlayerDeath(1F);
        // The one-second destroy matches the one-second delay passed to PlayerDeath.
        Destroy(gameObject, 1F);
    }
}
