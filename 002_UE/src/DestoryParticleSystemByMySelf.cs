using UnityEngine;

/// <summary>
/// 特效播完后销毁自己: checked after each frame; once no ParticleSystem under the object is still playing
/// (or it has none), the object is destroyed
/// </summary>
public class DestoryParticleSystemByMySelf : MonoBehaviour
{
    void LateUpdate()
    {
        ParticleSystem[] particles = GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < particles.Length; i++)
        {
            if (particles[i].isPlaying)
            {
                return;
            }
        }
        Destroy(gameObject);
    }
}
