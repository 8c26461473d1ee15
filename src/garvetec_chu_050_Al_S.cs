/*
 * Drives a powdered aluminium sample in the lab scene, registering it in Awake as a free chemistry
 * object with pivot-style link points and a container that holds only Al. Each frame, Update
 * refreshes its link points, snaps it to whatever it is linked to, and asks LabRongQi which
 * container its gmeIn point lies in. If that point is under liquid holding NaOH or CuSO4, it tints
 * and runs the particle effect and clears the H2 or Cu moles. startNum then drives a dissolving
 * phase: it hides the particle emitter's vertices above the liquid, and for CuSO4 it grows and
 * fades in the copper surface materials. The shared fields carry this animation state from frame
 * to frame.
 */
using System;
using UnityEngine;

public partial class garvetec_chu_050_Al_S : MonoBehaviour
{
    /// <summary>
    /// Aluminium body mesh, found by child-name prefix in Awake; its vertices shape the particle
    /// emitter mesh.
    /// </summary>
    private GameObject gmeBody;

    //粉末原占空对象
    public GameObject gmeIn;

    /// <summary>
    /// Scene record for this object, created and added to Lab3D.labObjs in Awake; every other
    /// method reads or writes through it.
    /// </summary>
    private LabObjectChem labObj;
    private int linkToPropertysNum;

    public GameObject gmeParticleSystem;

    public GameObject GameStart;

    /// <summary>
    /// Particle system from gmeParticleSystem, cached in Awake; its shape mesh becomes the mesh
    /// field.
    /// </summary>
    private ParticleSystem PsCD;

    private Mesh mesh;

    private Mesh meshStart;

    private Vector3[] vertices;

    private Vector3[] VerticesStart;

    /// <summary>
    /// 0 means idle, 1 means the reaction is running, 2 means the object has left the liquid with
    /// the effect frozen. Re-entering liquid turns 2 back into 0 so the effect can start again.
    /// </summary>
    private int startNum; //是否开始溶解

    private float _hieght;

    /// <summary>
    /// Liquid height seen in the previous dissolving frame, used to get deltaH; 0 means no earlier
    /// sample.
    /// </summary>
    private float oldLiuideH;

    /// <summary>
    /// Angles in radians, capped at pi/2, for the sine ease of the lower and the top copper
    /// surfaces.
    /// </summary>
    private float radStep;

    private float HradStep;

    private float littleStep;

    private float _CanShu;

    private float time_CuSO4;

    private float aColor;

    // Use this for initialization
    void Awake()
    {
        radStep = 0f;
        HradStep = 0f;
        // Five degrees in radians, so each ease reaches its pi/2 cap after 18 frames.
        littleStep = 0.08726647f;

        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "_084_Aluminum_Powder_001_LOD3");
        GameStart = Lab3D.GetChildGameObjectStartsWith(gameObject, "GameStart");

        // The counter is read, then incremented, so name and showName share a number. Example:
        // with ObjNameNO at 5, the name ends in _5, the counter becomes 6, and showName uses 6 - 1
        // = 5.
        gameObject.name = "garvetec_chu_050_Al_S_" + Lab3D.ObjNameNO++;

        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        labObj.showName = "粉末状铝" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";
        labObj.prefabName = "garvetec_chu_050_Al_S";

        labObj.isFreeObject = true;
        labObj.type = "garvetec_chu_050_Al_S";

        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // Keeps the object on the desktop volume, with its lowest y raised 0.06719717 above the
        // desktop floor.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y + 0.06719717f, Lab3D.labScene.desktopMin.z + 0f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0f);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;

        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);

        // Two pivot link points are registered with rangeMin y of -0.126 and 0.07. Update may
        // later replace index 0, so the order they are added in matters.
        Lab3D.LinkToProperty linkToPropertys;
        linkToPropertys = new Lab3D.LinkToProperty();
        linkToPropertys.linkType = "转心";
        linkToPropertys.linkNameSW = "garvetec_chu_050_Al_S";
        linkToPropertys.position = gameObject.transform.position;

        linkToPropertys.xRevType = 1;
        linkToPropertys.zRevType = 1;
        linkToPropertys.yRevType = 1;

        linkToPropertys.rangeMin = new Vector3(0f, -0.126f, 0f);
        labObj.linkToPropertys.Add(linkToPropertys);

        linkToPropertys = new Lab3D.LinkToProperty();
        linkToPropertys.linkType = "转心";
        linkToPropertys.linkNameSW = "garvetec_chu_050_Al_S";
        linkToPropertys.position = gameObject.transform.position;

        linkToPropertys.xRevType = 1;
        linkToPropertys.zRevType = 1;
        linkToPropertys.yRevType = 1;

        linkToPropertys.rangeMin = new Vector3(0, 0.07f, 0);
        linkToPropertys.isCheckByColliderTrigger = false;
        labObj.linkToPropertys.Add(linkToPropertys);

        Lab3D.AddTCBoxA(labObj, "garvetec_chu_050_Al_S");

        Lab3D.labObjs.Add(labObj);

        // gmeParticleSystem must be assigned in the inspector and carry a ParticleSystem, and the
        // body must have a MeshFilter, or Awake fails here.
        PsCD = gmeParticleSystem.GetComponent<ParticleSystem>();
        mesh = PsCD.shape.mesh;

        vertices = gmeBody.GetComponent<MeshFilter>().mesh.vertices;
        // Arrays are reference types, so VerticesStart and vertices name the same array.
        VerticesStart = vertices;
        // Loads the body vertices into the emitter mesh. The loop in Update indexes body vertices
        // up to the emitter's vertexCount, so both meshes must have matching vertex counts.
        mesh.vertices = vertices;

        // Cuts this object's reaction speed to 40% of its starting value.
        labObj.chemContainer.fanYingSpeed *= 0.4f;
    }

    void Start()
    {
        // Runs after every Awake, so the container settings override whatever LabObjectChem set
        // up. The contents are cleared before Al is added, making Al the only substance.
        labObj.chemContainer.isMiFeng = true;

        labObj.chemContainer.fMaxV = 1f;
        labObj.chemContainer.fMaxSolidV = 1.4e-6f;

        LabRongQi.initGasDX(labObj.chemContainer);
        labObj.chemContainer.ClearYP();

        labObj.mass = 0.01f;

        labObj.chemContainer.AddYP("Al", 1f);
        // Marks the Al entry with type 1, looked up by index so it matches the slot AddYP just
        // filled.
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("Al")] = 1;

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Runs one Update by hand so links, parent container and effects are in place before the
        // first frame draws.
        Update();
    }

    // Update is called once per frame
    private void Update()
    {
        // Pins the container pressure to standard atmospheric pressure every frame.
        labObj.chemContainer.fPa = 101325f;

        // For each valid pivot link, a fresh property is built and written into slot 0 with
        // rangeMin y of -0.12. The checks before it only skip when the new property's default
        // rangeMin already matches the target value.
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != "转心")
            {
                continue;
            }

            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
            {
                continue;
            }

            LabObjectChem linkChem = Lab3D.FindLabObjectByGameObject(Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj) as LabObjectChem;

            Lab3D.LinkToProperty linkToPropertys = new Lab3D.LinkToProperty();

            if (linkChem != null && linkChem.labRongQi.liquidHeight > 0.0752f)
            {
                if (linkToPropertys.rangeMin.y == linkChem.labRongQi.liquidHeight - 0.2f)
                {
                    continue;
                }
            }
            else
            {
                if (linkToPropertys.rangeMin.y == -0.12f)
                {
                    continue;
                }
            }

            linkToPropertys.linkType = "转心";
            linkToPropertys.linkNameSW = "garvetec_chu_050_Al_S";
            linkToPropertys.position = gameObject.transform.position;

            linkToPropertys.xRevType = 1;
            linkToPropertys.zRevType = 1;
            linkToPropertys.yRevType = 1;

            linkToPropertys.rangeMin = new Vector3(0f, -0.12f, 0f);
            labObj.linkToPropertys[0] = linkToPropertys;
        }

        // Order matters here: refresh the link points, let Lab3D update the links, move the
        // transform onto them, clamp position and velocity, then refresh the points again so they
        // follow the final position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        LabObjectChem rongQiObj = null;
        string oldParentName = labObj.parentName;
        float hd = 0f;

        // The container is found from gmeIn's world position, not the object's origin; hd is the
        // height relative to that container's liquid.
        rongQiObj = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmeIn.transform.position, out hd);

        // Being inside another garvetec_chu_ object is not treated as a container. The frame ends
        // before the parent, liquid flag or effects are touched.
        if (rongQiObj != null && rongQiObj.name.StartsWith("garvetec_chu_"))
        {
            return;
        }

        if (rongQiObj != null)
        {
            labObj.parentName = rongQiObj.name;
            labObj.chemContainer.parentLabObj = rongQiObj;

            // A positive hd puts gmeIn above the liquid surface, so the sample counts as being in
            // the container but not in its liquid.
            if (hd > 0f)
            {
                labObj.chemContainer.isInParentLiquid = false;
            }
            else
            {
                labObj.chemContainer.isInParentLiquid = true;

                if (startNum == 2)
                {
                    startNum = 0;
                }
            }
        }
        else
        {
            // Leaving every container freezes the particles by setting playback speed to 0 instead
            // of stopping them, and the checks below treat a zero speed as not running.
            if (gmeParticleSystem.GetComponent<ParticleSystem>().isPlaying)
            {
                gmeParticleSystem.GetComponent<ParticleSystem>().playbackSpeed = 0f;
            }

            labObj.parentName = "";
            labObj.chemContainer.parentLabObj = null;
            labObj.chemContainer.isInParentLiquid = false;
        }

        // A change of parent, including into or out of a container, tells the chemistry code to
        // re-evaluate automatic reactions.
        if (oldParentName != labObj.parentName)
        {
            labObj.chemContainer.isAutoFanYingNeedUpdate = true;
        }

        if (labObj.chemContainer.isInParentLiquid)
        {
            if (rongQiObj != null)
            {
                // The NaOH check comes first, so a container holding both NaOH and CuSO4 takes
                // only the NaOH branch.
                if (rongQiObj.chemContainer.GetYPIndex("NaOH") != -1)
                {
                    gmeParticleSystem.GetComponent<Renderer>().material.SetColor("_TintColor", new Color32(169, 169, 169, 45));

                    if (rongQiObj.chemContainer.GetYPIndex("H2") != -1)
                    {
                        ParticleSystem ps = gmeParticleSystem.GetComponent<ParticleSystem>();

                        // Restarts the particles at half speed if they are stopped or frozen.
                        // startNum only moves from 0 to 1 here, so a paused state of 2 must first
                        // be reset on re-entry.
                        if (!ps.isPlaying || ps.playbackSpeed == 0f)
                        {
                            if (startNum == 0)
                            {
                                startNum = 1;
                            }

                            ps.Play();
                            ps.playbackSpeed = 0.5f;
                        }

                        // Clears any H2 the container reports, so the gas amount stays at zero
                        // while the sample is in it.
                        if (rongQiObj.chemContainer.yp_mol[rongQiObj.chemContainer.GetYPIndex("H2")] > 0f)
                        {
                            rongQiObj.chemContainer.yp_mol[rongQiObj.chemContainer.GetYPIndex("H2")] = 0f;
                        }
                    }
                }
                else if (rongQiObj.chemContainer.GetYPIndex("CuSO4") != -1)
                {
                    gmeParticleSystem.GetComponent<Renderer>().material.SetColor("_TintColor", new Color32(101, 45, 13, 45));

                    if (rongQiObj.chemContainer.GetYPIndex("Cu") != -1)
                    {
                        if (startNum == 0)
                        {
                            startNum = 1;
                        }

                        Material surfaceMat = Lab3D.GetChildGameObjectStartsWith(gameObject, "Cu_Surface").GetComponent<MeshRenderer>().material;

                        // Sets the starting look of the copper surface (height 0.23, offset -0.1,
                        // transparent) only while the mouse is up, so dragging the sample does not
                        // reset it.
                        if (surfaceMat.GetFloat("_Height") < 0.23f && Lab3D.mouseState == MouseState.UP)
                        {
                            surfaceMat.SetColor("_Color", new Color(0.34509805f, 0.13333334f, 0.019607844f, 0f));
                            surfaceMat.SetFloat("_Height", 0.23f);
                            surfaceMat.SetFloat("_Offset", -0.1f);
                        }

                        if (rongQiObj.labRongQi.liquidHeight > 0.0785f)
                        {
                            if (aColor < 1f)
                            {
                                // Adds deltaTime/10 per frame, so alpha goes from 0 to 1 in about
                                // 10 seconds of frames in deep liquid.
                                aColor += Time.deltaTime / 10f;
                            }

                            surfaceMat.SetColor("_Color", new Color(0.34509805f, 0.13333334f, 0.019607844f, aColor));
                        }

                        // The particles start only once the copper colour is nearly opaque.
                        if (aColor > 0.95f)
                        {
                            ParticleSystem ps = gmeParticleSystem.GetComponent<ParticleSystem>();

                            if (!ps.isPlaying || ps.playbackSpeed == 0f)
                            {
                                ps.Play();
                                ps.playbackSpeed = 0.5f;
                            }
                        }

                        if (rongQiObj.chemContainer.yp_mol[rongQiObj.chemContainer.GetYPIndex("Cu")] > 0f)
                        {
                            rongQiObj.chemContainer.yp_mol[rongQiObj.chemContainer.GetYPIndex("Cu")] = 0f;
                        }
                    }
                }
            }
        }
        else if (startNum == 1)
        {
            startNum = 2;
        }

        // startNum can only be 1 here if isInParentLiquid is true this frame, which needs a
        // non-null rongQiObj, so rongQiObj is safe to use below.
        if (startNum == 1)
        {
            // Shallow-liquid case: a level between 0 and 0.074.
            if (rongQiObj.labRongQi.liquidHeight < 0.074f && rongQiObj.labRongQi.liquidHeight > 0f)
            {
                float liquidHeight = rongQiObj.labRongQi.liquidHeight;
                float deltaH = 0f;

                if (oldLiuideH != 0f)
                {
                    deltaH = liquidHeight - oldLiuideH;
                }

                oldLiuideH = liquidHeight;

                // Sets _CanShu by liquid-height band. Example: 0.038 gives 0.05, 0.045 gives 0.07,
                // 0.06 gives 0.1, and 0.0655 or more gives 0.11. Below 0.0364 the last value is
                // kept.
                if (rongQiObj.labRongQi.liquidHeight > 0.0364f && rongQiObj.labRongQi.liquidHeight < 0.043f)
                {
                    if (rongQiObj.labRongQi.liquidHeight < 0.0397f)
                    {
                        _CanShu = 0.05f;
                    }
                    else
                    {
                        _CanShu = 0.06f;
                    }
                }
                else if (rongQiObj.labRongQi.liquidHeight >= 0.043f && rongQiObj.labRongQi.liquidHeight < 0.0533052f)
                {
                    if (rongQiObj.labRongQi.liquidHeight < 0.048152603f)
                    {
                        _CanShu = 0.07f;
                    }
                    else
                    {
                        _CanShu = 0.08f;
                    }
                }
                else if (rongQiObj.labRongQi.liquidHeight >= 0.0533052f && rongQiObj.labRongQi.liquidHeight < 0.06552321f)
                {
                    if (rongQiObj.labRongQi.liquidHeight < 0.059414204f)
                    {
                        _CanShu = 0.09f;
                    }
                    else
                    {
                        _CanShu = 0.1f;
                    }
                }
                else if (rongQiObj.labRongQi.liquidHeight >= 0.06552321f)
                {
                    _CanShu = 0.11f;
                }

                Vector3[] newVertices = gmeBody.GetComponent<MeshFilter>().mesh.vertices;

                for (int i = 0; i < mesh.vertexCount; i++)
                {
                    // Any body vertex higher than 0.0135 below the liquid level is moved to z =
                    // -10000, so particles emit only from the part under liquid. Example: at level
                    // 0.05, vertices with z above 0.0365 are hidden.
                    if (newVertices[i].z > rongQiObj.labRongQi.liquidHeight - 0.0135f)
                    {
                        newVertices[i].x = 0f;
                        newVertices[i].y = 0f;
                        newVertices[i].z = -10000f;
                    }
                }

                mesh.vertices = newVertices;

                // If the level moved by at least 1e-05 and the last entry of the body array is
                // marked hidden, the emitter gets a fresh copy of the body vertices.
                if (Mathf.Abs(deltaH) >= 1e-05f && vertices[mesh.vertexCount - 1].z == -10000f)
                {
                    mesh.vertices = gmeBody.GetComponent<MeshFilter>().mesh.vertices;
                }

                if (rongQiObj.chemContainer.GetYPIndex("CuSO4") != -1)
                {
                    // Copper growth in shallow CuSO4 waits for 4 seconds of accumulated time in
                    // this phase.
                    time_CuSO4 += Time.deltaTime;

                    if (time_CuSO4 > 4f)
                    {
                        // Target height scales with the liquid level. Example: at 0.05 it is (0.05
                        // - 0.014) * 1.0307693, about 0.0371, reached through sin(radStep) over 18
                        // frames.
                        float maxHeight = (rongQiObj.labRongQi.liquidHeight - 0.014f) * 1.0307693f;

                        Material surfaceMat = Lab3D.GetChildGameObjectStartsWith(gameObject, "Cu_Surface").GetComponent<MeshRenderer>().material;

                        // Growth only runs once the surface has been given offset -0.1 by the
                        // CuSO4 setup step above.
                        if (surfaceMat.GetFloat("_Offset") == -0.1f)
                        {
                            radStep += littleStep;

                            if (radStep >= 1.5707964f)
                            {
                                radStep = 1.5707964f;
                            }

                            float sinStep = 1f * Mathf.Sin(radStep);
                            surfaceMat.SetFloat("_Height", maxHeight * sinStep);

                            if (aColor < 1f)
                            {
                                // Fades in at deltaTime/5 per frame, about 5 seconds from 0 to 1.
                                aColor += Time.deltaTime / 5f;
                            }

                            surfaceMat.SetColor("_Color", new Color(0.34509805f, 0.13333334f, 0.019607844f, aColor));
                        }
                    }
                }
            }
            else if (rongQiObj.labRongQi.liquidHeight > 0.0785f)
            {
                if (rongQiObj.chemContainer.GetYPIndex("CuSO4") != -1)
                {
                    Material surfaceMat = Lab3D.GetChildGameObjectStartsWith(gameObject, "Cu_Surface").GetComponent<MeshRenderer>().material;

                    // The lower surface jumps to its full 0.23 once alpha reaches 1; until then
                    // its height is set to 0.01 times deltaTime.
                    if (surfaceMat.GetFloat("_Height") < 0.23f)
                    {
                        if (aColor >= 1f)
                        {
                            surfaceMat.SetFloat("_Height", 0.23f);
                        }
                        else
                        {
                            float heightStep = 0.01f;
                            surfaceMat.SetFloat("_Height", heightStep * Time.deltaTime);
                        }
                    }

                    if (!PsCD.isPlaying)
                    {
                        PsCD.Play();
                    }

                    if (mesh.vertices != gmeBody.GetComponent<MeshFilter>().mesh.vertices)
                    {
                        mesh.vertices = gmeBody.GetComponent<MeshFilter>().mesh.vertices;
                    }

                    if (surfaceMat.GetFloat("_Offset") == -0.1f)
                    {
                        HradStep += littleStep;

                        if (HradStep >= 1.5707964f)
                        {
                            HradStep = 1.5707964f;
                        }

                        float sinStep = 1f * Mathf.Sin(HradStep);
                        // Example: at a liquid level of 0.1 the top surface targets (0.1 - 0.0785)
                        // * 0.5128205 + 0.065, about 0.0760, eased by sin(HradStep).
                        float maxHeight = (rongQiObj.labRongQi.liquidHeight - 0.0785f) * 0.5128205f + 0.065f;

                        Lab3D.GetChildGameObjectStartsWith(gameObject, "Cu_Surface_Top").GetComponent<MeshRenderer>().material.SetFloat("_Height", maxHeight * sinStep);

                        if (aColor < 1f)
                        {
                            aColor += Time.deltaTime / 5f;
                        }

                        surfaceMat.SetColor("_Color", new Color(0.34509805f, 0.13333334f, 0.019607844f, aColor));
                    }
                }
                else
                {
                    // Deep liquid without CuSO4 only restores the full body vertices to the
                    // emitter.
                    if (mesh.vertices != gmeBody.GetComponent<MeshFilter>().mesh.vertices)
                    {
                        mesh.vertices = gmeBody.GetComponent<MeshFilter>().mesh.vertices;
                    }
                }
            }
        }
        else if (startNum == 2)
        {
            // Paused state: keeps the particles frozen while playing, with no vertex or material
            // changes.
            if (gmeParticleSystem.GetComponent<ParticleSystem>().isPlaying)
            {
                gmeParticleSystem.GetComponent<ParticleSystem>().playbackSpeed = 0f;
            }
        }
    }

    public void UpdateLinkByPropertys()
    {
    }

    /// <summary>
    /// Each link point sits 0.0135 along world x from the object's position, recomputed on every
    /// call so the points track movement.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToPropertyl in labObj.linkToPropertys)
        {
            linkToPropertyl.position = labObj.gmeObj.transform.position + new Vector3(0.0135f, 0.0f, 0f);
        }
    }

    public void UpdateTransFormForLink()
    {
        // While the object is on the Rigidbody2D layer and the mouse is down, the links do not
        // move the object.
        if (gameObject.layer == LayerMask.NameToLayer("Rigidbody2D") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }

        var LinkedTos = labObj.linkedTos.GetEnumerator();

        while (LinkedTos.MoveNext())
        {
            Lab3D.LinkedTo linkedTo = LinkedTos.Current;

            switch (linkedTo.linkType)
            {
                case "前后左右":

                    // A "前后左右" link copies only the linked object's z, and only on the Rigidbody2D
                    // layer or when it is the sole link.
                    if (labObj.gmeObj.layer == LayerMask.NameToLayer("Rigidbody2D") || labObj.linkedTos.Count == 1)
                    {
                        if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
                        {
                            GameObject linkObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;

                            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkObj.transform.position.z);
                        }
                    }

                    break;

                default:

                    // Any other link type makes the body kinematic and places it at the link point
                    // plus the stored offset. When several links exist, the last one wins.
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;

                    break;
            }
        }
    }
}
