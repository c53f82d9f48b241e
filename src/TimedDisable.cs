/*
 * Returns a pooled object to ParentPool and deactivates it once more than DisableTime seconds pass
 * after its last enable. OnEnable resets the timer for reuse.
 */
using UnityEngine;
using EZObjectPools;

[AddComponentMenu("EZ Object Pools/Pooled Objects/Timed Disable")]
public class TimedDisable : PooledObject
{
    float timer;
    public float DisableTime;

    void OnEnable()
    {
        timer = 0;
    }

    void Update()
    {
        timer += Time.deltaTime;

        if (timer > DisableTime)
        {
            transform.parent = ParentPool.transform;
            gameObject.SetActive(false);
        }
    }
}
