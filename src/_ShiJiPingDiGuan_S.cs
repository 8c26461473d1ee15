/*
 * Sets up and runs a lab object that holds liquid. Awake gives it a unique name, builds its
 * LabObjectChem record (limits, one link point, menu) and adds it to Lab3D.labObjs; Start fills in
 * the container's shape tables and capacity and restores the starting pose. Each Update draws
 * liquid in from the container around it when it sits below that container's cut plane, turns
 * presses on its JiaoTou child into timed OnDianDi calls, and then redraws contents, recomputes
 * mass and re-syncs link positions. OnDianDi casts a ray down from the last selected lab object
 * and either spawns a droplet object heading to the container it hits or shows a tip on the Tishi
 * panel. LateUpdate snaps x to nearby objects with certain name prefixes.
 */
using UnityEngine;
public class _ShiJiPingDiGuan_S : MonoBehaviour {

	private GameObject gmeObjMain;

	private GameObject linkToCenter;

	private SkinnedMeshRenderer meshRenderJiaoTou;

	/// <summary>
	/// Variant tag chosen in Awake from the object's name prefix; Awake uses it to pick the prefab
	/// name, and Start uses it to pick the nine-row or four-row shape table.
	/// </summary>
	private string mlType;
	private GameObject gmeLiquidMesh;
	/// <summary>
	/// Multiplier applied to every shape-table value and to the menu position; Awake sets it to 1,
	/// so those values are used as written.
	/// </summary>
	private float initMeshScale;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten child meshes found by the SolidMeshKeLi name plus an index from 0 to 9, then passed by
    /// ref to DrawAll.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi = new GameObject[10];
	private LabObjectChem labObj;
	/// <summary>
	/// Set when Update pulls liquid in; the next Update with no press active consumes it to run the
	/// JiaoTou clip backward, then clears it.
	/// </summary>
	public bool isXiQu = false;
	public bool isDianDi = false;

	private Animator JiaoTouClip;

	private GameObject parentGameObject;

	/// <summary>
	/// Lab object of the parent GameObject, looked up in Start; liquid may be drawn from it even
	/// while its container is marked isMiFeng.
	/// </summary>
	private LabObjectChem labShiJiPing;

	/// <summary>
	/// True from OnPointDown until OnPointUp; while it is set, Update calls OnDianDi on a timer.
	/// </summary>
	private bool _InDianDi = false;
	/// <summary>
	/// Time of the last timed OnDianDi call, and the minimum gap in seconds between such calls.
	/// </summary>
	private float fDianDiTime = 0;
	private float fDianDiStep = 0.7f; 
    /// <summary>
    /// Time.time at OnPointDown; the first timed call waits until 0.5 s after it.
    /// </summary>
    private float startTime;
    /// <summary>
    /// Root object of the last OnDianDi raycast target; Update withdraws an active tip once its
    /// probe lands on a different object.
    /// </summary>
    private GameObject GmeTmpYiqi;
    private GameObject Tishi;
    private GameObject Canvas;
    private GameObject jiaoTou;
    /// <summary>
    /// Seconds left on the current tip; Update counts it down to 0, and the rest of the class
    /// treats a value above 0 as "a tip is showing".
    /// </summary>
    private float time_TiShi;
    private int shiJian;
    /// <summary>
    /// Lab3D.mouseState as it was at the end of the previous Update, so the press checks react only
    /// on the frame the state changes.
    /// </summary>
    private int lastMouseState;
    private float fWater;
    /// <summary>
    /// Tip texts read from Lab3D.languagesDic in Start and shown by OnDianDi.
    /// </summary>
    private string strYQ;
    private string strZXP;
    private string strLT;
    private string strSB;
    private string strSG;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Awake()
    {
        // Awake only builds and registers the data record; anything that needs another object's
        // record, such as the parent's lab object, waits until Start.
        gmeObjMain = gameObject;

        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, Lab3D.Names.LinkCenter);

        jiaoTou = Lab3D.GetChildGameObjectByName(gmeObjMain, Lab3D.Names.JiaoTou);

        // Finds the JiaoTou child again by prefix and takes the SkinnedMeshRenderer under its
        // JiaoTouSkin child; Update switches that renderer's shadows on and off.
        meshRenderJiaoTou = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, Lab3D.Names.JiaoTou).transform.Find(Lab3D.Names.JiaoTouSkin).GetComponent<SkinnedMeshRenderer>();

        JiaoTouClip = GetComponentInChildren<Animator>();
        // Speed 0 freezes the JiaoTou clip until a press or a draw starts it.
        JiaoTouClip.speed = 0;

        // The name prefix decides the variant, and the object is renamed using the shared counter
        // Lab3D.ObjNameNO, which is incremented on each rename so every instance gets a distinct
        // name. An unknown prefix only logs an error and keeps the old name, leaving mlType null.
        if (gmeObjMain.name.StartsWith(Lab3D.Names.DiGuanNameA))
        {
            mlType = Lab3D.Names.DiGuanTypeA;
            gmeObjMain.name = Lab3D.Names.DiGuanObjName + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith(Lab3D.Names.DiGuanNameB))
        {
            mlType = Lab3D.Names.DiGuanTypeB;
            gmeObjMain.name = Lab3D.Names.DiGuanObjName + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith(Lab3D.Names.DiGuanNameC))
        {
            mlType = Lab3D.Names.DiGuanTypeC;
            gmeObjMain.name = Lab3D.Names.DiGuanObjName + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith(Lab3D.Names.DiGuanNameD))
        {
            mlType = Lab3D.Names.DiGuanTypeD;
            gmeObjMain.name = Lab3D.Names.DiGuanObjNameD + Lab3D.ObjNameNO++;
        }
        else
        {
            Debug.LogError(Lab3D.Names.DiGuanTypeError);
        }

        initMeshScale = 1f;

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, Lab3D.Names.LiquidMesh);
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, Lab3D.Names.GasMesh);
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, Lab3D.Names.SolidMesh);
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, Lab3D.Names.SolidMeshFenMo);
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, Lab3D.Names.SolidMeshKeLi + i);
        }

        // The LabObjectChem record is how the rest of Lab3D sees this object; its chemContainer
        // points back to the record.
        labObj = new LabObjectChem();

        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.parentName = "";
        labObj.chemContainer.labObj = labObj;

        // Same four-way choice as above, now picking the prefab name; an unmatched mlType logs the
        // same error again and leaves prefabName unset.
        if (mlType == Lab3D.Names.DiGuanTypeC)
        {
            labObj.prefabName = Lab3D.Names.DiGuanPrefabC;
        }
        else if (mlType == Lab3D.Names.DiGuanTypeD)
        {
            labObj.prefabName = Lab3D.Names.DiGuanPrefabD;
        }
        else if (mlType == Lab3D.Names.DiGuanTypeA)
        {
            labObj.prefabName = Lab3D.Names.DiGuanPrefabA;
        }
        else if (mlType == Lab3D.Names.DiGuanTypeB)
        {
            labObj.prefabName = Lab3D.Names.DiGuanPrefabB;
        }
        else
        {
            Debug.LogError(Lab3D.Names.DiGuanTypeError);
        }

        labObj.type = Lab3D.Names.DiGuanLabType;

        // The starting transform is captured here so Start can put the object back into exactly
        // this pose.
        labObj.position0 = transform.position;

        labObj.eulerAngles0 = transform.eulerAngles;

        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        // Empty mass in kg; Update restarts from this value every frame before adding contents and
        // linked objects.
        labObj.mass = 0.01f;//kg

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Position limits are the desktop box shrunk by 0.005 on x and z, with y left as is. For a
        // desktop running from x = -0.5 to 0.5, the allowed x range is -0.495 to 0.495.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x+0.005f,
            Lab3D.labScene.desktopMin.y+0,
            Lab3D.labScene.desktopMin.z+0.005f);

        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x-0.005f,
			Lab3D.labScene.desktopMax.y-0, 
			Lab3D.labScene.desktopMax.z-0.005f);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        // A single strong link point of type DiGuanLinkType; UpdateLinkToPropertys rewrites its
        // position to this object's position every time it runs.
        Lab3D.LinkToProperty linkTo = new Lab3D.LinkToProperty();
        linkTo.linkType = Lab3D.Names.DiGuanLinkType;
        linkTo.linkNameSW = Lab3D.Names.DiGuanLabType;
        linkTo.isStrong = true;
        linkTo.position = new Vector3(0, 0, 0);
        linkTo.xRevType = 1;
        linkTo.yRevType = 1;
        linkTo.zRevType = 1;
        linkTo.rangeMin.x = 0;
        linkTo.rangeMin.y = -0.065f;
        linkTo._rangeMin.y = -0.105f;
        linkTo._rangeMax.y = -0.024999999f;
        linkTo.rangeMin.z = 0;
        labObj.linkToPropertys.Add(linkTo);

        Lab3D.AddTCBoxA(labObj, Lab3D.Names.DiGuanLabType);

        labObj.isMenuEnable = true;

        labObj.labMenu = new LabMenu();
        // With initMeshScale at 1, the menu offset is 30 by 30.
        labObj.labMenu.menuPosition = new Vector3 (30*initMeshScale, 30*initMeshScale, 0);
        // Three menu entries, with both arrays sized to iCount; the first two entries start with
        // state -1 and the third with 0.
        labObj.labMenu.iCount = 3;
        labObj.labMenu.strMenu = new string[3];
        labObj.labMenu.iMenuState = new int[3];
        labObj.labMenu.strMenu[0] = Lab3D.Names.MenuItem0;
        labObj.labMenu.iMenuState[0] = -1;
        labObj.labMenu.strMenu[1] = Lab3D.Names.MenuItem1;
        labObj.labMenu.iMenuState[1] = -1;
        labObj.labMenu.strMenu[2] = Lab3D.Names.MenuItem2;
        labObj.labMenu.iMenuState[2] = 0;

        labObj.settingDialogName = Lab3D.Names.DiGuanSettingDialog;

        // Adds the record to the shared Lab3D.labObjs list, which LateUpdate scans.
        Lab3D.labObjs.Add(labObj);

        // Only the parent GameObject is kept here; its lab object is looked up in Start.
        if (transform.parent != null)
        {
            parentGameObject = transform.parent.gameObject;
        }

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
	}

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Start () {

        // Resolved in Start rather than Awake, because Unity does not fix the Awake order between
        // objects, so the parent's record may not exist yet during this Awake.
        if (parentGameObject != null)
        {
            labShiJiPing = Lab3D.FindLabObjectByGameObject(parentGameObject) as LabObjectChem;
        }

        // The Tishi panel is taken from the Canvas if it already exists; otherwise Update
        // instantiates it on its first pass.
        Canvas = GameObject.Find(Lab3D.Names.CanvasName);
        if (Canvas.transform.Find(Lab3D.Names.TishiName) != null)
        {
            Tishi = Canvas.transform.Find(Lab3D.Names.TishiName).gameObject;
        }

        // Variants C and D get a nine-row HRStep table, the others four rows, all with degStep 6.
        // OnDianDi compares each row's first value with a height above the container bottom, and
        // both values scale with initMeshScale.
        if (mlType == Lab3D.Names.DiGuanTypeC || mlType == Lab3D.Names.DiGuanTypeD)
        {
            labObj.labRongQi.HRCount = 9;
            labObj.labRongQi.degStep = 6f;
            labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];

            labObj.labRongQi.HRStep[0, 0] = 0.00023f * initMeshScale;
            labObj.labRongQi.HRStep[0, 1] = 0.0009f * initMeshScale;

            labObj.labRongQi.HRStep[1, 0] = 0.03453f * initMeshScale;
            labObj.labRongQi.HRStep[1, 1] = 0.0009f * initMeshScale;

            labObj.labRongQi.HRStep[2, 0] = 0.04f * initMeshScale;
            labObj.labRongQi.HRStep[2, 1] = 0.0026f * initMeshScale;

            labObj.labRongQi.HRStep[3, 0] = 0.0439f * initMeshScale;
            labObj.labRongQi.HRStep[3, 1] = 0.0042f * initMeshScale;

            labObj.labRongQi.HRStep[4, 0] = 0.0455f * initMeshScale;
            labObj.labRongQi.HRStep[4, 1] = 0.0051f * initMeshScale;

            labObj.labRongQi.HRStep[5, 0] = 0.0468f * initMeshScale;
            labObj.labRongQi.HRStep[5, 1] = 0.0057f * initMeshScale;

            labObj.labRongQi.HRStep[6, 0] = 0.0679f * initMeshScale;
            labObj.labRongQi.HRStep[6, 1] = 0.0066f * initMeshScale;

            labObj.labRongQi.HRStep[7, 0] = 0.069f * initMeshScale;
            labObj.labRongQi.HRStep[7, 1] = 0.0062f * initMeshScale;

            labObj.labRongQi.HRStep[8, 0] = 0.07356f * initMeshScale;
            labObj.labRongQi.HRStep[8, 1] = 0.0035f * initMeshScale;

            // CreatInitMesh is called once HRStep is filled and before HVStep is set.
            labObj.labRongQi.CreatInitMesh(true, true, true);

            // Each HVStep row pairs an offset with a second value that rises from 0 to 3.0; the
            // last row's second value sets the capacity below.
            labObj.labRongQi.HVCount = 4;
            labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];

            labObj.labRongQi.HVStep[0, 0] = 0f * initMeshScale;
            labObj.labRongQi.HVStep[0, 1] = 0;

            labObj.labRongQi.HVStep[1, 0] = 0.0351f * initMeshScale;
            labObj.labRongQi.HVStep[1, 1] = 0.3f;

            labObj.labRongQi.HVStep[2, 0] = 0.046f * initMeshScale;
            labObj.labRongQi.HVStep[2, 1] = 1;

            labObj.labRongQi.HVStep[3, 0] = 0.07f * initMeshScale;
            labObj.labRongQi.HVStep[3, 1] = 3.0f;
        }
        else
        {
            labObj.labRongQi.HRCount = 4;
            labObj.labRongQi.degStep = 6f;
            labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];

            labObj.labRongQi.HRStep[0, 0] = 0.00023f * initMeshScale;
            labObj.labRongQi.HRStep[0, 1] = 0.0009f * initMeshScale;

            labObj.labRongQi.HRStep[1, 0] = 0.01f * initMeshScale;
            labObj.labRongQi.HRStep[1, 1] = 0.0009f * initMeshScale;

            labObj.labRongQi.HRStep[2, 0] = 0.02f * initMeshScale;
            labObj.labRongQi.HRStep[2, 1] = 0.0026f * initMeshScale;

            labObj.labRongQi.HRStep[3, 0] = 0.07356f * initMeshScale;
            labObj.labRongQi.HRStep[3, 1] = 0.0026f * initMeshScale;

            labObj.labRongQi.CreatInitMesh(true, true, true);

            labObj.labRongQi.HVCount = 4;
            labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];

            labObj.labRongQi.HVStep[0, 0] = 0f * initMeshScale;
            labObj.labRongQi.HVStep[0, 1] = 0;

            labObj.labRongQi.HVStep[1, 0] = 0.0351f * initMeshScale;
            labObj.labRongQi.HVStep[1, 1] = 0.3f;

            labObj.labRongQi.HVStep[2, 0] = 0.046f * initMeshScale;
            labObj.labRongQi.HVStep[2, 1] = 1;

            labObj.labRongQi.HVStep[3, 0] = 0.07f * initMeshScale;
            labObj.labRongQi.HVStep[3, 1] = 3.0f;
        }

        // Capacity is the last HVStep second value times 1e-6, so 3.0 gives fMaxV = 3e-6. Update
        // multiplies it back by 1e6 to compare it with liquidV in HVStep units.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;

        // Reapplies the pose captured in Awake: rotation is reset to identity and then rotated by
        // the stored Euler angles.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // Awake sets isRigidbody to false, so this block runs only if something changes that flag
        // between Awake and Start.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        // Link properties are re-synced after the pose reset so they carry the restored position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        strYQ = Lab3D.languagesDic[Lab3D.Names.TipYQ];
        strZXP = Lab3D.languagesDic[Lab3D.Names.TipZXP];
        strLT = Lab3D.languagesDic[Lab3D.Names.TipLT];
        strSB = Lab3D.languagesDic[Lab3D.Names.TipSB];
        strSG = Lab3D.languagesDic[Lab3D.Names.TipSG];

        // Runs one Update pass right away, so contents are drawn, mass is set and links are placed
        // before the first regular frame.
        Update();
	}

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Update () {

        // Draws liquid in only while the mouse is up and free capacity exceeds 0.05 in liquidV
        // units; with fMaxV = 3e-6 that means liquidV below 2.95. The transfer runs once per
        // linkedTos entry, so nothing is drawn while the object is unlinked.
        if (labObj.chemContainer.fMaxV * 1000000 - labObj.labRongQi.liquidV > 0.05f && Lab3D.mouseState == MouseState.UP)
        {
            for (int i = 0; i < labObj.linkedTos.Count; i++)
            {
                LabObjectChem labRongQi = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, transform.position, out fWater);
                // A container marked isMiFeng blocks drawing unless it is the parent's lab object
                // found in Start.
                if (labRongQi != null && (labRongQi == labShiJiPing || !labRongQi.chemContainer.isMiFeng))
                {
                    // The requested amount is capacity minus 0.0103 minus the liquid already held.
                    // At capacity 3.0 with 1.0 held, that is 1.9897; a negative result is clamped
                    // to 0.
                    float yaoPinlvV = labObj.chemContainer.fMaxV * 1000000 - 0.0103f - labObj.chemContainer.all_yeti_tiji;
                    if (yaoPinlvV < 0)
                    {
                        yaoPinlvV = 0;
                    }

                    // Liquid moves only while this object's origin is below the container's cut
                    // plane in world space. After sending, both containers are marked for a full
                    // redraw, and isXiQu starts the clip.
                    if (labObj.gmeObj.transform.position.y < labRongQi.gmeObj.transform.TransformPoint(labRongQi.labRongQi.cutPlanePosition).y)
                    {
                        isXiQu = true;
                        LabRongQi.SendYaoPin(Lab3D.Names.XiQuSendType, labRongQi.chemContainer, labObj.chemContainer, yaoPinlvV);
                        labObj.labRongQi.isReDrawAll = true;
                        labRongQi.labRongQi.isReDrawAll = true;
                    }
                }
            }
        }

        // Press handling runs only while the JiaoTou child is on the selected layer and the object
        // has exactly one link.
        if (jiaoTou.layer == LayerMask.NameToLayer(Lab3D.Names.LayerSelected) && labObj.linkedTos.Count == 1)
        {
            if (lastMouseState != 1 && Lab3D.mouseState == MouseState.DOWN)
            {
                OnPointDown();
            }
            else if (lastMouseState != 0 && Lab3D.mouseState == MouseState.UP)
            {
                OnPointUp();
            }
        }

        // While the press is held, OnDianDi first runs 0.5 s after the press and then at most once
        // every 0.7 s; a press at t = 10 gives calls near 10.5, 11.2 and 11.9. On the first frame
        // its speed is 0, the clip is started forward from 0.02.
        if (_InDianDi)
        {
            if (Time.time - startTime > 0.5f && Time.time - fDianDiTime > fDianDiStep)
            {
                OnDianDi();
                fDianDiTime = Time.time;
            }

            if (JiaoTouClip.speed == 0)
            {
                JiaoTouClip.speed = 1;
                JiaoTouClip.Play(Lab3D.Names.JiaoTouAnimation, 0, 0.02f);
                JiaoTouClip.SetFloat(Lab3D.Names.JiaoTouSpeed, 1f);
            }
        }

        // time_TiShi counts down by frame time and stops at 0.
        if (time_TiShi > 0)
        {
            time_TiShi -= Time.deltaTime;
            if (time_TiShi <= 0)
            {
                time_TiShi = 0;
            }
        }

        // Creates the Tishi panel when none was found: it is instantiated under the Canvas at
        // anchored position (0, 38.9) with unit scale, then given a null message for 4 s.
        if (Tishi == null)
        {
            Tishi = Instantiate(Resources.Load(Lab3D.Names.TishiPrefab), new Vector3(0, 38.9f, 0), Quaternion.identity) as GameObject;
            Tishi.name = Lab3D.Names.TishiName;
            Tishi.transform.parent = Canvas.transform;
            Tishi.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 38.9f, 0);
            Tishi.transform.localPosition = new Vector3(Tishi.transform.localPosition.x, Tishi.transform.localPosition.y, 0);
            Tishi.transform.localScale = new Vector3(1, 1, 1);
            Tishi.GetComponent<_Message_S>().ShowMessage(null, 0, 4f);
        }

        // Stored after the press checks above, so the next frame compares against this frame's
        // state.
        lastMouseState = Lab3D.mouseState;

        // Probes below the last selected lab object, not this one, with a 0.5-unit downward ray on
        // the liquid and container layers, in order to withdraw a tip that no longer applies.
        LabObjectChem labShiJiPingUp = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;
        if (labShiJiPingUp != null)
        {
            Vector3 upPosition = labShiJiPingUp.gmeObj.transform.position;
            Ray ray = new Ray(upPosition, Vector3.down);
            int layerMask = 1 << LayerMask.NameToLayer(Lab3D.Names.LiquidName);
            int containerMask = 1 << LayerMask.NameToLayer(Lab3D.Names.ContainerLayer);
            layerMask |= containerMask;
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 0.5f, layerMask))
            {
                GameObject gmeHit = Lab3D.GetRootGameObjectFormChild(hit.transform.gameObject, 1);
                LabObjectChem labHit = Lab3D.FindLabObjectByGameObject(gmeHit) as LabObjectChem;
                if (labHit != null)
                {
                    float water = 0;
                    LabObjectChem labRongQi = LabRongQi.WorldPositionInWitchRongQiByHRStep(labShiJiPingUp, upPosition, out water);

                    // Once the probe lands on an object other than the last OnDianDi target, an
                    // active tip is replaced with a null message and its timer is zeroed.
                    if (GmeTmpYiqi != null && gmeHit != GmeTmpYiqi && Tishi != null && time_TiShi > 0)
                    {
                        Tishi.GetComponent<_Message_S>().ShowMessage(null, 0, 4f);
                        time_TiShi = 0;
                    }

                    if (labRongQi != null)
                    {
                        GameObject gmeLiquid = Lab3D.GetChildGameObjectByName(labRongQi.gmeObj, Lab3D.Names.LiquidName);

                        // In the ShiJiScene scene, two lab objects count as the same when the
                        // first seven characters of their names match; in other scenes only the
                        // identical object counts.
                        bool isOther;
                        if (Lab3D.currentSceneName == Lab3D.Names.ShiJiScene)
                        {
                            string rongQiPrefix = labRongQi.name.Substring(0, 7);
                            string hitPrefix = labHit.name.Substring(0, 7);
                            isOther = rongQiPrefix != hitPrefix;
                        }
                        else
                        {
                            isOther = labRongQi != labHit;
                        }

                        // A tip is also withdrawn when all of these hold: the selected object sits
                        // in a different container than the one hit, that container's Liquid child
                        // is active, and the selected object holds more than 0.01 liquid.
                        if (isOther && gmeLiquid.activeSelf && labShiJiPingUp.chemContainer.all_yeti_tiji > 0.01f && Tishi != null && time_TiShi > 0)
                        {
                            Tishi.GetComponent<_Message_S>().ShowMessage(null, 0, 4f);
                            time_TiShi = 0;
                        }
                    }
                }
            }
        }

        // With no press active, a pending isXiQu plays the clip backward from its end with speed
        // parameter -1, and Animator.Update(0) applies the jump at once. When normalized time
        // reaches 0, the clip is parked at the start with parameter 1.5 and speed 0.
        if (!_InDianDi)
        {
            if (isXiQu)
            {
                JiaoTouClip.speed = 1;
                JiaoTouClip.Play(Lab3D.Names.JiaoTouAnimation, 0, 1f);
                JiaoTouClip.Update(0);
                JiaoTouClip.SetFloat(Lab3D.Names.JiaoTouSpeed, -1f);
                isXiQu = false;
            }

            AnimatorStateInfo currentAniState = JiaoTouClip.GetCurrentAnimatorStateInfo(0);
            if (currentAniState.normalizedTime <= 0f)
            {
                JiaoTouClip.Play(Lab3D.Names.JiaoTouAnimation, 0, 0f);
                JiaoTouClip.SetFloat(Lab3D.Names.JiaoTouSpeed, 1.5f);
                JiaoTouClip.speed = 0;
            }
        }

        labObj.chemContainer.isMiFeng = false;

        // The mesh objects are passed by ref so DrawAll can reassign them; DealYiChu then works on
        // the state after drawing.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);

        labObj.labRongQi.DealYiChu(labObj);

        // Mass is rebuilt every frame: 0.01 kg plus all_zhi_liang / 1000 minus all_fuli, plus the
        // mass of each linkedBy object. With all_zhi_liang = 2, all_fuli = 0 and no links, the
        // result is 0.012. A linked object being dragged (selected layer, mouse down) is left out.
        labObj.mass = 0.01f;
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

        foreach (Lab3D.LinkedBy linkBy in labObj.linkedBys)
        {
            LabObject labLinkBy = Lab3D.FindLabObjectByGuid(linkBy.linkByGuid);
            if (Lab3D.mouseState == MouseState.DOWN && labLinkBy.gmeObj.layer == LayerMask.NameToLayer(Lab3D.Names.LayerSelected))
            {
                continue;
            }
            labObj.mass += labLinkBy.mass;
        }

        // While this object is being dragged, any Rigidbody has gravity turned off, is stopped and
        // put to sleep. Otherwise the stored gravity and kinematic flags are restored, the body is
        // woken, and horizontal velocity is zeroed while falling speed is kept.
        if (gmeObjMain.layer == LayerMask.NameToLayer(Lab3D.Names.LayerSelected) && Lab3D.mouseState == MouseState.DOWN)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0, 0);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        // JiaoTou shadows show only when Lab3D.isAlwaysShowShadow is on or this object is
        // selected.
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer(Lab3D.Names.LayerSelected))
        {
            meshRenderJiaoTou.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            meshRenderJiaoTou.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        // Order matters here: link properties first, then Lab3D.UpdateLinkTos, then this object
        // follows its links, then the Lab3D position and velocity passes. The properties are
        // synced again last so linkTo.position ends the frame at the final position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void LateUpdate()
    {
        // On layer index 8 with the mouse up, x snaps to the first registered object within 0.015
        // whose name has prefix A but not prefix B, or has prefix C. For example, x = 0.110 next
        // to such an object at 0.100 becomes 0.100; only the first match applies.
        if (gameObject.layer == 8 && Lab3D.mouseState == MouseState.UP)
        {
            for (int i = 0; i < Lab3D.labObjs.Count; i++)
            {
                string objName = Lab3D.labObjs[i].name;
                if ((objName.StartsWith(Lab3D.Names.NamePrefixA) && !objName.StartsWith(Lab3D.Names.NamePrefixB))
                    || objName.StartsWith(Lab3D.Names.NamePrefixC))
                {
                    if (Mathf.Abs(gameObject.transform.position.x - Lab3D.labObjs[i].gmeObj.transform.position.x) < 0.015f)
                    {
                        gameObject.transform.position = new Vector3(Lab3D.labObjs[i].gmeObj.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z);
                        return;
                    }
                }
            }
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {
    }

    /// <summary>
    /// Moves every link point to this object's current world position.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        labObj.linkToPropertys.ForEach(delegate (Lab3D.LinkToProperty linkTo)
        {
            linkTo.position = labObj.gmeObj.transform.position;
        });
    }

    /// <summary>
    /// Makes this object follow the objects it is linked to.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        // Skipped while this object is being dragged, so the mouse keeps control of it.
        if (gmeObjMain.layer == LayerMask.NameToLayer(Lab3D.Names.LayerSelected) && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // For non-fixed links the whole position becomes the linked property's position plus
            // relativePosition; when there are several such links, the last one wins.
            if (linkedTo.linkType != Lab3D.Names.LinkTypeFixed)
            {
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer(Lab3D.Names.LayerSelected) || labObj.linkedTos.Count == 1)
            {
                // Fixed links only align z with the linked object, and only when this object is
                // selected or has a single link; x and y stay free.
                if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
                {
                    GameObject gmeLinked = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinked.transform.position.z);
                }
            }
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnPointDown()
    {
        // Records the press time that the 0.5 s delay in Update is measured from.
        startTime = Time.time;
        _InDianDi = true;
        Lab3D.isMouseCtrlButton = true;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnPointUp()
    {
        // Release stops the timer and always drips once more through OnDianDi, then moves the
        // JiaoTou to the free layer.
        _InDianDi = false;

        OnDianDi();

        jiaoTou.layer = LayerMask.NameToLayer(Lab3D.Names.LayerJiaoTouFree);

        // If the clip is running forward, it jumps to the end and plays backward with parameter
        // -2. If it is already within 0.05 of the start, it is parked at 0 with parameter 1 and
        // speed 0.
        if (JiaoTouClip != null && JiaoTouClip.speed != 0)
        {
            if (JiaoTouClip.GetFloat(Lab3D.Names.JiaoTouSpeed) > 0)
            {
                JiaoTouClip.Play(Lab3D.Names.JiaoTouAnimation, 0, 1f);
                JiaoTouClip.SetFloat(Lab3D.Names.JiaoTouSpeed, -2f);
            }

            AnimatorStateInfo currentAniState = JiaoTouClip.GetCurrentAnimatorStateInfo(0);
            if (currentAniState.normalizedTime <= 0.05f)
            {
                JiaoTouClip.Play(Lab3D.Names.JiaoTouAnimation, 0, 0f);
                JiaoTouClip.SetFloat(Lab3D.Names.JiaoTouSpeed, 1f);
                JiaoTouClip.speed = 0;
            }
        }

        // The JiaoTou goes on the used layer instead when ShowLine.lastUseObj points to it.
        if (ShowLine.lastUseObj == jiaoTou)
        {
            jiaoTou.layer = LayerMask.NameToLayer(Lab3D.Names.LayerJiaoTouUsed);
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void OnDianDi()
    {
        // Does nothing while a dialog is open. The source is the last selected lab object, and the
        // target is the root lab object hit by a 0.5-unit downward ray on the liquid and container
        // layers; a miss at any step ends the call.
        if (Lab3D.isShowingDialog)
        {
            return;
        }

        Lab3D.isMouseCtrlButton = true;

        LabObjectChem labFrom = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;
        if (labFrom == null)
        {
            return;
        }

        Vector3 startPosition = labFrom.gmeObj.transform.position;
        Ray ray = new Ray(startPosition, Vector3.down);
        int layerMask = 1 << LayerMask.NameToLayer(Lab3D.Names.LiquidName);
        int containerMask = 1 << LayerMask.NameToLayer(Lab3D.Names.ContainerLayer);
        layerMask |= containerMask;
        RaycastHit hit;
        if (!Physics.Raycast(ray, out hit, 0.5f, layerMask))
        {
            return;
        }

        GameObject gmeTo = Lab3D.GetRootGameObjectFormChild(hit.transform.gameObject, 1);
        LabObjectChem labTo = Lab3D.FindLabObjectByGameObject(gmeTo) as LabObjectChem;
        if (labTo == null)
        {
            return;
        }

        // bottomY is the world height of the target's yBottomQD point. GmeTmpYiqi remembers the
        // target so Update can withdraw tips once its probe moves off it.
        float bottomY = gmeTo.transform.TransformPoint(0, labTo.labRongQi.yBottomQD, 0).y;
        GmeTmpYiqi = gmeTo;

        float water = 0;
        // Finds which container, if any, surrounds the source position, for comparison with the
        // target below.
        LabObjectChem labInside = LabRongQi.WorldPositionInWitchRongQiByHRStep(labFrom, startPosition, out water);

        // In ShiJiScene a drop is released only when the source is above the target's cut plane
        // and higher above bottomY than the last HRStep offset times the cosine of the z tilt.
        // With an offset of 0.07356, an upright target needs 0.07356 and one tilted 60 degrees
        // needs 0.03678.
        if (Lab3D.currentSceneName == Lab3D.Names.ShiJiScene
            && startPosition.y > labTo.gmeObj.transform.TransformPoint(labTo.labRongQi.cutPlanePosition).y
            && startPosition.y - bottomY >= labTo.labRongQi.HRStep[labTo.labRongQi.HRCount - 1, 0] * Mathf.Cos(labTo.gmeObj.transform.eulerAngles.z * Mathf.Deg2Rad))
        {
            // In this case the drop is refused if the target is isQingDao or isDaoZhi, if a
            // prefix-A target's intDates[0] exceeds 2 in magnitude, or if the source holds 0.01 or
            // less.
            if (labTo.labRongQi.isQingDao)
            {
                return;
            }

            if (labTo.labRongQi.isDaoZhi)
            {
                return;
            }

            if (labTo.name.StartsWith(Lab3D.Names.NamePrefixA) && Mathf.Abs(labTo.intDates[0]) > 2f)
            {
                return;
            }

            if (!(labFrom.chemContainer.all_yeti_tiji > 0.01f))
            {
                return;
            }

            // The droplet takes the source's liquid color at half alpha and travels from the
            // source to the hit point's x and z at the target's cut-plane height; its _ShuiDi_S
            // component receives both lab objects.
            GameObject gmeShuiDi = Instantiate(Resources.Load(Lab3D.Names.ShuiDiPrefab), startPosition, Quaternion.identity) as GameObject;
            gmeShuiDi.GetComponent<MeshRenderer>().material.color = new Color(labFrom.labRongQi.liquidColor.r, labFrom.labRongQi.liquidColor.g, labFrom.labRongQi.liquidColor.b, 0.5f);
            _ShuiDi_S shuiDiClip = gmeShuiDi.GetComponent<_ShuiDi_S>();
            shuiDiClip.startPosition = startPosition;
            shuiDiClip.endPosition = new Vector3(hit.point.x, labTo.gmeObj.transform.TransformPoint(labTo.labRongQi.cutPlanePosition).y, hit.point.z);
            shuiDiClip.from = labFrom;
            shuiDiClip.to = labTo;

            // For prefix-D targets the end height depends on horizontal distance, with offsetX =
            // |dx| - 0.002. For dx = 0.0433, offsetX is 0.0413, so stepY = 0.083 + 1 × 0.063 =
            // 0.146 in the target's local space; when dx is within 0.002, the cut plane is used.
            if (gmeTo.name.StartsWith(Lab3D.Names.NamePrefixD))
            {
                float offsetX = Mathf.Abs(startPosition.x - gmeTo.transform.position.x) - 0.002f;
                if (offsetX > 0)
                {
                    float stepY = 0.083f + offsetX / 0.0413f * 0.063f;
                    shuiDiClip.endPosition = new Vector3(hit.point.x, labTo.gmeObj.transform.TransformPoint(new Vector3(labTo.labRongQi.cutPlanePosition.x, stepY, labTo.labRongQi.cutPlanePosition.z)).y, hit.point.z);
                }
                else
                {
                    shuiDiClip.endPosition = new Vector3(hit.point.x, labTo.gmeObj.transform.TransformPoint(labTo.labRongQi.cutPlanePosition).y, hit.point.z);
                }
            }

            // An active tip is withdrawn once a drop is released.
            if (Tishi != null && time_TiShi > 0)
            {
                Tishi.GetComponent<_Message_S>().ShowMessage(null, 0, 4f);
                time_TiShi = 0;
            }
            return;
        }

        // Reached when the source sits in the target, or in ShiJiScene when the height check above
        // failed. The strYQ tip is shown first and then refined by the hit child's name prefix,
        // with later matches replacing earlier tips.
        if (labInside == labTo || Lab3D.currentSceneName == Lab3D.Names.ShiJiScene)
        {
            time_TiShi = shiJian;
            Tishi.GetComponent<_Message_S>().ShowMessage(strYQ, 0, 4f);

            // A match on one of the six 14-character names withdraws the tip and still releases a
            // drop if the source holds more than 0.01.
            string hitName = hit.transform.name;
            if (hitName.Length > 14)
            {
                string hitName14 = hitName.Substring(0, 14);
                if (hitName14 == Lab3D.Names.HitNameA
                    || hitName14 == Lab3D.Names.HitNameB
                    || hitName14 == Lab3D.Names.HitNameC
                    || hitName14 == Lab3D.Names.HitNameD
                    || hitName14 == Lab3D.Names.HitNameE
                    || hitName14 == Lab3D.Names.HitNameF)
                {
                    if (Tishi != null && time_TiShi > 0)
                    {
                        Tishi.GetComponent<_Message_S>().ShowMessage(null, 0, 4f);
                        time_TiShi = 0;
                    }

                    if (labFrom.chemContainer.all_yeti_tiji > 0.01f)
                    {
                        GameObject gmeShuiDi = Instantiate(Resources.Load(Lab3D.Names.ShuiDiPrefab), startPosition, Quaternion.identity) as GameObject;
                        gmeShuiDi.GetComponent<MeshRenderer>().material.color = new Color(labFrom.labRongQi.liquidColor.r, labFrom.labRongQi.liquidColor.g, labFrom.labRongQi.liquidColor.b, 0.5f);
                        _ShuiDi_S shuiDiClip = gmeShuiDi.GetComponent<_ShuiDi_S>();
                        shuiDiClip.startPosition = startPosition;
                        shuiDiClip.endPosition = new Vector3(hit.point.x, labTo.gmeObj.transform.TransformPoint(labTo.labRongQi.cutPlanePosition).y, hit.point.z);
                        shuiDiClip.from = labFrom;
                        shuiDiClip.to = labTo;
                    }
                }
            }

            // Prefixes of 12, 9 and 7 characters select the strZXP, strLT, strSB or strSG tips; a
            // HitName7 match returns early.
            if (hitName.Length > 12 && hitName.Substring(0, 12) == Lab3D.Names.HitName12)
            {
                time_TiShi = shiJian;
                Tishi.GetComponent<_Message_S>().ShowMessage(strZXP, 0, 4f);
            }

            if (hitName.Length > 9 && hitName.Substring(0, 9) == Lab3D.Names.NamePrefixC)
            {
                time_TiShi = shiJian;
                Tishi.GetComponent<_Message_S>().ShowMessage(strLT, 0, 4f);
            }

            if (hitName.Length > 7)
            {
                string hitName7 = hitName.Substring(0, 7);
                if (hitName7 == Lab3D.Names.HitName7)
                {
                    time_TiShi = shiJian;
                    Tishi.GetComponent<_Message_S>().ShowMessage(strSB, 0, 4f);
                    return;
                }

                if (hitName7 == Lab3D.Names.NamePrefixA)
                {
                    time_TiShi = shiJian;
                    Tishi.GetComponent<_Message_S>().ShowMessage(strSG, 0, 4f);
                }
            }
            return;
        }

        // Ordinary case: the source is outside the target and the scene is not ShiJiScene; a drop
        // needs more than 0.01 liquid in the source.
        if (!(labFrom.chemContainer.all_yeti_tiji > 0.01f))
        {
            return;
        }

        // The droplet starts with its endpoint at the cut-plane height and is then adjusted by
        // target type below.
        GameObject gmeTmpShuiDi = Instantiate(Resources.Load(Lab3D.Names.ShuiDiPrefab), startPosition, Quaternion.identity) as GameObject;
        gmeTmpShuiDi.GetComponent<MeshRenderer>().material.color = new Color(labFrom.labRongQi.liquidColor.r, labFrom.labRongQi.liquidColor.g, labFrom.labRongQi.liquidColor.b, 0.5f);
        _ShuiDi_S shuiDiTmpClip = gmeTmpShuiDi.GetComponent<_ShuiDi_S>();
        shuiDiTmpClip.startPosition = startPosition;
        shuiDiTmpClip.endPosition = new Vector3(hit.point.x, labTo.gmeObj.transform.TransformPoint(labTo.labRongQi.cutPlanePosition).y, hit.point.z);
        shuiDiTmpClip.from = labFrom;
        shuiDiTmpClip.to = labTo;

        // A tilted prefix-A target, or any prefix-E target, sends the drop straight to the ray's
        // hit point.
        if ((labTo.name.StartsWith(Lab3D.Names.NamePrefixA) && labTo.gmeObj.transform.eulerAngles.z != 0)
            || labTo.name.StartsWith(Lab3D.Names.NamePrefixE))
        {
            shuiDiTmpClip.startPosition = startPosition;
            shuiDiTmpClip.endPosition = hit.point;
            shuiDiTmpClip.from = labFrom;
            shuiDiTmpClip.to = labTo;
        }
        else if (gmeTo.name.StartsWith(Lab3D.Names.NamePrefixD))
        {
            // Same distance-based end height as in the ShiJiScene branch.
            float offsetX = Mathf.Abs(startPosition.x - gmeTo.transform.position.x) - 0.002f;
            if (offsetX > 0)
            {
                float stepY = 0.083f + offsetX / 0.0413f * 0.063f;
                shuiDiTmpClip.endPosition = new Vector3(hit.point.x, labTo.gmeObj.transform.TransformPoint(new Vector3(labTo.labRongQi.cutPlanePosition.x, stepY, labTo.labRongQi.cutPlanePosition.z)).y, hit.point.z);
            }
            else
            {
                shuiDiTmpClip.endPosition = new Vector3(hit.point.x, labTo.gmeObj.transform.TransformPoint(labTo.labRongQi.cutPlanePosition).y, hit.point.z);
            }
        }
        else
        {
            shuiDiTmpClip.startPosition = startPosition;
            shuiDiTmpClip.endPosition = new Vector3(hit.point.x, labTo.gmeObj.transform.TransformPoint(labTo.labRongQi.cutPlanePosition).y, hit.point.z);
            shuiDiTmpClip.from = labFrom;
            shuiDiTmpClip.to = labTo;
        }

        // An active tip is withdrawn, here passing 5 s instead of the 4 s used elsewhere.
        if (Tishi != null && time_TiShi > 0)
        {
            Tishi.GetComponent<_Message_S>().ShowMessage(null, 0, 5f);
            time_TiShi = 0;
        }
    }
}
