/*
 * Sets up and drives one draggable box piece on a desktop scene, picking its kind from the prefix
 * of the GameObject's name. Awake builds a LabObject from that prefix, renames the object using
 * the shared Lab3D.ObjNameNO counter, sets position, angle and velocity limits, adds two link
 * properties and connector nodes, and registers it in Lab3D.labObjs. Start reapplies the stored
 * transform and rigidbody flags, then runs Update once. Each frame, Update switches physics
 * between dragged and resting modes from the layer and Lab3D.mouseState, shows or hides the NieZi
 * child, follows linked objects, and clamps position and velocity before and after.
 */
using UnityEngine;
using System;

/**
 * 场景中的物体脚本
 */
public class _FaMa_S : MonoBehaviour
{

	//物体对象
	private LabObject labObj;

	//GameObject类型的子对象：鼠标拖动物体时显示；未拖动时隐藏
	public GameObject gmeNieZi;

	//初始化脚本类：在此对有关物体的属性进行初始化
	void Awake()
	{
		//获取物体中的子对象-------------------------------------------
		gmeNieZi = Lab3D.GetChildGameObjectStartsWith(this.gameObject,"NieZi");

		//初始化LabObject
		labObj=new LabObject();

		//判断物体对象类型--------------------------------------------

		//正方体
		if (this.gameObject.name.IndexOf("box_ZhengFangTi")!=-1) {
			// Post-increment gives each instance a distinct suffix: with ObjNameNO at 7 the object
			// becomes box_ZhengFangTi_7 and the counter moves to 8. IndexOf matches the prefix
			// anywhere in the name, so an already-numbered copy is renamed again. If no branch
			// matches, the name, prefabName and type stay unchanged.
			this.gameObject.name="box_ZhengFangTi_"+Lab3D.ObjNameNO++;
			labObj.prefabName="box_ZhengFangTi";
			labObj.type="box_ZhengFangTi";

			//普通正方块
		} else if (this.gameObject.name.IndexOf("box_putong")!=-1) {
			this.gameObject.name="box_putong_"+Lab3D.ObjNameNO++;
			labObj.prefabName="box_putong";
			labObj.type="box_putong";


			//长方体01
		} else if (this.gameObject.name.IndexOf("box_changfangti")!=-1) {
			this.gameObject.name="box_changfangti_"+Lab3D.ObjNameNO++;
			labObj.prefabName="box_changfangti";
			labObj.type="box_changfangti";


			//厚边长方体01
		} else if (this.gameObject.name.IndexOf("box_houbianDie01")!=-1) {
			this.gameObject.name="box_houbianDie01_"+Lab3D.ObjNameNO++;
			labObj.prefabName="box_houbianDie01";
			labObj.type="box_houbianDie01";


			//厚边长方体02
		} else if (this.gameObject.name.IndexOf("box_houbianDie02")!=-1) {
			this.gameObject.name="box_houbianDie02_"+Lab3D.ObjNameNO++;
			labObj.prefabName="box_houbianDie02";
			labObj.type="box_houbianDie02";
		}


		//获取物体
		labObj.gmeObj=this.gameObject;
		// Read after renaming, so the numbered name is stored, and the later StartsWith checks see
		// the same prefix.
		labObj.name=this.gameObject.name;
		labObj.parentName="";

		//初始化 Position0/scale0/eulerAngles0
		labObj.position0=this.transform.position;
		// These captured values are what Start writes back onto the transform.
		labObj.eulerAngles0=this.transform.eulerAngles;
		labObj.scale0=this.transform.localScale;

		//设置物体阴影
		labObj.isCastShadows=true;

		//初始化 刚体属性
		labObj.isRigidbody=true;
		// With isRigidbody true, Start applies these two flags, so the box starts falling under
		// gravity.
		labObj.isUseGravity=true;
		labObj.isKinematic=false;

		//初始化 mass
		labObj.mass=this.gameObject.GetComponent<Rigidbody>().mass;

		//设置是否X/Y/Z轴限制位置
		labObj.limitPXType=2;
		labObj.limitPYType=2;
		labObj.limitPZType=2;

		//不要前/后/左/右紧贴边缘太近，防止出界造成 Collider 影响
		labObj.limitMinPosition=new Vector3(
			Lab3D.labScene.desktopMin.x+0.02f,
			Lab3D.labScene.desktopMin.y,
			Lab3D.labScene.desktopMin.z+0.02f);

		// Only X and Z are inset by 0.02 on each side; Y keeps the desktop bounds. For example, a
		// desktopMax.x of 0.5 gives a maximum X of 0.48.
		labObj.limitMaxPosition=new Vector3(
			Lab3D.labScene.desktopMax.x-0.02f,
			Lab3D.labScene.desktopMax.y,
			Lab3D.labScene.desktopMax.z-0.02f);

		//设置是否X/Y/Z轴限制角度
		labObj.limitEXType=1;
		labObj.limitEYType=1;
		labObj.limitEZType=1;

		//设置X/Y/Z轴最小角度
		labObj.limitMinEulerAngles=new Vector3(0,0,0);

		//设置是否X/Y/Z轴限制速度
		labObj.limitVXType=1;
		// Y alone gets type 2, matching the only non-zero velocity range below, -10 to 0 on Y.
		labObj.limitVYType=2;
		labObj.limitVZType=1;

		//设置X/Y/Z轴最小速度
		labObj.limitMinVelocity=new Vector3(0,-10,0);
		//设置X/Y/Z轴最大速度
		labObj.limitMaxVelocity=new Vector3(0,0,0);


		//连接属性：物体自身----------------------------------------
		Lab3D.LinkToProperty l5=new Lab3D.LinkToProperty();

		// First link property describes the object itself, with linkType and linkNameSW equal to
		// its prefix and every axis set to type 1 with a minimum of 0. The five prefixes do not
		// overlap, so at most one branch runs. If none matches, a default property is still added.
		if (labObj.name.StartsWith("box_ZhengFangTi")) {
			l5.linkType="box_ZhengFangTi";
			l5.linkNameSW="box_ZhengFangTi";
			l5.position=new Vector3(0,0,0);
			l5.xRevType=1;
			l5.rangeMin.x=0;
			l5.yRevType=1;
			l5.rangeMin.y=0;
			l5.zRevType=1;
			l5.rangeMin.z=0;

		} else if (labObj.name.StartsWith("box_putong")) {
			l5.linkType="box_putong";
			l5.linkNameSW="box_putong";
			l5.position=new Vector3(0,0,0);
			l5.xRevType=1;
			l5.rangeMin.x=0;
			l5.yRevType=1;
			l5.rangeMin.y=0;
			l5.zRevType=1;
			l5.rangeMin.z=0;

		} else if (labObj.name.StartsWith("box_changfangti")) {
			l5.linkType="box_changfangti";
			l5.linkNameSW="box_changfangti";
			l5.position=new Vector3(0,0,0);
			l5.xRevType=1;
			l5.rangeMin.x=0;
			l5.yRevType=1;
			l5.rangeMin.y=0;
			l5.zRevType=1;
			l5.rangeMin.z=0;

		} else if (labObj.name.StartsWith("box_houbianDie01")) {
			l5.linkType="box_houbianDie01";
			l5.linkNameSW="box_houbianDie01";
			l5.position=new Vector3(0,0,0);
			l5.xRevType=1;
			l5.rangeMin.x=0;
			l5.yRevType=1;
			l5.rangeMin.y=0;
			l5.zRevType=1;
			l5.rangeMin.z=0;

		} else if (labObj.name.StartsWith("box_houbianDie02")) {
			l5.linkType="box_houbianDie02";
			l5.linkNameSW="box_houbianDie02";
			l5.position=new Vector3(0,0,0);
			l5.xRevType=1;
			l5.rangeMin.x=0;
			l5.yRevType=1;
			l5.rangeMin.y=0;
			l5.zRevType=1;
			l5.rangeMin.z=0;
		}
		// List order matters to anything that indexes it: the self property comes first and the
		// box_link range second.
		labObj.linkToPropertys.Add(l5);


		//连接属性：物体上方的连接范围--------------------------------
		l5=new Lab3D.LinkToProperty();
		// Second property is the link range on top of the box. X uses type 2 with a symmetric
		// range per shape, such as ±0.0206 for the cube and ±0.03 for houbianDie02, and the Z
		// minimum varies from 0.01 to 0 to -0.01.
		l5.linkType="box_link";
		l5.position=new Vector3(0,0,0);

		if (labObj.name.StartsWith("box_ZhengFangTi")) {
			l5.linkNameSW="box_ZhengFangTi";
			l5.xRevType=2;
			l5.rangeMin.x=-0.0206f;
			l5.rangeMax.x=0.0206f;
			l5.yRevType=1;
			l5.rangeMin.y=0;
			l5.zRevType=1;
			l5.rangeMin.z=0.01f;

		} else if (labObj.name.StartsWith("box_putong")) {
			l5.linkNameSW="box_putong";
			l5.xRevType=2;
			l5.rangeMin.x=-0.023f;
			l5.rangeMax.x=0.023f;
			l5.yRevType=1;
			l5.rangeMin.y=0;
			l5.zRevType=1;
			l5.rangeMin.z=0.01f;

		} else if (labObj.name.StartsWith("box_changfangti")) {
			l5.linkNameSW="box_changfangti";
			l5.xRevType=2;
			l5.rangeMin.x=-0.028f;
			l5.rangeMax.x=0.028f;
			l5.yRevType=1;
			l5.rangeMin.y=0;
			l5.zRevType=1;
			l5.rangeMin.z=0;

		} else if (labObj.name.StartsWith("box_houbianDie01")) {
			l5.linkNameSW="box_houbianDie01";
			l5.xRevType=2;
			l5.rangeMin.x=-0.028f;
			l5.rangeMax.x=0.028f;
			l5.yRevType=1;
			l5.rangeMin.y=0;
			l5.zRevType=1;
			l5.rangeMin.z=-0.01f;

		} else if (labObj.name.StartsWith("box_houbianDie02")) {
			l5.linkNameSW="box_houbianDie02";
			l5.xRevType=2;
			l5.rangeMin.x=-0.03f;
			l5.rangeMax.x=0.03f;
			l5.yRevType=1;
			l5.rangeMin.y=0;
			l5.zRevType=1;
			l5.rangeMin.z=-0.01f;
		}
		labObj.linkToPropertys.Add(l5);


		//连接器类型----------------------------------------------

		if (labObj.name.StartsWith("box_ZhengFangTi")) {
			//添加连接节点
			Lab3D.AddTCBoxA(labObj, "box_ZhengFangTi");

		} else if (labObj.name.StartsWith("box_putong")) {
			//添加连接节点
			Lab3D.AddTCBoxA(labObj, "box_putong");

		} else if (labObj.name.StartsWith("box_changfangti")) {
			//添加连接节点
			Lab3D.AddTCBoxA(labObj, "box_changfangti");

		} else if (labObj.name.StartsWith("box_houbianDie01")) {
			//添加连接节点
			Lab3D.AddTCBoxA(labObj, "box_houbianDie01");

		} else if (labObj.name.StartsWith("box_houbianDie02")) {
			//添加连接节点
			Lab3D.AddTCBoxA(labObj, "box_houbianDie02");
		}

		//加入场景物体列表
		Lab3D.labObjs.Add(labObj);
	}

	//初始化类----------------------------------------------------
	void Start()
	{
		//设置子对象大小为0并隐藏，只有鼠标拖动物体时，才显示
		gmeNieZi.transform.localScale=new Vector3(0.00001f,0.00001f,0.00001f);
		gmeNieZi.SetActive(false);

		//设置物体初始位置
		labObj.gmeObj.transform.position=labObj.position0;
		// Resetting to identity first makes Rotate apply eulerAngles0 as an absolute orientation
		// instead of adding to the current one.
		labObj.gmeObj.transform.rotation=Quaternion.identity;

		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale=labObj.scale0;

		//改变刚体属性：是否受重力影响/是否为运动学刚体
		if (labObj.isRigidbody) {
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity=labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic=labObj.isKinematic;
		}

		//限制物体的位置/速度
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);

		// Link positions are refreshed before Update is called directly, so clamping and the NieZi
		// visibility are set up before Unity's own first Update in the same frame.
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();

		this.Update();
	}

	//每帧调用类-------------------------------------------------
	void Update()
	{
		//限制物体的位置/速度
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);

		//判断当前物体是否正被鼠标拖动
		if (this.gameObject.layer==LayerMask.NameToLayer("Player") &&
			Lab3D.mouseState==MouseState.DOWN) {

			// Dragging branch: gravity is off, the body sleeps, and its velocity is zeroed, so
			// only the drag moves it.
			if (labObj.gmeObj.GetComponent<Rigidbody>()!=null) {
				//拖动时不受重力影响，并让刚体休眠
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity=false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic=false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity=new Vector3(0,0,0);

				//已连接其他物体时，不要让盒子低于 0.045
				if (this.gameObject.transform.position.y<0.045f) {
					// Only boxes with a link to any of the five box types are held at 0.045. For
					// example, a linked box dragged to y=0.03 is set to (x, 0.045, z), while an
					// unlinked one may go lower.
					if (Lab3D.FindLinkedToByType(labObj,"box_ZhengFangTi")!=null ||
						Lab3D.FindLinkedToByType(labObj,"box_putong")!=null ||
						Lab3D.FindLinkedToByType(labObj,"box_changfangti")!=null ||
						Lab3D.FindLinkedToByType(labObj,"box_houbianDie01")!=null ||
						Lab3D.FindLinkedToByType(labObj,"box_houbianDie02")!=null) {

						this.gameObject.transform.position=new Vector3(this.gameObject.transform.position.x,
							0.045f,this.gameObject.transform.position.z);
					}
				}
			}

			//显示编辑框
			gmeNieZi.transform.localScale=new Vector3(1f,1f,1f);
			// Scale and active state switch together, being shown at scale 1 while dragging and at
			// 0.00001 and inactive otherwise.
			gmeNieZi.SetActive(true);

			//物体未被拖动
		} else {

			if (labObj.gmeObj.GetComponent<Rigidbody>()!=null) {
				//物体落到桌面时不再受物理影响
				if (labObj.gmeObj.transform.position.y<=0.001f) {
					// At or below 0.001 the box becomes kinematic and stops moving: y=0.0005 sets
					// kinematic, and y=0.2 clears it so the box keeps falling.
					labObj.gmeObj.GetComponent<Rigidbody>().isKinematic=true;
				} else {
					labObj.gmeObj.GetComponent<Rigidbody>().isKinematic=false;
				}

				//唤醒刚体，令物体会受到重力的影响
				labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity=labObj.isUseGravity;
				// X and Z velocity are cleared every frame and only the vertical part is kept, so
				// a released box drops straight down.
				labObj.gmeObj.GetComponent<Rigidbody>().velocity=
					new Vector3(0,labObj.gmeObj.GetComponent<Rigidbody>().velocity.y,0);
			}

			//隐藏编辑框
			gmeNieZi.transform.localScale=new Vector3(0.00001f,0.00001f,0.00001f);
			gmeNieZi.SetActive(false);
		}

		// Link positions are refreshed before UpdateLinkTos reads them, and again at the end so
		// they match the final clamped transform.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();

		//继续更新连接关系
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();

		//限制物体的位置/速度
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);

		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	//更新被属性影响的属性-----------------------------------------
	public void UpdateLinkByPropertys()
	{
		// Returns at once, so the calls from Start and Update have no effect.
		return;
	}

	//刷新X/Y/Z轴坐标值参数--------------------------------------
	public void UpdateLinkToPropertys()
	{
		// Copies this object's current world position into every link property, so others reading
		// linkByProperty.position get its latest location.
		foreach(Lab3D.LinkToProperty l2  in  labObj.linkToPropertys)
		{
			l2.position=labObj.gmeObj.transform.position;
		}
	}


	//更新物体跟随所连接物体的Transform-----------------------------
	public void UpdateTransFormForLink()
	{
		//自己正被拖动时不执行程序
		if (this.gameObject.layer==LayerMask.NameToLayer("Player") &&
			Lab3D.mouseState==MouseState.DOWN) {
			// While this box is being dragged, the mouse sets its position and links are not
			// followed.
			return;
		}

		// The first link whose type is not xiaoFengChe makes the box kinematic and snaps it to the
		// partner's property position plus relativePosition, then breaks. For example,
		// (0.1,0.05,0) plus (0,0.04,0) gives (0.1,0.09,0).
		foreach(Lab3D.LinkedTo l5 in labObj.linkedTos)
		{
			if (l5.linkType!="xiaoFengChe") {

				//当前物体的位置和所连接的属性同步
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic=true;
				labObj.gmeObj.transform.position=
					l5.linkByProperty.position+l5.relativePosition;
				break;
			}

			// Reached only for xiaoFengChe links. The box copies the partner's Z when it is on the
			// Player layer (not dragged, given the early return) or has exactly one link.
			if (labObj.gmeObj.layer==LayerMask.NameToLayer("Player") ||
				labObj.linkedTos.Count==1) {

				//只同步目标物体的Z坐标
				GameObject vXiuGaiDeGmeObj=Lab3D.FindLabObjectByGuid(l5.guid).gmeObj;
				// X and Y stay as they are, and only Z comes from the partner found by guid.
				labObj.gmeObj.transform.position=new Vector3(
					labObj.gmeObj.transform.position.x,
					labObj.gmeObj.transform.position.y,
					vXiuGaiDeGmeObj.transform.position.z);
			}
		}
	}
}
