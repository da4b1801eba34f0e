/*
 * Adds the logic, UI and effect managers to this GameObject in Start, so anything using those
 * managers needs this Start to have run first.
 */
using UnityEngine;


public class ManagerControll : SingletonBehaviour<ManagerControll>
{
    public GameObject playCamera;
    
    private void Start()
    {
        gameObject.AddComponent<CatchDragonLogicManager>();
        gameObject.AddComponent<CatchDrangonUIManager>();
        gameObject.AddComponent<CatchDrangonEffectManager>();
    }
}
