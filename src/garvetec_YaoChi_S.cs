/*
 * Drives a tool object that picks up a substance from one lab container and dispenses it into
 * another, using global state held in Lab3D. Awake builds and registers the LabObjectChem record,
 * and Start sets up its container tables and restores its pose. While the tool is dragged, Update
 * checks the touched object (CollideByYaoChi) and places a detached preview copy (YaoChiInChild)
 * at it. On mouse release it copies the preview pose and starts the GetYP, DelYP or DelYPToShaoBei
 * coroutine. While the particle system plays, each frame moves mass from this container into the
 * target's, and LateUpdate trims particles against the target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using IEM;
using UnityEngine.SceneManagement;
using System;

/// <summary>
/// Component whose per-frame logic depends on Lab3D.mouseState and on the "Hide" layer, which is
/// the only layer under which Update's drag branch runs.
/// </summary>
public class garvetec_YaoChi_S : MonoBehaviour
{
    /// <summary>
    /// Object this component sits on. Awake renames it, and labObj.name is copied from that new
    /// name.
    /// </summary>
    private GameObject gmeObjMain;
    /// <summary>
    /// Record registered in Lab3D.labObjs. Its chemContainer holds what the tool carries, labRongQi
    /// draws it, and its link lists tie it to other objects.
    /// </summary>
    private LabObjectChem labObj;

    /// <summary>
    /// Child found by the "Body0" prefix; Update switches its MeshRenderer shadow mode every frame.
    /// </summary>
    private GameObject gmeBody;
    private GameObject gmeChild;
    /// <summary>
    /// Plays only while dispensing. Update and LateUpdate both test isPlaying to run the transfer
    /// and the particle clipping.
    /// </summary>
    public ParticleSystem PS;

    /// <summary>
    /// Symbol of the substance taken in GetYP. Update's transfer loop and DelYPToShaoBei look it up
    /// again in this tool's container.
    /// </summary>
    private String YPname;
    /// <summary>
    /// Mass captured on the first playing frame while it is 0, then used both as the per-second
    /// transfer rate and as the cap on the total. Each dispense coroutine sets it back to 0 so the
    /// next dispense captures it again.
    /// </summary>
    private float YPZhiLiangInYC;

    /// <summary>
    /// Pending actions. Update sets them while dragging over a valid target and reads them on mouse
    /// up, where each one starts a coroutine and is then cleared.
    /// </summary>
    private bool isAddYP = false;
    private bool isDelYP = false;
    /// <summary>
    /// Current target object. The coroutines and the per-frame transfer read it after release, so
    /// it must stay set until dispensing ends; it is nulled only when a target is rejected or lost.
    /// </summary>
    private GameObject gmeRongQi;
    /// <summary>
    /// Record of the object that receives the substance. Only the dispensing paths assign it; the
    /// pickup paths leave it unchanged.
    /// </summary>
    private LabObjectChem labAddYPByYC;

    /// <summary>
    /// Mesh children passed by ref to labRongQi.DrawAll each frame.
    /// </summary>
    private GameObject gmeLiquidMesh;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    private GameObject[] gmeSolidMeshKeLi = new GameObject[10];
    /// <summary>
    /// Set when the preview is placed on a target. When the touched object goes away, this flag
    /// makes the cancel step run once; it is also cleared while particles play.
    /// </summary>
    private bool isFirstChangePosition = false;

    /// <summary>
    /// Name prefixes matched with StartsWith. "Na" also matches names beginning with NaOH or NaNO3.
    /// </summary>
    String[] CanAddYPByYC = new String[11];

    private GameObject Controller_right;
    private GameObject Controller_left;

    /// <summary>
    /// Preview copy. Awake detaches it so that its world pose is set on its own, and on release the
    /// tool jumps to that pose.
    /// </summary>
    GameObject YaoChiInChild;
    /// <summary>
    /// Object the tool currently touches. Update reads it every frame, and null means there is no
    /// target.
    /// </summary>
    public GameObject CollideByYaoChi;

    /// <summary>
    /// Grams already added to the target in the capped transfer path. It is reset to 0 when
    /// dispensing starts and clamped to YPZhiLiangInYC.
    /// </summary>
    private float zhiliang;

    void Awake()
    {
        // This component's own object; the rename below gives it a unique name.
        gmeObjMain = this.gameObject;
        // Post-increment, so with the counter at 3 the name becomes "YaoChi-3" and the counter
        // moves to 4.
        gmeObjMain.name = "YaoChi-" + Lab3D.ObjNameNO++;

        // Eleven entries fill indices 0 to 10 of the array sized 11.
        CanAddYPByYC[0] = "DangAnSuanGuanZhong";
        CanAddYPByYC[1] = "LiuDan";
        CanAddYPByYC[2] = "NaOH";
        CanAddYPByYC[3] = "WuSeMoLi";
        CanAddYPByYC[4] = "KongQi";
        CanAddYPByYC[5] = "Na";
        CanAddYPByYC[6] = "LvJiaLv";
        CanAddYPByYC[7] = "TieXiaoFen";
        CanAddYPByYC[8] = "DianJuHuang";
        CanAddYPByYC[9] = "NaNO3";
        CanAddYPByYC[10] = "Mg";

        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Body0");

        // First child by index, whatever its name is.
        gmeChild = gmeObjMain.transform.GetChild(0).gameObject;

        // Looked up while still a child, because the search runs under this object. Detaching it
        // afterwards stops the tool's movement from carrying the preview along.
        YaoChiInChild = Lab3D.GetChildGameObjectByName(this.gameObject, "YaoChiInChild");
        YaoChiInChild.SetActive(false);
        YaoChiInChild.transform.SetParent(null);

        // Keeps particles off from load until a dispense starts.
        PS.Stop();

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LiquidMesh");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GasMesh");
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshFenMo");

        // Fills all ten slots with SolidMeshKeLi0 to SolidMeshKeLi9, the array that DrawAll
        // receives.
        for (var i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshKeLi" + i);
        }

        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.parentName = "";
        labObj.prefabName = "YaoChi_S";
        labObj.type = "YaoChi";

        // Initial pose saved so that Start can reset the transform to it.
        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;

        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        labObj.mass = 0;

        // Position limits of type 2 on every axis, bounded by the desktop box with the minimum y
        // raised by 0.003.
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.003f, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);

        // Link rule of type "linkByLabObjType" naming "LiuDan". Its position is refreshed to the
        // tool's position by UpdateLinkToPropertys.
        Lab3D.LinkToProperty lnk = new Lab3D.LinkToProperty();
        lnk.linkType = "linkByLabObjType";
        lnk.linkNameSW = "LiuDan";
        lnk.position = this.gameObject.transform.position;
        lnk.xRevType = 1;
        lnk.yRevType = 1;
        lnk.zRevType = 1;
        lnk.rangeMin = new Vector3(0, 0, 0);

        lnk.isCheckByColliderTrigger = false;

        labObj.linkToPropertys.Add(lnk);

        Lab3D.AddTCBoxA(labObj, "YaoChi");

        // The menu declares two slots but fills only slot 0; slot 1 keeps a null string and state
        // 0.
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        labObj.labMenu.iCount = 2;
        labObj.labMenu.strMenu = new string[2];
        labObj.labMenu.iMenuState = new int[2];
        labObj.labMenu.strMenu[0] = "A";
        labObj.labMenu.iMenuState[0] = 2;

        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        // Five HRStep rows of two values each are filled before CreatInitMesh runs, so the mesh is
        // built from this table. HVStep is filled only afterwards.
        labObj.labRongQi.HRCount = 5;
        labObj.labRongQi.degStep = 6;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0.0012f;
        labObj.labRongQi.HRStep[0, 1] = 0.0035f;

        labObj.labRongQi.HRStep[1, 0] = 0.002f;
        labObj.labRongQi.HRStep[1, 1] = 0.006f;

        labObj.labRongQi.HRStep[2, 0] = 0.003f;
        labObj.labRongQi.HRStep[2, 1] = 0.0081f;

        labObj.labRongQi.HRStep[3, 0] = 0.004f;
        labObj.labRongQi.HRStep[3, 1] = 0.0112f;

        labObj.labRongQi.HRStep[4, 0] = 0.005f;
        labObj.labRongQi.HRStep[4, 1] = 0.0135f;

        labObj.labRongQi.CreatInitMesh(true, true, true);

        labObj.labRongQi.HVCount = 5;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.002f;
        labObj.labRongQi.HVStep[0, 1] = 0.6f;

        labObj.labRongQi.HVStep[1, 0] = 0.003f;
        labObj.labRongQi.HVStep[1, 1] = 1.5f;

        labObj.labRongQi.HVStep[2, 0] = 0.0035f;
        labObj.labRongQi.HVStep[2, 1] = 2.7f;

        labObj.labRongQi.HVStep[3, 0] = 0.0042f;
        labObj.labRongQi.HVStep[3, 1] = 4.2f;

        labObj.labRongQi.HVStep[4, 0] = 0.0045f;
        labObj.labRongQi.HVStep[4, 1] = 6.5f;

        // Capacity comes from the last HVStep row: 6.5 × 0.000001 = 0.0000065. This requires the
        // last row to hold the largest value.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;
        LabRongQi.initGasDX(labObj.chemContainer);

        PS.Stop();
        PS.Clear();

        // The rotation is reset to identity before Rotate so that the stored Euler angles are
        // applied from zero and not added to the current pose.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // With isRigidbody set to false in Awake, these rigidbody settings are skipped.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        // Calls Update directly so that masses, links and meshes are computed once before the
        // first regular frame.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }

    private void LateUpdate()
    {
        // gmeRongQi must still be set while particles play, because the clipping runs against that
        // object.
        if (PS.isPlaying)
        {
            FenMoXiuZhengInRongQi(PS, gmeRongQi);

        }
    }
    void Update()
    {
        // While an iTween component is present, the layer is forced to 0, so the drag branch below
        // cannot run during an animation.
        if (this.transform.GetComponent<iTween>() != null)
        {
            gmeObjMain.layer = 0;
        }

        // Drag state: the "Hide" layer with the mouse held down.
        if (gmeObjMain.layer == LayerMask.NameToLayer("Hide") && Lab3D.mouseState == MouseState.DOWN)
        {
            // Any yaw is removed and the roll is forced to 60 degrees; the x angle is kept.
            if (gmeObjMain.transform.eulerAngles.y != 0)
            {
                gmeObjMain.transform.eulerAngles = new Vector3(gmeObjMain.transform.eulerAngles.x, 0, 60);
            }

            LabObjectChem labCollide = null;

            if (CollideByYaoChi != null)
            {
                // Only the registered entry whose gmeObj is the touched object passes, and every
                // path after that point breaks, so at most one entry is handled.
                foreach (LabObject item in Lab3D.labObjs)
                {
                    if (CollideByYaoChi != item.gmeObj)
                    {
                        continue;
                    }

                    // A name must start with a listed prefix and must not start with "KongPing".
                    bool isCanAdd = false;
                    for (var i = 0; i < CanAddYPByYC.Length; i++)
                    {
                        if (CollideByYaoChi.name.StartsWith(CanAddYPByYC[i]) && !CollideByYaoChi.name.StartsWith("KongPing"))
                        {
                            labCollide = Lab3D.FindLabObjectByGameObject(CollideByYaoChi) as LabObjectChem;
                            isCanAdd = true;
                            break;
                        }
                    }

                    // When the object is not allowed, labCollide is still null, but the left side
                    // is already true, so the short-circuit never reads it. A sealed container
                    // (isMiFeng) is also rejected, and all pending state is cleared.
                    if (!isCanAdd || labCollide.chemContainer.isMiFeng)
                    {
                        isAddYP = false;
                        isDelYP = false;
                        gmeRongQi = null;
                        break;
                    }

                    // If this tool holds a substance whose wutai is "ye", the touched object is a
                    // dispensing target; otherwise it is a pickup source.
                    if (isHaveSolid())
                    {
                        if (CollideByYaoChi.name.StartsWith("DangAnSuanGuanZhong")
                            || CollideByYaoChi.name.StartsWith("LvJiaLv")
                            || CollideByYaoChi.transform.gameObject.name.StartsWith("TieXiaoFen")
                            || CollideByYaoChi.transform.gameObject.name.StartsWith("Mg"))
                        {
                            // In the WaiWeiLiu scene, a DangAnSuanGuanZhong target is refused.
                            if (Lab3D.currentSceneName == activityId_Chemi.DesktopTC_chemiWaiWeiLiu && CollideByYaoChi.name.StartsWith("DangAnSuanGuanZhong"))
                            {
                                break;
                            }

                            // The target must be upright within 0.01 degrees. Because
                            // localEulerAngles runs from 0 to 360, a tilt of 359.99 also counts as
                            // tilted.
                            if (!(Math.Abs(CollideByYaoChi.transform.localEulerAngles.z - 0) <= 0.01f))
                            {
                                break;
                            }

                            Vector3 posYaoChi = Vector3.zero;
                            if (CollideByYaoChi.name.StartsWith("DangAnSuanGuanZhong"))
                            {
                                // The height scales with the child's x scale against 0.513. A
                                // scale of 0.513 gives rate 1 and 0.12 above the target; 1.026
                                // gives 0.24. Depth is forced to z = 0.
                                float scaleRate = CollideByYaoChi.transform.Find("DangAnSuanGuanZhong").localScale.x / 0.513f;
                                posYaoChi = new Vector3(CollideByYaoChi.transform.position.x - 0.013f, scaleRate * 0.12f + CollideByYaoChi.transform.position.y, 0);
                            }
                            else
                            {
                                // Other targets put the preview 0.013 to the left, 0.02 above, and
                                // at z = 0.
                                posYaoChi = new Vector3(CollideByYaoChi.transform.position.x - 0.013f, CollideByYaoChi.transform.position.y + 0.02f, 0);
                            }

                            labAddYPByYC = labCollide;
                            YaoChiInChild.transform.position = posYaoChi;
                            YaoChiInChild.transform.localEulerAngles = new Vector3(0, 0, 15);
                            YaoChiInChild.SetActive(true);
                            isDelYP = true;
                            isFirstChangePosition = true;
                            gmeRongQi = CollideByYaoChi;
                        }
                        else
                        if (CollideByYaoChi.name.StartsWith("Na"))
                        {
                            // Reuses a Canvas child named "Message" or creates one from the
                            // prefab. Either way it ends up under Canvas with local z 0 and unit
                            // scale.
                            Transform gmeMessage = GameObject.Find("Canvas").transform.Find("Message");
                            if (gmeMessage == null)
                            {
                                gmeMessage = (Instantiate(Resources.Load("Prefabs/Message")) as GameObject).GetComponent<Transform>();
                                gmeMessage.name = "Message";
                                gmeMessage.SetParent(GameObject.Find("Canvas").transform);
                                gmeMessage.transform.localPosition = new Vector3(gmeMessage.transform.localPosition.x, gmeMessage.transform.localPosition.y, 0);
                                gmeMessage.localScale = new Vector3(1, 1, 1);
                            }
                            gmeMessage.GetComponent<_Message_S>().ShowMessage(Lab3D.languagesDic["TiShi_YaoChi_1"], 0, 2f);
                        }
                        else
                        if (CollideByYaoChi.name.StartsWith("LiuDan") && Mathf.Abs(labCollide.intDates[0]) == 0)
                        {
                            Transform gmeMessage = GameObject.Find("Canvas").transform.Find("Message");
                            if (gmeMessage == null)
                            {
                                gmeMessage = (Instantiate(Resources.Load("Prefabs/Message")) as GameObject).GetComponent<Transform>();
                                gmeMessage.name = "Message";
                                gmeMessage.SetParent(GameObject.Find("Canvas").transform);
                                gmeMessage.transform.localPosition = new Vector3(gmeMessage.transform.localPosition.x, gmeMessage.transform.localPosition.y, 0);
                                gmeMessage.localScale = new Vector3(1, 1, 1);
                            }
                            if (SceneManager.GetActiveScene().name == activityId_Chemi.DesktopTC_chemiJSXiaoHuGuanJi)
                            {
                                gmeMessage.GetComponent<_Message_S>().ShowMessage(Lab3D.languagesDic["TiShi_YaoChi_2"], 0, 2f);
                            }
                            else
                            {
                                gmeMessage.GetComponent<_Message_S>().ShowMessage(Lab3D.languagesDic["TiShi_YaoChi_3"], 0, 2f);
                            }
                        }
                        else
                        {
                            // The preview goes to the target's "Out" child. The branches below
                            // then choose its angle from the target's state.
                            YaoChiInChild.transform.position = Lab3D.GetChildGameObjectStartsWith(CollideByYaoChi, "Out").transform.position;
                            gmeRongQi = CollideByYaoChi;
                            isFirstChangePosition = true;
                            labAddYPByYC = labCollide;

                            if (labCollide.labRongQi.isQingDao
                                || (labCollide.gmeObj.name.StartsWith("LiuDan") && labCollide.gmeObj.transform.localEulerAngles.z <= 90))
                            {
                                // Mirrored and set against the target tilt; a target at z = 30
                                // gives a preview z of 60.
                                YaoChiInChild.transform.localEulerAngles = new Vector3(0, 180, 90 - gmeRongQi.transform.localEulerAngles.z);
                            }
                            else
                            if (labCollide.gmeObj.name.StartsWith("NaNO3") || gmeRongQi.name.StartsWith("DianJuHuang"))
                            {
                                YaoChiInChild.transform.localEulerAngles = new Vector3(0, 0, 15);
                            }
                            else
                            {
                                // Set 90 degrees past the target; a target at z = 20 gives 110.
                                YaoChiInChild.transform.localEulerAngles = new Vector3(0, 0, gmeRongQi.transform.localEulerAngles.z + 90);
                            }

                            isDelYP = true;
                            YaoChiInChild.SetActive(true);
                        }
                    }
                    else
                    {
                        // Pickup from an "Na" source: the preview sits 0.07 above it and tilts to
                        // 70.
                        if (CollideByYaoChi.transform.gameObject.name.StartsWith("Na"))
                        {
                            YaoChiInChild.transform.localEulerAngles = new Vector3(0, 0, 70);
                            YaoChiInChild.transform.position = CollideByYaoChi.transform.position + new Vector3(0, 0.07f, 0);
                            YaoChiInChild.SetActive(true);
                            isAddYP = true;
                            isFirstChangePosition = true;
                            gmeRongQi = CollideByYaoChi.transform.gameObject;
                        }
                        else
                        if (CollideByYaoChi.name.StartsWith("ShiJiGai")
                            || CollideByYaoChi.name.StartsWith("NaNO3")
                            || CollideByYaoChi.name.StartsWith("DianJuHuang")
                            || CollideByYaoChi.name.StartsWith("Mg"))
                        {
                            YaoChiInChild.transform.position = Lab3D.GetChildGameObjectStartsWith(CollideByYaoChi, "Out").transform.position;
                            YaoChiInChild.transform.localEulerAngles = new Vector3(0, 0, 15);
                            YaoChiInChild.SetActive(true);
                            isAddYP = true;
                            isFirstChangePosition = true;
                            gmeRongQi = CollideByYaoChi.transform.gameObject;
                        }
                    }
                    // Stops the search once the matching entry has been handled.
                    break;
                }
            }
            else
            if (isFirstChangePosition)
            {
                // The target was lost after a preview had been placed, so the pending actions and
                // the preview are cancelled once.
                isAddYP = false;
                isDelYP = false;
                gmeRongQi = null;
                isFirstChangePosition = false;
                YaoChiInChild.SetActive(false);
            }
        }
        else
        {
            // Outside a drag the preview is hidden, but the pending flags survive for the mouse-up
            // block.
            YaoChiInChild.SetActive(false);
        }

        if (Lab3D.mouseState == MouseState.UP)
        {
            if (isAddYP)
            {
                // The tool jumps to the preview pose before animating, so the move to the target
                // starts from there.
                gmeObjMain.transform.position = YaoChiInChild.transform.position;
                gmeObjMain.transform.eulerAngles = YaoChiInChild.transform.eulerAngles;

                // The source is lifted, tilted to -20 and made kinematic. GetYP shifts it back
                // 0.01 along x, zeroes its rotation and clears kinematic.
                gmeRongQi.transform.position += new Vector3(-0.01f, 0.02f, 0);
                gmeRongQi.transform.eulerAngles = new Vector3(0, 0, -20);
                (Lab3D.FindLabObjectByGameObject(gmeRongQi.gameObject) as LabObjectChem).isKinematic = true;

                // The one-second move matches GetYP's first one-second wait.
                iTween.MoveTo(gmeObjMain, gmeRongQi.transform.position, 1);
                StartCoroutine("GetYP");
                isAddYP = false;
            }

            if (isDelYP)
            {
                gmeObjMain.transform.position = YaoChiInChild.transform.position;
                gmeObjMain.transform.eulerAngles = YaoChiInChild.transform.eulerAngles;

                if (gmeRongQi.name.StartsWith("DangAnSuanGuanZhong")
                    || gmeRongQi.name.StartsWith("LvJiaLv")
                    || gmeRongQi.name.StartsWith("TieXiaoFen")
                    || gmeRongQi.name.StartsWith("NaNO3")
                    || gmeRongQi.name.StartsWith("DianJuHuang")
                    || gmeRongQi.name.StartsWith("Mg"))
                {
                    // In the BuFuZhi scene a Mg target is flipped when it has exactly one link. It
                    // is also marked not free until DelYPToShaoBei sets it free again.
                    if (Lab3D.currentSceneName == activityId_Chemi.DesktopTC_chemiBuFuZhi && gmeRongQi.name.StartsWith("Mg"))
                    {
                        if (labAddYPByYC.linkedTos.Count == 1)
                        {
                            gmeRongQi.transform.localEulerAngles = new Vector3(0, 180, 0);
                        }
                        labAddYPByYC.isFreeObject = false;
                    }

                    // Tilting the tool while DelYPToShaoBei plays particles at once produces the
                    // pour.
                    iTween.RotateTo(gmeObjMain, new Vector3(-40, gmeObjMain.transform.localEulerAngles.y, gmeObjMain.transform.localEulerAngles.z), 1);
                    StartCoroutine("DelYPToShaoBei");
                    isDelYP = false;
                }
                else
                {
                    // Moves along the target's up axis to just above its liquid; a liquidHeight of
                    // 0.02 gives 0.023 from the target origin.
                    iTween.MoveTo(gmeObjMain, gmeRongQi.transform.position + gmeRongQi.transform.up * (labAddYPByYC.labRongQi.liquidHeight + 0.003f), 1);
                    StartCoroutine("DelYP");
                    isDelYP = false;
                }
            }
        }

        if (PS.isPlaying)
        {
            isFirstChangePosition = false;

            // Captures the starting mass once per dispense. It stays 0 if YPname is not in this
            // container.
            if (YPZhiLiangInYC == 0)
            {
                int ypIndex = labObj.chemContainer.GetYPIndex(YPname);
                if (ypIndex != -1)
                {
                    YPZhiLiangInYC = labObj.chemContainer.yp_zhiliang[ypIndex];
                }
            }

            // Each frame also passes 1.5 × deltaTime for "BingShuang" from this container to
            // LabRongQi.SendYaoPin.
            LabRongQi.SendYaoPin("BingShuang", labObj.chemContainer, null, 1.5f * Time.deltaTime);

            if (labObj.chemContainer.GetYPIndex(YPname) != -1)
            {
                // Removes moles at 0.01 × mass ÷ midu per second. With 2 g, midu 1 and a 0.02 s
                // frame, that is 0.0004 per frame.
                labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(YPname)] -= Time.deltaTime * 0.01f * YPZhiLiangInYC / labObj.chemContainer.yp[labObj.chemContainer.GetYPIndex(YPname)].midu;
                LabRongQi.UpdateChemContainer(labObj.chemContainer, 0);
            }

            // These targets receive mass at YPZhiLiangInYC grams per second. A negative correction
            // removes any overshoot: with a cap of 2 and a running total of 2.03, it adds -0.03
            // and clamps the total to 2.
            if (gmeRongQi.name.StartsWith("DangAnSuanGuanZhong")
                || gmeRongQi.name.StartsWith("LvJiaLv")
                || gmeRongQi.name.StartsWith("TieXiaoFen")
                || gmeRongQi.name.StartsWith("NaNO3")
                || gmeRongQi.name.StartsWith("DianJuHuang")
                || gmeRongQi.name.StartsWith("Mg"))
            {
                labAddYPByYC.chemContainer.AddYP_By_g(YPname, YPZhiLiangInYC * Time.deltaTime);
                LabRongQi.UpdateChemContainer(labAddYPByYC.chemContainer, 0);

                zhiliang += YPZhiLiangInYC * Time.deltaTime;
                if (zhiliang > YPZhiLiangInYC)
                {
                    labAddYPByYC.chemContainer.AddYP_By_g(YPname, YPZhiLiangInYC - zhiliang);
                    zhiliang = YPZhiLiangInYC;
                }
            }
            else
            {
                // These two scenes transfer at half rate, with no cap in this path.
                if (Lab3D.currentSceneName == activityId_Chemi.DesktopTC_chemiChuShi
                    || Lab3D.currentSceneName == activityId_Chemi.DesktopTC_chemiZhengFaXiShuChi)
                {
                    labAddYPByYC.chemContainer.AddYP_By_g(YPname, YPZhiLiangInYC * Time.deltaTime * 0.5f);
                }
                else
                {
                    labAddYPByYC.chemContainer.AddYP_By_g(YPname, YPZhiLiangInYC * Time.deltaTime);
                }

                // Scene-specific extras are added at small fixed rates per second.
                if (Lab3D.currentSceneName == activityId_Chemi.DesktopTC_chemiPengZhuangWeiLiu)
                {
                    labAddYPByYC.chemContainer.AddYP("O2", 0.0001f * Time.deltaTime * 0.5f);
                }
                else
                if (Lab3D.currentSceneName == activityId_Chemi.DesktopTC_chemiHuanBaoTingChe)
                {
                    labAddYPByYC.chemContainer.AddYP("H2O", 0.0006f * Time.deltaTime * 0.5f);
                }

                if (gmeRongQi.name.StartsWith("LiuDan"))
                {
                    // Turns a LiuDan target back toward level at 95 degrees per second. The
                    // direction depends on the sign stored in intDates[0].
                    if (labAddYPByYC.intDates[0] < 0)
                    {
                        gmeRongQi.transform.Rotate(new Vector3(0, 0, 95) * Time.deltaTime);
                    }
                    else
                    if (labAddYPByYC.intDates[0] > 0)
                    {
                        gmeRongQi.transform.Rotate(new Vector3(0, 0, -95) * Time.deltaTime);
                    }

                    // rotation.z is a quaternion component, sin(angle/2), so 0.03 is about 3.4
                    // degrees. Near level the target snaps to zero and the tool is unparented;
                    // otherwise the tool is parented to the target and follows it.
                    if (Mathf.Abs(gmeRongQi.transform.rotation.z - 0) < 0.03f)
                    {
                        gmeRongQi.transform.eulerAngles = Vector3.zero;
                        this.transform.parent = null;
                    }
                    else
                    {
                        this.transform.parent = gmeRongQi.transform;
                    }

                    // Stores the current angle signed. A positive angle keeps z, and a negative
                    // one stores z - 360, so 300 becomes -60. ±360 wraps to 0.
                    if (labAddYPByYC.intDates[0] > 0)
                    {
                        labAddYPByYC.intDates[0] = (int)Mathf.Round(gmeRongQi.transform.eulerAngles.z);
                    }
                    if (labAddYPByYC.intDates[0] < 0)
                    {
                        labAddYPByYC.intDates[0] = (int)Mathf.Round(gmeRongQi.transform.eulerAngles.z - 360);
                    }
                    if (Mathf.Abs(labAddYPByYC.intDates[0]) == 360)
                    {
                        labAddYPByYC.intDates[0] = 0;
                    }

                    // Keeps the tool 90 degrees past the target's angle while it turns.
                    gmeObjMain.transform.eulerAngles = gmeRongQi.transform.eulerAngles + new Vector3(0, 0, 90);
                }
                else
                {
                    // Other targets swing the tool about x at 40 degrees per second, with the
                    // direction set by whether the target's tilt is below 90.
                    if (gmeRongQi.transform.eulerAngles.z < 90)
                    {
                        gmeObjMain.transform.Rotate(new Vector3(40, 0, 0) * Time.deltaTime);
                    }
                    else
                    {
                        gmeObjMain.transform.Rotate(new Vector3(-40, 0, 0) * Time.deltaTime);
                    }
                }
            }
        }

        if (Lab3D.isAlwaysShowShadow)
        {

            // Shadows are on when forced globally or while the tool is dragged, and off otherwise.
            gmeBody.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            if (gmeObjMain.layer != LayerMask.NameToLayer("Hide"))
            {
                gmeBody.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            }
            else
            {
                gmeBody.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
            }
        }

        // Redraws the contents, then hands any overflow to DealYiChu.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DealYiChu(labObj);

        // Mass is the rigidbody mass (if there is one) plus contents in grams × 0.001, minus
        // all_fuli. With no rigidbody, 5 g and 0 fuli, that gives 0.005.
        labObj.mass = 0;
        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null)
        {
            labObj.mass = rigidbody.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            LabObject labLinkedBy = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            // Objects linked to this one add their mass, except those being dragged at the moment.
            if (Lab3D.mouseState == MouseState.DOWN && labLinkedBy.gmeObj.layer == LayerMask.NameToLayer("Hide"))
            {
                continue;
            }
            labObj.mass += labLinkedBy.mass;
        }

        // Link positions are refreshed before links are resolved and again after the position is
        // clamped, so they end the frame on the final position.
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
    /// Waits for the one-second move, goes to the source's "Out" child, and takes only the first
    /// substance with wutai "ye". If there is none, YPname keeps its old value.
    /// </summary>
    IEnumerator GetYP()
    {
        yield return new WaitForSeconds(1f);

        iTween.MoveTo(gmeObjMain, gmeRongQi.transform.Find("Out").position, 1);

        LabObjectChem labYaoPin = Lab3D.FindLabObjectByGameObject(gmeRongQi.gameObject) as LabObjectChem;

        for (var i = 0; i < labYaoPin.chemContainer.yp.Count; i++)
        {
            if (labYaoPin.chemContainer.yp[i].wutai == "ye")
            {
                YPname = labYaoPin.chemContainer.yp[i].symbol;

                // A transfer happens only when the source holds at least 1 of that substance. The
                // amount, in ml or g, depends on the scene, with 5 ml as the default.
                if (labYaoPin.chemContainer.yp_zhiliang[i] >= 1f)
                {
                    if (Lab3D.currentSceneName == activityId_Chemi.DesktopTC_chemiPengZhuangWeiLiu)
                    {
                        labObj.chemContainer.AddYP_By_ml(YPname, 0.5f);
                    }
                    else
                    if (Lab3D.currentSceneName == activityId_Chemi.DesktopTC_chemiCS)
                    {
                        labObj.chemContainer.AddYP_By_ml(YPname, 1);
                    }
                    else
                    if (Lab3D.currentSceneName == activityId_Chemi.DesktopTC_chemiHuanBaoTingChe)
                    {
                        labObj.chemContainer.AddYP_By_ml(YPname, 0.4f);
                    }
                    else
                    if (Lab3D.currentSceneName == activityId_Chemi.DesktopTC_chemiZenvanoMengSuanJi)
                    {
                        labObj.chemContainer.AddYP_By_g(YPname, 2.87f);
                    }
                    else
                    if (Lab3D.currentSceneName == activityId_Chemi.DesktopTC_chemishijigai)
                    {
                        labObj.chemContainer.AddYP_By_g(YPname, 3);
                    }
                    else
                    if (Lab3D.currentSceneName == activityId_Chemi.DesktopTC_chemiJSXiaoHuGuanJi)
                    {
                        labObj.chemContainer.AddYP_By_g(YPname, 2);
                    }
                    else
                    if (Lab3D.currentSceneName == activityId_Chemi.DesktopTC_chemiChuShi)
                    {
                        labObj.chemContainer.AddYP_By_ml(YPname, 0.4f);
                    }
                    else
                    if (Lab3D.currentSceneName == activityId_Chemi.DesktopTC_chemiSheQu)
                    {
                        labObj.chemContainer.AddYP_By_ml(YPname, 1);
                    }
                    else
                    if (Lab3D.currentSceneName == activityId_Chemi.DesktopTC_chemiDuoWeiCaoZuo)
                    {
                        labObj.chemContainer.AddYP_By_ml(YPname, 2.8f);
                    }
                    else
                    if (Lab3D.currentSceneName == activityId_Chemi.DesktopTC_chemiDingGuJiShiYan)
                    {
                        labObj.chemContainer.AddYP_By_g(YPname, 5);
                    }
                    else
                    if (Lab3D.currentSceneName == activityId_Chemi.DesktopTC_chemiJianXiaoHuGuan)
                    {
                        labObj.chemContainer.AddYP_By_g(YPname, 3);
                    }
                    else
                    if (Lab3D.currentSceneName == activityId_Chemi.DesktopTC_chemiHCLZhangLi)
                    {
                        labObj.chemContainer.AddYP_By_g(YPname, 5);
                    }
                    else
                    if (Lab3D.currentSceneName == activityId_Chemi.DesktopTC_chemiYiChu)
                    {
                        labObj.chemContainer.AddYP_By_g(YPname, 5);
                    }
                    else
                    if (Lab3D.currentSceneName == activityId_Chemi.DesktopTC_chemiBuFuZhi)
                    {
                        labObj.chemContainer.AddYP_By_g(YPname, 1.6f);
                    }
                    else
                    {
                        labObj.chemContainer.AddYP_By_ml(YPname, 5);
                    }

                    // The source loses a fixed 2 × midu ÷ fenziliang mol whatever amount was
                    // added; midu 1 and fenziliang 40 give 0.05.
                    labYaoPin.chemContainer.yp_mol[i] -= 2 * labYaoPin.chemContainer.yp[i].midu / labYaoPin.chemContainer.yp[i].fenziliang;
                    LabRongQi.UpdateChemContainer(labYaoPin.chemContainer, 0);
                }
                break;
            }
        }

        yield return new WaitForSeconds(0.5f);

        // Restores the source after half a second and turns the tool to rest at 13 degrees.
        gmeRongQi.transform.position += new Vector3(0.01f, 0, 0);
        gmeRongQi.transform.eulerAngles = Vector3.zero;
        labYaoPin.isKinematic = false;
        iTween.RotateTo(gmeObjMain, new Vector3(0, 0, 13), 0.5f);
    }

    /// <summary>
    /// Waits for the move to finish, then plays particles for one second. During that second Update
    /// transfers about YPZhiLiangInYC grams; for example, 2 g per second over 1 s gives about 2 g.
    /// </summary>
    IEnumerator DelYP()
    {
        yield return new WaitForSeconds(1f);

        zhiliang = 0;
        PS.Play();
        PS.startSize = 0.0001f;
        yield return new WaitForSeconds(1f);

        PS.Stop();
        PS.Clear();
        // Empties this tool's container and resets the captured mass. With no "ye" substance left,
        // the next drag is treated as a pickup.
        labObj.chemContainer.ClearYP();
        YPZhiLiangInYC = 0;

        var gmeTo = Lab3D.GetChildGameObjectStartsWith(gmeRongQi, "Out");

        iTween.MoveTo(gmeObjMain, gmeTo.transform.position, 1);
        yield return new WaitForSeconds(0.8f);

        // Starts the tilt 0.8 s into the one-second move, so the two animations overlap.
        iTween.RotateTo(gmeObjMain, new Vector3(0, 0, 70), 0.5f);
    }

    /// <summary>
    /// Starts particles at once, while the -40 tilt from Update is still running. The index lookup
    /// assumes YPname is still in this container.
    /// </summary>
    IEnumerator DelYPToShaoBei()
    {
        zhiliang = 0;
        PS.Play();

        ChemYP chemYP = labObj.chemContainer.yp[labObj.chemContainer.GetYPIndex(YPname)];
        PS.startColor = new Color(chemYP.color_R, chemYP.color_G, chemYP.color_B, chemYP.color_A);

        if (gmeRongQi.name.StartsWith("LvJiaLv") || gmeRongQi.name.StartsWith("TieXiaoFen") || gmeRongQi.name.StartsWith("NaNO3"))
        {
            // The particle lifetime depends on the target: 0.1 for LvJiaLv, TieXiaoFen and NaNO3,
            // 0 for Mg, and 0.2 for all others.
            PS.startLifetime = 0.1f;
        }
        else
        if (gmeRongQi.name.StartsWith("Mg"))
        {
            PS.startLifetime = 0f;
        }
        else
        {
            PS.startLifetime = 0.2f;
        }

        yield return new WaitForSeconds(1f);

        PS.Stop();
        PS.Clear();
        // Stops after one second, resets the captured mass, turns the tool upright and empties its
        // container.
        YPZhiLiangInYC = 0;
        iTween.RotateTo(gmeObjMain, new Vector3(0, 0, 70), 1);
        labObj.chemContainer.ClearYP();

        if (gmeRongQi.name.StartsWith("Mg"))
        {
            // For Mg the tool slides 0.04 along x, and the target is levelled and marked free
            // again. In BuFuZhi the target's NaOH entry must exist for the iType write.
            iTween.MoveTo(gmeObjMain, new Vector3(gmeObjMain.transform.position.x + 0.04f, gmeObjMain.transform.position.y, 0), 1);

            if (Lab3D.currentSceneName == activityId_Chemi.DesktopTC_chemiBuFuZhi)
            {
                labAddYPByYC.chemContainer.iType[labAddYPByYC.chemContainer.GetYPIndex("NaOH")] = 1;
            }

            gmeRongQi.transform.localEulerAngles = Vector3.zero;
            labAddYPByYC.isFreeObject = true;
        }
    }

    /// <summary>
    /// Returns on the first substance with wutai "ye" and gives false for an empty container.
    /// Update uses the result to choose between dispensing and pickup.
    /// </summary>
    private bool isHaveSolid()
    {
        for (var i = 0; i < labObj.chemContainer.yp.Count; i++)
        {
            if (labObj.chemContainer.yp[i].wutai == "ye")
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Works in the target's local frame, using the emitter's local position as the height
    /// reference.
    /// </summary>
    void FenMoXiuZhengInRongQi(ParticleSystem ps, GameObject otherGmeObj)
    {
        var libj = Lab3D.FindLabObjectByGameObject(otherGmeObj) as LabObjectChem;

        Vector3 ssd = libj.gmeObj.transform.InverseTransformPoint(ps.transform.position);

        // The buffer is sized to the current particle count, and only the numPiled particles read
        // back are written back.
        var piles = new ParticleSystem.Particle[ps.particleCount];
        int numPiled = ps.GetParticles(piles);

        for (var i = 0; i < numPiled; i++)
        {
            Vector3 bgds = libj.gmeObj.transform.InverseTransformPoint(piles[i].position);

            // For a target with isQingDao set, particles are kept only if some container contains
            // their position. The rest get zero lifetime and are moved far away.
            if (libj.labRongQi.isQingDao)
            {
                if (LabRongQi.WorldPositionInWitchRongQi(piles[i].position, out float dgre) != null)
                {
                    continue;
                }
                piles[i].position = new Vector3(0, 0, 10000);
                piles[i].remainingLifetime = 0;
            }
            else
            if ((bgds.y) < (ssd.y))
            {
                piles[i].position = new Vector3(0, 0, 1000);
                piles[i].remainingLifetime = 0;
            }
        }

        ps.SetParticles(piles, numPiled);
    }
    public void UpdateLinkByPropertys()
    {

    }
    /// <summary>
    /// Keeps every link rule at the tool's current position; Update calls it before and after
    /// position clamping.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty item in labObj.linkToPropertys)
        {
            item.position = labObj.gmeObj.transform.position;
        }
    }
    public void UpdateTransFormForLink()
    {
        // Skipped while the tool is dragged, so links do not fight the user.
        if (gmeObjMain.layer == LayerMask.NameToLayer("Hide") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkTo in labObj.linkedTos)
        {
            GameObject linkedTo;
            if (linkTo.linkType != "linkByLabObjType")
            {
                // For links of any other type, any solid volume in this tool stops the whole
                // method. Without solid, the tool snaps to the link point plus its offset and
                // tilts to 80.
                if (labObj.chemContainer.all_guti_tiji > 0)
                {
                    return;
                }
                labObj.gmeObj.transform.position = linkTo.linkByProperty.position + linkTo.relativePosition;
                labObj.gmeObj.transform.eulerAngles = new Vector3(0, 0, 80);
                continue;
            }

            // Type links act only when the tool is on the "Hide" layer or has exactly one link,
            // and only if the linked record still exists.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("Hide") && labObj.linkedTos.Count != 1) continue;
            if (Lab3D.FindLabObjectByGuid(linkTo.guid) == null) continue;

            linkedTo = Lab3D.FindLabObjectByGuid(linkTo.guid).gmeObj;

            // Only depth follows the linked object; x and y are kept.
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedTo.transform.position.z);
        }
    }
}
