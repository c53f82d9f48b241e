/*
 * Counts down effectDuration seconds after each enable. It then stops the particle system and its
 * children, and turns off any CFX_Demo_Translate on the same object.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour
{
    public float effectDuration = 2.5f;

    float d;

    void OnEnable()
    {
        d = effectDuration;
    }

    void Update()
    {
        if (d > 0)
        {
            d -= Time.deltaTime;
            // This runs only on the single frame where d crosses zero, because later frames fail
            // the d > 0 test.
            if (d <= 0)
            {
            	GetComponent<ParticleSystem>().Stop(true);
            	var et = gameObject.GetComponent<CFX_Demo_Translate>();
            	if (et != null)
            	{
                	et.enabled = false;
                }            	
            }
        }
    }
}
