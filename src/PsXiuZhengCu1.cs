/*
 * Keeps a particle system's particles alive while its parent sits in a container, and removes any
 * that rise above that container's cut plane. Each LateUpdate reads all particles, edits lifetime
 * and size, and writes them back.
 */
using UnityEngine;

public class PsXiuZhengCu1 : MonoBehaviour
{
    ParticleSystem ps;
    LabObjectChem lab = null;
    void Start()
    {
        ps = gameObject.GetComponent<ParticleSystem>();
        // The cast gives null if the parent's lab object is not a LabObjectChem.
        lab = Lab3D.FindLabObjectByGameObject(transform.parent.gameObject) as LabObjectChem;
    }


    void LateUpdate()
    {
        float step;

        ParticleSystem.Particle[] particles = null;
        LabObjectChem labChem = null;
        int count = 0;

        if (!ps.isPlaying)
        {
            return;
        }

        // When no container holds the parent's position, the particles are left as they are.
        labChem = LabRongQi.WorldPositionInWitchRongQiByHRStep(lab, transform.parent.position, out step);
        if (labChem == null)
        {
            return;
        }

        particles = new ParticleSystem.Particle[ps.particleCount];
        count = ps.GetParticles(particles);

        for (int j = 0; j < count; j++)
        {
            // Ageing particles are reset to a lifetime of 1 so they do not expire, and those
            // smaller than 0.005 grow by 0.0005 per second.
            if (particles[j].remainingLifetime < 0.8f)
            {
                particles[j].remainingLifetime = 1;
                if (particles[j].startSize < 0.005)
                {
                    particles[j].startSize += 0.0005f * Time.deltaTime;
                }
            }

            // Particle positions are converted through this transform and compared in world space
            // with the cut plane; a lifetime of 0 removes the particle.
            if (transform.TransformPoint(particles[j].position).y > labChem.gmeObj.transform.TransformPoint(labChem.labRongQi.cutPlanePosition).y)
            {
                particles[j].remainingLifetime = 0;
            }
            else if (particles[j].remainingLifetime == 0)
            {
                particles[j].remainingLifetime = 8;
            }
        }

        ps.SetParticles(particles, count);
    }
}
