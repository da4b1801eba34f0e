/*
 * Builds and recycles the zig-zag path the ball rolls on. DoInit loads a start tile and a pool of
 * 36 ordinary tiles. CreatStartWay queues the whole pool in mCacheTiles and lays tiles after the
 * start tile. mWayTiles is the live path from oldest to newest. When its front tile falls,
 * OnTileFall moves it to mFallTiles and appends a new tile; DoUpdate then drops the fallen tile
 * and returns it to the queue once it is below y = -10. Each new tile steps one unit along -X or
 * +Z from the last one, guided by the recent direction history, and may carry an award.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 地图管理器
/// </summary>
public class WallBallMapManager : SingletonBehaviour<WallBallMapManager>
{
    public Transform mWayParent;

    /// <summary>
    /// CreateNextWay moves one unit along -X for X_Direction and one unit along +Z for any other
    /// value.
    /// </summary>
    protected enum TileDirection
    {
        None = 0,//无方向
        X_Direction = 1,
        Z_Direction = 2,
    }

    /// <summary>
    /// Loaded once and reused on every run. It is never put in mCacheTiles, so the recycling code
    /// skips it by type.
    /// </summary>
    protected wallball_goods_way mStartTile;

    protected wallball_goods_way mReviveTile;

    public GameObject cloudPos;

    /// <summary>
    /// The live path in order. Index 0 is the only tile allowed to fall, and CreateNextWay stops
    /// adding once there are 21 entries.
    /// </summary>
    protected List<wallball_goods_way> mWayTiles = new List<wallball_goods_way>();

    /// <summary>
    /// Tiles currently dropping, animated by DoUpdate.
    /// </summary>
    protected List<wallball_goods_way> mFallTiles = new List<wallball_goods_way>();

    /// <summary>
    /// Every ordinary pooled tile. CreatStartWay requeues all of them, and ResetWayStyle restyles
    /// all of them.
    /// </summary>
    protected List<wallball_goods_way> mAllWays = new List<wallball_goods_way>();

    /// <summary>
    /// Ordinary tiles free to be placed. It is filled from mAllWays and refilled as fallen tiles
    /// are recycled.
    /// </summary>
    protected Queue<wallball_goods_way> mCacheTiles = new Queue<wallball_goods_way>();

    /// <summary>
    /// Award objects spawned alongside tiles. HideTiles and CreatStartWay destroy and clear them.
    /// </summary>
    protected List<GameObject> mWayAwards = new List<GameObject>();

    /// <summary>
    /// Direction history with the newest at index 0; seven entries are kept. CreatStartWay does not
    /// clear it, so it carries over into the next run.
    /// </summary>
    protected TileDirection[] mRecentDirecttion = new TileDirection[7];

    //路的数量
    private int mWayTileCount = 0;
    //预估积分
    private int mPreScore = 0;

    /// <summary>
    /// Once the projected score reaches this value, a single "3" award is placed and the projection
    /// stops growing.
    /// </summary>
    public int maxScore = 0;

    //判断是否已出现最大值
    private bool isMaxScore = false;

    //样式index
    int styleindex = 12;

    /// <summary>
    /// Finds the cloud anchor and the "Way" parent by scene path. It then loads the start tile and
    /// one ordinary tile, and clones the ordinary tile 35 times, so mAllWays holds 36 tiles.
    /// </summary>
    protected override void DoInit()
    {
        cloudPos = GameObject.Find("Main Camera/CloudPos");

        mWayParent = GameObject.Find("Way").transform;
        mStartTile = SingletonBehaviour<ResourceManager>.Instance.GetResource<wallball_goods_way>(ResourceSource.game, "prefab/model/"
            , "wallball_goods_startway");

        mStartTile.OnInit(this);
        wallball_goods_way way = SingletonBehaviour<ResourceManager>.Instance.GetResource<wallball_goods_way>(ResourceSource.game, "prefab/model/"
            , "wallball_goods_way");
        way.OnInit(this);
        mAllWays.Add(way);

        for (int i = 0; i < 35; ++i)
        {
            wallball_goods_way tile = GameObject.Instantiate(way);
            tile.OnInit(this);
            mAllWays.Add(tile);
        }
    }


    /// <summary>
    /// 云
    /// </summary>
    void CreatCloud() {
        if (cloudPos != null)
        {
            // Destroy is deferred until the end of the frame, so childCount stays fixed while this
            // loop removes the old clouds by index.
            for (int i = 0; i < cloudPos.transform.childCount; ++i)
            {
                GameObject.Destroy(cloudPos.transform.GetChild(i).gameObject);
            }
            GameObject cloud= SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/effect/"
                    , "clouds");

            // The new cloud prefab is parented to the anchor and then reset in local scale and
            // position and in world rotation.
            cloud.transform.parent = cloudPos.transform;
            cloud.transform.localScale = Vector3.one;
            cloud.transform.localPosition = Vector3.zero;
            cloud.transform.rotation = Quaternion.identity;

           

        }
    }

    #region 外部接口

    /// <summary>
    /// Deactivates every child of the Way parent, destroys the awards, and hides the clouds and the
    /// ball. The tile lists are left as they are until CreatStartWay rebuilds them.
    /// </summary>
    public void HideTiles()
    {
        for (int i = 0; i < mWayParent.childCount; ++i)
        {
            mWayParent.GetChild(i).gameObject.SetActive(false);
        }

        for (int i = 0; i < mWayAwards.Count; ++i)
        {
            GameObject.Destroy(mWayAwards[i]);
        }
        mWayAwards.Clear();
        cloudPos.SetActive(false);
        SingletonBehaviour<WallBallRoleManager>.Instance.HideRole();
    }

    /// <summary>
    /// Resets all per-run state and queues the pool in mAllWays order. It puts the start tile at
    /// the origin, then calls CreateNextWay with difficulty 1, which gives a 1/15 chance to turn
    /// per tile.
    /// </summary>
    public void CreatStartWay()
    {
        SingletonBehaviour<WallBallRoleManager>.Instance.ShowRole();
        mWayTiles.Clear();
        mFallTiles.Clear();
        mCacheTiles.Clear();
        mWayTileCount = 0;
        mPreScore = 0;
        styleindex = 12;
        isMaxScore = false;

      

        cloudPos.SetActive(true);
        CreatCloud();

        for (int i = 0; i < mWayAwards.Count; ++i)
        {
            GameObject.Destroy(mWayAwards[i]);
            
        }

        mWayAwards.Clear();
        print("count: "+mAllWays.Count);
        for (int i = 0; i < mAllWays.Count; ++i)
        {
            mAllWays[i].ResetStyle(styleindex);
            mAllWays[i].gameObject.SetActive(false);
            mCacheTiles.Enqueue(mAllWays[i]);
        }

        // A fresh run has no revive tile on the path, so any revive tile from an earlier revive is
        // hidden.
        if(mReviveTile)
        {
            mReviveTile.gameObject.SetActive(false);
        }
        mStartTile.OnToPosition(Vector3.zero);
        mStartTile.ResetStyle(styleindex);
        mWayTiles.Add(mStartTile);
        mStartTile.gameObject.SetActive(true);

        // Twenty tiles plus the start tile reach the 21-tile cap exactly.
        for (int i = 0; i < 20; ++i)
        {
            CreateNextWay(1.0f);
        }
    }

    /// <summary>
    /// Fallen tiles are hidden and recycled at once instead of finishing their drop. The revive
    /// tile is then put in front of the remaining path, and the path is topped back up.
    /// </summary>
    public void CreateReviveWay()
    {
        for(int i = 0;i < mFallTiles.Count; ++i)
        {
            mFallTiles[i].transform.gameObject.SetActive(false);
            if ((mFallTiles[i] is wallball_goods_startway) == false
                && (mFallTiles[i] is wallball_goods_reviveway) == false)
            {
                mCacheTiles.Enqueue(mFallTiles[i]);
            }
        }

        mFallTiles.Clear();

        if(mReviveTile == null)
        {
            mReviveTile = SingletonBehaviour<ResourceManager>.Instance.GetResource<wallball_goods_way>(ResourceSource.game, "prefab/model/"
                , "wallball_goods_reviveway");
            mReviveTile.OnInit(this);
        }


        // The revive tile sits 3 units along +X from the current front tile and becomes the new
        // index 0. This needs mWayTiles to be non-empty.
        mReviveTile.OnToPosition(mWayTiles[0].transform.localPosition + new Vector3(3.0f, 0.0f));
        mReviveTile.ResetStyle(styleindex);
        mWayTiles.Insert(0, mReviveTile);
        mReviveTile.gameObject.SetActive(true);

        // Walks from the second-to-last index down to 1. Where consecutive tiles differ in both x
        // and z, AlterNextWay puts a pooled tile one unit along +Z from tileL and inserts it at
        // index i. Going downward means an insertion never shifts the indices still to be visited.
        for (int i = mWayTiles.Count - 2;i > 0;--i)
        {
            wallball_goods_way tileL = mWayTiles[i];
            wallball_goods_way tileR = mWayTiles[i + 1];
            if(tileL.transform.localPosition.x != tileR.transform.localPosition.x &&
                tileL.transform.localPosition.z != tileR.transform.localPosition.z)
            {
                AlterNextWay(tileL, i);
            }
        }

        // The loop bound is loose because CreateNextWay stops at 21 tiles. For example, with 15
        // tiles it makes 7 calls, the first 6 add tiles and the last one returns.
        for (int i = mWayTiles.Count - 1; i <=20; ++i)
        {
            CreateNextWay(1.0f);
        }
    }

    /// <summary>
    /// Tiles not on the path are ignored. A tile other than the front one is logged and ignored.
    /// The replacement tile uses the ball's current speed as difficulty, so a faster ball turns
    /// more often.
    /// </summary>
    public void OnTileFall(wallball_goods_way tile)
    {
        if(!mWayTiles.Contains(tile))
        {
            return;
        }

        if(mWayTiles[0] != tile)
        {
            Debug.LogError("run way here");
            return;
        }

        mFallTiles.Add(tile);
        mWayTiles.Remove(tile);
        
        this.CreateNextWay(SingletonBehaviour<WallBallRoleManager>.Instance.GetWallBallSpeed());
    }

    /// <summary>
    /// A point 1.25 units above the start tile in world space, used as the ball's spawn point.
    /// </summary>
    public Vector3 GetStartPosition()
    {
        if(mStartTile == null)
        {
            Debug.LogError("run here");
            return Vector3.zero;
        }

        return mStartTile.transform.position +  new Vector3(0, 1.25f, 0);
    }

    /// <summary>
    /// Reads mReviveTile, which CreateReviveWay sets before the role asks for it.
    /// </summary>
    public Vector3 GetRevivePosition()
    {
        if (mStartTile == null)
        {
            Debug.LogError("run here");
            return Vector3.zero;
        }

        return mReviveTile.transform.position + new Vector3(0, 1.25f, 0);
    }

    /// <summary>
    /// Compares |x| of path tiles 1 and 2, so at least three tiles must exist. If tile 2 lies
    /// further out along x (for example, -3 then -4), the path first heads -X and Left is returned;
    /// otherwise Right.
    /// </summary>
    public WallBallDirection GetStartNextWayDirection()
    {
        Vector3 localL = mWayTiles[1].transform.localPosition;
        Vector3 localR = mWayTiles[2].transform.localPosition;
        if(Mathf.Abs(localL.x) < Mathf.Abs(localR.x))
        {
            return WallBallDirection.WBD_Left;
        }

        return WallBallDirection.WBD_Right;
    }

    #endregion

    #region 内部接口

    /// <summary>
    /// Does nothing if the pool is empty (this is logged) or the path already holds 21 tiles.
    /// </summary>
    protected void CreateNextWay(float diffcult)
    {
        if(mCacheTiles.Count <= 0)
        {
            Debug.LogError("run here");
            return;
        }

        if(mWayTiles.Count >= 21)
        {
            return;
        }

        TileDirection direction = this.RandomNextWayDirection(diffcult);
        
        wallball_goods_way tile = mCacheTiles.Dequeue();
        tile.gameObject.SetActive(true);

        Vector3 pos = Vector3.zero;
        // When the path is empty or holds only the start tile, new tiles step from (-2,0,2), so
        // the first one lands at (-3,0,2) or (-2,0,3). Otherwise they step from the newest tile.
        if (mWayTiles.Count <= 0)
        {
            pos = new Vector3(-2.0f, 0.0f, 2.0f);
        }
        else if(mWayTiles.Count == 1 && (mWayTiles[0] is wallball_goods_startway))
        {
            pos = new Vector3(-2.0f, 0.0f, 2.0f);
        }
        else
        {
            pos = mWayTiles[mWayTiles.Count - 1].transform.localPosition;
        }
        if(direction == TileDirection.X_Direction)
        {
            tile.transform.localPosition = pos + new Vector3(-1.0f, 0.0f, 0.0f);
        }
        else
        {
            tile.transform.localPosition = pos + new Vector3(0.0f, 0.0f, 1.0f);
        }
        mWayTiles.Add(tile);

        UpdateRecentDirection(direction);
        mWayTileCount++;

        // mPreScore projects the score along the path: onewayaddscore per tile plus each award's
        // score, frozen once the max-score marker has been placed.
        if(!isMaxScore)
        {
            mPreScore += SingletonBehaviour<WallBallConfigManager>.Instance.gameConfig.onewayaddscore;
        }
        
        GameObject awardObject = null;
        // Both door intervals are used as divisors and must be non-zero. With smalldoor 5 and
        // bigdoor 20, tiles 5, 10 and 15 get "1" and tile 20 gets "2". Otherwise a single "3"
        // marker appears when the projection reaches maxScore, and every other tile gets "0".
        if(mWayTileCount %  SingletonBehaviour<WallBallConfigManager>.Instance.gameConfig.smalldoor == 0
            && mWayTileCount % SingletonBehaviour<WallBallConfigManager>.Instance.gameConfig.bigdoor != 0)
        {
            awardObject = SingletonBehaviour<WallBallAwardGoodsManager>.Instance.CreateWayAward("1");
            
        }
        else if (mWayTileCount % SingletonBehaviour<WallBallConfigManager>.Instance.gameConfig.bigdoor == 0)
        {
            awardObject = SingletonBehaviour<WallBallAwardGoodsManager>.Instance.CreateWayAward("2");
        }
        else if(mPreScore >= maxScore && !isMaxScore)
        {
            awardObject = SingletonBehaviour<WallBallAwardGoodsManager>.Instance.CreateWayAward("3");
            if (awardObject != null) awardObject.GetComponent<wallball_goods_wayaward_maxscore>().SetMaxScoreTextMesh(maxScore);
            isMaxScore = true;
        }
        else
        {
            awardObject = SingletonBehaviour<WallBallAwardGoodsManager>.Instance.CreateWayAward("0");
        }

        if(awardObject != null)
        {
            // The tile's local point (0,0,1) is converted to world space and then assigned as the
            // award's local position.
            awardObject.transform.localPosition = tile.transform.TransformPoint(new Vector3(0.0f, 0.0f, 1.0f));
            awardObject.transform.localScale = Vector3.one;
            mWayAwards.Add(awardObject);
            
            // The award's score counts toward the projection only before the max-score marker
            // exists.
            if(!isMaxScore)
            {
                jsondata_level_award_data award = awardObject.GetComponent<wallball_goods_wayaward>().awardData;
                mPreScore += award.award_addscore;
            }
        }
    }

    /// <summary>
    /// Picks a style from 0 to 12 (the integer upper bound of Range is exclusive) and applies it to
    /// the pool and the start tile. CreatStartWay sets it back to 12.
    /// </summary>
    public void ResetWayStyle()
    {
        styleindex = UnityEngine.Random.Range(0, 13);
        print("styleindex:"+styleindex);
        for (int i = 0; i < mAllWays.Count; ++i)
        {
            mAllWays[i].ResetStyle(styleindex);
        }

        mStartTile.ResetStyle(styleindex);
    }

    /// <summary>
    /// Takes a tile from the pool, puts it one unit along +Z from the given tile, and inserts it
    /// into the path at the given index.
    /// </summary>
    protected void AlterNextWay(wallball_goods_way tile,int index)
    {
        if (mCacheTiles.Count <= 0)
        {
            Debug.LogError("run here");
            return;
        }

        wallball_goods_way newtTile = mCacheTiles.Dequeue();
        newtTile.gameObject.SetActive(true);

        Vector3 pos = tile.transform.localPosition;
        newtTile.transform.localPosition = pos + new Vector3(0.0f,0.0f, 1.0f);
        mWayTiles.Insert(index, newtTile);
    }

    /// <summary>
    /// Iterates backward because tiles are removed during the loop. Start and revive tiles are only
    /// hidden, since they are not pooled.
    /// </summary>
    protected override void DoUpdate(float delta)
    {
        for (int i = mFallTiles.Count - 1; i >= 0; --i)
        {
            wallball_goods_way tile = mFallTiles[i];
            tile.OnFall(delta);
            if (tile.transform.localPosition.y < -10.0f)
            {
                tile.gameObject.SetActive(false);
                if((tile is wallball_goods_startway) == false 
                    && (tile is wallball_goods_reviveway) == false)
                {
                    mCacheTiles.Enqueue(tile);
                }
                
                mFallTiles.Remove(tile);
            }
        }
    }


    /// <summary>
    /// Three rules apply in order. If the last seven directions are all the same and not None, the
    /// path is forced to turn. If there is no history, X or Z is chosen 50/50. Otherwise the path
    /// turns with probability diffcult/15; speed 3 gives 0.2, and 15 or more always turns. None is
    /// therefore never returned.
    /// </summary>
    protected TileDirection RandomNextWayDirection(float diffcult)
    {
        if(mRecentDirecttion[6] == mRecentDirecttion[5]
            && mRecentDirecttion[6] == mRecentDirecttion[4]
            && mRecentDirecttion[6] == mRecentDirecttion[3]
            && mRecentDirecttion[6] == mRecentDirecttion[2]
            && mRecentDirecttion[6] == mRecentDirecttion[1]
            && mRecentDirecttion[6] == mRecentDirecttion[0]
            && mRecentDirecttion[6] != TileDirection.None)
        {
            if(mRecentDirecttion[6] == TileDirection.X_Direction)
            {
                return TileDirection.Z_Direction;
            }
            return TileDirection.X_Direction;
        }

        if(mRecentDirecttion[0] == TileDirection.None)
        {
            if(Random.Range(0.0f,100.0f) >= 50.0f)
            {
                return TileDirection.Z_Direction;
            }
            return TileDirection.X_Direction;
        }

        float probality = diffcult / 15.0f;
        // Reseeds Unity's shared generator from its seed plus one before drawing a value in [0,1].
        int seed = Random.seed;
        Random.seed = seed + 1;
        Random.InitState(seed + 1);
        float randomValue = Random.value;
        if(randomValue >= probality)
        {
            return mRecentDirecttion[0];
        }
        else
        {
            if(mRecentDirecttion[0] == TileDirection.X_Direction)
            {
                return TileDirection.Z_Direction;
            }
            return TileDirection.X_Direction;
        }
        
    }

    /// <summary>
    /// Shifts every entry one slot toward the end, dropping the oldest at index 6, then stores the
    /// new direction at index 0.
    /// </summary>
    protected void UpdateRecentDirection(TileDirection dir)
    {
        for (int i = mRecentDirecttion.Length - 1; i > 0; --i)
        {
            mRecentDirecttion[i] = mRecentDirecttion[i - 1];
        }

        mRecentDirecttion[0] = dir;
    }

    #endregion
}
