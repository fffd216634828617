// Stand-in for UnityEngine (the engine host): Animator and the legacy Animation as data (nothing is animated).
// No animation files are shipped: an Animator starts with a placeholder controller (named after its object) that
// holds one placeholder clip of 1 second, as the scene's animator would have held a controller; the current
// state's length is that clip's length and its normalized time runs with scaled time from the last Play.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Motion : Object { }

    public sealed class AnimationClip : Motion
    {
        public float length { get; set; } = 1f;
        internal static AnimationClip Placeholder(string name) => new AnimationClip { name = name };
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; internal set; } = new AnimationClip[0];
        internal static RuntimeAnimatorController Placeholder(string name) =>
            new RuntimeAnimatorController { name = name, animationClips = new[] { AnimationClip.Placeholder(name) } };
    }

    public struct AnimatorStateInfo
    {
        internal string m_name;
        internal int m_hash;
        public float length { get; internal set; }
        public float normalizedTime { get; internal set; }
        public bool IsName(string name) => m_name == name;
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
    }

    public sealed class Animator : Behaviour
    {
        RuntimeAnimatorController m_controller;
        bool m_controllerSet;
        string m_state = "";
        int m_hash;
        float m_playedAt;
        readonly Dictionary<string, object> m_params = new Dictionary<string, object>();

        public float speed { get; set; } = 1f;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get
            {
                if (!m_controllerSet) { m_controller = RuntimeAnimatorController.Placeholder(name); m_controllerSet = true; }
                return m_controller;
            }
            set { m_controller = value; m_controllerSet = true; }
        }

        AnimationClip Clip
        {
            get { var c = runtimeAnimatorController; return c != null && c.animationClips.Length > 0 ? c.animationClips[0] : null; }
        }

        public void Play(string stateName) => Play(stateName, -1, 0f);
        public void Play(string stateName, int layer) => Play(stateName, layer, 0f);
        public void Play(string stateName, int layer, float normalizedTime) { m_state = stateName; m_hash = StringToHash(stateName); Restart(normalizedTime); }
        public void Play(int stateNameHash) => Play(stateNameHash, -1, 0f);
        public void Play(int stateNameHash, int layer, float normalizedTime = 0f) { m_hash = stateNameHash; m_state = null; Restart(normalizedTime); }
        public void Stop() => enabled = false;
        void Restart(float normalizedTime) => m_playedAt = Time.time - normalizedTime * (Clip?.length ?? 0f) / (speed == 0 ? 1 : speed);

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            float len = Clip?.length ?? 0f;
            return new AnimatorStateInfo
            {
                m_name = m_state, m_hash = m_hash, length = len,
                normalizedTime = len > 0 ? (Time.time - m_playedAt) * speed / len : 0f
            };
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) =>
            Clip == null ? new AnimatorClipInfo[0] : new[] { new AnimatorClipInfo { clip = Clip } };

        public void SetTrigger(string name) => m_params[name] = true;
        public void SetBool(string name, bool value) => m_params[name] = value;
        public void SetInteger(string name, int value) => m_params[name] = value;
        public void SetFloat(string name, float value) => m_params[name] = value;

        public static int StringToHash(string name)
        {
            unchecked
            {
                int h = (int)2166136261;
                foreach (char ch in name ?? "") h = (h ^ ch) * 16777619;
                return h;
            }
        }
    }

    // The legacy Animation component: its default clip is a 1-second placeholder, as for Animator.
    public sealed class Animation : Behaviour
    {
        AnimationClip m_clip;
        public AnimationClip clip { get => m_clip ?? (m_clip = AnimationClip.Placeholder(name)); set => m_clip = value; }
    }
}
