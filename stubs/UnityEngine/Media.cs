// Stand-in for the Unity engine (not the engine itself): animator, sound and video keep their
// state and make no sound or picture.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<(int, bool), (string state, float length)> transitions = new Dictionary<(int, bool), (string, float)>();
        string state = "";
        float length = 1f;
        double enteredAt;

        /// <summary>
        /// Here the hash is string.GetHashCode, which .NET may change from one process to the next,
        /// unlike Unity's, which stays fixed for a name.
        /// </summary>
        public static int StringToHash(string name) => name.GetHashCode();

        /// <summary> Scene data, as an animator controller holds it: a bool value leads to a state with a clip length. </summary>
        public void AddBoolState(string parameter, bool value, string stateName, float clipLength)
            => transitions[(StringToHash(parameter), value)] = (stateName, clipLength);

        public void SetBool(int id, bool value)
        {
            if (!transitions.TryGetValue((id, value), out var next) || next.state == state) return;
            (state, length, enteredAt) = (next.state, next.length, Host.now);
        }

        /// <summary>
        /// This stub ignores layerIndex and keeps a single state, unlike Unity, where each layer
        /// has its own.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
            => new AnimatorStateInfo(state, (float)((Host.now - enteredAt) / length));
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        public float normalizedTime { get; }
        internal AnimatorStateInfo(string state, float normalizedTime) { this.state = state; this.normalizedTime = normalizedTime; }
        public bool IsName(string name) => state == name;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object { }
}

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object { }
}

namespace UnityEngine.Video
{
    public class VideoClip : Object { }

    public class VideoPlayer : Behaviour
    {
        readonly Dictionary<ushort, float> volumes = new Dictionary<ushort, float>();
        public VideoClip clip { get; set; }
        public bool isLooping { get; set; }
        public RenderTexture targetTexture { get; set; }
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void SetDirectAudioVolume(ushort trackIndex, float volume) => volumes[trackIndex] = volume;
        public float GetDirectAudioVolume(ushort trackIndex) => volumes.TryGetValue(trackIndex, out var v) ? v : 1f;
    }
}
