/*
 * Keeps particles inside lab containers whose inner shape is given by HRStep, a table of [height,
 * radius] rows. PSXiuZheng_RS_Smoke works in world space. It finds the container under each
 * particle, converts the particle to that container's local frame, and bounces it off the bottom,
 * the top of a sealed container and the side wall. PSXiuZheng works in the particle system's own
 * frame, where z is height. Depending on iType it trims particles to the tilted liquid surface, or
 * drifts them, adjusts their lifetimes and pushes them back under the surface and inside the wall.
 * Both methods read every particle with GetParticles, edit the array in place and write it back
 * with SetParticles.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Runtime.CompilerServices;

//容器内物体的信息或属性
public partial class LabRongQi : MonoBehaviour
{
    /// <summary>
    /// Smoke correction: each particle is tested against whichever container its world position
    /// falls in, so one system can interact with several containers.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void PSXiuZheng_RS_Smoke(ParticleSystem ps)
    {
        // A system that is not playing is left completely untouched.
        if (!ps.isPlaying)
            return;

        ParticleSystem.Particle[] particles;
        // The buffer is sized from particleCount, and the loop runs only over the number
        // GetParticles actually filled.
        particles = new ParticleSystem.Particle[ps.particleCount];
        int particleCount = ps.GetParticles(particles);
        int Id = 0;
        for (; Id < particleCount; Id++)
        {
            float depth;
            // Returns the container holding the point together with a depth; a negative depth
            // removes the particle below.
            LabObjectChem rongQiObj = WorldPositionInWitchRongQiByHRStep(null, particles[Id].position, out depth);
            if (rongQiObj == null)
            {
                // A particle outside every container is killed only when the current scene matches
                // the name returned by KX0HrYNeb(8550); in other scenes it keeps moving freely.
                if (Lab3D.currentSceneName == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(8550))
                {
                    // Zero remaining lifetime ends the particle, and it is also moved to (0, 1000,
                    // 0).
                    particles[Id].remainingLifetime = 0;
                    particles[Id].position = new Vector3(0, 1000, 0);
                }
                continue;
            }
            if (depth < 0)
            {
                particles[Id].remainingLifetime = 0;
                particles[Id].position = new Vector3(0, 1000, 0);
                continue;
            }

            LabRongQi rongQi = rongQiObj.labRongQi;
            Transform objTransform = rongQiObj.gmeObj.transform;
            // In the container frame, y is the height axis compared with HRStep column 0, and x/z
            // form the plane the radius is measured in.
            Vector3 localPos = objTransform.InverseTransformPoint(particles[Id].position);
            float x = localPos.x;
            float y = localPos.y;
            float z = localPos.z;
            // Half the current size serves as the particle's radius, so boundaries are tested
            // against its surface rather than its centre.
            float halfSize = particles[Id].GetCurrentSize(ps) / 2f;

            // Outside the profile's height range no bounce is applied at all.
            if (y < rongQi.HRStep[0, 0] || y > rongQi.HRStep[rongQi.HRCount - 1, 0])
                continue;

            //底部反弹
            if (y < rongQi.HRStep[0, 0] + halfSize)
            {
                // Clamps the centre one radius above the floor, reflects vertical velocity and
                // halves everything, e.g. (0.2, -1, 0) becomes (0.1, 0.5, 0).
                particles[Id].position = objTransform.TransformPoint(x, rongQi.HRStep[0, 0] + halfSize, z);
                particles[Id].velocity =
                        new Vector3(
                            particles[Id].velocity.x * 0.5f,
                            -particles[Id].velocity.y * 0.5f,
                            particles[Id].velocity.z * 0.5f);
            }
            //密封容器顶部反弹
            else if (y >= rongQi.HRStep[rongQi.HRCount - 1, 0] - halfSize && rongQiObj.chemContainer.isMiFeng)
            {
                // The top only reflects particles when the container is sealed (isMiFeng); open
                // containers let smoke leave.
                particles[Id].position = objTransform.TransformPoint(new Vector3(x, rongQi.HRStep[rongQi.HRCount - 1, 0] - halfSize, z));
                particles[Id].velocity =
                        new Vector3(
                            particles[Id].velocity.x * 0.5f,
                            -particles[Id].velocity.y * 0.5f,
                            particles[Id].velocity.z * 0.5f);
            }

            //侧壁反弹
            float dist = Mathf.Sqrt(x * x + z * z);
            // The angle around the vertical axis lets the point be rebuilt at the corrected radius
            // with the same direction.
            float rad = Math3D.XYToRad(x, z);
            for (int i = 0; i < rongQi.HRCount - 1; i++)
            {
                if (y >= rongQi.HRStep[i, 0] && y < rongQi.HRStep[i + 1, 0])
                {
                    // Linear interpolation of wall radius between rows i and i+1, minus halfSize.
                    // For rows (0, 1) and (2, 3) at y = 1, the fraction is 1 - 1/2 = 0.5, the
                    // radius is 1 + 0.5·2 = 2, and r = 2 - halfSize.
                    float r = rongQi.HRStep[i, 1] + (1 - (rongQi.HRStep[i + 1, 0] - y) / (rongQi.HRStep[i + 1, 0] - rongQi.HRStep[i, 0])) * (rongQi.HRStep[i + 1, 1] - rongQi.HRStep[i, 1]) - halfSize;
                    // A particle already past the wall by more than its radius gets no correction
                    // from this row.
                    if (dist > r + halfSize)
                        continue;
                    if (dist > r)
                    {
                        // Placing the particle at 98% of r keeps it slightly inside. Horizontal
                        // velocity is reversed and halved, and vertical velocity is halved with an
                        // extra 0.01 downward.
                        r *= 0.98f;
                        localPos = new Vector3(r * Mathf.Cos(rad), y, r * Mathf.Sin(rad));
                        particles[Id].position = objTransform.TransformPoint(localPos);
                        particles[Id].velocity =
                                new Vector3(
                                    -particles[Id].velocity.x * 0.5f,
                                    particles[Id].velocity.y * 0.5f - 0.01f,
                                    -particles[Id].velocity.z * 0.5f);
                    }
                    // Only the first row whose height band contains y is used.
                    break;
                }
            }
        }

        // Only the first particleCount particles are written back, the number GetParticles filled.
        ps.SetParticles(particles, particleCount);
    }

    /// <summary>
    /// Liquid-bound correction for a particle system attached to labObj. Container height is
    /// position.z + localPosition.y, and the first horizontal axis is position.x + localPosition.x.
    /// Corrected positions are converted back by subtracting the same offsets.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void PSXiuZheng(ParticleSystem ps, LabObjectChem labObj, Vector3 localPosition, int iType)
    {
        if (ps == null)
            return;

        ParticleSystem.Particle[] particles;
        int particleCount;
        particles = new ParticleSystem.Particle[ps.particleCount];
        particleCount = ps.GetParticles(particles);

        float qingDaoRad = 0;
        // The tilt angle comes from forceDeg when forcing is on, otherwise from oldQingDaoDeg.
        if(labObj.labRongQi.isForceDeg==true)
        {
            qingDaoRad = labObj.labRongQi.forceDeg * Mathf.Deg2Rad;

        }else
        {
            qingDaoRad = labObj.labRongQi.oldQingDaoDeg * Mathf.Deg2Rad;
        }

        int Id = 0;
        for (; Id < particleCount; Id++)
        {
            float y = particles[Id].position.z + localPosition.y;
            float x = particles[Id].position.x + localPosition.x;
            float r = 0;
            float h = particles[Id].GetCurrentSize(ps);

            // A particle taller than the liquid has its start size cut by 20% on each call, so it
            // shrinks over successive calls.
            if (h > labObj.labRongQi.liquidHeight)
            {
                particles[Id].startSize *= 0.8f;
            }

            // Every path through the iType 0 branch ends in continue, so the drift, lifetime,
            // surface and wall steps below apply only to iType 1 and 2.
            if (iType == 0)
            {
                //供专用容器使用
                if (y - h < 0)
                {
                    Scene scene = SceneManager.GetActiveScene();
                    // Unless the active scene matches the name from KX0HrYNeb(69678), a particle
                    // dipping below height 0 is reset to (0, 0, h), which also zeroes both
                    // horizontal coordinates.
                    if (!scene.name.Equals(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(69678)))
                    {
                        particles[Id].position = new Vector3(0, 0, h);
                    }
                }

                // x·sinθ + y·cosθ is the position along the tilted surface normal. At θ = 0 this
                // kills the particle when y > cutPlanePosition.y - h/2, that is, when its top
                // rises above the plane.
                if ((x * Mathf.Sin(qingDaoRad) + y * Mathf.Cos(qingDaoRad))
                    > (-h / 2f +
                    labObj.labRongQi.cutPlanePosition.y * Mathf.Cos(qingDaoRad)
                    + labObj.labRongQi.cutPlanePosition.x * Mathf.Sin(qingDaoRad)))
                {
                    particles[Id].remainingLifetime = 0;
                    continue;
                }

                // The squared horizontal distance is compared with r² below, which avoids a square
                // root.
                float distSq0 = x * x + particles[Id].position.y * particles[Id].position.y;
                float rad0 = Math3D.XYToRad(x, particles[Id].position.y);
                for (int i = 0; i < labObj.labRongQi.HRCount - 1; i++)
                {
                    if (y >= labObj.labRongQi.HRStep[i, 0] && y < labObj.labRongQi.HRStep[i + 1, 0])
                    {
                        // The same interpolated wall radius as in the smoke method, but reduced by
                        // the full size h rather than half.
                        r = labObj.labRongQi.HRStep[i, 1] + (1 - (labObj.labRongQi.HRStep[i + 1, 0] - y) / (labObj.labRongQi.HRStep[i + 1, 0] - labObj.labRongQi.HRStep[i, 0])) * (labObj.labRongQi.HRStep[i + 1, 1] - labObj.labRongQi.HRStep[i, 1]) - h;
                        if (distSq0 > r * r)
                        {
                            particles[Id].position = new Vector3(r * Mathf.Cos(rad0) - localPosition.x, r * Mathf.Sin(rad0), particles[Id].position.z);
                        }
                        break;
                    }
                }
                continue;
            }

            if (iType == 1)
            {
                // Pushes particles outward along their angle with a random strength in [0,
                // 0.004)/k. At z = 0 and emitCountChenDianA = 1, k = 1; at |z| = 0.01, k = 3, so
                // the push is below about 0.00133.
                if (labObj.labRongQi.emitCountChenDianA > 0)
                {
                    float rad1 = Math3D.XYToRad(particles[Id].position.x, particles[Id].position.y);
                    //k碰撞外壁，粒子半径是离中心可能最远距离
                    float k = (1 + Mathf.Abs(particles[Id].position.z) * 200) * labObj.labRongQi.emitCountChenDianA;
                    float chijiuhuChenDianForceP = 0.002f * (Random.value * 2f) / k;
                    particles[Id].velocity = new Vector3(
                        chijiuhuChenDianForceP * Mathf.Cos(rad1),
                        chijiuhuChenDianForceP * Mathf.Sin(rad1),
                        -0.0002f);
                }
                else if (Mathf.Abs(particles[Id].velocity.x) < 0.0001f && particles[Id].velocity.z < 0.0002f)
                {
                    particles[Id].velocity = new Vector3(0, 0, -0.0002f);
                }
                else
                {
                    particles[Id].velocity = new Vector3(
                        particles[Id].velocity.x / 1.2f,
                        particles[Id].velocity.y / 1.2f,
                        -0.0002f);
                }
            }
            else if (iType == 2)
            {
                // iType 2 particles sink very slowly with no horizontal motion.
                particles[Id].velocity = new Vector3(0, 0, -0.00001f);
            }
            else
            {
                continue;
            }

            // Snapping lifetimes in (0.8, 1.2] to 1 makes them pass the 0.98 check below.
            if (particles[Id].remainingLifetime <= 1.2f && particles[Id].remainingLifetime > 0.8f)
            {
                particles[Id].remainingLifetime = 1;
            }

            //color change
            if (particles[Id].remainingLifetime >= 0.98f)
            {
                // Each list entry with a positive count and an exactly equal startColor sets the
                // lifetime to psLeftTime and uses one count. The loop does not break, so a
                // particle can consume more than one entry. The A lists serve iType 1 and the B
                // lists serve iType 2.
                if (iType == 1)
                {
                    for (int j = 0; j < labObj.labRongQi.psReduceCountA; j++)
                    {
                        if (labObj.labRongQi.psReducePSCountA[j] > 0
                            && particles[Id].startColor == labObj.labRongQi.psReducePSColorA[j])
                        {
                            particles[Id].remainingLifetime = labObj.chemContainer.psLeftTime;
                            labObj.labRongQi.psReducePSCountA[j]--;
                        }
                    }
                }
                else
                {
                    for (int j = 0; j < labObj.labRongQi.psReduceCountB; j++)
                    {
                        if (labObj.labRongQi.psReducePSCountB[j] > 0
                            && particles[Id].startColor == labObj.labRongQi.psReducePSColorB[j])
                        {
                            particles[Id].remainingLifetime = labObj.chemContainer.psLeftTime;
                            labObj.labRongQi.psReducePSCountB[j]--;
                        }
                    }
                }
            }

            //液面以上的粒子压回液面
            float localY = x * Mathf.Sin(qingDaoRad) + y * Mathf.Cos(qingDaoRad) + h / 2f - (labObj.labRongQi.cutPlanePosition.y * Mathf.Cos(qingDaoRad) + labObj.labRongQi.cutPlanePosition.x * Mathf.Sin(qingDaoRad));
            // localY is how far the particle's top lies above the tilted plane. Moving x and y
            // back along the normal by that amount puts the top on the plane; at θ = 0 only y
            // drops.
            if (localY > 0)
            {
                y -= localY * Mathf.Cos(qingDaoRad);
                x -= localY * Mathf.Sin(qingDaoRad);
                // The corrected height goes back into z, and position.y is kept.
                particles[Id].position = new Vector3(x - localPosition.x, particles[Id].position.y, y - localPosition.y);
            }

            // A particle whose bottom is below the first profile row is lifted until it rests on
            // it.
            if (y - h / 2f < labObj.labRongQi.HRStep[0, 0])
            {
                y = labObj.labRongQi.HRStep[0, 0] + h / 2f;
                particles[Id].position = new Vector3(particles[Id].position.x, particles[Id].position.y, y - localPosition.y);
            }

            //侧壁碰撞判定
            float distSq = x * x + particles[Id].position.y * particles[Id].position.y;
            float rad = Math3D.XYToRad(x, particles[Id].position.y);
            for (int i = 0; i < labObj.labRongQi.HRCount - 1; i++)
            {
                if (y >= labObj.labRongQi.HRStep[i, 0] && y < labObj.labRongQi.HRStep[i + 1, 0])
                {
                    float wallR = labObj.labRongQi.HRStep[i, 1] + (1 - (labObj.labRongQi.HRStep[i + 1, 0] - y) / (labObj.labRongQi.HRStep[i + 1, 0] - labObj.labRongQi.HRStep[i, 0])) * (labObj.labRongQi.HRStep[i + 1, 1] - labObj.labRongQi.HRStep[i, 1]);
                    // An oversized particle gets a start size of 20% of the wall radius. Its h for
                    // the rest of this pass is unchanged.
                    if (h > wallR * 0.95f)
                    {
                        particles[Id].startSize = wallR * 0.2f;
                    }
                    // iType 1 keeps a full size away from the wall; iType 2 keeps half.
                    r = iType == 1 ? wallR - h : wallR - h / 2f;
                    if (distSq > r * r)
                    {
                        particles[Id].position = new Vector3(r * Mathf.Cos(rad) - localPosition.x, r * Mathf.Sin(rad), particles[Id].position.z);
                    }
                    break;
                }
            }
        }

        ps.SetParticles(particles, particleCount);

        if (iType == 1 || iType == 2)
        {
            // psLeftTime ends at 0.78, below the 0.98 threshold used for matching lifetimes.
            labObj.chemContainer.psLeftTime = 0.78f;
        }
    }
}
