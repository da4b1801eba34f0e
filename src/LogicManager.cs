/*
 * Holds the main state machine, instantiated from the packaged plug logic prefab, and forwards
 * events and forced state jumps to it.
 */
using UnityEngine;
using NodeCanvas.StateMachines;
/// <summary>
/// logic 管理器:用来管理逻辑模块
/// </summary>
public class LogicManager : SingletonBehaviour<LogicManager> {
    public FSMOwner mMainLogic;
    protected override void DoInit()
    {
        // With package_resource true this loads ar_plug/prefab/logic/mainlogic from Resources;
        // GetResource instantiates the prefab and returns the clone's FSMOwner component.
        mMainLogic = SingletonBehaviour<ResourceManager>.Instance.GetResource<FSMOwner>(ResourceSource.plug,SourceType.Logic, "mainlogic", true);
        DontDestroyOnLoad(mMainLogic.gameObject);
    }
    /// <summary>
    /// 对逻辑控制模块发送具体事件
    /// </summary>
    /// <param name="event_name"></param>
    public void SentEvent(string event_name)
    {
        mMainLogic.SendEvent(event_name);
    }
    /// <summary>
    /// 用于当非正常情况下的中断跳转
    /// </summary>
    /// <param name="name"></param>
    public void GoToState(string name)
    {
        mMainLogic.TriggerState(name);
    }
};
