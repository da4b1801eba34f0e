/*
 * Plays the configured music through SoundManager while this object is enabled, and stops it on
 * disable after checking that the SoundManager instance still exists.
 */
using UnityEngine;

public class Scene_Music : MonoBehaviour
{
    public ResourceSource mMusic_Soruce;
    public string mMusic_Name;
    private void OnEnable()
    {
        SingletonBehaviour<SoundManager>.Instance.PlayMusic(mMusic_Soruce, mMusic_Name);
    }

    private void OnDisable()
    {
        if (SingletonBehaviour<SoundManager>.Instance != null)
        {
            SingletonBehaviour<SoundManager>.Instance.StopMusic(mMusic_Name);
        }
    }
}
