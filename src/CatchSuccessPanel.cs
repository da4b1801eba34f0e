/*
 * Builds the reward screen on each Open: it clears old reward entries, puts the current scene's
 * dragon model under ModelPos, and adds one CatchDragonItem for each reward whose articleid is not
 * -1. The exit button destroys the shown model and fires GameOver.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CatchSuccessPanel : SingletonBehaviour<CatchSuccessPanel>
{
    public Button exit;
    public Transform catchAwardGJ;

    GameObject modle;

    void Start()
    {
        exit.onClick.AddListener(()=> ExitGame());
    }

    public void Open(List<jsondata_getCreature_data> listCreature,GameObject _target)
    {
        // Clearing first stops entries from an earlier catch from piling up.
        DeletAllChild();
        SetUIModle(_target);
        SetUIModleIcon(listCreature);
    }

    private void DeletAllChild()
    {
        int childNum = catchAwardGJ.transform.childCount;
        for (int i = 0; i < childNum; i++)
        {
            // Destroy is deferred to the end of the frame, so the children keep their indices
            // while this loop runs.
            Destroy(catchAwardGJ.transform.GetChild(i).gameObject);
        }
    }

    //显示捕捉到的龙
    private void SetUIModle(GameObject _target)
    {
        modle = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/model/",  Singleton<GlobalDataManager>.Instance.GetCurrentEnterSceneInfo<MapRoleInfo_Dragon>().modelname);
        modle.GetComponentInChildren<Animator>().SetBool("toidleb", false);

        if (modle != null)
        {
            // Needs ModelPos.Start to have run; the model sits 1.2 units ahead of that point,
            // turned 180 degrees about y, at 0.7 scale.
            modle.transform.parent = ModelPos.modelPos;
            modle.transform.localPosition = new Vector3(0, 0, 1.2f);
            modle.transform.localEulerAngles = new Vector3(8, 180, 0);
            modle.transform.localScale = Vector3.one * 0.7f;
        }
    }
    //显示捕捉到的道具
    private void SetUIModleIcon(List<jsondata_getCreature_data> listCreature)
    {
        for (int i = 0; i < listCreature.Count; i++)
        {
            if (listCreature[i].articleid != -1)
            {
                GameObject itemIcon = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/ui/", "CatchDragonItem");
                itemIcon.transform.parent = catchAwardGJ.transform;
                itemIcon.transform.localPosition = new Vector3(0, 25, 0);
                itemIcon.transform.localEulerAngles = Vector3.zero;
                itemIcon.transform.localScale = Vector3.one;
                itemIcon.GetComponent<CatchDragonItem>().SetData(listCreature[i]);
            }
        }
    }

    //结束游戏
    private void ExitGame()
    {
        // The event fires only while a model is present.
        if (modle != null)
        {
            Destroy(modle);
            LogicManager.Instance.SentEvent("GameOver");
        }
    }
}
