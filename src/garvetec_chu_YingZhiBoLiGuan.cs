/*
 * Registers a tube-shaped lab object with the shared Lab3D registry in Awake. Awake records its
 * name number, movement and rotation limits, two points that other objects can link onto, one
 * point it links onto, and a five-entry menu. Start fills the container's height tables, restores
 * the saved transform and rigidbody flags, and runs one Update pass straight away. Each frame,
 * Update refreshes the chemistry container, marks it sealed when both link points are taken, and
 * tilts the body around z when it is tipped. It then draws the contents, tunes the rigidbody while
 * the object is dragged, switches shadows, and syncs link positions before following link targets
 * and clamping position and velocity.
 */
using UnityEngine;

public class garvetec_chu_YingZhiBoLiGuan : MonoBehaviour
{
    /// <summary>
    /// Holds the counter value used in this object's name, so Start can build the display name from
    /// the same number.
    /// </summary>
    int iNameNO;
    GameObject gmeBody;

    LabObjectChem labObj;
    GameObject linkByCenter1;
    GameObject linkByCenter2;
    GameObject linkToCenter;
    GameObject cylinder1;
    GameObject cylinder2;
    GameObject sphere1;
    GameObject sphere2;

    GameObject gmeLiquidMesh;
    float initMeshScale;
    GameObject gmeGasMesh;
    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten slots, filled from children whose names end in 0 to 9, and handed by ref to DrawAll each
    /// frame.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi = new GameObject[10];
    /// <summary>
    /// Starts false, so the tilt branch in Update waits until a frame with isQingDao false has set
    /// it. The flag is cleared right after one tilt, so the tilt is applied once per tipping.
    /// </summary>
    bool isZhengZhi;

    void Awake()
    {
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "Body");
        // Post-increment puts the old counter value in the name, and the next line gets it back by
        // subtracting 1; with counter 4 the name ends in 4, the counter becomes 5, and iNameNO is
        // 4.
        gameObject.name = "YingZhiBoLiGuan" + Lab3D.ObjNameNO++;
        iNameNO = Lab3D.ObjNameNO - 1;
        linkByCenter1 = Lab3D.GetChildGameObjectStartsWith(gameObject, "linkByCenter1");
        linkByCenter2 = Lab3D.GetChildGameObjectStartsWith(gameObject, "linkByCenter2");
        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, "linkToCenter");
        // The cylinder and sphere are searched under each link point, not under the root.
        cylinder1 = Lab3D.GetChildGameObjectStartsWith(linkByCenter1, "Cylinder");
        cylinder2 = Lab3D.GetChildGameObjectStartsWith(linkByCenter2, "Cylinder");
        sphere1 = Lab3D.GetChildGameObjectStartsWith(linkByCenter1, "Sphere");
        sphere2 = Lab3D.GetChildGameObjectStartsWith(linkByCenter2, "Sphere");

        // Starts null and is passed by ref to DrawAll, so any assignment made there is kept in
        // this field.
        gmeLiquidMesh = null;

        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "gmeGasMesh");
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "gmeSolidMesh");

        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, "gmeSolidMeshFenMo");
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gameObject, "gmeSolidMeshKeLi" + i);
        }

        // At 1, the table heights in Start that are multiplied by this factor keep their written
        // values.
        initMeshScale = 1f;

        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        labObj.parentName = ""; //未填为顶级父对象
        labObj.prefabName = "garvetec_chu_YingZhiBoLiGuan";
        labObj.type = "fuzhu";
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        // Needs a Rigidbody on the root object; GetComponent returns null without one, and reading
        // mass then throws.
        labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The desktop box shrunk by 0.06 on x and 0.03 on z at each side, with the floor raised by
        // 0.0222; for example desktopMin.x = -1 gives -0.94. The maximum y stays at the desktop
        // top.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.06f, Lab3D.labScene.desktopMin.y + 0.0222f, Lab3D.labScene.desktopMin.z + 0.03f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.06f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.03f);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;

        #region linkByProperty bymiqiu2
        // Two bymiqiu2 points, each taking at most one link and sharing one capture box: ±0.02 on
        // x and z, -0.05 to 0.03 on y. Their positions are refreshed from the child objects by
        // UpdateLinkByPropertys.
        Lab3D.LinkByProperty linkByProperty;
        linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = "bymiqiu2";
        linkByProperty.linkNameSW = "linkByCenter1";
        linkByProperty.maxLinkCount = 1;
        linkByProperty.rangeMin.x = -0.02f;
        linkByProperty.rangeMax.x = 0.02f;
        linkByProperty.rangeMin.y = -0.05f;
        linkByProperty.rangeMax.y = 0.03f;
        linkByProperty.rangeMin.z = -0.02f;
        linkByProperty.rangeMax.z = 0.02f;
        labObj.linkByPropertys.Add(linkByProperty);

        linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = "bymiqiu2";
        linkByProperty.linkNameSW = "linkByCenter2";
        linkByProperty.maxLinkCount = 1;
        linkByProperty.rangeMin.x = -0.02f;
        linkByProperty.rangeMax.x = 0.02f;
        linkByProperty.rangeMin.y = -0.05f;
        linkByProperty.rangeMax.y = 0.03f;
        linkByProperty.rangeMin.z = -0.02f;
        linkByProperty.rangeMax.z = 0.02f;
        labObj.linkByPropertys.Add(linkByProperty);
        #endregion

        #region linkToProperty
        // The position set here is only initial, since UpdateLinkToPropertys copies linkToCenter
        // into it every frame.
        Lab3D.LinkToProperty linkToProperty;
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "bymiqiu3";
        linkToProperty.linkNameSW = "linkToCenter";
        linkToProperty.position = gameObject.transform.position;
        linkToProperty.xRevType = 2;
        linkToProperty.rangeMin.x = -0.15f;
        linkToProperty.rangeMax.x = 0.15f;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        linkToProperty._rangeMin = new Vector3(-0.15f, -0.03f, -0.03f);
        linkToProperty._rangeMax = new Vector3(0.15f, 0.03f, 0.03f);
        labObj.linkToPropertys.Add(linkToProperty);
        #endregion

        // Slot 0 begins at -90, the same value Update writes while the object is upright; the
        // tilted states write -110 or -70.
        Lab3D.AddTCBoxA(labObj, "fuzhu");
        labObj.intDates.Add(0);
        labObj.intDates[0] = -90;

        labObj.isMenuEnable = true; //是否为菜单
        labObj.labMenu = new LabMenu();
        labObj.labMenu.iCount = 5;
        labObj.labMenu.strMenu = new string[5];
        labObj.labMenu.strMenu[0] = "取出1g药品";
        labObj.labMenu.strMenu[1] = "点火";
        labObj.labMenu.strMenu[2] = "破碎";
        labObj.labMenu.strMenu[3] = "添加MnO₂";
        labObj.labMenu.strMenu[4] = "添加到针头";
        // Menu entries 2 and 3 start in state 2 and the other three in state 0.
        labObj.labMenu.iMenuState = new int[5];
        labObj.labMenu.iMenuState[0] = 0;
        labObj.labMenu.iMenuState[1] = 0;
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.iMenuState[3] = 2;
        labObj.labMenu.iMenuState[4] = 0;
        labObj.settingDialogName = "garvetec_chu_YingZhiBoLiGuan_1_Setting";

        Lab3D.labObjs.Add(labObj);
    }

    // Use this for initialization
    void Start()
    {
        // Uses the number kept in Awake, so it matches the one in the object name.
        labObj.showName = Lab3D.languagesDic["garvetec_chu_YingZhiBoLiGuan"] + iNameNO;

        // The index i walks each table's rows, and every row holds a height and a value. In HR,
        // heights 0 and 0.027 both map to 1; in HV, height 0 maps to 0 and 0.027 maps to 13.
        int i = 0;
        labObj.labRongQi.HRCount = 2;
        labObj.labRongQi.degStep = 3f;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[i, 0] = 0 * initMeshScale;
        labObj.labRongQi.HRStep[i, 1] = 1;
        i++;
        labObj.labRongQi.HRStep[i, 0] = 0.027f * initMeshScale;
        labObj.labRongQi.HRStep[i, 1] = 1;
        i++;

        labObj.labRongQi.HVCount = 2;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        i = 0;
        labObj.labRongQi.HVStep[i, 0] = 0 * initMeshScale;
        labObj.labRongQi.HVStep[i, 1] = 0;
        i++;
        labObj.labRongQi.HVStep[i, 0] = 0.027f;
        labObj.labRongQi.HVStep[i, 1] = 13;
        i++;

        labObj.labRongQi.SQXb2 = 1.5f;
        // fMaxV is set before initGasDX receives the container.
        labObj.chemContainer.fMaxV = 0.00013f;

        LabRongQi.initGasDX(labObj.chemContainer);

        // Rotation is reset to identity before Rotate, so the saved Euler angles are applied from
        // upright and not added to the current pose.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // Awake sets isRigidbody true, so these flags apply here: gravity off and non-kinematic.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        // Update is called directly, so sealing, tilt and drawing are computed before Unity's
        // first frame update.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }

    // Update is called once per frame
    void Update()
    {
        LabRongQi.UpdateChemContainer(labObj.chemContainer, 0);

        // Recomputed every frame: it is true only with exactly two linked-by entries, which means
        // both points are filled, since each takes one link.
        labObj.chemContainer.isMiFeng = false;
        if (labObj.linkedBys.Count == 2)
        {
            labObj.chemContainer.isMiFeng = true;
        }

        // The tipped pose depends on the first linked entry. With no link or a link on
        // linkByCenter2 it uses z = 20 and -110; with linkByCenter1 it uses z = -20 and -70. Any
        // other name only clears the flag.
        if (labObj.labRongQi.isQingDao && isZhengZhi)
        {
            if (labObj.linkedBys.Count == 0)
            {
                labObj.intDates[0] = -110;
                transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 20);
            }
            else if (labObj.linkedBys[0].linkNameSW == "linkByCenter2")
            {
                labObj.intDates[0] = -110;
                transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 20);
            }
            else if (labObj.linkedBys[0].linkNameSW == "linkByCenter1")
            {
                labObj.intDates[0] = -70;
                transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, -20);
            }
            isZhengZhi = false;
        }
        else if (!labObj.labRongQi.isQingDao)
        {
            labObj.intDates[0] = -90;
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 0);
            isZhengZhi = true;
        }

        // Drawing, pouring and overflow handling run after this frame's tilt has been applied to
        // the transform.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DealQingDao(labObj, 0);
        labObj.labRongQi.DealYiChu(labObj);

        // While the object is selected and the mouse is held down, gravity is off, the body sleeps
        // and velocity is zeroed each frame. Otherwise the stored flags come back and only
        // vertical velocity is kept.
        if (gameObject.layer == LayerMask.NameToLayer("Selected") && Lab3D.mouseState == MouseState.DOWN)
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

        // Shadows are on when the global switch asks for them or the object is selected, and off
        // in every other case.
        if (Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else if (gameObject.layer == LayerMask.NameToLayer("Selected"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        // Link positions are refreshed before UpdateLinkTos and following, then refreshed again
        // because following and the position clamp can move the body.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }
    //对左右连接点重新赋值
    public void UpdateLinkByPropertys()
    {
        // Indexes follow the order used in Awake: 0 is linkByCenter1 and 1 is linkByCenter2, both
        // in world space.
        labObj.linkByPropertys[0].position = linkByCenter1.transform.position;
        labObj.linkByPropertys[1].position = linkByCenter2.transform.position;
    }
    public void UpdateLinkToPropertys()
    {
        // Both entries take the same linkToCenter world position.
        labObj.linkToPropertys[0].position = linkToCenter.transform.position;
        labObj.linkToPropertys[1].position = linkToCenter.transform.position;
    }
    //根据目标物体改变自身位置
    public void UpdateTransFormForLink()
    {
        // No following while the object is being dragged with the mouse held down.
        if (gameObject.layer == LayerMask.NameToLayer("Selected") && Lab3D.mouseState == MouseState.DOWN) return;
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // For any link type other than bymiqiu2, the body turns kinematic and snaps to the
            // target point plus the stored offset, then moves on to the next link.
            if (linkedTo.linkType != "bymiqiu2")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }
            // A bymiqiu2 link is followed only when the object is selected or has exactly one
            // linked-to entry.
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("Selected") || labObj.linkedTos.Count == 1)
            {
                if (Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj != null)
                {
                    GameObject tgmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                    // Only z is copied from the target, lining the tube up with it on that axis
                    // while keeping its own x and y.
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, tgmeObj.transform.position.z);
                }
            }
        }
    }
}
