/*
 * Drives a child ParticleEmitter. OnReady starts emission at a forward speed of 10, OnSpray
 * changes that speed, and OnReturn stops emission.
 */
using UnityEngine;

public class Spray : MonoBehaviour
{
    private ParticleEmitter particleEmitter;
    
    void Start()
    {
        this.particleEmitter = this.GetComponentInChildren<ParticleEmitter>();
    }

    void Update()
    {
    }

    public void OnReady()
    {
        // OnReady and OnSpray need Start to have found an emitter; only OnReturn checks for null.
        this.particleEmitter.emit = true;
        this.particleEmitter.localVelocity = new Vector3(0f, 0f, 10f);
    }

    public void OnReturn()
    {
        if (this.particleEmitter == null)
        {
            return;
        }
        this.particleEmitter.emit = false;
    }

    public void OnSpray(float power)
    {
        this.particleEmitter.localVelocity = new Vector3(0f, 0f, power);
    }
}
