// Stand-in for the engine's assets and components that src/ uses: they keep the values they are
// given. No sound device is used: AudioSource prints what it would play.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public class Sprite : Object
    {
    }

    public class Font : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1f);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Console.WriteLine($"{name} plays {clip?.name} at volume {volumeScale:0.00}");
        }
    }

    public class Camera : Component
    {
        public float focalLength = 50f;
    }

    public class TrailRenderer : Component
    {
        public float time = 5f;
    }

    public class CanvasRenderer : Component
    {
    }

    public class Canvas : Component
    {
        public RenderMode renderMode;
        public string sortingLayerName;
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay
    }

    public enum TextAnchor
    {
        MiddleCenter,
        LowerCenter
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return values.TryGetValue(name, out value);
        }
    }
}

namespace UnityEngine.Advertisements
{
    // Stand-in for the ads service: no ad is fetched or shown, what was asked is printed.
    public static class Advertisement
    {
        public static void Initialize(string gameId, bool testMode)
        {
            Console.WriteLine($"Ads initialised: {gameId}, test mode {testMode}");
        }

        public static void Show()
        {
            Console.WriteLine("Ad shown");
        }
    }
}
