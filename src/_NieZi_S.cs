/*
 * Drives a draggable lab object that takes a solid out of one container and puts it into another.
 * Awake registers the object with Lab3D and detaches a preview copy. Each Update, while it is
 * dragged with the mouse down, the object in CollideByNieZi is matched by name prefix and the
 * preview is posed at that object's anchor child, arming an add or a delete. On mouse up the armed
 * action snaps to the preview pose, tweens toward the target and starts GetYP or DelYP.
 * isHaveSolid joins the two: GetYP sets it, so the next touch arms a delete rather than an add.
 */
using System.Collections;
using UnityEngine;

public partial class _NieZi_S : MonoBehaviour
{
    GameObject gmeObjMain;

    LabObjectChem labObj;

    /// <summary>
    /// Name prefixes a touched object must start with before any add or delete is armed; the first
    /// match wins, and every match leads to the same lookup.
    /// </summary>
    string[] CanAddYPByNZ = new string[6];

    GameObject gmeYP;
    /// <summary>
    /// Local position of the YP child saved in Start, so GetYP can show it again after it was
    /// parked out of view.
    /// </summary>
    Vector3 gmeYP_Pos;

    bool isAddYP;

    bool isDelYP;

    /// <summary>
    /// Set by GetYP only when a solid was taken and cleared by DelYP; while true, touching a
    /// container arms a delete instead of an add.
    /// </summary>
    bool isHaveSolid;

    /// <summary>
    /// Symbol of the last solid found by GetYP; it keeps its old value if no matching entry is
    /// found, and DelYP adds whatever it holds.
    /// </summary>
    string YPname;

    /// <summary>
    /// Target object captured during the drag and read by the coroutines after mouse up.
    /// </summary>
    GameObject gmeRongQi;

    bool isFirstChangePosition;

    /// <summary>
    /// Read each dragging frame; null means nothing is touched and clears both armed flags.
    /// </summary>
    public GameObject CollideByNieZi;

    GameObject NieZiInChild;

    void Awake()
    {
        // This component's own object; the rename below gives it a unique name.
        gmeObjMain = this.gameObject;
        gmeObjMain.name = "NieZi_S" + Lab3D.ObjNameNO++;

        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.type = "NieZi";
        labObj.prefabName = "LabObj_NieZi_S";
        labObj.parentName = "";
        labObj.position0 = this.transform.position;
        labObj.scale0 = this.transform.localScale;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        // Keeps the object inside the desktop bounds, 0.01 in from the x and z edges and 0.003
        // above the desktop floor.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.01f, Lab3D.labScene.desktopMin.y + 0.003f, Lab3D.labScene.desktopMin.z + 0.01f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.01f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.01f);
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.isRigidbody = false;
        labObj.isCastShadows = true;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        Lab3D.AddTCBoxA(labObj, "NieZi");
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        // Three menu slots, but only slot 1 gets a label and a state; slots 0 and 2 stay null and
        // 0.
        labObj.labMenu.iCount = 3;
        labObj.labMenu.strMenu = new string[3];
        labObj.labMenu.strMenu[1] = "删除【试管】";
        labObj.labMenu.iMenuState = new int[3];
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.menuPosition = new Vector3(30f, 30f, 0f);

        Lab3D.labObjs.Add(labObj);
        CanAddYPByNZ[0] = "WanYuan";
        CanAddYPByNZ[1] = "试管";
        CanAddYPByNZ[2] = "ShiGuan01";
        CanAddYPByNZ[3] = "WanYuan";
        CanAddYPByNZ[4] = "WanYuan(';'+')";
        CanAddYPByNZ[5] = "WanYuan - Copy";

        // The child is detached below, so its world pose can be set freely as a preview. Because
        // it then no longer dies with its parent, OnDestroy has to remove it.
        NieZiInChild = Lab3D.GetChildGameObjectByName(this.gameObject, "NieZi_S");
        NieZiInChild.SetActive(false);
        NieZiInChild.transform.SetParent(null);
    }

    void Start()
    {
        gmeYP = this.transform.Find("YP").gameObject;
        gmeYP_Pos = gmeYP.transform.localPosition;
        // Parks YP 1000 units up so it stays out of view until GetYP gives it a solid.
        gmeYP.transform.localPosition = new Vector3(0f, 1000f, 0f);
        this.labObj.gmeObj.transform.position = this.labObj.position0;
        // Resets rotation to identity before applying eulerAngles0, so the saved angles are
        // applied once from a clean pose rather than stacked onto the prefab's rotation.
        this.labObj.gmeObj.transform.rotation = Quaternion.identity;
        this.labObj.gmeObj.transform.localScale = this.labObj.scale0;
        this.labObj.gmeObj.transform.Rotate(this.labObj.eulerAngles0);
        if (this.labObj.isRigidbody)
        {
            this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = this.labObj.isUseGravity;
            this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = this.labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Runs one frame of logic at once, so position fixes and link data are right before the
        // first real frame.
        Update();
    }

    void Update()
    {
        if (gmeObjMain.layer == LayerMask.NameToLayer("LabObj_Drag") && Lab3D.mouseState == MouseState.DOWN)
        {
            if (Lab3D.currentSceneName == "ShiGuan_S_Nacl")
            {
                // Only in this scene, a rotated pose is replaced with a z-roll of 90 degrees and
                // lifted 0.08, and the floor limit is raised by the same 0.08 so the lifted object
                // is not pushed back down.
                if (this.transform.eulerAngles.y != 0)
                {
                    this.transform.eulerAngles = new Vector3(0f, 0f, 90f);
                    this.transform.position += new Vector3(0f, 0.08f, 0f);
                }
                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.01f, Lab3D.labScene.desktopMin.y + 0.08f, Lab3D.labScene.desktopMin.z + 0.01f);
            }
            LabObjectChem labObjectChem = null;
            if (CollideByNieZi != null)
            {
                // Scans Players only to check that the touched object is one of them; if it is
                // not, nothing changes and the flags keep their earlier values.
                foreach (GameObject gmeT in Lab3D.Players)
                {
                    if (gmeT != CollideByNieZi.transform.gameObject)
                    {
                        continue;
                    }

                    bool isMatched = false;
                    int nameIndex = 0;

                    while (nameIndex < CanAddYPByNZ.Length)
                    {
                        if (CollideByNieZi.transform.gameObject.name.StartsWith(CanAddYPByNZ[nameIndex]))      //如果碰撞试管或者晚缘
                        {
                            labObjectChem = Lab3D.FindLabObjectByGameObject(CollideByNieZi.transform.gameObject) as LabObjectChem;
                            isMatched = true;
                            break;
                        }
                        nameIndex++;
                    }
                    // A sealed container (isMiFeng) or a name with no listed prefix disarms
                    // everything.
                    if (!isMatched || labObjectChem.chemContainer.isMiFeng)
                    {
                        isAddYP = false;
                        isDelYP = false;
                        gmeRongQi = null;
                        break;
                    }
                    if (isHaveSolid)
                    {
                        if (CollideByNieZi.transform.gameObject.name.StartsWith("WanYuan"))
                        {
                            NieZiInChild.transform.position = Lab3D.GetChildGameObjectStartsWith(CollideByNieZi.transform.gameObject, "玻璃片 - S").transform.position;
                        }
                        else
                        {
                            NieZiInChild.transform.position = Lab3D.GetChildGameObjectStartsWith(CollideByNieZi.transform.gameObject, "_ShiJianTai").transform.position;
                        }
                        gmeRongQi = CollideByNieZi.transform.gameObject;
                        // The preview tilt follows the container's z-roll. With a roll of 30,
                        // isQingDao gives z = 90 - 30 = 60 with a 180 turn about y; otherwise z =
                        // 30 + 90 = 120.
                        if (labObjectChem.labRongQi.isQingDao)
                        {
                            NieZiInChild.transform.localEulerAngles = new Vector3(0f, 180f, 90f - gmeRongQi.transform.localEulerAngles.z);
                        }
                        else
                        {
                            NieZiInChild.transform.localEulerAngles = new Vector3(0f, 0f, gmeRongQi.transform.localEulerAngles.z + 90f);
                        }
                        isDelYP = true;
                        NieZiInChild.SetActive(true);
                        break;
                    }
                    // An add is offered only by objects whose names start with this prefix, and
                    // only while isHaveSolid is false, because that branch breaks out first.
                    if (CollideByNieZi.transform.gameObject.name.StartsWith("WanYuan - Copy"))
                    {
                        NieZiInChild.transform.position = Lab3D.GetChildGameObjectStartsWith(CollideByNieZi.transform.gameObject, "_ShiJianTai").transform.position;
                        NieZiInChild.transform.localEulerAngles = new Vector3(0f, 0f, 90f);
                        isAddYP = true;
                        NieZiInChild.SetActive(true);
                        gmeRongQi = CollideByNieZi.transform.gameObject;
                    }
                    break;
                }
            }
            else
            {
                isAddYP = false;
                isDelYP = false;
                gmeRongQi = null;
                NieZiInChild.SetActive(false);
            }
        }
        else
        {
            NieZiInChild.SetActive(false);
        }
        if (gmeObjMain.layer == LayerMask.NameToLayer("LabObj_Drag") && Lab3D.mouseState == MouseState.UP)
        {
            if (isAddYP)
            {
                // Snaps to the preview pose first, so the stop point below is measured from where
                // the user saw the preview.
                gmeObjMain.transform.position = NieZiInChild.transform.position;
                gmeObjMain.transform.eulerAngles = NieZiInChild.transform.eulerAngles;
                Vector3 addVector3 = gmeRongQi.transform.position - gmeObjMain.transform.position;
                // Stops 0.08 short of the container's pivot along the approach line. If the
                // container is 0.2 straight below, the tween ends 0.08 above it. The coroutine
                // starts on the same frame and waits out this one-second tween.
                iTween.MoveTo(gmeObjMain, gmeRongQi.transform.position - addVector3.normalized * 0.08f, 1f);
                StartCoroutine("GetYP");
                isAddYP = false;
            }
            if (isDelYP)
            {
                gmeObjMain.transform.position = NieZiInChild.transform.position;
                gmeObjMain.transform.eulerAngles = NieZiInChild.transform.eulerAngles;
                Vector3 delVector3 = gmeRongQi.transform.position - gmeObjMain.transform.position;
                // Same approach as the add, but it stops 0.085 short.
                iTween.MoveTo(gmeObjMain, gmeRongQi.transform.position - delVector3.normalized * 0.085f, 1f);
                StartCoroutine("DelYP");
                isDelYP = false;
            }
        }
        if (gmeObjMain.layer == LayerMask.NameToLayer("LabObj_Drag") && Lab3D.mouseState == MouseState.DOWN)
        {
            // While dragged, physics is neutralised so the object follows the cursor; on release,
            // gravity and kinematic come back from labObj and only vertical speed is kept.
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                this.labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                this.labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = this.labObj.isUseGravity;
            this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = this.labObj.isKinematic;
            this.labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            this.labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, this.labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
        }
        // Link data is refreshed before and after the position fixes, so objects linked to this
        // one see the clamped final position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(this.labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(this.labObj);
        Lab3D.FixVelocity(this.labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    IEnumerator GetYP()
    {
        yield return new WaitForSeconds(1f);
        // After the approach tween ends, lifts to 0.09 above the container's _ShiJianTai child,
        // keeping x; z is set to 0.
        iTween.MoveTo(this.gmeObjMain, new Vector3(this.transform.position.x, this.gmeRongQi.transform.Find("_ShiJianTai").position.y + 0.09f, 0f), 1f);
        LabObjectChem labObjectChem = Lab3D.FindLabObjectByGameObject(gmeRongQi.gameObject) as LabObjectChem;
        for (int i = 0; i < labObjectChem.chemContainer.yp.Count; i++)
        {
            // Only the first entry whose wutai is "rouzhuo" is considered; the loop breaks after
            // it, whether or not enough of it was present.
            if (labObjectChem.chemContainer.yp[i].wutai == "rouzhuo")
            {
                this.YPname = labObjectChem.chemContainer.yp[i].symbol;
                if (labObjectChem.chemContainer.yp_zhiliang[i] >= 1f)
                {
                    this.isHaveSolid = true;
                    this.labObj.chemContainer.AddYP_By_ml(this.YPname, 2f);
                    // Removes the moles matching 2 ml: 2 × midu / fenziliang. For midu 2.16 and
                    // fenziliang 58.5 this is 4.32 / 58.5 ≈ 0.074 mol.
                    labObjectChem.chemContainer.yp_mol[i] -= 2f * labObjectChem.chemContainer.yp[i].midu / labObjectChem.chemContainer.yp[i].fenziliang;
                    LabRongQi.UpdateChemContainer(labObjectChem.chemContainer, 0f);
                    this.gmeYP.transform.localPosition = this.gmeYP_Pos;
                    Material material = Resources.Load("Materials/" + labObjectChem.chemContainer.yp[i].material) as Material;
                    // The loaded material is applied to YP's first three children, which must
                    // exist.
                    this.gmeYP.transform.GetChild(0).GetComponent<MeshRenderer>().material = material;
                    this.gmeYP.transform.GetChild(1).GetComponent<MeshRenderer>().material = material;
                    this.gmeYP.transform.GetChild(2).GetComponent<MeshRenderer>().material = material;
                }
                break;
            }
        }
        // The second wait lets the lift tween finish before the rotation is reset and the result
        // checked.
        yield return new WaitForSeconds(1f);
        this.gmeObjMain.transform.eulerAngles = Vector3.zero;
        if (this.YPname == "无")
        {
            Lab3D.ShowMessageBox("错误", "药品数量过少");
            yield break;
        }
        if (this.YPname == "Cu")
        {
            Lab3D.ShowMessageBox("错误", "添加药品种类不当");
        }
    }

    IEnumerator DelYP()
    {
        yield return new WaitForSeconds(1f);
        // Empties this object's own container and parks YP out of view again before moving.
        this.labObj.chemContainer.ClearYP();
        this.gmeYP.transform.localPosition = new Vector3(-0.071f, 1000f, 0f);
        Vector3 normVector3 = gmeRongQi.transform.position - gmeObjMain.transform.position;
        normVector3.Normalize();
        // Test-tube style targets are approached at _ShiJianTai, WanYuan targets at "玻璃片 - S", the
        // same anchors used when the preview was posed. Both stop 0.09 short of the anchor.
        if (gmeRongQi.name.StartsWith("WanYuan") == false)     //试管
        {
            iTween.MoveTo(this.gmeObjMain, Lab3D.GetChildGameObjectStartsWith(gmeRongQi, "_ShiJianTai").transform.position - normVector3 * 0.09f, 1f);
        }
        else
        {
            iTween.MoveTo(this.gmeObjMain, Lab3D.GetChildGameObjectStartsWith(gmeRongQi, "玻璃片 - S").transform.position - normVector3 * 0.09f, 1f); //晚缘
        }
        LabObjectChem labObjectChem = Lab3D.FindLabObjectByGameObject(gmeRongQi) as LabObjectChem;
        // Adds a fixed 2 ml of YPname, whatever amount was taken earlier.
        labObjectChem.chemContainer.AddYP_By_ml(this.YPname, 2f);
        isHaveSolid = false;
        yield return new WaitForSeconds(1f);
        this.gmeObjMain.transform.eulerAngles = Vector3.zero;
    }

    public void UpdateLinkByPropertys()
    {
    }

    public void UpdateLinkToPropertys()
    {
        // Pushes this object's current position into each outgoing link, so objects attached to it
        // can follow.
        foreach (Lab3D.LinkToProperty linkToProperty in this.labObj.linkToPropertys)
        {
            linkToProperty.position = this.labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // While it is being dragged, links do not override the cursor position.
        if (gmeObjMain.layer == LayerMask.NameToLayer("LabObj_Drag") && Lab3D.mouseState==MouseState.DOWN)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in this.labObj.linkedTos)
        {
            if (linkedTo.linkType != "Desktop")
            {
                // Any non-desktop link pins the object at the linked object's position plus the
                // stored offset and makes it kinematic, so physics does not pull it away.
                this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                Transform tranLabObj = this.labObj.gmeObj.transform;
                Vector3 linkedPosition;
                this.labObj.gmeObj.transform.position = (linkedPosition = linkedTo.linkByProperty.position + linkedTo.relativePosition);
                tranLabObj.position = linkedPosition;
                continue;
            }
            // A desktop link only aligns z with the desktop object. It applies when the object is
            // on the drag layer with the mouse not down, or when that link is the only one.
            if (this.labObj.gmeObj.layer == LayerMask.NameToLayer("LabObj_Drag") || this.labObj.linkedTos.Count == 1)
            {
                GameObject gmeT = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                this.labObj.gmeObj.transform.position = new Vector3(this.labObj.gmeObj.transform.position.x, this.labObj.gmeObj.transform.position.y, gmeT.transform.position.z);
            }
        }
    }

    private void OnDestroy()
    {
        // Needed because Awake detached this preview from the hierarchy.
        Destroy(NieZiInChild);
    }
}
