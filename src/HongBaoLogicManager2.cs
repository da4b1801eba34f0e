/*
 * Runs one AR red-envelope round. Start loads the flyhb_data and award tables, then GetFindEnvelop
 * asks the server for envelopes, and SendFindEnvelopOK spawns a flying model plus an edge-pointer
 * UI for each eligible entry. Update watches every model; once one stays inside the lock area long
 * enough, it freezes the gyro camera, tweens the model in front of the camera, plays its open
 * animation and calls CheckAward. CheckAward reports the chosen envelope and then requests the
 * prize, and OpenAward shows it through PrizePanel, whose close callback usually calls
 * GetFindEnvelop to start the next round. flyingHongBaoList and tipuiList are parallel lists:
 * index i of one belongs to index i of the other.
 */
using DG.Tweening;
using UnityEngine;
using System;
using System.Collections.Generic;
using EasyAR;

public class HongBaoLogicManager2 : SingletonBehaviour<HongBaoLogicManager2> {
	/// <summary>
	/// config
	/// </summary>
	public static Dictionary<string,Data_FlyhbData> flyhbData;
	/// <summary>
	/// Prize table keyed by prize id; OpenAward only shows a prize whose id is present here.
	/// </summary>
	public static Dictionary<int,Data_Award> mAward;

	/// <summary>
	/// Crosshair animator: Update plays "aimed" while an envelope sits in lockArea and "idle" once
	/// none does.
	/// </summary>
	public Animator uiAnimator;

	/// <summary>
	/// Crosshair rect; checkTargetInLockArea adds its rect edges to the screen centre, so the rect
	/// is read as pixels around the middle of the screen.
	/// </summary>
	public RectTransform lockArea;
	public GameObject lockGo;

	/// <summary>
	/// 飞行红包 : 根据eys中的红包   1.生产飞行红包2.根据时间给飞行红包计时   3.飞行红包入锁定框中  /
	/// 红包打开前 根据红包是否在锁定框中，做不同显示
	/// 红包打开动画 暂停飞行动画
	/// 点击红包 给服务器发送，点中该红包，获取奖励
	/// 打开奖励
	/// </summary>
	private bool isFlyingHBInScreen = false, isFlyingHBInLockArea = false,isFlyingHBOpening = false;

	private bool sendEnvelopFlag = false;
	//奖励数据
	private string url;
	private int prizeId;
	/// <summary>
	/// Last successful envelope list from the server; Update looks up an entry by the index encoded
	/// in the model's name.
	/// </summary>
	private jsondata_flyhb_findEnvelop envelop;
	private jsondata_flyhb_findEnvelop_data envlop_data;
	//最终选中的一个数据
	private jsondata_flyhb_findEnvelop_data selectFindEnvelopData = null;

	/// <summary>
	/// fly hb
	/// </summary>
	private List<DateTime> _timeEnds = new List<DateTime>();
	/// <summary>
	/// Spawned envelope models; index i pairs with tipuiList[i], so both lists are filled together
	/// in showFlyingHongBao and emptied together in clearFlyHongBao.
	/// </summary>
	private List<GameObject> flyingHongBaoList = new List<GameObject>();
	private List<GameObject> tipuiList = new List<GameObject>();
	private List<int> inlockHBList = new List<int>();
	/// <summary>
	/// minRange and maxRange bound the horizontal distance from the camera at which envelopes
	/// spawn; dropDistance is added to their height.
	/// </summary>
	public float minRange = 15.0f;
	public float maxRange = 18.0f;
	public float dropDistance = 1.0f;
	public float moveIntervalTime = 3.0f;
	public float moveRange = 2.0f;


	private bool isRandMoveing = true;
	/// <summary>
	/// Also serves as the phase counter of the lock-and-open sequence in Update.
	/// </summary>
	public float openHBWaitTime = 1f;

	private bool canUpdate = true;

	private void Awake(){
		// setCamera is handed to InitAR as a callback, so the clear flags are changed from within
		// the AR setup call.
		EasyARTools.InitAR (setCamera, 1f);
	}

	private void setCamera(){
		// Clearing only depth keeps the colour already rendered by earlier cameras behind the 3D
		// envelopes.
		Camera.main.clearFlags = CameraClearFlags.Depth;
	}

	// Use this for initialization
	void Start () 
	{
		//init 
		InitConfig ();

		// InitConfig has to run first, because OpenAward reads mAward once the server answer
		// arrives.
		GetFindEnvelop ();
	}
		

	void Update () {
		if (flyingHongBaoList.Count > 0)
		{
			// 当前所有红包的处理
			for (int i = 0; i < flyingHongBaoList.Count; i++) 
			{
				// Off-screen envelopes show their edge pointer (tipuiList[i]); visible ones hide
				// it.
				if (checkTargetInScreen (flyingHongBaoList [i]))
				{
					tipuiList [i].SetActive (false);
					if (checkTargetInLockArea (flyingHongBaoList [i], lockArea)) {
						print ("flying in lock");
						uiAnimator.Play ("aimed");

						//停止摄像机的移动
						openHBWaitTime -= 0.01f;
						// openHBWaitTime drops 0.01 per frame while locked. From 1 it goes below 0
						// after about 100 frames and jumps to 9 (fly-in). It goes below 8.5 after
						// about 50 more frames and jumps to 50 (open animation). It goes below 49
						// after about 100 more and jumps to 100, which no window matches, so
						// CheckAward fires once. The count is per frame, so the real duration
						// depends on frame rate.
						if (openHBWaitTime < 0.0f) {
							openHBWaitTime = 9;
							// With the gyro controller off, the camera no longer follows the
							// device, so the spot the model tweens to stays in front of the view.
							Camera.main.gameObject.GetComponent<GyroController>().enabled = false;
							lockGo.SetActive (false);
							// Running tweens are finished first so they don't act on the model
							// alongside the two new ones.
							DOTween.CompleteAll ();
							// Turns the model to the camera's rotation flipped 180 degrees about
							// up, so it faces back toward the camera, and moves it 5 units in
							// front of the camera over 1 second.
							flyingHongBaoList [i].transform.DORotateQuaternion (Camera.main.transform.rotation* Quaternion.Euler (Vector3.up * 180f), 1f);
							flyingHongBaoList [i].transform.DOMove (Camera.main.transform.position + Camera.main.transform.forward * 5f,1f);

						}
						//飞向摄像机
						if(openHBWaitTime>7.0f&&openHBWaitTime<8.5f){
							openHBWaitTime=50;

							//停止动画,开始开红包动画
							flyingHongBaoList [i].transform.FindChild ("FLY RP@fly").GetComponent<Animator> ().Play ("open");
							SingletonBehaviour<SoundManager>.Instance.PlaySound(ResourceSource.game, "hongbao-open", false);
							//进入打开页面时需和服务器交互
						}
						if(openHBWaitTime > 48.0f&&openHBWaitTime < 49.0f){
							openHBWaitTime=100;
							//show award
							print("envop  id ="+flyingHongBaoList [i].name.Substring(5));
							// Model names are "flyhb" plus the index into envelop.result, so
							// Substring(5) recovers that index; for example "flyhb3" gives 3.
							CheckAward (envelop.result [ int.Parse(flyingHongBaoList [i].name.Substring(5))]);
						}
					}

					else if (!TargetInLockArea ())
					{
						// Reached only when no envelope at all is in the lock area, so another
						// locked envelope keeps the timer running.
						uiAnimator.Play ("idle");
						openHBWaitTime = 1;
					}
				}
				else 
				{
					tipuiList [i].SetActive (true);
				}
			}
		}
	}

	/// <summary>
	/// 初始化表数据
	/// </summary>
	private void InitConfig(){
		var configAsset = SingletonBehaviour<ResourceManager>.Instance.GetResource<TextAsset>(ResourceSource.game, "config/", "flyhb_data");
		flyhbData = ReadTable.Read<Dictionary<string,Data_FlyhbData>> (configAsset.text,1);
		configAsset = SingletonBehaviour<ResourceManager>.Instance.GetResource<TextAsset>(ResourceSource.game, "config/", "award");
		mAward = ReadTable.Read<Dictionary<int, Data_Award>> (configAsset.text, 1);
	}




	/// <summary>
	/// 离开游戏
	/// </summary>
	public void hongbaoExit(){
		// Sends "GameOver" to LogicManager; used as the close callback of the prize panel when the
		// server returns no envelopes.
		SingletonBehaviour<LogicManager>.Instance.SentEvent("GameOver");
	}
	/// <summary>
	/// 获得红包数据
	/// </summary>
	public void GetFindEnvelop(){
		print ("发送获取红包请求!");
		// The loading panel stays up until SendFindEnvelopOK or SendFindEnvelopFaild closes it.
		SingletonUI<LoadingPanel>.Instance.Open (string.Empty,0f);
		// The customer id fills the customerId name in the path; the reply is decrypted with DES
		// in SendFindEnvelopOK.
		SingletonBehaviour<MessageManager>.Instance.HttpSend("/util/findEnvelopMsg?customerId", SendFindEnvelopOK,SendFindEnvelopFaild,EncryType.DES,Singleton<GlobalDataManager>.Instance.global_user_info.customID);
	}
	public void SendFindEnvelopOK(HttpRespondData respond){
		SingletonUI<LoadingPanel>.Instance.Close ();
		string msg = SingletonBehaviour<EncryManager> .Instance.Decrypt (respond.respond,EncryType.DES);
		Debug.Log ("收到红包请求"+msg);
		jsondata_flyhb_findEnvelop findEnvelop = JsonUtility.FromJson<jsondata_flyhb_findEnvelop> (msg);
		// A flag of "1" means success; any other flag shows the server message, with
		// GetFindEnvelop as the retry.
		if (findEnvelop.flag == "1") {
			if (findEnvelop.result.Count == 0) //没有红包活动已经结束
			{
				// An empty list shows the award_crazylimit prize resource and leaves the game when
				// the panel closes.
				OpenPrizePanel ("award_crazylimit", string.Empty, hongbaoExit);

			} else {
				//激活旋转
				openHBWaitTime = 1f;
				Camera.main.gameObject.GetComponent<GyroController> ().enabled = true;
				isRandMoveing = true;
				clearFlyHongBao ();
				envelop = findEnvelop;
				sendEnvelopFlag = true;
				checkHongBaoState (1);
			}
		} else {
			SingletonUI<NoticePanel>.Instance.Open (findEnvelop.msg, GetFindEnvelop);
		}
	}
	private void SendFindEnvelopFaild(HttpRespondData respond){
		SingletonUI<LoadingPanel>.Instance.Close ();
		// On network failure the notice offers a retry that reruns the same request.
		SingletonUI<NoticePanel>.Instance.Open ("网络异常,请检查网络,重试!",GetFindEnvelop);
	}

	//===========向服务器发送找到红包的请求===============
	public void ReportEnvelop(){
		SingletonUI<LoadingPanel>.Instance.Open (string.Empty, 0f);
		Debug.Log ("selectFindEnvelopData.id" + selectFindEnvelopData.id + "selectFindEnvelopData.envelopID" + selectFindEnvelopData.envelopID);
		// Sends the customer id, envelopID and id, in the order of the three names in the path.
		SingletonBehaviour<MessageManager>.Instance.HttpSend ("/util/reportEnvelopeMsg?customerId;eId;pid",ReportEnvelopOK, ReportEnvelopFaild, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID, selectFindEnvelopData.envelopID, selectFindEnvelopData.id); 
	}
	public void ReportEnvelopOK(HttpRespondData respond){
		string msg = SingletonBehaviour<EncryManager> .Instance.Decrypt (respond.respond,EncryType.DES);
		SingletonUI<LoadingPanel>.Instance.Close ();
		Debug.Log ("reportok:" + msg);
		jsondata_hongbao_result re = JsonUtility.FromJson<jsondata_hongbao_result> (msg);
		// Only a flag of "1" moves on to the prize request; with any other flag, the loading panel
		// is closed and nothing further happens.
		if (re.flag == "1") {
			//向服务器请求对应红包的奖励
			CheckAward ();
		}
	}
	private void ReportEnvelopFaild(HttpRespondData respond){
		SingletonUI<LoadingPanel>.Instance.Close ();
		// Retry reruns the report with the same selectFindEnvelopData.
		SingletonUI<NoticePanel>.Instance.Open ("网络异常,请检查网络,重试!",ReportEnvelop);
	}


	//============发送请求 向服务器请求红包奖励============
	public void CheckAward(jsondata_flyhb_findEnvelop_data _selectFindEnvelopData){
		SingletonUI<LoadingPanel>.Instance.Open (string.Empty, 0f);
		// Entry point from Update: it stores the chosen entry and then reports it, and the prize
		// request follows in ReportEnvelopOK.
		selectFindEnvelopData = _selectFindEnvelopData;
		ReportEnvelop ();
	}
	public void CheckAward(){
		SingletonUI<LoadingPanel>.Instance.Open (string.Empty, 0f);
		// Sends the activity id, a fixed gameData of 0, the customer id and the envelope's id, in
		// the order of the names in the path.
		SingletonBehaviour<MessageManager>.Instance.HttpSend("/game/getPrizeInfo?actId;gameData;customerId;eId", CheckAwardOK,CheckAwardFaild,EncryType.DES, Singleton<GlobalDataManager>.Instance.GetCurrentEnterSceneInfo<MapRoleInfo_HongBao>().activityid,0,Singleton<GlobalDataManager>.Instance.global_user_info.customID,selectFindEnvelopData.id);
	}
	private void CheckAwardFaild(HttpRespondData respond){
		SingletonUI<LoadingPanel>.Instance.Close();
		// Retry calls the parameterless CheckAward, reusing the stored selectFindEnvelopData.
		SingletonUI<NoticePanel>.Instance.Open ("网络异常,请检查网络,重试!",CheckAward);
	}
	private void CheckAwardOK(HttpRespondData respond){
		SingletonUI<LoadingPanel>.Instance.Close();
		string msg = SingletonBehaviour<EncryManager> .Instance.Decrypt (respond.respond,EncryType.DES);
		Debug.Log ("FlyHB CheckAwardOK " + msg);
		// The camera is turned back to zero rotation before the prize opens. Models and pointers
		// are then cleared while the prize panel is up.
		jsondata_award award = JsonUtility.FromJson<jsondata_award> (msg);
		//为了摄像机转回初始位置
		Camera.main.transform.rotation = Quaternion.Euler (Vector3.zero);
		//打开奖励ui
		OpenAward (award);

		//清除飞行红包
		clearFlyHongBao();
	}

	//========================飞行ar hongbao配置相关=================================start

	/// <summary>
	/// 根据不同红包的状态 处理
    /// 现在只显示开始的红包(会飞行的)
	/// </summary>
	private void checkHongBaoState(int isfromserver){
		// The index i becomes the envelope's id in showFlyingHongBao, tying each model to its
		// entry in envelop.result.
		for (int i = 0; i < envelop.result.Count; i++) 
		{
			//开始    条件(type==1  countDown!=0) 
			if (envelop.result[i].type == "1" && isfromserver==1) 
			{

				// Type "1" entries spawn whenever isfromserver is 1; type "2" entries spawn only
				// once their countDown is 0 or below.
				showFlyingHongBao (i,"1");
			}

			//倒计时  (type ==2,countDown =0)
			if (envelop.result[i].type == "2" && envelop.result [i].countDown <= 0&&isfromserver==1) 
			{
				showFlyingHongBao (i,"2");
			}
		}
	}

	/// <summary>
	/// 根据红包返回的飞行红包数据，显示ui和红包
	/// </summary>
	private void showFlyingHongBao(int hongbaoid,string type){
		lockGo.SetActive (true);
		GameObject 	hongbao = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/model/", "flyhb_model");
		hongbao.name = "flyhb" + hongbaoid;
		hongbao.transform.FindChild ("Dialog/TipText").GetComponent<TextMesh> ().text = string.Empty;
		// Places the model at a random spot around the camera, 15 to 18 units away horizontally
		// with the default ranges, raised by dropDistance.
		hongbao.transform.position = randomTargetPos(minRange,maxRange,dropDistance,Camera.main.transform.position);
		hongbao.transform.localScale = Vector3.one * 5;
		// Looks at the camera, then keeps only the yaw, so the model stays upright while facing
		// the camera.
		hongbao.transform.LookAt (Camera.main.transform.position);
		Vector3 vec = hongbao.transform.localEulerAngles;
		hongbao.transform.localEulerAngles = new Vector3(0, vec.y, 0);

		flyingHongBaoList.Add (hongbao);

		GameObject tipui = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/ui/", "tipui");
		tipui.name ="tipui"+hongbaoid;
		GameObject parent = GameObject.Find ("Canvas");
		// Parenting to Canvas before Init matters: PointToTargetInUI reads its parent rect as the
		// area in which it places the arrow.
		tipui.transform.SetParent (parent.transform);
			tipui.transform.localScale = Vector3.one;
		tipui.GetComponent<PointToTargetInUI> ().Init (Camera.main, hongbao);
		tipuiList.Add (tipui);
	}


	/// <summary>
	/// 在中心点周围随机产生红包位置
	/// </summary>
	/// <returns>The target position.</returns>
	private Vector3 randomTargetPos(float minR,float maxR,float dropDis,Vector3 posZero){
		Vector3 finalPos;
		bool needRand=false;
		do {
			//产生minR 到maxR的向量
			Vector2 vec = UnityEngine.Random.insideUnitCircle * (maxR-minR);

			// insideUnitCircle scaled by (maxR-minR) gives a length from 0 to that span, and
			// renormalizing to minR plus that length moves the point into the ring; with 15 and
			// 18, a length of 2 gives radius 17 in the same direction.
			Vector2 vecr = vec.normalized* (minR+vec.magnitude);
			//3维化
			Vector3 v3 = new Vector3 (vecr.x,dropDis, vecr.y);
			// The ring lies in the x/z plane, offset from posZero, with dropDis as the height.
			finalPos = v3 + posZero;
			Debug.Log (finalPos+"posZero"+posZero);
		} while(needRand);

		return finalPos;
	}


	/// <summary>
	/// 检查目标是否在镜头内
	/// </summary>
	/// <returns><c>true</c>, if target in screen was checked, <c>false</c> otherwise.</returns>
	/// <param name="theTarget">The target.</param>
	private bool checkTargetInScreen(GameObject theTarget)
	{
		// A missing target counts as on screen, which keeps its pointer hidden in Update.
		if (theTarget == null) {
			return true;
		}
		Vector3 v=Camera.main.WorldToScreenPoint(theTarget.transform.position);

		//判断是否再屏幕内
		if(v.x > Screen.width || v.y > Screen.height || v.x < 0 || v.y <0)
		{
			return false;
		}
		//判断是否在摄像机的前面
		var dir = theTarget.transform.position - Camera.main.transform.position;
		// A point behind the camera can still project inside the screen, so the direction is
		// rotated into camera space and a negative z rejects it.
		dir = Quaternion.Inverse(Quaternion.Euler(Camera.main.transform.eulerAngles)) * dir;
		if (dir.z < 0) {
			return false;
		}

		return true;
	}

	/// <summary>
	/// 检查目标是否在准星范围内
	/// </summary>
	/// <returns><c>true</c>, if target in lock area was checked, <c>false</c> otherwise.</returns>
	private bool TargetInLockArea()
	{
		// Sets isFlyingHBInLockArea as a side effect and stops at the first envelope found inside.
		for (int i = 0; i < flyingHongBaoList.Count; i++) 
		{
			if (checkTargetInLockArea(flyingHongBaoList[i], lockArea))
			{
				isFlyingHBInLockArea = true;
				return true;
			}
		}
		isFlyingHBInLockArea = false;
		return false;
	}
	/// <summary>
	/// 检查目标是否在某一区域范围内
	/// </summary>
	/// <returns><c>true</c>, if target in lock area was checked, <c>false</c> otherwise.</returns>
	/// <param name="theTarget">The target.</param>
	/// <param name="area">Area.</param>
	private bool checkTargetInLockArea(GameObject theTarget, RectTransform area)
	{
		Vector3 v=Camera.main.WorldToScreenPoint(theTarget.transform.position);
		// The rect's edges are added to the screen centre, and Unity's Rect.top is yMin, so topy <
		// bottomy and the test is a strict inside check; for example, width 1080 and left -100
		// give leftx 440.
		float leftx = Screen.width / 2+area.rect.left;
		float rightx = Screen.width / 2+area.rect.right;
		float topy = Screen.height / 2+area.rect.top;
		float bottomy = Screen.height / 2+area.rect.bottom;
		if (v.x > leftx&&v.x<rightx&&v.y>topy&&v.y<bottomy) 
			{
				return true;
			}
			return false;
		}

	/// <summary>
	/// Formats remaining time with two-digit fields, starting at the largest non-zero unit; 1h 5m
	/// 3s gives 剩余01小时：05分：03秒 and 45s gives 剩余45秒. Only the Hours component is read, so whole days
	/// are not shown.
	/// </summary>
	private string GetTimeString(TimeSpan _ts)
	{
		string str = string.Empty;
		if(_ts.Hours >= 1)
		{
			str = string.Format("剩余{0}小时：{1}分：{2}秒", _ts.Hours >= 10? _ts.Hours.ToString(): "0" + _ts.Hours.ToString(),
				_ts.Minutes >= 10? _ts.Minutes.ToString(): "0" + _ts.Minutes.ToString(),
				_ts.Seconds >= 10? _ts.Seconds.ToString(): "0" + _ts.Seconds.ToString());
		}
		else if(_ts.Minutes >= 1)
		{
			str = string.Format("剩余{0}分：{1}秒", _ts.Minutes >= 10? _ts.Minutes.ToString(): "0" + _ts.Minutes.ToString(),
				_ts.Seconds >= 10? _ts.Seconds.ToString(): "0" + _ts.Seconds.ToString());
		}
		else
		{
			str = string.Format("剩余{0}秒", _ts.Seconds >= 10? _ts.Seconds.ToString(): "0" + _ts.Seconds.ToString());
		}
		return str;
	}

	/// <summary>
	/// 清除飞行红包及其ui
	/// </summary>
	private void clearFlyHongBao(){
		// Also hides every FlyHBHintPanel UI. It then destroys every model and pointer and empties
		// both lists, so their indices stay paired.
		InstanceUI<FlyHBHintPanel>.Instance.HideAllUI ();
		//清除红包
		foreach (GameObject g in flyingHongBaoList)
		{
			Destroy (g);
		}
		//清除ui
		foreach (GameObject g in tipuiList)
		{
			Destroy (g);
		}
		flyingHongBaoList.Clear ();
		tipuiList.Clear ();
	}
	//========================飞行ar hongbao配置相关=================================end



	//========================领取奖励相关====================start
	/// <summary>
	/// 开启奖励
	/// </summary>
	/// <param name="award">Award.</param>
	public void OpenAward(jsondata_award award)
	{
		// Nothing is shown when the flag isn't "1" or the prize id is not in mAward, so no close
		// callback runs and no new round is requested.
		if (award.flag == "1" && mAward.ContainsKey (award.result.prizeId)) {
			Data_Award dataAward = mAward [award.result.prizeId];
			prizeId = award.result.prizeId;
			Debug.Log ("dataaward:desc:"+dataAward.award_desc
				+" descurl:"+dataAward.award_desc_url+" id:" +dataAward.award_id+" res:"
				+dataAward.award_res+" type:"+dataAward.award_type);
			Debug.Log ("prizeId = "+award.result.prizeId + "dataAward.award_res"+dataAward.award_res);
			// Types 3, 4 and 5 close into OpenEmsUI, OpenUrl and CallBackH5, each of which calls
			// GetFindEnvelop; types 2 and 1 close straight into GetFindEnvelop and also need a
			// non-zero prize id.
			if (dataAward.award_type == "3") {
				print ("award type = 3");
				//邮寄
				OpenPrizePanel (dataAward.award_res, string.Empty, OpenEmsUI);
			} else if (dataAward.award_type == "4") {
				url = award.result.url;
				print ("award type = 4:"+url);
				OpenPrizePanel (dataAward.award_res, string.Empty, OpenUrl);
			} else if (dataAward.award_type =="5") {
				url = award.result.url;
				OpenPrizePanel (dataAward.award_res, string.Empty, CallBackH5);
			} else {
				if (dataAward != null && award.result.prizeId != 0) {
					if (dataAward.award_type == "2") {
						print ("award type = 2");
						// award_desc is a format string whose {0} receives prizeValue.
						OpenPrizePanel (dataAward.award_res, string.Format (dataAward.award_desc, award.result.prizeValue.ToString ()), GetFindEnvelop);
					} else if (dataAward.award_type == "1") {
						//什么都没有
						print ("award type = 1");
						OpenPrizePanel (dataAward.award_res, string.Empty, GetFindEnvelop);
					}
				}
			}
		} 
	}
	/// <summary>
	/// 打开ems ui.
	/// </summary>
	/// <param name="complete">Complete.</param>
	/// <param name="desc">Desc: 描述.</param>
	/// <param name="url">URL: Image ARIcon 的URL地址.</param>
	public void OpenEmsUI(Action complete,string desc, string url)
	{
		// Only runs the callback; desc and url are not used here.
		complete ();
	}
	public void OpenEmsUI ()
	{
		// Reads prizeId stored by OpenAward, so it has to run after a prize was shown.
		OpenEmsUI (GetFindEnvelop, mAward [prizeId].award_desc, mAward [prizeId].award_desc_url);
	}
		
	/// <summary>
	/// 打开ems确认ui.
	/// </summary>
	/// <param name="complete">Complete.</param>
	/// <param name="name">Name: 名字.</param>
	/// <param name="phonenum">Phonenum: 电话号码.</param>
	/// <param name="address">Address: 住址.</param>
	public void OpenEmsConfirmUI(Action complete, string name, string phonenum, string address)
	{
	}

	/// <summary>
	/// 打开网页
	/// </summary>
	public void OpenUrl()
	{
		// The next round is requested before the page opens; url still holds the value saved by
		// OpenAward.
		GetFindEnvelop ();
		Debug.Log ("test web: add url="+url);
		SingletonBehaviour<WebManager>.Instance.Open (url, true);
	}

	/// <summary>
	/// 打开网页
	/// </summary>
	public void CallBackH5()
	{
		GetFindEnvelop ();
		SingletonBehaviour<NativeManager>.Instance.CallH5 (url);
	}
		
	public void OpenPrizePanel(string awardRes, string value, Action complete)
	{
		// Opens the "prizepanel" UI through UIManager, then fills it through the PrizePanel
		// instance; PrizePanel.Close later runs complete.
		GameObject prizePanel = SingletonBehaviour<UIManager>.Instance.OpenUI<GameObject>("prizepanel", ResourceSource.game, Anchor.Center_Center, UILayer.Top);
		InstanceUI<PrizePanel>.Instance.Open(awardRes, value, complete);
	}
	//========================领取奖励相关======================end
}
