/*
 * Registers a chemistry lab object with the Lab3D scene and drives its reaction visuals each
 * frame. Awake builds and registers the LabObjectChem with two link points and points the particle
 * shape mesh at the body's vertices, and Start fills its chemical container with a single
 * substance. Update finds the container that the gmeIn point sits in. When the object is immersed
 * in a liquid that holds two particular substances, Update tints the body, plays the particle
 * effects and shapes them by the parent's liquid height, using startNum as a small state machine.
 * Each Update that does not return early finishes by refreshing link points, applying links and
 * clamping position and velocity.
 */
using UnityEngine;

public partial class garvetec_chu_050_Cu_S : MonoBehaviour
{
    private GameObject gmeBody;
    public GameObject gmeIn;
    private LabObjectChem labObj;
    public GameObject gmeParticleSystem;
    public GameObject GameStart;
    private ParticleSystem PsCD;
    private ParticleSystem PsCD_2;
    private int[] psReducePSCount;
    private Color[] psReducePSColor;
    private int psReduceCount;
    private int YWState;
    private float _hieght;
    private Mesh mesh;
    private Mesh meshStart;
    /// <summary>
    /// Copy of the body mesh's vertices taken in Awake; VerticesStart refers to the same array.
    /// </summary>
    private Vector3[] vertices;
    private Vector3[] VerticesStart;
    /// <summary>
    /// Reaction state: 0 not started, 1 reacting while immersed, 2 taken out of the liquid after
    /// reacting.
    /// </summary>
    private int startNum;
    /// <summary>
    /// Liquid height from the previous vertex-hiding frame; zero means no earlier sample, so that
    /// frame's change stays zero.
    /// </summary>
    private float oldLiuideH;
    public float _CanShu;

    // 取得加密字串
    private static string Str(int id) => vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(id);

    private void Awake()
    {
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, Str(97096));
        GameStart = Lab3D.GetChildGameObjectStartsWith(gameObject, Str(96906));
        // Post-increment: if ObjNameNO is 5, the name gets 5 and the counter becomes 6, so
        // showName's ObjNameNO - 1 also yields 5.
        gameObject.name = Str(97112) + Lab3D.ObjNameNO++;

        // 建立實驗物件並設定基本屬性
        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        labObj.showName = Str(97122) + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";
        labObj.prefabName = Str(49752);
        labObj.isFreeObject = true;
        labObj.type = Str(97132);
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        // 位置與角度限制
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Position is clamped to the desktop bounds, with a zero margin on x and z.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0f);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);

        // 第一個連結點
        Lab3D.LinkToProperty link = new Lab3D.LinkToProperty();
        link.linkType = Str(21706);
        link.linkNameSW = Str(97132);
        link.position = gameObject.transform.position;
        link.xRevType = 1;
        link.zRevType = 1;
        link.yRevType = 1;
        link.rangeMin.x = 0f;
        link.rangeMin.y = -0.126f;
        link.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(link);

        // 第二個連結點
        link = new Lab3D.LinkToProperty();
        link.linkType = Str(32362);
        link.linkNameSW = Str(97132);
        link.position = gameObject.transform.position;
        link.xRevType = 1;
        link.zRevType = 1;
        link.yRevType = 1;
        link.rangeMin = new Vector3(0f, 0.005f, 0f);
        link.isCheckByColliderTrigger = false;
        labObj.linkToPropertys.Add(link);

        Lab3D.AddTCBoxA(labObj, Str(97132));
        Lab3D.labObjs.Add(labObj);

        // 粒子系統形狀所用的網格
        ParticleSystem particleSystem = gmeParticleSystem.GetComponent<ParticleSystem>();
        ParticleSystem.ShapeModule shape = particleSystem.shape;
        mesh = shape.mesh;
        // Mesh.vertices returns a copy, so vertices is this object's own array and is only written
        // to the shape mesh here.
        vertices = gmeBody.GetComponent<MeshFilter>().mesh.vertices;
        VerticesStart = vertices;
        mesh.vertices = vertices;
    }

    private void Start()
    {
        PsCD = gmeParticleSystem.GetComponent<ParticleSystem>();
        PsCD_2 = Lab3D.GetChildGameObjectByName(gameObject, Str(97140)).GetComponent<ParticleSystem>();

        // 化學容器設定
        labObj.chemContainer.fanYingSpeed *= 0.5f;
        labObj.chemContainer.isMiFeng = true;
        labObj.chemContainer.fMaxV = 1f;
        labObj.chemContainer.fMaxSolidV = 1.4e-06f;
        LabRongQi.initGasDX(labObj.chemContainer);
        labObj.chemContainer.ClearYP();
        labObj.mass = 0.01f;
        // The container is cleared first, so this substance with amount 1 is its only content.
        labObj.chemContainer.AddYP(Str(50318), 1f);
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex(Str(50318))] = 1;

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Running Update once sets the parent, particle and link state before the first rendered
        // frame.
        Update();
    }

    private void Update()
    {
        // Pressure is forced to one standard atmosphere (101325 Pa) every frame.
        labObj.chemContainer.fPa = 101325f;
        LabObjectChem parent = null;
        string oldParentName = labObj.parentName;
        float depth = 0f;
        parent = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmeIn.transform.position, out depth);

        // Inside this kind of parent the whole frame is skipped, including link updates and
        // clamping.
        if (parent != null && parent.name.StartsWith(Str(31848)))
        {
            return;
        }

        if (parent != null)
        {
            labObj.parentName = parent.name;
            labObj.chemContainer.parentLabObj = parent;
            // A positive depth counts as being in the container but not in its liquid.
            if (depth > 0f)
            {
                labObj.chemContainer.isInParentLiquid = false;
            }
            else
            {
                // Being re-immersed after leaving (state 2) resets to 0, so the reaction can start
                // again.
                if (startNum == 2)
                {
                    startNum = 0;
                }
                labObj.chemContainer.isInParentLiquid = true;
            }
        }
        else
        {
            // 不在容器中時暫停粒子效果
            ParticleSystem particleSystem = gmeParticleSystem.GetComponent<ParticleSystem>();
            if (particleSystem.isPlaying)
            {
                particleSystem.playbackSpeed = 0f;
                Lab3D.GetChildGameObjectStartsWith(gmeParticleSystem, Str(97192)).GetComponent<ParticleSystem>().playbackSpeed = 0f;
            }
            labObj.parentName = "";
            labObj.chemContainer.parentLabObj = null;
            labObj.chemContainer.isInParentLiquid = false;
            parent = null;
        }

        // A change of parent makes the container recompute its automatic reactions.
        if (oldParentName != labObj.parentName)
        {
            labObj.chemContainer.isAutoFanYingNeedUpdate = true;
        }

        UpdateParticleSystem(PsCD, labObj);

        if (labObj.chemContainer.isInParentLiquid)
        {
            // Reaction visuals need both substances present in the parent's container.
            if (parent != null
                && parent.chemContainer.GetYPIndex(Str(96956)) != -1
                && parent.chemContainer.GetYPIndex(Str(96978)) != -1)
            {
                if (startNum == 0)
                {
                    startNum = 1;
                }

                // 物體顏色仍為初始顏色時開始變色
                Color32 color = Lab3D.GetChildGameObjectStartsWith(gameObject, Str(97096)).GetComponent<MeshRenderer>().material.GetColor(Str(8284));
                // Only the initial gray body starts the 3-second tween toward brown, and fun
                // applies each step of it.
                if (color.r == 150 && color.g == 150 && color.b == 150 && color.a == 255)
                {
                    iTween.ValueTo(gameObject, iTween.Hash(
                        Str(74800), Lab3D.GetChildGameObjectStartsWith(gameObject, Str(97096)).gameObject.GetComponent<MeshRenderer>().material.color,
                        Str(74812), new Color(0.40784314f, 0.2f, 0.1254902f, 1f),
                        Str(74534), 3,
                        Str(74780), Str(97236)));
                }

                ParticleSystem particleSystem = gmeParticleSystem.GetComponent<ParticleSystem>();
                // Starts or resumes the effect and its child at 0.2 speed when either is stopped
                // or paused.
                if (!particleSystem.isPlaying || particleSystem.playbackSpeed == 0f)
                {
                    particleSystem.Play();
                    particleSystem.playbackSpeed = 0.2f;
                    ParticleSystem child = Lab3D.GetChildGameObjectStartsWith(gmeParticleSystem, Str(97192)).GetComponent<ParticleSystem>();
                    child.Play();
                    child.playbackSpeed = 0.2f;
                }

                // While the reaction runs, any amount of this substance in the parent is set to
                // zero.
                int index = parent.chemContainer.GetYPIndex(Str(96978));
                if (parent.chemContainer.yp_mol[index] > 0f)
                {
                    parent.chemContainer.yp_mol[index] = 0f;
                }
            }
        }
        else if (startNum == 1)
        {
            startNum = 2;
        }

        if (startNum == 1)
        {
            // parent is non-null here because state 1 is kept only while immersed, and immersion
            // needs a parent.
            float liquidHeight = parent.labRongQi.liquidHeight;
            // A height of exactly 0.074 matches neither branch, so the mesh is left unchanged.
            if (liquidHeight < 0.074f && liquidHeight > 0f)
            {
                // 依液面高度隱藏液面以上的頂點
                float height = liquidHeight;
                float change = 0f;
                if (oldLiuideH != 0f)
                {
                    change = height - oldLiuideH;
                }
                oldLiuideH = height;

                Vector3[] newVertices = gmeBody.GetComponent<MeshFilter>().mesh.vertices;
                for (int i = 0; i < mesh.vertexCount; i++)
                {
                    // Vertices above the level minus 0.0135 collapse to (0, 0, -10000), outside
                    // the emission area; at height 0.05, every vertex with z above 0.0365 is
                    // moved.
                    if (newVertices[i].z > liquidHeight - 0.0135f)
                    {
                        newVertices[i].x = 0f;
                        newVertices[i].y = 0f;
                        newVertices[i].z = -10000f;
                    }
                }
                mesh.vertices = newVertices;

                // When the level moved by at least 1e-5 and the stored last vertex is marked
                // hidden, the shape mesh gets the body's full vertices back.
                if (Mathf.Abs(change) >= 1e-05f && vertices[mesh.vertexCount - 1].z == -10000f)
                {
                    mesh.vertices = gmeBody.GetComponent<MeshFilter>().mesh.vertices;
                }
            }
            else if (liquidHeight > 0.074f)
            {
                if (!PsCD.isPlaying)
                {
                    PsCD.Play();
                }
                if (mesh.vertices != gmeBody.GetComponent<MeshFilter>().mesh.vertices)
                {
                    mesh.vertices = gmeBody.GetComponent<MeshFilter>().mesh.vertices;
                }
                if (liquidHeight > 0.0785f)
                {
                    if (!PsCD_2.isPlaying)
                    {
                        PsCD_2.Play();
                    }
                    // Scales with the excess height: at 0.0885 the excess is 0.01, giving a y
                    // scale of 0.5, 500 max particles and a local z of 0.065 + 0.005 = 0.07.
                    PsCD_2.transform.localScale = new Vector3(1f, (liquidHeight - 0.0785f) * 50f, 1f);
                    PsCD_2.maxParticles = (int)((liquidHeight - 0.0785f) * 50000f);
                    PsCD_2.transform.localPosition = new Vector3(PsCD_2.transform.localPosition.x, PsCD_2.transform.localPosition.y, 0.065f + PsCD_2.transform.localScale.y * 0.01f);
                }
            }
        }
        else if (startNum == 2)
        {
            // After leaving the liquid, both effects are paused but their particles are kept.
            ParticleSystem particleSystem = gmeParticleSystem.GetComponent<ParticleSystem>();
            if (particleSystem.isPlaying)
            {
                particleSystem.playbackSpeed = 0f;
                Lab3D.GetChildGameObjectStartsWith(gmeParticleSystem, Str(97192)).GetComponent<ParticleSystem>().playbackSpeed = 0f;
            }
        }

        // Links are refreshed, applied and clamped, then refreshed again so the link points match
        // the clamped position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    // iTween 的更新回呼
    private void fun(Color value)
    {
        // Renderer.material returns this renderer's own material instance, so only this object
        // changes color.
        Lab3D.GetChildGameObjectStartsWith(gameObject, Str(97096)).gameObject.GetComponent<MeshRenderer>().material.color = value;
    }

    /// <summary>
    /// Empty, but called before and after each link pass in Start and Update.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
    }

    public void UpdateLinkToPropertys()
    {
        // Moves link points 0 to 2 to the object's position, so indexes 0 to 2 must exist in
        // linkToPropertys.
        labObj.linkToPropertys[0].position = labObj.gmeObj.transform.position;
        labObj.linkToPropertys[1].position = labObj.gmeObj.transform.position;
        labObj.linkToPropertys[2].position = labObj.gmeObj.transform.position;
    }

    public void UpdateTransFormForLink()
    {
        // While the object is on that layer and the mouse is down, links do not move it.
        if (gameObject.layer == LayerMask.NameToLayer(Str(588)) && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // Each link of another type sets the position in turn, so when there are several
            // links, the last one in the list decides.
            if (linkedTo.linkType != Str(716))
            {
                if (linkedTo.linkType == Str(21706))
                {
                    // Links of the first link point's type place the object 0.06 lower than the
                    // linked point plus its offset.
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition + new Vector3(0f, -0.06f, 0f);
                }
                else
                {
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                }
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer(Str(588)) || labObj.linkedTos.Count == 1)
            {
                if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
                {
                    GameObject target = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, target.transform.position.z);
                }
            }
        }
    }

    private void UpdateParticleSystem(ParticleSystem Ps1, LabObjectChem lab)
    {
        // The buffer is sized to the current count, and only the count returned by GetParticles is
        // written back.
        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[PsCD.particleCount];
        int count = PsCD.GetParticles(particles);
        for (int i = 0; i < count; i++)
        {
            // Particles at exactly x = 0 and z = 0 are moved to z = 10000 and given no remaining
            // lifetime, so they die on the next simulation step.
            if (particles[i].position.x == 0f && particles[i].position.z == 0f)
            {
                particles[i].position = new Vector3(0f, 0f, 10000f);
                particles[i].remainingLifetime = 0f;
            }
        }
        PsCD.SetParticles(particles, count);
    }
}
