/*
 * Starts or stops ParticleSystems for the ParticleOn and ParticleOff messages sent by
 * TraitPropAnimEvents; every list entry whose id matches the target id is switched, so one id may
 * cover several systems.
 */
using System.Collections.Generic;
using UnityEngine;

public class TraitPropAnimEventActionParticle : MonoBehaviour
{
    [System.Serializable]
    public class Particle
    {
        public string id;
        public ParticleSystem target;
    }

    public List<Particle> particles;

    void ParticleOn(string id)
    {
        for (int i = 0; i < particles.Count; i++)
        {
            var particle = particles[i];
            if (particle.id == id)
                particle.target.Play();
        }
    }

    void ParticleOff(string id)
    {
        for (int i = 0; i < particles.Count; i++)
        {
            var particle = particles[i];
            if (particle.id == id)
                particle.target.Stop();
        }
    }
}
