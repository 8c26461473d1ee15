/*
 * Drives a dip-test strip in the chemistry lab scene: Awake builds and registers its LabObjectChem
 * record, menu, pH colour table and a "conLiquid" link point, and Start sets the container limits
 * and restores the saved transform. Each frame Update caps the absorbed liquid, maps the
 * container's pH to a colour and animates two coloured spots on the strip's surfaces. It then
 * holds or releases the rigidbody depending on whether the object is being dragged, and runs the
 * link updates so that attached objects and this one stay positioned together.
 */
using UnityEngine;
public class _ShiRuiBlueTestPaper_S : MonoBehaviour {
    LabObjectChem labObj;
    public GameObject gmeSurfaceTop, gmeSurfaceBottom,gmeTestPaper;
    Material dotMaterialTop, dotMaterialBottom;
    float oldMouseX, oldMouseY;
    Color[] colPHS;
    float baseScaleTop = 1, baseScaleBottom = 1;
    float col_aTop = 0, col_aBottom = 0;
    Color colorTop= Color.black, colorBottom = Color.black;
    bool isBottomEnabled = false;
    private void Awake()
    {
        labObj = new LabObjectChem();
        labObj.gmeObj = this.gameObject;
        // The object name and the shown name share one counter value: the name takes ObjNameNO
        // before the increment, and the shown name uses ObjNameNO - 1, which is that same value.
        this.gameObject.name = "西林瓶" + Lab3D.ObjNameNO++;
        labObj.name = this.gameObject.name;
        labObj.parentName = "";
        labObj.showName = "石蕊试纸" + (Lab3D.ObjNameNO- 1);
        labObj.prefabName = "scene_g35_jhpxg_01";
        labObj.scale0 = this.transform.localScale;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.position0 = this.transform.position;

        dotMaterialTop = gmeSurfaceTop.GetComponent<MeshRenderer>().material;
        dotMaterialBottom = gmeSurfaceBottom.GetComponent<MeshRenderer>().material;

        labObj.isUseGravity = false;
        labObj.isMenuEnable = true;
        labObj.isCastShadows = true;
        labObj.isKinematic = false;
        labObj.isRigidbody = false;
        // The allowed position range is the desktop bounds pulled in by 0.005 on x and z, so the
        // strip cannot be placed right at the table edge.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.005f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.005f);
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitMinVelocity = Vector3.zero;
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        
        labObj.settingDialogName = "设置石蕊试纸";
        // intDates[0] acts as a one-shot flag: when something sets it to 1, the next Update starts
        // a new colour spot and resets it to 0.
        labObj.intDates.Add(0);
        labObj.labMenu = new LabMenu();
        labObj.labMenu.iCount = 3;
        labObj.labMenu.iMenuState = new int[3];
        labObj.labMenu.iMenuState[0] = 2;
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.strMenu = new string[3];
        labObj.labMenu.strMenu[0] = "打开或隐藏 对象名称";
        labObj.labMenu.strMenu[1] = "编辑石蕊试纸";
        labObj.labMenu.strMenu[2] = "查看/截图";
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);

        // Sixteen colours, one per whole pH value from 0 to 15; entries 0–4 share one colour and
        // 5–15 share another, so interpolation only changes the colour between pH 4 and 5.
        colPHS =new Color[16] ;
        colPHS[0] = new Color(0.7372549f, 0.31764707f, 0.38039216f);
        colPHS[1] = new Color(0.7372549f, 0.31764707f, 0.38039216f);
        colPHS[2] = new Color(0.7372549f, 0.31764707f, 0.38039216f);
        colPHS[3] = new Color(0.7372549f, 0.31764707f, 0.38039216f);
        colPHS[4] = new Color(0.7372549f, 0.31764707f, 0.38039216f);
        colPHS[5] = new Color(0.36078432f, 0.70980394f, 1);
        colPHS[6] = new Color(0.36078432f, 0.70980394f, 1);
        colPHS[7] = new Color(0.36078432f, 0.70980394f, 1);
        colPHS[8] = new Color(0.36078432f, 0.70980394f, 1);
        colPHS[9] = new Color(0.36078432f, 0.70980394f, 1);
        colPHS[10] = new Color(0.36078432f, 0.70980394f, 1);
        colPHS[11] = new Color(0.36078432f, 0.70980394f, 1);
        colPHS[12] = new Color(0.36078432f, 0.70980394f, 1);
        colPHS[13] = new Color(0.36078432f, 0.70980394f, 1);
        colPHS[14] = new Color(0.36078432f, 0.70980394f, 1);
        colPHS[15] = new Color(0.36078432f, 0.70980394f, 1);

        // The link property has the same name as the box registered here, and its position is
        // refreshed every frame in UpdateLinkToPropertys.
        Lab3D.AddTCBoxA(labObj, "conLiquid");

        Lab3D.LinkToProperty link = new Lab3D.LinkToProperty();
        link.linkNameSW = "conLiquid";
        link.linkType = "あQT_Opel(XXX";
        link.position = new Vector3(0f, 0f, 0f);
        link.rangeMin.y = 0f;
        link.yRevType = 1;
        labObj.linkToPropertys.Add(link);

        Lab3D.labObjs.Add(labObj);
    }
    // Start is called before the first frame update
    void Start()
    {
        // The container holds at most 0.000001 of volume and reacts automatically, so liquid that
        // reaches the strip gives a pH reading that GetPH can report.
        labObj.labRongQi.cutPlanePosition = Vector3.zero;
        labObj.labRongQi.maxHeightQD = 0.1f;
        labObj.chemContainer.fMaxV = 0.000001f;

        labObj.chemContainer.isAutoFanYing = true;
        labObj.chemContainer.fanYingSpeed = 1;
        labObj.chemContainer.isHydrogenion = true;
        labObj.chemContainer.isDissolving = false;

        // The saved transform is applied again here before FixPosition clamps it into the desktop
        // range set in Awake.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Calling Update once here applies the colour, collider and link state before the first
        // rendered frame.
        Update();
    }

    // Update is called once per frame
    void Update()
    {
        // The collider is solid by default and becomes a trigger only while some linked object
        // uses this strip's link type, so it does not push against that object.
        gmeTestPaper.GetComponent<BoxCollider>().isTrigger = false;
        for (int i = 0; i < labObj.linkedTos.Count; i++)
        {
            if (labObj.linkedTos[i].linkType == "あQT_Opel(XXX")
            {
                gmeTestPaper.GetComponent<BoxCollider>().isTrigger = true;
                break;
            }
        }

        // Liquid above 0.05 is scaled down evenly: with a total of 0.2, fCo is 0.25 and every mol,
        // mass and volume entry is cut to a quarter, so the total becomes 0.05.
        if (labObj.chemContainer.all_yeti_tiji > 0.05f)
        {
            float fCo = 0.05f / labObj.chemContainer.all_yeti_tiji;
            for (int te = 0; te < labObj.chemContainer.yp.Count; te++)
            {
                labObj.chemContainer.yp_mol[te] = labObj.chemContainer.yp_mol[te] * fCo;
                labObj.chemContainer.yp_zhiliang[te] = labObj.chemContainer.yp_zhiliang[te] * fCo;
                labObj.chemContainer.yp_tiji[te] = labObj.chemContainer.yp_tiji[te] * fCo;
            }
        }

        float f = labObj.chemContainer.GetPH();
        Color cc = Color.black;
        if (f <= 0)
            cc = colPHS[0];
        else if(f>=15)
            cc = colPHS[15];
        else
        {
            // Linear interpolation between neighbouring table entries: pH 4.5 gives i = 4 and
            // fraction 0.5, which is halfway between colPHS[4] and colPHS[5].
            for (int i = 0; i < 15; i++)
            {
                if(f>=i&&f<i+1)
                {
                    float fraction = f - i;
                    cc = new Color(colPHS[i].r + fraction * (colPHS[i + 1].r - colPHS[i].r), colPHS[i].g + fraction * (colPHS[i + 1].g - colPHS[i].g), colPHS[i].b + fraction * (colPHS[i+1].b - colPHS[i].b));
                    break;
                }
            }
        }

        if (cc == Color.black)
            Debug.Log("TestPaper color not found");

        // A new dip restarts the top spot at full scale, but only if its last animation has
        // finished (scale reset to 0). The bottom spot is enabled only on the first dip and stays
        // on afterwards.
        if (labObj.intDates[0] == 1)
        {
            labObj.intDates[0] = 0;
            colorTop = cc;
            col_aTop = 0;
            if (baseScaleTop == 0)
            {
                baseScaleTop = 1;
                col_aTop = 0;
            }
            if (!isBottomEnabled)
            {
                isBottomEnabled = true;
                baseScaleBottom = 1;
                colorBottom = cc;
                col_aBottom = 0;
            }
        }

        // A top scale of 0 means the spot is idle. Each frame the scale shrinks by scale ×
        // deltaTime, so it decays exponentially, while the alpha rises by deltaTime and reaches 1
        // after about one second.
        if (baseScaleTop > 0)
        {
            baseScaleTop -= baseScaleTop * Time.deltaTime;
            if (baseScaleTop < 0.25f)
            {
                baseScaleTop = 0.25f;
            }
            col_aTop += 1 * Time.deltaTime;
            if (col_aTop > 1)
                col_aTop = 1;
            // The V scale is 8 times the U scale, and the offset keeps the texture centred. At a
            // scale of 0.25, scaleV is 2 and the offset is (0.375, -0.5).
            float scaleV = baseScaleTop * 8;
            // The top spot uses the live pH colour on every frame, darkened to 90%, instead of the
            // colour stored in colorTop.
            dotMaterialTop.color = new Color(cc.r * 0.9f, cc.g * .9f, cc.b * .9f, col_aTop);
            dotMaterialTop.SetTextureScale("_MainTex", new Vector2(baseScaleTop, scaleV));
            dotMaterialTop.SetTextureOffset("_MainTex", new Vector2(-baseScaleTop / 2 + 0.5f, -scaleV / 2 + 0.5f));
            // The scale equals exactly 0.25 only after the clamp above, so this ends the top
            // animation and lets the next dip restart it.
            if (baseScaleTop == 0.25f)
                baseScaleTop = 0f;
        }

        if (isBottomEnabled)
        {
            // The bottom spot shrinks the same way but is never reset, so once it reaches 0.25 it
            // stays there.
            baseScaleBottom -= baseScaleBottom * Time.deltaTime;
            if (baseScaleBottom < 0.25f)
                baseScaleBottom = 0.25f;
            col_aBottom += 1 * Time.deltaTime;
            if (col_aBottom > 1)
                col_aBottom = 1;
            float scaleV = baseScaleBottom * 8;
            // The bottom colour eases toward the current pH colour at half the remaining gap per
            // second; with a gap of 0.4 and a 0.02 s frame, it moves 0.004.
            colorBottom = new Color(colorBottom.r + (cc.r - colorBottom.r) / 2 * Time.deltaTime, colorBottom.g + (cc.g - colorBottom.g) / 2 * Time.deltaTime, colorBottom.b + (cc.b - colorBottom.b) / 2 * Time.deltaTime);
            dotMaterialBottom.color = new Color(colorBottom.r * 0.9f, colorBottom.g * .9f, colorBottom.b * .9f, col_aBottom);
            dotMaterialBottom.SetTextureScale("_MainTex", new Vector2(baseScaleBottom, scaleV));
            dotMaterialBottom.SetTextureOffset("_MainTex", new Vector2(-baseScaleBottom / 2 + 0.5f, -scaleV / 2 + 0.5f));
        }

        // While the object is on the IgnorePick layer and the mouse is down (being dragged), the
        // rigidbody is stopped and put to sleep. Otherwise its saved gravity and kinematic
        // settings are restored and only vertical velocity is kept.
        if (base.gameObject.layer == LayerMask.NameToLayer("IgnorePick") && Lab3D.mouseState == MouseState.DOWN)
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
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y,0);
        }

        // Link properties are refreshed before and after the position work, so that objects linked
        // to this one see both the dragged position and the clamped one.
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

    public void UpdateLinkToPropertys()
    {
        // Every link property exposed by this object is moved to the object's current world
        // position, so anything attached to it follows.
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }
    /// <summary>
    /// Places this object relative to whatever it is attached to. This is skipped while it is being
    /// dragged, so the drag is not overridden.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (base.gameObject.layer == LayerMask.NameToLayer("IgnorePick") && Lab3D.mouseState == MouseState.DOWN)
            return;
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // For links of any other type, the rigidbody is made kinematic and the object is
            // snapped to the linked point plus its stored offset.
            if (linkedTo.linkType != "げQT_Lab3D(0")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("IgnorePick") || labObj.linkedTos.Count == 1)
            {
                GameObject gmeLinked = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinked.transform.position.z);
            }
        }
    }
}
