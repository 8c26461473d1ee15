/*
 * Builds and drives one lab-bench vessel with two connection ports. Awake finds its marker
 * children, fills a LabObjectChem with link points, movement limits, a menu and a setting dialog
 * name, and registers it in Lab3D.labObjs. Start gives the chemistry container its capacity, puts
 * the transform back to the captured pose and refreshes link positions once. Each Update
 * recomputes gas and solid rendering from the container, switches physics between drag and rest
 * modes, shows a port tube only while something is linked there, and repositions the body through
 * the shared Lab3D link and limit routines. Awake fills the link lists in a fixed order and later
 * code writes them by index, so that order must not change.
 */
using UnityEngine;
using static Lab3D;

public class _YouXingGuan_S : MonoBehaviour
{
    GameObject gmeBody;
    /// <summary>
    /// Port markers whose world positions are copied into linkByPropertys[0] and [1] every frame.
    /// </summary>
    GameObject linkByCenter1;
    GameObject linkByCenter2;
    /// <summary>
    /// Side markers whose local offsets UpdateTransFormForLink subtracts when snapping this body
    /// onto another object.
    /// </summary>
    GameObject linkToCenter1;
    GameObject linkToCenter2;
    /// <summary>
    /// Port tubes, shown only while the matching linkByCenter port has a linked object.
    /// </summary>
    GameObject cylinder1;
    GameObject cylinder2;
    GameObject sphere1;
    GameObject sphere2;
    /// <summary>
    /// Assigned in the Inspector; the gas mesh is tinted with the mixed gas colour, and the seven
    /// solid meshes are shown, hidden and coloured together.
    /// </summary>
    public MeshRenderer MRInnerGasMesh;
    public MeshRenderer MRInnerSolidMesh1;
    public MeshRenderer MRInnerSolidMesh2;
    public MeshRenderer MRInnerSolidMesh3;
    public MeshRenderer MRInnerSolidMesh4;
    public MeshRenderer MRInnerSolidMesh5;
    public MeshRenderer MRInnerSolidMesh6;
    public MeshRenderer MRInnerSolidMesh7;
    
    /// <summary>
    /// The simulation record for this object; Awake creates it and every other method here reads
    /// it, so Awake must run before any of them.
    /// </summary>
    LabObjectChem labObj;

    float initMeshScale;

    void Awake()
    {
        gmeBody = GetChildGameObjectStartsWith(gameObject, "gmeBody");
        // Each instance gets a unique name from the shared counter, e.g. ObjNameNO 7 gives
        // youXingGuan7 and leaves the counter at 8; labObj.name copies it below, so the rename
        // must stay before that line.
        gameObject.name = "youXingGuan" + Lab3D.ObjNameNO++;
        linkByCenter1 = GetChildGameObjectStartsWith(gameObject, "linkByCenter1");
        linkByCenter2 = GetChildGameObjectStartsWith(gameObject, "linkByCenter2");

        linkToCenter1 = GetChildGameObjectStartsWith(gameObject, "linkToCenter1");
        linkToCenter2 = GetChildGameObjectStartsWith(gameObject, "linkToCenter2");

        // Tube and sphere are searched under each port marker rather than the root, so each port
        // gets its own pair.
        cylinder1 = GetChildGameObjectStartsWith(linkByCenter1, "cylinder");
        cylinder2 = GetChildGameObjectStartsWith(linkByCenter2, "cylinder");
        sphere1 = GetChildGameObjectStartsWith(linkByCenter1, "sphere");
        sphere2 = GetChildGameObjectStartsWith(linkByCenter2, "sphere");

        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;

        labObj.parentName = "";         //允许gameObject没有parent，此时parentName设为一个空串
        labObj.prefabName = "gsubBeiShi";

        // Captures the scene pose; Start writes these values back onto the transform.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        // With isRigidbody true, Start needs a Rigidbody on this object because it calls
        // GetComponent<Rigidbody>() there without a null check.
        labObj.isRigidbody = true;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.isCastShadows = true;

        //for link
        LinkByProperty linkByProperty = new LinkByProperty();
        // First port: it accepts one link, with a capture box of ±0.01 in x and y but only ±0.0001
        // in z around the port position, which UpdateLinkByPropertys keeps at index 0.
        linkByProperty.linkType = "默认";
        linkByProperty.maxLinkCount = 1;

        linkByProperty.linkNameSW = "linkByCenter1";
        linkByProperty.rangeMax.x = 0.01f;
        linkByProperty.rangeMax.y = 0.01f;
        linkByProperty.rangeMax.z = 0.0001f;

        linkByProperty.rangeMin.x = -0.01f;
        linkByProperty.rangeMin.y = -0.01f;
        linkByProperty.rangeMin.z = -0.0001f;

        labObj.linkByPropertys.Add(linkByProperty);

        // Second port with the same box, kept at index 1 and fed from linkByCenter2.
        linkByProperty = new LinkByProperty();
        linkByProperty.linkType = "默认";
        linkByProperty.maxLinkCount = 1;

        linkByProperty.linkNameSW = "linkByCenter2";
        linkByProperty.rangeMax.x = 0.01f;
        linkByProperty.rangeMax.y = 0.01f;
        linkByProperty.rangeMax.z = 0.0001f;

        linkByProperty.rangeMin.x = -0.01f;
        linkByProperty.rangeMin.y = -0.01f;
        linkByProperty.rangeMin.z = -0.0001f;

        labObj.linkByPropertys.Add(linkByProperty);
        //linkTo
        LinkToProperty linkToProperty = new LinkToProperty();
        // Side link points are added two per marker, in the order UpdateLinkToPropertys indexes
        // them: entries 0 and 1 use linkToCenter1, entries 2 and 3 use linkToCenter2.
        linkToProperty.linkType = "面板";
        linkToProperty.linkNameSW = "linkToCenter1";
        linkToProperty.rangeMin.x = 0;
        linkToProperty.rangeMin.y = -0.035f;
        linkToProperty.rangeMax.y = 0.045f;
        linkToProperty._rangeMin = new Vector3(-0, -0.09f, -0);
        linkToProperty._rangeMax = new Vector3(0, 0.09f, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 2;
        // Seeded from the marker now; the position is refreshed every frame afterwards.
        linkToProperty.position = linkToCenter1.transform.position;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new LinkToProperty();
        linkToProperty.linkType = "面板";
        linkToProperty.linkNameSW = "linkToCenter1";
        linkToProperty.rangeMin.x = 0;
        linkToProperty.rangeMin.y = -0.035f;
        linkToProperty.rangeMax.y = 0.045f;
        linkToProperty._rangeMin = new Vector3(-0, -0.09f, -0);
        linkToProperty._rangeMax = new Vector3(0, 0.09f, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 2;
        linkToProperty.position = linkToCenter1.transform.position;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new LinkToProperty();
        linkToProperty.linkType = "面板";
        linkToProperty.linkNameSW = "linkToCenter2";
        linkToProperty.rangeMin.x = 0;
        linkToProperty.rangeMin.y = -0.035f;
        linkToProperty.rangeMax.y = 0.045f;
        linkToProperty._rangeMin = new Vector3(-0, -0.09f, -0);
        linkToProperty._rangeMax = new Vector3(0, 0.09f, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 2;
        linkToProperty.position = linkToCenter2.transform.position;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new LinkToProperty();
        linkToProperty.linkType = "面板";
        linkToProperty.linkNameSW = "linkToCenter2";
        linkToProperty.rangeMin.x = 0;
        linkToProperty.rangeMin.y = -0.035f;
        linkToProperty.rangeMax.y = 0.045f;
        linkToProperty._rangeMin = new Vector3(-0, -0.09f, -0);
        linkToProperty._rangeMax = new Vector3(0, 0.09f, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 2;
        linkToProperty.position = linkToCenter2.transform.position;
        labObj.linkToPropertys.Add(linkToProperty);

        //必须设置labObj.limitMinPosition&labObj.limitMaxPosition
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.06f, Lab3D.labScene.desktopMin.y + 0.0222f, Lab3D.labScene.desktopMin.z + 0.03f);
        // Together with the line above, the allowed area is the desktop box inset by 0.06 in x and
        // 0.03 in z, with the minimum height raised by 0.0222 and the maximum height left at the
        // desktop top; e.g. desktopMin.x = -1 gives a lower x limit of -0.94.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.06f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.03f);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        //必须设置,limitMinEulerAngles&limitEXType& limitEYType & limitEZType
        labObj.limitMinEulerAngles = new Vector3(0, 0f, 0f);

        labObj.limitMinVelocity = Vector3.zero;
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // The same type string is stored on labObj and passed to Lab3D.AddTCBoxA.
        labObj.type = "一次性tcBoxT";
        Lab3D.AddTCBoxA(labObj, "一次性tcBoxT");

        labObj.isMenuEnable = true;
        // Three menu entries; strMenu and iMenuState are parallel arrays sized to match iCount, so
        // adding an entry means growing all three together.
        labObj.labMenu = new LabMenu();
        labObj.labMenu.iCount = 3;
        labObj.labMenu.strMenu = new string[3];
        labObj.labMenu.strMenu[0] = "正五角板";
        labObj.labMenu.strMenu[1] = "正六角板";
        labObj.labMenu.strMenu[2] = "倒酸";
        labObj.labMenu.iMenuState = new int[3];
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, (float)0);

        labObj.settingDialogName = "_Dialog_Setting_YouXing_S";

        // Registration comes after every field is set, so the record is complete when it enters
        // labObjs.
        Lab3D.labObjs.Add(labObj);
        
    }

    void Start()
    {
        // Evaluated left to right in float: 2 × 1000 × 100 = 200000, then ÷ 1000000 = 0.2, then ÷
        // 1000 = 0.0002; it is set before initGasDX runs on the same container.
        labObj.chemContainer.fMaxV = (float)2 * 1000 * 100 / 1000000 / 1000;
        LabRongQi.initGasDX(labObj.chemContainer);

        // Resetting rotation to identity before Rotate makes the result equal the captured Euler
        // angles instead of adding them to the current rotation.
        gameObject.transform.position = labObj.position0;
        gameObject.transform.rotation = Quaternion.identity;
        gameObject.transform.Rotate(labObj.eulerAngles0);
        gameObject.transform.localScale = labObj.scale0;
        if (labObj.isRigidbody)
        {
            gameObject.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            gameObject.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        // Clamps the restored pose and velocity to the limits set in Awake before the first link
        // refresh.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();       //to refresh linkBy positions in the beginning！！！(very important!)
        UpdateLinkToPropertys();
        Update();                      //update it when just create
    }


    void Update()
    {
        bool isYiChu;
        int i;
        Color solidColor;

        // The container counts as sealed only while both ports hold a link; the flag is recomputed
        // from scratch every frame.
        labObj.chemContainer.isMiFeng = false;
        if (labObj.linkedBys.Count == 2)
        {
            labObj.chemContainer.isMiFeng = true;
        }

        //refresh solidV must put before UpdateLinkTos()!!!
        labObj.labRongQi.solidV = labObj.chemContainer.all_guti_tiji * 2;
        labObj.labRongQi.MixQiTi(labObj.chemContainer); //Don't remove it if it is in update()! if not ,its behaviour is abnormal
        MRInnerGasMesh.material.color = labObj.labRongQi.gasColor;
        labObj.labRongQi.DealYiChu(labObj);

        // Below 50 in all_zhi_liang, all seven solid meshes are hidden, and any pending material
        // reload waits because isChanged is not cleared in this branch.
        if (labObj.chemContainer.all_zhi_liang < 50)
        {
            MRInnerSolidMesh1.enabled = false;
            MRInnerSolidMesh2.enabled = false;
            MRInnerSolidMesh3.enabled = false;
            MRInnerSolidMesh4.enabled = false;
            MRInnerSolidMesh5.enabled = false;
            MRInnerSolidMesh6.enabled = false;
            MRInnerSolidMesh7.enabled = false;
        }
        else
        {
            // Clearing isChanged here makes the material reload run once per raised flag instead
            // of every frame.
            if (labObj.isChanged)
            {
                labObj.isChanged = false;
                isYiChu = false;
                // Reads yp and yp_mol as parallel lists and stops at the first of the four listed
                // symbols whose amount exceeds 0.01.
                for (i = 0; i < labObj.chemContainer.yp.Count; i++)
                {
                    if (labObj.chemContainer.yp[i].symbol == "Fe2(SO4)3" && labObj.chemContainer.yp_mol[i] > 0.01f)
                    {
                        isYiChu = true;
                        break;
                    }
                    else if (labObj.chemContainer.yp[i].symbol == "Na2SO4" && labObj.chemContainer.yp_mol[i] > 0.01f)
                    {
                        isYiChu = true;
                        break;
                    }
                    else if (labObj.chemContainer.yp[i].symbol == "Na2SO4· H2O" && labObj.chemContainer.yp_mol[i] > 0.01f)
                    {
                        isYiChu = true;
                        break;
                    }
                    else if (labObj.chemContainer.yp[i].symbol == "Al2(SO4)3" && labObj.chemContainer.yp_mol[i] > 0.01f)
                    {
                        isYiChu = true;
                        break;
                    }
                }
                if (isYiChu)
                {
                    MRInnerSolidMesh1.material = (Resources.Load("solidWhiteMesh") as Material);
                    MRInnerSolidMesh2.material = (Resources.Load("solidWhiteMesh") as Material);
                    MRInnerSolidMesh3.material = (Resources.Load("solidWhiteMesh") as Material);
                    MRInnerSolidMesh4.material = (Resources.Load("solidWhiteMesh") as Material);
                    MRInnerSolidMesh5.material = (Resources.Load("solidWhiteMesh") as Material);
                    MRInnerSolidMesh6.material = (Resources.Load("solidWhiteMesh") as Material);
                    MRInnerSolidMesh7.material = (Resources.Load("solidWhiteMesh") as Material);
                }
                else
                {
                    MRInnerSolidMesh1.material = (Resources.Load("solidWhiteMesh") as Material);
                    MRInnerSolidMesh2.material = (Resources.Load("solidWhiteMesh") as Material);
                    MRInnerSolidMesh3.material = (Resources.Load("solidWhiteMesh") as Material);
                    MRInnerSolidMesh4.material = (Resources.Load("solidWhiteMesh") as Material);
                    MRInnerSolidMesh5.material = (Resources.Load("solidWhiteMesh") as Material);
                    MRInnerSolidMesh6.material = (Resources.Load("solidWhiteMesh") as Material);
                    MRInnerSolidMesh7.material = (Resources.Load("solidWhiteMesh") as Material);
                }
            }
            // Reading renderer.material gives each renderer its own material instance in Unity, so
            // each mesh takes the colour separately.
            MRInnerSolidMesh1.enabled = true;
            MRInnerSolidMesh2.enabled = true;
            MRInnerSolidMesh3.enabled = true;
            MRInnerSolidMesh4.enabled = true;
            MRInnerSolidMesh5.enabled = true;
            MRInnerSolidMesh6.enabled = true;
            MRInnerSolidMesh7.enabled = true;
            // The solid colour is recomputed every frame while the meshes are shown, even in
            // frames with no material reload.
            solidColor = LabRongQi.MixGuTi_Only_Color(labObj.chemContainer);
            MRInnerSolidMesh1.material.color = solidColor;
            MRInnerSolidMesh2.material.color = solidColor;
            MRInnerSolidMesh3.material.color = solidColor;
            MRInnerSolidMesh4.material.color = solidColor;
            MRInnerSolidMesh5.material.color = solidColor;
            MRInnerSolidMesh6.material.color = solidColor;
            MRInnerSolidMesh7.material.color = solidColor;
        }

        // While this object is being dragged (Dynamics layer with the mouse down), physics is held
        // still: gravity is off, the body sleeps and its velocity is zeroed.
        if (gameObject.layer == LayerMask.NameToLayer("Dynamics") && Lab3D.mouseState == MouseState.DOWN)
        {
            if (gameObject.GetComponent<Rigidbody>() != null)
            {
                gameObject.GetComponent<Rigidbody>().useGravity = false;
                gameObject.GetComponent<Rigidbody>().isKinematic = false;
                gameObject.GetComponent<Rigidbody>().Sleep();
                gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else if (gameObject.GetComponent<Rigidbody>() != null)
        {
            // Otherwise the Rigidbody flags come back from labObj and only the vertical velocity
            // survives, e.g. (0.3, -1, 0.2) becomes (0, -1, 0).
            gameObject.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            gameObject.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            gameObject.GetComponent<Rigidbody>().WakeUp();
            gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0, gameObject.GetComponent<Rigidbody>().velocity.y, 0);
        }

        // Each port tube is visible only while Lab3D finds a linked-by entry under that port's
        // name.
        if (Lab3D.FindLinkedByByLinkNameSW(labObj, "linkByCenter1") != null)
        {
            cylinder1.GetComponent<Renderer>().enabled = true;
        }
        else
        {
            cylinder1.GetComponent<Renderer>().enabled = false;
        }
        if (Lab3D.FindLinkedByByLinkNameSW(labObj, "linkByCenter2") != null)
        {
            cylinder2.GetComponent<Renderer>().enabled = true;
        }
        else
        {
            cylinder2.GetComponent<Renderer>().enabled = false;
        }

        // Refresh both property lists, let Lab3D resolve links, move the body, clamp it, then
        // refresh again so the stored link positions match where the body ends up this frame.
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
    /// 因LinkByProperty是不可见的，因此trans/mesh不用设置,只需要更新位置,这里更新两个孔口的LinkByProperty变量
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        // Indexes 0 and 1 follow the order the ports were added in Awake.
        labObj.linkByPropertys[0].position = linkByCenter1.transform.position; 
        labObj.linkByPropertys[1].position = linkByCenter2.transform.position;
    }
    //----------------------------------
    /// <summary>
    /// s_yxg的linkto是上方侧面的孔口，不是主轴上的孔口
    /// </summary>
    public void UpdateLinkToPropertys()
    {

        // Two entries per marker, following the order they were added in Awake.
        labObj.linkToPropertys[0].position = linkToCenter1.transform.position;
        labObj.linkToPropertys[1].position = linkToCenter1.transform.position;
        labObj.linkToPropertys[2].position = linkToCenter2.transform.position;
        labObj.linkToPropertys[3].position = linkToCenter2.transform.position;

        labObj.linkToPropertys[4].position = gameObject.transform.position;
    }

    public void UpdateTransFormForLink()
    {
        int i;
        GameObject gameObjectLinked;
        // No snapping while the user is dragging the object.
        if (gameObject.layer == LayerMask.NameToLayer("Dynamics") && Lab3D.mouseState == MouseState.DOWN) return;
        for (i = 0; i < labObj.linkedTos.Count; i++)
        {
            // For links of type 刚性, only the z coordinate follows the linked object, and only when
            // this body is on the Dynamics layer or has exactly one link; the full placement below
            // is skipped.
            if (labObj.linkedTos[i].linkType == "刚性")
            {
                if (labObj.gmeObj.layer == LayerMask.NameToLayer("Dynamics") || labObj.linkedTos.Count == 1)
                {
                    gameObjectLinked = Lab3D.FindLabObjectByGuid(labObj.linkedTos[i].guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gameObjectLinked.transform.position.z);
                }
                continue;
            }

            // Other link types freeze physics and place the body so its side marker lands on the
            // partner's port position plus relativePosition. TransformVector turns the marker's
            // local offset into world space using this object's rotation and scale; e.g. target
            // (1, 0.5, 0) and offset (0, 0.04, 0) with identity rotation and unit scale give (1,
            // 0.46, 0). A later link in the list overwrites an earlier placement.
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
            if (labObj.linkedTos[i].linkToProperty.linkNameSW == "linkToCenter1")
            {
                labObj.gmeObj.transform.position = labObj.linkedTos[i].linkByProperty.position + labObj.linkedTos[i].relativePosition - gameObject.transform.TransformVector(linkToCenter1.transform.localPosition);
            }
            else if (labObj.linkedTos[i].linkToProperty.linkNameSW == "linkToCenter2")
            {
               labObj.gmeObj.transform.position = labObj.linkedTos[i].linkByProperty.position + labObj.linkedTos[i].relativePosition - gameObject.transform.TransformVector(linkToCenter2.transform.localPosition); 
            }
        }

    }
    //------------------


}
