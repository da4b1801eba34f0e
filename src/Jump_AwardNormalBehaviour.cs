/*
 * Wraps an award object: showing it activates the award's GameObject, and opening it plays the
 * award sound clip from the award component's config table, looked up by the clip's name.
 */
using UnityEngine;

/// <summary>
/// 普通奖励: 出现时显示在地板上, 被拿走时播放奖励音效
/// </summary>
public class Jump_AwardNormalBehaviour : Jump_AwardInterface
{
    private Jump_AwardAbstract award;

    public Jump_AwardNormalBehaviour(Jump_AwardAbstract award)
    {
        this.award = award;
    }

    public void AwardShow()
    {
        award.gameObject.SetActive(true);
    }

    public void OpenAward()
    {
        AudioClip clip = Jump_GameManager.Instance.awardComponent.AwardConfigTable.awardAudio;
        SingletonBehaviour<SoundManager>.Instance.PlaySound(ResourceSource.game, clip.name);
    }
}
