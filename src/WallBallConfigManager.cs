/*
 * Reads the game config from a text resource at init and, on request, fetches the coin costs for
 * retries from the server into retryNeedsCoin.
 */
using UnityEngine;
using System.Collections.Generic;

public class WallBallConfigManager : SingletonBehaviour<WallBallConfigManager> {
	public wallball_config_game gameConfig;

	public List<int> retryNeedsCoin = new List<int>();

	protected override void DoInit () {
		this.gameConfig = ReadKeyValue.Read<wallball_config_game>(SingletonBehaviour<ResourceManager>.Instance.GetResource<TextAsset> (ResourceSource.game,"config/", "wallball_config_game").text);
	}

	public void Message_RetryState() {
		SingletonBehaviour<MessageManager>.Instance.HttpSend(
			"/ball/Ball_resurrection_data?customerId",
			RequestRetryStateOK,
			RequestRetryStateError,
			EncryType.DES,
			Singleton<GlobalDataManager>.Instance.global_user_info.customID
		);
	}

	private void RequestRetryStateOK(HttpRespondData respond) {
		string _result = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
		jsondata_retrystate retryData = JsonUtility.FromJson<jsondata_retrystate>(_result);
		if(retryData.flag == "1") {
			if(retryNeedsCoin.Count != 0){
				retryNeedsCoin.Clear();
			}
			// A successful reply replaces the list with the server's list; a failed flag keeps the
			// previous costs.
			this.retryNeedsCoin = retryData.result;
		}
	}

	private void RequestRetryStateError(HttpRespondData respond) {
		SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!", Message_RetryState);
	}
}
