// Stand-in for the Spine runtime (spine-unity SkeletonAnimation, spine-csharp AnimationState/Skeleton/Event): a
// renderer, so nothing is drawn; an animation set by name "plays" for a duration on the engine's frames (scaled
// Time.deltaTime x timeScale, only while the component is enabled) and then raises AnimationState.Complete.
// Clip lengths live in skeleton data that is not shipped: every clip lasts AnimationState.DefaultDuration seconds
// unless AnimationState.Durations names it.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class SkeletonAnimation : MonoBehaviour
    {
        // Inspector settings, as a prefab holds them.
        public bool loop;
        public float timeScale = 1f;

        public AnimationState state = new AnimationState();

        readonly Skeleton skeleton = new Skeleton();
        public Skeleton Skeleton
        {
            get { return skeleton; }
        }

        string animationName;
        /// <summary>Setting a new name plays it on track 0 (with this component's loop flag); the same name while it
        /// still plays leaves it running.</summary>
        public string AnimationName
        {
            get { return animationName; }
            set
            {
                if (value == animationName && state.IsPlaying(0)) return;
                animationName = value;
                if (string.IsNullOrEmpty(value)) state.ClearTrack(0);
                else state.SetAnimation(0, value, loop);
            }
        }

        /// <summary>Back to the setup pose, and the current animation starts again from its first frame.</summary>
        public void Reset()
        {
            skeleton.SetToSetupPose();
            if (!string.IsNullOrEmpty(animationName)) state.SetAnimation(0, animationName, loop);
        }

        void Update()
        {
            state.Update(Time.deltaTime * timeScale);
        }
    }

    public class Skeleton
    {
        /// <summary>Bones and slots back to the setup pose; there is no mesh here, so no pose to keep.</summary>
        public void SetToSetupPose() { }
    }

    public class AnimationState
    {
        public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);
        public event CompleteDelegate Complete;

        /// <summary>Length in seconds of a clip not named in Durations.</summary>
        public static float DefaultDuration = 1f;
        /// <summary>Clip lengths in seconds by animation name.</summary>
        public static readonly Dictionary<string, float> Durations = new Dictionary<string, float>();

        class Track
        {
            public string name;
            public bool loop;
            public float time;
            public float duration;
            public int completions;
        }

        readonly SortedDictionary<int, Track> tracks = new SortedDictionary<int, Track>();

        public void SetAnimation(int trackIndex, string animationName, bool loop)
        {
            float d;
            if (!Durations.TryGetValue(animationName, out d)) d = DefaultDuration;
            tracks[trackIndex] = new Track { name = animationName, loop = loop, duration = d };
        }

        public void ClearTrack(int trackIndex)
        {
            tracks.Remove(trackIndex);
        }

        internal bool IsPlaying(int trackIndex)
        {
            Track t;
            return tracks.TryGetValue(trackIndex, out t) && (t.loop || t.completions == 0);
        }

        /// <summary>Advances every track; a clip that reaches its end (each pass when looping) raises Complete once.
        /// A finished clip stays on its track, so ToString still names it.</summary>
        public void Update(float delta)
        {
            if (delta <= 0f) return;
            foreach (var pair in new List<KeyValuePair<int, Track>>(tracks))
            {
                Track t = pair.Value;
                if (!t.loop && t.completions > 0) continue;
                t.time += delta;
                int passes = t.duration <= 0f ? 1 : (int)(t.time / t.duration);
                if (!t.loop && passes > 1) passes = 1;
                while (t.completions < passes)
                {
                    t.completions++;
                    // A handler may replace this track; stop raising for an entry that is gone.
                    if (Complete != null) Complete(this, pair.Key, t.completions);
                    Track now;
                    if (!tracks.TryGetValue(pair.Key, out now) || now != t) break;
                }
            }
        }

        /// <summary>The names of the animations on the tracks, ", " between them; "&lt;none&gt;" when empty.</summary>
        public override string ToString()
        {
            if (tracks.Count == 0) return "<none>";
            var names = new List<string>();
            foreach (Track t in tracks.Values) names.Add(t.name);
            return string.Join(", ", names);
        }
    }

    public class EventData
    {
        public string name;
    }

    /// <summary>A keyed event of an animation (the game reads Data.name).</summary>
    public class Event
    {
        public EventData Data;
    }
}
