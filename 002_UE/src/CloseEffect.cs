/*
 * Turns every listed sprite renderer and the emission of every listed particle system on when
 * close is true and off when it is false.
 */
using System.Collections.Generic;
using UnityEngine;

public class CloseEffect : MonoBehaviour
{
    public List<SpriteRenderer> AllEffect = new List<SpriteRenderer>();

    public List<ParticleSystem> AllParticle = new List<ParticleSystem>();

    public void ChangeAllEffect(bool close)
    {
        foreach (var item in AllEffect)
        {
            item.enabled = close;
        }

        foreach (var item in AllParticle)
    {
            item.enableEmission = close;
        }
    }
    
}
