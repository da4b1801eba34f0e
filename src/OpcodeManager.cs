/*
 * Keeps an in-memory log of user actions, each an opcode with whole seconds since startup, and
 * uploads it as JSON on exit. Serialising the log through GetOpcodeRecord appends ExitGame (when
 * PlugStateManager reports in-game) and ExitPlug entries, so each upload or background save
 * carries exit codes. Losing focus stores that JSON under the PlayerPrefs key "OperateCode" and
 * regaining focus removes the appended entries again; a failed upload also stores it, and the
 * two-argument SendOperate resends the stored copy.
 */
using UnityEngine;
/// <summary>
/// 玩家操作码管理(做游戏的数据统计需要,游戏行为数据记录)
/// </summary>
public class OpcodeManager : SingletonBehaviour<OpcodeManager> {
    private jsondata_opcode opcode_data;
    /// <summary>
    /// 初始化操作码集合
    /// </summary>
    public void OnInitOpcodes()
    {
        // Must run before any RecordOperate call, since those append to opcode_data.
        opcode_data = new jsondata_opcode();
        opcode_data.time = GameHelper.GetSysTime("yyyy-MM-dd HH:mm:ss");
        RecordOperate(OperateType.EnterPlug);
    }

    /// <summary>
    /// 发送玩家的所有操作
    /// </summary>
    public void SendOperate()
    {
        string record_opcodes = GetOpcodeRecord();
        // An empty log skips the upload and goes straight to the success path, which releases the
        // plug and clears the records.
        if (!record_opcodes.Equals(string.Empty))
        {
            Debug.LogError("opcodes:" + record_opcodes);
            SingletonBehaviour<MessageManager>.Instance.SendMsg("/plugout/saveUserOperate?customerId;opCode", SendOperate_OK, SendOperate_Fail,Singleton<GlobalDataManager>.Instance.global_user_info.customID,record_opcodes);
        }
        else
            SendOperate_OK(null);
    }
    /// <summary>
    /// 发送玩家的所有操作
    /// </summary>
    public void SendOperate(System.Action<WWW> ok, System.Action<WWW> fail)
    {
        Debug.LogError("opcodes:" + GetPlayerPrefRecord());
        // Sends the PlayerPrefs copy, not the in-memory log; with no stored record the opCode
        // field is empty.
        SingletonBehaviour<MessageManager>.Instance.SendMsg("/plugout/saveUserOperate?customerId;opCode",ok, fail, Singleton<GlobalDataManager>.Instance.global_user_info.customID, GetPlayerPrefRecord());
    }

    /// <summary>
    /// 记录玩家的操作
    /// </summary>
    public void RecordOperate(OperateType operate)
    {
        jsondata_opcode_info info = new jsondata_opcode_info();
        info.opcode = ((int)operate).ToString();
        // Seconds since startup, truncated: 12.9 becomes 12.
        info.optime = (int)Time.realtimeSinceStartup;
        opcode_data.opcode_infos.Add(info);
    }

    public void RecordOperate(string operate)
    {
        jsondata_opcode_info info = new jsondata_opcode_info();
        info.opcode = operate;
        info.optime = (int)Time.realtimeSinceStartup;
        opcode_data.opcode_infos.Add(info);
    }
    /// <summary>
    /// 当焦点改变时的操作
    /// </summary>
    public void OnFocusRecord(bool focus)
    {
        // Nothing is saved or trimmed while the log is missing or empty, which also keeps
        // OnAwakeUpDoRecode from removing entries that were never appended.
        if (opcode_data == null || opcode_data.opcode_infos.Count == 0)
            return;
        if (focus)
        {
            OnAwakeUpDoRecode();
        }
        else
        {
            OnPauseDoRecord();
        }
    }
    /// <summary>
    /// 清空操作记录
    /// </summary>
    public void ClearOpcodeRecord()
    {
        opcode_data = null;
        ClearPlayerPrefRecord();
    }
    /// <summary>
    /// 清除本地操作记录
    /// </summary>
    public void ClearPlayerPrefRecord()
    {
        if (HasOpcodeRecord())
            PlayerPrefs.DeleteKey("OperateCode");
    }
    /// <summary>
    /// 是否拥有操作记录
    /// </summary>
    /// <returns></returns>
    public bool HasOpcodeRecord()
    {
        return PlayerPrefs.HasKey("OperateCode");
    }
    /// <summary>
    /// 当暂停游戏时(切到后台)
    /// </summary>
    void OnPauseDoRecord()
    {
        string record_opcodes = GetOpcodeRecord();
        if (!record_opcodes.Equals(string.Empty))
        {
            PlayerPrefs.SetString("OperateCode", JsonUtility.ToJson(opcode_data));
        }
    }
    /// <summary>
    /// 当游戏恢复(回到前台)
    /// </summary>
    void OnAwakeUpDoRecode()
    {
        /*发送操作码,(如果在游戏中则需要去除退出操作码)*/
        if(SingletonBehaviour<PlugStateManager>.Instance.IsInGame())
             opcode_data.opcode_infos.RemoveAt(opcode_data.opcode_infos.Count - 1);
        // Removes ExitPlug, and ExitGame before it when in game, undoing what GetOpcodeRecord
        // appended at pause; the count matches only if IsInGame gives the same answer as it did
        // then.
        opcode_data.opcode_infos.RemoveAt(opcode_data.opcode_infos.Count - 1);
    }
    /// <summary>
    /// 得到操作码json
    /// </summary>
    string GetOpcodeRecord()
    {
        if (opcode_data == null || opcode_data.opcode_infos.Count == 0)
            return string.Empty;
        /*在游戏中则添加上游戏退出代码*/
        if (SingletonBehaviour<PlugStateManager>.Instance.IsInGame())
            RecordOperate(OperateType.ExitGame);
        // Each call appends again, so calling it twice leaves two ExitPlug entries in the log.
        RecordOperate(OperateType.ExitPlug);
        return JsonUtility.ToJson(opcode_data);
    }
    /// <summary>
    /// 获得本地操作码json
    /// </summary>
    /// <returns></returns>
    string GetPlayerPrefRecord()
    {
        if (HasOpcodeRecord())
            return PlayerPrefs.GetString("OperateCode");
        else
            return string.Empty;
    }
    /// <summary>
    /// 操作码发送成功
    /// </summary>
    void SendOperate_OK(WWW www)
    {
        /*退出游戏*/
        SingletonBehaviour<GlobalManager>.Instance.OnPlugRelease();
        // OnPlugRelease runs first; ClearOpcodeRecord then nulls opcode_data and deletes the
        // stored PlayerPrefs copy, so a successful send leaves nothing to resend.
        ClearOpcodeRecord();
    }
    /// <summary>
    /// 操作码发送失败
    /// </summary>
    void SendOperate_Fail(WWW www)
    {
        /*发送时已加上退出代码,原样保存*/
        PlayerPrefs.SetString("OperateCode", JsonUtility.ToJson(opcode_data));
        SingletonBehaviour<GlobalManager>.Instance.OnPlugRelease();
    }

}
