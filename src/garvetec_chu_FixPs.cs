/*
 * Keeps a particle system's particles inside a lab vessel on every frame. Start pairs this
 * component with the LabObjectChem whose game object is GmeShaoBei and with the ParticleSystem on
 * the same object. Update passes both to PSXiuZheng, which copies out all live particles, pushes
 * them back under the vessel's tilted liquid surface, above its floor and inside its radius
 * profile (HRStep), then writes them back. itype picks the rule set, and an object named oil also
 * switches on GmeXuanZhuanPs once its particle count passes 5000.
 */
using UnityEngine;

public class garvetec_chu_FixPs : MonoBehaviour
{
    public GameObject GmeShaoBei;
    public GameObject GmeXuanZhuanPs;
    /// <summary>
    /// Set in Start and read by PSXiuZheng without a null check, so GmeShaoBei must match the
    /// gmeObj of some LabObjectChem in Lab3D.labObjs.
    /// </summary>
    private LabObjectChem LabSHaoBei;
    private ParticleSystem PsCD;

    public int itype;
    public float Ps_speed;
    /// <summary>
    /// Per-colour release quotas: slot k lets psReducePSCount[k] more particles of colour
    /// psReducePSColor[k] be given a short lifetime; psReduceCount must stay at or below 2, the
    /// array length.
    /// </summary>
    int[] psReducePSCount = new int[2];
    Color[] psReducePSColor = new Color[2];
    int psReduceCount;

    int emitCountChenDian;
    int reduceCountChenDian;

    // Start is called before the first frame update
    void Start()
    {
        // Without a break the last matching entry wins, and an entry that matches but is not a
        // LabObjectChem leaves the field null.
        foreach (var obj in Lab3D.labObjs)
        {
            if (obj.gmeObj == GmeShaoBei)
            {
                LabSHaoBei = obj as LabObjectChem;
            }
        }
        PsCD = GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        PSXiuZheng(PsCD, LabSHaoBei, transform.localPosition, itype);

        if (transform.name == "oil")
        {
            // Only the oil object turns on GmeXuanZhuanPs, and only once its particle count
            // exceeds 5000; it never sets playback speed.
            if (PsCD.particleCount > 5000)
            {
                if (GmeXuanZhuanPs.activeSelf)
                {
                    return;
                }
                else
                {
                    GmeXuanZhuanPs.SetActive(true);
                }
            }
        }
        else
        {
            PsCD.playbackSpeed = Ps_speed;
        }
    }

    //ps:粒子系统
    //labObj：试管
    //localPosition：粒子系统相对试管的偏移
    //iType：0，表示加热试管；1，表示烧杯；2，表示烧瓶
    public void PSXiuZheng(ParticleSystem ps, LabObjectChem labObj, Vector3 localPosition, int iType)
    {
        if (ps == null)
        {
            return;
        }
        // The array is sized from the live count, and GetParticles returns how many were copied,
        // which is the count the loop and SetParticles use.
        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];


        int particleCount = ps.GetParticles(particles);

        int i;
        int j;
        int k;

        float HRYShow;
        float HRYStep;

        float emitDeg;
        float posDeg;
        float velDeg;
        float dis;
        float speed;
        float height;
        float reachToYesiBi;
        float tempX;
        float tempZ;

        // Tilt of the vessel in radians. It chooses the forced angle when one is set, otherwise
        // the last pour angle; the surface tests below use (sin, cos) of it as the surface normal.
        if (labObj.labRongQi.isForceDeg)
        {
            emitDeg = labObj.labRongQi.forceDeg * Mathf.Deg2Rad;
        }
        else
        {
            emitDeg = labObj.labRongQi.oldQingDaoDeg * Mathf.Deg2Rad;
        }

        for (i = 0; i < particleCount; i++)
        {
            // Particle z maps to the vessel's vertical y, so localPosition.y is added to z and
            // localPosition.x to x to get vessel-space coordinates.
            tempZ = particles[i].position.z + localPosition.y;
            tempX = particles[i].position.x + localPosition.x;
            // The current size serves as the particle's extent, so its radius is height / 2.
            height = particles[i].GetCurrentSize(ps);

            if (height > labObj.labRongQi.liquidHeight)
            {
                particles[i].startSize *= 0.8f;
            }

            if (iType == 0)
            {
                // Bottom below zero snaps the particle to the axis at z = height; tempZ is not
                // updated, so the tests below still use the old value.
                if (tempZ - height < 0)
                {
                    particles[i].position = new Vector3(0, 0, height);
                }
                // Projects the point onto the tilt normal; if it lies above the surface, lowered
                // by half the size, the particle is sent far away and its lifetime zeroed, so it
                // dies instead of being clamped.
                if (tempX * Mathf.Sin(emitDeg) + tempZ * Mathf.Cos(emitDeg) > -height / 2 + labObj.labRongQi.cutPlanePosition.y * Mathf.Cos(emitDeg) + labObj.labRongQi.cutPlanePosition.x * Mathf.Sin(emitDeg))
                {
                    particles[i].position = new Vector3(0, 0, 10000);
                    particles[i].remainingLifetime = 0f;
                    continue;
                }
                dis = tempX * tempX + particles[i].position.y * particles[i].position.y;
                posDeg = Math3D.XYToRad(tempX, particles[i].position.y);
                for (j = 0; j < labObj.labRongQi.HRCount - 1; j++)
                {
                    if (tempZ >= labObj.labRongQi.HRStep[j, 0] && tempZ < labObj.labRongQi.HRStep[j + 1, 0])
                    {
                        // Linear interpolation of the wall radius between rows j and j+1 (column 0
                        // height, column 1 radius), minus the size. Example: rows (0,1) and (2,2)
                        // at tempZ 1 give 1 + 0.5*1 = 1.5, and size 0.2 gives 1.3.
                        HRYShow = labObj.labRongQi.HRStep[j, 1] + (1 - (labObj.labRongQi.HRStep[j + 1, 0] - tempZ) / (labObj.labRongQi.HRStep[j + 1, 0] - labObj.labRongQi.HRStep[j, 0])) * (labObj.labRongQi.HRStep[j + 1, 1] - labObj.labRongQi.HRStep[j, 1]) - height;
                        // Squared distances avoid a square root; a particle past the wall moves to
                        // the wall at the same angle, and localPosition.x is taken off to return
                        // to particle space.
                        if (dis > HRYShow * HRYShow)
                        {
                            particles[i].position = new Vector3(HRYShow * Mathf.Cos(posDeg) - localPosition.x, HRYShow * Mathf.Sin(posDeg), particles[i].position.z);
                        }
                        break;
                    }
                }
            }
            else if (iType == 1)//支持歪斜，烧杯了
            {
                // With a positive count, each particle gets a random outward push that shrinks
                // with depth and count. Example: z 0 and count 1 give dis 1 and speed 0.002 to
                // 0.004.
                if (emitCountChenDian > 0)
                {
                    velDeg = Math3D.XYToRad(particles[i].position.x, particles[i].position.y);
                    dis = (1 + Mathf.Abs(particles[i].position.z) * 200) * emitCountChenDian;
                    speed = 0.002f * (UnityEngine.Random.value * 2f) / dis;
                    particles[i].velocity = new Vector3(speed * Mathf.Cos(velDeg), speed * Mathf.Sin(velDeg), -0.0002f);
                }
                else if (Mathf.Abs(particles[i].velocity.x) < 0.0001f && particles[i].velocity.z < 0.0002f)
                {
                    particles[i].velocity = new Vector3(0, 0, -0.0002f);
                }
                else
                {
                    // Divides the carried velocity by 1.2 each frame and resets z to the fixed
                    // sink, so drift fades until the branch above takes over.
                    particles[i].velocity = new Vector3(particles[i].velocity.x / 1.2f, particles[i].velocity.z / 1.2f, -0.0002f);
                }

                // A lifetime that enters (0.8, 1.2] is pulled back to 1 each frame, which holds
                // the particle alive indefinitely.
                if (particles[i].remainingLifetime <= 1.2f && particles[i].remainingLifetime > 0.8f)
                {
                    particles[i].remainingLifetime = 1f;
                }
                // A held particle whose start colour matches an open quota slot is released with
                // psLeftTime. That value is set to 0.78 at the end of the method, below the 0.8
                // hold window, so a released particle is not caught again.
                if (particles[i].remainingLifetime >= 0.98f)
                {
                    for (k = 0; k < psReduceCount; k++)
                    {
                        if (psReducePSCount[k] > 0 && (Color)particles[i].startColor == psReducePSColor[k])
                        {
                            particles[i].remainingLifetime = labObj.chemContainer.psLeftTime;
                            psReducePSCount[k]--;
                        }
                    }
                }

                // Unlike type 0, an overshoot is pushed back along the normal by exactly its
                // excess. Example: tilt 0 moves tempZ to cutPlanePosition.y - height / 2.
                if (tempX * Mathf.Sin(emitDeg) + tempZ * Mathf.Cos(emitDeg) + height / 2 > labObj.labRongQi.cutPlanePosition.y * Mathf.Cos(emitDeg) + labObj.labRongQi.cutPlanePosition.x * Mathf.Sin(emitDeg))
                {
                    reachToYesiBi = tempX * Mathf.Sin(emitDeg) + tempZ * Mathf.Cos(emitDeg) + height / 2 - (labObj.labRongQi.cutPlanePosition.y * Mathf.Cos(emitDeg) + labObj.labRongQi.cutPlanePosition.x * Mathf.Sin(emitDeg));
                    tempZ -= reachToYesiBi * Mathf.Cos(emitDeg);
                    tempX -= reachToYesiBi * Mathf.Sin(emitDeg);
                    particles[i].position = new Vector3(tempX - localPosition.x, particles[i].position.y, tempZ - localPosition.y);
                }
                // Keeps the bottom of the particle on the first HRStep row, the vessel floor.
                if (tempZ - height / 2 < labObj.labRongQi.HRStep[0, 0])
                {
                    tempZ = labObj.labRongQi.HRStep[0, 0] + height / 2;
                    particles[i].position = new Vector3(particles[i].position.x, particles[i].position.y, tempZ - localPosition.y);//修正更低水平面
                }

                dis = tempX * tempX + particles[i].position.y * particles[i].position.y;
                posDeg = Math3D.XYToRad(tempX, particles[i].position.y);
                for (j = 0; j < labObj.labRongQi.HRCount - 1; j++)
                {
                    if (tempZ >= labObj.labRongQi.HRStep[j, 0] && tempZ < labObj.labRongQi.HRStep[j + 1, 0])
                    {
                        HRYStep = labObj.labRongQi.HRStep[j, 1] + (1 - (labObj.labRongQi.HRStep[j + 1, 0] - tempZ) / (labObj.labRongQi.HRStep[j + 1, 0] - labObj.labRongQi.HRStep[j, 0])) * (labObj.labRongQi.HRStep[j + 1, 1] - labObj.labRongQi.HRStep[j, 1]);
                        // A particle nearly as wide as the wall radius gets a start size of 0.2 of
                        // that radius; this frame's clamp still uses the old height.
                        if (height > HRYStep * 0.95f)
                        {
                            particles[i].startSize = HRYStep * 0.2f;
                        }
                        HRYShow = HRYStep - height;
                        if (dis > HRYShow * HRYShow)
                        {
                            particles[i].position = new Vector3(HRYShow * Mathf.Cos(posDeg) - localPosition.x, HRYShow * Mathf.Sin(posDeg), particles[i].position.z);
                        }
                        break;
                    }
                }
            }
            else if (iType == 2)
            {
                // Type 2 drops all drift and only sinks very slowly.
                particles[i].velocity = new Vector3(0, 0, -0.00001f);

                if (particles[i].remainingLifetime <= 1.2f && particles[i].remainingLifetime > 0.8f)
                {
                    particles[i].remainingLifetime = 1f;
                }
                if (particles[i].remainingLifetime >= 0.98f)
                {
                    for (k = 0; k < psReduceCount; k++)
                    {
                        if (psReducePSCount[k] > 0 && (Color)particles[i].startColor == psReducePSColor[k])
                        {
                            particles[i].remainingLifetime = labObj.chemContainer.psLeftTime;
                            psReducePSCount[k]--;
                        }
                    }
                }

                if (tempX * Mathf.Sin(emitDeg) + tempZ * Mathf.Cos(emitDeg) + height / 2 > labObj.labRongQi.cutPlanePosition.y * Mathf.Cos(emitDeg) + labObj.labRongQi.cutPlanePosition.x * Mathf.Sin(emitDeg))
                {
                    reachToYesiBi = tempX * Mathf.Sin(emitDeg) + tempZ * Mathf.Cos(emitDeg) + height / 2 - (labObj.labRongQi.cutPlanePosition.y * Mathf.Cos(emitDeg) + labObj.labRongQi.cutPlanePosition.x * Mathf.Sin(emitDeg));
                    tempZ -= reachToYesiBi * Mathf.Cos(emitDeg);
                    tempX -= reachToYesiBi * Mathf.Sin(emitDeg);
                    particles[i].position = new Vector3(tempX - localPosition.x, particles[i].position.y, tempZ - localPosition.y);
                }
                if (tempZ - height / 2 < labObj.labRongQi.HRStep[0, 0])
                {
                    tempZ = labObj.labRongQi.HRStep[0, 0] + height / 2;
                    particles[i].position = new Vector3(particles[i].position.x, particles[i].position.y, tempZ - localPosition.y);//修正更低水平面
                }

                dis = tempX * tempX + particles[i].position.y * particles[i].position.y;
                posDeg = Math3D.XYToRad(tempX, particles[i].position.y);
                for (j = 0; j < labObj.labRongQi.HRCount - 1; j++)
                {
                    if (tempZ >= labObj.labRongQi.HRStep[j, 0] && tempZ < labObj.labRongQi.HRStep[j + 1, 0])
                    {
                        HRYStep = labObj.labRongQi.HRStep[j, 1] + (1 - (labObj.labRongQi.HRStep[j + 1, 0] - tempZ) / (labObj.labRongQi.HRStep[j + 1, 0] - labObj.labRongQi.HRStep[j, 0])) * (labObj.labRongQi.HRStep[j + 1, 1] - labObj.labRongQi.HRStep[j, 1]);
                        if (height > HRYStep * 0.95f)
                        {
                            particles[i].startSize = HRYStep * 0.2f;
                        }
                        // Only half the size is subtracted, so type 2 particles may sit closer to
                        // the wall than type 1.
                        HRYShow = HRYStep - height / 2;
                        if (dis > HRYShow * HRYShow)
                        {
                            particles[i].position = new Vector3(HRYShow * Mathf.Cos(posDeg) - localPosition.x, HRYShow * Mathf.Sin(posDeg), particles[i].position.z);
                        }
                        break;
                    }
                }
            }
        }

        // Writes back only the copied count; particles whose lifetime was zeroed above are removed
        // by the system.
        ps.SetParticles(particles, particleCount);

        if (iType == 1 || iType == 2)
        {
            // Resets the release lifetime after each pass, so only the first pass uses whatever
            // value the container held before.
            labObj.chemContainer.psLeftTime = 0.78f;
        }
    }
}
