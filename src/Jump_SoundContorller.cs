using UnityEngine;

/// <summary>
/// 跳一跳的音效
/// </summary>
public class Jump_SoundContorller : MonoBehaviour
{
    /// <summary>
    /// 游戏结束
    /// </summary>
    public void gameOver()
    {
        SingletonBehaviour<SoundManager>.Instance.PlaySound(ResourceSource.game, "gameover");
    }

    /// <summary>
    /// 起跳
    /// </summary>
    public void jump()
    {
        SingletonBehaviour<SoundManager>.Instance.PlaySound(ResourceSource.game, "jump");
    }
}
