/*
 * Plays music and sound effects from AudioSources attached to one persistent "sound" object. Music
 * uses two sources so a new track can fade in on index 0 while the old one fades out on index 1,
 * with DoUpdate stepping both volumes each tick. Effects share a pool of five sources, and the
 * pause pair remembers which sources were playing so only those are restarted.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using System;

public class SoundManager: SingletonBehaviour<SoundManager>
{
    /// <summary>
    /// Index 0 holds the current or incoming track and index 1 the outgoing one during a fade.
    /// </summary>
    public List<AudioSource> mMusics = new List<AudioSource>();
    public List<AudioSource> mSounds = new List<AudioSource>();
    protected List<AudioSource> mPauses = new List<AudioSource>();
    public GameObject mSound;
   
    /// <summary>
    /// True while DoUpdate is crossfading; mMusicVolume is the target level for the incoming track.
    /// </summary>
    private bool mMusicDurning = false;
    private float mMusicVolume;


    protected override void DoInit()
    {
        mSound = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.plug, "prefab/", "sound", true);
        // Keeps the object carrying every source alive across scene loads, so playback survives
        // scene changes.
        DontDestroyOnLoad(mSound);
        mMusics.Add(mSound.AddComponent <AudioSource>());
        mMusics.Add(mSound.AddComponent<AudioSource>());
        mSounds.Add(mSound.AddComponent<AudioSource>());
        mSounds.Add(mSound.AddComponent<AudioSource>());
        mSounds.Add(mSound.AddComponent<AudioSource>());
        mSounds.Add(mSound.AddComponent<AudioSource>());
        mSounds.Add(mSound.AddComponent<AudioSource>());
        
    }

    public void PlayMusic(ResourceSource source,string name, bool loop = true,float volume = 1.0f, bool durn=true, bool package_resource = false)
    {
        AudioClip ac = SingletonBehaviour<ResourceManager>.Instance.GetResource<AudioClip>(source, "audio/", name, package_resource);
        if (ac == null)
        {
            Debug.LogError("music:" + name + " is null");
            return;
        }
        // Without a fade, both tracks stop and the clip starts on index 0 at full requested volume
        // at once.
        if (durn == false)
        {
            mMusics[0].Stop();
            mMusics[1].Stop();
            mMusics[0].clip = ac;
            mMusics[0].loop = loop;
            mMusics[0].volume = volume;
            mMusics[0].Play();
            mMusicDurning = false;  
        }
        else
        {
            // Swapping makes the playing track index 1, so DoUpdate fades it out while the new
            // clip rises from zero on index 0.
            AudioSource tmp = mMusics[0];
            mMusics[0] = mMusics[1];
            mMusics[1] = tmp;
            mMusics[0].clip = ac;
            mMusics[0].loop = loop;
            mMusics[0].volume = 0.0f;
            mMusics[0].Play();

            mMusicDurning = true;
            mMusicVolume = volume;
        }
    }


    public void PlaySound(ResourceSource source, string name, bool loop = false,float volume = 1.0f,float delay=0.0f, bool package_resource = false,float pitch=1.0f)
    {
        AudioClip ac = SingletonBehaviour<ResourceManager>.Instance.GetResource<AudioClip>(source, "audio/", name, package_resource);
        if (ac == null)
        {
            Debug.LogError("Sound:" + name + " is null");
            return;
        }
        // Takes the first idle pool source; if all five are busy, the source at index 0 is cut off
        // and reused.
        AudioSource ASource = mSounds.Find(x => !x.isPlaying);

        if (ASource == null)
        {
            ASource = mSounds[0];
        }
        ASource.clip = ac;
        ASource.loop = loop;
        ASource.volume = volume;
        ASource.pitch = pitch;
        // For example, a delay of 0.5 gives Play(22050).
        if (delay == 0)
        {
            ASource.Play();
        }
        else
        {
            // Play(ulong) takes its delay in samples at 44100 Hz
            ASource.Play((ulong)(44100 * delay));
        }
    }

    public void StopMusic(string name)
    {
        // Only one music source is stopped: index 1 is checked only when index 0 does not match by
        // clip name.
        if (mMusics[0]!=null&&mMusics[0].isPlaying == true&&mMusics[0].clip!=null && mMusics[0].clip.name.Equals(name))
        {
            mMusics[0].Stop();
        }
        else
        {
            if (mMusics[1] != null && mMusics[1].isPlaying == true && mMusics[1].clip != null && mMusics[1].clip.name.Equals(name))
            {
                mMusics[1].Stop();
            }
        }
    }

    public void StopSound(string name)
    {
        for (int i = 0; i < mSounds.Count; i++)
        {
            if (mSounds[i].isPlaying&&mSounds[i].clip!=null&&mSounds[i].clip.name.Equals(name))
            {
                mSounds[i].Stop();
                // Stops just the first matching source, so other sources playing the same clip
                // keep going.
                return;
            }
        }
    }

    public void PauseSound()
    {
        // The list is rebuilt on each call, holding only sources that were playing at this moment.
        mPauses.Clear();
        for (int i = 0; i < mMusics.Count; i++)
        {
            if (mMusics[i].isPlaying)
            {
                mPauses.Add(mMusics[i]);
                mMusics[i].Pause();
            }
        }
        for (int i = 0; i < mSounds.Count; i++)
        {
            if (mSounds[i].isPlaying)
            {
                mPauses.Add(mSounds[i]);
                mSounds[i].Pause();
            }
        }
    }

    /// <summary>
    /// Calls Play on each source recorded by PauseSound, then empties the list.
    /// </summary>
    public void StopPauseSound()
    {
        for (int i = 0; i < mPauses.Count; i++)
        {
            mPauses[i].Play();
        }
        mPauses.Clear();
    }

    protected override void DoUpdate(float delta)
    {
        if (mMusicDurning == false)
        {
            return;
        }
        // Each tick moves volume by delta. For example, with delta 0.02 and a target of 1, the new
        // track needs 50 ticks to reach full level, while the old one drops at the same rate from
        // its current volume.
        mMusics[0].volume = Mathf.Clamp(mMusics[0].volume + delta, 0, mMusicVolume);
        mMusics[1].volume = Mathf.Clamp01(mMusics[1].volume - delta);
        // The fade ends only when both limits are reached, and then the silent old track is
        // stopped.
        if (mMusics[0].volume >= mMusicVolume && mMusics[1].volume <= 0.0f)
        {
            mMusics[1].Stop();
            mMusicDurning = false;
        }
    }
}
