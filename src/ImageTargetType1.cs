/*
 * An EasyAR image target that carries a treasure id and reports a tap through AblityTrigger. Awake
 * hooks found/lost logging and sets absolute storage. OnMouseDown raises the trigger with the id,
 * and ScanMainLogic.CreateArTargets subscribes StartGetTreasureAward to it, which starts the award
 * request for that treasure.
 */
using EasyAR;
using System;
using UnityEngine;

public class ImageTargetType1 : ImageTargetBaseBehaviour
{
    public int treasureId;
    public Action<int> AblityTrigger;
    bool IsTriggered;

    protected override void Awake()
    {
        base.TargetFound += OnTargetFound;
        base.TargetLost += OnTargetLost;
        this.Storage = StorageType.Absolute;
    }

    void OnTargetFound(TargetAbstractBehaviour tar)
    {
        Debug.Log("识别成功:" + treasureId);
    }

    void OnTargetLost(TargetAbstractBehaviour tar)
    {
        Debug.Log("识别丢失:" + treasureId);
    }

    void OnAblityTrigger()
    {        
        Debug.Log("功能触发:" + treasureId);
        // The trigger fires, and IsTriggered is set, only when at least one listener is attached.
        if (this.AblityTrigger != null)
        {
            AblityTrigger(treasureId);
            IsTriggered = true;
        }
    }

    void OnMouseDown()
    {
        OnAblityTrigger();
    }

    void CheckClick()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        // The ray reaches 1000 units and counts only when the root of the hit collider's hierarchy
        // is this target's own transform.
        if (Physics.Raycast(ray, out hit, 1000))
        {
            if (hit.transform.root.Equals(transform))
            {
                OnAblityTrigger();
            }
        }
    }
}
