/*
 * Runs one dragon-catching round. On start it loads the ball config table and requests the
 * player's ball inventory over a DES-encrypted HTTP call. Only when that list comes back non-empty
 * does it spawn the dragon, place it and put the selected ball at the throwing spot. The dragon
 * goes either at a fixed spot in front of the camera or, in AR mode, at one of four points 17
 * units out along the axes; while AR is on, each frame shows an arrow toward the dragon whenever
 * it leaves the view. Throws are counted per bag slot, and when a round ends the counts are
 * reported to the server alongside a request for the captured creature.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class CatchDragonLogicManager : SingletonBehaviour<CatchDragonLogicManager>
{
    public int defendCount;
    public GameObject target;    
    public GameObject ball;
    public int EscapeTrigger = 5;
    public jsondata_user_data userData;
    public Transform ballPos;
    public bool isThrow = true;
    public Dictionary<string, Data_Ball_Config> mDictConfig;
    /// <summary>
    /// Selected bag slot. It indexes userData.result and picks the throw counter in BallOperate, so
    /// it must stay within the received list.
    /// </summary>
    public static int bagIndex;
    /// <summary>
    /// Static so other classes can read the mode. DoStart sets it true, and it chooses between AR
    /// and fixed placement and between the two panel states.
    /// </summary>
    public static bool isOpenAr;
    public float minRange=6.5f;
    public float maxRange=7f;
    public bool isShowTip;
    /// <summary>
    /// Off-screen arrow created by ControllTargetTip; it is destroyed again whenever the dragon is
    /// visible.
    /// </summary>
    private GameObject targetTip;
    /// <summary>
    /// Balls thrown from bag slots 0, 1 and 2 during this round, reported by delete().
    /// </summary>
    private int _ball1;
    private int _ball2;
    private int _ball3;
    /// <summary>
    /// Height shared by all four AR spawn points in RandomTargetPos.
    /// </summary>
    public float dropDistance=-1f;
    /// <summary>
    /// Maps each bag slot index to the server's Incrementid for that entry, so delete() can name
    /// each slot in its report.
    /// </summary>
    Dictionary<int, string> userID= new Dictionary<int, string>() ;
    private void Start()
    {
        DoStart();
    }

    private void Update()
    {
        if (isShowTip)
        {
            // Runs every frame in AR mode so the arrow appears and disappears as the camera turns.
            ControllTargetTip(target,Camera.main);
        }
    }
    private void DoStart()
    {
        isOpenAr = true;          
        // 静态的选中球位置留自上一局,背包可能已变少
        bagIndex = 0;
        
        //添加巨龙的配置
        InitUser();
        //请求物品列表
        Message_UserList();

        //显示UI
        SingletonBehaviour<CatchDrangonUIManager>.Instance.InitUI();

        SingletonBehaviour<CatchGamePanel>.Instance.CatchGamePanelStart();
       
    }

    private void InitUser()
    {
        // The table is keyed by article id. DoStart loads it before sending the inventory request
        // because AddBall looks up the ball prefab name here when the response arrives.
        mDictConfig = ReadTable.Read<Dictionary<string, Data_Ball_Config>>(SingletonBehaviour<ResourceManager>.Instance.GetResource<TextAsset>(ResourceSource.game, "config/", "ball_config", false).text, 1);
    }

    //请求用户背包球的种类及个数
    public void Message_UserList()
    {
        SingletonUI<LoadingPanel>.Instance.Open(string.Empty, 0.5f);
        SingletonBehaviour<MessageManager>.Instance.HttpSend("/game/getUserArticleidTheBall?customerId", (o) =>
        {
            MessageUserListOK(o);
        }, (o) =>
        {
            MessageUserListError(o);
        }, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID);
    }

    private void MessageUserListOK(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        // Decrypted before JSON parsing. Only a flag of "1" continues; any other flag leaves the
        // scene without a dragon or ball.
        var data = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        Debug.Log("data" + data);
        userData = JsonUtility.FromJson<jsondata_user_data>(data);
        if (userData.flag == "1")
        {
            //球的种类>0  
            if (userData.result != null)
            {
                for (int i = 0; i < userData.result.Count; i++)
                {
                    // Index i follows the slot order of result, and delete() relies on that same
                    // order.
                    userID.Add(i, userData.result[i].Incrementid);
                }
                SingletonBehaviour<CatchGamePanel>.Instance.UpdateBallList(userData);
            }
            if (userData.result == null || userData.result.Count == 0)
            {
                //物品信息为空
                //没有可用于抓捕的道具
                return;
            }
            else
            {
                // Order matters: AddBall switches the dragon's collider to trigger and
                // AddTargetPos places and decorates it, so the dragon must exist first.
                AddTarget();
                if (isOpenAr)
                {
                    // The per-frame arrow is turned on only in AR, where the dragon can end up
                    // behind the player.
                    isShowTip = true;
                    SingletonBehaviour<CatchGamePanel>.Instance.ArState();
                }
                else
                {
                    isShowTip = false;
                    SingletonBehaviour<CatchGamePanel>.Instance.NomalState();
                }

                AddBall();
                AddTargetPos();
            }
        }
    }

    private void MessageUserListError(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        // 失败时返回的是错误信息,没有加密
        SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!");
        Debug.LogError("run here：" + respond.respond);
    }


    public void OpenAr()
    {
        SingletonBehaviour<ManagerControll>.Instance.playCamera.SetActive(true);
        Camera.main.GetComponent<GyroController>().enabled = true;
    }

    public void CloseAr()
    {
        SingletonBehaviour<ManagerControll>.Instance.playCamera.SetActive(true);
        Camera.main.GetComponent<GyroController>().enabled = false;
        // Resets the view to straight ahead so the fixed dragon at z = 17 from TargetPos is in
        // front.
        Camera.main.transform.localEulerAngles = Vector3.zero;
    }
    //投放球
    public void AddBall()
    {
        if (ball != null)
        {
            Destroy(ball);
        }
        // The prefab name comes from the config entry for the selected slot's articleid, so
        // bagIndex must be a valid index into result and that id must exist in mDictConfig.
        ball = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/model/",
            mDictConfig[userData.result[bagIndex].articleid].prefab, false);
        // While held, the ball has no gravity and a trigger collider so it stays at the throw
        // point. ThrowBall in CatchDrangonEffectManager restores collision and gravity and stops
        // this animator.
        ball.GetComponent<Rigidbody>().useGravity = false;
        ball.GetComponent<SphereCollider>().isTrigger = true;
        // This reaches into the dragon, so AddTarget must have run first.
        target.GetComponentInChildren<CapsuleCollider>().isTrigger = true;
        ball.transform.parent = SingletonBehaviour<BallPos>.Instance.ballPos.transform;
        ball.transform.localPosition = Vector3.zero;
        ball.transform.localEulerAngles = Vector3.zero;
        ball.transform.localScale = Vector3.one;
        ball.SetActive(true);
        ball.GetComponent<Animator>().enabled = true;
    }

    //创建目标
    private void AddTarget()
    {
        if (target != null)
        {
            Destroy(target);
        }

        target = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/model/",
        Singleton<GlobalDataManager>.Instance.GetCurrentEnterSceneInfo<MapRoleInfo_Dragon>().modelname, false);
        {
            target.GetComponentInChildren<Animator>().SetBool("toidleb", true);
        }
    }

    private void AddTargetPos()
    {
        if (isOpenAr)
        {
            ArTargetPos();
        }
        else
        {
            TargetPos();
        }
        // The single idle effect instance is moved onto the new dragon.
        SingletonBehaviour<CatchDrangonEffectManager>.Instance.PlayTargetIdleEf(target);
    }    


    public void TargetPos()
    {
        if (target == null)
        {
            return;
        }
        target.transform.position = new Vector3(0, -1, 17f);
        target.transform.localEulerAngles = new Vector3(5, 180, 0);
        target.transform.localScale = Vector3.one * 4.5f;
        target.transform.LookAt(Camera.main.transform.position);
    }

    public void ArTargetPos()
    {
        if (target == null)
        {
            return;
        }
        Vector3 tempVector = Camera.main.transform.position;
        target.transform.localScale = Vector3.one * 4.5f;
        target.transform.position = RandomTargetPos();
        Debug.LogError("目标的位置：" + target.transform.position);
        target.transform.LookAt(tempVector);
        Vector3 tempAngle = target.transform.localEulerAngles;
        // Keeps only the yaw from LookAt so the dragon stands upright. With the camera at the
        // origin and the dragon at (17, -1, 0), LookAt tilts it slightly upward; zeroing x and z
        // leaves a yaw of 270 degrees, facing the player.
        target.transform.localEulerAngles = new Vector3(0, tempAngle.y, 0);
        Debug.LogError("目标的Y轴的旋转角度"+ target.transform.localEulerAngles);
    }

    //随机生成目标的位置
    private Vector3 RandomTargetPos()
    {
        Vector3 pos;
        Vector3 front = new Vector3(0, dropDistance, 17f);
        Vector3 back = new Vector3(0, dropDistance, -17);
        Vector3 right = new Vector3(17, dropDistance, 0);
        Vector3 left = new Vector3(-17, dropDistance, 0);
        Vector3[] positions = new Vector3[] { front, back, right, left };
        // The integer overload excludes the upper bound, so index is 0 to 3 and each of the four
        // points is equally likely.
        int index = UnityEngine.Random.Range(0, 4);
        pos = positions[index];
        return pos;
    }

    //使用后从背包减少
    public void BallOperate(int bagIndex)
    {  
        // Only slots 0 to 2 are counted; throws from any other slot are not recorded.
        switch (bagIndex)
        {
            case 0:
                _ball1++;
                break;
            case 1:
                _ball2++;
                break;
            case 2:
                _ball3++;
                break;
            default:
                break;
        }
    }

    public void OpenSuccessPanel()
    {
        // Reports consumed balls and requests the creature as two separate requests; neither waits
        // for the other.
        Message_SanUserArticleid();
        SingletonBehaviour<CatchGamePanel>.Instance.isSend = false;
        Message_GetCreature();
    }
    //消耗球的数量
    public void Message_SanUserArticleid()
    {
        // Sends the customer id together with the report string built by delete(userData).
        SingletonBehaviour<MessageManager>.Instance.HttpSend("/game/listsanUserArticleid?customerId;listdata", (o) =>
        {
            MessageSanOK(o);
        }, (o) =>
        {
            MessageSanError(o);
        }, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID, delete(userData));
    }

    private void MessageSanOK(HttpRespondData respond)
    {
        var data = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        jsondata_result returnData = JsonUtility.FromJson<jsondata_result>(data);
        if (string.Equals( returnData.flag, "1"))
        {
            Debug.LogError("删除成功");
        }
    }

    private void MessageSanError(HttpRespondData respond)
    {
    }

    private string delete(jsondata_user_data data)
    {
        // Stays empty when nothing can be reported, including a bag with zero or more than three
        // kinds, since only three counters exist.
        string datastring = string.Empty;
        // 背包没有取到(请求失败)时与空背包一样,没有可上报的
        if (data == null || data.result == null)
        {
            return datastring;
        }
            if (data.result.Count == 1)
            {
            datastring = string.Format("{0},{1}", userID[0], _ball1);
            }
            if (data.result.Count == 2)
            {
            // Example: two kinds with ids A and B, after two throws from slot 0 and none from slot
            // 1, gives "A,2;B,0".
            datastring = string.Format("{0},{1};{2},{3}", userID[0],_ball1,userID[1],_ball2);
            }
            if (data.result.Count == 3)
            {
            datastring = string.Format("{0},{1};{2},{3};{4},{5}", userID[0], _ball1, userID[1], _ball2,userID[2],_ball3);
            }
        
        Debug.LogError("删除的种类及个数：" + datastring);
        return datastring;
    }

    //抓捕妖王请求数据
    private void Message_GetCreature()
    {
        SingletonUI<LoadingPanel>.Instance.Open(string.Empty, 0f);
        SingletonBehaviour<MessageManager>.Instance.HttpSend("/util/getCreature?customerId;dId",o =>
        {
            MessageGetCreatureOK(o);
        }, o =>
        {
            MessageGetCreatureError(o);
        }, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID,
        Singleton<GlobalDataManager>.Instance.GetCurrentEnterSceneInfo<MapRoleInfo_Dragon>().id);
    }

    private void MessageGetCreatureOK(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        var data = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        Debug.Log("data" + data);
        jsondata_getCreature getData = JsonUtility.FromJson<jsondata_getCreature>(data);
        // On success, the success panel receives the creature result and the dragon object.
        // Otherwise the server's message is shown with a close callback.
        if (getData.flag == "1")
        {
            SingletonBehaviour<CatchDrangonUIManager>.Instance.OpenCatchSuccessPanel();
            SingletonBehaviour<CatchSuccessPanel>.Instance.Open(getData.result, target);
        }
        else
        {
            SingletonUI<NoticePanel>.Instance.Open(getData.msg, SingletonUI<NoticePanel>.Instance.Close);

        }
    }

    private void MessageGetCreatureError(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!");
    }

    //判断目标是否在屏幕内
    public bool CheckTargetInScreen( GameObject target)
    {
        if (target == null)
        {
            // A missing target counts as on screen, so no arrow is wanted for it.
            return true;
        }
        Vector3 vecScreenPos = Camera.main.WorldToScreenPoint(target.transform.position);

        // First rejects points whose projection lies outside the screen rectangle.
        if (vecScreenPos.x > Screen.width || vecScreenPos.y > Screen.height || vecScreenPos.x < 0 || vecScreenPos.y < 0)
        {
            return false;    
        }
        
        Vector3 dirToTarget = target.transform.position - Camera.main.transform.position; //得到朝向
        // Rotating by the inverse camera rotation gives the direction in camera space. A point
        // behind the camera can still project inside the screen rectangle, so this z test is
        // needed as well.
        dirToTarget = (Quaternion.Inverse(Quaternion.Euler(Camera.main.transform.eulerAngles))) * dirToTarget;   //世界转屏幕空间
        if (dirToTarget.z <= 0)//不在相机前面
        {
            return false;
        }
        return true;
    }
    private void ControllTargetTip(GameObject theTarget,Camera theCamera)
    {
        if (theTarget == null)
        {
            Destroy(targetTip);
            return;
        }
        if (CheckTargetInScreen(theTarget))
        {
            if (targetTip != null)
            {
                Destroy(targetTip);
            }
        }
        else
        {
            if (targetTip == null)
            {
                //添加Tip
                targetTip = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/ui/",
                    "arrowonui", false);
                targetTip.SetActive(true);
            }
            // Re-applied every frame while off screen: the arrow is parented under the game panel,
            // its scale, depth and rotation are reset, and its TargetInUI gets the camera and
            // dragon.
            targetTip.transform.SetParent(SingletonBehaviour<CatchGamePanel>.Instance.gameObject.transform);
            targetTip.transform.localScale = Vector3.one;
            targetTip.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(targetTip.GetComponent<RectTransform>().anchoredPosition3D.x,targetTip.GetComponent<RectTransform>().anchoredPosition3D.y,0);
            targetTip.transform.localEulerAngles = Vector3.zero;
            targetTip.GetComponent<TargetInUI>().theCamera = theCamera;
            targetTip.GetComponent<TargetInUI>().theTarget = theTarget;
        }
    }
}
