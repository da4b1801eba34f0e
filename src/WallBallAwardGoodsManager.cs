/*
 * Loads the per-level award table from the server and decides which award pickups appear on the
 * way and what collecting one does. DoInit clears the timers and counts and requests the table;
 * until a reply with flag "1" is parsed, levelAwards stays null and CreateWayAward returns null.
 * CreateWayAward picks an award and stamps its creation time in itemLifes, which CanCreate reads
 * as a cooldown. It then hands the award data to the pickup's component, whose trigger calls
 * RequestOneAward. Shard ids from the server collect in piecesList for GetGetAwardInfo until
 * ClearAward empties it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.Networking;

/// <summary>
/// JsonUtility fills these public fields by matching JSON keys to field names, so renaming a field
/// here breaks parsing of the server replies.
/// </summary>
[System.Serializable]
public class jsondata_level_award {
	public string msg;
	public jsondata_level_award_datas result;
	public string flag;
}

[System.Serializable]
public class jsondata_level_award_datas {
	/// <summary>
	/// Percent chance, from 0 to 100, that a random pickup is attempted at all; CreateAwardName
	/// compares it against Random.value * 100.
	/// </summary>
	public float show_award_rate;
	public List<jsondata_level_award_data> awards;
}

[System.Serializable]
public class jsondata_level_award_data {
	public float award_rate;
	public int award_num;
	public float min_create_time;
	public byte triger_request_server;
	public int award_id;
	public string award_name;
	public string award_model_name;
	public int award_addscore;
	public int award_num_addition;
	public string desc;
	public string goods_type;
}

[System.Serializable]
public class jsondata_pieces {
	public string msg;
	public int result;
	public string flag;
}

[System.Serializable]
public class jsondata_scoreupdate {
	public string msg;
	public string result;
	public string flag;
}

[System.Serializable]
public class jsondata_scoreandrank {
	public int score;
	public int province;
	public int city;
}

[System.Serializable]
public class jsondata_retrystate {
	public string msg;
	public List<int> result;
	public string flag;
}

[System.Serializable]
public class jsondata_retrywebinfolist {
	public string msg;
	public jsondata_retrywebinfo result;
	public string flag;
}

[System.Serializable]
public class jsondata_retrywebinfo {
	public string InformationD;
}

[System.Serializable]
public class jsondata_retrywebpagelist {
	public string msg;
	public jsondata_retrywebpage result;
	public string flag;
}

[System.Serializable]
public class jsondata_retrywebpage {
	public string web_age;
}

public class WallBallAwardGoodsManager : SingletonBehaviour<WallBallAwardGoodsManager> {
	protected jsondata_level_award_datas levelAwards;

	/// <summary>
	/// Maps award_id to the realtimeSinceStartup at which that award was last created, used by
	/// CanCreate as a cooldown start.
	/// </summary>
	protected Dictionary<int, float> itemLifes = new Dictionary<int, float>();
	/// <summary>
	/// Counts collected awards keyed by the award object itself; the class has no Equals override,
	/// so keys compare by reference.
	/// </summary>
	protected Dictionary<jsondata_level_award_data, int> getAwards = new Dictionary<jsondata_level_award_data, int>();
	private List<int> piecesList = new List<int>();
	private string[] pieceStrs = new string[] { "灯笼", "新", "年", "礼盒", "快", "乐", "雪橇", "云", "云礼盒" };

	protected override void DoInit () {
		this.itemLifes.Clear();
		this.getAwards.Clear();
		this.RequestLevelAward();
	}

	public GameObject CreateWayAward(string awardType) {
		if(this.levelAwards == null) { return null; }
		jsondata_level_award_data awardData;
		// Types "1" to "3" select fixed entries by index, so the awards list must hold at least
		// three entries; any other type rolls a random award.
		switch(awardType) {
		case "1":
			awardData = this.levelAwards.awards[0];
			break;
		case "2":
			awardData = this.levelAwards.awards[1];
			break;
		case "3":
			awardData = this.levelAwards.awards[2];
			break;
		default:
			awardData = this.CreateAwardName();
			break;
		}

		if(awardData == null) { return null; }
		
		GameObject awardObject = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/model/", awardData.award_model_name);
		if(awardObject == null) { return null; }

		// Overwriting the timestamp restarts the cooldown for this award_id, whether the award was
		// forced or rolled.
		if(this.itemLifes.ContainsKey(awardData.award_id)) {
			this.itemLifes[awardData.award_id] = Time.realtimeSinceStartup;
		} else {
			this.itemLifes.Add(awardData.award_id, Time.realtimeSinceStartup);
		}

		wallball_goods_wayaward awardGoods = awardObject.GetComponent<wallball_goods_wayaward>();
		if(awardGoods) {
			awardGoods.awardData = awardData;
		}

		return awardObject;
	}

	public void RequestOneAward(jsondata_level_award_data award) {
		if(award == null) {
			return;
		}

		// Only awards flagged 1 contact the server; score, shards and way style are applied
		// locally either way.
		if(award.triger_request_server == 1) {
			SingletonBehaviour<MessageManager>.Instance.HttpSend(
				"/ball/Ball_currencyadd?customerId;goodsType",
				RequestOneAwardOK,
				null,
				EncryType.DES,
				Singleton<GlobalDataManager>.Instance.global_user_info.customID,
				award.goods_type
			);
		}

		InstanceUI<wallball_window_mainui>.Instance.SetScoreCount(award.award_addscore);

		if(award.award_id == 10) {
			this.Message_Pieces();
		}

		if(award.award_id == 6) {
			SingletonBehaviour<WallBallMapManager>.Instance.ResetWayStyle();
		}

		if(getAwards.ContainsKey(award)) {
			this.getAwards[award]++;
		} else {
			this.getAwards.Add(award, 1);
		}
	}

	public string GetGetAwardInfo() {
		// Each shard id is 1-based: id 2 reads pieceStrs[1]. Names after the first are joined with
		// "、", so ids 2 and 3 give the second and third names.
		if(this.piecesList.Count == 0) {
			return string.Empty;
		}
		string pieceStr = string.Format("您获得了{0}种碎片,碎片类型为：",this.piecesList.Count);
		for(int i = 0;i < this.piecesList.Count;i++) {
			if(i == 0) {
				pieceStr = pieceStr + this.pieceStrs[this.piecesList[i] - 1];
			}else {
				pieceStr = pieceStr + "、" + this.pieceStrs[this.piecesList[i] - 1];
			}
			
		}
		return pieceStr;
	}

	public void ClearAward() {
		this.getAwards.Clear();
		this.piecesList.Clear();
	}

	// 通过概率生成一个随机数奖励
	protected jsondata_level_award_data CreateAwardName() {
		if(this.levelAwards == null) { return null; }
		if(UnityEngine.Random.value * 100 > this.levelAwards.show_award_rate) {
			return null;
		}
		// Reached only when the show-rate roll passes: with show_award_rate 30, a Random.value of
		// 0.45 gives 45 > 30 and no award.
		return this.GetAwardItem(this.levelAwards.awards);
	}

	protected jsondata_level_award_data GetAwardItem(List<jsondata_level_award_data> items) {
		if(items == null) { return null; }
		// Items are tried in list order and each gets its own roll, so earlier entries win
		// whenever several would pass.
		for(int i = 0; i < items.Count; i++) {
			if(this.CanCreate(items[i])) {
				return items[i];
			}
		}
		return null;
	}

	protected bool CanCreate(jsondata_level_award_data item) {
		if(item.award_num <= 0) { return false; }
		int seed ;
		seed = UnityEngine.Random.seed;
		// The global seed is read, advanced by one and reapplied before each draw.
		UnityEngine.Random.seed = seed + 1;
		UnityEngine.Random.InitState(seed + 1);

		float randomRate = UnityEngine.Random.Range(0.0f,100.0f);

		// award_rate is a percent: with award_rate 20, a draw of 35 rejects the item.
		if(randomRate > item.award_rate) {
			return false;
		}

		if(this.itemLifes.ContainsKey(item.award_id)) {
			// Cooldown check: with min_create_time 5 and a creation at 100 s, a check at 104 s
			// gives 4 <= 5 and fails; at 106 s it passes.
			if(Time.realtimeSinceStartup - this.itemLifes[item.award_id] <= item.min_create_time) {
				return false;
			} else {
				return true;
			}
		}
		return true;
	}

	private void RequestLevelAward() {
		SingletonBehaviour<MessageManager>.Instance.HttpSend(
			"/ball/Ball_award?customerId",
			RequestLevelAwardNumOK,
			RequestLevelAwardNumFaild,
			EncryType.DES,
			Singleton<GlobalDataManager>.Instance.global_user_info.customID,
			Singleton<GlobalDataManager>.Instance.GetCurrentEnterSceneInfo<MapRoleInfo_Qiu>().activityid
		);
	}

	private void RequestLevelAwardNumOK(HttpRespondData respond) {
		string _result = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
		jsondata_level_award levelAward = JsonUtility.FromJson<jsondata_level_award>(_result);
		// On any flag other than "1" the table is left as it was, which is null before the first
		// success.
		if(levelAward.flag != "1") { return; }
		this.levelAwards = levelAward.result;
	}

	private void RequestLevelAwardNumFaild(HttpRespondData respond) {
		// The notice's retry callback re-sends the same request.
		SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!", RequestLevelAward);
	}

	private void RequestOneAwardOK(HttpRespondData respond) {
		string _result = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
		goods_query_json coins = JsonUtility.FromJson<goods_query_json>(_result);
		// Here flag is compared as a number, unlike the string flags of the other replies.
		if(coins.flag != 1) { return; }
		InstanceUI<wallball_window_mainui>.Instance._GoldCount = (int)coins.result.num;
		InstanceUI<wallball_window_mainui>.Instance.SetGoldCount(0);
	}

	private void Message_Pieces() {
		MonoBehaviour.print("========");
		SingletonBehaviour<MessageManager>.Instance.HttpSend(
			"/ball/Ball_Shard?customerId",
			RequestPiecesOK,
			RequestPiecesError,
			EncryType.DES,
			Singleton<GlobalDataManager>.Instance.global_user_info.customID
		);
	}

	private void RequestPiecesOK(HttpRespondData respond) {
		string _result = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond,EncryType.DES);
		jsondata_pieces pieceData = JsonUtility.FromJson<jsondata_pieces>(_result);
		MonoBehaviour.print("pieces:" + pieceData.result);
		if(pieceData.flag != "1") { return; }
		// Both branches add only ids not yet in the list, so piecesList holds each shard id once.
		if(piecesList.Count == 0) {
			this.piecesList.Add(pieceData.result);
		}else {
			if(!piecesList.Contains(pieceData.result)) {
				this.piecesList.Add(pieceData.result);
			}
		}
	}

	private void RequestPiecesError(HttpRespondData respond) {
		SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!", Message_Pieces);
	}
}
