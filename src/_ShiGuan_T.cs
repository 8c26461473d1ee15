/*
 * Sets up one size of T-shaped gas collecting tube in the lab scene and drives its liquid,
 * effects, tilt and shaking each frame. Awake picks a capacity from the object's name prefix,
 * renames the object with a running number, builds a LabObjectChem with its movement limits and
 * adds it to Lab3D.labObjs. Start depends on Awake's fields: it fills the labRongQi profile tables
 * (height to radius, height to volume, angle to volume), hooks up the particle systems, restores
 * the stored pose and runs one Update. Update copies tilt state from a parent container, sets menu
 * slots, snaps or clears the tilt, redraws contents, runs a timed shake and enables or disables
 * links. LateUpdate then corrects the four particle systems after the object has moved.
 */
using System;
using UnityEngine;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

public partial class _ShiGuan_T : MonoBehaviour           //集气管T型
{
	/// <summary>
	/// Set in Awake to the counter value appended to the object name; Start reads it for showName.
	/// </summary>
	int iNameNO;
	GameObject gmeBody;                                             //玻璃管体
	GameObject gmeShake;                                             //摇摆
	GameObject gmeLiquidMesh;                                       //液体模型体
	/// <summary>
	/// Ratio of the body's local x scale to 0.024, so it is 1 at that scale; every width in Start
	/// is multiplied by it.
	/// </summary>
	float initMeshScaleX;                                           //模型的原始scale
	float initMeshScaleY;                                           //模型的原始scale
	/// <summary>
	/// fml divided by the largest capacity 98.125, so the largest size gets 1. For fml 6.28 it is
	/// 0.064, and the 98 in HVStep becomes about 6.27.
	/// </summary>
	float initmlScale;												//静态气泡比例尺
	//
	GameObject gmeGasMesh;                                          //气体子模型体
	GameObject gmeSolidMesh;                                        //固体子模型体
	GameObject gmeSolidMeshFenMo;                                   //固体子模型体
	GameObject[] gmeSolidMeshKeLi;                               //固体子模型体
	//
	GameObject gmePSQiPaoTypeA;                                     //气泡特效A壳体
	GameObject gmePSQiPaoTypeB;                                     //气泡特效B壳体
	public ParticleSystem psParticleSteam;                          //蒸汽物理特效

	GameObject gmePSChenDianTypeA;									//沉淀特效
	GameObject gmePSChenDianTypeB;									//沉淀特效
	//
	LabObjectChem labObj;                                           //labObj所属控制的LabObject
	string mlType;                                                  //标签，用于后台计算
	/// <summary>
	/// Chosen from seven values by name prefix in Awake; if no prefix matches it keeps its default
	/// of 0, which makes initmlScale and every volume in Start 0.
	/// </summary>
	float fml;                                                      //液体密度，不同容器可不同
	/// <summary>
	/// Inset applied to the desktop x and z bounds in Awake; every matched branch sets 0.03,
	/// otherwise it stays 0.
	/// </summary>
	float halfR; //罩体的半径
	/// <summary>
	/// Time.time when the current shake started; compared with lifeTimeZD in Update.
	/// </summary>
	float startTimeZD;
	/// <summary>
	/// True from the frame gmeShake is created until it is destroyed.
	/// </summary>
	bool isShaking = false;
	/// <summary>
	/// Pose saved when a shake starts and written back when it ends.
	/// </summary>
	Vector3 backupPosition;
	Vector3 backupeulerAngles;

	//
	//初始设置，在场景脚本中也需调用Awake()进行初始化
	[MethodImpl(MethodImplOptions.NoInlining)]
    void Awake()
    {
		// The body is looked up first because its local scale feeds initMeshScaleX and
		// initMeshScaleY further down.
		gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, VirtualReality.Utils.decode(51312));
		//
		//物理特效A壳体
		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, VirtualReality.Utils.decode(32798));
		//物理特效B壳体
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, VirtualReality.Utils.decode(32838));
		//
		gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, VirtualReality.Utils.decode(32878));
		gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, VirtualReality.Utils.decode(32924));
		//
		if (gameObject.name.StartsWith(VirtualReality.Utils.decode(51388)))
		{
			// Each branch of this chain tests one name prefix, sets the label and fml, and renames
			// the object as a prefix plus Lab3D.ObjNameNO, which is post-incremented so the next
			// object gets the next number. If no prefix matches, the name, mlType and fml are left
			// unchanged.
			mlType = VirtualReality.Utils.decode(51418);
			fml = 6.28f;
			gameObject.name = VirtualReality.Utils.decode(51432) + (Lab3D.ObjNameNO++);
		}
		else if (gameObject.name.StartsWith(VirtualReality.Utils.decode(51462)))
		{
			mlType = VirtualReality.Utils.decode(51492);
			fml = 10.85f;
			gameObject.name = VirtualReality.Utils.decode(51506) + (Lab3D.ObjNameNO++);
		}
		else if (gameObject.name.StartsWith(VirtualReality.Utils.decode(51536)))
		{
			mlType = VirtualReality.Utils.decode(51568);
			fml = 21.2f;
			gameObject.name = VirtualReality.Utils.decode(51584) + (Lab3D.ObjNameNO++);
		}
		else if (gameObject.name.StartsWith(VirtualReality.Utils.decode(51616)))
		{
			mlType = VirtualReality.Utils.decode(51648);
			fml = 36.6f;
			gameObject.name = VirtualReality.Utils.decode(51664) + (Lab3D.ObjNameNO++);
		}
		else if (gameObject.name.StartsWith(VirtualReality.Utils.decode(104892)))
		{
			// Different name prefix, but the same label and fml as the branch above, so the later
			// mlType chain handles both the same way.
			mlType = VirtualReality.Utils.decode(51648);
			fml = 36.6f;
			gameObject.name = VirtualReality.Utils.decode(104924) + (Lab3D.ObjNameNO++);
		}
		else if (gameObject.name.StartsWith(VirtualReality.Utils.decode(51696)))
		{
			mlType = VirtualReality.Utils.decode(51728);
			fml = 50.24f;
			gameObject.name = VirtualReality.Utils.decode(51744) + (Lab3D.ObjNameNO++);
		}
		else if (gameObject.name.StartsWith(VirtualReality.Utils.decode(51776)))
		{
			mlType = VirtualReality.Utils.decode(51808);
			fml = 98.125f;
			gameObject.name = VirtualReality.Utils.decode(51824) + (Lab3D.ObjNameNO++);
		}
		// Recovers the number just used in the name. If ObjNameNO was 7, the name ends in 7, the
		// counter becomes 8 and iNameNO is 7. If no branch matched, this is just one below the
		// unchanged counter.
		iNameNO = Lab3D.ObjNameNO - 1;
		//
		//液体区域
		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, VirtualReality.Utils.decode(32998));
		//
		//气体子模型
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, VirtualReality.Utils.decode(33022));
		//
		initMeshScaleX = gmeBody.transform.localScale.x / 0.024f;
		// For a body y scale of 0.04292 this gives 2, doubling every height in Start.
		initMeshScaleY = gmeBody.transform.localScale.y / 0.021460f;
		initmlScale = fml / 98.125f;
		//
		//固体子模型
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, VirtualReality.Utils.decode(33040));
		// Powder and the ten particle models are separate children. Index i is appended to the
		// prefix, so children with suffixes 0 to 9 fill all ten slots.
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, VirtualReality.Utils.decode(33062));
		//
		gmeSolidMeshKeLi = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gameObject, VirtualReality.Utils.decode(33094) + i);
		}
		//
		labObj = new LabObjectChem();
		// Links both ways: labObj points to this GameObject, and its chemContainer points back to
		// labObj.
		labObj.gmeObj = gameObject;
		labObj.name = gameObject.name;
		labObj.parentName = "";
		labObj.chemContainer.labObj = labObj;
		//
		if (mlType == VirtualReality.Utils.decode(51418))
		{
			// Second chain keyed on mlType sets prefab name and type. An mlType matching none of
			// them logs an error and leaves halfR at 0.
			labObj.prefabName = VirtualReality.Utils.decode(51856);
			labObj.type = VirtualReality.Utils.decode(51936);
			halfR = 0.03f;
		}
		else if (mlType == VirtualReality.Utils.decode(51492))
		{
			labObj.prefabName = VirtualReality.Utils.decode(51964);
			labObj.type = VirtualReality.Utils.decode(52044);
			halfR = 0.03f;
		}
		else if (mlType == VirtualReality.Utils.decode(51568))
		{
			labObj.prefabName = VirtualReality.Utils.decode(52072);
			labObj.type = VirtualReality.Utils.decode(52154);
			halfR = 0.03f;
		}
		else if (mlType == VirtualReality.Utils.decode(51648))
		{
			labObj.prefabName = VirtualReality.Utils.decode(52184);
			labObj.type = VirtualReality.Utils.decode(21790);
			halfR = 0.03f;
		}
		else if (mlType == VirtualReality.Utils.decode(51728))
		{
			labObj.prefabName = VirtualReality.Utils.decode(52266);
			labObj.type = VirtualReality.Utils.decode(21760);
			halfR = 0.03f;
		}
		else if (mlType == VirtualReality.Utils.decode(51808))
		{
			labObj.prefabName = VirtualReality.Utils.decode(52348);
			labObj.type = VirtualReality.Utils.decode(21730);
			halfR = 0.03f;
		}
		else
		{
			Debug.LogError(VirtualReality.Utils.decode(52430));
		}
		//
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;
		//
		labObj.isCastShadows = true;
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		// Mass comes from an attached Rigidbody if there is one, otherwise 1.
		Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
		if (rigidbody != null)
		{
			labObj.mass = rigidbody.mass;
		}
		else
		{
			labObj.mass = 1f;
		}
		//
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// Position bounds are the desktop box shrunk by halfR on x and z only, y is unchanged.
		// Lab3D.FixPosition uses them with the limit types above.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
		//
		labObj.limitEXType = 1;
		// X and Y rotation share type 1 with a zero minimum, while Z, the axis Update tilts
		// around, gets type 0.
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		//
		labObj.limitVXType = 1;
		labObj.limitVYType = 1;
		labObj.limitVZType = 1;
		labObj.limitMinVelocity = Vector3.zero;
		labObj.limitAVXType = 1;
		labObj.limitAVYType = 1;
		labObj.limitAVZType = 1;
		labObj.limitMinAngleVelocity = Vector3.zero;
		//
		labObj.intDates.Add(0);
		Lab3D.labObjs.Add(labObj);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
		// Uses the number kept in Awake, so it matches the one in the object name.
		labObj.showName = Lab3D.languagesDic[VirtualReality.Utils.decode(52872)] + iNameNO;
		// Steam starts stopped; Update restarts it through DrawZhengQi unless the container is
		// sealed.
		psParticleSteam.Stop();
		//
		labObj.labRongQi.HRCount = 10;
		labObj.labRongQi.degStep = 3f;
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
		int i = 0;
		labObj.labRongQi.HRStep[i, 0] = 0.002f * initMeshScaleY;
		labObj.labRongQi.HRStep[i, 1] = 0.0031f * initMeshScaleX;
		i++;
		labObj.labRongQi.HRStep[i, 0] = 0.003f * initMeshScaleY;
		labObj.labRongQi.HRStep[i, 1] = 0.0062f * initMeshScaleX;
		i++;
		labObj.labRongQi.HRStep[i, 0] = 0.004f * initMeshScaleY;
		labObj.labRongQi.HRStep[i, 1] = 0.0075f * initMeshScaleX;
		i++;
		labObj.labRongQi.HRStep[i, 0] = 0.005f * initMeshScaleY;
		labObj.labRongQi.HRStep[i, 1] = 0.0085f * initMeshScaleX;
		i++;
		labObj.labRongQi.HRStep[i, 0] = 0.006f * initMeshScaleY;
		labObj.labRongQi.HRStep[i, 1] = 0.00935f * initMeshScaleX;
		i++;
		labObj.labRongQi.HRStep[i, 0] = 0.007f * initMeshScaleY;
		labObj.labRongQi.HRStep[i, 1] = 0.01f * initMeshScaleX;
		i++;
		labObj.labRongQi.HRStep[i, 0] = 0.008f * initMeshScaleY;
		labObj.labRongQi.HRStep[i, 1] = 0.0106f * initMeshScaleX;
		i++;
		labObj.labRongQi.HRStep[i, 0] = 0.009f * initMeshScaleY;
		labObj.labRongQi.HRStep[i, 1] = 0.0111f * initMeshScaleX;
		i++;
		labObj.labRongQi.HRStep[i, 0] = 0.01f * initMeshScaleY;
		labObj.labRongQi.HRStep[i, 1] = 0.0113f * initMeshScaleX;
		i++;
		labObj.labRongQi.HRStep[i, 0] = 0.1991f * initMeshScaleY;
		labObj.labRongQi.HRStep[i, 1] = 0.0113f * initMeshScaleX;
		i++;
		labObj.labRongQi.CreatInitMesh(true, true, true);
		//
		labObj.labRongQi.HVCount = 2;
		labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
		i = 0;
		labObj.labRongQi.HVStep[i, 0] = 0.001f * initMeshScaleY;
		labObj.labRongQi.HVStep[i, 1] = 0f;
		i++;
		labObj.labRongQi.HVStep[i, 0] = 0.198f * initMeshScaleY;
		labObj.labRongQi.HVStep[i, 1] = 98f * initmlScale;
		i++;
		//
		labObj.labRongQi.QDCount = 6;
		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
		i = 0;
		labObj.labRongQi.QDStep[i, 0] = 90f;
		labObj.labRongQi.QDStep[i, 1] = 0f;
		labObj.labRongQi.QDStep[i, 2] = 0f;
		i++;
		labObj.labRongQi.QDStep[i, 0] = 85f;
		labObj.labRongQi.QDStep[i, 1] = 30f * initmlScale;
		labObj.labRongQi.QDStep[i, 2] = 0f;
		i++;
		labObj.labRongQi.QDStep[i, 0] = 80f;
		labObj.labRongQi.QDStep[i, 1] = 60f * initmlScale;
		labObj.labRongQi.QDStep[i, 2] = 0f;
		i++;
		labObj.labRongQi.QDStep[i, 0] = 75f;
		labObj.labRongQi.QDStep[i, 1] = 80f * initmlScale;
		labObj.labRongQi.QDStep[i, 2] = 0f;
		i++;
		labObj.labRongQi.QDStep[i, 0] = 70f;
		labObj.labRongQi.QDStep[i, 1] = 90f * initmlScale;
		labObj.labRongQi.QDStep[i, 2] = 0f;
		i++;
		labObj.labRongQi.QDStep[i, 0] = 30f;
		labObj.labRongQi.QDStep[i, 1] = 98f * initmlScale;
		labObj.labRongQi.QDStep[i, 2] = 0f;
		//
		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
		i = 0;
		labObj.labRongQi.QDSolidStep[i, 0] = -95.1f;
		labObj.labRongQi.QDSolidStep[i, 1] = 0.0115f * initMeshScaleX;
		i++;
		labObj.labRongQi.QDSolidStep[i, 0] = 0f;
		labObj.labRongQi.QDSolidStep[i, 1] = 0f;
		i++;
		labObj.labRongQi.QDSolidStep[i, 0] = 95.1f;
		labObj.labRongQi.QDSolidStep[i, 1] = -0.0115f * initMeshScaleX;
		//
		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
		i = 0;
		labObj.labRongQi.QDSolidStep[i, 0] = -95.1f;
		labObj.labRongQi.QDSolidStep[i, 1] = 0.0115f * initMeshScaleX;
		i++;
		labObj.labRongQi.QDSolidStep[i, 0] = 0f;
		labObj.labRongQi.QDSolidStep[i, 1] = 0f;
		i++;
		labObj.labRongQi.QDSolidStep[i, 0] = 95.1f;
		labObj.labRongQi.QDSolidStep[i, 1] = -0.0115f * initMeshScaleX;
		//
		labObj.labRongQi.qingDaoPoint = new Vector2(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);
		labObj.labRongQi.yBottomQD = 0.002f * initMeshScaleY;
		labObj.labRongQi.maxHeightQD = 0.25f * initMeshScaleX;
		labObj.labRongQi.SQXb2 = 0.2f;
		labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.002f * initMeshScaleY, 0f);
		labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.1988f * initMeshScaleY, 0f);
		labObj.labRongQi.daoGuanAxisR = 0.009f * initMeshScaleX;
		// Capacity is the last HVStep volume times 1e-6. For the largest size 98 gives 9.8e-5. It
		// has to follow the HVStep fill, and initGasDX runs after it.
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;
		LabRongQi.initGasDX(labObj.chemContainer);
		//
		//气泡与沉淀物理特效
		labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.001f, 0f);
		labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.001f, 0f);
		labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0f, 0.01f, 0f);
		labObj.labRongQi.psChenDianTypeBPosition = new Vector3(0f, 0.01f, 0f);
		//
		labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
		labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
		labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
		labObj.labRongQi.psSolidQiPao.Stop();
		//
		labObj.labRongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
		labObj.labRongQi.emLiquidQiPao = labObj.labRongQi.psLiquidQiPao.emission;
		labObj.labRongQi.shapeLiquidQiPao = labObj.labRongQi.psLiquidQiPao.shape;
		labObj.labRongQi.psLiquidQiPao.Stop();
		//
		labObj.labRongQi.psChenDianTypeA = gmePSChenDianTypeA.GetComponent<ParticleSystem>();
		labObj.labRongQi.emChenDianTypeA = labObj.labRongQi.psChenDianTypeA.emission;
		labObj.labRongQi.shapeChenDianTypeA = labObj.labRongQi.psChenDianTypeA.shape;
		labObj.labRongQi.psChenDianTypeA.Stop();
		//
		labObj.labRongQi.psChenDianTypeB = gmePSChenDianTypeB.GetComponent<ParticleSystem>();
		labObj.labRongQi.emChenDianTypeB = labObj.labRongQi.psChenDianTypeB.emission;
		labObj.labRongQi.shapeChenDianTypeB = labObj.labRongQi.psChenDianTypeB.shape;
		labObj.labRongQi.psChenDianTypeB.Stop();
		//
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		//
		if (labObj.isRigidbody == true)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		// Clamps with the limits set in Awake, then Update runs once so the first frame is already
		// drawn.
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		//
		Update();
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
    void LateUpdate()
	{
		//气泡物理特效
		LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeB, labObj, gmePSChenDianTypeB.transform.localPosition, 2);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
	{
		// If the tube sits under another container, its tilt flags and intDates[0] are copied from
		// that parent, so forceDeg follows the parent's. If the parent name matches the given
		// prefix, the parent is pouring and this tube holds liquid, all liquid volume is sent to
		// the parent.
		GameObject gmeParent = Lab3D.GetRootGameObjectFormChild(gameObject, 1);
		if (gmeParent != null)
		{
			LabObjectChem labParent = (Lab3D.FindLabObjectByGameObject(gmeParent) as LabObjectChem);
			if (labParent != null)
			{
				labObj.labRongQi.isForceDeg = labParent.labRongQi.isForceDeg;
				labObj.intDates[0] = labParent.intDates[0];
				labObj.labRongQi.forceDeg = labObj.intDates[0];
				labObj.labRongQi.isReDrawAll = labParent.labRongQi.isReDrawAll;
				//
				if (labParent.name.StartsWith(VirtualReality.Utils.decode(22992)) && labParent.labRongQi.isQingDao && labObj.chemContainer.all_yeti_tiji > 0f)
				{
					LabRongQi.SendYaoPin(VirtualReality.Utils.decode(32346), labObj.chemContainer, labParent.chemContainer, labObj.chemContainer.all_yeti_tiji);
				}
			}
		}
		//
		//菜单状态
		if (labObj.isMenuEnable && labObj.isMenuAutoControl)
		{
			// A slot at -1 is left alone. Otherwise slot 0 is 1 unless the tube is sealed,
			// pouring, inverted, linked by anything, linked to more than one object, or linked to
			// one object by a link type other than the given one.
			if (labObj.labMenu.iMenuState[0] != -1)
			{
				labObj.labMenu.iMenuState[0] = 1;
				if (labObj.chemContainer.isMiFeng)
				{
					labObj.labMenu.iMenuState[0] = 0;
				}
				if (labObj.labRongQi.isQingDao)
				{
					labObj.labMenu.iMenuState[0] = 0;
				}
				if (labObj.labRongQi.isDaoZhi)
				{
					labObj.labMenu.iMenuState[0] = 0;
				}
				if (labObj.linkedBys.Count > 0)
				{
					labObj.labMenu.iMenuState[0] = 0;
				}
				if (labObj.linkedTos.Count > 1)
				{
					labObj.labMenu.iMenuState[0] = 0;
				}
				if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != VirtualReality.Utils.decode(716))
				{
					labObj.labMenu.iMenuState[0] = 0;
				}
			}
			//
			if (labObj.labMenu.iMenuState[1] != -1)
			{
				// Slot 1 is on only while the tube is inverted or pouring.
				labObj.labMenu.iMenuState[1] = 1;
				if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
				{
					labObj.labMenu.iMenuState[1] = 0;
				}
			}
			//
			if (labObj.labMenu.iMenuState[2] != -1)
			{
				// Slot 2 uses the same link rules as slot 0 but ignores sealing and tilt.
				labObj.labMenu.iMenuState[2] = 1;
				if (labObj.linkedTos.Count > 1)
				{
					labObj.labMenu.iMenuState[2] = 0;
				}
				if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != VirtualReality.Utils.decode(716))
				{
					labObj.labMenu.iMenuState[2] = 0;
				}
			}
		}
		//
		//倾倒角度
		if (labObj.labRongQi.isQingDao)
		{
			// While pouring, forceDeg is 180 with isForceDeg off.
			labObj.labRongQi.isForceDeg = false;
			labObj.labRongQi.forceDeg = 180f;
		}
		else if (!labObj.labRongQi.isZhenDang)
		{
			// Snapping runs only when intDates[0] is exactly 0, -45 or -95 and forceDeg is more
			// than 1 degree away. For intDates[0] = -45 and forceDeg = 0 the gap is 45, so
			// forceDeg becomes -45 and the next frame skips this block. Other intDates values
			// never snap.
			if ((labObj.intDates[0] == 0 && Mathf.Abs(labObj.labRongQi.forceDeg - 0f) > 1f)
				|| (labObj.intDates[0] == -45 && Mathf.Abs(labObj.labRongQi.forceDeg - -45f) > 1f)
				|| (labObj.intDates[0] == -95 && Mathf.Abs(labObj.labRongQi.forceDeg - -95f) > 1f))
			{
				labObj.labRongQi.isForceDeg = true;
				labObj.labRongQi.forceDeg = labObj.intDates[0];
				//计算rotateAround轴点
				Vector3 local3 = new Vector3(0f, labObj.labRongQi.qingDaoPoint.y / 2f, 0f);
				Vector3 worldPoint = gameObject.transform.TransformPoint(local3);
				labObj.gmeObj.transform.RotateAround(worldPoint, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
				labObj.gmeObj.transform.rotation = Quaternion.identity;
			}
		}
		//
		if (!labObj.labRongQi.isQingDao && labObj.labRongQi.forceDeg == -95f && labObj.linkedBys.Count == 0)
		{
			// Liquid is dropped when the target tilt is exactly -95, the tube is not pouring and
			// nothing is linked to it.
			labObj.chemContainer.ClearLiquid();
		}
		//
		labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
		labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
		labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);
		if (labObj.chemContainer.isMiFeng)
		{
			psParticleSteam.Stop();
		}
		else
		{
			labObj.labRongQi.DrawZhengQi(psParticleSteam);
		}
		labObj.labRongQi.DealYiChu(labObj);
		//
		if (Lab3D.isAlwaysShowShadow)
		{
			// Shadows are on when the global flag is set or the object is in the named layer, and
			// off otherwise.
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		}
		else if (gameObject.layer == LayerMask.NameToLayer(VirtualReality.Utils.decode(588)))
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		}
		else
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		}
		//
		//开始振荡
		if (labObj.labRongQi.isZhenDang && isShaking == false)
		{
			// A shake starts only when nothing links to the tube and it has no link, or a single
			// link of the given type; otherwise the shake request is cancelled. The pivot is
			// raised by the first two characters of mlType parsed as a number, 0.0075 per unit,
			// and float.Parse throws if they are not numeric.
			if (labObj.linkedBys.Count == 0 && (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == VirtualReality.Utils.decode(716))))
			{
				backupPosition = gameObject.transform.position;
				backupeulerAngles = gameObject.transform.eulerAngles;
				Vector3 shakePosition = gameObject.transform.position + new Vector3(0f, float.Parse(mlType.Substring(0, 2)) * 0.0075f, 0f);
				// The loaded prefab becomes the swinging pivot, and the tube is parented under it.
				gmeShake = UnityEngine.Object.Instantiate(Resources.Load(VirtualReality.Utils.decode(41746)), shakePosition, Quaternion.identity) as GameObject;
				gameObject.transform.parent = gmeShake.transform;
				isShaking = true;
				startTimeZD = Time.time;
			}
			else
			{
				labObj.labRongQi.isZhenDang = false;
				isShaking = false;
			}
		}
		//
		if (isShaking)
		{
			// After lifeTimeZD seconds the saved pose is restored, the pivot destroyed and the
			// flag cleared.
			if (Time.time - startTimeZD > labObj.labRongQi.lifeTimeZD)
			{
				isShaking = false;
				gameObject.transform.position = backupPosition;
				gameObject.transform.eulerAngles = backupeulerAngles;
				Destroy(gmeShake);
				labObj.labRongQi.isZhenDang = false;
			}
			else
			{
				// Each frame the tube is reparented, the pivot set to the new z angle and the
				// tube's local angles zeroed, then it is unparented again so it keeps the swung
				// world pose.
				gameObject.transform.parent = gmeShake.transform;
				if (labObj.labRongQi.boolZD == true)
				{
					// currentRadZD rises by speedZD × deltaTime until maxRadZD, then turns and
					// falls to minRadZD. At speed 60 and 0.02 s per frame that is 1.2 degrees a
					// frame. Values above 180 are negated first.
					if (labObj.labRongQi.currentRadZD > 180f)
					{
						labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;
					}
					if (labObj.labRongQi.currentRadZD < labObj.labRongQi.maxRadZD)
					{
						labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
					}
					else
					{
						labObj.labRongQi.boolZD = false;
						labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
					}
				}
				else
				{
					if (labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD)
					{
						labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
					}
					else
					{
						labObj.labRongQi.boolZD = true;
						labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
					}
				}
				gmeShake.transform.eulerAngles = new Vector3(0f, 0f, labObj.labRongQi.currentRadZD);
				gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
				gameObject.transform.parent = null;
			}
		}
		//
		if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
		{
			// While pouring or shaking, every incoming link and every outgoing link not of the
			// given type is disabled; otherwise all are enabled.
			foreach (Lab3D.LinkByProperty i in labObj.linkByPropertys)
			{
				i.isEnable = false;
			}
			//
			foreach (Lab3D.LinkToProperty i in labObj.linkToPropertys)
			{
				if (i.linkType != VirtualReality.Utils.decode(716))
				{
					i.isEnable = false;
				}
			}
		}
		else
		{
			foreach (Lab3D.LinkByProperty i in labObj.linkByPropertys)
			{
				i.isEnable = true;
			}
			//
			foreach (Lab3D.LinkToProperty i in labObj.linkToPropertys)
			{
				i.isEnable = true;
			}
		}
		//
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
	}
}
