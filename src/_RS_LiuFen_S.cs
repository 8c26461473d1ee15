/*
 * Registers a chemistry lab object with Lab3D and runs it each frame. Awake gives the object a
 * unique numbered name, collects its child meshes, sets position, rotation and velocity limits and
 * a five-entry menu, then adds the descriptor to Lab3D.labObjs. Start fills the container shape
 * tables on labObj.labRongQi, adds two reagents, stops the flame effects, restores the saved
 * transform and runs Update once. Each Update draws the contents, recomputes mass and decides
 * whether the flame burns. The flame depends on temperature, the reagents left, and the container
 * found under gmeIn. Each Update then syncs the rigidbody and link positions; Start relies on the
 * labObj that Awake builds.
 */
using System;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;

public class _RS_LiuFen_S : MonoBehaviour
{
	/// <summary>
	/// Number shared by the object name and showName; see Awake for how it is derived.
	/// </summary>
	int iNameNO;
	/// <summary>
	/// Its position is where the detached flame is placed and where Update looks for an enclosing
	/// container.
	/// </summary>
	public GameObject gmeIn;
    LabObjectChem labObj;
    GameObject gmeQingDaoPoint;
    GameObject gmeLiquidMesh;
    GameObject gmeGasMesh;
    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten children, looked up by the prefixes solidtempKL0 to solidtempKL9.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi;

    /// <summary>
    /// Multiplies every length in Start's tables; at 1 the literals are used as written.
    /// </summary>
    float initMeshScale = 1f;
    public GameObject gmePointLight;
    public GameObject gmeFire;
    public GameObject gmeFlare;
    ParticleSystem psFireS;
    ParticleSystem psFlare;
    ParticleSystem psParticleSteam;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()
	{
		//如果赋予一个新名称，一定要确保之前没有用过。
		gameObject.name = "quanbai" + Lab3D.ObjNameNO++;
		// ObjNameNO was post-incremented above, so subtracting one recovers the number used; if
		// the counter was 7, the name is quanbai7, the counter becomes 8 and iNameNO is 7.
		iNameNO = Lab3D.ObjNameNO - 1;

        //
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "liquidtemp");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "gastemp");
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "solidtemp");
        //
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, "solidtempCZ");
        //
        if (gmeSolidMeshKeLi == null)
            gmeSolidMeshKeLi = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            // Slot i receives the child whose name starts with solidtempKL followed by i.
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gameObject, "solidtempKL" + i);
        }
        //
        psParticleSteam = Lab3D.GetChildGameObjectStartsWith(gameObject, "SteamEmitter").GetComponent<ParticleSystem>();

        labObj = new LabObjectChem();
		labObj.gmeObj = gameObject;
		labObj.name = gameObject.name; 

        // Update overwrites this every frame with the container found at gmeIn, or with an empty
        // string.
        labObj.parentName = "";         //自动探索

        //
        labObj.prefabName = "_RS_LiuFen_S";

		labObj.isFreeObject = true;

        //
        labObj.position0 = transform.position;
        // Start resets the transform from these three saved values.
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        //
        labObj.isCastShadows = true;

        //初始属性
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        // Base mass; Update resets mass to this value each frame before adding contents and linked
        // objects.
        labObj.mass = 0.01f;

		///坐标和角度限制
		//
		//位置变量改变类型
		labObj.limitPXType = 2;
		// With the min and max vectors below, the position box is the desktop bounds inset by 0.08
		// on each x side and 0.04 on each z side. The y bounds are taken unchanged.
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		//
		//位置约束最小值
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y + 0.0f, Lab3D.labScene.desktopMin.z + 0.04f);
		//位置约束最大值
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.08f, Lab3D.labScene.desktopMax.y + 0.0f, Lab3D.labScene.desktopMax.z - 0.04f);
		//角度变量改变类型
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		// X and Y rotation share limit type 1 while Z uses type 0.
		labObj.limitEZType = 0;
		//角度约束最小值
		labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
		//速率变量改变类型
		labObj.limitVXType = 1;
		labObj.limitVYType = 1;
		labObj.limitVZType = 1;
		//速度约束最小值
		labObj.limitMinVelocity = Vector3.zero;

        //保存最新属性值
		Lab3D.AddTCBoxA(labObj, "2");

		// The menu stays disabled although it is fully filled in below.
		labObj.isMenuEnable = false;
        //
		labObj.labMenu = new LabMenu();
		//菜单局部坐标
		labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
		//菜单项目数
		labObj.labMenu.iCount = 5;
		//菜单名称
		labObj.labMenu.strMenu = new string[5];
		//菜单状态
		labObj.labMenu.iMenuState = new int[5];
		// strMenu and iMenuState must both hold iCount elements; all five entries get state 2.
		labObj.labMenu.strMenu[0] = "状态";
		labObj.labMenu.iMenuState[0] = 2;
		labObj.labMenu.strMenu[1] = "设置";
		labObj.labMenu.iMenuState[1] = 2;
		labObj.labMenu.strMenu[2] = "用尺子";
		labObj.labMenu.iMenuState[2] = 2;
		labObj.labMenu.strMenu[3] = "帮助";
		labObj.labMenu.iMenuState[3] = 2;
		labObj.labMenu.strMenu[4] = "删除";
		labObj.labMenu.iMenuState[4] = 2;

		labObj.settingDialogName = "";
		labObj.chemContainer.isShowWDAndQY = false;

		// Registered last, so Lab3D only sees a fully configured descriptor.
		Lab3D.labObjs.Add(labObj);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
		// Uses the number kept in Awake, so it matches the one in the object name.
		labObj.showName = Lab3D.languagesDic["qingdaoliuq"] + iNameNO;

        // Detached from the hierarchy, so the flame no longer moves with this object. Update
        // therefore repositions it to gmeIn every frame, and OnDestroy must remove it separately.
        gmeFire.transform.SetParent(null);
        (Resources.Load("", typeof(Material)) as Material).renderQueue = 2010;

        ///参数设置
        labObj.labRongQi.SQXb2 = 0.85f;
        // Row cursor: each line writes column 0 of row i, then column 1 with i++, which advances
        // to the next row.
        int i = 0;
        // Eleven rows of two values, both rising row by row. Row 0 column 0 (0.000371) reappears
        // as yBottomQD and daoGuanAxisMin.y. Row 9 column 0 (0.008173) is daoGuanAxisMax.y. Row 10
        // column 1 (0.010331) is daoGuanAxisR and, negated, qingDaoPoint.x.
        labObj.labRongQi.HRCount = 10 + 1;
        labObj.labRongQi.degStep = 3f;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[i, 0] = 0.000371f * initMeshScale; labObj.labRongQi.HRStep[i++, 1] = 0.001398f * initMeshScale;
        labObj.labRongQi.HRStep[i, 0] = 0.000644f * initMeshScale; labObj.labRongQi.HRStep[i++, 1] = 0.002769f * initMeshScale;
        labObj.labRongQi.HRStep[i, 0] = 0.001084f * initMeshScale; labObj.labRongQi.HRStep[i++, 1] = 0.00407f * initMeshScale;
        labObj.labRongQi.HRStep[i, 0] = 0.001708f * initMeshScale; labObj.labRongQi.HRStep[i++, 1] = 0.00531f * initMeshScale;
        labObj.labRongQi.HRStep[i, 0] = 0.002464f * initMeshScale; labObj.labRongQi.HRStep[i++, 1] = 0.006469f * initMeshScale;
        labObj.labRongQi.HRStep[i, 0] = 0.003396f * initMeshScale; labObj.labRongQi.HRStep[i++, 1] = 0.007535f * initMeshScale;
        labObj.labRongQi.HRStep[i, 0] = 0.004421f * initMeshScale; labObj.labRongQi.HRStep[i++, 1] = 0.008434f * initMeshScale;
        labObj.labRongQi.HRStep[i, 0] = 0.005596f * initMeshScale; labObj.labRongQi.HRStep[i++, 1] = 0.009215f * initMeshScale;
        labObj.labRongQi.HRStep[i, 0] = 0.00683f * initMeshScale; labObj.labRongQi.HRStep[i++, 1] = 0.009836f * initMeshScale;
        labObj.labRongQi.HRStep[i, 0] = 0.008173f * initMeshScale; labObj.labRongQi.HRStep[i++, 1] = 0.010273f * initMeshScale;
        labObj.labRongQi.HRStep[i, 0] = 0.0083f * initMeshScale; labObj.labRongQi.HRStep[i++, 1] = 0.010331f * initMeshScale;

        // Called only after HRCount, degStep and every HRStep row are set.
        labObj.labRongQi.CreatInitMesh(true, true, true);

        labObj.labRongQi.qingDaoPoint = new Vector3(-0.010331f * initMeshScale, 0.008378f * initMeshScale, 0);

        //
        //初始1+3管道
        //
        labObj.labRongQi.QDSolidCount = 3;
        // Three rows pairing angles -90, 0 and 90 with offsets +0.001, 0 and -0.001.
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        i = 0;
        labObj.labRongQi.QDSolidStep[i, 0] = -90; labObj.labRongQi.QDSolidStep[i++, 1] = 0.001f * initMeshScale;
        labObj.labRongQi.QDSolidStep[i, 0] = 0; labObj.labRongQi.QDSolidStep[i++, 1] = 0;
        labObj.labRongQi.QDSolidStep[i, 0] = 90; labObj.labRongQi.QDSolidStep[i++, 1] = -0.001f * initMeshScale;

        labObj.labRongQi.yBottomQD = 0.000371f * initMeshScale;
        // maxHeightQD is 0.05 above yBottomQD.
        labObj.labRongQi.maxHeightQD = 0.000371f * initMeshScale + 0.05f;

        //
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.000371f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.008173f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisR = 0.010331f * initMeshScale;

        // Four rows pair a height with a second value: 0.000371 gives 0, 0.0043 gives 0.5, 0.0083
        // gives 1 and 0.08 gives 10. The first and third heights equal HRStep row 0 and row 10
        // column 0.
        labObj.labRongQi.HVCount = 4;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        i = 0;
        labObj.labRongQi.HVStep[i, 0] = 0.000371f * initMeshScale; labObj.labRongQi.HVStep[i++, 1] = 0f;
        labObj.labRongQi.HVStep[i, 0] = 0.0043f * initMeshScale; labObj.labRongQi.HVStep[i++, 1] = 0.5f;
        labObj.labRongQi.HVStep[i, 0] = 0.0083f * initMeshScale; labObj.labRongQi.HVStep[i++, 1] = 1f;
        labObj.labRongQi.HVStep[i, 0] = 0.08f * initMeshScale; labObj.labRongQi.HVStep[i++, 1] = 10f;

        // Five rows where column 0 falls from 12 to 3 while column 1 rises from 0 to 1; column 2
        // is zero throughout.
        labObj.labRongQi.QDCount = 5;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        i = 0;
        labObj.labRongQi.QDStep[i, 0] = 12f; labObj.labRongQi.QDStep[i, 1] = 0f; labObj.labRongQi.QDStep[i++, 2] = 0f;
        labObj.labRongQi.QDStep[i, 0] = 9f; labObj.labRongQi.QDStep[i, 1] = 0.2f; labObj.labRongQi.QDStep[i++, 2] = 0f;
        labObj.labRongQi.QDStep[i, 0] = 6f; labObj.labRongQi.QDStep[i, 1] = 0.4f; labObj.labRongQi.QDStep[i++, 2] = 0f;
        labObj.labRongQi.QDStep[i, 0] = 4.5f; labObj.labRongQi.QDStep[i, 1] = 0.6f; labObj.labRongQi.QDStep[i++, 2] = 0f;
        labObj.labRongQi.QDStep[i, 0] = 3f; labObj.labRongQi.QDStep[i, 1] = 1f; labObj.labRongQi.QDStep[i++, 2] = 0f;

        labObj.chemContainer.fMaxV = 1f;
        labObj.chemContainer.fMaxSolidV = 1.4e-06f;
        LabRongQi.initGasDX(labObj.chemContainer);

        //火焰与燃烧状态
        gmePointLight.GetComponent<Light>().enabled = false;
        // Both effects start stopped. Update only starts the flame while iHeatingType is 0 and the
        // temperature exceeds 350.
        psFireS = gmeFire.GetComponent<ParticleSystem>();
        psFlare = gmeFlare.GetComponent<ParticleSystem>();
        psFireS.Stop();
        psFlare.Stop();

        // The first reagent starts at 0.03 and the second at 0. Update puts the flame out once
        // their summed yp_mol reaches zero.
        labObj.chemContainer.AddYP("Qing-Dao-Yin-Guan", 0.03f);
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("Qing-Dao-Yin-Guan")] = 1;
        labObj.chemContainer.AddYP("Qing-Dao-Yang-Guan", 0f);
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("Qing-Dao-Yang-Guan")] = 1;
        // Type 0 is the state from which Update may light the flame.
        labObj.chemContainer.iHeatingType = 0;
        psParticleSteam.Stop();

        //设置位置
        labObj.gmeObj.transform.position = labObj.position0;
        //旋转到指定角度
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        // The rotation is reset first, so eulerAngles0 is applied as an absolute orientation
        // rather than added to the current one.
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        //设置缩放
        labObj.gmeObj.transform.localScale = labObj.scale0;
        // Skipped while isRigidbody stays false, as Awake sets it.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        //
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Calling Update directly sets flame, mass and parent state before the first rendered
        // frame.
        Update();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
	{
        // Needed because Start detached gmeFire from this object.
        gmeFire.transform.position = gmeIn.transform.position;
        // Reset each frame; the check after DrawAll reads whatever value DrawAll leaves, and steam
        // is drawn only if it is still false.
        labObj.chemContainer.isMiFeng = false;

        //管道核心
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        if (!labObj.chemContainer.isMiFeng)
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }
        labObj.labRongQi.DealQingDao(labObj, (float)0.0);

        labObj.mass = 0.01f;
        // For example, all_zhi_liang of 2 gives 0.01 + 0.002 = 0.012, before the masses of linked
        // objects are added.
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f;
        foreach (Lab3D.LinkedBy lb in labObj.linkedBys)
        {
            LabObject linkByObj = Lab3D.FindLabObjectByGuid(lb.linkByGuid);
            // While the mouse is down, objects on the GuanChonggeShuChu layer add no mass.
            if (Lab3D.mouseState == MouseState.DOWN && linkByObj.gmeObj.layer == LayerMask.NameToLayer("GuanChonggeShuChu"))
                continue;
            labObj.mass += linkByObj.mass;
        }

        //火烧
        if (labObj.chemContainer.wendu > 350f)
        {
            // Play is called only on the change from type 0. Type 3 then holds wendu at 400, so
            // the flame persists until a later branch resets the type to 0.
            if (labObj.chemContainer.iHeatingType == 0)
            {
                psFireS.Play();
            }
            labObj.chemContainer.iHeatingType = 3;
        }

        //传递燃烧进去
        string parentNameA = labObj.parentName;
        float qtw;
        // qtw comes back as an out value; a positive value means gmeIn is outside the parent's
        // liquid, and zero or below means inside.
        LabObjectChem curParentA = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmeIn.transform.position, out qtw);
        //
        if (curParentA != null)
        {
            labObj.parentName = curParentA.name;
            labObj.chemContainer.parentLabObj = curParentA;

            if (qtw > 0)
            {
                labObj.chemContainer.isInParentLiquid = false;
            }
            else
            {
                labObj.chemContainer.isInParentLiquid = true;
            }
        }
        else
        {
            labObj.parentName = "";
            labObj.chemContainer.parentLabObj = null;
            labObj.chemContainer.isInParentLiquid = false;
            curParentA = null;
        }
        //
        if (parentNameA != labObj.parentName)
        {
            // A change of parent, including leaving or entering any container, flags the reactions
            // for recomputation.
            labObj.chemContainer.isAutoFanYingNeedUpdate = true;
        }

        // rate is 0.21 with no parent. With a parent holding under 1e-10 gas mol it is 0.
        // Otherwise it is the parent's shui mol over its total gas mol, so 0.3 over 1.0 gives 0.3.
        float rate = 0f;
        if (curParentA == null)
        {
            rate = 0.21f;
        }
        else
        {
            float waterMol = 0f;
            int iT = curParentA.chemContainer.GetYPIndex("shui");
            if (iT != -1)
            {
                waterMol = curParentA.chemContainer.yp_mol[iT];
            }
            if (curParentA.chemContainer.all_qiti_mol < 1e-10)
            {
                rate = 0f;
            }
            else
            {
                rate = waterMol / curParentA.chemContainer.all_qiti_mol;
            }
        }

        //火苗管理
        if (psFireS.isPlaying)
        {
            // Three bands decide the flame. Above 0.22 it grows with rate: rate 0.5 gives
            // startSize 0.04 and flare size 0.02, with the light on. Between 0.1 and 0.22,
            // including the no-parent 0.21, it is small and pale with the light off. At 0.1 or
            // below it goes out and the heating type returns to 0.
            if (rate > 0.22f)
            {
                psFireS.startSize = 0.03f + 0.02f * rate;
                psFireS.startColor = new Color(0, 0.18039216f * rate, 0.5372549f * rate, 0.6392157f * rate);
                psFlare.startSize = 0.01f + 0.02f * rate;
                gmePointLight.GetComponent<Light>().enabled = true;
                //显示火焰粒子
                if (!psFlare.isPlaying)
                {
                    psFlare.Play();
                }
            }
            else if (rate > 0.1f)
            {
                psFireS.startSize = 0.03f;
                psFireS.startColor = new Color(0, 0.02745098f, 0.5372549f, 0.0627451f); //淡蓝
                gmePointLight.GetComponent<Light>().enabled = false;
                psFlare.Stop();
            }
            else
            {
                labObj.chemContainer.iHeatingType = 0;
                gmePointLight.GetComponent<Light>().enabled = false;
                psFireS.Stop();
                psFlare.Stop();
            }
        }

        // With both reagents used up, the flame goes out and can be relit only by passing 350
        // again.
        if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Qing-Dao-Yin-Guan")] + labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Qing-Dao-Yang-Guan")] <= 0)
        {
            labObj.chemContainer.iHeatingType = 0;
            gmePointLight.GetComponent<Light>().enabled = false;
            psFireS.Stop();
        }

        // Being inside the parent's liquid always puts out the flame, overriding the rate bands
        // above.
        if (labObj.chemContainer.isInParentLiquid)
        {
            labObj.chemContainer.iHeatingType = 0;
            gmePointLight.GetComponent<Light>().enabled = false;
            psFireS.Stop();
            psFlare.Stop();
        }

        //加热
        if (labObj.chemContainer.iHeatingType == 3)
        {
            // Holding 400 keeps the above-350 check true on later frames while burning.
            labObj.chemContainer.wendu = 400f;
        }

        if (gmePointLight.GetComponent<Light>().enabled)
        {
            // A new random intensity each frame makes the light flicker.
            gmePointLight.GetComponent<Light>().intensity = UnityEngine.Random.Range(0.5f, 1.0f);//光线闪烁变化
        }

        Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
        // While dragged on the GuanChonggeShuChu layer the body is frozen. Otherwise gravity and
        // kinematic state come from labObj and horizontal velocity is cleared, keeping only
        // vertical motion.
        if (gameObject.layer == LayerMask.NameToLayer("GuanChonggeShuChu") && Lab3D.mouseState == MouseState.DOWN)
        {
            if (rb != null)
            {
                rb.useGravity = false;
                rb.isKinematic = false;
                rb.Sleep();
                rb.velocity = new Vector3(0, 0, 0);
            }
        }
        else if (rb != null)
        {
            rb.useGravity = labObj.isUseGravity;
            rb.isKinematic = labObj.isKinematic;
            rb.WakeUp();
            rb.velocity = new Vector3(0, rb.velocity.y, 0);
        }

        // Link data is pushed before UpdateLinkTos and UpdateTransFormForLink. It is pushed again
        // after the clamps so linked objects see the clamped position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();

        //检查高度
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    /// <summary>
    /// 更新关联对象下面的物体的属性
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkByPropertys()
	{
	}


	/// <summary>
	/// 更新到下一级关联对象的属性
	/// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkToPropertys()
	{
		//
		foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
		{
			//
			ltp.position = labObj.gmeObj.transform.position;
		}
	}

	/// <summary>
	/// 更新和我有关联的。
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
        // The same dragging condition as in Update suspends link-driven placement.
        if (gameObject.layer == LayerMask.NameToLayer("GuanChonggeShuChu") && Lab3D.mouseState == MouseState.DOWN)
            return;

        //
        foreach (Lab3D.LinkedTo lt in labObj.linkedTos)
		{
			if (lt.linkType == "attach")
			{
                // Attach links only align z with the linked object, and only on that layer or when
                // this is the sole link; a target that cannot be found is skipped.
                if (labObj.gmeObj.layer == LayerMask.NameToLayer("GuanChonggeShuChu") || labObj.linkedTos.Count == 1)
                {
                    if (Lab3D.FindLabObjectByGuid(lt.guid) == null)
                        continue;

                    GameObject gmeLinkBy;

                    gmeLinkBy = Lab3D.FindLabObjectByGuid(lt.guid).gmeObj;

                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinkBy.transform.position.z);
				}
			}
			else
			{
                // Other link types pin the object kinematically at the linked position plus the
                // stored relative offset.
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = lt.linkByProperty.position + lt.relativePosition;
			}
		}
	}

    [MethodImpl(MethodImplOptions.NoInlining)]
    void OnDestroy()
    {
        // Needed because gmeFire was detached in Start and is not destroyed with this object.
        DestroyImmediate(gmeFire);
    }
}
