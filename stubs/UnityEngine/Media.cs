// Stand-in for Unity's audio, animation, rendering and camera components: sounds print a line
// (nothing while the listener is muted), animations record the clip they play, and renderers and
// cameras only hold their settings.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        public void Play() { Print("play", clip); }
        public void Stop() { Print("stop", clip); }
        public void PlayOneShot(AudioClip one) { Print("play", one); }
        void Print(string what, AudioClip c)
        {
            if (AudioListener.volume > 0 && enabled) Debug.Log("sound " + what + " " + (c ? c.name : name));
        }
    }

    public enum WrapMode { Default, ClampForever }

    public class AnimationState
    {
        public WrapMode wrapMode;
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public string clip;

        public AnimationState this[string name]
        {
            get
            {
                if (!states.ContainsKey(name)) states[name] = new AnimationState();
                return states[name];
            }
        }
        public void CrossFade(string animation) { clip = animation; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
    }
}
