/*
 * Owns and moves the ball. OnReady creates or reuses it, places it above the map's start or revive
 * tile, and starts a coroutine that keeps it kinematic for 1.2 seconds before running begins.
 * While running, DoUpdate ends the game once the ball drops to y 0.847 or lower and otherwise
 * turns it on screen taps that are not over UI. DoFixedUpdate sets the ball's velocity every
 * physics step from the speed curve and the current direction.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 角色管理器
/// </summary>
public class WallBallRoleManager : SingletonBehaviour<WallBallRoleManager> 
{
    /// <summary>
    /// Loaded on the first CreateRole call and reused after that.
    /// </summary>
    protected wallball_goods_ball mRole;

    /// <summary>
    /// The last sampled curve value. The map manager also reads it as the turn difficulty for new
    /// tiles.
    /// </summary>
    protected float mCurrentSpeed = 1.0f;

    /// <summary>
    /// Running time fed into the speed curve. It restarts at 0 on every start and revive.
    /// </summary>
    protected float mCurrentTime = 0.0f;

    protected bool mRunning = false;

    protected WallBallDirection mWallBallDirection;

    public void OnReady(bool revive)
    {
        this.CreateRole(revive);
        StartCoroutine(WaitForBegin());
    }

    /// <summary>
    /// Clearing mRunning stops both update methods, so GameOver is triggered only once per fall.
    /// </summary>
    public void OnDead()
    {
        mRunning = false;
    }

	public void ShowRole()
	{
	    if(!mRole)
        {
            return;
        }
        mRole.gameObject.SetActive(true);
    }

    public void HideRole()
    {
        if(!mRole)
        {
            return;
        }
        mRole.gameObject.SetActive(false);
    }

    /// <summary>
    /// The ball's world position flattened to y = 0, or zero when there is no ball.
    /// </summary>
    public Vector3 GetWallBallPoint()
    {
        if(mRole == null)
        {
            return Vector3.zero;
        }
        Vector3 rolePos = mRole.transform.position;
        return new Vector3(rolePos.x, 0.0f, mRole.transform.position.z);
    }

    public float GetWallBallSpeed()
    {
        return mCurrentSpeed;
    }

    #region 内部接口

    /// <summary>
    /// The ball is kinematic during the wait so it stays put on its tile. Clearing mRunning first
    /// also stops any earlier run's movement.
    /// </summary>
    IEnumerator WaitForBegin()
    {
        mCurrentTime = 0.0f;
        mRunning = false;
        mRole.mRigidbody.isKinematic = true;
        yield return new WaitForSeconds(1.2f);
        mRunning = true;
        mRole.mRigidbody.isKinematic = false;
        SingletonBehaviour<SoundManager>.Instance.PlayMusic(ResourceSource.game, "localforecastelevator", true, 1.0f, true);

    }

    /// <summary>
    /// The first call loads the ball, initialises it with the map manager and scales it to 0.7;
    /// later calls only reactivate it. Either way its first grandchild is re-enabled and all
    /// particle systems under it, inactive ones included, are replayed.
    /// </summary>
    protected void CreateRole(bool revive)
    {
        if(mRole == null)
        {
            mRole = SingletonBehaviour<ResourceManager>.Instance.GetResource<wallball_goods_ball>(ResourceSource.game, "prefab/model/"
            , "wallball_goods_ball");
            mRole.OnInit(WallBallMapManager.Instance);
            mRole.transform.localScale = Vector3.one * 0.7f;
        }
        else
        {
            mRole.gameObject.SetActive(true);
        }
        GameObject role = mRole.transform.GetChild(0).GetChild(0).gameObject;
        role.SetActive(true);
        SingletonBehaviour<SoundManager>.Instance.PlaySound(ResourceSource.game, "start");
        if (revive)
        {
            mRole.transform.position = SingletonBehaviour<WallBallMapManager>.Instance.GetRevivePosition();
            mWallBallDirection = WallBallDirection.WBD_Start_Revive;
        }
        else
        {
            mRole.transform.position = SingletonBehaviour<WallBallMapManager>.Instance.GetStartPosition();
            mWallBallDirection = WallBallDirection.WBD_Start_Create;
        }

        ParticleSystem[] emitters = role.GetComponentsInChildren<ParticleSystem>(true);
        foreach (var em in emitters)
            em.Play();
    }

    protected override void DoUpdate(float delta)
    {
        if(!mRunning)
        {
            return;
        }
        // GameOver calls OnDead, which clears mRunning, so this branch fires only once.
        if(mRole.transform.localPosition.y <= 0.847f)
        {
            SingletonBehaviour<WallBallLogicManager>.Instance.GameOver();
        }
        else
        {
            // A tap swaps Right and Left, asks the map for the first heading when the direction is
            // None, and turns either start state into Right.
            if(GameTools.IsClickDownScreen() && GameTools.IsClickOnUI() == false)
            {
                //check
                if (mWallBallDirection == WallBallDirection.WBD_Right)
                {
                    mWallBallDirection = WallBallDirection.WBD_Left;
                }
                else if (mWallBallDirection == WallBallDirection.WBD_Left)
                {
                    mWallBallDirection = WallBallDirection.WBD_Right;
                }
                else if (mWallBallDirection == WallBallDirection.WBD_None)
                {
                    mWallBallDirection = SingletonBehaviour<WallBallMapManager>.Instance.GetStartNextWayDirection();
                }
                else
                {
                    mWallBallDirection = WallBallDirection.WBD_Right;
                }
            }
        }

        
    }

    protected override void DoFixedUpdate(float deltaTime)
    {
        if(!mRunning)
        {
            return;
        }
        // Speed is sampled before time advances, so the first step uses curve(0).
        mCurrentSpeed =  SingletonBehaviour<WallBallLogicManager>.Instance.GetCurve(mCurrentTime);
        mCurrentTime += deltaTime;
        Vector3 velocity = Vector3.zero;
        // Left moves along -X and Right along +Z, matching the map's step directions. None moves
        // diagonally at half speed on each axis. The start states move like Left. The downward
        // speed is always 6.
        if (mWallBallDirection == WallBallDirection.WBD_Left)
        {
            velocity = new Vector3(-mCurrentSpeed, -6.0f, 0.0f);
        }
        else if(mWallBallDirection == WallBallDirection.WBD_Right)
        {
            velocity = new Vector3(0.0f, -6.0f, mCurrentSpeed);
        }
        else if(mWallBallDirection == WallBallDirection.WBD_None)
        {
            velocity = new Vector3(-mCurrentSpeed * 0.5f, -6.0f, mCurrentSpeed * 0.5f);
        }
        else
        {
            velocity = new Vector3(-mCurrentSpeed, -6.0f, 0.0f);
        }
        mRole.mRigidbody.velocity = velocity;
    }
    #endregion
}
