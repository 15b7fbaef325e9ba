// Stand-in for Unity's UI, events and video modules (UnityEngine.UI, UnityEngine.Events,
// UnityEngine.Video), not Unity itself: texts, images, buttons and toggles that hold their state,
// and a video player that prepares by the next frame and plays for the clip's length in game time,
// its sound going to the audio source set for each enabled track.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Behaviour
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Image : Behaviour { public Sprite sprite; }
    public class RawImage : Behaviour { public Texture texture; }
    public class Selectable : Behaviour { public bool interactable = true; }
    public class Button : Selectable { public UnityEvent onClick = new UnityEvent(); }

    public class Toggle : Selectable
    {
        bool on;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.Video
{
    public enum VideoSource { VideoClip, Url }
    public enum VideoAudioOutputMode { None, AudioSource, Direct }

    public class VideoClip : Object { public double length; }

    public class VideoPlayer : Behaviour
    {
        public bool playOnAwake = true;
        public VideoSource source;
        public VideoAudioOutputMode audioOutputMode;
        public VideoClip clip;
        public Texture texture { get; private set; }
        int preparedAt = -1;
        float endTime = -1f;
        readonly Dictionary<ushort, bool> enabledTracks = new Dictionary<ushort, bool>();
        readonly Dictionary<ushort, AudioSource> targets = new Dictionary<ushort, AudioSource>();

        public bool isPrepared { get { return preparedAt >= 0 && Time.frameCount > preparedAt; } }
        public bool isPlaying { get { return Time.time < endTime; } }
        public void EnableAudioTrack(ushort trackIndex, bool enabled) { enabledTracks[trackIndex] = enabled; }
        public void SetTargetAudioSource(ushort trackIndex, AudioSource source) { targets[trackIndex] = source; }

        public void Prepare()
        {
            preparedAt = Time.frameCount;
            texture = new Texture { name = clip.name };
        }

        /// <summary>
        /// Play starts the clip's timer at once without checking isPrepared, whereas Unity's
        /// VideoPlayer prepares first when it is not yet prepared.
        /// </summary>
        public void Play()
        {
            endTime = Time.time + (float)clip.length;
            Engine.Log("video playing: " + clip.name);
            bool enabled;
            foreach (KeyValuePair<ushort, AudioSource> target in targets)
                if (audioOutputMode == VideoAudioOutputMode.AudioSource && enabledTracks.TryGetValue(target.Key, out enabled) && enabled) target.Value.Play();
        }
    }
}
