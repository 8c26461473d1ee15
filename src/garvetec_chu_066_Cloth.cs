/*
 * Sets up and runs a gauze-like lab object. Awake builds a LabObjectChem record, with desktop
 * position limits, a link point, a three-item menu and a drip flag in intDates[0], and adds it to
 * Lab3D.labObjs. Start sets up the chemistry container, restores the saved transform and runs
 * Update once by hand. Each frame, Update caps the container's liquid, plays a fading dot effect
 * on the top and bottom surface materials after a drip is flagged, and freezes or restores the
 * Rigidbody depending on whether the object is being dragged. It then syncs link positions, clamps
 * position and velocity, and syncs the links again.
 */
using UnityEngine;

public class garvetec_chu_066_Cloth : MonoBehaviour
{
    private LabObjectChem labObj;
    public GameObject gmeSurfaceTop;
    public GameObject SurfaceBottom;
    public GameObject gmeSurfaceBottom;
    public GameObject gmeTestPaper;
    public GameObject gmeDiGuan;//滴管的显示效果
    //用一个count控制点滴effect的频率
    private float DianDiCount;

    //试管内上下液面两个实例点滴材质
    private Material dotMaterialTop;
    private Material dotMaterialBottom;

    //记录上一次pH
    private float fOldPH;
    //当前pH颜色
    private Color colorPH;

    private Color[] colPHS;

    private float baseScaleTop;
    private float baseScaleBottom;

    private float col_aTop;
    private float col_aBottom;

    private Color colorTop;
    private Color colorBottom;

    private bool isBottomEnabled;

    private float time;


    private void Awake()
    {
        dotMaterialTop = gmeSurfaceTop.GetComponent<MeshRenderer>().material;
        // The name takes the current ObjNameNO and then increments it, so the ObjNameNO - 1 used
        // for showName below is the same number.
        gameObject.name = "garvetec_chu_066_Cloth" + Lab3D.ObjNameNO++;
        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        labObj.showName =  "纱布" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";

        labObj.position0 = transform.position;
        labObj.scale0 = transform.localScale;
        labObj.eulerAngles0 = transform.eulerAngles;

        labObj.prefabName = "garvetec_chu_066_Cloth";
        labObj.isCastShadows = true;

        labObj.isRigidbody = false;
        labObj.isKinematic = false; labObj.isUseGravity = false;
        // The x and z limits are inset 0.005 from each desktop edge so the object cannot sit
        // exactly on the border; y uses the desktop bounds directly.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.005f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.005f);
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitPXType = 2; labObj.limitPYType = 2; labObj.limitPZType = 2;
        labObj.limitVXType = 1; labObj.limitVYType = 1; labObj.limitVZType = 1;
        labObj.limitMinVelocity = new Vector3(0, 0, 0);
        labObj.limitEXType = 1; labObj.limitEYType = 1; labObj.limitEZType = 0;

        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "Plane_3"; linkToProperty.linkNameSW = "FreePrefabs_01_SW";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        Lab3D.AddTCBoxA(labObj, "FreePrefabs_01_SW");

        // intDates[0] starts at 0 and acts as the drip flag that Update reads and clears.
        labObj.intDates.Add(0);

        labObj.labMenu = new LabMenu();
        labObj.labMenu.iCount = 3;
        labObj.labMenu.strMenu = new string [] { "复制","移动","设置" };
        labObj.labMenu.iMenuState = new int [3];
        labObj.labMenu.iMenuState[0] = 2; labObj.labMenu.iMenuState[1] = 2; labObj.labMenu.iMenuState[2] = 2;
        labObj.settingDialogName = "StaticerSet";
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        labObj.isMenuEnable = true;

        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        labObj.labRongQi.cutPlanePosition = Vector3.zero;
        labObj.labRongQi.maxHeightQD = 0.03f;
        labObj.chemContainer.fMaxV = 0.000001f;
        labObj.chemContainer.isAutoFanYing = true;
        labObj.chemContainer.fanYingSpeed = 1;
        labObj.chemContainer.isHydrogenion = true;
        labObj.chemContainer.isDissolving = false;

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
        // Calling Update directly applies the frame logic, such as link sync and clamping, before
        // the first rendered frame.
        Update();
    }

    void Update()
    {
        gmeTestPaper.GetComponent<BoxCollider>().isTrigger = false;

        const float k_factor = 0.05f;

        // Caps the liquid at k_factor by scaling every entry by the same ratio. For example,
        // all_yeti_tiji = 0.2 gives k_speed = 0.25, so each mol, mass and volume entry is
        // quartered. At or below 0.05 nothing changes.
        if (labObj.chemContainer.all_yeti_tiji > k_factor)
        {
            float k_speed = k_factor / labObj.chemContainer.all_yeti_tiji;
            for (int i = 0; i < labObj.chemContainer.yp.Count; ++i)
            {
                labObj.chemContainer.yp_mol[i] = labObj.chemContainer.yp_mol[i] * k_speed;
                labObj.chemContainer.yp_zhiliang[i] = labObj.chemContainer.yp_zhiliang[i] * k_speed;
                labObj.chemContainer.yp_tiji[i] = labObj.chemContainer.yp_tiji[i] * k_speed;
            }
        }

        // intDates[0] equal to 1 is the drip flag. It is only reset to 0 inside the time <= 0
        // branch, so while time is positive the flag stays set and DianDiCount keeps growing
        // every frame.
        if (labObj.intDates[0] == 1)
        {
            DianDiCount++;
            // time starts at its default of 0, so the first flagged drip takes this branch. That
            // picks up the bottom material, clears the flag and restarts the top fade from full
            // transparency.
            if (time <= 0)
            {
                dotMaterialBottom = gmeSurfaceBottom.GetComponent<MeshRenderer>().material;
                labObj.intDates[0] = 0;
                colorTop = colorPH;
                col_aTop = 0;
            }
            // baseScaleTop is only ever set to 1, shrunk in proportion, or clamped at 0.25, so
            // after the first drip it never returns to 0 and this setup runs once.
            if (baseScaleTop == 0)
            {
                baseScaleTop = 1f;
                col_aTop = 0;
            }
            // The bottom surface is set up only on the first drip. Later drips leave its scale and
            // alpha where they are.
            if (!isBottomEnabled)
            {
                isBottomEnabled = true;
                baseScaleBottom = 1f;
                colorBottom = colorPH;
                col_aBottom = 0;
            }
        }

        if (baseScaleTop > 0)
        {
            if (time > 0)
            {
                time -= Time.deltaTime;
            }
            else
            {
                // Shrinks the scale by a fraction deltaTime of itself each frame, giving an
                // exponential decay. At 60 fps that is about 1.7% per frame, with a floor of 0.25.
                baseScaleTop -= baseScaleTop * Time.deltaTime;
                if (baseScaleTop < 0.25f)
                {
                    baseScaleTop = 0.25f;
                }
                // Alpha rises by 1 per second, so the dot fades fully in about one second.
                col_aTop += 1f * Time.deltaTime;
                if (col_aTop > 1)
                {
                    col_aTop = 1;
                }
                float baseScaleTopY = baseScaleTop * 8;
                dotMaterialTop.color = new Color(colorPH.r * 0.9f, colorPH.g * 0.9f, colorPH.b * 0.9f, col_aTop);
                // The x scale is 2s and the y scale is 8s. The offset of -s + 0.5 in x and -4s +
                // 0.5 in y keeps the texture centred: s = 1 gives scale (2, 8) and offset (-0.5,
                // -3.5), and s = 0.25 gives scale (0.5, 2) and offset (0.25, -0.5).
                dotMaterialTop.SetTextureScale("_MainTex", new Vector2(baseScaleTop * 2, baseScaleTopY));
                dotMaterialTop.SetTextureOffset("_MainTex", new Vector2(-(baseScaleTop * 2) / 2 + 0.5f, -baseScaleTopY / 2 + 0.5f));
            }
        }

        // This block runs only when time is not positive. It also needs dotMaterialBottom,
        // which is assigned only in the time <= 0 branch above.
        if (isBottomEnabled && time <= 0)
        {
            baseScaleBottom -= baseScaleBottom * Time.deltaTime;
            if (baseScaleBottom < 0.25f)
            {
                baseScaleBottom = 0.25f;
            }
            col_aBottom += 1f * Time.deltaTime;
            if (col_aBottom > 1)
            {
                col_aBottom = 1;
            }
            // Uses the same decay, floor and centring formula as the top surface, but leaves the
            // material colour unchanged.
            float baseScaleBottomY = baseScaleBottom * 8;
            dotMaterialBottom.SetTextureScale("_MainTex", new Vector2(baseScaleBottom * 2, baseScaleBottomY));
            dotMaterialBottom.SetTextureOffset("_MainTex", new Vector2(-(baseScaleBottom * 2) / 2 + 0.5f, -baseScaleBottomY / 2 + 0.5f));
        }

        // While the object is selected for dragging and the mouse is down, the Rigidbody is frozen
        // in place. Otherwise its stored gravity and kinematic settings are restored and only
        // vertical velocity is kept.
        if (gameObject.layer == LayerMask.NameToLayer("LabObjectChoice") && Lab3D.mouseState == MouseState.DOWN)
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

        // First, the link point is moved to the current position. Next, Lab3D updates the links
        // and the object follows whatever it is linked to. Finally, clamping runs and the links
        // are refreshed again, so the stored link position matches the clamped transform.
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
    { }

    public void UpdateLinkToPropertys()
    {
        // Every link point this object offers simply tracks its world position; no offset is
        // applied.
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // While it is being dragged, the object follows the mouse rather than its links.
        if (gameObject.layer == LayerMask.NameToLayer("LabObjectChoice") && Lab3D.mouseState == MouseState.DOWN) return;

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // For links other than "Mixer_MS", the object snaps to the linked point plus the
            // stored relative offset. It is made kinematic so physics does not pull it away.
            if (linkedTo.linkType != "Mixer_MS")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }

            // A "Mixer_MS" link aligns only the z coordinate. This happens only when the object is
            // selected or has a single link, and x and y stay free.
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("LabObjectChoice") || labObj.linkedTos.Count == 1)
            {
                GameObject gmeLinkedTo = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinkedTo.transform.position.z);
            }
        }
    }
}
