/*
 * Simulates a balance whose hengLiang part tilts by how much the two sides differ in mass. Awake
 * finds the child parts and registers drag controls for the body, luoMuLeft, luoMuRight and youMa.
 * It also registers a LabObject with two link points over the trays. Update sums the mass of
 * linked objects per side, adds the offset mass of luoMu and youMa to the right side, and redraws
 * hengLiang, the trays and ZhiZhen from angleS. FixedUpdate moves angleS toward a mass-driven
 * target as a damped spring. LateUpdate aligns z to a linked object and stores part positions and
 * angleS in labObj.floatDates, which Start reapplies.
 */
using System;
using UnityEngine;

public class _TuoPanTianPing_S : MonoBehaviour
{
    /// <summary>
    /// Child parts found by name prefix in Awake; later methods dereference them directly, so the
    /// prefab must contain each child.
    /// </summary>
    private GameObject gmeObjMain, hengLiang, luoMuLeft, luoMuRight, tuoPanLeft, panXinLeft;
    private GameObject tuoPanRight, panXinRight, youMa, diZuo, gmeNieZi, ZhiZhen;
    /// <summary>
    /// Normal ZhiZhen color, RGB 130/50/50; ZhiZhen turns red only while the left tray sits inside
    /// the level band tested at the end of Update.
    /// </summary>
    private Color _ZhiZ;
    private LabObject labObj;
    /// <summary>
    /// massLeft and massRight are rebuilt every Update; anglePH is the target angle in degrees,
    /// angleF the acceleration term, angleV the angular speed and angleS the shown angle, all
    /// advanced in FixedUpdate.
    /// </summary>
    public float massLeft, massRight, anglePH, angleF, angleV, angleS;

    void Awake()
    {
        Lab3D.TranslateControl tranCtrl;
        Lab3D.LinkByProperty linkByProperty;
        gmeObjMain = this.gameObject;
        // Appends the shared counter, then increments it, so each instance gets a distinct name.
        gmeObjMain.name = "TuoPanTianPing_S" + Lab3D.ObjNameNO++;

        // Type 1 control for the whole body, limited to the desk bounds inset by 0.15 on x and
        // 0.05 on z; Update later switches its rotate value depending on whether a TransForm link
        // exists.
        tranCtrl = new Lab3D.TranslateControl();
        tranCtrl.gameObject = gmeObjMain;
        tranCtrl.type = 1;
        tranCtrl.isCheckMinMax = true;
        tranCtrl.min = new Vector3(Lab3D.labScene.desktopMin.x + 0.15f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.05f);
        tranCtrl.max = new Vector3(Lab3D.labScene.desktopMax.x - 0.15f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.05f);
        tranCtrl.position = Vector3.zero;
        tranCtrl.rotate = new Vector3(90, 0, 0);
        Lab3D.tranCtrls.Add(tranCtrl);

        hengLiang = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "h4JgvIdh");
        luoMuLeft = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GtpOMapY");

        // luoMuLeft only slides along local x from -0.123 to -0.109; its default of -0.115 in
        // floatDates[0] is the point where it adds no mass.
        tranCtrl = new Lab3D.TranslateControl();
        tranCtrl.gameObject = luoMuLeft;
        tranCtrl.type = 3;
        tranCtrl.isCheckMinMax = false;
        tranCtrl.position = Vector3.zero;
        tranCtrl.rotate = new Vector3(90, 0, 0);
        tranCtrl.lineBegin = new Vector3(-0.123f, 0f, 0f);
        tranCtrl.lineEnd = new Vector3(-0.109f, 0f, 0f);
        Lab3D.tranCtrls.Add(tranCtrl);

        luoMuRight = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "6IEEV0lZ");

        // Mirror of the left control: luoMuRight slides from 0.109 to 0.123 and defaults to 0.115.
        tranCtrl = new Lab3D.TranslateControl();
        tranCtrl.gameObject = luoMuRight;
        tranCtrl.type = 3;
        tranCtrl.isCheckMinMax = false;
        tranCtrl.position = Vector3.zero;
        tranCtrl.rotate = new Vector3(90, 0, 0);
        tranCtrl.lineBegin = new Vector3(0.109f, 0f, 0f);
        tranCtrl.lineEnd = new Vector3(0.123f, 0f, 0f);
        Lab3D.tranCtrls.Add(tranCtrl);

        gmeNieZi = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "IEmsJ2OW");
        youMa = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "uqq1UBKv");

        // youMa slides along x from -0.0645 to 0.0848 at fixed y and z; these ends bound the snap
        // target in Update and give the 0.1493 span used to turn its position into mass.
        tranCtrl = new Lab3D.TranslateControl();
        tranCtrl.gameObject = youMa;
        tranCtrl.type = 3;
        tranCtrl.isCheckMinMax = false;
        tranCtrl.position = Vector3.zero;
        tranCtrl.rotate = new Vector3(90, 0, 0);
        tranCtrl.lineBegin = new Vector3(-0.0645f, -0.0021f, -0.0288f);
        tranCtrl.lineEnd = new Vector3(0.0848f, -0.0021f, -0.0288f);
        Lab3D.tranCtrls.Add(tranCtrl);

        diZuo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "pHQlyCrC");
        tuoPanLeft = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "2SKlc07Z");
        panXinLeft = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "vFqPA3hj");
        tuoPanRight = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "keOUPucq");
        panXinRight = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "PanXinRight");
        ZhiZhen = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "eP4RrmDI");
        _ZhiZ = new Color(130 / 255.0f, 50 / 255.0f, 50 / 255.0f, 255 / 255.0f);
        // Describes this object to Lab3D: kinematic, no gravity, no shadows, x and z limited to
        // ±0.6 and ±0.35, and two link points that other objects attach to.
        labObj = new LabObject();
        {
            labObj.gmeObj = gmeObjMain;
            labObj.name = gmeObjMain.name;
            labObj.parentName = "";
            labObj.prefabName = "TuoPanTianPing_S";
            labObj.type = "Cub";
            labObj.position0 = transform.position;
            labObj.eulerAngles0 = transform.eulerAngles;
            labObj.scale0 = transform.localScale;

            labObj.isCastShadows = false;
            labObj.isRigidbody = false;
            labObj.isUseGravity = false;
            labObj.isKinematic = true;
            labObj.limitPXType = 2;
            labObj.limitPYType = 1;
            labObj.limitPZType = 2;
            labObj.limitMinPosition = new Vector3(-0.6f, 0, -0.35f);
            labObj.limitMaxPosition = new Vector3(0.6f, 0, 0.35f);
            labObj.limitEXType = 1;
            labObj.limitEYType = 1;
            labObj.limitEZType = 1;
            labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

            // First link point, kept on panXinLeft by UpdateLinkByPropertys; Update adds the mass
            // of every object linked under this name to massLeft. Up to 30 links are allowed,
            // accepted within the given offset box.
            linkByProperty = new Lab3D.LinkByProperty();
            linkByProperty.linkType = "Object";
            linkByProperty.linkNameSW = "vFqPA3hj";
            linkByProperty.maxLinkCount = 30;
            linkByProperty.rangeMin = new Vector3(-0.05f, -0.03f, -0.05f);
            linkByProperty.rangeMax = new Vector3(0.05f, 0.02f, 0.05f);
            labObj.linkByPropertys.Add(linkByProperty);

            // Second link point, kept on panXinRight; objects linked under this name count toward
            // massRight.
            linkByProperty = new Lab3D.LinkByProperty();
            linkByProperty.linkType = "Object";
            linkByProperty.linkNameSW = "h4JgvIdh";
            linkByProperty.maxLinkCount = 30;
            linkByProperty.rangeMin = new Vector3(-0.05f, -0.03f, -0.05f);
            linkByProperty.rangeMax = new Vector3(0.05f, 0.02f, 0.05f);
            labObj.linkByPropertys.Add(linkByProperty);

            Lab3D.AddTCBoxA(labObj, "Cub");
            // floatDates keeps state in a fixed order: [0] luoMuLeft x, [1] luoMuRight x, [2]
            // youMa x, [3] angleS. These defaults make every offset term in Update zero, giving a
            // level, unloaded start.
            labObj.floatDates.Add(-0.115f);
            labObj.floatDates.Add(0.115f);
            labObj.floatDates.Add(-0.0645f);
            labObj.floatDates.Add(0f);

            // The menu is built with one entry in state 2 but stays disabled.
            labObj.isMenuEnable = false;
            labObj.labMenu = new LabMenu();
            labObj.labMenu.menuPosition = new Vector3(0f, 0f, 0f);
            labObj.labMenu.iCount = 1;
            labObj.labMenu.strMenu = new string[1];
            labObj.labMenu.strMenu[0] = "面朝窗外";
            labObj.labMenu.iMenuState = new int[1];
            labObj.labMenu.iMenuState[0] = 2;

            Lab3D.labObjs.Add(labObj);
        }
        // Starts from rest; Start then replaces angleS with floatDates[3].
        anglePH = 0;
        angleF = 0;
        angleV = 0;
        angleS = 0;
    }

    // Use this for initialization
    void Start()
    {
        // gmeNieZi stays hidden and shrunk until youMa is held.
        gmeNieZi.SetActive(false);
        gmeNieZi.transform.localScale = new Vector3(0.00001f, 0.00001f, 0.00001f);
        // Reapplies the initial transform stored in labObj, rotation rebuilt from identity.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        // Restores parts from floatDates so a stored luoMu, youMa and angle reappear.
        luoMuLeft.transform.localPosition = new Vector3(labObj.floatDates[0], 0, 0);
        luoMuRight.transform.localPosition = new Vector3(labObj.floatDates[1], 0, 0);
        youMa.transform.localPosition = new Vector3(labObj.floatDates[2], -0.0021f, -0.0288f);
        hengLiang.transform.localEulerAngles = new Vector3(0, 0, labObj.floatDates[3]);
        // Rotation is rebuilt from identity so only the stored z angle applies to hengLiang.
        hengLiang.transform.localRotation = Quaternion.identity;
        hengLiang.transform.Rotate(new Vector3(0, 0, labObj.floatDates[3]));
        angleS = labObj.floatDates[3];
        // tuoPanLeft sits 0.0943 left of the pivot along the rotated hengLiang: at angle a the
        // offset is (-0.0943 cos a, -0.0943 sin a), so a positive angle lowers the left side.
        // Example: a = 2° gives about (-0.0942, -0.0033).
        tuoPanLeft.transform.localPosition = hengLiang.transform.localPosition + new Vector3(-0.0943f * Mathf.Cos(Mathf.Deg2Rad * hengLiang.transform.localEulerAngles.z), -0.0943f * Mathf.Sin(Mathf.Deg2Rad * hengLiang.transform.localEulerAngles.z), 0);
        tuoPanLeft.transform.localRotation = Quaternion.identity;
        panXinLeft.transform.position = tuoPanLeft.transform.position + new Vector3(0f, 0.023f, 0f);
        // Mirror of the left side: a positive angle raises tuoPanRight.
        tuoPanRight.transform.localPosition = hengLiang.transform.localPosition + new Vector3(0.0943f * Mathf.Cos(Mathf.Deg2Rad * hengLiang.transform.localEulerAngles.z), 0.0943f * Mathf.Sin(Mathf.Deg2Rad * hengLiang.transform.localEulerAngles.z), 0);
        tuoPanRight.transform.localRotation = Quaternion.identity;
        panXinRight.transform.position = tuoPanRight.transform.position + new Vector3(-0.002f, 0.023f, 0f);
        // Link points must follow the moved trays before any link is evaluated.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    /// <summary>
    /// Integrates the angle in degrees as a damped spring. The step is skipped when angleS already
    /// matches the target, the masses agree within 0.00001 and the speed is below 0.01.
    /// </summary>
    void FixedUpdate()
    {
        if (Mathf.Abs(anglePH - angleS) < 0.001 && Mathf.Abs(massLeft - massRight) < 0.00001 && Mathf.Abs(angleV) < 0.01)
            return;
        // The target is 1 degree per 0.001 of mass difference, positive when the left side is
        // heavier.
        anglePH = (massLeft - massRight) / 0.001f;
        // Adds a direct mass term, a pull toward anglePH and damping on angleV. Example: a mass
        // difference of 0.002 with angleS and angleV at 0 gives anglePH = 2 and angleF = 0.2 + 1 =
        // 1.2. With fixedDeltaTime 0.02, angleV becomes 0.48 and angleS 0.192.
        angleF = ((massLeft - massRight) / 0.01f + (anglePH - angleS) / 2) - angleV / 6;
        angleV += angleF / 5.0f * Time.fixedDeltaTime * 100.0f;
        angleS += angleV / 5.0f * Time.fixedDeltaTime * 100.0f;
        // Clamps at ±6 degrees and zeroes the speed, so the angle rests at the limit instead of
        // pushing past it.
        if (angleS > 6)
        {
            angleS = 6;
            angleV = 0;
        }
        else if (angleS < -6)
        {
            angleS = -6;
            angleV = 0;
        }
    }

    /// <summary>
    /// Runs after Update: aligns z, refreshes link points, lets Lab3D apply links, then records
    /// state in floatDates.
    /// </summary>
    void LateUpdate()
    {
        Lab3D.LinkedTo linkedTo = null, linkedTo2 = null;
        // Held state: the object is on the Temporary layer while the mouse is down.
        if (gameObject.layer == LayerMask.NameToLayer("Temporary") && Lab3D.mouseState == MouseState.DOWN)
        {
            linkedTo = Lab3D.FindLinkedToByType(labObj, "TransForm");
            LabObject linkedLab = linkedTo != null ? Lab3D.FindLabObjectByGuid(linkedTo.guid) : null;
            // With an existing linked object, z is pinned to that object's z, which also becomes
            // the minimum z limit. Otherwise limits fall back to the desk bounds inset by 0.058 on
            // x and 0.055 on z.
            if (linkedLab != null)
            {
                labObj.limitPZType = 1;
                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.058f, Lab3D.labScene.desktopMin.y, linkedLab.gmeObj.transform.position.z);
                gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y,
                    linkedLab.gmeObj.transform.position.z);
            }
            else
            {
                labObj.limitPZType = 2;
                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.058f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.055f);
            }
            // While held, gravity is off and velocity cleared so the body does not drift.
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else
        {
            // Same alignment when not held, except that a link whose object cannot be found leaves
            // the limits as they were.
            linkedTo2 = Lab3D.FindLinkedToByType(labObj, "TransForm");
            if (linkedTo2 != null)
            {
                if (Lab3D.FindLabObjectByGuid(linkedTo2.guid) != null)
                {
                    labObj.limitPZType = 1;
                    labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.058f, Lab3D.labScene.desktopMin.y, Lab3D.FindLabObjectByGuid(linkedTo2.guid).gmeObj.transform.position.z);
                    gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y,
                        Lab3D.FindLabObjectByGuid(linkedTo2.guid).gmeObj.transform.position.z);
                }
            }
            else
            {
                labObj.limitPZType = 2;
                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.058f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.055f);
            }
            // Restores gravity from labObj and keeps only vertical velocity, so the body can
            // settle but not slide.
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0,
                    labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }
        // Link points are refreshed before and after the link update, because
        // UpdateTransFormForLink may move the object and the second pass must match its new
        // position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        // Writes state in the order Start reads it back.
        labObj.floatDates[0] = luoMuLeft.transform.localPosition.x;
        labObj.floatDates[1] = luoMuRight.transform.localPosition.x;
        labObj.floatDates[2] = youMa.transform.localPosition.x;
        labObj.floatDates[3] = angleS;
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    void Update()
    {
        float f;
        // Every translate control for this object gets rotate (90,0,0) while a TransForm link
        // exists and (0,0,0) otherwise.
        if (Lab3D.FindLinkedToByType(labObj, "TransForm") != null)
        {
            foreach (Lab3D.TranslateControl item in Lab3D.tranCtrls)
            {
                if (item.gameObject == this.gameObject)
                    item.rotate = new Vector3(90, 0, 0);
            }
        }
        else
        {
            foreach (Lab3D.TranslateControl item in Lab3D.tranCtrls)
            {
                if (item.gameObject == this.gameObject)
                    item.rotate = new Vector3(0, 0, 0);
            }
        }
        Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
        // While held, the body is non-kinematic, asleep and stopped; otherwise its labObj flags
        // return and only vertical velocity is kept.
        if (gmeObjMain.layer == LayerMask.NameToLayer("Temporary") && Lab3D.mouseState == MouseState.DOWN)
        {
            if (rb != null)
            {
                rb.useGravity = false;
                rb.isKinematic = false;
                rb.Sleep();
                rb.velocity = new Vector3(0, 0, 0);
            }
        }
        else if (rb != null)
        {
            rb.useGravity = labObj.isUseGravity;
            rb.isKinematic = labObj.isKinematic;
            rb.WakeUp();
            rb.velocity = new Vector3(0, rb.velocity.y, 0);
        }
        // Masses are rebuilt from zero each frame; a link whose object cannot be found is skipped.
        massLeft = 0;
        massRight = 0;
        foreach (Lab3D.LinkedBy item in labObj.linkedBys)
        {
            switch (item.linkNameSW)
            {
                case "vFqPA3hj":
                    if (Lab3D.FindLabObjectByGuid(item.linkByGuid) == null)
                        continue;
                    massLeft += Lab3D.FindLabObjectByGuid(item.linkByGuid).mass;
                    break;
                case "h4JgvIdh":
                    if (Lab3D.FindLabObjectByGuid(item.linkByGuid) == null)
                        continue;
                    massRight += Lab3D.FindLabObjectByGuid(item.linkByGuid).mass;
                    break;
                default:
                    break;
            }
        }
        // Each luoMu adds 0.002 to the right side per 0.007 of travel from its default, so moving
        // either toward +x adds mass. Example: luoMuLeft at -0.109 adds 0.006 / 0.007 × 0.002 ≈
        // 0.00171, and luoMuRight at 0.123 adds about 0.00229.
        massRight += (labObj.floatDates[0] - -0.115f) / 0.007f * 0.002f;
        massRight += (labObj.floatDates[1] - 0.115f) / 0.007f * 0.002f;
        // While youMa is held, gmeNieZi is shown at working scale; otherwise it is shrunk and
        // disabled.
        if (youMa.layer == LayerMask.NameToLayer("Temporary") && Lab3D.mouseState == MouseState.DOWN)
        {
            gmeNieZi.SetActive(true);
            gmeNieZi.transform.localScale = new Vector3(0.3030303f, 0.3030303f, 0.3030303f);
        }
        else
        {
            gmeNieZi.transform.localScale = new Vector3(0.00001f, 0.00001f, 0.00001f);
            gmeNieZi.SetActive(false);
            // Runs once on release: youMa still carries the Temporary layer, so it is moved to
            // layer 0 and the snap rules below apply.
            if (youMa.layer == LayerMask.NameToLayer("Temporary"))
            {
                youMa.layer = 0;
                ShowLine.IsResUse = true;
                // Only in this scene does youMa snap on release. With at most 0.001 on the left
                // side, it snaps to x = 0.01 when within 0.005 of it.
                if (Lab3D.currentSceneName == "S4WuTiJiaoHuiShiYan3")
                {
                    if (massLeft <= 0.001f)
                    {
                        if (Mathf.Abs(youMa.transform.localPosition.x - 0.01f) < 0.005f)
                            youMa.transform.localPosition = new Vector3(0.01f, youMa.transform.localPosition.y, youMa.transform.localPosition.z);
                    }
                    else
                    {
                        // f is the youMa x that balances the sides. massRight does not yet include
                        // youMa, whose share is (x + 0.0645) / 0.1493 × 0.01, and solving for
                        // equal masses gives f. Example: a difference of 0.005 gives f = 0.07465 -
                        // 0.0645 = 0.01015. youMa snaps there only when within 0.005 and strictly
                        // inside its travel.
                        f = (massLeft - massRight) * 100 * 0.1493f - 0.0645f;
                        if (f > -0.0645f && f < 0.0848f && Mathf.Abs(youMa.transform.localPosition.x - f) < 0.005f)
                            youMa.transform.localPosition = new Vector3(f, youMa.transform.localPosition.y, youMa.transform.localPosition.z);
                    }
                }
            }
        }
        // youMa adds from 0 at x = -0.0645 up to 0.01 at x = 0.0848.
        massRight += (labObj.floatDates[2] - -0.0645f) / 0.1493f * 0.01f;
        // Same rest test as FixedUpdate; while it holds, the parts keep their last pose.
        if (Mathf.Abs(anglePH - angleS) < 0.001 && Mathf.Abs(massLeft - massRight) < 0.00001 && Mathf.Abs(angleV) < 0.01)
            return;
        // Rebuilds hengLiang at pivot height 0.1035 with rotation angleS, then places the trays at
        // ±0.0943 along it as in Start.
        hengLiang.transform.localPosition = new Vector3(0f, 0.1035f, 0f);
        hengLiang.transform.localRotation = Quaternion.identity;
        hengLiang.transform.Rotate(0f, 0f, angleS);
        tuoPanLeft.transform.localPosition = hengLiang.transform.localPosition + new Vector3(-0.0943f * Mathf.Cos(Mathf.Deg2Rad * hengLiang.transform.localEulerAngles.z), -0.0943f * Mathf.Sin(Mathf.Deg2Rad * hengLiang.transform.localEulerAngles.z), 0);
        tuoPanLeft.transform.localRotation = Quaternion.identity;
        panXinLeft.transform.position = tuoPanLeft.transform.position + new Vector3(0f, 0.021f, 0f);
        tuoPanRight.transform.localPosition = hengLiang.transform.localPosition + new Vector3(0.0943f * Mathf.Cos(Mathf.Deg2Rad * hengLiang.transform.localEulerAngles.z), 0.0943f * Mathf.Sin(Mathf.Deg2Rad * hengLiang.transform.localEulerAngles.z), 0);
        tuoPanRight.transform.localRotation = Quaternion.identity;
        panXinRight.transform.position = tuoPanRight.transform.position + new Vector3(-0.002f, 0.021f, 0f);
        // The left tray's y is 0.1035 - 0.0943 sin(angle), so this band holds only for angles from
        // about -0.036° to 0.061°. Within that band ZhiZhen shows red.
        if (tuoPanLeft.transform.localPosition.y >= 0.1034f && tuoPanLeft.transform.localPosition.y < 0.10356f)
            ZhiZhen.GetComponent<MeshRenderer>().material.color = Color.red;
        else
            ZhiZhen.GetComponent<MeshRenderer>().material.color = _ZhiZ;
    }

    /// <summary>
    /// Moves the two link points onto panXinLeft and panXinRight; needs both link properties added
    /// in Awake.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        labObj.linkByPropertys[0].position = panXinLeft.transform.position;
        labObj.linkByPropertys[1].position = panXinRight.transform.position;
    }

    /// <summary>
    /// Keeps the first outgoing link point on the object origin; linkToPropertys must hold at least
    /// one entry.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        labObj.linkToPropertys[0].position = gmeObjMain.transform.position;
    }

    /// <summary>
    /// Positions this object from its outgoing links unless it is held. A non-TransForm link places
    /// it at the link point plus the stored offset and makes it kinematic, which needs a Rigidbody.
    /// A TransForm link only copies the target's z, and only while on the Temporary layer or when
    /// it is the only link.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (gmeObjMain.layer == LayerMask.NameToLayer("Temporary") && Lab3D.mouseState == MouseState.DOWN)
            return;
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != "TransForm")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("Temporary") && labObj.linkedTos.Count != 1)
                continue;
            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
            {
                GameObject gmeObject = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObject.transform.position.z);
            }
        }
    }
}
