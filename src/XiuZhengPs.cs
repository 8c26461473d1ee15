/*
 * Each frame this object is placed at the top of the spray particle stream, and then its own
 * droplet particles are bent to follow the volumetric flask. Droplets inside a container below the
 * liquid surface are removed. Droplets just under the flask origin slide down a spherical shell,
 * droplets further down cling to a fixed wall radius, and droplets past the deepest HRStep row are
 * moved out of view. The flask's container data comes from Lab3D in Start, and LateUpdate depends
 * on it.
 */
using UnityEngine;

public class XiuZhengPs : MonoBehaviour {

    ParticleSystem ps;//主粒子系统，挂在液滴上
    public ParticleSystem penShui;//喷水装置
    public GameObject gmeRlp;//容量瓶
    LabObjectChem labRlp;//容量瓶的lob
    private float y;//将粒子固定在的高度
	// Use this for initialization
	void Start () {
        ps = this.GetComponent<ParticleSystem>();
        // LateUpdate reads labRlp.labRongQi, so gmeRlp must be registered with Lab3D as a
        // LabObjectChem.
        labRlp = Lab3D.FindLabObjectByGameObject(gmeRlp) as LabObjectChem;
	}
	
	// Update is called once per frame
	void Update () {

	}

    void LateUpdate()
    {
        if (penShui.isPlaying)
        {
            ParticleSystem.Particle[] sp = new ParticleSystem.Particle[penShui.particleCount];
            int np = penShui.GetParticles(sp);
            //取喷水粒子的最高位置
            for (int count = 0; count < np; count++)
            {
                // y starts at 0 on the first spray frame and at -1 after that, so a particle must
                // be above that floor to count.
                if (sp[count].position.y > y)
                {
                    y = sp[count].position.y;
                }
            }
            this.transform.position = new Vector3(penShui.transform.position.x, y, penShui.transform.position.z);
            // Resetting to -1 makes the next frame take that frame's own maximum; if no particles
            // exist, the object ends up at height -1.
            y = -1f;
        }

        if (ps.isPlaying)
        {
            ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];
            int n = ps.GetParticles(particles);
            float Phi, size, x, rotR;
            LabObjectChem labObj;
            Vector3 deltaV, newVec;
            for (int i = 0; i < n; i++)
            {
                size = particles[i].GetCurrentSize(ps) / 2;//获得当前粒子的大小，主要为了减少误差
                // Any particle that falls inside a container skips all flask handling below,
                // whatever the sign of x.
                labObj = LabRongQi.WorldPositionInWitchRongQiByHRStep(null, particles[i].position, out x);
                if (labObj != null)
                {
                    //粒子落入液面之下时消除
                    if (x < 0f)
                    {
                        particles[i].remainingLifetime = 0;
                        // The particle is also moved far above the scene, so it is not drawn in
                        // this frame before its lifetime runs out.
                        particles[i].position = new Vector3(0, 1000, 0);
                    }
                    continue;
                }

                // A positive dy means the particle is below the flask origin. Neither dy <= 0 nor
                // dy exactly 0.086 matches any branch, so those particles are left as they are.
                float dy = gmeRlp.transform.position.y - particles[i].position.y;
                if (dy < 0.086f && dy > 0f)
                {
                    //沿瓶身球面下落，计算落点的平面半径rotR和以球心为原点的角度Phi
                    Phi = 0;
                    // The sphere centre sits 0.039 below the flask origin, with radius 0.039. For
                    // example, dy = 0.0195 gives a ratio of 0.5, so Phi = π/3 and rotR ≈ 0.0338.
                    // For dy above 0.078 the ratio is clamped to -1, so rotR is about 0.
                    Phi = Mathf.Acos(Mathf.Clamp((particles[i].position.y - (gmeRlp.transform.position.y - 0.039f)) / 0.039f, -1f, 1f));
                    rotR = 0.039f * Mathf.Sin(Phi);
                    // The axis point uses the flask's x, the particle's own y and z = 0. For a
                    // particle on that axis, normalized is zero, so the particle stays at the
                    // axis.
                    deltaV = particles[i].position - new Vector3(gmeRlp.transform.position.x, particles[i].position.y, 0);
                    newVec = deltaV.normalized;
                    // Subtracting the half size puts the particle's edge, not its centre, on the
                    // shell.
                    particles[i].position = newVec * (rotR - size) + new Vector3(gmeRlp.transform.position.x, particles[i].position.y, 0);
                    continue;
                }

                if (dy > 0.086f && dy <= labRlp.labRongQi.HRStep[labRlp.labRongQi.HRCount - 1, 0])
                {
                    deltaV = particles[i].position - new Vector3(gmeRlp.transform.position.x, particles[i].position.y, 0);
                    newVec = deltaV.normalized;
                    particles[i].position = newVec * (labRlp.labRongQi.HRStep[28, 1] - size) + new Vector3(gmeRlp.transform.position.x, particles[i].position.y, 0);//将粒子中心调整为区域边缘
                    // Horizontal motion is dropped, and the fall speed is rescaled by a new random
                    // factor each frame.
                    particles[i].velocity = new Vector3(0, particles[i].velocity.y * Random.Range(0.8f, 1.2f), 0);
                    continue;
                }

                //粒子落到瓶底以下时移出视野
                if (dy > labRlp.labRongQi.HRStep[labRlp.labRongQi.HRCount - 1, 0])
                {
                    particles[i].position = new Vector3(0, 1000, 0);
                }
            }
            // GetParticles returns copies, so none of the edits take effect without this
            // write-back.
            ps.SetParticles(particles, n);//给每个粒子在当前的数据
        }
    }
}
