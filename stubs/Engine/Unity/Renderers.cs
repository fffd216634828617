// Stand-in for UnityEngine (the engine host): renderers and particle systems as plain data (nothing is drawn):
// Renderer, MeshRenderer, SpriteRenderer, TrailRenderer, ParticleSystem, ParticleSystemRenderer, TextMesh.
using System;

namespace UnityEngine
{
    public abstract class Renderer : Component
    {
        Material m_material;
        bool m_ownsMaterial;

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public bool receiveShadows { get; set; } = true;
        public bool useLightProbes { get; set; } = true;
        public Rendering.ReflectionProbeUsage reflectionProbeUsage { get; set; } = Rendering.ReflectionProbeUsage.BlendProbes;

        public Material sharedMaterial
        {
            // A MeshRenderer added at run time has no material in Unity, so its sharedMaterial
            // reads null there. In this stub every renderer creates and keeps a material named
            // Default-Material on first read.
            get => m_material ?? (m_material = new Material("Default-Material"));
            set { m_material = value; m_ownsMaterial = false; }
        }
        // As Unity: reading .material gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                // Unity names this per-renderer copy after the shared material with " (Instance)"
                // appended; Instantiate here appends "(Clone)" instead.
                if (!m_ownsMaterial) { m_material = Object.Instantiate(sharedMaterial); m_ownsMaterial = true; }
                return m_material;
            }
            set { m_material = value; m_ownsMaterial = true; }
        }
    }

    public sealed class MeshRenderer : Renderer { }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public sealed class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
    }

    public sealed class ParticleSystemRenderer : Renderer { }

    // 3D text: its string and colour as data.
    public sealed class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
    }

    [RequireComponent(typeof(ParticleSystemRenderer))]
    public sealed class ParticleSystem : Component
    {
        bool m_playing = true; // playOnAwake
        float m_time;
        float m_startedAt = Time.time;

        public float duration { get; set; } = 5f;
        public bool loop { get; set; } = true;
        public float time => m_playing ? m_time + (Time.time - m_startedAt) : m_time;
        public bool isPlaying => m_playing && (loop || time < duration);
        public bool enableEmission { get; set; } = true;

        public void Play() => Play(true);
        public void Play(bool withChildren)
        {
            if (!isPlaying) { m_time = 0; m_startedAt = Time.time; }
            m_playing = true;
            if (withChildren) foreach (var p in Children()) p.Play(false);
        }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren)
        {
            m_time = 0; m_playing = false;
            if (withChildren) foreach (var p in Children()) p.Stop(false);
        }
        public void Pause() { m_time = time; m_playing = false; }
        // Advances the effect by t seconds (restart: from zero); it is left paused, as Unity leaves it.
        public void Simulate(float t, bool withChildren, bool restart)
        {
            m_time = (restart ? 0 : time) + t;
            m_playing = false;
            if (withChildren) foreach (var p in Children()) p.Simulate(t, false, restart);
        }

        ParticleSystem[] Children()
        {
            var all = GetComponentsInChildren<ParticleSystem>(true);
            return Array.FindAll(all, p => p != this);
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum ReflectionProbeUsage { Off = 0, BlendProbes = 1, BlendProbesAndSkybox = 2, Simple = 3 }
}
