/*
 * Drives one RuanGuan object in a Lab3D scene. Awake sorts the object by its name into a straight
 * two-ended form (mlType "B") or an L-shaped form (mlType "C"), registers drag controls for its
 * two end points and builds a LabObject that holds its link points, limits and saved state. Each
 * Update rebuilds the shape from the end positions, snaps and clamps the ends, syncs the link
 * properties and then lets linked objects pull the ends or the whole object. LateUpdate saves the
 * shape and drives the two particle systems at the ends: it emits from the amounts stored in
 * floatDates and keeps the particles inside the linked object's shape. All methods share the
 * labObj instance, and they read its lists by the fixed indices that Awake sets up.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;


public class garvetec_zenvano_035_RuanGuan : MonoBehaviour
{
    /// <summary>
    /// Root object. The child lookups, the saved LabObject and every root-position link use it as
    /// their reference.
    /// </summary>
    private GameObject gmeObjMain;
    /// <summary>
    /// Parents whose local scale stretches the horizontal and vertical segments. Each scale is 100
    /// times the length in world units, so a length of 0.12 gives a scale of 12.
    /// </summary>
    private GameObject shapesH;
    private GameObject shapesV;
    /// <summary>
    /// Hold the MeshRenderers that Update shows or hides. shapesV and shapeV are looked up only for
    /// mlType "C" and stay null otherwise.
    /// </summary>
    private GameObject shapeH;
    private GameObject shapeV;
    /// <summary>
    /// The two end points. Their positions define the shape, and they carry the drag controls, the
    /// link points and the particle emitters.
    /// </summary>
    private GameObject linkToCenter1;
    private GameObject linkToCenter2;
    /// <summary>
    /// One cylinder and one sphere per end. Update shows or hides them depending on whether that
    /// end is linked.
    /// </summary>
    private GameObject cylinder1;
    private GameObject cylinder2;
    private GameObject sphere1;
    private GameObject sphere2;
    /// <summary>
    /// Looked up only for mlType "C". Update turns it to match the quadrant of the corner.
    /// </summary>
    private GameObject sphereHalf;
    /// <summary>
    /// Particle emitters for end 1 and end 2. Update copies each end's local position onto its
    /// emitter every frame.
    /// </summary>
    private GameObject gmeParticleQiPaoTypeC1;
    private GameObject gmeParticleQiPaoTypeC2;
    private GameObject gmeDot1;
    private GameObject gmeDot2;

    private ParticleSystem psQiPaoTypeC1;
    private ParticleSystem psQiPaoTypeC2;

    /// <summary>
    /// Emission modules cached in Awake. LateUpdate sets their rate to 0, so particles appear only
    /// through explicit Emit calls.
    /// </summary>
    private ParticleSystem.EmissionModule emQiPaoTypeC1;
    private ParticleSystem.EmissionModule emQiPaoTypeC2;
    


    /// <summary>
    /// Added to Lab3D.labObjs in Awake. Its linkByPropertys, linkToPropertys, floatDates and
    /// vector3Dates lists are read by fixed index throughout this class, so the order of the Adds
    /// in Awake must not change.
    /// </summary>
    private LabObject labObj;
    
//---------------------------------------------------------唤醒变量------------------------------------------------------//

    private string mlType;
    /// <summary>
    /// True only for RuanGuanSSP. It changes the initial scale, the end placement and the minimum
    /// root height used in Start.
    /// </summary>
    private bool isHV;
    /// <summary>
    /// Forces the recentring step in Update's mlType B branch on its first run, even if the shape
    /// is already centred.
    /// </summary>
    private bool isFirstUpdate;

    /// <summary>
    /// Runs once before Start. It finds the child objects, registers two TranslateControls and
    /// fills labObj with link properties, limits and saved data, then adds labObj to Lab3D.labObjs.
    /// The transform values captured here are what Start writes back.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Awake()
    {
        Lab3D.TranslateControl tranCtrlTemp;
        Lab3D.LinkToProperty pYTemp;
        Lab3D.LinkByProperty pXTemp;
        isHV = false;
        isFirstUpdate = true;
        // This component's own object; the rename below gives it a unique name.
        gmeObjMain = gameObject;

        gmeParticleQiPaoTypeC1 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ParticleQiPaoTypeC1");
        psQiPaoTypeC1 = gmeParticleQiPaoTypeC1.GetComponent<ParticleSystem>();
        emQiPaoTypeC1 = psQiPaoTypeC1.emission;

        gmeParticleQiPaoTypeC2 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ParticleQiPaoTypeC2");
        psQiPaoTypeC2 = gmeParticleQiPaoTypeC2.GetComponent<ParticleSystem>();
        emQiPaoTypeC2 = psQiPaoTypeC2.emission;

        // The SSP and ML prefixes are tested before the plain RuanGuan prefix because a name such
        // as RuanGuanSSP1 also starts with RuanGuan; reordering these tests would classify it as
        // mlType C. Each match appends the shared Lab3D.ObjNameNO counter and then increments it,
        // giving each object a unique name.
        if (gmeObjMain.name.StartsWith("RuanGuanSSP"))
        {
            mlType = "B";
            gmeObjMain.name = "RuanGuanSSP" + Lab3D.ObjNameNO++;
            shapesH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ShapesH");
            shapeH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ShapeH");
            isHV = true;
        }
        else if (gmeObjMain.name.StartsWith("RuanGuanML"))
        {
            mlType = "B";
            gmeObjMain.name = "RuanGuanML" + Lab3D.ObjNameNO++;
            shapesH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ShapesH");
            shapeH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ShapeH");
        }
        else if (gmeObjMain.name.StartsWith("YingGuan"))
        {
            // Only logs an error. mlType stays null and no shape children are looked up.
            Debug.LogError("硬管模型名字不对");
        }
        else if (gmeObjMain.name.StartsWith("RuanGuan"))
        {
            mlType = "C";
            gmeObjMain.name = "RuanGuan" + Lab3D.ObjNameNO++;
            shapesH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ShapesH");
            shapeH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ShapeH");
            shapesV = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ShapesV");
            shapeV = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ShapeV");
            sphereHalf = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SphereHalf");
        }

        linkToCenter1 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LinkToCenter1");
        linkToCenter2 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LinkToCenter2");

        if (isHV)
        {
            // The RuanGuanSSP root is narrowed to 0.6 on x and z. Its ends go 0.05 above and below
            // the root (0.05 times scale.y, which stays 1) and are turned -90 degrees about z.
            gameObject.transform.localScale = new Vector3(0.6f, 1f, 0.6f);
            linkToCenter1.transform.localPosition = new Vector3(0, 0.05f * gameObject.transform.localScale.y, 0);
            linkToCenter1.transform.Rotate(0, 0, -90f);
            linkToCenter2.transform.localPosition = new Vector3(0, -0.05f * gameObject.transform.localScale.y, 0);
            linkToCenter2.transform.Rotate(0, 0, -90f);
        }

        cylinder1 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Cylinder1");
        cylinder2 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Cylinder2");

        sphere1 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Sphere1");
        sphere2 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Sphere2");

        // Drag control for end 1. For mlType B it moves along local y from -1 to 1; for mlType C
        // it moves along local x, the horizontal arm. Update later switches its type between 1 and
        // 2 depending on whether an HV link exists.
        tranCtrlTemp = new Lab3D.TranslateControl();
        tranCtrlTemp.gameObject = linkToCenter1;
        tranCtrlTemp.type = 1;
        tranCtrlTemp.isCheckMinMax = false;
        tranCtrlTemp.position = new Vector3(0, 0, 0);
        if (mlType == "B")
        {
            tranCtrlTemp.lineBegin = new Vector3(0, -1, 0);
            tranCtrlTemp.lineEnd = new Vector3(0, 1, 0);
            tranCtrlTemp.rotate = new Vector3(90f, 0, 0);
        }
        else if (mlType == "A")
        {
            Debug.LogError("硬管模型名字不对");
        }
        else if (mlType == "C")
        {
            tranCtrlTemp.lineBegin = new Vector3(-1, 0, 0);
            tranCtrlTemp.lineEnd = new Vector3(1, 0, 0);
            tranCtrlTemp.rotate = new Vector3(90f, 0, 0);
        }
        Lab3D.tranCtrls.Add(tranCtrlTemp);

        // Drag control for end 2. Both types move it along local y, which for mlType C is the
        // vertical arm.
        tranCtrlTemp = new Lab3D.TranslateControl();
        tranCtrlTemp.gameObject = linkToCenter2;
        tranCtrlTemp.type = 1;
        tranCtrlTemp.isCheckMinMax = false;
        tranCtrlTemp.position = new Vector3(0, 0, 0);
        if (mlType == "B")
        {
            tranCtrlTemp.lineBegin = new Vector3(0, -1, 0);
            tranCtrlTemp.lineEnd = new Vector3(0, 1, 0);
            tranCtrlTemp.rotate = new Vector3(90f, 0, 0);
        }
        else if (mlType == "A")
        {
            Debug.LogError("硬管模型名字不对");
        }
        else if (mlType == "C")
        {
            tranCtrlTemp.lineBegin = new Vector3(0, -1, 0);
            tranCtrlTemp.lineEnd = new Vector3(0, 1, 0);
            tranCtrlTemp.rotate = new Vector3(90f, 0, 0);
        }
        Lab3D.tranCtrls.Add(tranCtrlTemp);

        // The record that the shared Lab3D routines read for this instance. The values set here
        // are its defaults and limits.
        labObj = new LabObject();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.parentName = "";

        // Both B variants share mlType "B", so the prefab name is chosen again from the prefix of
        // the renamed root.
        if (mlType == "B")
        {
            if (gmeObjMain.name.StartsWith("RuanGuanSSP"))
            {
                labObj.prefabName = "garvetec_zenvano_035_RuanGuanSSP";
            }
            else
            {
                labObj.prefabName = "garvetec_zenvano_035_RuanGuanML";
            }
        }
        else if (mlType == "C")
        {
            labObj.prefabName = "garvetec_zenvano_035_RuanGuan";
        }

        labObj.type = "RuanGuan";

        // Captured after the SSP rescale, so scale0 includes that rescale. Start writes these
        // three values back onto the transform.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.mass = 0;

        labObj.limitPXType = 0;
        labObj.limitPYType = 0;
        labObj.limitPZType = 0;

        // The position limit is the desktop box inset by 0.03 on x and z and raised 0.005 above
        // the desktop's minimum y. The maximum y is not inset.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.03f, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z + 0.03f);

        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.03f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.03f);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;

        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;

        labObj.limitMinVelocity = Vector3.zero;

        // linkByPropertys[0] is an incoming Point link at end 1. It takes at most one link, with a
        // capture box of ±0.01 on x and y and ±0.0001 on z. UpdateLinkByPropertys keeps its
        // position on end 1.
        pXTemp = new Lab3D.LinkByProperty();
        pXTemp.linkType = "Point";
        pXTemp.linkNameSW = "LinkToCenter1";
        pXTemp.maxLinkCount = 1;
        pXTemp.rangeMin.x = -0.01f;
        pXTemp.rangeMax.x = 0.01f;
        pXTemp.rangeMin.y = -0.01f;
        pXTemp.rangeMax.y = 0.01f;
        pXTemp.rangeMin.z = -0.0001f;
        pXTemp.rangeMax.z = 0.0001f;
        labObj.linkByPropertys.Add(pXTemp);

        // linkByPropertys[1]: the same incoming Point link, for end 2.
        pXTemp = new Lab3D.LinkByProperty();
        pXTemp.linkType = "Point";
        pXTemp.linkNameSW = "LinkToCenter2";
        pXTemp.maxLinkCount = 1;
        pXTemp.rangeMin.x = -0.01f;
        pXTemp.rangeMax.x = 0.01f;
        pXTemp.rangeMin.y = -0.01f;
        pXTemp.rangeMax.y = 0.01f;
        pXTemp.rangeMin.z = -0.0001f;
        pXTemp.rangeMax.z = 0.0001f;
        labObj.linkByPropertys.Add(pXTemp);

        // linkByPropertys[2] is an incoming RuanGuan-type link named YSLOCAL at the root. It has a
        // narrow ±0.005 box on x and a wider ±0.03 box on y, and its position tracks the root.
        pXTemp = new Lab3D.LinkByProperty();
        pXTemp.linkType = "RuanGuan";
        pXTemp.linkNameSW = "YSLOCAL";
        pXTemp.maxLinkCount = 1;
        pXTemp.rangeMin.x = -0.005f;
        pXTemp.rangeMax.x = 0.005f;
        pXTemp.rangeMin.y = -0.03f;
        pXTemp.rangeMax.y = 0.03f;
        pXTemp.rangeMin.z = -0.0001f;
        pXTemp.rangeMax.z = 0.0001f;
        labObj.linkByPropertys.Add(pXTemp);

        // linkToPropertys[0] is the outgoing HV link from the root, marked isStrong. Its y range
        // starts at 0 to 0.03, and Update rewrites that range from the current shape every frame.
        pYTemp = new Lab3D.LinkToProperty();
        pYTemp.linkType = "HV";
        pYTemp.linkNameSW = "RuanGuan";
        pYTemp.position = new Vector3(0, 0, 0);
        pYTemp.xRevType = 1;
        pYTemp.yRevType = 2;
        pYTemp.zRevType = 1;
        pYTemp.rangeMin.x = 0f;
        if (mlType == "B" || mlType == "C")
        {
            pYTemp.rangeMin.y = 0f;
            pYTemp.rangeMax.y = 0.03f;
            pYTemp._rangeMin.y = 0f;
            pYTemp._rangeMax.y = 0.03f;
        }
        pYTemp.rangeMin.z = 0f;
        pYTemp.isStrong = true;
        labObj.linkToPropertys.Add(pYTemp);

        // linkToPropertys[1] and [2] are the outgoing Point links from end 1 and end 2.
        // UpdateLinkToPropertys disables one while something is linked by the same end, and also,
        // depending on the type, while an HV link exists.
        pYTemp = new Lab3D.LinkToProperty();
        pYTemp.linkType = "Point";
        pYTemp.linkNameSW = "LinkToCenter1";
        pYTemp.position = new Vector3(0, 0, 0);
        pYTemp.xRevType = 1;
        pYTemp.yRevType = 1;
        pYTemp.zRevType = 1;
        pYTemp.rangeMin.x = 0f;
        pYTemp.rangeMin.y = 0f;
        pYTemp.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(pYTemp);

        pYTemp = new Lab3D.LinkToProperty();
        pYTemp.linkType = "Point";
        pYTemp.linkNameSW = "LinkToCenter2";
        pYTemp.position = new Vector3(0, 0, 0);
        pYTemp.xRevType = 1;
        pYTemp.yRevType = 1;
        pYTemp.zRevType = 1;
        pYTemp.rangeMin.x = 0f;
        pYTemp.rangeMin.y = 0f;
        pYTemp.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(pYTemp);

        // Called after the three link-to properties are added. UpdateLinkToPropertys also writes
        // index 3, so the list must hold at least four entries by the time that method runs.
        Lab3D.AddTCBoxA(labObj, "RuanGuan");

        // floatDates[0] and [1] are per-end amounts. LateUpdate turns them into emitted particles
        // and keeps only the fractional remainder.
        labObj.intDates.Add(0);

        labObj.floatDates.Add(0);
        labObj.floatDates.Add(0);
        labObj.floatDates.Add(0);
        labObj.floatDates.Add(0);

        // vector3Dates[0] and [1] store the ends' local positions; [2] and [3] store the two shape
        // scales, for mlType C only. LateUpdate refreshes them and Start restores from them, so
        // indices 2 and 3 must never be read for type B.
        labObj.vector3Dates.Add(linkToCenter1.transform.localPosition);
        labObj.vector3Dates.Add(linkToCenter2.transform.localPosition);
        if (mlType == "C")
        {
            labObj.vector3Dates.Add(shapesH.transform.localScale);
            labObj.vector3Dates.Add(shapesV.transform.localScale);
        }

        Lab3D.labObjs.Add(labObj);
    }

    /// <summary>
    /// Moves the particles of one end's system to respect the container otherLabobj. Each particle
    /// is taken into the container's local frame and pushed radially away from the emitter in x-z
    /// by 0.01 times the frame time. It is then removed, clamped to the container profile, or left
    /// where the push put it, and all particles are written back. HRStep rows hold a height in
    /// column 0 and a radius in column 1; the lookups assume the heights rise with the row.
    /// </summary>
    void QiPaoXiuZhengDG(ParticleSystem ps, LabObjectChem otherLabobj)
    {
        Vector3 posTemp, psPosTemp;
        ParticleSystem.Particle[] parProsTemp;
        int particleNumTemp;

        Vector3 _pTemp;
        float qingdaoCenterHDeg;
        float gTemp, hTemp, iTemp, jTemp, lTemp, nTemp, oTemp, rTemp, sTemp, xDiffTemp, zDiffTemp;
        bool isCrash;

        // Emitter position in the container's frame; the radial push is measured from this point.
        psPosTemp = otherLabobj.gmeObj.transform.InverseTransformPoint(ps.transform.position);

        // GetParticles returns how many particles it copied. That count bounds the loop and is
        // passed to SetParticles.
        parProsTemp = new ParticleSystem.Particle[ps.particleCount];
        particleNumTemp = ps.GetParticles(parProsTemp);

        // Two layouts. When isDaoZhi is true, the cut is a horizontal plane below the particles
        // and the last HRStep row caps them from above. Otherwise the cut is a plane tilted by
        // oldQingDaoDeg and the first HRStep row caps them from below.
        if (otherLabobj.labRongQi.isDaoZhi)
        {
            for (int i2 = 0; i2 < particleNumTemp; i2++)
            {
                posTemp = otherLabobj.gmeObj.transform.InverseTransformPoint(parProsTemp[i2].position);
                gTemp = posTemp.y;
                hTemp = posTemp.x;
                iTemp = posTemp.z;
                // Margin kept between particles and every boundary.
                lTemp = 0.0025f;

                // Polar push: a particle 0.02 from the emitter in a 0.02 s frame moves out to
                // 0.0202, keeping the angle that Math3D.XYToRad gives.
                xDiffTemp = hTemp - psPosTemp.x;
                zDiffTemp = iTemp - psPosTemp.z;
                nTemp = Mathf.Sqrt(xDiffTemp * xDiffTemp + zDiffTemp * zDiffTemp);
                oTemp = Math3D.XYToRad(xDiffTemp, zDiffTemp);
                nTemp += 0.01f * Time.deltaTime;
                hTemp = psPosTemp.x + nTemp * Mathf.Cos(oTemp);
                iTemp = psPosTemp.z + nTemp * Mathf.Sin(oTemp);

                isCrash = false;

                // A particle within the margin of the cut plane is parked at y 1000 with zero
                // remaining lifetime, which drops it from the system.
                if (gTemp - lTemp < otherLabobj.labRongQi.cutPlanePosition.y)
                {
                    parProsTemp[i2].position = new Vector3(0, 1000, 0);
                    parProsTemp[i2].remainingLifetime = 0;
                    isCrash = true;
                }
                else if (gTemp + lTemp > otherLabobj.labRongQi.HRStep[otherLabobj.labRongQi.HRCount - 1, 0])
                {
                    rTemp = Mathf.Sqrt(hTemp * hTemp + iTemp * iTemp);
                    sTemp = Math3D.XYToRad(hTemp, iTemp);
                    jTemp = otherLabobj.labRongQi.HRStep[otherLabobj.labRongQi.HRCount - 1, 1] - lTemp;
                    if (rTemp > jTemp)
                    {
                        _pTemp = new Vector3(jTemp * Mathf.Cos(sTemp), otherLabobj.labRongQi.HRStep[otherLabobj.labRongQi.HRCount - 1, 0] - lTemp, jTemp * Mathf.Sin(sTemp));
                    }
                    else
                    {
                        _pTemp = new Vector3(hTemp, otherLabobj.labRongQi.HRStep[otherLabobj.labRongQi.HRCount - 1, 0] - lTemp, iTemp);
                    }
                    parProsTemp[i2].position = otherLabobj.gmeObj.transform.TransformPoint(_pTemp);
                    isCrash = true;
                    parProsTemp[i2].velocity = new Vector3(parProsTemp[i2].velocity.x, 0, parProsTemp[i2].velocity.z);
                }
                else
                {
                    rTemp = Mathf.Sqrt(hTemp * hTemp + iTemp * iTemp);
                    sTemp = Math3D.XYToRad(hTemp, iTemp);

                    //液面修正
                    for (int j = 0; j < otherLabobj.labRongQi.HRCount - 1; j++)
                    {
                        // Interpolates the radius within the band that holds the particle's
                        // height. Example: rows (0, 0.02) and (0.1, 0.04) at height 0.025 give
                        // 0.02 + 0.25 × 0.02 = 0.025, and minus 0.0025 that is 0.0225. A particle
                        // at radius 0.03 is moved in to 0.0225 at the same angle. A height outside
                        // every band leaves the particle where the push put it.
                        if (gTemp >= otherLabobj.labRongQi.HRStep[j, 0] && gTemp < otherLabobj.labRongQi.HRStep[j + 1, 0])
                        {
                            jTemp = otherLabobj.labRongQi.HRStep[j, 1] + (1 - ((otherLabobj.labRongQi.HRStep[j + 1, 0] - gTemp) / (otherLabobj.labRongQi.HRStep[j + 1, 0] - otherLabobj.labRongQi.HRStep[j, 0]))) * (otherLabobj.labRongQi.HRStep[j + 1, 1] - otherLabobj.labRongQi.HRStep[j, 1]) - lTemp;
                            if (rTemp > jTemp)
                            {
                                _pTemp = new Vector3(jTemp * Mathf.Cos(sTemp), gTemp, jTemp * Mathf.Sin(sTemp));
                                parProsTemp[i2].position = otherLabobj.gmeObj.transform.TransformPoint(_pTemp);
                                isCrash = true;
                            }
                            break;
                        }
                    }
                }

                // A particle that hit nothing keeps its pushed x and z at its own height.
                if (!isCrash)
                {
                    parProsTemp[i2].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(hTemp, gTemp, iTemp));
                }
            }
        }
        else
        {
            // Tilt angle, converted from degrees to radians once for all particles.
            qingdaoCenterHDeg = otherLabobj.labRongQi.oldQingDaoDeg * Mathf.Deg2Rad;

            for (int i2 = 0; i2 < particleNumTemp; i2++)
            {
                posTemp = otherLabobj.gmeObj.transform.InverseTransformPoint(parProsTemp[i2].position);
                gTemp = posTemp.y;
                hTemp = posTemp.x;
                iTemp = posTemp.z;
                lTemp = 0.0025f;

                xDiffTemp = hTemp - psPosTemp.x;
                zDiffTemp = iTemp - psPosTemp.z;
                nTemp = Mathf.Sqrt(xDiffTemp * xDiffTemp + zDiffTemp * zDiffTemp);
                oTemp = Math3D.XYToRad(xDiffTemp, zDiffTemp);
                nTemp += 0.01f * Time.deltaTime;
                hTemp = psPosTemp.x + nTemp * Mathf.Cos(oTemp);
                iTemp = psPosTemp.z + nTemp * Mathf.Sin(oTemp);

                isCrash = false;

                // Plane test: the particle's x and y are projected on the tilt direction and
                // compared with the projection of the cut point, less the margin. With zero tilt
                // this reduces to y > cutPlanePosition.y - 0.0025, so in this layout particles
                // past the cut on the upper side are removed.
                if (hTemp * Mathf.Sin(qingdaoCenterHDeg) + gTemp * Mathf.Cos(qingdaoCenterHDeg) > -lTemp + otherLabobj.labRongQi.cutPlanePosition.y * Mathf.Cos(qingdaoCenterHDeg) + otherLabobj.labRongQi.cutPlanePosition.x * Mathf.Sin(qingdaoCenterHDeg))
                {
                    parProsTemp[i2].position = new Vector3(0, 1000, 0);
                    parProsTemp[i2].remainingLifetime = 0;
                    isCrash = true;
                }
                else if (gTemp < otherLabobj.labRongQi.HRStep[0, 0] + lTemp)
                {
                    rTemp = Mathf.Sqrt(hTemp * hTemp + iTemp * iTemp);
                    sTemp = Math3D.XYToRad(hTemp, iTemp);
                    jTemp = otherLabobj.labRongQi.HRStep[0, 1] - lTemp;
                    if (rTemp > jTemp)
                    {
                        _pTemp = new Vector3(jTemp * Mathf.Cos(sTemp), otherLabobj.labRongQi.HRStep[0, 0] + lTemp, jTemp * Mathf.Sin(sTemp));
                    }
                    else
                    {
                        _pTemp = new Vector3(hTemp, otherLabobj.labRongQi.HRStep[0, 0] + lTemp, iTemp);
                    }
                    parProsTemp[i2].position = otherLabobj.gmeObj.transform.TransformPoint(_pTemp);
                    isCrash = true;
                    parProsTemp[i2].velocity = new Vector3(parProsTemp[i2].velocity.x, 0, parProsTemp[i2].velocity.z);
                }
                else
                {
                    rTemp = Mathf.Sqrt(hTemp * hTemp + iTemp * iTemp);
                    sTemp = Math3D.XYToRad(hTemp, iTemp);

                    //液面修正
                    for (int j = 0; j < otherLabobj.labRongQi.HRCount - 1; j++)
                    {
                        // Same band interpolation as in the isDaoZhi case: a particle outside the
                        // interpolated radius, less the margin, is pulled in to it.
                        if (gTemp >= otherLabobj.labRongQi.HRStep[j, 0] && gTemp < otherLabobj.labRongQi.HRStep[j + 1, 0])
                        {
                            jTemp = otherLabobj.labRongQi.HRStep[j, 1] + (1 - ((otherLabobj.labRongQi.HRStep[j + 1, 0] - gTemp) / (otherLabobj.labRongQi.HRStep[j + 1, 0] - otherLabobj.labRongQi.HRStep[j, 0]))) * (otherLabobj.labRongQi.HRStep[j + 1, 1] - otherLabobj.labRongQi.HRStep[j, 1]) - lTemp;
                            if (rTemp > jTemp)
                            {
                                _pTemp = new Vector3(jTemp * Mathf.Cos(sTemp), gTemp, jTemp * Mathf.Sin(sTemp));
                                parProsTemp[i2].position = otherLabobj.gmeObj.transform.TransformPoint(_pTemp);
                                isCrash = true;
                            }
                            break;
                        }
                    }
                }

                if (!isCrash)
                {
                    parProsTemp[i2].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(hTemp, gTemp, iTemp));
                }
            }
        }

        // Writes back the same count that was read, including the parked particles.
        ps.SetParticles(parProsTemp, particleNumTemp);
    }

    /// <summary>
    /// Does the same job for an end linked to an object named ShuiCao, using a fixed box in that
    /// object's local frame instead of a profile table. Particles above y 0.056 are removed. The
    /// rest get the same radial push and are clamped inside x ±0.092, z ±0.063 and y ≥ 0.005, with
    /// each bound moved inward by the 0.0025 margin.
    /// </summary>
    void QiPaoXiuZhengDGInShuiCao(ParticleSystem ps, LabObject otherLabObj)
    {
        Vector3 posTemp, psPosTemp;
        ParticleSystem.Particle[] parProsTemp;
        int particleNumTemp, i;

        float xTemp, yTemp, zTemp;
        float hTemp, jTemp, lTemp, xDiffTemp, zDiffTemp;

        psPosTemp = otherLabObj.gmeObj.transform.InverseTransformPoint(ps.transform.position);
        parProsTemp = new ParticleSystem.Particle[ps.particleCount];
        particleNumTemp = ps.GetParticles(parProsTemp);

        for (i = 0; i < particleNumTemp; i++)
        {
            posTemp = otherLabObj.gmeObj.transform.InverseTransformPoint(parProsTemp[i].position);

            yTemp = posTemp.y;
            xTemp = posTemp.x;
            zTemp = posTemp.z;

            hTemp = 0.0025f;

            xDiffTemp = xTemp - psPosTemp.x;
            zDiffTemp = zTemp - psPosTemp.z;
            jTemp = Mathf.Sqrt(xDiffTemp * xDiffTemp + zDiffTemp * zDiffTemp);
            lTemp = Math3D.XYToRad(xDiffTemp, zDiffTemp);
            jTemp += 0.01f * Time.deltaTime;
            xTemp = psPosTemp.x + jTemp * Mathf.Cos(lTemp);
            zTemp = psPosTemp.z + jTemp * Mathf.Sin(lTemp);

            if (yTemp > 0.056f)
            {
                parProsTemp[i].position = new Vector3(0, 1000, 0);
                parProsTemp[i].remainingLifetime = 0;
            }
            else
            {
                // Only values past a bound are replaced, by the bound less the margin. So x = -0.1
                // becomes -0.0895, while x = -0.091 is kept even though it lies inside the margin.
                if (xTemp < -0.092f)
                {
                    xTemp = -0.092f + hTemp;
                }
                else if (xTemp > 0.092f)
                {
                    xTemp = 0.092f - hTemp;
                }

                // The floor is 0.0075 once the margin is added.
                if (yTemp < 0.005f + hTemp)
                {
                    yTemp = 0.005f + hTemp;
                }

                if (zTemp < -0.063f)
                {
                    zTemp = -0.063f + hTemp;
                }
                else if (zTemp > 0.063f)
                {
                    zTemp = 0.063f - hTemp;
                }

                // Equal only when the floor clamp above assigned the value, so vertical velocity
                // is cleared just for particles resting on the floor.
                if (yTemp == 0.005f + hTemp)
                {
                    parProsTemp[i].velocity = new Vector3(parProsTemp[i].velocity.x, 0, parProsTemp[i].velocity.z);
                }

                parProsTemp[i].position = otherLabObj.gmeObj.transform.TransformPoint(new Vector3(xTemp, yTemp, zTemp));
            }
        }

        ps.SetParticles(parProsTemp, particleNumTemp);
    }

    /// <summary>
    /// Runs after every Update of the frame. It saves the current shape into vector3Dates and sets
    /// both emitters' start speed from the tube's angle. Then, for each ChemCommon.logicDaoGuans
    /// entry that names this object at either end, it drives the matching end's particle system
    /// from the object at the other end of that entry.
    /// </summary>
    void LateUpdate()
    {
        float radTemp;
        ParticleSystem psTemp;
        ParticleSystem.EmissionModule emTemp;
        LabObjectChem labObjChemTemp;
        float tijiTemp, countTemp;
        int emitNum, datesIndex;

        // Kept in step with the live transforms every frame so that Start can restore them.
        // Indices 2 and 3 exist only for mlType C.
        labObj.vector3Dates[0] = linkToCenter1.transform.localPosition;
        labObj.vector3Dates[1] = linkToCenter2.transform.localPosition;
        if (mlType == "C")
        {
            labObj.vector3Dates[2] = shapesH.transform.localScale;
            labObj.vector3Dates[3] = shapesV.transform.localScale;
        }

        // Start speed is -0.05 times the sine of the angle that Math3D.XYToRad gives for the x-y
        // offset from emitter 2 to emitter 1. An angle of π/2 gives -0.05 and an angle of 0 gives
        // 0; both systems get the same value.
        radTemp = Math3D.XYToRad(gmeParticleQiPaoTypeC1.transform.position.x - gmeParticleQiPaoTypeC2.transform.position.x, gmeParticleQiPaoTypeC1.transform.position.y - gmeParticleQiPaoTypeC2.transform.position.y);
        psQiPaoTypeC1.startSpeed = -0.05f * Mathf.Sin(radTemp);
        psQiPaoTypeC2.startSpeed = -0.05f * Mathf.Sin(radTemp);

        // An entry may name this object as daoGuan1, daoGuan2 or both, and each side is handled on
        // its own. A LinkNO of 1 selects end 1's system and floatDates[0]; any other value selects
        // end 2's system and floatDates[1].
        foreach (ChemCommon.LogicDaoGuan logicDaoGuan in ChemCommon.logicDaoGuans)
        {
            if (logicDaoGuan.daoGuan1 == labObj)
            {
                labObjChemTemp = logicDaoGuan.labObj1 as LabObjectChem;
                if (logicDaoGuan.daoGuan1LinkNO == 1)
                {
                    psTemp = psQiPaoTypeC1;
                    emTemp = emQiPaoTypeC1;
                    datesIndex = 0;
                }
                else
                {
                    psTemp = psQiPaoTypeC2;
                    emTemp = emQiPaoTypeC2;
                    datesIndex = 1;
                }

                // Three cases for the other end: a LabObjectChem container; another non-null
                // object, of which only those named ShuiCao are handled; or no object, which stops
                // and clears the system.
                if (labObjChemTemp != null)
                {
                    // Emission and particle correction run only while Lab3D.iEditStation is 1. Any
                    // other value pauses the system, so its particles hold still.
                    if (Lab3D.iEditStation == 1)
                    {
                        if (logicDaoGuan.isUnderLiquid1)
                        {
                            // Only a container whose all_yeti_tiji is above 0.1 emits; otherwise
                            // the system is stopped and cleared.
                            if (labObjChemTemp.chemContainer.all_yeti_tiji > 0.1f)
                            {
                                // The stored amount is scaled by the container's wenduK over
                                // Lab3D.standardT and divided by its fPa over Lab3D.standardAP.
                                // The result is divided by 0.06544985 to give a particle count.
                                // Example with both ratios at 1 and 0.2 stored: the count is
                                // 3.0558, three particles are emitted, and the stored value
                                // becomes 0.2 × 0.0558 / 3.0558 ≈ 0.00365, the unspent fraction.
                                tijiTemp = labObj.floatDates[datesIndex];
                                tijiTemp = tijiTemp * (labObjChemTemp.chemContainer.wenduK / Lab3D.standardT) / (labObjChemTemp.chemContainer.fPa / Lab3D.standardAP);
                                countTemp = tijiTemp / 0.06544985f;
                                emitNum = (int)countTemp;
                                if (countTemp > 1f)
                                {
                                    labObj.floatDates[datesIndex] = labObj.floatDates[datesIndex] * (countTemp - emitNum) / countTemp;
                                    // At most six particles per end per frame.
                                    if (emitNum > 6)
                                    {
                                        emitNum = 6;
                                    }
                                    // Adds the emitted count to the shared Math3D.intVar1 counter.
                                    Math3D.intVar1 += emitNum;
                                    psTemp.Emit(emitNum);
                                }
                                // With the rate at 0, Emit is the only source of particles. Play
                                // keeps the simulation advancing, so the correction below has live
                                // particles to move.
                                emTemp.rate = new ParticleSystem.MinMaxCurve(0f);
                                psTemp.Play();
                                QiPaoXiuZhengDG(psTemp, labObjChemTemp);
                            }
                            else
                            {
                                psTemp.Stop();
                                psTemp.Clear();
                            }
                        }
                        else
                        {
                            // Not under liquid: Stop ends emission but, unlike the low-volume
                            // case, keeps the existing particles and still corrects them.
                            psTemp.Stop();
                            QiPaoXiuZhengDG(psTemp, labObjChemTemp);
                        }
                    }
                    else
                    {
                        psTemp.Pause();
                    }
                }
                else if (logicDaoGuan.labObj1 != null)
                {
                    if (logicDaoGuan.labObj1.name.StartsWith("ShuiCao"))
                    {
                        if (Lab3D.iEditStation != 1)
                        {
                            psTemp.Pause();
                        }
                        else
                        {
                            // Same accumulation as in the container case, but scaled only by
                            // Lab3D.environmentT over Lab3D.standardT, with no pressure term.
                            tijiTemp = labObj.floatDates[datesIndex];
                            tijiTemp *= Lab3D.environmentT / Lab3D.standardT;
                            countTemp = tijiTemp / 0.06544985f;
                            emitNum = (int)countTemp;
                            if (countTemp > 1f)
                            {
                                labObj.floatDates[datesIndex] = labObj.floatDates[datesIndex] * (countTemp - emitNum) / countTemp;
                                if (emitNum > 6)
                                {
                                    emitNum = 6;
                                }
                                Math3D.intVar1 += emitNum;
                                psTemp.Emit(emitNum);
                            }
                            emTemp.rate = new ParticleSystem.MinMaxCurve(0f);
                            psTemp.Play();
                            QiPaoXiuZhengDGInShuiCao(psTemp, logicDaoGuan.labObj1);
                        }
                    }
                }
                else
                {
                    psTemp.Stop();
                    psTemp.Clear();
                }
            }

            // Mirrors the daoGuan1 block, using labObj2, daoGuan2LinkNO and isUnderLiquid2.
            if (logicDaoGuan.daoGuan2 == labObj)
            {
                labObjChemTemp = logicDaoGuan.labObj2 as LabObjectChem;
                if (logicDaoGuan.daoGuan2LinkNO == 1)
                {
                    psTemp = psQiPaoTypeC1;
                    emTemp = emQiPaoTypeC1;
                    datesIndex = 0;
                }
                else
                {
                    psTemp = psQiPaoTypeC2;
                    emTemp = emQiPaoTypeC2;
                    datesIndex = 1;
                }

                if (labObjChemTemp != null)
                {
                    if (Lab3D.iEditStation == 1)
                    {
                        if (logicDaoGuan.isUnderLiquid2)
                        {
                            if (labObjChemTemp.chemContainer.all_yeti_tiji > 0.1f)
                            {
                                tijiTemp = labObj.floatDates[datesIndex];
                                tijiTemp = tijiTemp * (labObjChemTemp.chemContainer.wenduK / Lab3D.standardT) / (labObjChemTemp.chemContainer.fPa / Lab3D.standardAP);
                                countTemp = tijiTemp / 0.06544985f;
                                emitNum = (int)countTemp;
                                if (countTemp > 1f)
                                {
                                    labObj.floatDates[datesIndex] = labObj.floatDates[datesIndex] * (countTemp - emitNum) / countTemp;
                                    if (emitNum > 6)
                                    {
                                        emitNum = 6;
                                    }
                                    psTemp.Emit(emitNum);
                                }
                                emTemp.rate = new ParticleSystem.MinMaxCurve(0f);
                                psTemp.Play();
                                QiPaoXiuZhengDG(psTemp, labObjChemTemp);
                            }
                            else
                            {
                                psTemp.Stop();
                                psTemp.Clear();
                            }
                        }
                        else
                        {
                            psTemp.Stop();
                            QiPaoXiuZhengDG(psTemp, labObjChemTemp);
                        }
                    }
                    else
                    {
                        psTemp.Pause();
                    }
                }
                else if (logicDaoGuan.labObj2 != null)
                {
                    if (logicDaoGuan.labObj2.name.StartsWith("ShuiCao"))
                    {
                        if (Lab3D.iEditStation != 1)
                        {
                            psTemp.Pause();
                        }
                        else
                        {
                            tijiTemp = labObj.floatDates[datesIndex];
                            tijiTemp *= Lab3D.environmentT / Lab3D.standardT;
                            countTemp = tijiTemp / 0.06544985f;
                            emitNum = (int)countTemp;
                            if (countTemp > 1f)
                            {
                                labObj.floatDates[datesIndex] = labObj.floatDates[datesIndex] * (countTemp - emitNum) / countTemp;
                                if (emitNum > 6)
                                {
                                    emitNum = 6;
                                }
                                psTemp.Emit(emitNum);
                            }
                            emTemp.rate = new ParticleSystem.MinMaxCurve(0f);
                            psTemp.Play();
                            QiPaoXiuZhengDGInShuiCao(psTemp, logicDaoGuan.labObj2);
                        }
                    }
                }
                else
                {
                    psTemp.Stop();
                    psTemp.Clear();
                }
            }
        }
    }



    // Start is called before the first frame update
    void Start()
    {
        // Restores the transform captured in Awake. Rotation is reset to identity before
        // eulerAngles0 is applied in a single Rotate call.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // End positions, and for mlType C the shape scales, come back from vector3Dates, which
        // LateUpdate keeps current.
        linkToCenter1.transform.localPosition = labObj.vector3Dates[0];
        linkToCenter2.transform.localPosition = labObj.vector3Dates[1];

        if (mlType == "C")
        {
            shapesH.transform.localScale = labObj.vector3Dates[2];
            shapesV.transform.localScale = labObj.vector3Dates[3];
        }

        // Applies the gravity and kinematic flags only when labObj is marked as having a
        // Rigidbody; Awake sets that flag to false.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // Minimum root height is 0.05 for RuanGuanSSP, whose ends sit 0.05 above and below the
        // root, and 0.005 for the other forms.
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

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Runs one Update at once, so the shapes, link properties and emitter positions match the
        // restored transforms before the first frame.
        Update();
    }

    // Update is called once per frame
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        // Per-frame shape logic. It adjusts the Rigidbody while the root is dragged and rebuilds
        // the straight (B) or L-shaped (C) geometry from the end positions. It then toggles
        // renderers and runs the link property updates twice, once before and once after
        // Lab3D.UpdateLinkTos and UpdateTransFormForLink, so linked objects and this object settle
        // within the same frame.
        Vector3 pTemp1, pTemp2, offsetTemp, posMainOld;
        float distTemp, radTemp, deg;
        float width, height;
        Lab3D.LinkToProperty pTempL2;

        // While the root is on layer LAYERXXYZ and Lab3D.mouseState is DOWN, gravity is off and
        // the body sleeps with zero velocity. Otherwise the labObj flags return and only the
        // vertical velocity is kept.
        if (gmeObjMain.layer == LayerMask.NameToLayer("LAYERXXYZ") && Lab3D.mouseState == MouseState.DOWN)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }

        if (mlType == "B")
        {
            // An outgoing HV link switches both end drag controls to type 2; without one they go
            // back to type 1.
            if (Lab3D.FindLinkedToByType(labObj, "HV") != null)
            {
                Lab3D.FindTCByGameObject(linkToCenter1).type = 2;
                Lab3D.FindTCByGameObject(linkToCenter2).type = 2;
            }
            else
            {
                if (Lab3D.FindTCByGameObject(linkToCenter1) != null)
                {
                    Lab3D.FindTCByGameObject(linkToCenter1).type = 1;
                }
                if (Lab3D.FindTCByGameObject(linkToCenter2) != null)
                {
                    Lab3D.FindTCByGameObject(linkToCenter2).type = 1;
                }
            }

            // Keeps the ends at or above y 0.005. A dragged end is lifted directly; when the root
            // itself is dragged, the whole object rises by the lower end's shortfall. Only the
            // first matching case applies in a frame.
            if (linkToCenter1.layer == LayerMask.NameToLayer("LAYERXXYZ") && Lab3D.mouseState == MouseState.DOWN && linkToCenter1.transform.position.y < 0.005f)
            {
                linkToCenter1.transform.position = new Vector3(linkToCenter1.transform.position.x, 0.005f, linkToCenter1.transform.position.z);
            }
            else if (linkToCenter2.layer == LayerMask.NameToLayer("LAYERXXYZ") && Lab3D.mouseState == MouseState.DOWN && linkToCenter2.transform.position.y < 0.005f)
            {
                linkToCenter2.transform.position = new Vector3(linkToCenter2.transform.position.x, 0.005f, linkToCenter2.transform.position.z);
            }
            else if ((linkToCenter1.transform.position.y <= 0.005f || linkToCenter2.transform.position.y <= 0.005f) && gmeObjMain.layer == LayerMask.NameToLayer("LAYERXXYZ") && Lab3D.mouseState == MouseState.DOWN)
            {
                if (linkToCenter1.transform.position.y < linkToCenter2.transform.position.y)
                {
                    gmeObjMain.transform.position += new Vector3(0, -linkToCenter1.transform.position.y + 0.005f, 0);
                }
                else
                {
                    gmeObjMain.transform.position += new Vector3(0, -linkToCenter2.transform.position.y + 0.005f, 0);
                }
            }

            // Length has a floor of 0.03.
            distTemp = Vector3.Distance(linkToCenter1.transform.position, linkToCenter2.transform.position);
            if (distTemp < 0.03f)
            {
                distTemp = 0.03f;
            }

            // Angle in degrees of the line from end 2 toward end 1, using Math3D.XYToRad and
            // 57.295776 degrees per radian.
            radTemp = Math3D.XYToRad(linkToCenter1.transform.position.x - linkToCenter2.transform.position.x, linkToCenter1.transform.position.y - linkToCenter2.transform.position.y);
            deg = 57.295776f * radTemp;

            // When either end is free, an angle within 3 degrees of a right angle snaps to it, so
            // 88.5 becomes 90 and 358 becomes 0.
            if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "LinkToCenter1") == null || Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "LinkToCenter2") == null)
            {
                if (Mathf.Abs(deg - 0f) < 3f)
                {
                    deg = 0f;
                }
                else if (Mathf.Abs(deg - 90f) < 3f)
                {
                    deg = 90f;
                }
                else if (Mathf.Abs(deg - 180f) < 3f)
                {
                    deg = 180f;
                }
                else if (Mathf.Abs(deg - 270f) < 3f)
                {
                    deg = 270f;
                }
                else if (Mathf.Abs(deg - 360f) < 3f)
                {
                    deg = 0f;
                }
            }

            // The snapped angle converted back to radians, for placing the dragged end.
            radTemp = deg / 180f * Mathf.PI;

            // The horizontal shape is stretched to length × 100 and turned to the snapped angle; a
            // length of 0.12 gives scale x 12.
            shapesH.transform.localScale = new Vector3(distTemp * 100, 1, 1);
            shapesH.transform.rotation = Quaternion.identity;
            shapesH.transform.Rotate(0, 0, deg);

            // A dragged end is placed again at the clamped length along the snapped angle from the
            // other end. This is skipped when something is linked through LINKNRBQDCX (for end 1)
            // or LINKNSBQDCX (for end 2).
            if (linkToCenter1.layer == LayerMask.NameToLayer("LAYERXXYZ") && Lab3D.mouseState == MouseState.DOWN && Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "LINKNRBQDCX") == null)
            {
                linkToCenter1.transform.position = new Vector3(linkToCenter2.transform.position.x + distTemp * Mathf.Cos(radTemp), linkToCenter2.transform.position.y + distTemp * Mathf.Sin(radTemp), linkToCenter1.transform.position.z);
            }
            else if (linkToCenter2.layer == LayerMask.NameToLayer("LAYERXXYZ") && Lab3D.mouseState == MouseState.DOWN && Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "LINKNSBQDCX") == null)
            {
                linkToCenter2.transform.position = new Vector3(linkToCenter1.transform.position.x - distTemp * Mathf.Cos(radTemp), linkToCenter1.transform.position.y - distTemp * Mathf.Sin(radTemp), linkToCenter2.transform.position.z);
            }

            // Centres the shape on the midpoint of the two ends, at end 2's z.
            shapesH.transform.position = new Vector3(
                (linkToCenter1.transform.position.x + linkToCenter2.transform.position.x) / 2,
                (linkToCenter1.transform.position.y + linkToCenter2.transform.position.y) / 2,
                linkToCenter2.transform.position.z);

            // Recentring keeps the root at the shape's centre. The shape's local offset is taken
            // off both ends and added to the root, so the ends keep their world place. HV links
            // shift their relativePosition by the same offset, so whatever holds the object stays
            // put. The ends are turned to the angle minus 90 and their local z is cleared. This
            // always runs on the first Update.
            if (isFirstUpdate || Mathf.Abs(shapesH.transform.localPosition.x) > 1e-5 || Mathf.Abs(shapesH.transform.localPosition.y) > 1e-5)
            {
                offsetTemp = shapesH.transform.localPosition;
                linkToCenter1.transform.localPosition -= offsetTemp;
                linkToCenter2.transform.localPosition -= offsetTemp;

                linkToCenter1.transform.rotation = Quaternion.identity;
                linkToCenter1.transform.Rotate(0, 0, deg - 90);
                linkToCenter2.transform.rotation = Quaternion.identity;
                linkToCenter2.transform.Rotate(0, 0, deg - 90);

                gmeObjMain.transform.position += offsetTemp;
                shapesH.transform.localPosition = Vector3.zero;

                linkToCenter1.transform.localPosition = new Vector3(linkToCenter1.transform.localPosition.x, linkToCenter1.transform.localPosition.y, 0);
                linkToCenter2.transform.localPosition = new Vector3(linkToCenter2.transform.localPosition.x, linkToCenter2.transform.localPosition.y, 0);

                for (int t = 0; t < labObj.linkedTos.Count; t++)
                {
                    if (labObj.linkedTos[t].linkToProperty.linkType == "HV")
                    {
                        labObj.linkedTos[t].relativePosition += offsetTemp;
                    }
                }
            }

            // Only a vertical tube, with end x values within 1e-5 of each other, enables the HV
            // link. The link's y range then spans the two ends' local heights, from the lower end
            // to the upper one.
            if (Mathf.Abs(linkToCenter1.transform.position.x - linkToCenter2.transform.position.x) < 1e-5)
            {
                pTempL2 = Lab3D.FindLinkedToPropertyByType(labObj, "HV");
                pTempL2.isEnable = true;
                if (linkToCenter1.transform.position.y > linkToCenter2.transform.position.y)
                {
                    pTempL2.rangeMin.y = linkToCenter2.transform.localPosition.y;
                    pTempL2._rangeMin.y = linkToCenter2.transform.localPosition.y;
                    pTempL2.rangeMax.y = linkToCenter1.transform.localPosition.y;
                    pTempL2._rangeMax.y = linkToCenter1.transform.localPosition.y;
                }
                else
                {
                    pTempL2.rangeMin.y = linkToCenter1.transform.localPosition.y;
                    pTempL2._rangeMin.y = linkToCenter1.transform.localPosition.y;
                    pTempL2.rangeMax.y = linkToCenter2.transform.localPosition.y;
                    pTempL2._rangeMax.y = linkToCenter2.transform.localPosition.y;
                }
            }
            else
            {
                Lab3D.FindLinkedToPropertyByType(labObj, "HV").isEnable = false;
            }
        }
        else if (mlType == "C")
        {
            // L shape: the root sits at the corner, end 1 at local (width, 0, 0) and end 2 at
            // local (0, height, 0), with width = x1 - x2 and height = y2 - y1 in world terms.
            width = 0f;
            height = 0f;

            // Here only end 2's drag control switches with the HV link.
            if (Lab3D.FindLinkedToByType(labObj, "HV") != null)
            {
                Lab3D.FindTCByGameObject(linkToCenter2).type = 2;
            }
            else if (Lab3D.FindTCByGameObject(linkToCenter2) != null)
            {
                Lab3D.FindTCByGameObject(linkToCenter2).type = 1;
            }

            // Same 0.005 height floor as in type B, but these cases check only the layers, not the
            // mouse state.
            if (linkToCenter1.layer == LayerMask.NameToLayer("LAYERXXYZ") && linkToCenter1.transform.position.y < 0.005f)
            {
                linkToCenter1.transform.position = new Vector3(linkToCenter1.transform.position.x, 0.005f, linkToCenter1.transform.position.z);
            }
            else if (linkToCenter2.layer == LayerMask.NameToLayer("LAYERXXYZ") && linkToCenter2.transform.position.y < 0.005f)
            {
                linkToCenter2.transform.position = new Vector3(linkToCenter2.transform.position.x, 0.005f, linkToCenter2.transform.position.z);
            }
            else if (linkToCenter1.transform.position.y <= 0.005f || linkToCenter2.transform.position.y <= 0.005f)
            {
                if (linkToCenter1.transform.position.y < linkToCenter2.transform.position.y)
                {
                    gmeObjMain.transform.position += new Vector3(0, -linkToCenter1.transform.position.y + 0.005f, 0);
                }
                else
                {
                    gmeObjMain.transform.position += new Vector3(0, -linkToCenter2.transform.position.y + 0.005f, 0);
                }
            }

            // World positions before any reshaping. They are used to put the ends back when the
            // root moves in the small-height and small-width cases.
            pTemp1 = linkToCenter1.transform.position;
            pTemp2 = linkToCenter2.transform.position;

            if (linkToCenter1.layer == LayerMask.NameToLayer("LAYERXXYZ") && Lab3D.mouseState == MouseState.DOWN)
            {
                width = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                height = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;

                // Each arm keeps a magnitude of at least 0.03 and keeps its sign. Exactly zero
                // counts as negative, so 0.01 becomes 0.03 and 0 becomes -0.03.
                if (Mathf.Abs(width) < 0.03f)
                {
                    if (width > 0)
                    {
                        width = 0.03f;
                    }
                    else
                    {
                        width = -0.03f;
                    }
                }
                shapesH.transform.localScale = new Vector3(width * 100, 1, 1);

                // If the height is too small while end 1 is dragged, the root moves to y2 -
                // height, putting the corner 0.03 from end 2. Both ends are then put back at their
                // earlier world positions.
                if (Mathf.Abs(height) < 0.03f)
                {
                    if (height > 0)
                    {
                        height = 0.03f;
                    }
                    else
                    {
                        height = -0.03f;
                    }
                    shapesV.transform.localScale = new Vector3(1, height * 100, 1);
                    gmeObjMain.transform.position = new Vector3(gmeObjMain.transform.position.x, linkToCenter2.transform.position.y - height, gmeObjMain.transform.position.z);
                    linkToCenter1.transform.position = pTemp1;
                    linkToCenter2.transform.position = pTemp2;
                }
                else
                {
                    // Otherwise the root follows end 1's height, both ends are placed on their
                    // arms, and HV links shift by the root's movement.
                    shapesV.transform.localScale = new Vector3(1, height * 100, 1);
                    posMainOld = gmeObjMain.transform.position;
                    gmeObjMain.transform.position = new Vector3(gmeObjMain.transform.position.x, linkToCenter1.transform.position.y, gmeObjMain.transform.position.z);
                    linkToCenter1.transform.localPosition = new Vector3(width, 0, 0);
                    linkToCenter2.transform.localPosition = new Vector3(0, height, 0);

                    for (int t = 0; t < labObj.linkedTos.Count; t++)
                    {
                        if (labObj.linkedTos[t].linkToProperty.linkType == "HV")
                        {
                            labObj.linkedTos[t].relativePosition += gmeObjMain.transform.position - posMainOld;
                        }
                    }
                }
            }
            else if (linkToCenter2.layer == LayerMask.NameToLayer("LAYERXXYZ") && Lab3D.mouseState == MouseState.DOWN)
            {
                // Dragging end 2 mirrors the case above with the arms' roles swapped: the width is
                // clamped and the root shifts along x.
                width = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                height = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;

                if (Mathf.Abs(height) < 0.03f)
                {
                    if (height > 0)
                    {
                        height = 0.03f;
                    }
                    else
                    {
                        height = -0.03f;
                    }
                }
                shapesV.transform.localScale = new Vector3(1, height * 100, 1);

                if (Mathf.Abs(width) < 0.03f)
                {
                    if (width > 0)
                    {
                        width = 0.03f;
                    }
                    else
                    {
                        width = -0.03f;
                    }
                    shapesH.transform.localScale = new Vector3(width * 100, 1, 1);
                    gmeObjMain.transform.position = new Vector3(linkToCenter1.transform.position.x - width, linkToCenter1.transform.position.y, gmeObjMain.transform.position.z);
                    linkToCenter1.transform.position = pTemp1;
                    linkToCenter2.transform.position = pTemp2;
                }
                else
                {
                    shapesH.transform.localScale = new Vector3(width * 100, 1, 1);
                    gmeObjMain.transform.position = new Vector3(linkToCenter2.transform.position.x, gmeObjMain.transform.position.y, gmeObjMain.transform.position.z);
                    linkToCenter1.transform.localPosition = new Vector3(width, 0, 0);
                    linkToCenter2.transform.localPosition = new Vector3(0, height, 0);
                }
            }
            else
            {
                // With no end dragged, the ends are put back on the arms from the current shape
                // scales; a shapesH scale x of 5 places end 1 at local x 0.05. width and height
                // still take the world difference, for the sphereHalf choice below.
                width = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                height = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;
                linkToCenter1.transform.localPosition = new Vector3(shapesH.transform.localScale.x / 100f, 0, 0);
                linkToCenter2.transform.localPosition = new Vector3(0, shapesV.transform.localScale.y / 100f, 0);
            }

            // The HV range spans the vertical arm from the corner. A shapesV scale y of -5 gives a
            // y range of 0 to 0.05; a scale of 5 gives -0.05 to 0.
            foreach (Lab3D.LinkToProperty pTemp3 in labObj.linkToPropertys)
            {
                if (pTemp3.linkType == "HV")
                {
                    if (shapesV.transform.localScale.y < 0)
                    {
                        pTemp3.rangeMin.y = 0;
                        pTemp3.rangeMax.y = -shapesV.transform.localScale.y * 0.01f;
                        pTemp3._rangeMin.y = 0;
                        pTemp3._rangeMax.y = -shapesV.transform.localScale.y * 0.01f;
                    }
                    else
                    {
                        pTemp3.rangeMin.y = -shapesV.transform.localScale.y * 0.01f;
                        pTemp3.rangeMax.y = 0;
                        pTemp3._rangeMin.y = -shapesV.transform.localScale.y * 0.01f;
                        pTemp3._rangeMax.y = 0;
                    }
                }
            }

            // sphereHalf turns to match the corner's quadrant, chosen by the signs of width and
            // height. When either is zero, none of these cases applies and its rotation is left as
            // it was.
            if (width > 0 && height < 0)
            {
                sphereHalf.transform.rotation = Quaternion.identity;
                sphereHalf.transform.Rotate(-90, 0, 0);
            }
            else if (width > 0 && height > 0)
            {
                sphereHalf.transform.localRotation = Quaternion.identity;
                sphereHalf.transform.Rotate(90, 0, 0);
            }
            else if (width < 0 && height < 0)
            {
                sphereHalf.transform.rotation = Quaternion.identity;
                sphereHalf.transform.Rotate(0, 90, -90);
            }
            else if (width < 0 && height > 0)
            {
                sphereHalf.transform.localRotation = Quaternion.identity;
                sphereHalf.transform.Rotate(90, 180, 0);
            }
        }

        // Each end's cylinder and sphere show only while that end has an outgoing link. When the
        // end has only an incoming link, the cylinder shows alone.
        if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "LinkToCenter1") != null)
        {
            cylinder1.GetComponent<Renderer>().enabled = true;
            sphere1.GetComponent<Renderer>().enabled = true;
        }
        else
        {
            cylinder1.GetComponent<Renderer>().enabled = false;
            sphere1.GetComponent<Renderer>().enabled = false;
        }

        if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "LinkToCenter2") != null)
        {
            cylinder2.GetComponent<MeshRenderer>().enabled = true;
            sphere2.GetComponent<MeshRenderer>().enabled = true;
        }
        else
        {
            cylinder2.GetComponent<MeshRenderer>().enabled = false;
            sphere2.GetComponent<MeshRenderer>().enabled = false;
        }

        if (Lab3D.FindLinkedByByLinkNameSW(labObj, "LinkToCenter1") != null)
        {
            cylinder1.GetComponent<Renderer>().enabled = true;
        }

        if (Lab3D.FindLinkedByByLinkNameSW(labObj, "LinkToCenter2") != null)
        {
            cylinder2.GetComponent<Renderer>().enabled = true;
        }

        // For mlType C, each cylinder switches between local y 0.667 and -0.667. For end 1 it
        // follows the sign of end 1's local x; for end 2 it follows the opposite sign of end 2's
        // local y.
        if (mlType == "C")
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

        // The shape meshes show when Lab3D.isAlwaysShowShadow is set or the root is on layer
        // LAYERXXYZ.
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("LAYERXXYZ"))
        {
            if (mlType == "B")
            {
                shapeH.GetComponent<MeshRenderer>().enabled = true;
            }
            else if (mlType == "C")
            {
                shapeH.GetComponent<MeshRenderer>().enabled = true;
                shapeV.GetComponent<MeshRenderer>().enabled = true;
            }
        }
        else
        {
            if (mlType == "B")
            {
                shapeH.GetComponent<MeshRenderer>().enabled = false;
            }
            else if (mlType == "C")
            {
                shapeH.GetComponent<MeshRenderer>().enabled = false;
                shapeV.GetComponent<MeshRenderer>().enabled = false;
            }
        }

        // Link order: publish the current positions, let Lab3D.UpdateLinkTos refresh the links,
        // let those links move the ends or root, run the two Lab3D position and velocity calls,
        // then publish again so the properties match the final positions.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // The emitters follow the ends every frame.
        gmeParticleQiPaoTypeC1.transform.localPosition = linkToCenter1.transform.localPosition;
        gmeParticleQiPaoTypeC2.transform.localPosition = linkToCenter2.transform.localPosition;

        isFirstUpdate = false;
    }


    /// <summary>
    /// 更新链过来的属性值
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        // Copies the end and root world positions into linkByPropertys[0] to [2]. Each end accepts
        // an incoming link only while it has no outgoing link of its own. Start and Update call
        // it, and it depends on the index order set in Awake.
        Lab3D.LinkByProperty pTemp;

        pTemp = labObj.linkByPropertys[0];
        pTemp.position = linkToCenter1.transform.position;
        pTemp = labObj.linkByPropertys[1];
        pTemp.position = linkToCenter2.transform.position;
        pTemp = labObj.linkByPropertys[2];
        pTemp.position = gameObject.transform.position;

        pTemp = labObj.linkByPropertys[0];
        pTemp.isEnable = true;
        pTemp = labObj.linkByPropertys[1];
        pTemp.isEnable = true;

        // Both ends are enabled at the start of every call and disabled again here, so the flags
        // never carry over from an earlier frame.
        foreach (Lab3D.LinkedTo pTemp1 in labObj.linkedTos)
        {
            if (pTemp1.linkToProperty.linkNameSW == "LinkToCenter1")
            {
                pTemp = labObj.linkByPropertys[0];
                pTemp.isEnable = false;
            }

            if (pTemp1.linkToProperty.linkNameSW == "LinkToCenter2")
            {
                pTemp = labObj.linkByPropertys[1];
                pTemp.isEnable = false;
            }
        }
    }

    /// <summary>
    /// 更新链出去的属性值
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        // Copies positions into linkToPropertys[0] to [3], with [0] and [3] at the root. It then
        // disables end links that clash with other links, first calling
        // Lab3D.RemoveLinkTosByLinkToProperty for each property it turns off.
        Lab3D.LinkToProperty pTemp;

        pTemp = labObj.linkToPropertys[0];
        pTemp.position = gmeObjMain.transform.position;
        pTemp = labObj.linkToPropertys[1];
        pTemp.position = linkToCenter1.transform.position;
        pTemp = labObj.linkToPropertys[2];
        pTemp.position = linkToCenter2.transform.position;
        pTemp = labObj.linkToPropertys[3];
        pTemp.position = gmeObjMain.transform.position;

        pTemp = labObj.linkToPropertys[1];
        pTemp.isEnable = true;
        pTemp = labObj.linkToPropertys[2];
        pTemp.isEnable = true;

        // An end that something is linked by cannot also link out.
        foreach (Lab3D.LinkedBy pTemp1 in labObj.linkedBys)
        {
            if (pTemp1.linkNameSW == "LinkToCenter1")
            {
                Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[1]);
                pTemp = labObj.linkToPropertys[1];
                pTemp.isEnable = false;
            }
            if (pTemp1.linkNameSW == "LinkToCenter2")
            {
                Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[2]);
                pTemp = labObj.linkToPropertys[2];
                pTemp.isEnable = false;
            }
        }

        // While an HV link is held, type B drops both end links, while type C drops only end 2, so
        // end 1 of an L shape can still link out.
        if (Lab3D.FindLinkedToByType(labObj, "HV") != null)
        {
            if (mlType == "B")
            {
                Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[1]);
                pTemp = labObj.linkToPropertys[1];
                pTemp.isEnable = false;

                Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[2]);
                pTemp = labObj.linkToPropertys[2];
                pTemp.isEnable = false;
            }
            else if (mlType == "C")
            {
                Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[2]);
                pTemp = labObj.linkToPropertys[2];
                pTemp.isEnable = false;
            }
        }
    }

    /// <summary>
    /// 能别人控制长度，形状
    /// </summary>
    public void UpdateTransFormForLink()
    {
        // Moves the root or the ends to follow the objects this one links to, using each link's
        // target position plus its relativePosition. An end linked on its own drags the whole
        // object; with both ends linked, each end is pinned and mlType C rebuilds its arms. A
        // linked end loses its collider and moves to layer LAYERJHLD.
        Vector3 pTemp1, pTemp2;
        Lab3D.LinkedTo pTemp6;
        float width, height;

        // No link is followed while the root is being dragged, and the colliders are left as they
        // are.
        if (gmeObjMain.layer == LayerMask.NameToLayer("LAYERXXYZ") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }

        // Colliders are re-enabled on every call and turned off again below for each end that is
        // still linked.
        linkToCenter1.GetComponent<Collider>().enabled = true;
        linkToCenter2.GetComponent<Collider>().enabled = true;

        foreach (Lab3D.LinkedTo pTemp5 in labObj.linkedTos)
        {
            if (pTemp5.linkToProperty.linkNameSW == "RuanGuan")
            {
                // An HV link places the root directly. A Free link takes only z from the object
                // found by guid and keeps x and y.
                if (pTemp5.linkType == "HV")
                {
                    labObj.gmeObj.transform.position = pTemp5.linkByProperty.position + pTemp5.relativePosition;
                }
                else if (pTemp5.linkType == "Free")
                {
                    if (Lab3D.FindLabObjectByGuid(pTemp5.guid) != null)
                    {
                        GameObject gmeSO = Lab3D.FindLabObjectByGuid(pTemp5.guid).gmeObj;
                        labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y,
                            gmeSO.transform.position.z);
                    }
                }
            }
            else if (pTemp5.linkToProperty.linkNameSW == "LinkToCenter1")
            {
                // Both ends linked: end 1 is pinned, and for type C the arms and root height are
                // rebuilt from the new width and height.
                if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "LinkToCenter2") != null)
                {
                    linkToCenter1.transform.position = pTemp5.linkByProperty.position + pTemp5.relativePosition;
                    if (mlType == "C")
                    {
                        width = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                        height = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;
                        shapesH.transform.localScale = new Vector3(width * 100, 1, 1);
                        shapesV.transform.localScale = new Vector3(1, height * 100, 1);
                        gmeObjMain.transform.position = new Vector3(gmeObjMain.transform.position.x, linkToCenter1.transform.position.y, gmeObjMain.transform.position.z);
                        linkToCenter2.transform.localPosition = new Vector3(0, height, 0);
                        linkToCenter1.transform.localPosition = new Vector3(width, 0, 0);
                    }
                }
                else if (mlType == "B")
                {
                    // Only end 1 linked, type B: the whole object shifts by the offset between end
                    // 1 and its target.
                    pTemp1 = linkToCenter1.transform.position;
                    pTemp2 = pTemp5.linkByProperty.position + pTemp5.relativePosition;
                    gmeObjMain.transform.position += pTemp2 - pTemp1;
                }
                else if (mlType == "C")
                {
                    // Type C held by an HV link: end 1 is pinned and the arms are rebuilt. The HV
                    // relativePosition is then reset to the root's new offset, so HV placement
                    // agrees with the moved root.
                    pTemp6 = Lab3D.FindLinkedToByType(labObj, "HV");
                    if (pTemp6 != null)
                    {
                        linkToCenter1.transform.position = pTemp5.linkByProperty.position + pTemp5.relativePosition;
                        width = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                        height = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;
                        shapesH.transform.localScale = new Vector3(width * 100, 1, 1);
                        shapesV.transform.localScale = new Vector3(1, height * 100, 1);
                        gmeObjMain.transform.position = new Vector3(gmeObjMain.transform.position.x, linkToCenter1.transform.position.y, gmeObjMain.transform.position.z);
                        linkToCenter2.transform.localPosition = new Vector3(0, height, 0);
                        pTemp6.relativePosition = gmeObjMain.transform.position - pTemp6.linkByProperty.position;
                    }
                    else
                    {
                        pTemp1 = linkToCenter1.transform.position;
                        pTemp2 = pTemp5.linkByProperty.position + pTemp5.relativePosition;
                        gmeObjMain.transform.position += pTemp2 - pTemp1;
                    }
                }

                // If this end was the one on LAYERXXYZ, Lab3D.isMouseCtrlButton is set before the
                // layer changes. Disabling the collider keeps raycasts from hitting the attached
                // end.
                if (linkToCenter1.layer == LayerMask.NameToLayer("LAYERXXYZ"))
                {
                    Lab3D.isMouseCtrlButton = true;
                }
                linkToCenter1.GetComponent<Collider>().enabled = false;
                linkToCenter1.layer = LayerMask.NameToLayer("LAYERJHLD");
            }
            else if (pTemp5.linkToProperty.linkNameSW == "LinkToCenter2")
            {
                // Mirrors end 1 along x: the root moves to end 2's x and end 1's arm is refitted.
                // With only end 2 linked, both types shift the whole object.
                if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "LinkToCenter1") != null)
                {
                    linkToCenter2.transform.position = pTemp5.linkByProperty.position + pTemp5.relativePosition;
                    if (mlType == "C")
                    {
                        width = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                        height = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;
                        shapesV.transform.localScale = new Vector3(1, height * 100, 1);
                        shapesH.transform.localScale = new Vector3(width * 100, 1, 1);
                        gmeObjMain.transform.position = new Vector3(linkToCenter2.transform.position.x, gmeObjMain.transform.position.y, gmeObjMain.transform.position.z);
                        linkToCenter1.transform.localPosition = new Vector3(width, 0, 0);
                    }
                }
                else
                {
                    pTemp1 = linkToCenter2.transform.position;
                    pTemp2 = pTemp5.linkByProperty.position + pTemp5.relativePosition;
                    gmeObjMain.transform.position += pTemp2 - pTemp1;
                }

                if (linkToCenter2.layer == LayerMask.NameToLayer("LAYERXXYZ"))
                {
                    Lab3D.isMouseCtrlButton = true;
                }
                linkToCenter2.GetComponent<Collider>().enabled = false;
                linkToCenter2.layer = LayerMask.NameToLayer("LAYERJHLD");
            }
        }
    }



}
