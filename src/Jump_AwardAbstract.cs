/*
 * Holds one pooled award in the jump game. Init swaps in the visual prefab from a Jump_awardConfig
 * and picks a behaviour by awardType. ShowAward and OpenAward forward to that behaviour, and
 * OpenAward then hides the holder.
 */
using UnityEngine;

/// <summary>
/// Award abstract.
/// 挂载在奖励物体上的减控制器
/// </summary>
public abstract class Jump_AwardAbstract : MonoBehaviour
{
    public Jump_awardConfig awardConfig;

    private Jump_AwardInterface awardBehaviour;
    public void Init(Jump_awardConfig awardconfig)
    {
        awardConfig = awardconfig;
        // Removes the visual left from a previous use of this pooled holder; Destroy takes effect
        // at the end of the frame.
        if (this.transform.childCount > 0)
            Destroy(this.transform.GetChild(0).gameObject);
        Instantiate(awardConfig.awardObject, Vector3.zero, awardConfig.awardObject.transform.rotation, this.transform);
        if (awardconfig.awardType == 1)
        {
            SetAwardBehaviour(new Jump_AwardNormalBehaviour(this));
        }
    }

    public void SetAwardBehaviour(Jump_AwardInterface behaviour)
    {
        awardBehaviour = behaviour;
    }

    /// <summary>
    /// ShowAward and OpenAward need a behaviour set by Init or SetAwardBehaviour first.
    /// </summary>
    public void ShowAward()
    {
        awardBehaviour.AwardShow();
    }

    public void OpenAward()
    {
        awardBehaviour.OpenAward();
        this.gameObject.SetActive(false);
    }

}
