/*
 * Returns a pooled particle effect to its pool once its particles finish. Each frame it checks
 * IsAlive, and when that is false it reparents under ParentPool and deactivates.
 */
using UnityEngine;
using EZObjectPools;

[AddComponentMenu("EZ Object Pool/Pooled Objects/Particle System Disable")]
public class ParticleSystemDisable : PooledObject
{
    public ParticleSystem Particles;

    void Awake()
    {
        if (Particles == null)
        {
            // Falls back to the first ParticleSystem on this object or its children.
            Particles = GetComponentInChildren<ParticleSystem>();
        }
    }

    void OnEnable()
    {
        if (Particles == null)
        {
            Debug.LogError("ParticleSystemDisable " + gameObject.name + " could not find any particle systems!");
        }
    }

    void Update()
    {
        if (!Particles.IsAlive())
        {
            transform.parent = ParentPool.transform;
            gameObject.SetActive(false);
        }
    }
}
