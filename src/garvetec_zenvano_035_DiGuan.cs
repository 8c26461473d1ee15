/*
 * Sets up a lab object in Awake: it finds the child mesh nodes and registers a LabObjectChem in
 * Lab3D.labObjs. That object carries placement, rotation and velocity limits, one link point and a
 * two-item menu. Start fills the container's step tables, builds its meshes and restores the saved
 * transform. Each Update redraws the contents, refreshes the stored link points, snaps the object
 * onto whatever it is linked to and clamps it back inside its limits. Awake must run before Start,
 * since Start and Update read the labObj and LinkToCenter that Awake fills.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using vJiGl01UUJfXfNWas3;

public class garvetec_zenvano_035_DiGuan : MonoBehaviour
{
	//主物体节点 
	private GameObject gmeObjMain;
	//主关节网格
	private MeshRenderer meshRenderJiaoTou;
	//液体网格节点
	private GameObject gmeLiquidMesh;
	//液体初始网格
	private float initMeshScale;
	//气体网格节点
	private GameObject gmeGasMesh;
	//固体网格节点
	private GameObject gmeSolidMesh;
	//粉末体网格节点
	private GameObject gmeSolidMeshFenMo;
	//颗粒体网格节点数组
	private GameObject[] gmeSolidMeshKeLi;
	//检验物体
	private LabObjectChem labObj;
	//链接中间位置节点
	private GameObject LinkToCenter;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		//主物体节点 
		gmeObjMain = gameObject;
		// Appends the shared counter and then increments it, so each instance gets a distinct name
		// suffix; labObj.name copies this name below.
		gmeObjMain.name = $"{DyyVDbaRvM1YfIq9il.KX0HrYNeb(39842)}{Lab3D.ObjNameNO++}";
		meshRenderJiaoTou = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, DyyVDbaRvM1YfIq9il.KX0HrYNeb(39874)).GetComponent<MeshRenderer>();
		//链接外部节点
		LinkToCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, DyyVDbaRvM1YfIq9il.KX0HrYNeb(23376));
		//液体初始网格
		initMeshScale = 1f;
		//液体网格节点
		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, DyyVDbaRvM1YfIq9il.KX0HrYNeb(32998));
		//气体网格节点
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, DyyVDbaRvM1YfIq9il.KX0HrYNeb(33022));
		//固体网格节点
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, DyyVDbaRvM1YfIq9il.KX0HrYNeb(33040));
		//粉末体网格节点
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, DyyVDbaRvM1YfIq9il.KX0HrYNeb(33062));
		//颗粒体网格节点数组
		gmeSolidMeshKeLi = new GameObject[10];
		// Looks up ten numbered children, one for each index from 0 to 9, by appending the index
		// to a common prefix.
		for (int i = 0; i < 10; i++)
		{
			gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, DyyVDbaRvM1YfIq9il.KX0HrYNeb(33094) + i);
		}
		//检验物体
		labObj = new LabObjectChem();
		//加载物理对象
		labObj.gmeObj = gmeObjMain;
		//物体名称
		labObj.name = gmeObjMain.name;
		//父物体名称 
		labObj.parentName = "";
		//物体加载方式(预设加载名称)
		labObj.prefabName = DyyVDbaRvM1YfIq9il.KX0HrYNeb(39892);
		//物体类型
		labObj.type = DyyVDbaRvM1YfIq9il.KX0HrYNeb(31662);
		//初始位置、姿态、缩放属性
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;
		//启用遮罩接收阴影（启用模型的运行时性能成本增加）
		labObj.isCastShadows = true;
		//是不是刚体对象                                     true--是刚体              false--不是刚体
		labObj.isRigidbody = false;
		//开始关闭重力
		labObj.isUseGravity = false;
		//开始关闭物理模拟
		labObj.isKinematic = false;
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		//位置限制属性
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y + 0, Lab3D.labScene.desktopMin.z + 0.005f);
		// With the minimum above, the allowed box is the desktop bounds pulled in by 0.005 on x
		// and z, while y keeps the desktop's own limits.
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y - 0, Lab3D.labScene.desktopMax.z - 0.005f);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 2;
		//姿态限制属性
		labObj.limitMinEulerAngles = new Vector3(0, 0, 0f);
		// Only rotation about z is given a range, from 0 to 360 degrees.
		labObj.limitMaxEulerAngles = new Vector3(0, 0, 360f);
		//速度限制属性
		labObj.limitVXType = 1;
		labObj.limitVYType = 1;
		labObj.limitVZType = 2;
		labObj.limitMinVelocity = Vector3.zero;
		labObj.limitMaxVelocity = new Vector3(0f, 0f, 180);
		//链接部位属性
		Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = DyyVDbaRvM1YfIq9il.KX0HrYNeb(23488);
		linkToProperty.linkNameSW = DyyVDbaRvM1YfIq9il.KX0HrYNeb(23376);
		linkToProperty.isStrong = true;
		// Stores the link point's world position as of Awake; UpdateLinkToPropertys refreshes it
		// every frame.
		linkToProperty.position = LinkToCenter.transform.position;
		linkToProperty.xRevType = 1;
		linkToProperty.yRevType = 1;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin.x = 0;
		linkToProperty.rangeMin.y = -0.06f;
		linkToProperty._rangeMin.y = -0.06f;
		linkToProperty._rangeMax.y = 0.06f;
		linkToProperty.rangeMin.z = 0f;
		labObj.linkToPropertys.Add(linkToProperty);
		Lab3D.AddTCBoxA(labObj, DyyVDbaRvM1YfIq9il.KX0HrYNeb(31662));
		//物体菜单是否可用
		labObj.isMenuEnable = true;
		//物体菜单对象
		labObj.labMenu = new LabMenu();
		//界面中心
		labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);
		//菜单显示计数
		labObj.labMenu.iCount = 2;
		//菜单名数组
		labObj.labMenu.strMenu = new string[2];
		//菜单显示模式数组
		labObj.labMenu.iMenuState = new int[2];
		//菜单名
		labObj.labMenu.strMenu[0] = DyyVDbaRvM1YfIq9il.KX0HrYNeb(39974);
		//0 -- 整个菜单显示/不显示   ,  1 -- 单独菜单项显示/不显示
		labObj.labMenu.iMenuState[0] = 1;
		labObj.labMenu.strMenu[1] = DyyVDbaRvM1YfIq9il.KX0HrYNeb(40076);
		labObj.labMenu.iMenuState[1] = 1;

		//最后添加到总物体链表中
		Lab3D.labObjs.Add(labObj);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		labObj.chemContainer.isMiFeng = false;

		// Six rows, each a pair of values, with the first column rising from 0 to 0.12185;
		// initMeshScale is 1, so the products leave the values unchanged.
		labObj.labRongQi.HRCount = 6;
		labObj.labRongQi.degStep = 6f;
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
		labObj.labRongQi.HRStep[0, 0] = 0f * initMeshScale;
		labObj.labRongQi.HRStep[0, 1] = 0.0007f * initMeshScale;
		labObj.labRongQi.HRStep[1, 0] = 0.0234f * initMeshScale;
		labObj.labRongQi.HRStep[1, 1] = 0.0007f * initMeshScale;
		labObj.labRongQi.HRStep[2, 0] = 0.02662f * initMeshScale;
		labObj.labRongQi.HRStep[2, 1] = 0.00116f * initMeshScale;
		labObj.labRongQi.HRStep[3, 0] = 0.03004f * initMeshScale;
		labObj.labRongQi.HRStep[3, 1] = 0.00195f * initMeshScale;
		labObj.labRongQi.HRStep[4, 0] = 0.03475f * initMeshScale;
		labObj.labRongQi.HRStep[4, 1] = 0.00258f * initMeshScale;
		labObj.labRongQi.HRStep[5, 0] = 0.12185f * initMeshScale;
		labObj.labRongQi.HRStep[5, 1] = 0.0026f * initMeshScale;

		labObj.labRongQi.CreatInitMesh(true, true, true);

		labObj.labRongQi.HVCount = 4;
		labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
		labObj.labRongQi.HVStep[0, 0] = 0f * initMeshScale;
		labObj.labRongQi.HVStep[0, 1] = 0f;
		labObj.labRongQi.HVStep[1, 0] = 0.03f * initMeshScale;
		labObj.labRongQi.HVStep[1, 1] = 0.1f;
		labObj.labRongQi.HVStep[2, 0] = 0.0553f * initMeshScale;
		labObj.labRongQi.HVStep[2, 1] = 1f;
		labObj.labRongQi.HVStep[3, 0] = 0.11f * initMeshScale;
		labObj.labRongQi.HVStep[3, 1] = 3f;
		// Takes the last row's second value scaled by 1E-06, so 3 * 1E-06 gives fMaxV = 3E-06.
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1E-06f;

		labObj.gmeObj.transform.position = labObj.position0;
		// Resetting to identity before Rotate makes the result equal eulerAngles0 instead of
		// adding it to the current rotation.
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		//位置属性 1、超出边界检查           2、超出边界修正
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		// Runs one Update pass at once, so in the first frame Update's work happens twice: once
		// here and once from Unity.
		Update();
	}

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Update()
    {
        // eulerAngles.z lies between 0 and 360, so a tilt of -1 degree reads as 359 and also hides
        // the first menu item; only z of 1 or less keeps it shown.
        if (base.transform.eulerAngles.z > 1)
        {
                labObj.labMenu.iMenuState[0] = 0;
        }
        else
        {
               labObj.labMenu.iMenuState[0] = 1;
        }

        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);

        labObj.labRongQi.DealYiChu(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();

        // Clamping runs after the snap to the linked partner, and then the link points are
        // refreshed again so they match the clamped position.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {

    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys() {
        // Index 0 tracks the LinkToCenter child and index 1 the object's own position, so
        // linkToPropertys needs at least two entries here.
        labObj.linkToPropertys[0].position = LinkToCenter.transform.position;
        labObj.linkToPropertys[1].position = labObj.gmeObj.transform.position;
    }

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink() {
		// While the mouse is down and the object is on that named layer, the snap is skipped and
		// the object stays where the drag put it.
		if (Lab3D.mouseState == MouseState.DOWN && gmeObjMain.layer == LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588))) {
			return; 
		} 
		foreach(Lab3D.LinkedTo labLinkTo in labObj.linkedTos) {
			// Links of any other type pin the object: it is made kinematic, which needs a
			// Rigidbody on it, and placed at the partner's link point plus the stored offset.
			if (labLinkTo.linkType != DyyVDbaRvM1YfIq9il.KX0HrYNeb(716)) {
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				// The offset's y sign follows the tilt: with z above 90 degrees it is made
				// positive, otherwise negative; for example, z = 120 and y = -0.02 gives y = 0.02.
				if (labObj.gmeObj.transform.eulerAngles.z > 90) {
					if (labLinkTo.relativePosition.y < 0) {
						labLinkTo.relativePosition.y *= -1;
					}
				}
				else {
					if (labLinkTo.relativePosition.y > 0) {
						labLinkTo.relativePosition.y *= -1;
					}
				}
				labObj.gmeObj.transform.position = labLinkTo.linkByProperty.position + labLinkTo.relativePosition;
				LabObject partner = Lab3D.FindLabObjectByGuid(labLinkTo.guid);
				if (partner != null) {
					// The rotation is copied from the partner only when its guid still resolves,
					// but the position is set either way.
					labObj.gmeObj.transform.eulerAngles = partner.gmeObj.transform.eulerAngles;
				}
			}
			else if (labObj.gmeObj.layer == LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) || labObj.linkedTos.Count == 1) {
				LabObject partner = Lab3D.FindLabObjectByGuid(labLinkTo.guid);
				// A partner that no longer resolves is skipped instead of being dereferenced.
				if (partner == null) {
					continue;
				}
				GameObject linkToObj = partner.gmeObj;
				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkToObj.transform.position.z);
			}
		} 
	}
}
