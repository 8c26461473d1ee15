/*
 * A glass-rod lab object that registers itself with Lab3D and, each frame, stirs, pours and draws
 * liquid, then settles its links. Awake builds the LabObjectChem record with its menu, limits and
 * placement rules and adds it to Lab3D's object list. Start sets up the container and resets the
 * transform. Update reads the isYinLiu and isZhengFa flags and the yinLiuPos target, which the
 * trigger callbacks set, to pick a pose. It then re-syncs link positions around the clamping
 * calls.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Runtime.CompilerServices;

public partial class _BoLiBangC_S : MonoBehaviour
{
    /// <summary>
    /// Created in Awake and read by every other method, so Awake must run before Start, Update, the
    /// triggers or the link methods touch it.
    /// </summary>
    LabObjectChem labObj;

    GameObject gmeBody;
    GameObject gmeQDBottom;//清洗仪专属挡水板
    public GameObject gmeLiuShui;
    GameObject gmeGuiTiPs;

    /// <summary>
    /// Start seeds these from Lab3D's mouse values, but Update overwrites them with the transform's
    /// x and y each frame, so from then on they hold last frame's position for the 0.002 movement
    /// test.
    /// </summary>
    float oldMouseX;
    float oldMouseY;
    /// <summary>
    /// Set on entering a guide trigger; Update moves the rod here once per snap.
    /// </summary>
    Vector3 yinLiuPos;
    bool isYinLiu = false;
    bool isZhengFa = false;
    //进出口变量
    Transform traLvZhiMain;
    ParticleSystem psGuiTi;
    public LabObjectChem labFromChem;
    public GameObject gLvZhiBody;
    //
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Awake()
    {
        // ObjNameNO is read and then incremented, so showName subtracts one to show the same
        // number as the name.
        gameObject.name = "BoLiBangC" + Lab3D.ObjNameNO++;
        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;

        labObj.name = gameObject.name;
        labObj.showName = "玻璃棒-" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";
        labObj.position0 = transform.position;
        //岛型区域
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.005f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.005f);
        //岛型区域
        labObj.scale0 = transform.localScale;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        // iCount and both arrays are sized 2 and must stay in step.
        labObj.labMenu.iCount = 2;
        labObj.labMenu.strMenu = new string[2];
        labObj.labMenu.strMenu[0] = "存盘";
        labObj.labMenu.strMenu[1] = "释放物体";
        labObj.labMenu.iMenuState = new int[2];
        labObj.labMenu.iMenuState[0] = 2;
        labObj.labMenu.iMenuState[1] = 2;
        labObj.isMenuEnable = false;
        labObj.prefabName = "_BoLiBangC";
        labObj.isRigidbody = false;
        labObj.isCastShadows = true;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitEXType = 0;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        Lab3D.AddTCBoxA(labObj, "TCBoxA_BoLiBang");
        // Adds element 0 so intDates[0] exists; OnTriggerEnter writes index 0 of the container it
        // pours into.
        labObj.intDates.Add(0);
        // These children are found by name prefix and used later without null checks, so the
        // prefab must contain them.
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "_DiZuo");
        gmeQDBottom = Lab3D.GetChildGameObjectStartsWith(gameObject, "_QingXiYi");//清洗仪专属挡水板
        gmeGuiTiPs = Lab3D.GetChildGameObjectStartsWith(gameObject, "_Guiti_Ps");
        //

        labObj.settingDialogName = "SettingLabObj";
        // Adding the record to labObjs lets Lab3D's lookups, such as FindLabObjectByGameObject,
        // find this rod.
        Lab3D.labObjs.Add(labObj);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        isFirstMove = true;
        labObj.chemContainer.isMiFeng = false;
        //液体肯定全清掉
        labObj.labRongQi.isQingDao = false;
        labObj.labRongQi.speedXiShuQD = 10000;
        labObj.labRongQi.qingDaoPoint = Vector3.zero;
        //液体肯定全清掉
        labObj.chemContainer.fMaxV = 0.01f;
        // The particles start stopped and play only while pouring solids in the guide pose.
        psGuiTi = gmeGuiTiPs.GetComponent<ParticleSystem>();
        psGuiTi.Stop();
        oldMouseX = Lab3D.mouseX;
        oldMouseY = Lab3D.mouseY;
        // The transform is rebuilt from the values captured in Awake: the rotation restarts from
        // identity, then the Awake angles are applied.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        // With the false value Awake sets, this branch is skipped.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Calling Update here computes the first frame's state before Unity's first Update call.
        Update();

    }
    //鼠标拖动相关变量-----
    bool isFirstMove;//由于Awake和Start感觉会有差，所以需要这个变量
    bool isCanDrag = false;
    //-----

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        // On the first grab (layer VRIgnoreObsWP with the mouse down), the local rotation is
        // zeroed once and isFirstMove is cleared, which enables the pose logic further down.
        if (isFirstMove && gameObject.layer == LayerMask.NameToLayer("VRIgnoreObsWP") && Lab3D.mouseState == MouseState.DOWN)
        {
            transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            isFirstMove = false;
        }

        if (gameObject.layer == LayerMask.NameToLayer("VRIgnoreObsWP") && Lab3D.mouseState == MouseState.DOWN)
        {
            // A move of more than 0.002 on x or y since last frame marks the container whose
            // liquid holds the rod as stirred; for example, going from x 0.100 to 0.103 sets
            // isJiaoBan.
            if (Mathf.Abs(oldMouseX - transform.position.x) > 0.002f || Mathf.Abs(oldMouseY - transform.position.y) > 0.002f)
            {
                LabObjectChem labObjRQ = LabRongQi.WorldPositionInWitchRongQiInWater(gameObject.transform.position);
                if (labObjRQ != null)
                {
                    labObjRQ.labRongQi.isJiaoBan = true;
                }
            }
        }
        oldMouseX = transform.position.x;
        oldMouseY = transform.position.y;

        labObj.labRongQi.MixYeTi(labObj.chemContainer);
        // Solid volume is scaled by the liquid-to-capacity ratio (fMaxV in m³, the volumes in ml),
        // so solids only add to the level when liquid is present; with 250 ml capacity and 100 ml
        // liquid, each ml of solid counts as 0.4 ml.
        labObj.labRongQi.liquidV = labObj.chemContainer.all_yeti_tiji + labObj.chemContainer.all_guti_tiji * (labObj.chemContainer.all_yeti_tiji / (labObj.chemContainer.fMaxV * 1000000f));
        labObj.chemContainer.liquidV = labObj.labRongQi.liquidV;
        // This method only ever hides gmeLiuShui, once the level drops below 0.0501.
        if (labObj.labRongQi.liquidV < 0.0501)
        {
            gmeLiuShui.SetActive(false);
        }

        if (!isFirstMove)
        {
            if (isYinLiu)
            {
                // isCanDrag starts false and only leaving a guide trigger sets it true, so this
                // snap runs on entries that follow such an exit, and it clears itself to run once
                // per entry. Setting layer 0 makes the VRIgnoreObsWP checks false, which ends the
                // drag.
                if (isCanDrag)
                {
                    transform.gameObject.layer = 0;
                    ShowLine.IsResUse = true;
                    isCanDrag = false;
                    gmeBody.transform.localRotation = Quaternion.Euler(-77, -90, 90);
                    gameObject.transform.position = yinLiuPos;
                    gmeQDBottom.transform.localPosition = new Vector3(-0.022f, 0.0976f, 0);
                    gmeQDBottom.transform.localRotation = Quaternion.Euler(0, 0, 13);
                }
                gmeQDBottom.SetActive(true);
                labObj.labRongQi.isQingDao = true;
                // If the child "GameObject1" is active, solids play from labFromChem when it has
                // any. If not, the particles stop and every gZaZhis entry without a parent goes
                // back under gLvZhiBody.
                if (Lab3D.GetChildGameObjectByName(gameObject, "GameObject1").activeInHierarchy)
                {
                    //固体
                    if (labFromChem != null && labFromChem.chemContainer.all_guti_tiji > 0)
                    {
                        psGuiTi.Play();
                    }
                }
                else
                {
                    psGuiTi.Stop();
                    for (int i = 0; i < gLvZhiBody.GetComponent<ParticleTestSolid>().gZaZhis.Count; i++)
                    {
                        if (gLvZhiBody.GetComponent<ParticleTestSolid>().gZaZhis[i].transform.parent == null)
                        {
                            gLvZhiBody.GetComponent<ParticleTestSolid>().gZaZhis[i].transform.parent = gLvZhiBody.transform;
                        }
                    }
                }
                // Runs every frame while isYinLiu holds, with isQingDao already set true.
                labObj.labRongQi.DealQingDao(labObj, 0);
            }
            else if (isZhengFa)
            {
                // The evaporation tilt is -103 on x, against -90 for the resting pose.
                gmeBody.transform.localRotation = Quaternion.Euler(-103, -90, 90);
            }
            else
            {
                // The resting pose also hides the baffle and ends pouring.
                gmeBody.transform.localRotation = Quaternion.Euler(-90, 0, 0);
                gmeQDBottom.SetActive(false);
                labObj.labRongQi.isQingDao = false;
            }
        }

        //液体
        if (labObj.chemContainer.all_yeti_tiji < 0.0499f && Lab3D.currentSceneName != "测试专用")
        {
            LabObjectChem c = LabRongQi.WorldPositionInWitchRongQiInWater(transform.position);
            if (c != null)
            {
                LabRongQi.SendYaoPin(Lab3D.LAB_MSG_DecLiquitds, c.chemContainer, labObj.chemContainer, 0.05f);
            }
        }

        // While held, physics is paused and the velocity zeroed. Otherwise gravity and kinematic
        // settings come back from labObj, and only vertical velocity is kept, so the rod can fall
        // but not slide.
        if (gameObject.layer == LayerMask.NameToLayer("VRIgnoreObsWP") && Lab3D.mouseState == MouseState.DOWN)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        // The order matters: link data is refreshed, Lab3D propagates links, link positions are
        // applied, then clamping. The second refresh stores the final clamped position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnTriggerEnter(Collider other)
    {
        if (other.name == "_SettingXY")
        {
            // Any liquid above 1e-05 sends 0.05 to the trigger parent's container and sets its
            // intDates[0] to 1. If the parent isn't a LabObjectChem, the "as" cast yields null and
            // nothing happens.
            if (labObj.chemContainer.all_yeti_tiji > 1e-05)
            {
                LabObjectChem labObjRQ = Lab3D.FindLabObjectByGameObject(other.transform.parent.gameObject) as LabObjectChem;
                if (labObjRQ == null)
                {
                    return;
                }
                LabRongQi.SendYaoPin(Lab3D.LAB_MSG_DecLiquitds, labObj.chemContainer, labObjRQ.chemContainer, 0.05f);
                labObjRQ.intDates[0] = 1;
                return;
            }
        }
        if (other.name.StartsWith("_yinLiu"))
        {
            isYinLiu = true;
            // The target is an offset in the trigger's grandparent's local space, converted to
            // world space.
            yinLiuPos = other.transform.parent.parent.TransformPoint(new Vector3(0.0215f, 0.039f, 0));
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnTriggerStay(Collider other)
    {
        if (other.name == "_SettingXY")
        {
            // Keeps the rod from sinking below the trigger's origin; for example, at y 0.80
            // against 0.82 it moves to 0.8201.
            if (transform.position.y < other.transform.position.y)
            {
                transform.position = new Vector3(transform.position.x, other.transform.position.y + 0.0001f, transform.position.z);
            }
        }
        else if (other.name.StartsWith("_Body_jinchukou_zhengfa"))
        {
            // Set on every stay frame. The rod is held 0.0001 above the "_其他总体积" child of the
            // trigger's parent.
            isZhengFa = true;
            Transform tot = other.transform.parent.Find("_其他总体积");
            if (transform.position.y < tot.position.y)
            {
                transform.position = new Vector3(transform.position.x, tot.position.y + 0.0001f, transform.position.z);
            }
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnTriggerExit(Collider other)
    {
        // The exit test checks the same prefix as the enter test, so every guide trigger that
        // sets isYinLiu also clears it here.
        if (other.name.StartsWith("_yinLiu"))
        {
            // Leaving a guide re-arms the one-time snap in Update.
            isYinLiu = false;
            isCanDrag = true;
            return;
        }
        if (other.name.StartsWith("_Body_jinchukou_zhengfa"))
        {
            isZhengFa = false;
        }
    }
    //鼠标相关函数
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        // Link positioning is skipped while the rod is being dragged.
        if (Lab3D.mouseState == MouseState.DOWN && gameObject.layer == LayerMask.NameToLayer("VRIgnoreObsWP"))
        {
            return;
        }
        //
        GameObject otherObj = null;
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // Links other than "OnlyMove" make the body kinematic and place it at the linked
            // property's position plus the stored offset. This needs a Rigidbody on the object.
            if (linkedTo.linkType != "OnlyMove")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }
            // "OnlyMove" links apply only when the rod is on the drag layer without the mouse
            // down, or when it has exactly one link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("VRIgnoreObsWP") && labObj.linkedTos.Count != 1)
            {
                continue;
            }
            // Only z is copied from the object found by guid; x and y are kept.
            otherObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, otherObj.transform.position.z);
        }
    }
    //更新连接点的坐标
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    { }
    //
    //更新连接点的坐标
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        // Writes the current position into every link-to property, so the link data tracks where
        // the rod is now.
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }
}
