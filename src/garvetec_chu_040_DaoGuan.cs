/*
 * Runs one two-ended connector object in a 3D lab scene. Awake picks one of four variants from the
 * GameObject's name prefix and builds a LabObject, registering it with Lab3D. That LabObject holds
 * fixed-order link-property lists, which the other methods later read by index. Start restores the
 * stored transform and runs Update once. Each Update reshapes the object for its variant,
 * refreshes link properties, applies joins through UpdateTransFormForLink, and clamps position.
 * LateUpdate saves both end positions into labObj and turns the per-end amounts in
 * labObj.floatDates into particles, which QiPaoXiuZhengDG or QiPaoXiuZhengDGInShuiCao then reshape
 * against the joined object.
 */
using UnityEngine;
using System;

/// <summary>
/// One instance per connector object; every field below is filled in Awake from child objects found
/// by name prefix, and the later methods assume those lookups succeeded for the current variant.
/// </summary>
public class garvetec_chu_040_DaoGuan : MonoBehaviour
{
    /// <summary>
    /// Same object as this.gameObject; the code moves it through either gmeObjMain.transform or
    /// transform, and both refer to the same Transform.
    /// </summary>
    GameObject gmeObjMain;

    /// <summary>
    /// Which of these are found depends on the variant: A, B, C and JC look up shapesH and shapeH,
    /// while only C and JC look up shapesV and shapeV; for the other variants they stay null and
    /// are only touched in branches guarded by mlType.
    /// </summary>
    GameObject shapesH;
    GameObject shapesV;
    GameObject shapeH;
    GameObject shapeV;

    /// <summary>
    /// The two ends of the connector. Their local positions are saved in labObj.vector3Dates[0] and
    /// [1], link properties are placed at their world positions, and the particle emitters are
    /// moved onto them every Update.
    /// </summary>
    GameObject linkToCenter1;
    GameObject linkToCenter2;

    /// <summary>
    /// End collars whose renderers Update switches on and off from the link state of each end;
    /// cylinder1/sphere1 belong to end 1 and cylinder2/sphere2 to end 2.
    /// </summary>
    GameObject cylinder1;
    GameObject cylinder2;
    GameObject sphere1;
    GameObject sphere2;
    /// <summary>
    /// Only looked up for the JC variant (mlType "HRF"); Update turns it by the sign quadrant of
    /// the two end offsets.
    /// </summary>
    GameObject sphereHalf;

    /// <summary>
    /// One emitter per end. An entry in ChemCommon.logicDaoGuans with link number 1 drives the C1
    /// emitter; any other number drives C2.
    /// </summary>
    GameObject gmeParticleQiPaoTypeC1;
    GameObject gmeParticleQiPaoTypeC2;
    ParticleSystem psQiPaoTypeC1;
    ParticleSystem psQiPaoTypeC2;
    /// <summary>
    /// Unity's EmissionModule is a struct that refers back to its ParticleSystem, so setting rate
    /// on these stored copies in LateUpdate still changes the live systems.
    /// </summary>
    ParticleSystem.EmissionModule emQiPaoTypeC1;
    ParticleSystem.EmissionModule emQiPaoTypeC2;

    /// <summary>
    /// Only looked up for the C variant (mlType "HR"); Update measures the horizontal shape's
    /// length from this point up to linkToCenter1.
    /// </summary>
    GameObject linkToCenter3;

    LabObject labObj = null;
    /// <summary>
    /// Set to "DG" for A and B, "HRF" for JC and "HR" for C. For D or any other prefix it stays
    /// null, so every mlType comparison in this class fails for such objects.
    /// </summary>
    string mlType;
    /// <summary>
    /// True only for the A variant, which gets the symmetric ±0.05 end layout in Awake and the 0.05
    /// floor in Start.
    /// </summary>
    bool isHV = false;
    bool isFirstUpdate = true;

    /// <summary>
    /// Refreshed each Update only for non-HR variants; they decide whether an end that another
    /// object links onto raises that end's minimum height.
    /// </summary>
    Lab3D.LinkedTo tmpLinkTo1 = null;
    Lab3D.LinkedTo tmpLinkTo2 = null;
    Lab3D.LinkedBy tmpLinkBy1 = null;
    Lab3D.LinkedBy tmpLinkBy2 = null;

    /// <summary>
    /// World-space y floors for end 1 and end 2. Update resets both to 0.005 each frame and raises
    /// one to 0.105 when its end is held by a ShuiJia_Cang object; the HRF shaping and the join
    /// code lift the body so neither end goes below its floor.
    /// </summary>
    float MinHeight_1 = 0.005f;
    float MinHeight_2 = 0.005f;
    // Use this for initialization
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Awake()
    {
        // Both flags are reset before the name is inspected, so only the A branch below can leave
        // isHV true.
        isHV = false;
        isFirstUpdate = true;

        if (true)
        {
            // The emitters are looked up for every variant, D included, before the name decides
            // anything else; GetComponent is called on the lookup results without a null check.
            gmeObjMain = this.gameObject;
            gmeParticleQiPaoTypeC1 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "DaoGuan_Particle1");
            psQiPaoTypeC1 = gmeParticleQiPaoTypeC1.GetComponent<ParticleSystem>();
            emQiPaoTypeC1 = psQiPaoTypeC1.emission;
            gmeParticleQiPaoTypeC2 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "DaoGuan_Particle2");
            psQiPaoTypeC2 = gmeParticleQiPaoTypeC2.GetComponent<ParticleSystem>();
            emQiPaoTypeC2 = psQiPaoTypeC2.emission;
        }

        // The prefix checks run in this order, and each matched object is renamed with a unique
        // number from Lab3D.ObjNameNO. For example, "ShuiJia_DaoGuan_DaoGuanA(Clone)" with
        // ObjNameNO at 7 becomes "ShuiJia_DaoGuan_DaoGuanA_7" and the counter moves to 8. The new
        // name still begins with the prefix, which the prefab choice further down depends on.
        if (gmeObjMain.name.StartsWith("ShuiJia_DaoGuan_DaoGuanA"))
        {
            mlType = "DG";
            gmeObjMain.name = "ShuiJia_DaoGuan_DaoGuanA_" + Lab3D.ObjNameNO++;
            shapesH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "DaoGuan_ShapesH");
            shapeH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "DaoGuan_ShapeH_IE");
            isHV = true;
        }
        else if (gmeObjMain.name.StartsWith("ShuiJia_DaoGuan_DaoGuanB"))
        {
            mlType = "DG";
            gmeObjMain.name = "ShuiJia_DaoGuan_DaoGuanB_" + Lab3D.ObjNameNO++;
            shapesH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "DaoGuan_ShapesH");
            shapeH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "DaoGuan_ShapeH_IE");
        }
        else if (gmeObjMain.name.StartsWith("ShuiJia_DaoGuan_DaoGuanD"))
        {
            // D is only logged: mlType stays null and the name is kept, while the shared lookups
            // and registration below still run for it.
            Debug.LogError("DaoGuan type is not supported");
        }
        else if (gmeObjMain.name.StartsWith("ShuiJia_DaoGuan_DaoGuanJC"))
        {
            mlType = "HRF";
            gmeObjMain.name = "ShuiJia_DaoGuan_DaoGuanJC_" + Lab3D.ObjNameNO++;
            // JC alone looks up both horizontal and vertical shapes plus the half sphere, because
            // Update rebuilds it as a horizontal segment plus a vertical segment.
            shapesH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "DaoGuan_ShapesH");
            shapeH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "DaoGuan_ShapeH_IE");
            shapesV = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "DaoGuan_ShapesV");
            shapeV = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "DaoGuan_ShapeV_IE");
            sphereHalf = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "DaoGuan_SphereHalf");
        }
        else if (gmeObjMain.name.StartsWith("ShuiJia_DaoGuan_DaoGuanC"))
        {
            mlType = "HR";
            gmeObjMain.name = "ShuiJia_DaoGuan_DaoGuanC_" + Lab3D.ObjNameNO++;
            // C uses the _HR variants of the vertical shape children, plus the ordinary horizontal
            // ones.
            shapesV = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "DaoGuan_ShapesV_HR");
            shapeV = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "DaoGuan_ShapeV_HR_IE");
            shapesH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "DaoGuan_ShapesH");
            shapeH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "DaoGuan_ShapeH_IE");
        }

        linkToCenter1 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "DaoGuan_LinkToCenter1");
        linkToCenter2 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "DaoGuan_LinkToCenter2");
        // linkToCenter3 exists only for HR; Update's HR branch would fail on any other variant if
        // this lookup were moved.
        if (mlType == "HR")
        {
            linkToCenter3 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "DaoGuan_LinkToCenter3");
        }

        // For A the ends sit 0.05 above and below the body centre and are rotated -90° about z.
        // Start's 0.05 floor for this layout keeps the lower end, at local y -0.05, from going
        // below world y 0.
        if (isHV)
        {
            gameObject.transform.localScale = new Vector3(1, 1, 1);
            linkToCenter1.transform.localPosition = new Vector3(0, 0.05f, 0);
            linkToCenter1.transform.Rotate(0, 0, -90);
            linkToCenter2.transform.localPosition = new Vector3(0, -0.05f, 0);
            linkToCenter2.transform.Rotate(0, 0, -90);
        }

        // Collars are shared by all variants; the end-1 pieces carry the _IE suffix and the end-2
        // pieces do not.
        cylinder1 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "DaoGuan_Cylinder1_IE");
        cylinder2 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "DaoGuan_Cylinder2");
        sphere1 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "DaoGuan_Sphere1_IE");
        sphere2 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "DaoGuan_Sphere2");

        // Translate controls are registered in Lab3D.tranCtrls so that Update can later find them
        // with Lab3D.FindTCByGameObject and change their type. Non-HR variants register both ends
        // with type 1; DG switches both to 2 every frame, and HRF toggles end 2 between 1 and 2.
        if (mlType != "HR")
        {
            Lab3D.TranslateControl tc;
            if (true)
            {
                tc = new Lab3D.TranslateControl();
                tc.position = new Vector3(0, 0, 0);
                tc.gameObject = linkToCenter1;
                tc.isCheckMinMax = false;
                tc.type = 1;
                tc.rotate = new Vector3(0, 0, 0);
                tc.lineBegin = new Vector3(0, 0, 0);
                tc.lineEnd = new Vector3(0, 0, 0);
                Lab3D.tranCtrls.Add(tc);
            }
            if (true)
            {
                tc = new Lab3D.TranslateControl();
                tc.position = new Vector3(0, 0, 0);
                tc.gameObject = linkToCenter2;
                tc.isCheckMinMax = false;
                tc.type = 1;
                tc.rotate = new Vector3(0, 0, 0);
                tc.lineBegin = new Vector3(0, 0, 0);
                tc.lineEnd = new Vector3(0, 0, 0);
                Lab3D.tranCtrls.Add(tc);
            }
        }
        else
        {
            // HR registers a control for end 1 only, with type 3; nothing is registered for end 2,
            // and the code never looks up end 2's control when mlType is "HR".
            Lab3D.TranslateControl tc;
            if (true)
            {
                tc = new Lab3D.TranslateControl();
                tc.position = new Vector3(0, 0, 0);
                tc.gameObject = linkToCenter1;
                tc.isCheckMinMax = false;
                tc.type = 3;
                tc.rotate = new Vector3(0, 0, 0);
                tc.lineBegin = new Vector3(0, 0, 0);
                tc.lineEnd = new Vector3(0, 0, 0);
                Lab3D.tranCtrls.Add(tc);
            }
        }

        // labObj is the record Lab3D works with: the link lists, limits and stored data all live
        // on it, and it is added to Lab3D.labObjs at the end of Awake.
        labObj = new LabObject();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.parentName = "";

        // Only DG and HRF get a prefab name here; the A check reads the renamed name, which still
        // carries the A prefix.
        if (mlType == "DG")
        {
            if (gmeObjMain.name.StartsWith("ShuiJia_DaoGuan_DaoGuanA"))
            {
                labObj.prefabName = "garvetec_chu_040_DaoGuan";
            }
            else
            {
                labObj.prefabName = "garvetec_chu_040_DaoGuanB";
            }
        }
        else if (mlType == "HRF")
        {
            labObj.prefabName = "garvetec_chu_040_DaoGuanJC";
        }

        labObj.type = "LabObjChem";
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.mass = 0;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Position limits keep the body inset 0.03 from the desktop edges in x and z and 0.005
        // above the desktop's lowest y. For example, a desktopMin of (-0.5, 0.8, -0.3) gives a
        // minimum of (-0.47, 0.805, -0.27).
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.03f, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z + 0.03f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.03f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.03f);
        labObj.limitEXType = 0;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;

        // linkByPropertys order is fixed: [0] belongs to end 1 and [1] to end 2, and
        // UpdateLinkByPropertys addresses them by these indexes. Both accept links of type
        // "LinkToCenter1" within ±0.01 in x and y and ±0.0001 in z.
        if (true)
        {
            Lab3D.LinkByProperty lbp;
            if (true)
            {
                lbp = new Lab3D.LinkByProperty();
                lbp.linkType = "LinkToCenter1";
                lbp.linkNameSW = "DaoGuan_LinkToCenter1";
                lbp.maxLinkCount = 1;
                lbp.rangeMin.x = -0.01f;
                lbp.rangeMax.x = 0.01f;
                lbp.rangeMin.y = -0.01f;
                lbp.rangeMax.y = 0.01f;
                lbp.rangeMin.z = -0.0001f;
                lbp.rangeMax.z = 0.0001f;
                labObj.linkByPropertys.Add(lbp);
            }
            if (true)
            {
                lbp = new Lab3D.LinkByProperty();
                lbp.linkType = "LinkToCenter1";
                lbp.linkNameSW = "DaoGuan_LinkToCenter2";
                // HR sets end 2's maximum link count to 0, and UpdateLinkByPropertys keeps that
                // property disabled.
                if (mlType != "HR")
                {
                    lbp.maxLinkCount = 1;
                }
                else
                {
                    lbp.maxLinkCount = 0;
                }
                lbp.rangeMin.x = -0.01f;
                lbp.rangeMax.x = 0.01f;
                lbp.rangeMin.y = -0.01f;
                lbp.rangeMax.y = 0.01f;
                lbp.rangeMin.z = -0.0001f;
                lbp.rangeMax.z = 0.0001f;
                labObj.linkByPropertys.Add(lbp);
            }
        }

        // linkToPropertys order matters to UpdateLinkToPropertys. [0] is end 1 joining a
        // "LinkToCenter1" point and exists for every variant. Non-HR variants then add [1] the
        // body link to a LabObjChem, [2] end 2 as "LinkToCenter1", and [3] and [4] the two ends as
        // "HR_Mu". Any entries Lab3D.AddTCBoxA appends come after these.
        if (true)
        {
            Lab3D.LinkToProperty ltp;
            if (true)
            {
                ltp = new Lab3D.LinkToProperty();
                ltp.linkType = "LinkToCenter1";
                ltp.linkNameSW = "DaoGuan_LinkToCenter1";
                ltp.position = new Vector3(0, 0, 0);
                ltp.xRevType = 1;
                ltp.yRevType = 1;
                ltp.zRevType = 1;
                ltp.rangeMin.x = 0;
                ltp.rangeMin.y = 0;
                ltp.rangeMin.z = 0;
                labObj.linkToPropertys.Add(ltp);
            }

            if (mlType != "HR")
            {
                if (true)
                {
                    // The body-level join: its linkNameSW is "LabObjChem", which is also the type
                    // Awake gives labObj. It is strong and has a y range of 0 to 0.03. For DG,
                    // Update overwrites this range while the ends are vertically aligned; for HRF,
                    // Update overwrites it every frame from shapesV.
                    ltp = new Lab3D.LinkToProperty();
                    ltp.linkType = "LinkToCenter2";
                    ltp.linkNameSW = "LabObjChem";
                    ltp.position = new Vector3(0, 0, 0);
                    ltp.xRevType = 1;
                    ltp.yRevType = 2;
                    ltp.zRevType = 1;
                    ltp.rangeMin.x = 0;
                    // HR is already excluded above, so this test fails only when mlType is null,
                    // and such objects keep the default y range.
                    if (mlType == "DG" || mlType == "HRF")
                    {
                        ltp.rangeMin.y = 0;
                        ltp.rangeMax.y = 0.03f;
                        ltp._rangeMin.y = 0;
                        ltp._rangeMax.y = 0.03f;
                    }
                    ltp.rangeMin.z = 0;
                    ltp.isStrong = true;
                    labObj.linkToPropertys.Add(ltp);
                }

                if (true)
                {
                    ltp = new Lab3D.LinkToProperty();
                    ltp.linkType = "LinkToCenter1";
                    ltp.linkNameSW = "DaoGuan_LinkToCenter2";
                    ltp.position = new Vector3(0, 0, 0);
                    ltp.xRevType = 1;
                    ltp.yRevType = 1;
                    ltp.zRevType = 1;
                    ltp.rangeMin.x = 0;
                    ltp.rangeMin.y = 0;
                    ltp.rangeMin.z = 0;
                    ltp.isStrong = true;
                    labObj.linkToPropertys.Add(ltp);
                }

                if (true)
                {
                    ltp = new Lab3D.LinkToProperty();
                    ltp.linkType = "HR_Mu";
                    ltp.linkNameSW = "DaoGuan_LinkToCenter1";
                    ltp.position = new Vector3(0, 0, 0);
                    ltp.xRevType = 1;
                    ltp.yRevType = 1;
                    ltp.zRevType = 1;
                    ltp.rangeMin.x = 0;
                    ltp.rangeMin.y = 0;
                    ltp.rangeMin.z = 0;
                    ltp.isStrong = true;
                    labObj.linkToPropertys.Add(ltp);
                }

                if (true)
                {
                    ltp = new Lab3D.LinkToProperty();
                    ltp.linkType = "HR_Mu";
                    ltp.linkNameSW = "DaoGuan_LinkToCenter2";
                    ltp.position = new Vector3(0, 0, 0);
                    ltp.xRevType = 1;
                    ltp.yRevType = 1;
                    ltp.zRevType = 1;
                    ltp.rangeMin.x = 0;
                    ltp.rangeMin.y = 0;
                    ltp.rangeMin.z = 0;
                    ltp.isStrong = true;
                    labObj.linkToPropertys.Add(ltp);
                }
            }
        }

        // Called after the object's own link properties are added, so whatever it appends follows
        // them; UpdateLinkToPropertys writes to indexes 5 and 6 and to the last entry, beyond the
        // five non-HR entries added here.
        Lab3D.AddTCBoxA(labObj, "LabObjChem");

        // Stored-data layout: floatDates[0] and [1] are the per-end amounts that LateUpdate turns
        // into particles, and floatDates[2] and [3] are not read in this class. vector3Dates[0]
        // and [1] are the end local positions, and for HRF [2] and [3] are the two shape scales.
        // LateUpdate writes this order and Start reads it back.
        labObj.intDates.Add(0);
        labObj.floatDates.Add(0);
        labObj.floatDates.Add(0);
        labObj.floatDates.Add(0);
        labObj.floatDates.Add(0);
        labObj.vector3Dates.Add(linkToCenter1.transform.localPosition);
        labObj.vector3Dates.Add(linkToCenter2.transform.localPosition);
        if (mlType == "HRF")
        {
            labObj.vector3Dates.Add(shapesH.transform.localScale);
            labObj.vector3Dates.Add(shapesV.transform.localScale);
        }

        Lab3D.labObjs.Add(labObj);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void QiPaoXiuZhengDG(ParticleSystem ps, LabObjectChem otherLabobj)
    {
        // Reshapes the live particles of one emitter against a joined LabObjectChem container,
        // working in the container's local space. Each particle is pushed slightly outward around
        // the emitter. It is then removed above the container's cut plane, pinned at the end row
        // of rq.HRStep, or pulled back inside the wall radius given by rq.HRStep. HRStep rows are
        // read as [height, radius], and the band search expects heights to rise with the row
        // index.
        Vector3 v0 = otherLabobj.gmeObj.transform.InverseTransformPoint(ps.transform.position);
        // GetParticles copies at most particleCount particles into the array and returns how many
        // it wrote; only that many are processed and written back.
        var p = new ParticleSystem.Particle[ps.particleCount];
        var count = ps.GetParticles(p);
        var rq = otherLabobj.labRongQi;

        // The tilt angle is converted to radians only when rq.isDaoZhi is false; otherwise it
        // stays 0 and is not used.
        float deg = 0;
        if (!rq.isDaoZhi)
        {
            deg = rq.oldQingDaoDeg * Mathf.Deg2Rad;
        }

        for (int i = 0; i < count; i++)
        {
            Vector3 pos = otherLabobj.gmeObj.transform.InverseTransformPoint(p[i].position);
            float y = pos.y;
            float x = pos.x;
            float z = pos.z;
            float radPP = 0;
            float k = 0.0025f;

            // Radial drift: the horizontal offset from the emitter grows by 0.01 per second at the
            // same polar angle. For example, dx 0.003 and dz 0.004 give l 0.005, and with
            // deltaTime 0.02 l becomes 0.0052, so x and z move outward by 4%.
            float dx = x - v0.x;
            float dz = z - v0.z;
            float l = Mathf.Sqrt(dx * dx + dz * dz);
            float rad = Math3D.XYToRad(dx, dz);
            l += 0.01f * Time.deltaTime;
            x = v0.x + l * Mathf.Cos(rad);
            z = v0.z + l * Mathf.Sin(rad);

            // Set when a branch writes the particle's position itself; otherwise the drifted x and
            // z are written back at the end of the loop.
            bool isFixed = false;

            if (rq.isDaoZhi)
            {
                // Below the cut plane the particle is removed by moving it far away and zeroing
                // its remaining lifetime, so it cannot be drawn inside the container before it
                // dies.
                if (y - k < rq.cutPlanePosition.y)
                {
                    p[i].position = new Vector3(0, 1000, 0);
                    p[i].remainingLifetime = 0;
                    isFixed = true;
                }
                else if (y + k > rq.HRStep[rq.HRCount - 1, 0])
                {
                    // Beyond the top HRStep row minus the margin k (0.0025), the particle is held
                    // just under that row's height, and its radius is limited to that row's radius
                    // minus k.
                    float lr = Mathf.Sqrt(x * x + z * z);
                    float hrRad = Math3D.XYToRad(x, z);
                    radPP = rq.HRStep[rq.HRCount - 1, 1] - k;
                    if (lr > radPP)
                    {
                        pos = new Vector3(radPP * Mathf.Cos(hrRad), rq.HRStep[rq.HRCount - 1, 0] - k, radPP * Mathf.Sin(hrRad));
                    }
                    else
                    {
                        pos = new Vector3(x, rq.HRStep[rq.HRCount - 1, 0] - k, z);
                    }
                    p[i].position = otherLabobj.gmeObj.transform.TransformPoint(pos);
                    isFixed = true;
                    // Vertical velocity is zeroed so that the pinned particle stops pressing
                    // against the end row and only slides sideways.
                    p[i].velocity = new Vector3(p[i].velocity.x, 0, p[i].velocity.z);
                }
                else
                {
                    // Between rows the particle is kept inside the wall: lr is its distance from
                    // the container's axis and hrRad its polar angle, so an overshoot is snapped
                    // back onto the wall radius at the same angle and height.
                    float lr = Mathf.Sqrt(x * x + z * z);
                    float hrRad = Math3D.XYToRad(x, z);
                    for (int n = 0; n < rq.HRCount - 1; n++)
                    {
                        if (y >= rq.HRStep[n, 0] && y < rq.HRStep[n + 1, 0])
                        {
                            // The wall radius is interpolated linearly between rows n and n+1,
                            // minus k. For example, rows (0.02, 0.03) and (0.04, 0.05) with y
                            // 0.025 give a fraction of 0.25, a radius of 0.03 + 0.25 × 0.02 =
                            // 0.035, and after k, 0.0325.
                            radPP = rq.HRStep[n, 1] + (1 - (rq.HRStep[n + 1, 0] - y) /
                                        (rq.HRStep[n + 1, 0] - rq.HRStep[n, 0])) *
                                        (rq.HRStep[n + 1, 1] - rq.HRStep[n, 1]) - k;
                            if (lr > radPP)
                            {
                                p[i].position = otherLabobj.gmeObj.transform.TransformPoint(
                                    new Vector3(radPP * Mathf.Cos(hrRad), y, radPP * Mathf.Sin(hrRad)));
                                isFixed = true;
                            }
                            // Only the first band containing y is used; if y is below row 0 no
                            // band matches and the particle keeps its drifted position.
                            break;
                        }
                    }
                }
            }
            else
            {
                // Otherwise the cut plane is tilted by rq.oldQingDaoDeg about z, and a particle
                // whose projection onto the tilted normal lies past the plane's projection minus k
                // is removed. With a 0° tilt this reduces to y > cutPlanePosition.y - k.
                if (x * Mathf.Sin(deg) + y * Mathf.Cos(deg) >
                    -k + rq.cutPlanePosition.y * Mathf.Cos(deg) + rq.cutPlanePosition.x * Mathf.Sin(deg))
                {
                    p[i].position = new Vector3(0, 1000, 0);
                    p[i].remainingLifetime = 0;
                    isFixed = true;
                }
                else if (y < rq.HRStep[0, 0] + k)
                {
                    // In this case the bottom row is the limit: a particle below HRStep[0,0] + k
                    // is lifted to that height, kept within the bottom radius minus k, and stops
                    // moving vertically.
                    float lr = Mathf.Sqrt(x * x + z * z);
                    float hrRad = Math3D.XYToRad(x, z);
                    radPP = rq.HRStep[0, 1] - k;
                    if (lr > radPP)
                    {
                        pos = new Vector3(radPP * Mathf.Cos(hrRad), rq.HRStep[0, 0] + k, radPP * Mathf.Sin(hrRad));
                    }
                    else
                    {
                        pos = new Vector3(x, rq.HRStep[0, 0] + k, z);
                    }
                    p[i].position = otherLabobj.gmeObj.transform.TransformPoint(pos);
                    isFixed = true;
                    p[i].velocity = new Vector3(p[i].velocity.x, 0, p[i].velocity.z);
                }
                else
                {
                    // The wall clamp here is the same per-band interpolation as in the other case.
                    float lr = Mathf.Sqrt(x * x + z * z);
                    float hrRad = Math3D.XYToRad(x, z);
                    for (int n = 0; n < rq.HRCount - 1; n++)
                    {
                        if (y >= rq.HRStep[n, 0] && y < rq.HRStep[n + 1, 0])
                        {
                            radPP = rq.HRStep[n, 1] + (1 - (rq.HRStep[n + 1, 0] - y) /
                                        (rq.HRStep[n + 1, 0] - rq.HRStep[n, 0])) *
                                        (rq.HRStep[n + 1, 1] - rq.HRStep[n, 1]) - k;
                            if (lr > radPP)
                            {
                                p[i].position = otherLabobj.gmeObj.transform.TransformPoint(
                                    new Vector3(radPP * Mathf.Cos(hrRad), y, radPP * Mathf.Sin(hrRad)));
                                isFixed = true;
                            }
                            break;
                        }
                    }
                }
            }

            // Unfixed particles keep their y but take the drifted x and z, converted back to world
            // space.
            if (!isFixed)
            {
                p[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(x, y, z));
            }
        }

        // Writes the modified copies back; without this none of the changes above reach the
        // particle system.
        ps.SetParticles(p, count);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void QiPaoXiuZhengDGInShuiCao(ParticleSystem ps, LabObject otherLabObj)
    {
        // Same drift step as QiPaoXiuZhengDG, but the limits are a fixed box in the joined
        // object's local space instead of container data. The box runs ±0.092 in x and ±0.063 in
        // z, has a floor at 0.0075 (0.005 + k), and removes particles above 0.056.
        Vector3 v0 = otherLabObj.gmeObj.transform.InverseTransformPoint(ps.transform.position);
        var p = new ParticleSystem.Particle[ps.particleCount];
        var count = ps.GetParticles(p);

        for (int i = 0; i < count; i++)
        {
            Vector3 pos = otherLabObj.gmeObj.transform.InverseTransformPoint(p[i].position);
            float y = pos.y;
            float x = pos.x;
            float z = pos.z;
            float k = 0.0025f;

            float dx = x - v0.x;
            float dz = z - v0.z;
            float l = Mathf.Sqrt(dx * dx + dz * dz);
            float rad = Math3D.XYToRad(dx, dz);
            l += 0.01f * Time.deltaTime;
            x = v0.x + l * Mathf.Cos(rad);
            z = v0.z + l * Mathf.Sin(rad);

            // Above the top of the box the particle is removed and the rest of the clamping is
            // skipped for it.
            if (y > 0.056f)
            {
                p[i].position = new Vector3(0, 1000, 0);
                p[i].remainingLifetime = 0;
                continue;
            }

            // Out-of-range x or z is put back inside by the margin k. For example, x -0.1 becomes
            // -0.092 + 0.0025 = -0.0895.
            if (x < -0.092f)
            {
                x = -0.092f + k;
            }
            else if (x > 0.092f)
            {
                x = 0.092f - k;
            }

            // The floor is 0.005 plus the margin, 0.0075 in the object's local y.
            if (y < 0.005f + k)
            {
                y = 0.005f + k;
            }

            if (z < -0.063f)
            {
                z = -0.063f + k;
            }
            else if (z > 0.063f)
            {
                z = 0.063f - k;
            }

            // Vertical velocity is zeroed only when y sits exactly at the floor value, which is
            // the case for every particle just clamped above.
            if (y == 0.005f + k)
            {
                p[i].velocity = new Vector3(p[i].velocity.x, 0, p[i].velocity.z);
            }

            p[i].position = otherLabObj.gmeObj.transform.TransformPoint(new Vector3(x, y, z));
        }

        ps.SetParticles(p, count);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    // LateUpdate is called every frame, if the Behaviour is enabled.
    void LateUpdate()
    {
        // The current end positions, and for HRF the shape scales, are copied into labObj every
        // frame so that the stored data follows the live shape and Start can rebuild it.
        labObj.vector3Dates[0] = linkToCenter1.transform.localPosition;
        labObj.vector3Dates[1] = linkToCenter2.transform.localPosition;

        if (mlType == "HRF")
        {
            labObj.vector3Dates[2] = shapesH.transform.localScale;
            labObj.vector3Dates[3] = shapesV.transform.localScale;
        }

        // Start speed follows the angle of the line from emitter 2 to emitter 1 in the x-y plane.
        // Both emitters get -0.05 times its sine, and the same size of 0.006.
        float rad = Math3D.XYToRad(gmeParticleQiPaoTypeC1.transform.position.x - gmeParticleQiPaoTypeC2.transform.position.x,
                        gmeParticleQiPaoTypeC1.transform.position.y - gmeParticleQiPaoTypeC2.transform.position.y);

        psQiPaoTypeC1.startSpeed = -0.05f * Mathf.Sin(rad);
        psQiPaoTypeC2.startSpeed = -0.05f * Mathf.Sin(rad);
        psQiPaoTypeC1.startSize = 0.006f;
        psQiPaoTypeC2.startSize = 0.006f;

        // For HR, emitter 2 gets no start speed, matching end 2, which accepts no links for this
        // variant.
        if (mlType == "HR")
        {
            psQiPaoTypeC2.startSpeed = 0;
        }

        // py is how much of a floatDates amount, after scaling, one emitted particle uses up.
        float py = 2.1446607f;

        // Each entry of ChemCommon.logicDaoGuans names up to two connectors with the objects they
        // join. The first block handles this connector as daoGuan1, and the second as daoGuan2.
        foreach (var ld in ChemCommon.logicDaoGuans)
        {
            ParticleSystem ps;
            ParticleSystem.EmissionModule em;

            if (ld.daoGuan1 == labObj)
            {
                // The as-cast yields null both when nothing is joined and when the joined object
                // is not a LabObjectChem; the else-if chain below tells these apart by testing
                // ld.labObj1 itself.
                LabObjectChem labObj1 = ld.labObj1 as LabObjectChem;

                if (ld.daoGuan1LinkNO == 1)
                {
                    ps = psQiPaoTypeC1;
                    em = emQiPaoTypeC1;
                }
                else
                {
                    ps = psQiPaoTypeC2;
                    em = emQiPaoTypeC2;
                }

                if (labObj1 != null)
                {
                    // When Lab3D.iEditStation is not 1, the emitter is paused, which freezes its
                    // particles instead of clearing them.
                    if (Lab3D.iEditStation != 1)
                    {
                        ps.Pause();
                    }
                    else if (!ld.isUnderLiquid1)
                    {
                        // If the joined end is not flagged as under liquid, emission stops but the
                        // existing particles are still reshaped until they die.
                        ps.Stop();
                        QiPaoXiuZhengDG(ps, labObj1);
                    }
                    else if (labObj1.chemContainer.all_yeti_tiji > 0.1f)
                    {
                        // The amount for this end is scaled by wenduK/standardT and divided by
                        // fPa/standardAP. For example, with wenduK at twice standardT and fPa
                        // equal to standardAP, an amount of 5 becomes 10.
                        float v0 = ld.daoGuan1LinkNO == 1 ? labObj.floatDates[0] : labObj.floatDates[1];
                        v0 = v0 * (labObj1.chemContainer.wenduK / Lab3D.standardT) / (labObj1.chemContainer.fPa / Lab3D.standardAP);
                        float ratio = v0 / py;
                        int qiPaoNum = (int)ratio;

                        // Whole multiples of py are emitted and the stored amount keeps only the
                        // fractional part. For example, with an amount of 5 under standard
                        // conditions, ratio is 5 / 2.1446607 ≈ 2.331, two particles are emitted,
                        // and the amount becomes 5 × 0.331 / 2.331 ≈ 0.711. A ratio of exactly 1
                        // or less emits nothing and keeps the amount.
                        if (ratio > 1f)
                        {
                            if (ld.daoGuan1LinkNO == 1)
                            {
                                labObj.floatDates[0] = labObj.floatDates[0] * (ratio - qiPaoNum) / ratio;
                            }
                            else
                            {
                                labObj.floatDates[1] = labObj.floatDates[1] * (ratio - qiPaoNum) / ratio;
                            }

                            // At most six particles are emitted per frame, but the stored
                            // remainder above was computed from the uncapped count, so any excess
                            // over six is not carried over.
                            if (qiPaoNum > 6)
                            {
                                qiPaoNum = 6;
                            }

                            // The emitted count is also added to the shared counter
                            // Math3D.intVar1.
                            Math3D.intVar1 += qiPaoNum;
                            ps.Emit(qiPaoNum);
                        }

                        // The emission rate is forced to 0 so that particles come only from the
                        // explicit Emit calls, and Play keeps the existing particles moving.
                        em.rate = new ParticleSystem.MinMaxCurve(0f);
                        ps.Play();
                        QiPaoXiuZhengDG(ps, labObj1);
                    }
                    else
                    {
                        // With 0.1 or less of all_yeti_tiji in the container, the emitter is
                        // stopped and its particles removed at once.
                        ps.Stop();
                        ps.Clear();
                    }
                }
                else if (ld.labObj1 == null)
                {
                    // Nothing joined on this side: the emitter is stopped and cleared.
                    ps.Stop();
                    ps.Clear();
                }
                else if (ld.labObj1.name.StartsWith("ShuiCao") && Lab3D.iEditStation != 1)
                {
                    // A ShuiCao object outside edit station 1 freezes the emitter, like the
                    // container case above.
                    ps.Pause();
                }
                else if (ld.labObj1.name.StartsWith("ShuiCao"))
                {
                    // For ShuiCao the amount is scaled by Lab3D.environmentT / Lab3D.standardT
                    // alone, with no pressure term, and the particles are limited by the fixed box
                    // in QiPaoXiuZhengDGInShuiCao.
                    float v0 = ld.daoGuan1LinkNO == 1 ? labObj.floatDates[0] : labObj.floatDates[1];
                    v0 *= Lab3D.environmentT / Lab3D.standardT;
                    float ratio = v0 / py;
                    int qiPaoNum = (int)ratio;

                    if (ratio > 1f)
                    {
                        if (ld.daoGuan1LinkNO == 1)
                        {
                            labObj.floatDates[0] = labObj.floatDates[0] * (ratio - qiPaoNum) / ratio;
                        }
                        else
                        {
                            labObj.floatDates[1] = labObj.floatDates[1] * (ratio - qiPaoNum) / ratio;
                        }

                        if (qiPaoNum > 6)
                        {
                            qiPaoNum = 6;
                        }

                        Math3D.intVar1 += qiPaoNum;
                        ps.Emit(qiPaoNum);
                    }

                    em.rate = new ParticleSystem.MinMaxCurve(0f);
                    ps.Play();
                    QiPaoXiuZhengDGInShuiCao(ps, ld.labObj1);
                }
            }

            // The first block has no continue, so an entry naming this connector on both sides
            // runs both blocks in the same frame.
            if (ld.daoGuan2 != labObj)
            {
                continue;
            }

            LabObjectChem labObj2 = ld.labObj2 as LabObjectChem;

            if (ld.daoGuan2LinkNO == 1)
            {
                // On the second side, too, the entry's own link number picks the emitter, C1 for 1
                // and C2 otherwise.
                ps = psQiPaoTypeC1;
                em = emQiPaoTypeC1;
            }
            else
            {
                ps = psQiPaoTypeC2;
                em = emQiPaoTypeC2;
            }

            if (labObj2 != null)
            {
                // Outside edit station 1 the second-side emitter is paused as well.
                if (Lab3D.iEditStation != 1)
                {
                    ps.Pause();
                }
                else if (ld.isUnderLiquid2 && labObj2.chemContainer.all_yeti_tiji > 0.1f)
                {
                    // On this side, emission needs both the under-liquid flag and more than 0.1 of
                    // all_yeti_tiji; failing either one stops and clears the emitter, with no
                    // reshaping of the remaining particles.
                    float v0 = ld.daoGuan2LinkNO == 1 ? labObj.floatDates[0] : labObj.floatDates[1];
                    v0 = v0 * (labObj2.chemContainer.wenduK / Lab3D.standardT) / (labObj2.chemContainer.fPa / Lab3D.standardAP);
                    float ratio = v0 / py;
                    int qiPaoNum = (int)ratio;

                    if (ratio > 1f)
                    {
                        if (ld.daoGuan2LinkNO == 1)
                        {
                            labObj.floatDates[0] = labObj.floatDates[0] * (ratio - qiPaoNum) / ratio;
                        }
                        else
                        {
                            labObj.floatDates[1] = labObj.floatDates[1] * (ratio - qiPaoNum) / ratio;
                        }

                        if (qiPaoNum > 6)
                        {
                            qiPaoNum = 6;
                        }

                        // The same whole-multiple accounting and cap of six as on the first side.
                        ps.Emit(qiPaoNum);
                    }

                    em.rate = new ParticleSystem.MinMaxCurve(0f);
                    ps.Play();
                    QiPaoXiuZhengDG(ps, labObj2);
                }
                else
                {
                    ps.Stop();
                    ps.Clear();
                }
            }
            else if (ld.labObj2 == null)
            {
                // Nothing joined on the second side: the emitter is stopped and cleared.
                ps.Stop();
                ps.Clear();
            }
            else if (ld.labObj2.name.StartsWith("ShuiCao") && Lab3D.iEditStation != 1)
            {
                ps.Pause();
            }
            else if (ld.labObj2.name.StartsWith("ShuiCao"))
            {
                // The ShuiCao case on the second side uses the same temperature-only scaling and
                // the fixed box as on the first side.
                float v0 = ld.daoGuan2LinkNO == 1 ? labObj.floatDates[0] : labObj.floatDates[1];
                v0 *= Lab3D.environmentT / Lab3D.standardT;
                float ratio = v0 / py;
                int qiPaoNum = (int)ratio;

                if (ratio > 1f)
                {
                    if (ld.daoGuan2LinkNO == 1)
                    {
                        labObj.floatDates[0] = labObj.floatDates[0] * (ratio - qiPaoNum) / ratio;
                    }
                    else
                    {
                        labObj.floatDates[1] = labObj.floatDates[1] * (ratio - qiPaoNum) / ratio;
                    }

                    if (qiPaoNum > 6)
                    {
                        qiPaoNum = 6;
                    }

                    ps.Emit(qiPaoNum);
                }

                em.rate = new ParticleSystem.MinMaxCurve(0f);
                ps.Play();
                QiPaoXiuZhengDGInShuiCao(ps, ld.labObj2);
            }
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    // Start is called before the first frame update
    void Start()
    {
        // Start rebuilds the transform from whatever labObj holds at this point, not from the
        // values Awake read. The rotation is built from identity with a single Rotate by the
        // stored Euler angles.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (true)
        {
            // End positions come from vector3Dates[0] and [1], which Awake and LateUpdate fill.
            linkToCenter1.transform.localPosition = labObj.vector3Dates[0];
            linkToCenter2.transform.localPosition = labObj.vector3Dates[1];
        }

        // HRF also restores both shape scales; Update's HRF idle branch derives the end positions
        // from these scales, so they must match.
        if (mlType == "HRF")
        {
            shapesH.transform.localScale = labObj.vector3Dates[2];
            shapesV.transform.localScale = labObj.vector3Dates[3];
        }

        // Awake sets isRigidbody to false, so this runs only if labObj is changed to true before
        // Start.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // The A layout reaches 0.05 below its centre, so its body floor is 0.05; other variants
        // use 0.005.
        if (isHV)
        {
            if (gameObject.transform.position.y < 0.05f)
            {
                gameObject.transform.position = new Vector3(gameObject.transform.position.x, 0.05f, gameObject.transform.position.z);
            }
        }
        else
        {
            if (gameObject.transform.position.y < 0.005f)
            {
                gameObject.transform.position = new Vector3(gameObject.transform.position.x, 0.005f, gameObject.transform.position.z);
            }
        }

        // Clamping and both property refreshes run before Update, so the first Update starts from
        // a clamped body and current link positions.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Unity also calls Update in the first frame after Start, so in that frame Update runs
        // twice.
        Update();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    // Update is called once per frame
    void Update()
    {
        // With a non-zero x rotation, while the body or either end is on the lab_node layer, the
        // x-rotation limit type is changed and the body is raised by 0.03 on each frame the
        // condition holds.
        if (transform.eulerAngles.x != 0)
        {
            if (gameObject.layer == LayerMask.NameToLayer("lab_node")
                || linkToCenter1.layer == LayerMask.NameToLayer("lab_node")
                || linkToCenter2.layer == LayerMask.NameToLayer("lab_node"))
            {
                labObj.limitEXType = 1;
                gmeObjMain.transform.position += new Vector3(0, 0.03f, 0);
            }
        }

        print(mlType);

        if (mlType != "HR")
        {
            // The floors are reset to 0.005 every frame and raised again only while the condition
            // below still holds.
            MinHeight_1 = 0.005f;
            MinHeight_2 = 0.005f;

            tmpLinkTo1 = Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "DaoGuan_LinkToCenter1");
            tmpLinkBy1 = Lab3D.FindLinkedByByLinkNameSW(labObj, "DaoGuan_LinkToCenter1");
            tmpLinkTo2 = Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "DaoGuan_LinkToCenter2");
            tmpLinkBy2 = Lab3D.FindLinkedByByLinkNameSW(labObj, "DaoGuan_LinkToCenter2");

            // An end that has no outgoing link but is held by an object named ShuiJia_Cang gets a
            // floor of 0.105 instead of 0.005.
            if (tmpLinkTo1 == null && tmpLinkBy1 != null)
            {
                LabObject labObj1 = Lab3D.FindLabObjectByGuid(tmpLinkBy1.linkByGuid);

                if (labObj1 != null && labObj1.gmeObj.name.StartsWith("ShuiJia_Cang"))
                {
                    MinHeight_1 = 0.105f;
                }
            }

            if (tmpLinkTo2 == null && tmpLinkBy2 != null)
            {
                LabObject labObj2 = Lab3D.FindLabObjectByGuid(tmpLinkBy2.linkByGuid);

                if (labObj2 != null && labObj2.gmeObj.name.StartsWith("ShuiJia_Cang"))
                {
                    MinHeight_2 = 0.105f;
                }
            }
        }

        if (mlType == "DG")
        {
            // DG forces both ends' translate controls to type 2 every frame.
            Lab3D.FindTCByGameObject(linkToCenter1).type = 2;
            Lab3D.FindTCByGameObject(linkToCenter2).type = 2;

            // When both ends share world x within 1e-5, the body link is enabled with a y range
            // spanning the ends' local y values. For example, the A layout gives -0.05 to 0.05;
            // otherwise the body link is disabled.
            if (Mathf.Abs(linkToCenter1.transform.position.x - linkToCenter2.transform.position.x) < 1e-05)
            {
                Lab3D.LinkToProperty ltp = Lab3D.FindLinkedToPropertyByType(labObj, "LinkToCenter2");
                ltp.isEnable = true;

                if (linkToCenter1.transform.position.y > linkToCenter2.transform.position.y)
                {
                    ltp.rangeMin.y = linkToCenter2.transform.localPosition.y;
                    ltp._rangeMin.y = linkToCenter2.transform.localPosition.y;
                    ltp.rangeMax.y = linkToCenter1.transform.localPosition.y;
                    ltp._rangeMax.y = linkToCenter1.transform.localPosition.y;
                }
                else
                {
                    ltp.rangeMin.y = linkToCenter1.transform.localPosition.y;
                    ltp._rangeMin.y = linkToCenter1.transform.localPosition.y;
                    ltp.rangeMax.y = linkToCenter2.transform.localPosition.y;
                    ltp._rangeMax.y = linkToCenter2.transform.localPosition.y;
                }
            }
            else
            {
                Lab3D.FindLinkedToPropertyByType(labObj, "LinkToCenter2").isEnable = false;
            }
        }
        else if (mlType == "HRF")
        {
            // HRF is shaped like an L from two numbers: d = x1 - x2 is the horizontal run and e =
            // y2 - y1 is the vertical run. shapesH x-scale is d × 100 and shapesV y-scale is e ×
            // 100, with end 1 at local (d, 0, 0) and end 2 at local (0, e, 0), so the body sits at
            // the corner.
            float d = 0;
            float e = 0;

            // End 2's translate control is type 2 while the body link exists and type 1 otherwise;
            // both calls are null-checked.
            if (Lab3D.FindLinkedToByType(labObj, "LinkToCenter2") != null)
            {
                if (Lab3D.FindTCByGameObject(linkToCenter2) != null)
                {
                    Lab3D.FindTCByGameObject(linkToCenter2).type = 2;
                }
            }
            else if (Lab3D.FindTCByGameObject(linkToCenter2) != null)
            {
                Lab3D.FindTCByGameObject(linkToCenter2).type = 1;
            }

            // An end on the lab_node layer below its floor is raised by itself. If neither end is
            // on that layer and either end is at or below its floor, the whole body is lifted
            // until the lower end reaches its floor.
            if (linkToCenter1.layer == LayerMask.NameToLayer("lab_node")
                && linkToCenter1.transform.position.y < MinHeight_1)
            {
                linkToCenter1.transform.position = new Vector3(linkToCenter1.transform.position.x, MinHeight_1, linkToCenter1.transform.position.z);
            }
            else if (linkToCenter2.layer == LayerMask.NameToLayer("lab_node")
                && linkToCenter2.transform.position.y < MinHeight_2)
            {
                linkToCenter2.transform.position = new Vector3(linkToCenter2.transform.position.x, MinHeight_2, linkToCenter2.transform.position.z);
            }
            else if (linkToCenter1.transform.position.y <= MinHeight_1
                || linkToCenter2.transform.position.y <= MinHeight_2)
            {
                if (linkToCenter1.transform.position.y < linkToCenter2.transform.position.y)
                {
                    gmeObjMain.transform.position += new Vector3(0, -linkToCenter1.transform.position.y + MinHeight_1, 0);
                }
                else
                {
                    gmeObjMain.transform.position += new Vector3(0, -linkToCenter2.transform.position.y + MinHeight_2, 0);
                }
            }

            // World positions before reshaping, so that the small-run branches can move the body
            // and then put both ends back where they were.
            Vector3 v1 = linkToCenter1.transform.position;
            Vector3 v2 = linkToCenter2.transform.position;

            if (linkToCenter1.layer == LayerMask.NameToLayer("lab_node") && Lab3D.mouseState == MouseState.DOWN)
            {
                d = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                e = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;

                // Each run keeps a magnitude of at least 0.03 (scale 3). For example, d 0.01
                // becomes 0.03 and d -0.01 becomes -0.03, while a d of exactly 0 becomes -0.03.
                if (Mathf.Abs(d) < 0.03f)
                {
                    if (d > 0)
                    {
                        d = 0.03f;
                    }
                    else
                    {
                        d = -0.03f;
                    }
                }

                shapesH.transform.localScale = new Vector3(d * 100, 1, 1);

                if (Mathf.Abs(e) < 0.03f)
                {
                    if (e > 0)
                    {
                        e = 0.03f;
                    }
                    else
                    {
                        e = -0.03f;
                    }

                    // With a short vertical run the body is moved to y2 - e, and both ends are
                    // then restored to their saved world positions, so only the body shifts.
                    shapesV.transform.localScale = new Vector3(1, e * 100, 1);
                    gmeObjMain.transform.position = new Vector3(gmeObjMain.transform.position.x,
                                linkToCenter2.transform.position.y - e, gmeObjMain.transform.position.z);
                    linkToCenter1.transform.position = v1;
                    linkToCenter2.transform.position = v2;
                }
                else
                {
                    // Otherwise the body moves to end 1's height and the ends are rebuilt from d
                    // and e. Every LinkToCenter2 join then has its relativePosition shifted by the
                    // body's movement, so the join does not pull the body back.
                    shapesV.transform.localScale = new Vector3(1, e * 100, 1);

                    Vector3 xx0 = gmeObjMain.transform.position;

                    gmeObjMain.transform.position = new Vector3(gmeObjMain.transform.position.x,
                                linkToCenter1.transform.position.y, gmeObjMain.transform.position.z);
                    linkToCenter1.transform.localPosition = new Vector3(d, 0f, 0f);
                    linkToCenter2.transform.localPosition = new Vector3(0f, e, 0f);

                    for (int i = 0; i < labObj.linkedTos.Count; i++)
                    {
                        if (labObj.linkedTos[i].linkToProperty.linkType == "LinkToCenter2")
                        {
                            labObj.linkedTos[i].relativePosition += gmeObjMain.transform.position - xx0;
                        }
                    }
                }
            }
            else if (linkToCenter2.layer == LayerMask.NameToLayer("lab_node") && Lab3D.mouseState == MouseState.DOWN)
            {
                // Moving end 2 mirrors the end-1 case, with the roles swapped: the vertical run is
                // clamped first, and a short horizontal run puts the body at x1 - d.
                d = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                e = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;

                if (Mathf.Abs(e) < 0.03f)
                {
                    if (e > 0)
                    {
                        e = 0.03f;
                    }
                    else
                    {
                        e = -0.03f;
                    }
                }

                shapesV.transform.localScale = new Vector3(1, e * 100, 1);

                if (Mathf.Abs(d) < 0.03f)
                {
                    if (d > 0)
                    {
                        d = 0.03f;
                    }
                    else
                    {
                        d = -0.03f;
                    }

                    shapesH.transform.localScale = new Vector3(d * 100, 1, 1);
                    gmeObjMain.transform.position = new Vector3(linkToCenter1.transform.position.x - d,
                                linkToCenter1.transform.position.y, gmeObjMain.transform.position.z);
                    linkToCenter1.transform.position = v1;
                    linkToCenter2.transform.position = v2;
                }
                else
                {
                    // For a normal horizontal run, the body takes end 2's x and the ends are
                    // rebuilt from d and e.
                    shapesH.transform.localScale = new Vector3(d * 100, 1, 1);
                    gmeObjMain.transform.position = new Vector3(linkToCenter2.transform.position.x,
                                gmeObjMain.transform.position.y, gmeObjMain.transform.position.z);
                    linkToCenter1.transform.localPosition = new Vector3(d, 0f, 0f);
                    linkToCenter2.transform.localPosition = new Vector3(0f, e, 0f);
                }
            }
            else
            {
                // In the remaining case the shape scales lead: the ends are put back at scale /
                // 100. For example, a shapesH x-scale of 8 puts end 1 at local x 0.08.
                d = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                e = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;

                linkToCenter1.transform.localPosition = new Vector3(shapesH.transform.localScale.x / 100, 0f, 0f);
                linkToCenter2.transform.localPosition = new Vector3(0f, shapesV.transform.localScale.y / 100, 0f);
            }

            // The body link's y range covers the vertical segment. For example, a shapesV y-scale
            // of -5 gives 0 to 0.05, and a scale of 5 gives -0.05 to 0.
            foreach (var ltp in labObj.linkToPropertys)
            {
                if (ltp.linkType == "LinkToCenter2")
                {
                    if (shapesV.transform.localScale.y < 0)
                    {
                        ltp.rangeMin.y = 0;
                        ltp.rangeMax.y = -shapesV.transform.localScale.y * 0.01f;
                        ltp._rangeMin.y = 0;
                        ltp._rangeMax.y = -shapesV.transform.localScale.y * 0.01f;
                    }
                    else
                    {
                        ltp.rangeMin.y = -shapesV.transform.localScale.y * 0.01f;
                        ltp.rangeMax.y = 0;
                        ltp._rangeMin.y = -shapesV.transform.localScale.y * 0.01f;
                        ltp._rangeMax.y = 0;
                    }
                }
            }

            // The half sphere is turned by the signs of d and e. Two cases reset the world
            // rotation and two reset the local rotation, and when d or e is exactly 0 no case
            // matches and the previous rotation stays.
            if (d > 0 && e < 0)
            {
                sphereHalf.transform.rotation = Quaternion.identity;
                sphereHalf.transform.Rotate(-90, 0, 0);
            }
            else if (d > 0 && e > 0)
            {
                sphereHalf.transform.localRotation = Quaternion.identity;
                sphereHalf.transform.Rotate(90, 0, 0);
            }
            else if (d < 0 && e < 0)
            {
                sphereHalf.transform.rotation = Quaternion.identity;
                sphereHalf.transform.Rotate(0, 90, -90);
            }
            else if (d < 0 && e > 0)
            {
                sphereHalf.transform.localRotation = Quaternion.identity;
                sphereHalf.transform.Rotate(90, 180, 0);
            }
        }
        else if (mlType == "HR")
        {
            // While the body is not on the lab_node layer, each LinkToCenter1 join pulls end 1 to
            // the height of the matching child of the joined object, with local y kept at 0.1 or
            // more.
            if (gameObject.layer != LayerMask.NameToLayer("lab_node"))
            {
                for (int i = 0; i < labObj.linkedTos.Count; i++)
                {
                    if (labObj.linkedTos[i].linkType == "LinkToCenter1"
                        && Lab3D.FindLabObjectByGuid(labObj.linkedTos[i].guid) != null)
                    {
                        GameObject gmeObjL = Lab3D.GetChildGameObjectByName(Lab3D.FindLabObjectByGuid(labObj.linkedTos[i].guid).gmeObj,
                                    labObj.linkedTos[i].linkNameSW);

                        linkToCenter1.transform.position = new Vector3(linkToCenter1.transform.position.x,
                                    gmeObjL.transform.position.y, linkToCenter1.transform.position.z);

                        if (linkToCenter1.transform.localPosition.y < 0.1f)
                        {
                            linkToCenter1.transform.localPosition = new Vector3(linkToCenter1.transform.localPosition.x, 0.1f,
                                        linkToCenter1.transform.localPosition.z);
                        }
                    }
                }
            }

            // The horizontal shape spans from end 3 up to end 1 and is centred between them. For
            // example, t 0.1 gives x-scale 10 and a centre 0.05 above end 3. Below 0.036 the shape
            // keeps its previous scale.
            float t = linkToCenter1.transform.localPosition.y - linkToCenter3.transform.localPosition.y;

            if (t >= 0.036f)
            {
                shapesH.transform.localScale = new Vector3(t * 100, 1, 1);
                shapesH.transform.localPosition = linkToCenter3.transform.localPosition + new Vector3(0, t * 0.5f, 0);
            }
        }

        // The collar pieces at each end are shown only while that end is joined to something;
        // joining onto a ShuiJia_Cang_HR_Mu part in scene garvetec_chu_040 also recolours them.
        if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "DaoGuan_LinkToCenter1") != null)
        {
            // Outgoing links on an end override the collar state every frame, so the collar
            // toggles below can only add visibility, never hide it.
            cylinder1.GetComponent<Renderer>().enabled = true;
            sphere1.GetComponent<Renderer>().enabled = true;
        }
        else
        {
            cylinder1.GetComponent<Renderer>().enabled = false;
            sphere1.GetComponent<Renderer>().enabled = false;
        }

        if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "DaoGuan_LinkToCenter2") != null)
        {
            cylinder2.GetComponent<MeshRenderer>().enabled = true;
            sphere2.GetComponent<MeshRenderer>().enabled = true;
        }
        else
        {
            cylinder2.GetComponent<MeshRenderer>().enabled = false;
            sphere2.GetComponent<MeshRenderer>().enabled = false;
        }

        // Being held shows only the cylinder. The sphere and the colour change are added only in
        // the named scene, when the holder's link name starts with ShuiJia_Cang_HR_Mu.
        // Renderer.material gives each renderer its own material instance, so the recolour stays
        // on this object.
        if (Lab3D.FindLinkedByByLinkNameSW(labObj, "DaoGuan_LinkToCenter1") != null)
        {
            cylinder1.GetComponent<Renderer>().enabled = true;

            if (Lab3D.currentSceneName == "garvetec_chu_040"
                && Lab3D.FindLinkedByByLinkNameSW(labObj, "DaoGuan_LinkToCenter1").linkByNameSW.StartsWith("ShuiJia_Cang_HR_Mu"))
            {
                sphere1.GetComponent<MeshRenderer>().enabled = true;
                cylinder1.GetComponent<MeshRenderer>().material.color = new Color(0.22352941f, 0.4f, 0.61960787f);
                sphere1.GetComponent<MeshRenderer>().material.color = new Color(0.22352941f, 0.4f, 0.61960787f);
            }
        }

        if (Lab3D.FindLinkedByByLinkNameSW(labObj, "DaoGuan_LinkToCenter2") != null)
        {
            cylinder2.GetComponent<Renderer>().enabled = true;

            if (Lab3D.currentSceneName == "garvetec_chu_040"
                && Lab3D.FindLinkedByByLinkNameSW(labObj, "DaoGuan_LinkToCenter2").linkByNameSW.StartsWith("ShuiJia_Cang_HR_Mu"))
            {
                sphere2.GetComponent<MeshRenderer>().enabled = true;
                cylinder2.GetComponent<MeshRenderer>().material.color = new Color(0.22352941f, 0.4f, 0.61960787f);
                sphere2.GetComponent<MeshRenderer>().material.color = new Color(0.22352941f, 0.4f, 0.61960787f);
            }
        }

        // For HRF, each collar's local offset of ±0.667 follows the sign of its end's local
        // offset, so it stays on the side where that end currently lies.
        if (mlType == "HRF")
        {
            if (linkToCenter1.transform.localPosition.x > 0)
            {
                cylinder1.transform.localPosition = new Vector3(0, 0.667f, 0);
            }
            else
            {
                cylinder1.transform.localPosition = new Vector3(0, -0.667f, 0);
            }

            if (linkToCenter2.transform.localPosition.y > 0)
            {
                cylinder2.transform.localPosition = new Vector3(0, -0.667f, 0);
            }
            else
            {
                cylinder2.transform.localPosition = new Vector3(0, 0.667f, 0);
            }
        }

        // The outline shapes show when Lab3D.isAlwaysShowShadow is set or while the body is on the
        // lab_node layer. Only DG and HRF have them switched here.
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("lab_node"))
        {
            if (mlType == "DG")
            {
                shapeH.GetComponent<MeshRenderer>().enabled = true;
            }
            else if (mlType == "HRF")
            {
                shapeH.GetComponent<MeshRenderer>().enabled = true;
                shapeV.GetComponent<MeshRenderer>().enabled = true;
            }
        }
        else
        {
            if (mlType == "DG")
            {
                shapeH.GetComponent<MeshRenderer>().enabled = false;
            }
            else if (mlType == "HRF")
            {
                shapeH.GetComponent<MeshRenderer>().enabled = false;
                shapeV.GetComponent<MeshRenderer>().enabled = false;
            }
        }

        // Order matters: properties are refreshed before Lab3D.UpdateLinkTos, joins are then
        // applied to the transforms, position and velocity are clamped, and the properties are
        // refreshed again because the ends may have moved.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Emitters share the parent with the ends, so copying local positions puts each emitter on
        // its end.
        gmeParticleQiPaoTypeC1.transform.localPosition = linkToCenter1.transform.localPosition;
        gmeParticleQiPaoTypeC2.transform.localPosition = linkToCenter2.transform.localPosition;

        isFirstUpdate = false;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {
        // Places both accepting link properties at the ends' world positions. An end that already
        // links outward stops accepting links, so no end is both a source and a target. For HR,
        // end 2 never accepts.
        labObj.linkByPropertys[0].position = linkToCenter1.transform.position;
        labObj.linkByPropertys[0].isEnable = true;
        labObj.linkByPropertys[1].position = linkToCenter2.transform.position;

        if (mlType != "HR")
        {
            labObj.linkByPropertys[1].isEnable = true;
        }
        else
        {
            labObj.linkByPropertys[1].isEnable = false;
        }

        // Every outgoing join is checked, so the enable flags set above only stand for ends that
        // have no join.
        foreach (var item in labObj.linkedTos)
        {
            if (item.linkToProperty.linkNameSW == "DaoGuan_LinkToCenter1")
            {
                labObj.linkByPropertys[0].isEnable = false;
            }

            if (item.linkToProperty.linkNameSW == "DaoGuan_LinkToCenter2")
            {
                labObj.linkByPropertys[1].isEnable = false;
            }
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        // Entry 0 is refreshed for every variant. Non-HR variants also refresh entries 1 to 6,
        // with entry 1 at the body and the others alternating between end 2 and end 1. Entries 5
        // and 6 lie past the five that Awake adds itself.
        labObj.linkToPropertys[0].position = linkToCenter1.transform.position;
        labObj.linkToPropertys[0].isEnable = true;

        if (mlType != "HR")
        {
            labObj.linkToPropertys[1].position = gmeObjMain.transform.position;
            labObj.linkToPropertys[2].position = linkToCenter2.transform.position;
            labObj.linkToPropertys[3].position = linkToCenter1.transform.position;
            labObj.linkToPropertys[4].position = linkToCenter2.transform.position;
            labObj.linkToPropertys[5].position = linkToCenter1.transform.position;
            labObj.linkToPropertys[6].position = linkToCenter2.transform.position;
            labObj.linkToPropertys[2].isEnable = true;
            labObj.linkToPropertys[3].isEnable = true;
            labObj.linkToPropertys[4].isEnable = true;
            labObj.linkToPropertys[5].isEnable = true;
            labObj.linkToPropertys[6].isEnable = true;
        }

        // The last entry always tracks the body's position. For HR, with only one entry from
        // Awake, this is whichever entry is appended last.
        labObj.linkToPropertys[labObj.linkToPropertys.Count - 1].position = gmeObjMain.transform.position;

        // An end that another object holds has its outgoing joins removed and its link-to property
        // disabled. Entry 0 stands for end 1, and entry 2 for end 2 on non-HR variants.
        foreach (var item in labObj.linkedBys)
        {
            if (item.linkNameSW == "DaoGuan_LinkToCenter1")
            {
                Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[0]);
                labObj.linkToPropertys[0].isEnable = false;
            }

            if (mlType != "HR")
            {
                if (item.linkNameSW == "DaoGuan_LinkToCenter2")
                {
                    Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[2]);
                    labObj.linkToPropertys[2].isEnable = false;
                }
            }
        }

        // Without a body join the method ends here. With one, DG gives up both end links and HRF
        // gives up end 2's link, so those ends cannot both rest on the body join and link out.
        if (Lab3D.FindLinkedToByType(labObj, "LinkToCenter2") == null)
        {
            return;
        }

        if (mlType == "DG")
        {
            Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[0]);
            labObj.linkToPropertys[0].isEnable = false;
            Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[2]);
            labObj.linkToPropertys[2].isEnable = false;
        }
        else if (mlType == "HRF")
        {
            Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[2]);
            labObj.linkToPropertys[2].isEnable = false;
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        // Nothing is applied while the body is on the lab_node layer with the mouse DOWN, so the
        // joins do not fight that movement.
        if (gmeObjMain.layer == LayerMask.NameToLayer("lab_node") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }

        // Colliders are switched back on every call and switched off again below only for ends
        // that are joined; for HR, end 2's collider is left untouched.
        linkToCenter1.GetComponent<Collider>().enabled = true;

        if (mlType != "HR")
        {
            linkToCenter2.GetComponent<Collider>().enabled = true;
        }

        foreach (var item in labObj.linkedTos)
        {
            // Joins to a LabObjectChem move the whole body. LinkToCenter2 places it at the
            // holder's point plus the stored offset, and LinkToPlane copies only the holder's z.
            if (item.linkToProperty.linkNameSW == "LabObjChem")
            {
                if (item.linkType == "LinkToCenter2")
                {
                    labObj.gmeObj.transform.position = item.linkByProperty.position + item.relativePosition;

                    // When an end on the lab_node layer with the mouse DOWN is below its floor,
                    // only that end is raised, and the rest of this join's handling is skipped.
                    if (linkToCenter1.layer == LayerMask.NameToLayer("lab_node") && Lab3D.mouseState == MouseState.DOWN
                        && linkToCenter1.transform.position.y < MinHeight_1)
                    {
                        linkToCenter1.transform.position = new Vector3(linkToCenter1.transform.position.x, MinHeight_1,
                                    linkToCenter1.transform.position.z);
                        continue;
                    }

                    if (linkToCenter2.layer == LayerMask.NameToLayer("lab_node") && Lab3D.mouseState == MouseState.DOWN
                        && linkToCenter2.transform.position.y < MinHeight_2)
                    {
                        linkToCenter2.transform.position = new Vector3(linkToCenter2.transform.position.x, MinHeight_2,
                                    linkToCenter2.transform.position.z);
                        continue;
                    }

                    // Otherwise, if either end is at or below its floor, the body is lifted so the
                    // lower end sits exactly on it. For example, end 1 at y 0.002 with a floor of
                    // 0.005 lifts the body by 0.003.
                    if (linkToCenter1.transform.position.y <= MinHeight_1
                        || linkToCenter2.transform.position.y <= MinHeight_2)
                    {
                        if (linkToCenter1.transform.position.y < linkToCenter2.transform.position.y)
                        {
                            gmeObjMain.transform.position +=
                                        new Vector3(0, -linkToCenter1.transform.position.y + MinHeight_1, 0);
                        }
                        else
                        {
                            gmeObjMain.transform.position +=
                                        new Vector3(0, -linkToCenter2.transform.position.y + MinHeight_2, 0);
                        }
                    }
                }
                else if (item.linkType == "LinkToPlane")
                {
                    // The holder is looked up twice, and the z copy is skipped when no LabObject
                    // has that guid.
                    if (Lab3D.FindLabObjectByGuid(item.guid) != null)
                    {
                        GameObject gmeObjL = Lab3D.FindLabObjectByGuid(item.guid).gmeObj;

                        labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,
                                    labObj.gmeObj.transform.position.y, gmeObjL.transform.position.z);
                    }
                }

                // Body joins never reach the end handling below.
                continue;
            }

            // End 1's join. If end 2 is also joined, end 1 alone is moved onto its target and HRF
            // is re-stretched between the two targets; otherwise the body is translated so end 1
            // lands on its target.
            if (item.linkToProperty.linkNameSW == "DaoGuan_LinkToCenter1")
            {
                if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "DaoGuan_LinkToCenter2") != null)
                {
                    linkToCenter1.transform.position = item.linkByProperty.position + item.relativePosition;

                    if (mlType == "HRF")
                    {
                        // The stretch rebuilds the L from both end positions: the body drops to
                        // end 1's height and end 2 goes to local (0, d2, 0), unlike Update, which
                        // keeps a minimum run of 0.03.
                        float d = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                        float d2 = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;

                        shapesH.transform.localScale = new Vector3(d * 100, 1, 1);
                        shapesV.transform.localScale = new Vector3(1, d2 * 100, 1);
                        gmeObjMain.transform.position = new Vector3(gmeObjMain.transform.position.x, linkToCenter1.transform.position.y, gmeObjMain.transform.position.z);
                        linkToCenter2.transform.localPosition = new Vector3(0f, d2, 0f);
                    }
                }
                else if (mlType == "DG")
                {
                    // Translation example: end 1 at (0.10, 0.20, 0) with its target at (0.12,
                    // 0.20, 0) moves the body by (0.02, 0, 0), and end 2 moves with it.
                    Vector3 v1 = linkToCenter1.transform.position;
                    Vector3 v2 = item.linkByProperty.position + item.relativePosition;
                    gmeObjMain.transform.position += v2 - v1;
                }
                else if (mlType == "HRF")
                {
                    // An HRF with a body join stretches end 1 to its target and then recomputes
                    // the body join's relativePosition from the body's new position, so the body
                    // join keeps the new shape on the next frame.
                    Lab3D.LinkedTo linkedTo = Lab3D.FindLinkedToByType(labObj, "LinkToCenter2");

                    if (linkedTo != null)
                    {
                        linkToCenter1.transform.position = item.linkByProperty.position + item.relativePosition;

                        float d = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                        float d2 = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;

                        shapesH.transform.localScale = new Vector3(d * 100, 1, 1);
                        shapesV.transform.localScale = new Vector3(1, d2 * 100, 1);
                        gmeObjMain.transform.position = new Vector3(gmeObjMain.transform.position.x, linkToCenter1.transform.position.y, gmeObjMain.transform.position.z);
                        linkToCenter2.transform.localPosition = new Vector3(0f, d2, 0f);

                        linkedTo.relativePosition = gmeObjMain.transform.position - linkedTo.linkByProperty.position;
                    }
                    else
                    {
                        Vector3 v1 = linkToCenter1.transform.position;
                        Vector3 v2 = item.linkByProperty.position + item.relativePosition;
                        gmeObjMain.transform.position += v2 - v1;
                    }
                }
                else if (mlType == "HR")
                {
                    // HR translates like DG, but the body is also kept at y 0.005 or higher.
                    Vector3 v1 = linkToCenter1.transform.position;
                    Vector3 v2 = item.linkByProperty.position + item.relativePosition;
                    gmeObjMain.transform.position += v2 - v1;

                    if (gmeObjMain.transform.position.y < 0.005f)
                    {
                        gmeObjMain.transform.position = new Vector3(gmeObjMain.transform.position.x, 0.005f, gmeObjMain.transform.position.z);
                    }
                }

                // Releasing an end that is on the lab_node layer sets Lab3D.isMouseCtrlButton.
                if (linkToCenter1.layer == LayerMask.NameToLayer("lab_node"))
                {
                    Lab3D.isMouseCtrlButton = true;
                }

                // A joined end loses its collider and moves to the lab_node_invalide layer; the
                // lab_node tests elsewhere then stop matching it until the collider is re-enabled
                // at the start of the next call.
                linkToCenter1.GetComponent<Collider>().enabled = false;
                linkToCenter1.layer = LayerMask.NameToLayer("lab_node_invalide");
            }
            else if (item.linkToProperty.linkNameSW == "DaoGuan_LinkToCenter2")
            {
                // End 2 mirrors end 1. With both ends joined, HRF re-stretches and keeps the body
                // at end 2's x; with only end 2 joined, the body is translated so end 2 meets its
                // target.
                if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "DaoGuan_LinkToCenter1") != null)
                {
                    linkToCenter2.transform.position = item.linkByProperty.position + item.relativePosition;

                    if (mlType == "HRF")
                    {
                        float d = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                        float d2 = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;

                        shapesV.transform.localScale = new Vector3(1, d2 * 100, 1);
                        shapesH.transform.localScale = new Vector3(d * 100, 1, 1);
                        gmeObjMain.transform.position = new Vector3(linkToCenter2.transform.position.x, gmeObjMain.transform.position.y, gmeObjMain.transform.position.z);
                        linkToCenter1.transform.localPosition = new Vector3(d, 0f, 0f);
                    }
                }
                else
                {
                    Vector3 v1 = linkToCenter2.transform.position;
                    Vector3 v2 = item.linkByProperty.position + item.relativePosition;
                    gmeObjMain.transform.position += v2 - v1;
                }

                if (linkToCenter2.layer == LayerMask.NameToLayer("lab_node"))
                {
                    Lab3D.isMouseCtrlButton = true;
                }

                // End 2 is released the same way as end 1: collider off and moved to the
                // lab_node_invalide layer.
                linkToCenter2.GetComponent<Collider>().enabled = false;
                linkToCenter2.layer = LayerMask.NameToLayer("lab_node_invalide");
            }
        }
    }
}
