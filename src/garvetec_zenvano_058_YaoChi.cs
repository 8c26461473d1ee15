/*
 * Drives a draggable spoon object in a 3D chemistry scene: Awake registers its LabObjectChem with
 * desktop position limits and a menu, and Start sets up its container geometry and capacity. While
 * it is dragged on the "wu_hidden" layer with the mouse down, Update tests the object it touches
 * against a list of name prefixes and shows a detached preview copy, posed either to take solid
 * from a "导气管蹲1" object or to pour into the touched container. On mouse release the preview pose
 * is copied and GetYP, DelYP or DelYPToShaoBei runs timed iTween moves; while the particle system
 * plays, Update moves the held substance into labAddYPByYC. Each frame Update then redraws the
 * contents, totals the mass including linked objects and refreshes link positions. The flags
 * isAddYP, isDelYP and isFirstChangePosition, together with gmeRongQi, carry state from the drag
 * through the release to the coroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class garvetec_zenvano_058_YaoChi : MonoBehaviour
{
	/// <summary>
	/// Matched in Start to their LabObjectChem records; on release, a pour aimed at one of them can
	/// be sent to the other.
	/// </summary>
	public  GameObject LvZhi_1;
	public  GameObject LvZhi_2;
	private LabObjectChem labLvZhi_1;
	private LabObjectChem labLvZhi_2;

    private GameObject gmeObjMain;
    private LabObjectChem labObj;
    private GameObject gmeBody;
    /// <summary>
    /// Played only during a pour; Update uses PS.isPlaying to decide whether to transfer substance
    /// this frame.
    /// </summary>
    public  ParticleSystem PS;
    
	/// <summary>
	/// Symbol of the solid last taken in GetYP; used to find its amount and colour when pouring.
	/// </summary>
	private string YPname;
	/// <summary>
	/// Mass read from the spoon on the first playing frame (while it is 0); each pour coroutine
	/// resets it to 0 so the next pour reads it again.
	/// </summary>
	private float YPZhiLiangInYC;
	
	/// <summary>
	/// Set during the drag and consumed on mouse up, which starts the matching coroutine and clears
	/// the flag.
	/// </summary>
	private bool isAddYP;
	private bool isDelYP;
	
	
	/// <summary>
	/// Target container chosen during the drag; the coroutines keep reading it after release.
	/// </summary>
	private GameObject gmeRongQi;
	/// <summary>
	/// Resolved on release; step 3 of Update adds the poured substance to its container.
	/// </summary>
	private LabObjectChem labAddYPByYC;
	private GameObject gmeLiquidMesh;
	private GameObject gmeGasMesh;
	private GameObject gmeSolidMesh;
	private GameObject gmeSolidMeshFenMo;
	/// <summary>
	/// Filled in Awake from children named with prefixes "SolidMeshKeLi0" to "SolidMeshKeLi9", then
	/// passed by ref to DrawAll.
	/// </summary>
	private GameObject[] gmeSolidMeshKeLi = new GameObject[10];
	
	/// <summary>
	/// Set whenever a preview is shown, so Update can hide it and clear state once the contact
	/// ends; cleared as soon as particles play.
	/// </summary>
	private bool isFirstChangePosition;
	//可添加药品的容器
	private string [] CanAddYPByYC = new string[7];
	
	private GameObject gmeChild; //在yao_chi下的孩子gme
	private GameObject YaoChiInChild; //在yao_chi下的孩子中的药匙gme
	public  GameObject CollideByYaoChi;//用于统一存储药匙碰撞到的物体,供各方法调用
	/// <summary>
	/// Running total added during the current qingpingzi or E型管 pour, reset to 0 when each pour
	/// coroutine starts.
	/// </summary>
	private float zhiliang;

	//0.(代码初始化)预加载对象,BEGIN
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void Awake()
	{
		this.gmeObjMain = this.gameObject;
		// Appends the current Lab3D.ObjNameNO and then increments it, so successive spoons get
		// "yaochi0", "yaochi1" and so on.
		this.gmeObjMain.name = "yaochi" + (Lab3D.ObjNameNO++);

		//可添加的容器
		this.CanAddYPByYC[0] = "qingpingzi";
		// Entries are name prefixes tested with StartsWith in Update; index 0 would also match
		// "qingpingzi_KeLi..." names, which Update rejects separately.
		this.CanAddYPByYC[1] = "方水槽";
		this.CanAddYPByYC[2] = "碎瓷片";
		this.CanAddYPByYC[3] = "气体发生器";
		this.CanAddYPByYC[4] = "回收瓶";
		this.CanAddYPByYC[5] = "导气管蹲1";
		this.CanAddYPByYC[6] = "E型管";

		// Body child whose MeshRenderer shadow mode Update switches every frame.
		gmeBody = Lab3D.GetChildGameObjectStartsWith(this.gmeObjMain, "910");
		// Stopped at load, so PS.isPlaying stays false until a pour coroutine calls Play.
		PS.Stop();
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(this.gmeObjMain, "SolidMesh");
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(this.gmeObjMain, "SolidMeshFenMo");
		for (int i = 0; i < 10; i++)
		{
			gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(this.gmeObjMain, "SolidMeshKeLi" + i);
		}

		this.labObj = new LabObjectChem();
		this.labObj.gmeObj = this.gmeObjMain;
		this.labObj.name = this.gmeObjMain.name;
		this.labObj.parentName = "";
		this.labObj.prefabName = "yao_chi";
		this.labObj.type = "LabObjectChem";
		// Start writes these captured values back onto the transform.
		this.labObj.position0 = this.transform.position;
		this.labObj.eulerAngles0 = this.transform.eulerAngles;
		this.labObj.scale0 = this.transform.localScale;
		this.labObj.isCastShadows = true;
		this.labObj.isRigidbody = false;
		this.labObj.isUseGravity = false;
		this.labObj.isKinematic = false;
		this.labObj.mass = 0;
		this.labObj.limitPXType = 2; //0不裁剪／1两端固定／2左端固定
		this.labObj.limitPYType = 2;
		this.labObj.limitPZType = 2;
		// Lower bound is the desktop minimum raised by 0.003 in y; the upper bound is the desktop
		// maximum.
		this.labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y+0.003f, Lab3D.labScene.desktopMin.z);
		this.labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
		Lab3D.AddTCBoxA(this.labObj, "LabObjectChem");
		
		this.labObj.isMenuEnable = true;
		// The menu labels and states are parallel arrays sized by iCount = 4.
		this.labObj.labMenu = new LabMenu();
		this.labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
		this.labObj.labMenu.iCount = 4;
		this.labObj.labMenu.strMenu = new string[4];
		this.labObj.labMenu.iMenuState = new int[4];
		this.labObj.labMenu.strMenu[0] = "矿泉水瓶";
		this.labObj.labMenu.iMenuState[0] = 2;
		this.labObj.labMenu.strMenu[1] = "气体发生器";
		this.labObj.labMenu.iMenuState[1] = 0;
		this.labObj.labMenu.strMenu[2] = "球瓶";
		this.labObj.labMenu.iMenuState[2] = 0;
		this.labObj.labMenu.strMenu[3] = "E字管";
		this.labObj.labMenu.iMenuState[3] = 0;

		// Registering here lets other objects find this one through
		// Lab3D.FindLabObjectByGameObject or by iterating Lab3D.labObjs.
		Lab3D.labObjs.Add(this.labObj);
	}
	//0.(代码初始化)预加载对象,END 
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void Start () 
	{
		gmeChild = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "yao");
		// "yao_500" is the preview copy that Update positions to show where the spoon will go.
		YaoChiInChild = Lab3D.GetChildGameObjectByName(this.gameObject, "yao_500");

		YaoChiInChild.SetActive(false);
		// Unparented, so moving the preview in world space does not move this object, and the
		// reverse.
		YaoChiInChild.transform.SetParent(null);

		// Any LvZhi object not found in Lab3D.labObjs leaves its field null.
		foreach (LabObject labObj in Lab3D.labObjs)
		{
			if (labObj.gmeObj == LvZhi_1) {labLvZhi_1 = labObj as LabObjectChem;}
			else if (labObj.gmeObj == LvZhi_2) {labLvZhi_2 = labObj as LabObjectChem;}
		}

		// Five rows of two values each; FenMoXiuZhengInRongQi reads HRStep[0,0] of another
		// container as a lower y threshold.
		this.labObj.labRongQi.HRCount = 5; //横向剖5次;
		this.labObj.labRongQi.degStep = 6; //坐标旋转6度计算一次
		this.labObj.labRongQi.HRStep = new float[this.labObj.labRongQi.HRCount,2];
		this.labObj.labRongQi.HRStep[0,0] = 0.0010f;
		this.labObj.labRongQi.HRStep[0,1] = 0.0041f;
		this.labObj.labRongQi.HRStep[1,0] = 0.0020f;
		this.labObj.labRongQi.HRStep[1,1] = 0.0060f;
		this.labObj.labRongQi.HRStep[2,0] = 0.0030f;
		this.labObj.labRongQi.HRStep[2,1] = 0.0081f;
		this.labObj.labRongQi.HRStep[3,0] = 0.0040f;
		this.labObj.labRongQi.HRStep[3,1] = 0.0112f;
		this.labObj.labRongQi.HRStep[4,0] = 0.0050f;
		this.labObj.labRongQi.HRStep[4,1] = 0.0135f;
		//创建网格
		this.labObj.labRongQi.CreatInitMesh(true, true, true);
		this.labObj.labRongQi.HVCount = 5; //竖向剖5次;
		this.labObj.labRongQi.HVStep = new float[this.labObj.labRongQi.HVCount,2];
		this.labObj.labRongQi.HVStep[0,0] = 0.0020f;
		this.labObj.labRongQi.HVStep[0,1] = 0.6000f;
		this.labObj.labRongQi.HVStep[1,0] = 0.0030f;
		this.labObj.labRongQi.HVStep[1,1] = 1.5000f;
		this.labObj.labRongQi.HVStep[2,0] = 0.0035f;
		this.labObj.labRongQi.HVStep[2,1] = 2.7000f;
		this.labObj.labRongQi.HVStep[3,0] = 0.0042f;
		this.labObj.labRongQi.HVStep[3,1] = 4.2000f;
		this.labObj.labRongQi.HVStep[4,0] = 0.0045f;
		this.labObj.labRongQi.HVStep[4,1] = 6.5000f;
		//药品
		this.labObj.chemContainer.fMaxV = this.labObj.labRongQi.HVStep[this.labObj.labRongQi.HVCount-1,1]*0.000001f;
		LabRongQi.initGasDX(this.labObj.chemContainer);
		this.labObj.gmeObj.transform.position = this.labObj.position0;
		this.labObj.gmeObj.transform.rotation = Quaternion.identity;
		this.labObj.gmeObj.transform.Rotate(this.labObj.eulerAngles0);
		this.labObj.gmeObj.transform.localScale = this.labObj.scale0;
		// Awake sets isRigidbody to false, so this branch is skipped as configured.
		if (this.labObj.isRigidbody)
		{
			this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = this.labObj.isUseGravity;
			this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = this.labObj.isKinematic;
		}
		Lab3D.FixPosition(this.labObj);
		Lab3D.FixVelocity(this.labObj);
		//新建了物体需要更新
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
		// One Update call here draws the contents and updates the links before the first frame.
		this.Update();
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void Update()
	{
		// While an iTween animation runs, the layer is forced to 0, so the drag block below is
		// skipped and the preview is hidden.
		if (this.transform.GetComponent<iTween>() != null)
		{
			gmeObjMain.layer = 0;
		}

		//1.更新碰撞
		if (gmeObjMain.layer == LayerMask.NameToLayer("wu_hidden") && Lab3D.mouseState == MouseState.DOWN)
		{
			// A yaw within 0.1° of 90 is reset to the resting tilt (0, 0, 70).
			if (Mathf.Abs(this.transform.eulerAngles.y - 90f) < 0.1f)
			{
				this.transform.localEulerAngles = new Vector3(0, 0, 70);
			}

			if (this.CollideByYaoChi != null)
			{
				// Acts only when the touched object is also in Lab3D.Players; the first match is
				// handled and the loop then breaks.
				foreach (GameObject other in Lab3D.Players)
				{
					if (CollideByYaoChi.transform != other.transform)
					{
						continue;
					}

					//是否为可添加药品的容器
					bool isRongQi = false;
					LabObjectChem labx = null;
					for (int i = 0; i < CanAddYPByYC.Length; i++)
					{
						if (CollideByYaoChi.name.StartsWith(CanAddYPByYC[i]) && !CollideByYaoChi.name.StartsWith("qingpingzi_KeLi"))
						{
							labx = Lab3D.FindLabObjectByGameObject(CollideByYaoChi) as LabObjectChem;
							isRongQi = true;
							break;
						}
					}
					// A non-container clears the pending action and the target.
					if (!isRongQi)
					{
						isAddYP = false;
						isDelYP = false;
						gmeRongQi = null;
						break;
					}
					//密封容器不能操作
					if (labx.chemContainer.isMiFeng)
					{
						break;
					}

					// A spoon holding any "AS" entry gets a pour preview; an empty spoon gets a
					// take preview only from "导气管蹲1".
					if (isHaveSolid())
					{
						//药匙中有固体，准备倒入容器
						if (CollideByYaoChi.name.StartsWith("qingpingzi") || CollideByYaoChi.name.StartsWith("E型管"))
						{
							// The preview is shown only when the container's z angle is within
							// 0.01 of 0.
							if (Math.Abs(CollideByYaoChi.transform.localEulerAngles.z - 0) <= 0.01f)
							{
								Vector3 pos = Vector3.zero;
								if (CollideByYaoChi.name.StartsWith("qingpingzi"))
								{
									// Height scales with the child's x scale divided by 0.513; for
									// a scale of 1.026, fScale is 2 and the preview sits 0.24
									// higher and 0.013 to the left, with z set to 0.
									float fScale = CollideByYaoChi.transform.Find("qingpingzi").localScale.x/0.513f;
									pos = new Vector3(CollideByYaoChi.transform.position.x-0.013f, fScale*0.12f + CollideByYaoChi.transform.position.y, 0);
								}
								else if (CollideByYaoChi.name.StartsWith("nizhi"))
								{
									pos = new Vector3(CollideByYaoChi.transform.position.x-0.013f, CollideByYaoChi.transform.position.y+0.02f, 0);
								}
								else
								{
									pos = new Vector3(CollideByYaoChi.transform.position.x-0.013f, CollideByYaoChi.transform.position.y+0.05f, 0);
								}
								YaoChiInChild.transform.position = pos;
								YaoChiInChild.transform.localEulerAngles = new Vector3(0, 0, 15);
								YaoChiInChild.SetActive(true);
								isDelYP = true;
								isFirstChangePosition = true;
								gmeRongQi = CollideByYaoChi;
							}
						}
						else
						{
							// Other containers: the preview goes 0.02 below their "ex_0" child and
							// is tilted relative to the container's z angle.
							YaoChiInChild.transform.position = Lab3D.GetChildGameObjectStartsWith(CollideByYaoChi, "ex_0").transform.position-new Vector3(0, 0.02f, 0);
							gmeRongQi = CollideByYaoChi;
							isFirstChangePosition = true;
							// For a container at z 30, this branch gives the preview (0, 180, 60);
							// the else branch gives (0, 0, 120).
							if (labx.labRongQi.isQingDao || (labx.gmeObj.name.StartsWith("方水槽") && labx.gmeObj.transform.localEulerAngles.z <= 90f))
							{
								YaoChiInChild.transform.localEulerAngles = new Vector3(0, 180, 90 - gmeRongQi.transform.localEulerAngles.z);
							}
							else
							{
								YaoChiInChild.transform.localEulerAngles = new Vector3(0, 0, gmeRongQi.transform.localEulerAngles.z + 90);
							}
							isDelYP = true;
							YaoChiInChild.SetActive(true);
						}
					}
					else if (CollideByYaoChi.name.StartsWith("导气管蹲1"))
					{
						//药匙为空，准备取药
						YaoChiInChild.transform.localEulerAngles = new Vector3(0, 0, 70);
						// The preview hovers 0.07 above the source at a 70° tilt.
						YaoChiInChild.transform.position = CollideByYaoChi.transform.position+new Vector3(0, 0.07f, 0);
						YaoChiInChild.SetActive(true);
						isAddYP = true;
						isFirstChangePosition = true;
						gmeRongQi = CollideByYaoChi;
					}
					break;
				}
			}
			else if (isFirstChangePosition)
			{
				isAddYP = false;
				isDelYP = false;
				gmeRongQi = null;
				isFirstChangePosition = false;
				Lab3D.isMouseCtrlButton = false;
				YaoChiInChild.SetActive(false);
			}
		}
		else
		{
			// Runs on every frame without a drag, including the release frame; the flags survive,
			// and step 2 still reads the now inactive preview's transform.
			YaoChiInChild.SetActive(false);
		}

		//2.松开鼠标后启动取药/倒药动作
		if (Lab3D.mouseState == MouseState.UP)
		{
			if (isAddYP)
			{
				// The spoon snaps to the preview pose, and the source is raised, tilted to z -20
				// and made kinematic until GetYP restores it.
				gmeObjMain.transform.position = YaoChiInChild.transform.position;
				gmeObjMain.transform.eulerAngles = YaoChiInChild.transform.eulerAngles;
				gmeRongQi.transform.position += new Vector3(-0.01f, 0.02f, 0);
				gmeRongQi.transform.eulerAngles = new Vector3(0, 0, -20);
				(Lab3D.FindLabObjectByGameObject(gmeRongQi.gameObject) as LabObjectChem).isKinematic = true;
				iTween.MoveTo(gmeObjMain, gmeRongQi.transform.position, 1f);
				StartCoroutine("GetYP");
				isAddYP = false;
			}

			if (isDelYP)
			{
				gmeObjMain.transform.position = YaoChiInChild.transform.position;
				gmeObjMain.transform.eulerAngles = YaoChiInChild.transform.eulerAngles;

				// When both LvZhi objects are involved and LvZhi_2 has something linked, the
				// target is redirected by the isCaiJian flag on LvZhi_1. This assumes LvZhi_1
				// carries garvetec_zenvano_058_isCJ and that labLvZhi_2 was found in Start.
				if (gmeRongQi == LvZhi_1 && labLvZhi_2.linkedBys.Count > 0 && LvZhi_1.GetComponent<garvetec_zenvano_058_isCJ>().isCaiJian)
				{
					gmeRongQi = LvZhi_2;
				}
				else if (gmeRongQi == LvZhi_2 && labLvZhi_2.linkedBys.Count > 0 && !LvZhi_1.GetComponent<garvetec_zenvano_058_isCJ>().isCaiJian)
				{
					gmeRongQi = LvZhi_1;
				}

				// With the beaker's solidV at 10, solidHalfV is 5 and the "shaobei_nei" child is
				// refilled with 2.6 ml after being cleared; the inner object then receives the
				// pour.
				if (gmeRongQi.name.StartsWith("shaobei") && YPname == "H3O<+>")
				{
					float solidHalfV = (Lab3D.FindLabObjectByGameObject(gmeRongQi) as LabObjectChem).labRongQi.solidV / 2f;
					if (solidHalfV > 0)
					{
						labAddYPByYC = Lab3D.FindLabObjectByGameObject(Lab3D.GetChildGameObjectStartsWith(gmeRongQi, "shaobei_nei").gameObject) as LabObjectChem;
						labAddYPByYC.chemContainer.ClearYP();
						labAddYPByYC.chemContainer.AddYP_By_ml(YPname, solidHalfV*0.52f);
					}
					else
					{
						labAddYPByYC = Lab3D.FindLabObjectByGameObject(gmeRongQi) as LabObjectChem;
					}
				}
				else
				{
					labAddYPByYC = Lab3D.FindLabObjectByGameObject(gmeRongQi) as LabObjectChem;
				}

				// Upright qingpingzi and E型管 targets get a short in-place tilt to x -40; other
				// targets get a move into the container and DelYP.
				if (gmeRongQi.name.StartsWith("qingpingzi") || gmeRongQi.name.StartsWith("E型管"))
				{
					iTween.RotateTo(gmeObjMain, 
						new Vector3(-40f, 
						            gmeObjMain.transform.localEulerAngles.y,
						            gmeObjMain.transform.localEulerAngles.z), 
						1f);
					StartCoroutine("DelYPToShaoBei");
					isDelYP = false;
				}
				else
				{
					iTween.MoveTo(gmeObjMain, gmeRongQi.transform.position, 1f);
					StartCoroutine("DelYP");
					isDelYP = false;
				}
			}
		}

		//3.倒药过程中把药品送入容器
		if (PS.isPlaying)
		{
			isFirstChangePosition = false;
			// GetYPIndex returns -1 when the spoon lacks the substance, which leaves the amount at
			// 0.
			if (YPZhiLiangInYC == 0 && labObj.chemContainer.GetYPIndex(YPname) != -1)
			{
				YPZhiLiangInYC = labObj.chemContainer.yp_zhiliang[labObj.chemContainer.GetYPIndex(YPname)];
			}
			// Drains the spoon at 1.5 per second with a null target; the receiving container is
			// credited separately below.
			LabRongQi.SendYaoPin("yaochi_send", labObj.chemContainer, null, 1.5f*Time.deltaTime);

			if (gmeRongQi.name.StartsWith("qingpingzi") || gmeRongQi.name.StartsWith("E型管"))
			{
				// Adds the captured mass per second, so it is about fully delivered over the 1 s
				// play in DelYPToShaoBei; with 4 g and a total reaching 4.05, a -0.05 g add trims
				// the total back to 4.
				labAddYPByYC.chemContainer.AddYP_By_g(YPname, YPZhiLiangInYC*Time.deltaTime);
				LabRongQi.UpdateChemContainer(labAddYPByYC.chemContainer, 0);
				zhiliang += YPZhiLiangInYC*Time.deltaTime;
				//加入的总量不超过药匙中的量
				if (zhiliang > YPZhiLiangInYC)
				{
					labAddYPByYC.chemContainer.AddYP_By_g(YPname, (YPZhiLiangInYC - zhiliang));
					zhiliang = YPZhiLiangInYC;
				}
			}
			else
			{
				// Twice the rate over DelYP's 0.5 s play gives about the captured mass; the spoon
				// rotates at 70°/s, with the direction set by whether the container's z is below
				// 90.
				labAddYPByYC.chemContainer.AddYP_By_g(YPname, YPZhiLiangInYC*Time.deltaTime*2f);
				if (gmeRongQi.transform.eulerAngles.z < 90)
				{
					gmeObjMain.transform.Rotate(new Vector3(-70,0,0)*Time.deltaTime);
				}
				else
				{
					gmeObjMain.transform.Rotate(new Vector3(70,0,0)*Time.deltaTime);
				}
			}
		}

		// Shadows are off unless always-show is set or the spoon is on the "wu_hidden" layer.
		if (!Lab3D.isAlwaysShowShadow && gmeObjMain.layer != LayerMask.NameToLayer("wu_hidden"))
		{
			((MeshRenderer)gmeBody.GetComponent("MeshRenderer")).shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		}
		else
		{
			((MeshRenderer)gmeBody.GetComponent("MeshRenderer")).shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		}

		//4.更新药品外观
		this.labObj.labRongQi.DrawAll(this.labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
		this.labObj.labRongQi.DealYiChu(this.labObj);

		//5.总质量
		this.labObj.mass = 0;
		Rigidbody rigid = this.labObj.gmeObj.GetComponent<Rigidbody>();
		if (rigid != null)
		{
			this.labObj.mass = rigid.mass;
		}
		this.labObj.mass += this.labObj.chemContainer.all_zhi_liang*0.001f - this.labObj.chemContainer.all_fuli;
		foreach (Lab3D.LinkedBy linkedBy in this.labObj.linkedBys)
		{
			LabObject labLinkBy = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
			// A linked object being dragged while the mouse is down is left out of the total.
			if (Lab3D.mouseState == MouseState.DOWN && labLinkBy.gmeObj.layer == LayerMask.NameToLayer("wu_hidden"))
			{
				continue;
			}
			this.labObj.mass += labLinkBy.mass;
		}

		//6.更新链接
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(this.labObj);
		this.UpdateTransFormForLink();
		Lab3D.FixPosition(this.labObj);
		Lab3D.FixVelocity(this.labObj);
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
	}
	
	//从容器中取药品
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	IEnumerator GetYP()
	{
		// Waits for the 1 s move to the container, then moves the spoon to the container's "ex_0"
		// child.
		yield return new WaitForSeconds(1f);
		iTween.MoveTo(gmeObjMain, gmeRongQi.transform.Find("ex_0").position, 1f);
		LabObjectChem labRongQiObj = Lab3D.FindLabObjectByGameObject(gmeRongQi.gameObject) as LabObjectChem;
		// Only the first "AS" entry is considered; if it holds less than 1, the loop breaks and
		// nothing is taken.
		for (int i = 0; i < labRongQiObj.chemContainer.yp.Count; i++)
		{
			if (labRongQiObj.chemContainer.yp[i].wutai == "AS")
			{
				YPname = labRongQiObj.chemContainer.yp[i].symbol;
				if (labRongQiObj.chemContainer.yp_zhiliang[i] >= 1f)
				{
					if (YPname == "H3O<+>")
					{
						this.labObj.chemContainer.AddYP_By_g("H3O<+>", 4f);
					}
					else if (YPname == "OH<->")
					{
						this.labObj.chemContainer.AddYP_By_g("OH<->", 5f);
					}
					else if (YPname == "CaO")
					{
						this.labObj.chemContainer.AddYP_By_g("CaO", 4.1f);
					}
					else if (YPname == "Na2CO3")
					{
						this.labObj.chemContainer.AddYP_By_g("Na2CO3", 4.9f);
					}
					else
					{
						this.labObj.chemContainer.AddYP_By_g(YPname, 3f);
					}
					// The source loses 2 × midu / fenziliang mol; with midu 2 and fenziliang 40,
					// that is 0.1 mol.
					labRongQiObj.chemContainer.yp_mol[i] -= 2f * labRongQiObj.chemContainer.yp[i].midu / labRongQiObj.chemContainer.yp[i].fenziliang;
					LabRongQi.UpdateChemContainer(labRongQiObj.chemContainer, 0);
				}
				break;
			}
		}
		yield return new WaitForSeconds(0.5f);
		// Undoes the x offset and the tilt applied on release, and clears kinematic so the
		// container behaves normally again.
		gmeRongQi.transform.position += new Vector3(0.01f, 0, 0);
		gmeRongQi.transform.eulerAngles = Vector3.zero;
		labRongQiObj.isKinematic = false;
		iTween.RotateTo(gmeObjMain, new Vector3(0, 0, 13), 0.5f);
	}
	//把药品倒入容器
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	IEnumerator DelYP()
	{
		// The particles play for 0.5 s, and Update transfers substance during that time; the
		// colour comes from the spoon's own entry when present.
		yield return new WaitForSeconds(1f);
		PS.Play();
		zhiliang = 0;
		if (labObj.chemContainer.GetYPIndex(YPname) != -1)
		{
			ChemYP yp = labObj.chemContainer.yp[labObj.chemContainer.GetYPIndex(YPname)];
			PS.startColor = new Color(yp.color_R, yp.color_G, yp.color_B, yp.color_A);
		}
		PS.startSize = 0.0001f;
		yield return new WaitForSeconds(0.5f);
		PS.Stop();
		PS.Clear();
		this.labObj.chemContainer.ClearYP();
		this.YPZhiLiangInYC = 0;
		// Backs the spoon out to a point 0.04 × scale from "ex_0", on the side facing the spoon,
		// then restores the 70° rest tilt 0.8 s later.
		Vector3 relativePosition = gmeRongQi.transform.position - gmeObjMain.transform.position;
		iTween.MoveTo(gmeObjMain, 
		              Lab3D.GetChildGameObjectStartsWith(gmeRongQi, "ex_0").transform.position - relativePosition.normalized*0.04f*gmeObjMain.transform.localScale.x, 
		              1f);
		yield return new WaitForSeconds(0.8f);
		iTween.RotateTo(gmeObjMain, new Vector3(0, 0, 70), 0.5f);
	}
	//把药品倒入烧杯
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	IEnumerator DelYPToShaoBei()
	{
		// Pours in place after 0.1 s for 1 s; E型管 gets a shorter particle lifetime of 0.1.
		yield return new WaitForSeconds(0.1f);
		PS.Play();
		zhiliang = 0;
		ChemYP yp = labObj.chemContainer.yp[labObj.chemContainer.GetYPIndex(YPname)];
		PS.startColor = new Color(yp.color_R, yp.color_G, yp.color_B, yp.color_A);
		if (gmeRongQi.name.StartsWith("E型管"))
		{
			PS.startLifetime = 0.1f;
		}
		yield return new WaitForSeconds(1);
		PS.Stop();
		PS.Clear();
		this.YPZhiLiangInYC = 0;
		iTween.RotateTo(gmeObjMain, new Vector3(0, 0, 70), 1f);
		// Once PS is stopped, Update's transfer ends, so the spoon's contents are cleared and the
		// captured amount is reset for the next take.
		this.labObj.chemContainer.ClearYP();
	}
	//检测是否有药品固体
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private bool isHaveSolid()
	{
		// An empty container returns false.
		for(int i = 0; i < this.labObj.chemContainer.yp.Count; i++)
		{
			if (this.labObj.chemContainer.yp[i].wutai == "AS")
			{
				return true;
			}
		}
		return false;
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void FenMoXiuZhengInRongQi(ParticleSystem ps, GameObject otherGmeObj)
	{
		LabObjectChem labOtherObj = Lab3D.FindLabObjectByGameObject(otherGmeObj) as LabObjectChem;
		// Works on a copy of the live particles: for isQingDao containers, a particle that lies in
		// no container gets zero lifetime; otherwise a particle below the container's first HRStep
		// height does.
		ParticleSystem.Particle[] tempParticles = new ParticleSystem.Particle[ps.particleCount];
		int count = ps.GetParticles(tempParticles);

		for (int i=0; i<count; i++)
		{
			Vector3 tempP = labOtherObj.gmeObj.transform.InverseTransformPoint(tempParticles[i].position);
			float v;
			if (labOtherObj.labRongQi.isQingDao)
			{
				if (LabRongQi.WorldPositionInWitchRongQi(tempParticles[i].position, out v) == null)
				{
					tempParticles[i].position = new Vector3(0,0,10000);
					tempParticles[i].remainingLifetime = 0;
				}
			}
			else if (tempP.y < labOtherObj.labRongQi.HRStep[0,0])
			{
				tempParticles[i].position = new Vector3(0,0,1000);
				tempParticles[i].remainingLifetime = 0;
			}
		}
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void UpdateLinkByPropertys()
	{
	}
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void UpdateLinkToPropertys()
	{
		// Publishes the current world position to every link-to property so objects attached to
		// this one can follow it.
		foreach(Lab3D.LinkToProperty fooBy in labObj.linkToPropertys)
		{
			fooBy.position = labObj.gmeObj.transform.position;
		}
	}
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		// Link following is suspended while the spoon is being dragged.
		if (gmeObjMain.layer == LayerMask.NameToLayer("wu_hidden") && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}
		foreach(Lab3D.LinkedTo linkedTo in this.labObj.linkedTos)
		{
			// Ordinary links place the spoon at the linked property's position plus the stored
			// offset; "yaochi_to" links copy only z from the other object, and only when on
			// "wu_hidden" or when it is the sole link.
			if (linkedTo.linkType != "yaochi_to")
			{
				Vector3 pos;
				Transform trans = this.labObj.gmeObj.transform;
				this.labObj.gmeObj.transform.position = pos = linkedTo.linkByProperty.position + linkedTo.relativePosition;
				trans.position = pos;
			}
			else
			{
				if (this.labObj.gmeObj.layer != LayerMask.NameToLayer("wu_hidden") && this.labObj.linkedTos.Count != 1)
				{
					continue;
				}
				if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
				{
					continue;
				}
				GameObject gmeObjByOther = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
				this.labObj.gmeObj.transform.position = new Vector3(this.labObj.gmeObj.transform.position.x, 
					this.labObj.gmeObj.transform.position.y, 
					gmeObjByOther.transform.position.z);
			}
		}
	}
}
