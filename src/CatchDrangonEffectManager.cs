/*
 * Loads and places the effects, animations and sounds of one throw and its outcome. A throw turns
 * the held ball into a physics object, shows the fly effect, lowers the bag count and pauses the
 * aim ring on the dragon, whose scroll offset getAimState reads back as progress. On success, the
 * ball tweens to the dragon's CatchBallPos and opens; the dragon is pulled to a fixed spot in
 * front of the camera and then shrinks into the ball. These steps are chained through a tween
 * callback and timed Invoke calls that share the cached _target and _ball. On failure, the ball
 * bounces back and the dragon attacks with an explosion at its head; an escape hides the dragon
 * and reports consumed balls.
 */
using UnityEngine;
using DG.Tweening;
using System;
using UnityEngine.UI;

public class CatchDrangonEffectManager :SingletonBehaviour<CatchDrangonEffectManager>
{
    /// <summary>
    /// Multiplies the ball's velocity on a failed hit. A negative value reverses the direction, so
    /// -0.5 sends the ball back at half speed.
    /// </summary>
    public float ballReboundRatio = -0.5f;
    public GameObject flyEffect;

    GameObject catchEffect = null;
    GameObject idleEffect = null;
    GameObject defendEffect = null;
    GameObject aimEffect = null;
    GameObject disappearEffect = null;
    GameObject buhuoEffect;
    /// <summary>
    /// Only read in AR mode by PlayBoxOnTarget; any other value leaves the box's position and
    /// rotation unchanged.
    /// </summary>
    public int switchNum;//0.前 1.后 2.左 3.右    
    private Rigidbody body;
    /// <summary>
    /// _idle and _aim are each created once and then moved onto whichever target is passed in.
    /// </summary>
    private GameObject _idle;
    private GameObject _aim;

    private bool CameraView = true;
    private GameObject _target;
    private GameObject _ball;    
    /// <summary>
    /// Aim ring found under the dragon by PauseAimEf. ContinueAimEf and HideAimEf act on it, so
    /// they do nothing until PauseAimEf has found one.
    /// </summary>
    private GameObject _aimEf;
    private GameObject _m_ball;

    public GameObject CatchEffect()
    {
        // Each loader stores its new object in a field, so the name lookups in PauseAimEf,
        // RemoveTargetEf and getAimState use the most recently loaded effect.
        return catchEffect = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/effect/", "CatchEffect",
            false);
    }

    public GameObject IdleEffect()
    {
        return idleEffect = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/effect/", "idleEffect",
            false);
    }

    //防守失败特效
    public GameObject DefendEffect()
    {
        return defendEffect = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/effect/", "defendEffect",
            false);
    }
    //守方防守的Aim特效
    public GameObject AimEffect()
    {
        return aimEffect = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/effect/", "aimEffect",
            false);
    }
    //巨龙消失特效
    public GameObject DisappearEffect()
    {
        return disappearEffect = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/effect/", "coludEffect",
            false);
    }

    public GameObject FlyEffect()
    {
        // Overwrites the public flyEffect, so PlayFly and ThrowBall share whichever instance was
        // loaded last.
        return flyEffect = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/effect/", "flyEffect",
            false);
    }

    //播放目标惊吓特效动画
    public void PlayScared(GameObject target)
    {
        Animator scaredEf = target.GetComponentInChildren<Animator>();
        scaredEf.Play("Scared_a");
    }

    /// <summary>
    /// 目标待机状态特效
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    public GameObject PlayTargetIdleEf(GameObject target)
    {
        if (_idle == null)
        {
            _idle = IdleEffect();
        }
        _idle.transform.parent = target.transform;
        _idle.transform.localPosition = Vector3.zero ;
        _idle.transform.localEulerAngles = new Vector3(10f, 0f, 0f);
        _idle.transform.localScale = Vector3.one * 1.5f;
        _idle.SetActive(true);
        return _idle;
    }

    public GameObject playTargetAimEf(GameObject target)
    {
        if (_aim==null)
        {
            _aim = AimEffect();
        }
        _aim.transform.parent = target.transform;
        _aim.transform.localPosition = Vector3.zero ;
        _aim.transform.localEulerAngles = new Vector3(10f, 0f, 0f);
        _aim.transform.localScale = Vector3.one * 1.5f;
        _aim.SetActive(true);
        //关掉idle
        if (_idle!=null)
        {
            // Aiming replaces idle, so the idle effect is hidden while the aim ring shows.
            _idle.SetActive(false);
        }
       
        return _aim;
    }

    //变形的特效
    public void PlayFly(GameObject ball)
    {
        if (flyEffect == null)
        {
            // Loaded only the first time; later calls re-parent the same effect.
            FlyEffect();
        }
        flyEffect.transform.parent = ball.transform;
        flyEffect.transform.localPosition = Vector3.zero;
        flyEffect.SetActive(true);
    }
    //播放球的飞行效果 
    public void ThrowBall(GameObject ball)
    {   
        //添加一个物理特性
        ball.GetComponent<SphereCollider>().isTrigger = false;

        //开始让球动起来        
        ball.GetComponent<Animator>().enabled = false;

        //播放球飞行的特效
        var flyEffect = FlyEffect();
        // Every throw loads a new fly effect. The throw is then recorded twice below: BallOperate
        // counts it for the server report, and the pre-decrement lowers the slot's articleQy, for
        // example from 3 to 2, passing the new value to the bag UI.
        flyEffect.transform.parent = ball.transform;
        flyEffect.transform.localPosition = Vector3.zero;
        flyEffect.SetActive(true);

        //每次投掷球，就改变消耗品的数量
        SingletonBehaviour<CatchDragonLogicManager>.Instance.BallOperate(CatchDragonLogicManager.bagIndex);
        //更新背包信息
        SingletonBehaviour<CatchGamePanel>.Instance.UpdateBallList(--SingletonBehaviour<CatchDragonLogicManager>.Instance.userData.result[CatchDragonLogicManager.bagIndex].articleQy, CatchDragonLogicManager.bagIndex);
       
        // A root transform has no parent, so this leaves the ball at the top level of the scene.
        // Its local and world coordinates then coincide, which PlayBallOnTarget's DOLocalMove
        // relies on.
        ball.transform.parent = gameObject.transform.root.parent;

        //添加重力
        ball.GetComponent<Rigidbody>().useGravity = true;
        //目标的aim贴图暂停滚动
        PauseAimEf(SingletonBehaviour<CatchDragonLogicManager>.Instance.target);
        Debug.LogError("      Throw Ball     ");
        SingletonBehaviour<SoundManager>.Instance.PlaySound(ResourceSource.game, "throw", false, 1f, 0f, false);
    }

    //目标的aim贴图暂停滚动
    public void PauseAimEf(GameObject target)
    {
        // Looks up the aim ring by the name of the last loaded aim effect. If no aim effect has
        // been loaded, _aimEf becomes null and nothing is paused.
        Transform aim = aimEffect == null ? null : target.transform.Find(aimEffect.name);
        _aimEf = aim == null ? null : aim.gameObject;
        if (_aimEf != null)
        {
            _aimEf.GetComponent<NcUvAnimation>().m_fScrollSpeedX = 0;
        }
    }
    //目标的aim贴图继续滚动
    public void ContinueAimEf()
    {
        if (_aimEf != null)
        {
            // Restores the scroll speed that PauseAimEf set to 0.
            _aimEf.GetComponent<NcUvAnimation>().m_fScrollSpeedX = -1;
        }
    }

    //目标的aim贴图关闭
    public void HideAimEf()
    {
        if (_aimEf != null)
        {
            _aimEf.SetActive(false);
        }
    }

    /// <summary>
    /// 获取瞄准进度
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    public float getAimState(GameObject target)
    {
        float aimState = 0;
        // aimEffect must already be loaded, since its name is read before the check.
        if (target.transform.Find(aimEffect.name) != null)
        {
            GameObject _aimEf = target.transform.Find(aimEffect.name).gameObject;
            aimState = _aimEf.GetComponent<NcUvAnimation>().m_fOffsetX;
            // Keeps only the fractional part of the offset via its invariant-culture text: -2.37
            // splits into "-2" and "37", giving -2.37 - (-2) = -0.37, and 0.37 is returned. A
            // whole number has no '.' and gives 0.
            string[] tempStr = aimState.ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
            if (tempStr.Length > 1)
            {
                aimState -= float.Parse(tempStr[0], System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                aimState = 0.0f;
            }
        }
        Debug.LogError("aimState " + aimState);
        return Mathf.Abs(aimState);
    }

    //妖王逃跑
    public void PlayEscape()
    {
        // Invoke calls by method name, so renaming Escape would silently stop the escape.
        Invoke("Escape", 1f);
    }
    //空转5次之后，妖王逃跑
    public void Escape()
    {
        //消耗球的数量     
        SingletonBehaviour<CatchDragonLogicManager>.Instance.Message_SanUserArticleid();
        
        // Clears the panel's isSend flag, as OpenSuccessPanel does after a catch.
        SingletonBehaviour<CatchGamePanel>.Instance.isSend = false; 
        //飞走特效

        SingletonBehaviour<CatchDragonLogicManager>.Instance.target.transform.localScale = Vector3.zero;

        //ui显示
        SingletonBehaviour<CatchDrangonUIManager>.Instance.OpenEscapeTip();
    }

    //球飞到target身上逻辑
    public void PlayBallOnTarget(GameObject target, GameObject ball)
    {
        // Cached for PlayBallOpen and PlayCatchTarget, which run later from the tween callback and
        // Invoke without arguments.
        _target = target;
        _ball = ball;
        SingletonBehaviour<SoundManager>.Instance.PlaySound(ResourceSource.game, "effects", false, 1f, 0f, false);
        Animator animator = _target.GetComponentInChildren<Animator>();
        animator.Play("Idle_a");
        animator.SetBool("toidleb", false);

        // Physics is stopped so the tween alone moves the ball.
        _ball.GetComponent<Rigidbody>().velocity = Vector3.zero;
        _ball.GetComponent<Rigidbody>().useGravity = false;
        // The tween targets the world position of CatchBallPos, which matches because ThrowBall
        // left the ball with no parent. PlayBallOpen runs when the 0.5 second move ends.
        _ball.transform.DOLocalMove(_target.transform.Find("CatchBallPos").transform.position, 0.5f).OnComplete(PlayBallOpen);
    }

    //移除目标身上的特效
    public void RemoveTargetEf(GameObject target)
    {
        // Both aimEffect and idleEffect must have been loaded, since their names are read
        // unconditionally.
        if (target.transform.Find(aimEffect.name) != null)
        {
            target.transform.Find(aimEffect.name).gameObject.SetActive(false);
        }
        if (target.transform.Find(idleEffect.name) != null)
        {
            target.transform.Find(idleEffect.name).gameObject.SetActive(false);
        }
    }
    //显示目标身上的特效
    public void ShowTargetEf(GameObject target)
    {
        if (target.transform.Find(idleEffect.name) != null)
        {
            target.transform.Find(idleEffect.name).gameObject.SetActive(true);
        }
    }
    //盒子出现，吸取妖王
    public void PlayBoxOnTarget(GameObject target,GameObject box)
    {
        body = box.GetComponent<Rigidbody>();
        body.velocity = Vector3.zero;
        body.useGravity = false;
        // In AR, the box is set 0.5 units out on the side given by switchNum and 0.19 units up.
        // The fixed mode always uses the front layout because its dragon is placed in front of the
        // camera.
        if (CatchDragonLogicManager.isOpenAr)
        {
            switch (switchNum)
            {
                case 0:
                    box.transform.position = new Vector3(target.transform.position.x, target.transform.position.y + 0.19f, target.transform.position.z - 0.5f);
                    box.transform.localEulerAngles = new Vector3(-20, 0, 0);
                    break;
                case 1:
                    box.transform.position = new Vector3(target.transform.position.x, target.transform.position.y + 0.19f, target.transform.position.z + 0.5f);
                    box.transform.localEulerAngles = new Vector3(20, 0, 0);
                    break;
                case 2:
                    box.transform.position = new Vector3(target.transform.position.x - 0.5f, target.transform.position.y + 0.19f, target.transform.position.z);
                    box.transform.localEulerAngles = new Vector3(22, -91.24f, 2.1f);
                    break;
                case 3:
                    box.transform.position = new Vector3(target.transform.position.x + 0.5f, target.transform.position.y + 0.19f, target.transform.position.z);
                    box.transform.localEulerAngles = new Vector3(20, -270, 0);
                    break;
            }
        }
        else {
            box.transform.position = new Vector3(target.transform.position.x, target.transform.position.y+0.19f, target.transform.position.z - 0.5f);
            box.transform.localEulerAngles =new Vector3(-20,0,0);
        }
        
        box.GetComponent<BoxCollider>().isTrigger = true;
        box.transform.localScale = Vector3.one * 0.39f;
        {
            Animator ani = box.GetComponent<Animator>();
            ani.enabled = true;
            ani.Play("Go");
        }
    }

    //成功时
    public void Success(Animator box_Ain, Animator target_Ain, GameObject target, GameObject ball)
    {
        // Caches the pair for the delayed callbacks and removes the aim and idle effects before
        // the ball flies in.
        _m_ball = ball;
        _target = target;
        Debug.LogError("目标的位置" + _target.transform.position);
        //工具侧目标特效的停止播放
        RemoveTargetEf(target);
        //盒子侧目标飞进盒子，并且球由开始位置移动到定位点播放打开动画
        PlayBallOnTarget(target, ball);
    }
    //失败时
    public void Faild(Animator box_Ain, Animator target_Ain, GameObject target, GameObject ball)
    {
        _m_ball = ball;
        _target = target;
        //工具侧目标特效的停止播放
        RemoveTargetEf(target);
        //目标施放红龙特效，球原路返回（模拟反弹）
        DefenFaild(target, ball);
    }
    //目标施放红龙特效，球原路返回（模拟反弹）
    public void DefenFaild(GameObject target, GameObject ball)
    {
        // Rebound: the velocity is reversed and scaled by ballReboundRatio, then rotated by a
        // random 0 to 45 degrees about each axis. With the default -0.5, a velocity of (0, 0, 10)
        // becomes (0, 0, -5) before the rotation.
        Vector3 relativePos = new Vector3(UnityEngine.Random.Range(0.0f, 45.0f), UnityEngine.Random.Range(0.0f, 45.0f), UnityEngine.Random.Range(0.0f, 45.0f));
        ball.GetComponent<Rigidbody>().velocity = Quaternion.Euler(relativePos)*(ballReboundRatio * ball.GetComponent<Rigidbody>().velocity);
        Animator animator = target.GetComponentInChildren<Animator>();
        // Starts the attack clip at 59 percent of its length on layer 0.
        animator.Play("attack", 0, 0.59f);
        BoomEffect();
    }

    /// <summary>
    /// 播放爆炸特效
    /// </summary>
    private void BoomEffect()
    {
        GameObject boomEffect = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/effect/","boom",false);
        // Uses _target, so Faild must set it before DefenFaild runs. The effect is attached to the
        // head bone under the "Little Dragons" child and destroyed after 1.5 seconds.
        Transform locatorTrans = _target.transform.FindChild("Little Dragons").transform.FindChild("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 Neck1/Bip001 Neck2/Bip001 Head");
        boomEffect.transform.SetParent(locatorTrans);        
        boomEffect.transform.localPosition = Vector3.zero;
        GameObject.Destroy(boomEffect,1.5f);
    }

    //播放打开的动画
    private void PlayBallOpen()
    {
        //播放效果音
        SingletonBehaviour<SoundManager>.Instance.PlaySound(ResourceSource.game, "open", false, 1f, 0f, false);
        //2.球开始播放打开动画
        _ball.GetComponent<Animator>().enabled = true;
        _ball.GetComponent<Animator>().Play("open");
        // The ball is parented to the dragon first so it moves along when the dragon is snapped to
        // CatchPos below.
        _ball.transform.parent = _target.transform;
        //1.目标从天而降
        Camera.main.GetComponent<GyroController>().enabled = false;
        // Gyro control is turned off just before this, so CatchPos no longer moves with the
        // device; the dragon is then placed exactly on it.
        _target.transform.parent = Camera.main.transform.Find("CatchPos");
        _target.transform.localPosition = Vector3.zero;
        if (catchEffect == null)
        {
            CatchEffect();
        }
        //播放球打开的特效
        catchEffect.transform.position = _ball.transform.position;
        catchEffect.transform.localEulerAngles = Vector3.zero;
        catchEffect.SetActive(false);
        // The catch effect starts at the ball's new position and is turned to face the dragon.
        catchEffect.transform.LookAt(_target.transform);
        catchEffect.SetActive(true);
        // Assigning parent keeps the world pose, so ball and dragon stay where they are but no
        // longer follow CatchPos.
        _ball.transform.parent = Camera.main.transform.root;
        _target.transform.parent = Camera.main.transform.root;
        // The close sound plays at 1.15 s and the dragon is drawn in at 2 s; both are invoked by
        // method name.
        Invoke("PlayCatchTarget", 2f);
        Invoke("PlayBallCloseSound", 1.15f);
    }

    /// <summary>
    /// 播放球关闭的音效
    /// </summary>
    private void PlayBallCloseSound()
    {
        SingletonBehaviour<SoundManager>.Instance.PlaySound(ResourceSource.game, "close", false, 1f, 0f, false);
    }

    /// <summary>
    /// 特效播放完毕后，目标消失播放螺旋升天；球落地播放效果。
    /// </summary>
    private void PlayCatchTarget()
    {        
        _target.GetComponentInChildren<CapsuleCollider>().isTrigger = true;
        // The dragon shrinks to 0.01 scale while moving onto the ball over 0.2 s. The ball then
        // falls under gravity, and its BallEventManager flags are set for landing with the success
        // panel.
        _target.transform.DOScale(0.01f, 0.2f);
        _target.transform.DOMove(_ball.transform.position, 0.2f);
        _ball.GetComponent<Rigidbody>().useGravity = true;        
        var state = _ball.GetComponent<BallEventManager>();
        state.isLand = true;
        state.isPanel = false;
        state.isShowSuccessPanel = true;
    }
}
