/*
 * Runs a chemistry-lab pan in a Unity scene. Awake registers it with Lab3D as a movable
 * LabObjectChem, and Start fills its container with CCl4. Each frame, Update rebuilds its first
 * position link from the liquid height of any linked object, moves and clamps the pan, and finds
 * the container whose liquid holds the gmeIn point. It then starts or pauses a particle system
 * depending on what that liquid contains, and hides particle-shape vertices above the liquid
 * level. startNum carries the effect's state between frames: 0 idle, 1 running, 2 paused after
 * leaving the liquid.
 */
using UnityEngine;

public partial class LV : MonoBehaviour
{
   
    GameObject gmeBody;
    /// <summary>
    /// Its world position is the point tested each frame to decide which container, if any, the pan
    /// sits in.
    /// </summary>
    public GameObject gmeIn;
    LabObjectChem labObj;
    int linkToPropertysNum;
    public GameObject gmeParticleSystem;
    public GameObject GameStart;
    ParticleSystem PsCD;

    float _hieght;
    Mesh mesh;
    /// <summary>
    /// Shape mesh of the particle system; Awake loads the body's vertices into it and Update
    /// rewrites them.
    /// </summary>
    Mesh meshStart;
    Vector3[] vertices;
    Vector3[] VerticesStart;
    /// <summary>
    /// Effect state: 0 before the effect starts, 1 while it runs in liquid, 2 once the pan leaves
    /// the liquid mid-run; re-entering the liquid goes 2 to 0 and then back to 1 in the same frame.
    /// </summary>
    int startNum;


    /// <summary>
    /// Liquid height seen on the previous running frame; 0 means none yet, so the first frame's
    /// height change counts as zero.
    /// </summary>
    float oldLiuideH;
    float radStep;
    float HradStep;
    float littleStep;
    /// <summary>
    /// Extra height added to the cut-off level above which shape vertices are hidden, chosen in
    /// bands of liquid height.
    /// </summary>
    float _CanShu;

    void Awake()
    {
        labObj = new LabObjectChem();

        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "Body");
        GameStart = Lab3D.GetChildGameObjectStartsWith(gameObject, "GameStart");

        labObj.gmeObj = gameObject;
        labObj.type = "ChemEquipmentPan";    // 实验对象类型
        // The counter is post-incremented, so name and showName share a number: with ObjNameNO at
        // 3 the name is ChemEquipmentPan3, showName is Pan3 and the counter ends at 4.
        gameObject.name = "ChemEquipmentPan" + (Lab3D.ObjNameNO++);
        labObj.name = gameObject.name;
        labObj.showName = "Pan" + (Lab3D.ObjNameNO - 1); // 对象显示的名称
        labObj.parentName = "";
        labObj.position0 = gameObject.transform.position;
        labObj.eulerAngles0 = gameObject.transform.eulerAngles;
        labObj.scale0 = gameObject.transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.isFreeObject = true;
        labObj.prefabName = "Explore_Chemistry/Resources/prefab/ChemEquipmentPan_prefab";

        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.0f, Lab3D.labScene.desktopMin.y + 67.19717f * 1e-3f, Lab3D.labScene.desktopMin.z + 0.0f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.0f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.0f);

        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitPXType = 2; // X方向不能移动，所以PXType = 2
        labObj.limitEXType = 1; // X方向不能转动，所以EXType = 1
        labObj.limitPYType = 2; // Y方向不能移动，所以PYType = 2
        labObj.limitEYType = 1; // Y方向不能转动，所以EYType = 1
        labObj.limitPZType = 2; // Z方向不能移动，所以PZType = 2
        labObj.limitEZType = 1; // Z方向不能转动，所以EZType = 1

        // Entry 0 is rebuilt in Update from the linked object's liquid height; entry 1 keeps its
        // fixed 70e-3 minimum.
        Lab3D.LinkToProperty linkToProperty;
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.position = gameObject.transform.position;
        linkToProperty.linkType = "Position";
        linkToProperty.linkNameSW = "ChemEquipmentPan";
        linkToProperty.rangeMin.x = 0;
        linkToProperty.rangeMin.y = -126.00e-3f;
        linkToProperty.rangeMin.z = 0;
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 1;
        linkToProperty.zRevType = 1;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.position = gameObject.transform.position;
        linkToProperty.linkType = "Position";
        linkToProperty.linkNameSW = "ChemEquipmentPan";
        linkToProperty.rangeMin = new Vector3(0.0f, 70e-3f, 0f);
        linkToProperty.isCheckByColliderTrigger = false;
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 1;
        linkToProperty.zRevType = 1;
        labObj.linkToPropertys.Add(linkToProperty);

        littleStep = 5f * Mathf.Deg2Rad;
        HradStep = 0;
        radStep = 0;



        Lab3D.AddTCBoxA(labObj, "ChemEquipmentPan");
        Lab3D.labObjs.Add(labObj);

        // gmeParticleSystem must be assigned before Awake runs, since its ParticleSystem and shape
        // mesh are read here.
        PsCD = gmeParticleSystem.GetComponent<ParticleSystem>();
        mesh = PsCD.shape.mesh;

        vertices = gmeBody.GetComponent<MeshFilter>().mesh.vertices;

        VerticesStart = vertices;
        // Gives the shape mesh the body's vertex count and positions, which Update's vertex loop
        // depends on.
        mesh.vertices = vertices;

        // Cuts this container's reaction speed to 40% of its starting value.
        labObj.chemContainer.fanYingSpeed *= 0.4f;
    }
    void Start()
    {
        labObj.chemContainer.isMiFeng = true; // 否则体积测量不正确（6.14修改）
        labObj.chemContainer.fMaxV = 1;
        labObj.chemContainer.fMaxSolidV = 1.4e-6f;
        LabRongQi.initGasDX(labObj.chemContainer);
        // Empties the container before CCl4 is added, so it holds only 1.0 of CCl4 and the index
        // lookup on the next line finds it.
        labObj.chemContainer.ClearYP();
        labObj.mass = 0.01f;
        labObj.chemContainer.AddYP("CCl4", 1.0f);
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("CCl4")] = 1;
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Runs one frame's logic right away so links, position and particle state are in place
        // before the first rendered frame.
        Update();
    }

    void Update()
    {
        LabObjectChem labObjLiquid;
        string preLiquidObjName;
        float liquidH;
        float deltaH;
        Vector3[] verticesNew;
        int i;

        // For each Position link to an object that still exists, replaces linkToPropertys[0] with
        // a fresh property whose minimum y tracks that object's liquid.
        foreach (Lab3D.LinkedTo lt in labObj.linkedTos)
        {
            if (lt.linkType != "Position") continue;
            if (Lab3D.FindLabObjectByGuid(lt.guid) == null) continue;

            LabObjectChem labObjLinked = Lab3D.FindLabObjectByGameObject(Lab3D.FindLabObjectByGuid(lt.guid).gmeObj) as LabObjectChem;
            Lab3D.LinkToProperty linkToProperty;
            // Above 0.0752 the minimum y becomes liquidHeight - 0.2; for example, a height of 0.08
            // gives -0.12. Otherwise it falls back to -0.126.
            if (labObjLinked != null && labObjLinked.labRongQi.liquidHeight > 0.0752f)
            {
                linkToProperty = new Lab3D.LinkToProperty();
                // Skips the replacement when a fresh property's rangeMin.y already equals the
                // target value.
                if (linkToProperty.rangeMin.y == labObjLinked.labRongQi.liquidHeight - 0.2f) continue;
                linkToProperty.linkType = "Position";
                linkToProperty.linkNameSW = "ChemEquipmentPan";
                linkToProperty.position = gameObject.transform.position;
                linkToProperty.xRevType = 1;
                linkToProperty.zRevType = 1;
                linkToProperty.yRevType = 1;
                linkToProperty.rangeMin.x = 0;
                linkToProperty.rangeMin.y = labObjLinked.labRongQi.liquidHeight - 0.2f;
                linkToProperty.rangeMin.z = 0;
            }
            else
            {
                linkToProperty = new Lab3D.LinkToProperty();
                if (linkToProperty.rangeMin.y == -0.126f) continue;
                linkToProperty.linkType = "Position";
                linkToProperty.linkNameSW = "ChemEquipmentPan";
                linkToProperty.position = gameObject.transform.position;
                linkToProperty.xRevType = 1;
                linkToProperty.zRevType = 1;
                linkToProperty.yRevType = 1;
                linkToProperty.rangeMin.x = 0;
                linkToProperty.rangeMin.y = -0.126f;
                linkToProperty.rangeMin.z = 0;
            }
            labObj.linkToPropertys[0] = linkToProperty;
        }

        // Refreshes property positions, applies links, moves and clamps the pan, then refreshes
        // again so the properties match the final position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Kept so a change of parent container can be detected further down.
        preLiquidObjName = labObj.parentName;

        LabObjectChem labObjRecent;
        float recentDis;
        labObjRecent = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmeIn.transform.position, out recentDis);
        labObjLiquid = labObjRecent;

        // Inside a dropper the rest of the frame is skipped, leaving parent, liquid flags and
        // particles as they were.
        if (labObjLiquid != null && labObjLiquid.name.StartsWith("Explore_Chemistry_Droper_")) return;

        if (labObjLiquid != null)
        {
            labObj.parentName = labObjLiquid.name;
            labObj.chemContainer.parentLabObj = labObjLiquid;
            // A positive distance counts as outside the parent's liquid; zero or less counts as
            // inside.
            if (recentDis > 0)
            {
                labObj.chemContainer.isInParentLiquid = false;
            }
            else
            {
                labObj.chemContainer.isInParentLiquid = true;
                if (startNum == 2) startNum = 0;
            }
        }
        else
        {
            if (gmeParticleSystem.GetComponent<ParticleSystem>().isPlaying)
            {
                // Pauses rather than stops, so the particles already emitted stay frozen in place.
                gmeParticleSystem.GetComponent<ParticleSystem>().playbackSpeed = 0;
            }
            labObj.parentName = "";
            labObj.chemContainer.parentLabObj = null;
            labObj.chemContainer.isInParentLiquid = false;
        }

        if (preLiquidObjName != labObj.parentName)
        {
            // Flags the container's automatic reaction for recalculation after it moves to a
            // different parent or to none.
            labObj.chemContainer.isAutoFanYingNeedUpdate = true;
        }

        UpdateParticleSystem(PsCD, labObj);

        if (labObj.chemContainer.isInParentLiquid)
        {
            if (labObjLiquid != null)
            {
                // SolidGrey is checked before SolidBrown, so a liquid holding both gets the grey
                // colour and the Rock rule.
                if (labObjLiquid.chemContainer.GetYPIndex("SolidGrey") != -1)
                {
                    gmeParticleSystem.GetComponent<Renderer>().material.SetColor("_Color", new Color32(169, 169, 169, 45));
                    if (labObjLiquid.chemContainer.GetYPIndex("Rock") != -1)
                    {
                        if (!gmeParticleSystem.GetComponent<ParticleSystem>().isPlaying || gmeParticleSystem.GetComponent<ParticleSystem>().playbackSpeed == 0)
                        {
                            if (startNum == 0) startNum = 1;
                            gmeParticleSystem.GetComponent<ParticleSystem>().Play();
                            gmeParticleSystem.GetComponent<ParticleSystem>().playbackSpeed = 1;
                        }
                        if (labObjLiquid.chemContainer.yp_mol[labObjLiquid.chemContainer.GetYPIndex("Rock")] > 0)
                        {
                            // Rock is zeroed once the effect has started, so each addition of Rock
                            // is used up by the effect.
                            labObjLiquid.chemContainer.yp_mol[labObjLiquid.chemContainer.GetYPIndex("Rock")] = 0;
                        }
                    }
                }
                else if (labObjLiquid.chemContainer.GetYPIndex("SolidBrown") != -1)
                {
                    gmeParticleSystem.GetComponent<Renderer>().material.SetColor("_Color", new Color32(101, 45, 13, 45));
                    if (labObjLiquid.chemContainer.GetYPIndex("H2O") != -1)
                    {
                        // Unlike the Rock branch, this moves startNum from 0 to 1 even if the
                        // particles are already playing.
                        if (startNum == 0) startNum = 1;
                        if (!gmeParticleSystem.GetComponent<ParticleSystem>().isPlaying || gmeParticleSystem.GetComponent<ParticleSystem>().playbackSpeed == 0)
                        {
                            gmeParticleSystem.GetComponent<ParticleSystem>().Play();
                            gmeParticleSystem.GetComponent<ParticleSystem>().playbackSpeed = 1;
                        }
                        if (labObjLiquid.chemContainer.yp_mol[labObjLiquid.chemContainer.GetYPIndex("H2O")] > 0)
                        {
                            labObjLiquid.chemContainer.yp_mol[labObjLiquid.chemContainer.GetYPIndex("H2O")] = 0;
                        }
                    }
                }
            }
        }
        else if (startNum == 1)
        {
            startNum = 2;
        }

        if (startNum == 1)
        {
            // labObjLiquid is not null here: without a container isInParentLiquid is false, and
            // the branch above has already turned 1 into 2.
            liquidH = labObjLiquid.labRongQi.liquidHeight;
            if (liquidH < 0.074f && liquidH > 0)
            {
                deltaH = 0;
                if (oldLiuideH != 0) deltaH = liquidH - oldLiuideH;
                oldLiuideH = liquidH;

                // Picks the margin from the height band. For example, 0.045 falls in [0.043,
                // 0.0533052) and is below 0.048152603, so the margin is 0.07. At 0.0364 or lower
                // none of the bands apply, and the last value is kept.
                if (liquidH > 0.0364f && liquidH < 0.043f)
                {
                    _CanShu = liquidH < 0.0397f ? 0.05f : 0.06f;
                }
                else if (liquidH >= 0.043f && liquidH < 0.0533052f)
                {
                    _CanShu = liquidH < 0.048152603f ? 0.07f : 0.08f;
                }
                else if (liquidH >= 0.0533052f && liquidH < 0.06552321f)
                {
                    _CanShu = liquidH < 0.059414204f ? 0.09f : 0.1f;
                }
                else if (liquidH >= 0.06552321f)
                {
                    _CanShu = 0.11f;
                }

                verticesNew = gmeBody.GetComponent<MeshFilter>().mesh.vertices;
                for (i = 0; i < mesh.vertexCount; i++)
                {
                    // Vertices whose z is above the liquid height plus the container's world y
                    // plus the margin are collapsed to (0, 0, -10000).
                    if (verticesNew[i].z > liquidH + labObjLiquid.gmeObj.transform.position.y + _CanShu)
                    {
                        verticesNew[i].x = 0;
                        verticesNew[i].y = 0;
                        verticesNew[i].z = -10000f;
                    }
                }
                mesh.vertices = verticesNew;

                if (Mathf.Abs(deltaH) >= 1e-5f && vertices[mesh.vertexCount - 1].z == -10000f)
                {
                    mesh.vertices = gmeBody.GetComponent<MeshFilter>().mesh.vertices;
                }
            }
            else
            {
                // When the height is 0 or at least 0.074, brown-solid particles are restarted and
                // the full body vertices are restored.
                if (labObjLiquid.chemContainer.GetYPIndex("SolidBrown") != -1 && !PsCD.isPlaying)
                {
                    PsCD.Play();
                }
                if (mesh.vertices != gmeBody.GetComponent<MeshFilter>().mesh.vertices)
                {
                    mesh.vertices = gmeBody.GetComponent<MeshFilter>().mesh.vertices;
                }
            }
        }
        else if (startNum == 2)
        {
            if (gmeParticleSystem.GetComponent<ParticleSystem>().isPlaying)
            {
                gmeParticleSystem.GetComponent<ParticleSystem>().playbackSpeed = 0;
            }
        }
    }

    public void UpdateLinkByPropertys()
    {
    }

    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
        {
            // Every link property sits 10e-3 along x from the pan's current position.
            ltp.position = labObj.gmeObj.transform.position + new Vector3(10e-3f, 0f, 0f);
        }
    }

    public void UpdateTransFormForLink()
    {
        // While the pan is shown inside and the mouse is held down, link-driven moves are skipped
        // so they don't fight the drag.
        if (gameObject.layer == LayerMask.NameToLayer("Layer_ShowInside") && Lab3D.mouseState == MouseState.DOWN) return;

        foreach (Lab3D.LinkedTo lt in labObj.linkedTos)
        {
            if (lt.linkType != "Position")
            {
                // A non-Position link makes the body kinematic and pins it to the linked
                // property's position plus the stored offset.
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = lt.linkByProperty.position + lt.relativePosition;
                continue;
            }
            // A Position link applies only when the pan is on the show-inside layer or has exactly
            // one link; it then copies just the z position of the linked object.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("Layer_ShowInside") && labObj.linkedTos.Count != 1) continue;
            if (Lab3D.FindLabObjectByGuid(lt.guid) != null)
            {
                GameObject gmeLid = Lab3D.FindLabObjectByGuid(lt.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLid.transform.position.z);
            }
        }

    }
    /// <summary>
    /// Works on PsCD rather than the Ps1 argument. Particles sitting on x = 0 and z = 0 are moved
    /// away and given zero remaining lifetime, so they vanish.
    /// </summary>
    void UpdateParticleSystem(ParticleSystem Ps1, LabObjectChem lab)
    {
        ParticleSystem.Particle[] particles1;
        int count = 0;
        int i;

        // Sized from particleCount at call time; GetParticles returns how many it actually filled,
        // so only the first count entries are read or written back.
        particles1 = new ParticleSystem.Particle[PsCD.particleCount];
        count = PsCD.GetParticles(particles1);

        for (i = 0; i < count; i++)
        {
            if (particles1[i].position.x == 0.0f && particles1[i].position.z == 0.0f)
            {
                particles1[i].position = new Vector3(0f, 0f, 10000f);
                particles1[i].remainingLifetime = 0;
            }
        }

        PsCD.SetParticles(particles1, count);
    }
}
