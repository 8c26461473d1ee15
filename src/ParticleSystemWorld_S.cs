/*
 * Logs the name of each object its particles collide with.
 */
using UnityEngine;

public class ParticleSystemWorld_S : MonoBehaviour
{
       void OnParticleCollision(GameObject other) 
    {
        Debug.Log(other.name);

    }
}
