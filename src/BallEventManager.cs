/*
 * Drives one thrown ball. While the creature is on screen, a single touch that lands on the ball
 * lets the player drag it. On release, the last drag delta becomes a launch velocity aimed toward
 * the creature's side of the scene. Entering the creature's trigger rolls a catch check against
 * the creature's capture difficulty, which leads to either a deflection or a capture effect;
 * landing on the ground counts as a miss. Each miss raises CatchDragonLogicManager.defendCount and
 * either adds a new ball or, once EscapeTrigger is reached, plays the escape cloud and destroys
 * the ball.
 */
using System;
using UnityEngine;

/// <summary>
/// 球体的碰撞事件
/// </summary>
public class BallEventManager : MonoBehaviour
{
    public GameObject _target;//龙体
    public bool isPanel = true;//判断是否生成碰撞面板
    public float desBall;//漂浮物大小
    /// <summary>
    /// Lets only the first trigger contact of a throw decide the outcome; IsAgainAddBall re-arms it
    /// for the next throw.
    /// </summary>
    private bool isOnTrigger = true;//判断球体移动过程中的防御情况
    private bool isConlions = true;//判断球体碰撞事件
    /// <summary>
    /// Cleared after the velocity is applied so one release launches once; IsAgainAddBall sets it
    /// back after a miss.
    /// </summary>
    private bool isThrow = true;//判断是否可以投掷
    public bool isLand = false;//判断是否触地
    /// <summary>
    /// Set from outside this class; the next collision then plays the success cloud after 0.5 s and
    /// opens the success panel after 1 s, once.
    /// </summary>
    public bool isShowSuccessPanel;
    private bool IsClickBallFlag = false;//判断是否点击了球
    private bool isPlayAnimator = true;//判断是否播放投球动画
    private bool isTarget = true;//是否开启碰撞
    private bool isLeaveScreen = false;//判断滑动结束之后是否离开屏幕
    private float speed = 0.009f;//设置速度
    public float catchDifficulty;//捕获难度
    /// <summary>
    /// Holds the touch's deltaPosition from the latest Moved frame, so the flick is the movement in
    /// pixels since the previous frame, not the whole drag.
    /// </summary>
    Vector2 last_Pos;//记录无论在移动过程中的最后一帧的位置
    Vector2 start_Screen;//鼠标点下时的位置
    Vector2 leave_Screen;//鼠标离开屏幕时的位置
    private Rigidbody body;
    private Animator mTarget_Animator;
    private Animator mBall_Animator;
    Vector2 p1;
    Vector2 p2;

    private void Start()
    {
        DoStart();
    }
    private void Update()
    {
        DoUpdata();
    }
    private void DoStart()
    {
        Input.multiTouchEnabled = true;
        body = gameObject.GetComponent<Rigidbody>();
        // The ball hovers in place until launch turns gravity on.
        body.useGravity = false;
        _target = SingletonBehaviour<CatchDragonLogicManager>.Instance.target;
        mTarget_Animator = _target.GetComponentInChildren<Animator>();
        mBall_Animator = gameObject.GetComponent<Animator>();
        // Compared against the rolled catch rate in CheckDenfend; a higher difficulty makes
        // deflection more likely.
        catchDifficulty = Singleton<GlobalDataManager>.Instance.GetCurrentEnterSceneInfo<MapRoleInfo_Dragon>().capturedifficulty;
    }

    private void DoUpdata()
    {
        DoUpdataMobile();
    }

    /// <summary>
    /// Mouse variant of the drag and throw: the flick vector is the whole drag from press (p1) to
    /// release (p2), the non-AR vector is not scaled by 5, and short vectors are raised to 500.
    /// </summary>
    private void UpdatePC()
    {
        if (SingletonBehaviour<CatchDragonLogicManager>.Instance.CheckTargetInScreen(SingletonBehaviour<CatchDragonLogicManager>.Instance.target))//龙出现在屏幕内
        {
            if (Input.GetMouseButtonDown(0))
            {
                SingletonBehaviour<CatchDragonLogicManager>.Instance.isThrow = false;
                if (IsClickBall())//判断是否点中球体
                {
                    Debug.LogError("点下鼠标");
                    for (int i = 0; i < SingletonBehaviour<CatchDragonLogicManager>.Instance.userData.result.Count; i++)//操作的地方也要改变
                    {
                        SingletonBehaviour<CatchGamePanel>.Instance.goBallList[i].GetComponent<CatchBallItem>().isSelect = false;
                    }
                    IsClickBallFlag = true;

                    p1 = Input.mousePosition;
                    Debug.LogError("3333333" + p1);
                    SingletonBehaviour<CatchDrangonEffectManager>.Instance.PlayFly(gameObject);//球体飞舞的特效
                    SingletonBehaviour<CatchDrangonEffectManager>.Instance.playTargetAimEf(SingletonBehaviour<CatchDragonLogicManager>.Instance.target);
                    SingletonBehaviour<CatchDrangonEffectManager>.Instance.PlayScared(_target);
                }
            }
        }
        if (IsClickBallFlag)//拖动球体移动
        {
            isPanel = true;
            isTarget = true;
            isLeaveScreen = true;//鼠标是否离开屏幕
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 3.67f));//控制投掷球的移动（拖拽）
        }
        if (Input.GetMouseButtonUp(0))//鼠标抬起
        {
            if (IsClickBallFlag)
            {
                IsClickBallFlag = false;
            }
            if (isLeaveScreen)//鼠标离开屏幕
            {
                Vector3 resultPos = Vector3.zero;//设置默认值的方向
                p2 = Input.mousePosition;
                Vector2 screenPos = p2 - p1;
                
                Debug.LogError("p2:" + p2);
                Debug.LogError("p1:" + p1);
                Debug.LogError("屏幕向量：" + screenPos);
                
                if (CatchDragonLogicManager.isOpenAr)
                {
                    if (SingletonBehaviour<CatchDragonLogicManager>.Instance.target.transform.position.z > 0)//前面
                    {
                        resultPos = new Vector3(screenPos.x, screenPos.y * 0.5f, Mathf.Abs((screenPos.y / Mathf.Tan(35f * Mathf.PI / 180f)) * 0.5f));
                        SingletonBehaviour<CatchDrangonEffectManager>.Instance.switchNum = 0;
                    }
                    if (SingletonBehaviour<CatchDragonLogicManager>.Instance.target.transform.position.z < 0)//后面
                    {
                        resultPos = new Vector3(-screenPos.x, screenPos.y * 0.5f, -((screenPos.y / Mathf.Tan(35f * Mathf.PI / 180f)) * 0.5f));
                        SingletonBehaviour<CatchDrangonEffectManager>.Instance.switchNum = 1;
                    }
                    if (SingletonBehaviour<CatchDragonLogicManager>.Instance.target.transform.position.x > 0)//x正
                    {
                        resultPos = new Vector3((Mathf.Abs((screenPos.y / Mathf.Tan(35f * Mathf.PI / 180f)) * 0.5f)), screenPos.y * 0.5f, -(screenPos.x));
                        SingletonBehaviour<CatchDrangonEffectManager>.Instance.switchNum = 2;
                    }
                    if (SingletonBehaviour<CatchDragonLogicManager>.Instance.target.transform.position.x < 0)//x负
                    {
                        resultPos = new Vector3(-(((screenPos.y / Mathf.Tan(35f * Mathf.PI / 180f)) * 0.5f)), screenPos.y * 0.5f, screenPos.x);
                        SingletonBehaviour<CatchDrangonEffectManager>.Instance.switchNum = 3;
                    }
                }
                else
                {
                    resultPos = new Vector3(screenPos.x, screenPos.y, (Mathf.Abs(screenPos.y / Mathf.Tan(35f * Mathf.PI / 180f))));
                }
                Debug.LogError("pos的向量" + resultPos);
                Debug.LogError("向量的长度" + resultPos.magnitude);
                if (resultPos.magnitude > 1000)//限制初速向量的长度
                {
                    resultPos = resultPos.normalized * 1000;
                }
                if (resultPos.magnitude < 500)
                {
                    resultPos = resultPos.normalized * 500;
                }
                Debug.LogError("改变后的向量长度" + resultPos.magnitude);
                if (isThrow)//可以投掷
                {
                    body.useGravity = true;//开启重力
                    body.velocity = new Vector3(resultPos.x, resultPos.y, resultPos.z) * 0.02f;
                    Debug.LogError("初速度向量：" + body.velocity);
                    SingletonBehaviour<CatchDrangonEffectManager>.Instance.ThrowBall(gameObject);//球体从屏幕弹射出去的特效
                    isThrow = false;
                }
                isLeaveScreen = false;
            }
        }
    }
    private void DoUpdataMobile()
    {
        // With no touch, nothing is checked, so a drag already in progress simply pauses.
        if (Input.touchCount <= 0)
        {
            return;
        }
        // All drag and throw input is ignored while the creature is outside the screen.
        if (SingletonBehaviour<CatchDragonLogicManager>.Instance.CheckTargetInScreen(SingletonBehaviour<CatchDragonLogicManager>.Instance.target))
        {
            // A single-finger press clears the manager's isThrow flag even when it misses the
            // ball.
            if (Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Began)
            {
                SingletonBehaviour<CatchDragonLogicManager>.Instance.isThrow = false;
                if (IsClickBall())
                {
                    // Deselects every ball item while dragging; goBallList must have at least as
                    // many entries as userData.result.
                    for (int i = 0; i < SingletonBehaviour<CatchDragonLogicManager>.Instance.userData.result.Count; i++)//操作的地方也要改变
                    {
                        SingletonBehaviour<CatchGamePanel>.Instance.goBallList[i].GetComponent<CatchBallItem>().isSelect = false;
                    }
                    IsClickBallFlag = true;
                    isPlayAnimator = false;
                    SingletonBehaviour<CatchDrangonEffectManager>.Instance.PlayFly(gameObject);//球体飞舞的特效
                    SingletonBehaviour<CatchDrangonEffectManager>.Instance.playTargetAimEf(SingletonBehaviour<CatchDragonLogicManager>.Instance.target);
                    SingletonBehaviour<CatchDrangonEffectManager>.Instance.PlayScared(_target);

                }
            }
            // Only the first touch is read, even when several fingers are down.
            if (Input.touches[0].phase == TouchPhase.Moved && IsClickBallFlag)
            {
                isLeaveScreen = true;//鼠标是否离开屏幕
                // Keeps the dragged ball 3.67 units in front of the main camera under the finger.
                transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.touches[0].position.x, Input.touches[0].position.y, 3.67f));//控制投掷球的移动（拖拽）
                last_Pos = Input.touches[0].deltaPosition;
            }
            if (Input.touches[0].phase == TouchPhase.Ended && isLeaveScreen)//鼠标离开屏幕
            {
                Vector3 resultPos = Vector3.zero;//设置默认值的方向
                Debug.LogError("last_Pos:" + last_Pos);
                Vector2 screenPos = last_Pos;
                
                Debug.LogError("屏幕向量：" + screenPos);
                
                // The four tests run in order and later matches overwrite earlier ones, so for a
                // target at (2, 0, 5) the x-positive branch wins. Upward screen motion becomes
                // both height and forward distance toward the target. Example for the front case:
                // screenPos (0, 100) gives (0, 50, 100 / tan 35° × 0.5 ≈ 71.4). A target exactly
                // at x = 0 and z = 0 leaves the vector at zero.
                if (CatchDragonLogicManager.isOpenAr)
                {
                    if (SingletonBehaviour<CatchDragonLogicManager>.Instance.target.transform.position.z > 0)//前面
                    {
                        resultPos = new Vector3(screenPos.x, screenPos.y * 0.5f, (screenPos.y / Mathf.Tan(35f * Mathf.PI / 180f)) * 0.5f);
                        SingletonBehaviour<CatchDrangonEffectManager>.Instance.switchNum = 0;
                    }
                    if (SingletonBehaviour<CatchDragonLogicManager>.Instance.target.transform.position.z < 0)//后面
                    {
                        resultPos = new Vector3(-screenPos.x, screenPos.y * 0.5f, -((screenPos.y / Mathf.Tan(35f * Mathf.PI / 180f)) * 0.5f));
                        SingletonBehaviour<CatchDrangonEffectManager>.Instance.switchNum = 1;
                    }
                    if (SingletonBehaviour<CatchDragonLogicManager>.Instance.target.transform.position.x > 0)//x正
                    {
                        resultPos = new Vector3((Mathf.Abs((screenPos.y / Mathf.Tan(35f * Mathf.PI / 180f)) * 0.5f)), screenPos.y * 0.5f, -(screenPos.x));
                        SingletonBehaviour<CatchDrangonEffectManager>.Instance.switchNum = 2;
                    }
                    if (SingletonBehaviour<CatchDragonLogicManager>.Instance.target.transform.position.x < 0)//x负
                    {
                        resultPos = new Vector3(-(((screenPos.y / Mathf.Tan(35f * Mathf.PI / 180f)) * 0.5f)), screenPos.y * 0.5f, screenPos.x);
                        SingletonBehaviour<CatchDrangonEffectManager>.Instance.switchNum = 3;
                    }
                }
                else
                {
                    // Without AR the flick maps straight to camera-forward and is scaled by 5.
                    // Example: screenPos (0, 100) gives (0, 500, 714.1), whose length of about
                    // 871.7 already lies within the clamp range.
                    resultPos = new Vector3(screenPos.x, screenPos.y, (screenPos.y / Mathf.Tan(35f * Mathf.PI / 180f))) * 5;
                }
                Debug.LogError("pos的向量" + resultPos);
                Debug.LogError("向量的长度" + resultPos.magnitude);
                // Keeps the launch length between 500 and 1000. Short flicks are raised to 670,
                // not 500: the AR example (0, 50, 71.4), of length 87.2, becomes 670 long. A zero
                // vector stays zero because its normalized form is zero.
                if (resultPos.magnitude > 1000)//限制初速向量的长度
                {
                    resultPos = resultPos.normalized * 1000;
                }
                if (resultPos.magnitude < 500)
                {
                    resultPos = resultPos.normalized * 670;
                }
                Debug.LogError("改变后的向量长度：" + resultPos.magnitude);
                if (isThrow)//可以投掷
                {
                    body.useGravity = true;//开启重力
                    // Damps the sideways and vertical parts by 0.8, then scales everything by
                    // 0.02, so a 1000-long vector gives a speed of at most 20.
                    body.velocity = new Vector3(resultPos.x * 0.8f, resultPos.y * 0.8f, resultPos.z) * 0.02f;
                    Debug.LogError("物体的初速向量" + body.velocity);
                    // Re-arms the ground and trigger checks so this throw's contacts count.
                    isPanel = true;
                    isTarget = true;
                    IsClickBallFlag = false;
                    isLeaveScreen = false;
                    SingletonBehaviour<CatchDrangonEffectManager>.Instance.ThrowBall(gameObject);//球体从屏幕弹射出去的特效
                    isThrow = false;
                }
            }
        }
        // A release ends the drag, thrown or not, so a later drag that starts off the ball does not move it.
        if (Input.touches[0].phase == TouchPhase.Ended)
        {
            IsClickBallFlag = false;
            isLeaveScreen = false;
        }
    }
    /// <summary>
    /// 进入突发
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        // Only counts while isTarget is set, which a ground hit clears, and only for an object
        // named exactly "Little Dragons".
        if (isTarget)
        {
            if (string.Equals("Little Dragons", other.gameObject.name))
            {
                if (isOnTrigger)
                {
                    // True means the difficulty beat the rolled rate, so the creature deflects the
                    // ball.
                    if (CheckDenfend())//进入touch CheckDenfend()
                    {
                        DefendSuccess();
                        isOnTrigger = false;
                    }
                    else
                    {
                        SingletonBehaviour<CatchDragonLogicManager>.Instance.isShowTip = false;
                        DefendFail();
                        isOnTrigger = false;
                    }
                }
            }
        }

    }

    private void OnCollisionEnter(Collision collision)
    {
        // A landing counts as a miss only while isPanel and isConlions are set. DefendSuccess
        // clears isPanel, so a deflected ball that then lands does not call IsAgainAddBall a
        // second time.
        if (isPanel)
        {
            if (string.Equals("Plane", collision.transform.name))
            {
                if (isConlions)
                {
                    mTarget_Animator.Play("Scared_c");
                    IsAgainAddBall();
                    // Stops a ball lying on the ground from later triggering a catch check.
                    isTarget = false;
                    isConlions = false;
                }
            }
        }
        if (isShowSuccessPanel)
        {
            gameObject.transform.Find("flyEffect").gameObject.SetActive(false);
            Invoke("PlaySuccesClouldEf", 0.5f);
            Invoke("OpenSuccessPanel", 1f);
            isShowSuccessPanel = false;

        }
    }
    private void DefendSuccess()
    {
        if (SingletonBehaviour<CatchDrangonEffectManager>.Instance.flyEffect != null)//判断是否拖动球体
        {
            Destroy(SingletonBehaviour<CatchDrangonEffectManager>.Instance.flyEffect);
        }
        isPanel = false;
        // After a deflection the creature's collider becomes solid so the ball bounces off; a
        // capture sets it back to a trigger.
        _target.GetComponentInChildren<CapsuleCollider>().isTrigger = false;//关闭碰撞器
        OverToFaild();
    }
    private void DefendFail()
    {
        if (SingletonBehaviour<CatchDrangonEffectManager>.Instance.flyEffect != null)
        {
            Destroy(SingletonBehaviour<CatchDrangonEffectManager>.Instance.flyEffect);
        }
        _target.GetComponentInChildren<CapsuleCollider>().isTrigger = true;//开启碰撞器
        // A capture resets the shared miss counter for the next encounter.
        SingletonBehaviour<CatchDragonLogicManager>.Instance.defendCount = 0;
        OverGo();
    }

    private void OverGo()
    {
        SingletonBehaviour<CatchDrangonEffectManager>.Instance.Success(mBall_Animator, mTarget_Animator, _target, gameObject);
    }

    private void OverToFaild()
    {
        SingletonBehaviour<CatchDrangonEffectManager>.Instance.Faild(mBall_Animator, mTarget_Animator, _target, gameObject);
        // The 2.5 s delay lets the deflection effects play before the next ball is offered.
        Invoke("IsAgainAddBall", 2.5f);
        
    }
    public void IsAgainAddBall()
    {
        // Example with EscapeTrigger 3: misses seen at counts 0, 1 and 2 each add a ball, and the
        // fourth miss, with the count at 3, makes the creature escape. The cloud is scheduled at
        // 0.9 s, before the ball is destroyed at 1 s, because Invoke calls do not run on a
        // destroyed object.
        if (SingletonBehaviour<CatchDragonLogicManager>.Instance.defendCount >= SingletonBehaviour<CatchDragonLogicManager>.Instance.EscapeTrigger)//让龙离开
        {
            Destroy(gameObject, 1f);
            Invoke("PlayClouldEf", 0.9f);
        }
        else
        {
            isThrow = true;
            SingletonBehaviour<CatchDragonLogicManager>.Instance.defendCount++;
            SingletonBehaviour<CatchDrangonEffectManager>.Instance.HideAimEf();
            SingletonBehaviour<CatchDrangonEffectManager>.Instance.ContinueAimEf();
            SingletonBehaviour<CatchDrangonEffectManager>.Instance.PlayTargetIdleEf( _target);

            for (int i = 0; i < SingletonBehaviour<CatchDragonLogicManager>.Instance.userData.result.Count; i++)
            {
                SingletonBehaviour<CatchGamePanel>.Instance.goBallList[i].GetComponent<CatchBallItem>().isSelect = true;
            }
            // With no balls left, it returns after re-enabling selection, leaving isOnTrigger and
            // isConlions cleared and adding no ball.
            if (SingletonBehaviour<CatchGamePanel>.Instance._ballNum <= 0)
                return;
            SingletonBehaviour<CatchDrangonEffectManager>.Instance.ShowTargetEf( _target);
            SingletonBehaviour<CatchDragonLogicManager>.Instance.isThrow = true;//控制问题，当球击中龙的时候不允许投掷
            isOnTrigger = true;
            isConlions = true;
            // Re-armed flags above must be set before AddBall so the new throw is judged afresh.
            SingletonBehaviour<CatchDragonLogicManager>.Instance.AddBall();
        }
    }
    private void OpenSuccessPanel()
    {
        // Restores a 60° field of view and hides the creature by scaling it to zero before the
        // panel opens.
        Camera.main.fieldOfView = 60;
        _target.transform.localScale = Vector3.zero;
        SingletonBehaviour<CatchDragonLogicManager>.Instance.OpenSuccessPanel();
    }
    /// <summary>
    /// 失败之后播放烟雾特效
    /// </summary>
    private void PlayClouldEf()
    {
        // The cloud appears where the hidden creature stood and is removed after 1 s.
        GameObject cloud = SingletonBehaviour<CatchDrangonEffectManager>.Instance.DisappearEffect();
        if (cloud != null)
        {
            _target.transform.localScale = Vector3.zero;
            cloud.transform.position = _target.transform.position;
            Destroy(cloud, 1f);
            SingletonBehaviour<CatchDrangonEffectManager>.Instance.PlayEscape();
        }
    }
    private void PlaySuccesClouldEf()
    {
        gameObject.transform.localScale = Vector3.zero;
        GameObject cloud = SingletonBehaviour<CatchDrangonEffectManager>.Instance.DisappearEffect();
        if (cloud != null)
        {
            // Parenting the cloud to the hidden ball means it is destroyed along with the ball 0.8
            // s later.
            cloud.transform.parent = gameObject.transform;
            cloud.transform.localPosition = Vector3.zero;
            Destroy(gameObject, 0.8f);
        }
    }
    //检查是否可以击中
    private bool CheckDenfend()
    {
        // The capture fails only when the difficulty is strictly greater; an equal value lets the
        // catch proceed.
        if (catchDifficulty > CalCatchRate(_target))
        {
            Debug.LogError("基础概率：" + catchDifficulty + "计算概率：" + CalCatchRate(_target));
            return true;
        }
        else
        {
            Debug.LogError("基础概率：" + catchDifficulty + "计算概率：" + CalCatchRate(_target));
            return false;
        }
    }

    //计算概率
    private float CalCatchRate(GameObject target)
    {
        // The aim-ring state reported by the effect manager boosts the rate by half its value.
        float catchRate = SingletonBehaviour<CatchDrangonEffectManager>.Instance.getAimState(target);
        Debug.LogError("圆圈的概率" + catchRate);

        // Looks up the config of the ball currently selected via bagIndex. Its articleid must
        // exist in mDictConfig, and its argument string must give at least one pair, or the next
        // lines throw.
        Data_Ball_Config data_Bag = SingletonBehaviour<CatchDragonLogicManager>.Instance.mDictConfig[SingletonBehaviour<CatchDragonLogicManager>.Instance.userData.result[CatchDragonLogicManager.bagIndex].articleid];
        Data_Bag_Argment argment = data_Bag.GetBagArgment();
        // The float overload of Random.Range returns a value from 0 up to the ball's random rate.
        float randomCatchRate = UnityEngine.Random.Range(0f, (float)argment.randomCatchRate);
        Debug.LogError("randomCatchRate" + randomCatchRate + "catchRate" + catchRate + "argment.baseCatchRate" + argment.baseCatchRate);
        // Example: aim state 2, base 30 and a roll of 10 give (1 + 1) × (10 + 30) = 80, so the
        // creature is caught when catchDifficulty is at most 80.
        catchRate = (1 + catchRate * 0.5f) * (randomCatchRate + (float)argment.baseCatchRate);
        return catchRate;
    }
    //判断是否点击到球体
    private bool IsClickBall()
    {
        RaycastHit hit;
        // Casts up to 1000 units against only the ball and UI layers. Only a nearest hit on the
        // ball layer counts, so UI in front of the ball blocks the grab.
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 1000, 1 << LayerMask.NameToLayer("ball") | 1 << LayerMask.NameToLayer("UI")))
        {
            if (hit.collider.gameObject.layer == LayerMask.NameToLayer("ball"))
            {
                return true;
            }
        }
        return false;
    }
}
