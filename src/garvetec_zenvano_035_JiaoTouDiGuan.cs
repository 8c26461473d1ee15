/*
 * Sets up a scene object as a lab container. Awake finds its liquid, gas and solid child meshes,
 * fills a LabObjectChem with start transform, motion limits, one "XuRong" link point, a menu and
 * one integer datum, and registers it in Lab3D.labObjs. Start fills the container's two step
 * tables, builds its mesh, restores the start transform and clamps it. Each Update redraws the
 * contents, switches rigidbody behaviour while the object is in the ARMolecule layer with the
 * mouse down, and snaps the object onto whatever it is linked to.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class garvetec_zenvano_035_JiaoTouDiGuan : MonoBehaviour {
    GameObject gmeObjMain;
    GameObject gmeLiquidMesh;
    float initMeshScale;
    GameObject gmeGasMesh;
    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;
    GameObject[] gmeSolidMeshKeLi;

    LabObjectChem labObj;
    void Awake() {
        int i;
        Lab3D.LinkToProperty linkToProperty;

        // This component's own object; the rename below gives it a unique name.
        gmeObjMain = this.gameObject;
        // ObjNameNO is post-incremented, so each instance gets a different numeric suffix.
        gmeObjMain.name = "JiaoTouDiGuan" + Lab3D.ObjNameNO++;
        // Stays 1, so every size multiplied by it below is unchanged; it is the single factor that
        // rescales the step tables and the menu offset together.
        initMeshScale = 1;
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Liquid");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Gas");
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Mesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Plane.005");
        // Ten slots, filled from children whose names start with "Plane.010" through "Plane.019";
        // the array is passed by ref to DrawAll every frame.
        gmeSolidMeshKeLi = new GameObject[10];
        for (i = 0; i < 10; i++)
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Plane.01" + i);

        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.parentName = ""; //父物体名称
        labObj.prefabName = "hmc_gy_jjdg_105_jiaotoudiguan";
        labObj.type = "CK";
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
        // Minimum and maximum positions are the same point on every axis.
        labObj.limitMinPosition = new Vector3(-0.1097754f, 0.3025023f, 0);
        labObj.limitMaxPosition = new Vector3(-0.1097754f, 0.3025023f, 0);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 2;
        // Of the rotation ranges, only Z spans anything, from 0 to 360.
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitMaxEulerAngles = new Vector3(0, 0, 360);
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;

        //生成链接文件
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "XuRong";
        linkToProperty.linkNameSW = "CircleCone";
        linkToProperty.isStrong = true; //强连接
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1; //X轴穿透后递归系数
        linkToProperty.yRevType = 2; //Y轴穿透后递归系数
        linkToProperty.zRevType = 1; //Z轴穿透后递归系数
        linkToProperty.rangeMin.x = 0;
        linkToProperty.rangeMin.y = 0;
        linkToProperty.rangeMax.y = 0;
        // The underscored Y range reaches 0.12 below the link point, while the plain Y range is
        // zero on both ends.
        linkToProperty._rangeMin.y = -0.12f;
        linkToProperty._rangeMax.y = 0;
        linkToProperty.rangeMin.z = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        Lab3D.AddTCBoxA(labObj, "CK");

        // A single integer datum at index 0.
        labObj.intDates.Add(0);
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);
        // Both arrays hold four entries, but only entries 0 and 1 are set here; entries 2 and 3
        // keep their defaults (null text, state 0).
        labObj.labMenu.iCount = 4;
        labObj.labMenu.strMenu = new string[4];
        labObj.labMenu.iMenuState = new int[4];
        labObj.labMenu.strMenu[0] = "初步去油污";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "去污粉除油污";
        labObj.labMenu.iMenuState[1] = 1;
        labObj.settingDialogName = "HmcMoveRefleAparSettingDialog"; //参数设置对话框名

        Lab3D.labObjs.Add(labObj);
    }

    // Use this for initialization
    void Start() {
        labObj.labRongQi.HRCount = 6;
        labObj.labRongQi.degStep = 6;
        // Six rows of two columns: column 0 rises from 0 to 0.12185 and column 1 from 0.0007 to
        // 0.0026.
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];

        labObj.labRongQi.HRStep[0, 0] = 0f * initMeshScale;
        labObj.labRongQi.HRStep[0, 1] = 0.0007f * initMeshScale;

        labObj.labRongQi.HRStep[1, 0] = 0.0234f * initMeshScale;
        labObj.labRongQi.HRStep[1, 1] = 0.0007f * initMeshScale;

        labObj.labRongQi.HRStep[2, 0] = 0.02662f * initMeshScale;
        labObj.labRongQi.HRStep[2, 1] = 0.00116f * initMeshScale;

        labObj.labRongQi.HRStep[3, 0] = 0.03004f * initMeshScale;
        labObj.labRongQi.HRStep[3, 1] = 0.00195f * initMeshScale;

        labObj.labRongQi.HRStep[4, 0] = 0.03475f * initMeshScale;
        labObj.labRongQi.HRStep[4, 1] = 0.00258f * initMeshScale;

        labObj.labRongQi.HRStep[5, 0] = 0.12185f * initMeshScale;
        labObj.labRongQi.HRStep[5, 1] = 0.0026f * initMeshScale;

        // Must run after the table above is complete, since it builds the mesh from HRStep.
        labObj.labRongQi.CreatInitMesh(true, true, true);

        labObj.labRongQi.HVCount = 4;
        // Column 0 rises from 0 to 0.11 and column 1 from 0 to 3.
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];

        labObj.labRongQi.HVStep[0, 0] = 0f * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0;

        labObj.labRongQi.HVStep[1, 0] = 0.03f * initMeshScale;
        labObj.labRongQi.HVStep[1, 1] = 0.1f;

        labObj.labRongQi.HVStep[2, 0] = 0.0553f * initMeshScale;
        labObj.labRongQi.HVStep[2, 1] = 1;

        labObj.labRongQi.HVStep[3, 0] = 0.11f * initMeshScale;
        labObj.labRongQi.HVStep[3, 1] = 3;

        // Takes column 1 of the last HVStep row and scales it: 3 * 0.000001 = 0.000003.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;

        labObj.gmeObj.transform.position = labObj.position0;
        // Resetting to identity first makes Rotate apply the stored angles from a clean
        // orientation instead of adding to the current one.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        // isRigidbody is false as set in Awake, so this block is skipped.
        if (labObj.isRigidbody) {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Calling Update here gives the first drawing and link snapping at the end of Start.
        Update();
    }

    void Update() {
        // Cleared every frame before drawing.
        labObj.chemContainer.isMiFeng = false;
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DealYiChu(labObj);
        if (gmeObjMain.layer == LayerMask.NameToLayer(Lab3D.ARMolecule) && Lab3D.mouseState == MouseState.DOWN) {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                // While held, the body is stopped: no gravity, asleep, zero velocity.
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        } else {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                // Horizontal motion is dropped and vertical kept: a velocity of (0.3, -1, 0.2)
                // becomes (0, -1, 0).
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }
        // Link points are refreshed before Lab3D.UpdateLinkTos reads them and again after the
        // transform is moved and clamped, so they match the final position of the frame.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    /// <summary>
    /// Has no body; calling it does nothing.
    /// </summary>
    public void UpdateLinkByPropertys() {
    }

    public void UpdateLinkToPropertys() {
        foreach (var v in labObj.linkToPropertys) {
            // Every link point follows the object's current world position, replacing the zero set
            // in Awake.
            v.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink() {
        // While the object is held it is not snapped, so dragging is not overridden.
        if (gmeObjMain.layer == LayerMask.NameToLayer(Lab3D.ARMolecule) && Lab3D.mouseState == MouseState.DOWN)
            return;
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos) {
            if (linkedTo.linkType != "LiXin")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                // Placed at the linked point plus the stored offset, raised by 0.001 on Y, with
                // the body made kinematic so physics does not move it away.
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition + new Vector3(0, 0.001f, 0);
                //调整杯子旋转                    
                if (linkedTo.linkType == "XuRong" && transform.eulerAngles == Vector3.zero)
                {
                    // 1 means no nearby "CK" object was found; 2 means one was.
                    int matchCK = 1;
                    foreach (var d in Lab3D.Players)
                    {
                        if (d == labObj.gmeObj)
                            continue;
                        // Another player within 0.01 whose name starts with "CK" counts as a
                        // match.
                        if (Mathf.Abs(Vector3.Distance(d.transform.position, transform.position)) < 0.01f && d.name.StartsWith("CK"))
                        {
                            // Takes the negated angles of that object, e.g. (0, 0, 20) becomes (0,
                            // 0, -20).
                            labObj.gmeObj.transform.eulerAngles = d.transform.eulerAngles * -1;
                            matchCK = 2;
                            break;
                        }
                    }
                    if (matchCK == 1)
                    {
                        // With no match, the object tilts 20 degrees about Z; this branch only
                        // runs while the angles are exactly zero.
                        labObj.gmeObj.transform.eulerAngles = new Vector3(0, 0, 20);
                    }
                }

            } else if (labObj.gmeObj.layer == LayerMask.NameToLayer(Lab3D.ARMolecule) || labObj.linkedTos.Count == 1)
            {
                //处理自由连接物体的位置   - 链接物不能有很多
                GameObject gmeObjLink = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                // For a "LiXin" link, x and y are kept and only z is copied from the linked
                // object.
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,
                                                                labObj.gmeObj.transform.position.y, gmeObjLink.transform.position.z);

            }
        }

    }
}
