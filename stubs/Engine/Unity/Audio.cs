// Stand-in for UnityEngine (the engine host): audio as data (nothing is heard): AudioSource, AudioListener,
// AudioClip, AssetBundle.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; set; } = 1f;
    }

    public sealed class AudioSource : Behaviour
    {
        bool m_playing;
        float m_startedAt;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool isPlaying => m_playing && clip != null && (loop || Time.unscaledTime - m_startedAt < clip.length);

        public void Play() { m_playing = true; m_startedAt = Time.unscaledTime; }
        public void Pause() => m_playing = false;
        public void Stop() => m_playing = false;
        public void PlayOneShot(AudioClip clip) { }
    }

    public sealed class AudioListener : Behaviour { }

    // No bundles are shipped: LoadAsset gives the same placeholder as Resources.Load of the bare name.
    public sealed class AssetBundle : Object
    {
        public T LoadAsset<T>(string name) where T : Object => Resources.Load<T>(name);
    }
}
