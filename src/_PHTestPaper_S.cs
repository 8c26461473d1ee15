/*
 * Simulates a pH test strip in the 3D lab. It registers with Lab3D as a chemical container, reads
 * that container's pH every frame and maps it to a colour from a 16-entry table. When intDates[0]
 * is set to 1 elsewhere, a top dot fades in and shrinks, and a bottom dot, once enabled, keeps
 * easing toward the current pH colour. Awake must run first to build labObj and the table, Start
 * places the object and configures its container, and Update animates, handles dragging and
 * re-syncs links with Lab3D in a fixed order.
 */
using UnityEngine;

public class _PHTestPaper_S : MonoBehaviour
{

    /// <summary>
    /// Registry record shared with Lab3D; its chemContainer supplies the pH, and its link lists
    /// drive the collider and placement logic.
    /// </summary>
    LabObjectChem labObj;
    public GameObject gmeSurfaceTop, gmeSurfaceBottom, gmeTestPaper;
    /// <summary>
    /// Per-renderer material instances taken in Awake, so tinting the dots of one strip leaves
    /// other strips unchanged.
    /// </summary>
    Material dotMaterialTop, dotMaterialBottom;
    float oldMouseX, oldMouseY;
    /// <summary>
    /// Colour for each integer pH from 0 to 15; Update interpolates between neighbouring entries.
    /// </summary>
    Color[] colPHS;
    /// <summary>
    /// Texture scale of each dot: it starts at 1, decays toward a floor of 0.25, and a top value of
    /// 0 means the top dot is idle.
    /// </summary>
    float baseScaleTop, baseScaleBottom;
    /// <summary>
    /// Dot alpha, rising by 1 per second up to 1 after each trigger.
    /// </summary>
    float col_aTop, col_aBottom;
    Color colorTop, colorBottom;
    /// <summary>
    /// Set on the first trigger and never cleared, so the bottom dot keeps updating from then on.
    /// </summary>
    bool isBottomEnabled;
    float timeForJiShi;

    private void Awake()
    {
        // Post-increment: with a counter of 3 the object becomes PHTestPaper3, the counter becomes
        // 4, and showName uses 4 - 1 = 3 so both names share the same number.
        gameObject.name = "PHTestPaper" + Lab3D.ObjNameNO++;
        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.showName = "PH试纸" + (Lab3D.ObjNameNO - 1);
        labObj.name = gameObject.name;
        labObj.prefabName = "_PHTestPaper_S";

        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.isCastShadows = true;

        dotMaterialTop = gmeSurfaceTop.GetComponent<MeshRenderer>().material;
        dotMaterialBottom = gmeSurfaceBottom.GetComponent<MeshRenderer>().material;

        // Slot 0 is the trigger flag that Update polls; 1 starts a dot animation and Update resets
        // it to 0.
        labObj.intDates.Add(0);

        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "";
        linkToProperty.linkNameSW = "";
        // Placeholder position; UpdateLinkToPropertys overwrites it with the strip's world
        // position every frame.
        linkToProperty.position = new Vector3(0, 0, 0);

        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30f, 30f, 0f);
        labObj.labMenu.strMenu = new string[4];
        labObj.labMenu.strMenu[0] = "重置";
        labObj.labMenu.strMenu[1] = "垂直上下移动";
        labObj.labMenu.strMenu[2] = "显示设置";
        labObj.labMenu.strMenu[3] = "删除";
        labObj.labMenu.iCount = 4;
        // One state per menu entry, all starting at -1, matching the four strings and iCount.
        labObj.labMenu.iMenuState = new int[4];
        labObj.labMenu.iMenuState[0] = -1;
        labObj.labMenu.iMenuState[1] = -1;
        labObj.labMenu.iMenuState[2] = -1;
        labObj.labMenu.iMenuState[3] = -1;

        labObj.settingDialogName = "_PHTestPaperSettingDialog";

        labObj.parentName = "";

        labObj.limitEZType = 0;
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitPZType = 2;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitVZType = 1;
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        // Position limits are the desktop bounds pulled inward by 0.005 on x and z, with y left at
        // the desktop values.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.005f);
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.005f);
        labObj.limitMinVelocity = Vector3.zero;
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);

        Lab3D.AddTCBoxA(labObj, "");

        colPHS = new Color[16];
        colPHS[0] = new Color(176 / 255f, 84 / 255f, 90 / 255f);
        colPHS[1] = new Color(200 / 255f, 95 / 255f, 102 / 255f);
        colPHS[2] = new Color(235 / 255f, 93 / 255f, 70 / 255f);
        colPHS[3] = new Color(240 / 255f, 135 / 255f, 92 / 255f);
        colPHS[4] = new Color(250 / 255f, 140 / 255f, 65 / 255f);
        colPHS[5] = new Color(242 / 255f, 183 / 255f, 95 / 255f);
        colPHS[6] = new Color(250 / 255f, 183 / 255f, 60 / 255f);
        colPHS[7] = new Color(182 / 255f, 176 / 255f, 83 / 255f);
        colPHS[8] = new Color(130 / 255f, 143 / 255f, 91 / 255f);
        colPHS[9] = new Color(92 / 255f, 128 / 255f, 115 / 255f);
        colPHS[10] = new Color(70 / 255f, 93 / 255f, 132 / 255f);
        colPHS[11] = new Color(86 / 255f, 80 / 255f, 140 / 255f);
        colPHS[12] = new Color(94 / 255f, 71 / 255f, 140 / 255f);
        colPHS[13] = new Color(92 / 255f, 56 / 255f, 128 / 255f);
        colPHS[14] = new Color(72 / 255f, 50 / 255f, 106 / 255f);
        colPHS[15] = new Color(56 / 255f, 39 / 255f, 83 / 255f);

        // Registering last means Lab3D only sees the record once it is fully configured.
        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        // Restores the saved transform: rotation is reset to identity before applying
        // eulerAngles0, so the result does not depend on any earlier rotation.
        UpdateLinkByPropertys();
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // Clamps the restored pose into the limits set in Awake before the container is
        // configured.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        labObj.labRongQi.maxHeightQD = -0.1f;
        labObj.labRongQi.cutPlanePosition = Vector3.zero;

        labObj.chemContainer.isAutoFanYing = true;
        labObj.chemContainer.fanYingSpeed = 1f;
        // Gives the container a very small maximum volume; liquid received is handled by the
        // removal step at the start of Update.
        labObj.chemContainer.fMaxV = 0.000001f;
        labObj.chemContainer.isHydrogenion = true;
        labObj.chemContainer.isDissolving = false;

        UpdateLinkToPropertys();
        // Runs one Update pass right away, so the pH colour, dot materials and link data are set
        // from the start.
        Update();
    }

    void Update()
    {
        // Once the container holds liquid and more than 0.1 s has passed since timeForJiShi, the
        // entry found by GetYPIndex("") is removed; a negative index means none exists and nothing
        // happens.
        if (labObj.chemContainer.all_yeti_tiji > 0f && Time.time - timeForJiShi > 0.1f)
        {
            int ypIndex = labObj.chemContainer.GetYPIndex("");
            if (ypIndex >= 0)
            {
                labObj.chemContainer.yp.RemoveAt(ypIndex);
            }
        }

        // The strip's collider becomes a trigger while any link of type "" is present and stays
        // solid otherwise.
        gmeTestPaper.GetComponent<BoxCollider>().isTrigger = false;
        for (int i = 0; i < labObj.linkedTos.Count; i++)
        {
            if (labObj.linkedTos[i].linkType == "")
            {
                gmeTestPaper.GetComponent<BoxCollider>().isTrigger = true;
                break;
            }
        }

        // pH ≤ 0 and ≥ 15 clamp to the end colours; between them the loop finds the unit interval.
        // Example: pH 7.25 gives ph = 7 and key 0.25, so each channel is colPHS[7] plus a quarter
        // of the step to colPHS[8].
        float fGetPH = labObj.chemContainer.GetPH();
        Color col0 = Color.black;
        if (fGetPH <= 0f)
        {
            col0 = colPHS[0];
        }
        else if (fGetPH >= 15f)
        {
            col0 = colPHS[15];
        }
        else
        {
            for (int ph = 0; ph < 15; ph++)
            {
                if (fGetPH >= ph && fGetPH < ph + 1)
                {
                    float fLerpKey1 = fGetPH - ph;
                    col0 = new Color(colPHS[ph].r + fLerpKey1 * (colPHS[ph + 1].r - colPHS[ph].r),
                        colPHS[ph].g + fLerpKey1 * (colPHS[ph + 1].g - colPHS[ph].g),
                        colPHS[ph].b + fLerpKey1 * (colPHS[ph + 1].b - colPHS[ph].b));
                    break;
                }
            }
        }

        // col0 stays black only when no branch matched, such as a NaN pH, because NaN fails every
        // comparison above.
        if (col0 == Color.black)
        {
            Debug.Log("PH color not found");
        }

        // Consumes the trigger. The top dot restarts at scale 1 only if it was idle; if it is
        // already animating, only its alpha restarts from 0. The bottom dot is initialised only on
        // the very first trigger.
        if (labObj.intDates[0] == 1)
        {
            labObj.intDates[0] = 0;
            colorTop = col0;
            col_aTop = 0f;
            if (baseScaleTop == 0f)
            {
                baseScaleTop = 1f;
                col_aTop = 0f;
            }
            if (!isBottomEnabled)
            {
                isBottomEnabled = true;
                baseScaleBottom = 1f;
                colorBottom = col0;
                col_aBottom = 0f;
            }
        }

        if (baseScaleTop > 0f)
        {
            // Scale shrinks by scale × deltaTime per frame, roughly exponential decay: from 1 to
            // the 0.25 floor takes about ln 4 ≈ 1.4 s.
            baseScaleTop -= baseScaleTop * Time.deltaTime;
            if (baseScaleTop < 0.25f)
            {
                baseScaleTop = 0.25f;
            }
            col_aTop += 1f * Time.deltaTime;
            if (col_aTop > 1f)
            {
                col_aTop = 1f;
            }

            // The top dot uses the live pH colour at 90% brightness. The offset 0.5 − scale/2
            // keeps the texture window centred: scale 1 gives offsets (0, 0), and scale 0.25 gives
            // (0.375, −0.5) with a y scale of 2.
            dotMaterialTop.color = new Color(col0.r * 0.9f, col0.g * 0.9f, col0.b * 0.9f, col_aTop);
            dotMaterialTop.SetTextureScale("_MainTex", new Vector2(baseScaleTop, baseScaleTop * 8f));
            dotMaterialTop.SetTextureOffset("_MainTex", new Vector2(-baseScaleTop / 2f + 0.5f, -(baseScaleTop * 8f) / 2f + 0.5f));

            // On reaching the floor the top dot goes idle; its material keeps its last values, and
            // the container's fcs list is cleared.
            if (baseScaleTop == 0.25f)
            {
                baseScaleTop = 0f;
                labObj.chemContainer.fcs.Clear();
            }
        }

        if (isBottomEnabled)
        {
            baseScaleBottom -= baseScaleBottom * Time.deltaTime;
            if (baseScaleBottom < 0.25f)
            {
                baseScaleBottom = 0.25f;
            }
            col_aBottom += 1f * Time.deltaTime;
            if (col_aBottom > 1f)
            {
                col_aBottom = 1f;
            }

            // Eases each channel toward the pH colour by half the gap per second. Example: with a
            // gap of 0.4 at 50 fps, the channel moves 0.004 that frame, so changes show gradually.
            colorBottom = new Color(colorBottom.r + (col0.r - colorBottom.r) / 2f * Time.deltaTime,
            colorBottom.g + (col0.g - colorBottom.g) / 2f * Time.deltaTime,
            colorBottom.b + (col0.b - colorBottom.b) / 2f * Time.deltaTime);

            dotMaterialBottom.color = new Color(colorBottom.r * 0.9f, colorBottom.g * 0.9f, colorBottom.b * 0.9f, col_aBottom);
            dotMaterialBottom.SetTextureScale("_MainTex", new Vector2(baseScaleBottom, baseScaleBottom * 8f));
            dotMaterialBottom.SetTextureOffset("_MainTex", new Vector2(-baseScaleBottom / 2f + 0.5f, -(baseScaleBottom * 8f) / 2f + 0.5f));
        }

        // While the strip is on the Default layer and the mouse is down, any Rigidbody is stilled
        // so dragging is not fought by physics. Otherwise the configured gravity and kinematic
        // flags come back and only vertical velocity is kept.
        if (gameObject.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == MouseState.DOWN)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            }
        }
        else
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
            }
        }

        // Order matters: publish link data, let Lab3D resolve links, move to the holder, then
        // clamp. Publishing again afterwards makes linked objects see the final clamped position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    public void UpdateLinkByPropertys()
    {

    }

    /// <summary>
    /// Copies the current world position into every link-to property, so objects attached to this
    /// strip read where it is now.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // Skipped while the strip is being dragged, so links do not pull it away from the mouse.
        if (gameObject.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // Any link other than type "x" pins the strip rigidly at the holder's position plus
            // the stored offset; a Rigidbody on the object, if present, is made kinematic.
            if (linkedTo.linkType != "x")
            {
                Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
                if (rb != null)
                {
                    rb.isKinematic = true;
                }
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }
            // A link of type "x" only aligns the strip's z with the linked object's z, keeping x
            // and y. This happens when the strip is on the Default layer or has just this one
            // link.
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("Default") || labObj.linkedTos.Count == 1)
            {
                GameObject gmeKaoPao = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(
                    labObj.gmeObj.transform.position.x,
                    labObj.gmeObj.transform.position.y,
                    gmeKaoPao.transform.position.z);
            }
        }
    }
}
