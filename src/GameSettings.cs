/*
 * Persisted volume settings. LifeCycle writes the three floats to JSON. After loading, Init loads
 * the AudioMixer from Resources, and Apply pushes each volume onto the exposed mixer parameter of
 * the same name. mixer is not serialized and is null after deserializing, so Init must precede
 * Apply.
 */
using UnityEngine;
using System;
using UnityEngine.Audio;

public class GameSettings
{
    /* temporary stuff */

    [NonSerialized]public AudioMixer mixer;

    /* values */

    public float masterVolume;
    public float musicVolume;
    public float soundsVolume;
   

    public void Init()
    {
        mixer = Resources.Load<AudioMixer>("Sounds/Mixer");
    }

    public void Apply()
    {
        ApplyVolumes();
    }

    public void ApplyMasterVolume(float value)
    {
        mixer.SetFloat("masterVolume", value);
    }

    public void ApplyMusicVolume(float value)
    {
        mixer.SetFloat("musicVolume", value);
    }

    public void ApplySoundsVolume(float value)
    {
        mixer.SetFloat("soundsVolume", value);
    }

    
    /* combined functions */

    public void ApplyVolumes()
    {
        ApplyMasterVolume(masterVolume);
        ApplyMusicVolume(musicVolume);
        ApplySoundsVolume(soundsVolume);
    }
  
}
