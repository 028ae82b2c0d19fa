/*
 * A serializable set of clip lists. Play picks a random clip from the given list and plays it once
 * at a random volume from 0.75 to 1.0. It does nothing for a null or empty list. When no source is
 * passed or assigned, it falls back to the UserInterfaceSystem audio source, and it keeps that
 * source for later calls.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]

public class Sounds
{

    public AudioSource audioSource;

    public List<AudioClip> positiveSounds = new List<AudioClip>();

    public List<AudioClip> negativeSounds = new List<AudioClip>();

    public List<AudioClip> neutralSounds = new List<AudioClip>();

    public List<AudioClip> drySounds = new List<AudioClip>();

    public void Play(List<AudioClip> clips = null, AudioSource source = null)
    {
        if (clips == null)
        {
            return;
        }

        if (clips.Count == 0)
        {
            return;
        }

        if (audioSource == null)
        {
            audioSource = UserInterfaceSystem.Instance.audioSource;
        }

        if (source == null)
        {
            source = audioSource;
        }
        
        // The integer overload of Random.Range excludes its maximum, so three clips give index 0,
        // 1 or 2.
        source.PlayOneShot(clips[Random.Range(0, clips.Count)], Random.Range(0.75f, 1.0f));
    }



}
