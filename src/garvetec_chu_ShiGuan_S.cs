/*
 * Drives one container object in a Unity lab scene. Awake derives the size from the name prefix,
 * renames the object, and builds a LabObjectChem record with desktop limits, link descriptors and
 * a menu, then registers it in Lab3D.labObjs. Start fills the labRongQi geometry and volume
 * tables, scaled by the body mesh scale, and hands over four particle systems. Each frame Update
 * works out isMiFeng and the menu states, applies the chosen z rotation, draws contents and
 * particles, runs the timed shake and snaps the object to its links. Trigger callbacks track
 * overlapping ColliderRigidbody colliders.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public partial class garvetec_chu_ShiGuan_S : MonoBehaviour
{
    /// <summary>
    /// Child whose Renderer has its shadow mode switched each frame; its local scale, divided by
    /// reference sizes in Awake, gives the mesh scale factors.
    /// </summary>
    private GameObject gmeBody;
    /// <summary>
    /// Child named linkCenter; its world position feeds LinkTo entries 0, 1 and 3, and its local
    /// offset is subtracted when snapping to a non-tube link.
    /// </summary>
    private GameObject linkToCenter;
    /// <summary>
    /// Anchor that positions the LinkBy entry; a cap must sit within 0.001 of it for isMiFeng to be
    /// set.
    /// </summary>
    private GameObject linkByCenterShiGuanKou;
    /// <summary>
    /// Pivot object instantiated from Resources for the length of a shake and destroyed when the
    /// shake ends.
    /// </summary>
    private GameObject gmeShake;
    /// <summary>
    /// World pose saved when a shake starts and written back when it ends, so the swinging leaves
    /// no lasting offset.
    /// </summary>
    private Vector3 backupPosition;
    private Vector3 backupeulerAngles;

    /// <summary>
    /// This mesh and the other child meshes below are passed by ref to the LabRongQi drawing calls
    /// every frame.
    /// </summary>
    private GameObject gmeLiquidMesh;
    /// <summary>
    /// Ratio of the body scale to the reference 0.024 (x) and 0.02146 (y); every horizontal or
    /// vertical length in the Start tables is multiplied by these, e.g. a body x scale of 0.048
    /// doubles every column-1 width.
    /// </summary>
    private float initMeshScaleX;
    private float initMeshScaleY;
    /// <summary>
    /// Capacity relative to the largest size, fml / 98.125: 1 for the 98ml prefix and 50.24 /
    /// 98.125 ≈ 0.512 for 50ml; it scales every volume in the Start tables.
    /// </summary>
    private float initmlScale;

	private GameObject gmeGasMesh;

    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten entries, filled from children named gti_0 to gti_9.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi;

	private GameObject gmePSQiPaoTypeA;
	private GameObject gmePSQiPaoTypeB;
	/// <summary>
	/// Assigned in the Inspector; stopped in Start and stopped again every frame while isMiFeng is
	/// set.
	/// </summary>
	public ParticleSystem psParticleSteam;

	private GameObject gmePSChenDianTypeA;
	private GameObject gmePSChenDianTypeB;

	private LabObjectChem labObj;
    /// <summary>
    /// Two-digit size code followed by ml; its first two characters are parsed as a number to place
    /// the shake pivot.
    /// </summary>
    private string mlType;
    /// <summary>
    /// Nominal capacity for the detected size, used only to derive initmlScale.
    /// </summary>
    private float fml;
    /// <summary>
    /// Margin taken off the desktop bounds on x and z; 0.03 for every size.
    /// </summary>
    private float halfR;

	/// <summary>
	/// Time.time when the current shake began, compared with labRongQi.lifeTimeZD.
	/// </summary>
	private float startTimeZD;
	/// <summary>
	/// True while the pivot exists; stops a second pivot being created while isZhenDang stays set.
	/// </summary>
	private bool isShaking;

	// Use this for initialization
	void Awake ()
	{
        // All child lookups match by name prefix, so the prefab's child names must keep these
        // prefixes.
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "body");

		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "psqp_0");
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "psqp_1");

		gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "pscd_0");
		gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "pscd_1");

        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, "linkCenter");
		linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(gameObject, "linkByShiGuanKou");

		// The size is chosen from the name prefix and the object is renamed with the shared
		// counter. Example: a name starting shiGuan20 with ObjNameNO 5 becomes 1-ShiGuan20-5 and
		// the counter moves to 6; showName then uses ObjNameNO - 1, giving ShiGuan-5. If no prefix
		// matches, mlType stays null, fml stays 0 and the counter does not advance.
		if (gameObject.name.StartsWith("shiGuan06"))
		{
			mlType = "06ml";
			fml = 6.28f;
			gameObject.name = "1-ShiGuan06-" + Lab3D.ObjNameNO++;
		}
		else if (gameObject.name.StartsWith("shiGuan10"))
		{
			mlType = "10ml";
			fml = 10.85f;
			gameObject.name = "1-ShiGuan10-" + Lab3D.ObjNameNO++;
		}
		else if (gameObject.name.StartsWith("shiGuan20"))
		{
			mlType = "20ml";
			fml = 21.2f;
			gameObject.name = "1-ShiGuan20-" + Lab3D.ObjNameNO++;
		}
		else if (gameObject.name.StartsWith("shiGuan35"))
		{
			mlType = "35ml";
			fml = 36.6f;
			gameObject.name = "1-ShiGuan35-" + Lab3D.ObjNameNO++;
		}
		else if (gameObject.name.StartsWith("shiGuan50"))
		{
			mlType = "50ml";
			fml = 50.24f;
			gameObject.name = "1-ShiGuan50-" + Lab3D.ObjNameNO++;
		}
		else if (gameObject.name.StartsWith("shiGuan98"))
		{
			mlType = "98ml";
			fml = 98.125f;
			gameObject.name = "1-ShiGuan98-" + Lab3D.ObjNameNO++;
		}

		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "qd");
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "bxwl");

        // Must run after gmeBody is found; the divisors are the body scale at which the table
        // values in Start apply unchanged.
        initMeshScaleX = gmeBody.transform.localScale.x / 0.024f;
        initMeshScaleY = gmeBody.transform.localScale.y / 0.02146f;

        initmlScale = fml / 98.125f;

		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "gti");
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, "gti_fm");

		gmeSolidMeshKeLi = new GameObject[10];

		for (int i = 0; i < 10; i++)
		{
			gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gameObject, "gti_" + i);
		}

        // The record is added to Lab3D.labObjs only at the end of this block, after every property
        // is set.
        labObj = new LabObjectChem();
        {
            labObj.gmeObj = gameObject;
            
            labObj.name = gameObject.name;
            labObj.showName = "ShiGuan-" + (Lab3D.ObjNameNO - 1);
            labObj.parentName = "";

            // Back-reference from the chemistry container to its owning record.
            labObj.chemContainer.labObj = labObj;

            // A null mlType also falls to default, which logs the error and leaves halfR at 0.
            switch (mlType)
            {
                case "06ml":
                    labObj.prefabName = "garvetec_chu_ShiGuan_06";
                    labObj.type = "ShiGuanType06";
                    halfR = 0.03f;
                    break;
                case "10ml":
                    labObj.prefabName = "garvetec_chu_ShiGuan_10";
                    labObj.type = "ShiGuanType10";
                    halfR = 0.03f;
                    break;
                case "20ml":
                    labObj.prefabName = "garvetec_chu_ShiGuan_20";
                    labObj.type = "ShiGuanType20";
                    halfR = 0.03f;
                    break;
                case "35ml":
                    labObj.prefabName = "garvetec_chu_ShiGuan_35";
                    labObj.type = "ShiGuanType35";
                    halfR = 0.03f;
                    break;
                case "50ml":
                    labObj.prefabName = "garvetec_chu_ShiGuan_50";
                    labObj.type = "ShiGuanType50";
                    halfR = 0.03f;
                    break;
                case "98ml":
                    labObj.prefabName = "garvetec_chu_ShiGuan_98";
                    labObj.type = "ShiGuanType98";
                    halfR = 0.03f;
                    break;
                default:
                    Debug.LogError("Unknown test tube type");
                    break;
            }

            // Spawn pose captured here is re-applied in Start.
            labObj.position0 = transform.position;
            labObj.eulerAngles0 = transform.eulerAngles;
            labObj.scale0 = transform.localScale;

            labObj.isCastShadows = true;
            labObj.isRigidbody = true;
            labObj.isUseGravity = false;
            labObj.isKinematic = false;

            Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();

            if (rigidbody != null)
            {
                labObj.mass = rigidbody.mass;
            }
            else
            {
                labObj.mass = 1f;
            }

            labObj.limitPXType = 2;labObj.limitPYType = 2;labObj.limitPZType = 2;

            // Example: a desktopMin.x of -0.5 becomes a limit of -0.47 and a desktopMax.x of 0.5
            // becomes 0.47; y is not narrowed.
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
            labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);

            labObj.limitEXType = 1;labObj.limitEYType = 1;labObj.limitEZType = 0;
            
            labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

            labObj.limitVXType = 1;labObj.limitVYType = 1;labObj.limitVZType = 1;
            
            labObj.limitMinVelocity = Vector3.zero;

            labObj.limitAVXType = 1;labObj.limitAVYType = 1;labObj.limitAVZType = 1;

            labObj.limitMinAngleVelocity = Vector3.zero;

            // Vertical half-range for the two linkCenter LinkTo entries grows with size, from 0.04
            // for 06ml to 0.1 for 98ml; it stays 0 for an unknown size, which skips the range
            // assignments below.
            float linkRangeY = 0f;

            if (mlType == "06ml") linkRangeY = 0.04f;
            else if (mlType == "10ml") linkRangeY = 0.048f;
            else if (mlType == "20ml") linkRangeY = 0.06f;
            else if (mlType == "35ml") linkRangeY = 0.072f;
            else if (mlType == "50ml") linkRangeY = 0.08f;
            else if (mlType == "98ml") linkRangeY = 0.1f;
            
            //制造可以吸收其它物体的连接桥
            {
                // Single slot on the linkByShiGuanKou anchor: at most one object can link to it,
                // within -0.02..0.02 on x and z and -0.05..0.03 on y.
                Lab3D.LinkByProperty lP = new Lab3D.LinkByProperty();
			
                lP.linkType = "Link0";
                lP.linkNameSW = "linkByShiGuanKou";
				
                lP.maxLinkCount = 1;

                lP.rangeMin.x = -0.02f;
                lP.rangeMax.x = 0.02f;
                lP.rangeMin.y = -0.05f;
                lP.rangeMax.y = 0.03f;
                lP.rangeMin.z = -0.02f;
                lP.rangeMax.z = 0.02f;
				
                labObj.linkByPropertys.Add(lP);
            }
            
            //制作可以跟随其它物体的连接桥
            {
                // LinkTo entries must keep this order (Link2, Link8, LinkTube), because
                // UpdateLinkToPropertys and Update address them by index.
                Lab3D.LinkToProperty lP = new Lab3D.LinkToProperty();
				
                lP.linkType = "Link2";
                lP.linkNameSW = "linkCenter";
                lP.position = gameObject.transform.position;

                lP.yRevType = 2;

                // The range and its underscored copy get the same bounds, e.g. ±0.06 for a 20ml
                // container.
                if (linkRangeY > 0f)
                {
                    lP.rangeMin.y = -linkRangeY;
                    lP.rangeMax.y = linkRangeY;
                    lP._rangeMin.y = -linkRangeY;
                    lP._rangeMax.y = linkRangeY;
                }
			
                lP.ryRevType = 1;
                lP.ry = 0f;
				
				lP.isCheckByColliderTrigger = true;
                
                labObj.linkToPropertys.Add(lP);
            }

            //制作可以跟随其它物体的连接桥
            {
                Lab3D.LinkToProperty lP = new Lab3D.LinkToProperty();
				
                lP.linkType = "Link8";
                lP.linkNameSW = "linkCenter";
                lP.position = gameObject.transform.position;

                lP.yRevType = 2;

                if (linkRangeY > 0f)
                {
                    lP.rangeMin.y = -linkRangeY;
                    lP.rangeMax.y = linkRangeY;
                    lP._rangeMin.y = -linkRangeY;
                    lP._rangeMax.y = linkRangeY;
                }
			
                lP.ryRevType = 1;
                lP.ry = 0f;
  				
                lP.isCheckByColliderTrigger = true;
                
                labObj.linkToPropertys.Add(lP);
            }

            //制作可以跟随其它物体的连接桥
            {
                Lab3D.LinkToProperty lP = new Lab3D.LinkToProperty();
				
                lP.linkType = "LinkTube";
                lP.linkNameSW = "Link";
                lP.position = gameObject.transform.position;
			
                lP.xRevType = 1;
                lP.yRevType = 1;
                lP.zRevType = 1;

                lP.rangeMin = new Vector3(0f, 0f, 0f);
  				
                lP.isCheckByColliderTrigger = false;
                
                labObj.linkToPropertys.Add(lP);
            }

            Lab3D.AddTCBoxA(labObj, "linkCenter");

            // intDates[0] holds the requested z angle; Update applies only 0, -45 and -95 and
            // keeps Link2 enabled only at 0 or 180.
            labObj.intDates.Add(0);

            labObj.isMenuEnable = true;

            labObj.labMenu = new LabMenu();
            // Menu offset scales with the body's x factor, e.g. 30 units at factor 1 and 60 at
            // factor 2.
            labObj.labMenu.menuPosition = new Vector3(30 * initMeshScaleX, 30 * initMeshScaleX, 0); 
            
            // Ten slots are allocated but only 0 to 8 are filled; Update recomputes slots 0 to 2
            // when auto control is on.
            labObj.labMenu.iCount = 10;
            labObj.labMenu.strMenu = new string[10];
            labObj.labMenu.iMenuState = new int[10];
            
            labObj.labMenu.strMenu[0] = "0";
            labObj.labMenu.iMenuState[0] = 1;
            
            labObj.labMenu.strMenu[1] = "1";
            labObj.labMenu.iMenuState[1] = 1;
            
            labObj.labMenu.strMenu[2] = "2";
            labObj.labMenu.iMenuState[2] = 1;
            
            labObj.labMenu.strMenu[3] = "3";
            labObj.labMenu.iMenuState[3] = 2;
            
            labObj.labMenu.strMenu[4] = "4";
            labObj.labMenu.iMenuState[4] = 2;
            
            labObj.labMenu.strMenu[5] = "5";
            labObj.labMenu.iMenuState[5] = 1;
            
            labObj.labMenu.strMenu[6] = "6";
            labObj.labMenu.iMenuState[6] = 2;
            
            labObj.labMenu.strMenu[7] = "7";
            labObj.labMenu.iMenuState[7] = 1;
            
            labObj.labMenu.strMenu[8] = "8";
            labObj.labMenu.iMenuState[8] = 2;
			
			labObj.settingDialogName = "dt_setting_glassBottle";
			
			//添加到仪器对象集合中
			Lab3D.labObjs.Add(labObj);
            
        }
	}
	
	// Use this for initialization
	void Start ()
    {
        // Runs after Awake, so labObj already exists; the steam system starts stopped and is
        // driven later by DrawZhengQi.
        psParticleSteam.Stop();

        {
            #region initialize LabRongQi

            // HRStep rows pair a height in column 0 (scaled by the y factor) with a width in
            // column 1 (scaled by the x factor); heights rise from 0.002 to 0.1991 while widths
            // rise from 0.0031 to 0.0113, and the last two rows share that width.
            labObj.labRongQi.HRCount = 10;

            labObj.labRongQi.degStep = 3;

            labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];

            labObj.labRongQi.HRStep[0, 0] = 0.002f * initMeshScaleY;
            labObj.labRongQi.HRStep[0, 1] = 0.0031f * initMeshScaleX;

            labObj.labRongQi.HRStep[1, 0] = 0.003f * initMeshScaleY;
            labObj.labRongQi.HRStep[1, 1] = 0.0062f * initMeshScaleX;

            labObj.labRongQi.HRStep[2, 0] = 0.004f * initMeshScaleY;
            labObj.labRongQi.HRStep[2, 1] = 0.0075f * initMeshScaleX;

            labObj.labRongQi.HRStep[3, 0] = 0.005f * initMeshScaleY;
            labObj.labRongQi.HRStep[3, 1] = 0.0085f * initMeshScaleX;

            labObj.labRongQi.HRStep[4, 0] = 0.006f * initMeshScaleY;
            labObj.labRongQi.HRStep[4, 1] = 0.00935f * initMeshScaleX;

            labObj.labRongQi.HRStep[5, 0] = 0.007f * initMeshScaleY;
            labObj.labRongQi.HRStep[5, 1] = 0.01f * initMeshScaleX;

            labObj.labRongQi.HRStep[6, 0] = 0.008f * initMeshScaleY;
            labObj.labRongQi.HRStep[6, 1] = 0.0106f * initMeshScaleX;

            labObj.labRongQi.HRStep[7, 0] = 0.009f * initMeshScaleY;
            labObj.labRongQi.HRStep[7, 1] = 0.0111f * initMeshScaleX;

            labObj.labRongQi.HRStep[8, 0] = 0.010f * initMeshScaleY; 
            labObj.labRongQi.HRStep[8, 1] = 0.0113f * initMeshScaleX; 

            labObj.labRongQi.HRStep[9, 0] = 0.1991f * initMeshScaleY;
            labObj.labRongQi.HRStep[9, 1] = 0.0113f * initMeshScaleX;

            // Called as soon as the HR table is filled and before the HV, QD and solid tables
            // exist.
            labObj.labRongQi.CreatInitMesh(true, true, true);

            // Two-point height-to-volume table: 0 at height 0.002 and 98 × initmlScale at 0.198,
            // e.g. 98 for the 98ml size and about 50.2 for 50ml.
            labObj.labRongQi.HVCount = 2;

            labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];

            labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScaleY;
            labObj.labRongQi.HVStep[0, 1] = 0;

            labObj.labRongQi.HVStep[1, 0] = 0.198f * initMeshScaleY;
            labObj.labRongQi.HVStep[1, 1] = 98f * initmlScale;

            labObj.labRongQi.QDCount = 6;

            // Column 0 falls from 90 to 30 while column 1 rises from 0 to 98 × initmlScale; column
            // 2 is 0 in all six rows.
            labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
            labObj.labRongQi.QDStep[0, 0] = 90;
            labObj.labRongQi.QDStep[0, 1] = 0; 
            labObj.labRongQi.QDStep[0, 2] = 0;

            labObj.labRongQi.QDStep[1, 0] = 85;
            labObj.labRongQi.QDStep[1, 1] = 30f * initmlScale; 
            labObj.labRongQi.QDStep[1, 2] = 0;

            labObj.labRongQi.QDStep[2, 0] = 80;
            labObj.labRongQi.QDStep[2, 1] = 60f * initmlScale; 
            labObj.labRongQi.QDStep[2, 2] = 0;

            labObj.labRongQi.QDStep[3, 0] = 75;
            labObj.labRongQi.QDStep[3, 1] = 80f * initmlScale; 
            labObj.labRongQi.QDStep[3, 2] = 0;

            labObj.labRongQi.QDStep[4, 0] = 70;
            labObj.labRongQi.QDStep[4, 1] = 90f * initmlScale; 
            labObj.labRongQi.QDStep[4, 2] = 0;

            labObj.labRongQi.QDStep[5, 0] = 30;
            labObj.labRongQi.QDStep[5, 1] = 98f * initmlScale; 
            labObj.labRongQi.QDStep[5, 2] = 0;

            labObj.labRongQi.QDSolidCount = 3;
            labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];

            // Symmetric about the middle row: ±95.1 paired with ∓0.0115 scaled by the x factor.
            labObj.labRongQi.QDSolidStep[0, 0] = -95.1f;
            labObj.labRongQi.QDSolidStep[0, 1] = 0.0115f * initMeshScaleX;

            labObj.labRongQi.QDSolidStep[1, 0] = 0f;
            labObj.labRongQi.QDSolidStep[1, 1] = 0f;

            labObj.labRongQi.QDSolidStep[2, 0] = 95.1f;
            labObj.labRongQi.QDSolidStep[2, 1] = -0.0115f * initMeshScaleX;

			// Its y value, 0.1991 scaled, is halved in Update to find the rotation pivot.
			labObj.labRongQi.qingDaoPoint = new Vector2(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);

            labObj.labRongQi.yBottomQD = 0.002f * initMeshScaleY;

            labObj.labRongQi.maxHeightQD = 0.25f * initMeshScaleX;

            labObj.labRongQi.SQXb2 = 0.2f;

            labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScaleY, 0);
            labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.1988f * initMeshScaleY, 0);
			
            labObj.labRongQi.daoGuanAxisR = 0.009f * initMeshScaleX;

            // Maximum volume comes from the last HVStep row times 0.000001, e.g. 98 × 0.000001 =
            // 9.8e-5 for the 98ml size, so it must follow the HVStep fill.
            labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;

            LabRongQi.initGasDX(labObj.chemContainer);

			#endregion

            {
                // Each block stores the system with its emission and shape modules, stops it and
                // sets a base position; the Type B QiPao system goes to the liquid slot and Type A
                // to the solid slot.
                labObj.labRongQi.emLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>().emission;  
                labObj.labRongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();  

				labObj.labRongQi.shapeLiquidQiPao = labObj.labRongQi.psLiquidQiPao.shape;
                labObj.labRongQi.psLiquidQiPao.Stop();

                labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.001f, 0);
            }
            
            {
                labObj.labRongQi.emSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>().emission;  
				labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();  
				
				labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
		        labObj.labRongQi.psSolidQiPao.Stop();

				labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.001f, 0);
            }
            
            {             
				// Both ChenDian systems get a base height of 0.01, above the 0.001 used for the
				// QiPao systems.
				labObj.labRongQi.emChenDianTypeA = gmePSChenDianTypeA.GetComponent<ParticleSystem>().emission;             
                labObj.labRongQi.psChenDianTypeA = gmePSChenDianTypeA.GetComponent<ParticleSystem>();             

				labObj.labRongQi.shapeChenDianTypeA = labObj.labRongQi.psChenDianTypeA.shape;
                labObj.labRongQi.psChenDianTypeA.Stop();

				labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0, 0.01f, 0);
            }
            
            {              
                labObj.labRongQi.emChenDianTypeB = gmePSChenDianTypeB.GetComponent<ParticleSystem>().emission;             
                labObj.labRongQi.psChenDianTypeB = gmePSChenDianTypeB.GetComponent<ParticleSystem>();   

				labObj.labRongQi.shapeChenDianTypeB = labObj.labRongQi.psChenDianTypeB.shape;
                labObj.labRongQi.psChenDianTypeB.Stop();

				labObj.labRongQi.psChenDianTypeBPosition = new Vector3(0, 0.01f, 0);
            }

			// Re-applies the pose captured in Awake: rotation is reset to identity, then turned by
			// the stored Euler angles.
			labObj.gmeObj.transform.position = labObj.position0;
			labObj.gmeObj.transform.rotation = Quaternion.identity;
			labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
			labObj.gmeObj.transform.localScale = labObj.scale0;

			if(labObj.isRigidbody)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
			}

			// Clamps to the Awake limits before the link anchors are first recorded.
			Lab3D.FixPosition(labObj);
			Lab3D.FixVelocity(labObj);
			
			UpdateLinkByPropertys();
			
			UpdateLinkToPropertys();

			// Running Update once here gives the first frame its isMiFeng, menu, rotation and
			// drawing state before Unity's own Update calls begin.
			Update();
		}
	}
	
	/// <summary>
	/// Only colliders on the ColliderRigidbody layer are tracked; entering twice adds the object
	/// twice.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.layer == LayerMask.NameToLayer("ColliderRigidbody"))
		{
			labObj.gmeLinkByColliders.Add(other.gameObject); 
		}
	}

	/// <summary>
	/// Removes only the first matching entry, so each exit cancels one earlier enter.
	/// </summary>
	void OnTriggerExit(Collider other)
	{
		for(int i = 0; i < labObj.gmeLinkByColliders.Count; i++)
		{
			if(other.gameObject.layer == LayerMask.NameToLayer("ColliderRigidbody"))
			{
				if(labObj.gmeLinkByColliders[i] == other.gameObject)
				{
					labObj.gmeLinkByColliders.RemoveAt(i);
					return; 
				}
			}
		}
	}
	
	/// <summary>
	/// Runs after every Update in the frame, so the four systems are passed with the state set
	/// there; the last argument is 0 for both QiPao systems, 1 for ChenDian A and 2 for ChenDian B.
	/// </summary>
	void LateUpdate ()
	{
		LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao,labObj,gmePSQiPaoTypeA.transform.localPosition,0);            
		LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao,labObj,gmePSQiPaoTypeB.transform.localPosition,0);            
		LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA,labObj, gmePSChenDianTypeA.transform.localPosition,1);            
		LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeB,labObj, gmePSChenDianTypeB.transform.localPosition,2);            
	}
	
	
	void Update ()
	{
		// isMiFeng is reset every frame and set again only while a cap stays at the anchor.
		labObj.chemContainer.isMiFeng = false;

		// Only the first linked-by record that resolves to an object named cap… that is itself
		// linked by something gets checked; the loop breaks after it whether or not the cap is
		// within 0.001.
		for(int i = 0; i < labObj.linkedBys.Count; i++)
		{
			LabObject lB = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);

			if(lB == null)continue;
			if(!lB.name.StartsWith("cap"))continue;
			if(lB.linkedBys.Count <= 0)continue;

			if (Vector3.Distance(linkByCenterShiGuanKou.transform.position, lB.gmeObj.transform.position) < 0.001f)
			{
				labObj.chemContainer.isMiFeng = true;
			}

			break;
		}

		// A slot set to -1 is left alone. Otherwise slot 0 is 1 only when isMiFeng, isQingDao and
		// isDaoZhi are all false, nothing links into the object, and it is free or held by a
		// single Link1; slot 1 is 1 only during isQingDao or isDaoZhi; slot 2 repeats the link
		// condition of slot 0.
		if (labObj.isMenuEnable && labObj.isMenuAutoControl)
		{
			if (labObj.labMenu.iMenuState[0] != -1)
			{
				labObj.labMenu.iMenuState[0] = 1;

				if (labObj.chemContainer.isMiFeng) labObj.labMenu.iMenuState[0] = 0;
				if (labObj.labRongQi.isQingDao) labObj.labMenu.iMenuState[0] = 0;
				if (labObj.labRongQi.isDaoZhi) labObj.labMenu.iMenuState[0] = 0;
				if (labObj.linkedBys.Count > 0) labObj.labMenu.iMenuState[0] = 0;
				if (labObj.linkedTos.Count > 1) labObj.labMenu.iMenuState[0] = 0;
				if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "Link1") labObj.labMenu.iMenuState[0] = 0;
			}

			if (labObj.labMenu.iMenuState[1] != -1)
			{
				labObj.labMenu.iMenuState[1] = 1;

				if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao) labObj.labMenu.iMenuState[1] = 0;
			}

			if (labObj.labMenu.iMenuState[2] != -1)
			{
				labObj.labMenu.iMenuState[2] = 1;

				if (labObj.linkedTos.Count > 1) labObj.labMenu.iMenuState[2] = 0;
				if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "Link1") labObj.labMenu.iMenuState[2] = 0;
			}
		}

		// forceDeg is parked at 180 during isQingDao, so once it ends the difference check below
		// fires again and re-applies the chosen angle.
		if (labObj.labRongQi.isQingDao)
		{
			labObj.labRongQi.isForceDeg = false;
			labObj.labRongQi.forceDeg = 180f;
		}
		else if (!labObj.labRongQi.isZhenDang)
		{
			// Only 0, -45 and -95 are applied, and only when forceDeg is more than 1 degree off.
			// Example: intDates[0] = -45 with forceDeg 0 rotates once and sets forceDeg to -45;
			// next frame the difference is 0 and nothing happens.
			int deg = labObj.intDates[0];

			if ((deg == 0 || deg == -45 || deg == -95) && Mathf.Abs(labObj.labRongQi.forceDeg - deg) > 1)
			{
				labObj.labRongQi.isForceDeg = true;

				labObj.labRongQi.forceDeg = labObj.intDates[0];

				// Pivot at half the height of qingDaoPoint in local space. The object is swung
				// back by its current z angle about that point, its rotation zeroed, then swung to
				// the target, so it turns about the pivot rather than its origin.
				Vector3 tC = new Vector3(0, labObj.labRongQi.qingDaoPoint.y / 2f, 0);
				Vector3 c = gameObject.transform.TransformPoint(tC);

				labObj.gmeObj.transform.RotateAround(c, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
				labObj.gmeObj.transform.rotation = Quaternion.identity;
				labObj.gmeObj.transform.RotateAround(c, Vector3.forward, labObj.intDates[0]);
			}
		}

		// While held at -95 with nothing linked into the anchor, the liquid is cleared every
		// frame.
		if (!labObj.labRongQi.isQingDao && labObj.labRongQi.forceDeg == -95f && labObj.linkedBys.Count == 0)
		{
			labObj.chemContainer.ClearLiquid();
		}

		// Drawing order: contents, QiPao, ChenDian, then steam, which is stopped instead while
		// isMiFeng is set.
		labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);

		labObj.labRongQi.DrawQiPao(labObj,ref gmePSQiPaoTypeA,ref gmePSQiPaoTypeB);

		labObj.labRongQi.DrawChenDian(labObj,ref gmePSChenDianTypeA,ref gmePSChenDianTypeB);

		if (labObj.chemContainer.isMiFeng)
		{
			psParticleSteam.Stop();
		}
		else
		{
			labObj.labRongQi.DrawZhengQi(psParticleSteam);
		}

		labObj.labRongQi.DealQingDao(labObj, 0f);

		labObj.labRongQi.DealYiChu(labObj);

		// While this object is on the ColliderRigidbody layer and the mouse is down, it is frozen:
		// no gravity, asleep, zero velocity. Otherwise the labObj flags are restored and only
		// vertical velocity survives, so it cannot drift on x or z.
		if (gameObject.layer == LayerMask.NameToLayer("ColliderRigidbody") && Lab3D.mouseState == MouseState.DOWN)
		{
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
			}
		}
		else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
			labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
			labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
		}

		if (Lab3D.isAlwaysShowShadow || gameObject.layer == LayerMask.NameToLayer("ColliderRigidbody"))
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		}
		else
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		}

		// A shake starts only when nothing links into the object and it is free or held by a
		// single Link1; otherwise the request is dropped at once.
		if (labObj.labRongQi.isZhenDang && !isShaking)
		{
			bool canShake = labObj.linkedBys.Count == 0 && (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "Link1"));

			if (canShake)
			{
				backupPosition = gameObject.transform.position;
				backupeulerAngles = gameObject.transform.eulerAngles;

				// Pivot height comes from the size code, e.g. 20ml gives 20 × 0.0075 = 0.15 above
				// the object and 06ml gives 0.045.
				Vector3 tC = new Vector3(0, float.Parse(mlType.Substring(0,2))*0.0075f, 0);

				Vector3 c = gameObject.transform.position + tC;

				gmeShake = Instantiate(Resources.Load("fenMoChenDianQiDongShouFu"), c, Quaternion.identity) as GameObject;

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

		if (isShaking)
		{
			// This block also runs in the frame the shake starts; once lifeTimeZD has passed, the
			// saved pose is restored and the pivot destroyed.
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
				// Each frame the object is parented to the pivot, the pivot is turned, the
				// object's local rotation is zeroed to line it up with the pivot, then it is
				// unparented keeping the new world pose, so it swings about the pivot point.
				gameObject.transform.parent = gmeShake.transform;

				// currentRadZD ping-pongs between minRadZD and maxRadZD at speedZD per second; on
				// reaching a bound the direction flips and the same frame steps back. Example:
				// speedZD 100 with deltaTime 0.02 moves 2 per frame. Values above 180 are negated
				// first.
				if (labObj.labRongQi.boolZD)
				{
					if (labObj.labRongQi.currentRadZD > 180)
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
					//目前角度值比最小角度大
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

				gmeShake.transform.eulerAngles = new Vector3(0f,0f,labObj.labRongQi.currentRadZD);

				gameObject.transform.localEulerAngles = new Vector3(0f,0f,0f);

				gameObject.transform.parent = null;
			}
		}

		// During isQingDao or isZhenDang the LinkBy slot and every non-Link1 LinkTo entry are
		// disabled; otherwise all are enabled again.
		if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
		{
			foreach (Lab3D.LinkByProperty lP in labObj.linkByPropertys)
			{
				lP.isEnable = false;
			}

			foreach (Lab3D.LinkToProperty lP in labObj.linkToPropertys)
			{
				if (lP.linkType != "Link1")
				{
					lP.isEnable = false;
				}
			}
		}
		else
		{
			foreach (Lab3D.LinkByProperty lP in labObj.linkByPropertys)
			{
				lP.isEnable = true;
			}

			foreach (Lab3D.LinkToProperty lP in labObj.linkToPropertys)
			{
				lP.isEnable = true;
			}
		}

		// Entry 0 (Link2) is also disabled whenever the requested angle is neither 0 nor 180.
		if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
		{
			labObj.linkToPropertys[0].isEnable = false;
		}

		// Anchors are refreshed, links resolved, the object snapped and clamped, then anchors
		// refreshed again so the stored positions match this frame's final pose.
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
	/// Entry 0 is the LinkBy slot added in Awake; the update is skipped if the anchor child was not
	/// found.
	/// </summary>
	public void UpdateLinkByPropertys()
	{
        if (linkByCenterShiGuanKou != null)
        {
            labObj.linkByPropertys[0].position = linkByCenterShiGuanKou.transform.position;
        }
    }
    
    
    /// <summary>
    /// Entries 0, 1 and 3 follow linkCenter; entry 2, the LinkTube one, follows the object's own
    /// origin.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        labObj.linkToPropertys[0].position = linkToCenter.transform.position;
        labObj.linkToPropertys[1].position = linkToCenter.transform.position;
        labObj.linkToPropertys[2].position = gameObject.transform.position;
        labObj.linkToPropertys[3].position = linkToCenter.transform.position;
    }
	

    /// <summary>
    /// Does nothing while this object is on the ColliderRigidbody layer with the mouse down, so
    /// dragging is not overridden.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (gameObject.layer == LayerMask.NameToLayer("ColliderRigidbody") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }

        // Every non-Link1 link makes the body kinematic. For most types linkCenter is placed at
        // the anchor plus relativePosition: with the anchor at (0,1,0), relativePosition
        // (0,0.02,0) and linkCenter at local (0,0.1,0) on an unrotated, unscaled object, the
        // origin goes to (0,0.92,0).
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != "Link1")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

                if (linkedTo.linkType != "LinkTube")
                {
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition - gameObject.transform.TransformVector(linkToCenter.transform.localPosition);                
                }
                else if (this.transform.localEulerAngles.z != 0)
                {
                    this.transform.localEulerAngles = new Vector3(0f,0f,0f);
                }
                else
                {
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;                        
                }
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("ColliderRigidbody") || labObj.linkedTos.Count == 1)
            {
                if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
                { 
                    GameObject gmeLink = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                    
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLink.transform.position.z);                        
                }
            }
        }
	}

}
