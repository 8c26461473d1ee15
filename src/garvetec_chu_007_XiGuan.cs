/*
 * Drives a particle effect emitted from a child object. While isHaveGas is true and that child
 * sits inside a container whose name starts with a given prefix, the effect plays, a UI child is
 * shown, and the particles are reshaped each frame to stay inside the container. Awake finds both
 * children and stops the effect. LateUpdate chooses between playing and correcting, or stopping,
 * clearing and hiding. QiPaoXiuZhengDG moves each particle in the container's local space against
 * its HRStep profile of heights and radii. Update zeroes the object's rotation on mouse down while
 * it is on one named layer.
 */
using UnityEngine;
using System;
using System.Runtime.CompilerServices;

public class garvetec_chu_007_XiGuan : MonoBehaviour
{
    /// <summary>
    /// Child that carries the particle system; its world position is also the point used to find
    /// the surrounding container.
    /// </summary>
    private GameObject gmePsQiPao;
    private ParticleSystem psQiPao;
    /// <summary>
    /// Child shown only while gas is flowing inside a matching container.
    /// </summary>
    private GameObject gmeUI;
    /// <summary>
    /// Public switch read every LateUpdate; turning it off stops, clears and hides on the next
    /// frame.
    /// </summary>
    public bool isHaveGas = false;
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Awake()
    {
        gmePsQiPao = Lab3D.GetChildGameObjectByName(gameObject,vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(34546));
        psQiPao = gmePsQiPao.GetComponent<ParticleSystem>();
        // Stopped here so nothing emits until LateUpdate finds gas inside a matching container.
        psQiPao.Stop();
        gmeUI = Lab3D.GetChildGameObjectByName(gameObject,vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(99896));
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
    }
    /// <summary>
    /// Runs after Update, so the rotation reset in Update is already applied when the nozzle
    /// position is read.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void LateUpdate()
    {
        LabObjectChem otherLabobj = null;
        float progress;
        // Finds which container's HRStep profile contains the nozzle point; progress is filled but
        // not used here.
        otherLabobj = LabRongQi.WorldPositionInWitchRongQiByHRStep(null, gmePsQiPao.transform.position, out progress);
        if (otherLabobj != null
            && otherLabobj.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(39548))
            && isHaveGas)
        {
            // Play is called only when stopped, so emission is not restarted every frame.
            if (!psQiPao.isPlaying)
            {
                psQiPao.Play();
            }
            // Correction runs every frame while the conditions hold, after Play has started
            // emission.
            QiPaoXiuZhengDG(psQiPao, otherLabobj);
            if (!gmeUI.activeInHierarchy)
            {
                gmeUI.SetActive(true);
            }
        }
        // If gas is on but no matching container is found, neither branch runs and the particle
        // state and UI stay as they were.
        if (!isHaveGas)
        {
            psQiPao.Stop();
            psQiPao.Clear();
            gmeUI.SetActive(false);
        }
    }
    //喷嘴气体修正
    [MethodImpl(MethodImplOptions.NoInlining)]
    void QiPaoXiuZhengDG(ParticleSystem ps, LabObjectChem otherLabobj)
    {
        // Nozzle position in container local space, computed once and shared by every particle
        // below.
        Vector3 pNozzle = otherLabobj.gmeObj.transform.InverseTransformPoint(ps.transform.position);
        // The array is sized to the current particle count; count receives how many were actually
        // copied.
        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];
        int count = ps.GetParticles(particles);
        // The two branches differ only in which bounds apply: a tilted cut plane and bottom floor
        // here, a level cut plane and top ceiling in the other branch.
        if (!otherLabobj.labRongQi.isDaoZhi)
        {
            float tiltRad = otherLabobj.labRongQi.oldQingDaoDeg * Mathf.Deg2Rad;
            for (int i = 0; i < count; ++i)
            {
                Vector3 pOldParticle = otherLabobj.gmeObj.transform.InverseTransformPoint(particles[i].position);
                float posY = pOldParticle.y, posX = pOldParticle.x, posZ = pOldParticle.z;
                // Margin of 0.0025 units kept between particles and every boundary.
                float diffH = 0.25e-2f;
                float difx = posX - pNozzle.x, difz = posZ - pNozzle.z;
                float ballR = Mathf.Sqrt(difx * difx + difz * difz);
                float beta = Math3D.XYToRad(difx, difz);
                // Pushes each particle outward from the nozzle in the local xz plane by 0.01 units
                // per second; at deltaTime 0.02 s that is 0.0002 units per frame.
                ballR += 0.01f * Time.deltaTime;
                posX = pNozzle.x + ballR * Mathf.Cos(beta);
                posZ = pNozzle.z + ballR * Mathf.Sin(beta);
                bool isFixed = false;
                // Projects the point onto the axis tilted by oldQingDaoDeg and compares it with
                // the projected cutPlanePosition; at a tilt of 0 this reduces to posY >
                // cutPlanePosition.y - 0.0025.
                if (posX * Mathf.Sin(tiltRad) + posY * Mathf.Cos(tiltRad) >
                    -diffH + otherLabobj.labRongQi.cutPlanePosition.y * Mathf.Cos(tiltRad) + otherLabobj.labRongQi.cutPlanePosition.x * Mathf.Sin(tiltRad))
                {
                    // A particle past the plane is moved far away and given zero remaining
                    // lifetime, so it is removed rather than drawn at the boundary.
                    particles[i].position = new Vector3(0f, 1000f, 0f);
                    particles[i].remainingLifetime = 0f;
                    isFixed = true;
                }
                else if (posY < otherLabobj.labRongQi.HRStep[0, 0] + diffH)
                {
                    //计算出y1，z1在xz平面内的半径
                    float RR = Mathf.Sqrt(posX * posX + posZ * posZ);
                    float xzAngle = Math3D.XYToRad(posX, posZ);
                    float myR = otherLabobj.labRongQi.HRStep[0, 1] - diffH;
                    if (RR > myR)
                    {
                        pOldParticle = new Vector3(myR * Mathf.Cos(xzAngle), otherLabobj.labRongQi.HRStep[0, 0] + diffH, myR * Mathf.Sin(xzAngle));
                    }
                    else
                    {
                        pOldParticle = new Vector3(posX, otherLabobj.labRongQi.HRStep[0, 0] + diffH, posZ);
                    }
                    particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(pOldParticle);
                    isFixed = true;
                    // Vertical velocity is zeroed so the particle slides along the floor instead
                    // of sinking through again next frame.
                    particles[i].velocity = new Vector3(particles[i].velocity.x, 0f, particles[i].velocity.z);
                }
                else
                {
                    float RR = Mathf.Sqrt(posX * posX + posZ * posZ);
                    float xzAngle = Math3D.XYToRad(posX, posZ);
                    //计算坐标能与哪个阶梯层板相交
                    for (int t = 0; t < otherLabobj.labRongQi.HRCount - 1; ++t)
                    {
                        if (posY >= otherLabobj.labRongQi.HRStep[t, 0] && posY < otherLabobj.labRongQi.HRStep[t + 1, 0])
                        {
                            // Linear interpolation of the wall radius inside the band. Example:
                            // heights 0.1 and 0.3, radii 0.05 and 0.07, posY 0.2 gives 0.05 + 0.5
                            // * 0.02 - 0.0025 = 0.0575.
                            float rangeR = otherLabobj.labRongQi.HRStep[t, 1] + (1 - (otherLabobj.labRongQi.HRStep[t + 1, 0] - posY) / (otherLabobj.labRongQi.HRStep[t + 1, 0] - otherLabobj.labRongQi.HRStep[t, 0])) *
                                (otherLabobj.labRongQi.HRStep[t + 1, 1] - otherLabobj.labRongQi.HRStep[t, 1]) - diffH;
                            if (RR > rangeR)
                            {
                                pOldParticle = new Vector3(rangeR * Mathf.Cos(xzAngle), posY, rangeR * Mathf.Sin(xzAngle));
                                particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(pOldParticle);
                                isFixed = true;
                            }
                            break;
                        }
                    }
                }
                // Particles left untouched by a boundary still get the outward drift written back.
                if (!isFixed)
                {
                    particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(posX, posY, posZ));
                }
            }
        }
        else
        {
            for (int i = 0; i < count; ++i)
            {
                Vector3 pOldParticle = otherLabobj.gmeObj.transform.InverseTransformPoint(particles[i].position);
                float posY = pOldParticle.y, posX = pOldParticle.x, posZ = pOldParticle.z;
                float diffH = 0.25e-2f;
                float difx = posX - pNozzle.x, difz = posZ - pNozzle.z;
                float ballR = Mathf.Sqrt(difx * difx + difz * difz);
                float beta = Math3D.XYToRad(difx, difz);
                ballR += 0.01f * Time.deltaTime;
                posX = pNozzle.x + ballR * Mathf.Cos(beta);
                posZ = pNozzle.z + ballR * Mathf.Sin(beta);
                bool isFixed = false;
                // In this branch the cut plane is checked on local y alone, with no tilt.
                if (posY - diffH < otherLabobj.labRongQi.cutPlanePosition.y)
                {
                    particles[i].position = new Vector3(0f, 1000f, 0f);
                    particles[i].remainingLifetime = 0f;
                    isFixed = true;
                }
                else if (posY + diffH > otherLabobj.labRongQi.HRStep[otherLabobj.labRongQi.HRCount - 1, 0])
                {
                    //计算出y1，z1在xz平面内的半径
                    float RR = Mathf.Sqrt(posX * posX + posZ * posZ);
                    float xzAngle = Math3D.XYToRad(posX, posZ);
                    // The clamp radius here is taken from the last step, as the height is.
                    float myR = otherLabobj.labRongQi.HRStep[otherLabobj.labRongQi.HRCount - 1, 1] - diffH;
                    if (RR > myR)
                    {
                        pOldParticle = new Vector3(myR * Mathf.Cos(xzAngle), otherLabobj.labRongQi.HRStep[otherLabobj.labRongQi.HRCount - 1, 0] - diffH, myR * Mathf.Sin(xzAngle));
                    }
                    else
                    {
                        pOldParticle = new Vector3(posX, otherLabobj.labRongQi.HRStep[otherLabobj.labRongQi.HRCount - 1, 0] - diffH, posZ);
                    }
                    particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(pOldParticle);
                    isFixed = true;
                    particles[i].velocity = new Vector3(particles[i].velocity.x, 0f, particles[i].velocity.z);
                }
                else
                {
                    float RR = Mathf.Sqrt(posX * posX + posZ * posZ);
                    float xzAngle = Math3D.XYToRad(posX, posZ);
                    //计算坐标能与哪个阶梯层板相交
                    for (int t = 0; t < otherLabobj.labRongQi.HRCount - 1; ++t)
                    {
                        if (posY >= otherLabobj.labRongQi.HRStep[t, 0] && posY < otherLabobj.labRongQi.HRStep[t + 1, 0])
                        {
                            float rangeR = otherLabobj.labRongQi.HRStep[t, 1] + (1 - (otherLabobj.labRongQi.HRStep[t + 1, 0] - posY) / (otherLabobj.labRongQi.HRStep[t + 1, 0] - otherLabobj.labRongQi.HRStep[t, 0])) *
                                (otherLabobj.labRongQi.HRStep[t + 1, 1] - otherLabobj.labRongQi.HRStep[t, 1]) - diffH;
                            if (RR > rangeR)
                            {
                                pOldParticle = new Vector3(rangeR * Mathf.Cos(xzAngle), posY, rangeR * Mathf.Sin(xzAngle));
                                particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(pOldParticle);
                                isFixed = true;
                            }
                            break;
                        }
                    }
                }
                if (!isFixed)
                {
                    particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(posX, posY, posZ));
                }
            }
        }
        // Writes the corrected particles back; without this call the changes stay in the local
        // array only.
        ps.SetParticles(particles, count);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        // The rotation reset applies only while the object is on the layer named by this string.
        if (gameObject.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)))
        {
            if (Lab3D.mouseState == MouseState.DOWN)
            {
                // Sets the world rotation to identity on each frame the mouse state reads DOWN.
                transform.eulerAngles = Vector3.zero;
            }
        }
    }
}
