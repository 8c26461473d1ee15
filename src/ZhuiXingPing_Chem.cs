/*
 * Sets up and runs one container object in the 3D lab, whose variant is picked from the GameObject
 * name prefix (Beaker, Erlenmeyer, ErlenmeyerValve or ZhuiXingPing). Awake renames the object with
 * the shared Lab3D counter and builds a LabObjectChem with position limits, link slots and an
 * eight-entry menu, then registers it in Lab3D.labObjs. Start fills the labRongQi shape, volume
 * and pouring tables, scaled from the body mesh size and the capacity, and hands over the child
 * particle systems. Each Update decides whether the container is sealed, redraws its contents,
 * recomputes mass, switches the Rigidbody between dragged and resting states and refreshes link
 * positions around Lab3D.UpdateLinkTos. LateUpdate then hands each particle system to
 * LabRongQi.PSXiuZheng.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class ZhuiXingPing_Chem : MonoBehaviour {
	GameObject gmeObjMain;
	GameObject gmeBody;
	GameObject gmeTextNoraml;
	GameObject gmePointText;
	GameObject linkByCenter;
	GameObject gmeLiquidMesh;

	/// <summary>
	/// Scale factors taken from the body's x scale in Awake; every geometry table in Start is
	/// multiplied by one of them, so a prefab scaled up or down gets proportionally larger or
	/// smaller tables. Example: if the body's x scale equals the divisor, the factor is 1 and the
	/// table values apply as written.
	/// </summary>
	float initMeshScale;
	float initOtherScale;

	GameObject gmeGasMesh;
	GameObject gmeSolidMesh;
	GameObject gmeSolidMeshFenMo;
	/// <summary>
	/// Ten slots, filled in Awake from the children SolidMeshKeLi0 through SolidMeshKeLi9, and
	/// passed by ref to labRongQi.DrawAll each frame.
	/// </summary>
	GameObject[] gmeSolidMeshKeLi = new GameObject[10];

	GameObject gmePSQiPaoTypeA;
	GameObject gmePSQiPaoTypeB;
	/// <summary>
	/// Public, so it is set on the component rather than looked up by child name; it is stopped in
	/// Start and again every frame while the container is sealed.
	/// </summary>
	public ParticleSystem psParticleSteam;
	GameObject gmePSChenDianTypeA;
	GameObject gmePSChenDianTypeB;

	LabObjectChem labObj;
	/// <summary>
	/// Capacity string chosen from the name prefix; it selects the prefab settings in Awake and is
	/// parsed as a number in Start to scale the volume tables.
	/// </summary>
	string mlType;
	/// <summary>
	/// Horizontal inset from the desktop bounds, so the object's origin stays at least this far
	/// inside the edges in x and z.
	/// </summary>
	float halfR;


	void Awake () {
		gmeObjMain=this.gameObject;

        // Children are found by name prefix, so these lookups depend on the prefab's child naming.
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Volume");

        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "PSQiPaoTypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "PSQiPaoTypeB");
        gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "PSChenDianTypeA");
        gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "PSChenDianTypeB");

        gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "PointText");

        linkByCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LinkByCenter");

        // ErlenmeyerValve also starts with Erlenmeyer, which is why the Erlenmeyer branch excludes
        // it explicitly; reordering these checks would misclassify valved objects. If no prefix
        // matches, mlType stays null and the name and counter are left unchanged.
        if (gmeObjMain.name.StartsWith("Beaker"))
        {
            mlType = "500";
            // Post-increment: the current counter value goes into the name and the shared counter
            // then advances for the next object. Example: counter 7 gives Beaker_7 and leaves the
            // counter at 8.
            gmeObjMain.name = "Beaker_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("Erlenmeyer") && !gmeObjMain.name.StartsWith("ErlenmeyerValve"))
        {
            mlType = "100";
            gmeObjMain.name = "Erlenmeyer_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("ErlenmeyerValve"))
        {
            mlType = "250";
            gmeObjMain.name = "ErlenmeyerValve_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("ZhuiXingPing"))
        {
            mlType = "1000";
            gmeObjMain.name = "ZhuiXingPing_" + Lab3D.ObjNameNO++;
        }

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LiquidMesh");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GasMesh");

        initMeshScale = gmeBody.transform.localScale.x / 2.751778f;
        initOtherScale=gmeBody.transform.localScale.x/ 4.70577f;

        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshFenMo");
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshKeLi" + i);
        }

        labObj = new LabObjectChem();

        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        // The counter was already advanced when the name was set, so subtracting 1 gives back the
        // number used in that name.
        labObj.showName = "锥形瓶" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";

        // A null or unknown mlType falls to the default branch, which only logs; prefabName and
        // type stay unset and halfR keeps its default of zero.
        switch (mlType)
        {
            case "500":
                labObj.prefabName = "ZhuiXingPing_Chem500";
                labObj.type = "Beaker";
                halfR = 0.03f;
                break;
            case "100":
                labObj.prefabName = "ZhuiXingPing_Chem100";
                labObj.type = "Erlenmeyer";
                halfR = 0.034f;
                break;
            case "250":
                labObj.prefabName = "ZhuiXingPing_Chem250";
                labObj.type = "ErlenmeyerValve";
                halfR = 0.04f;
                break;
            case "1000":
                labObj.prefabName = "ZhuiXingPing_Chem1000";
                labObj.type = "ZhuiXingPing";
                halfR = 0.05f;
                break;
            default:
                Debug.LogError("ZhuiXingPing_Chem: unknown mlType");
                break;
        }

        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;

        labObj.isRigidbody = true;
        labObj.isUseGravity = true;
        labObj.isKinematic = false;

        // Base mass is read from the prefab's Rigidbody; Update later rebuilds labObj.mass each
        // frame from this Rigidbody plus contents and linked objects.
        labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // The x and z bounds are pulled in by halfR on each side while y is left as is. Example:
        // desktopMin.x of -0.5 with halfR 0.05 (the 1000 variant) gives a minimum x of -0.45.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR,
                                  Lab3D.labScene.desktopMin.y,
                                  Lab3D.labScene.desktopMin.z + halfR);

        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR,
                                  Lab3D.labScene.desktopMax.y,
                                  Lab3D.labScene.desktopMax.z - halfR);

        // Rotation limit types: x and y use type 1 and z uses type 0, with a zero minimum
        // rotation.
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;

        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        {
            // The single LinkByProperty is a JZBox slot taking at most one link, with a box range
            // of plus or minus 0.03 in x and z and 0.05 in y; UpdateLinkByPropertys keeps its
            // position on the LinkByCenter child and relies on it being at index 0.
            Lab3D.LinkByProperty tempLink = new Lab3D.LinkByProperty();
            tempLink.linkType = "JZBox";
            tempLink.linkNameSW = "LinkByCenter";
            tempLink.maxLinkCount = 1;
            tempLink.rangeMin.x = -0.03f;
            tempLink.rangeMax.x = 0.03f;

            tempLink.rangeMin.y = -0.05f;
            tempLink.rangeMax.y = 0.05f;

            tempLink.rangeMin.z = -0.03f;
            tempLink.rangeMax.z = 0.03f;
            labObj.linkByPropertys.Add(tempLink);
        }

        {
            // Each LinkToProperty below is tied to the TCBoxA switch name and starts at the
            // origin; UpdateLinkToPropertys overwrites every position with the object's current
            // position each frame.
            Lab3D.LinkToProperty tempLink = new Lab3D.LinkToProperty();
            tempLink.linkType = "TC";
            tempLink.linkNameSW = "TCBoxA";
            tempLink.position = new Vector3(0, 0, 0);

            tempLink.xRevType = 1;
            tempLink.rangeMin.x = 0;
            tempLink.yRevType = 1;
            tempLink.rangeMin.y = 0;
            tempLink.zRevType = 1;
            tempLink.rangeMin.z = 0;

            labObj.linkToPropertys.Add(tempLink);
        }

        {
            Lab3D.LinkToProperty tempLink = new Lab3D.LinkToProperty();
            tempLink.linkType = "JZEnable";
            tempLink.linkNameSW = "TCBoxA";
            tempLink.position = new Vector3(0, 0, 0);

            tempLink.yRevType = 1;
            tempLink.ryRevType = 1;
            tempLink.rangeMin.y = 0;

            // Only the 500 variant gets the larger ry of 0.02; all other variants use 0.01.
            if (mlType == "500")
            {
                tempLink.ry = 0.02f;
            }
            else
            {
                tempLink.ry = 0.01f;
            }

            labObj.linkToPropertys.Add(tempLink);
        }

        {
            Lab3D.LinkToProperty tempLink = new Lab3D.LinkToProperty();
            tempLink.linkType = "JZEnableA";
            tempLink.linkNameSW = "TCBoxA";
            tempLink.position = new Vector3(0, 0, 0);

            tempLink.yRevType = 1;
            tempLink.rangeMin.y = 0;

            labObj.linkToPropertys.Add(tempLink);
        }

        {
            Lab3D.LinkToProperty tempLink = new Lab3D.LinkToProperty();
            tempLink.linkType = "JZEnableB";
            tempLink.linkNameSW = "TCBoxA";
            tempLink.position = new Vector3(0, 0, 0);

            tempLink.xRevType = 1;
            tempLink.rangeMin.x = 0;
            tempLink.yRevType = 1;
            tempLink.rangeMin.y = 0;
            tempLink.zRevType = 1;
            tempLink.rangeMin.z = 0;

            labObj.linkToPropertys.Add(tempLink);
        }

        {
            Lab3D.LinkToProperty tempLink = new Lab3D.LinkToProperty();
            tempLink.linkType = "JZEnableC";
            tempLink.linkNameSW = "TCBoxA";
            tempLink.position = new Vector3(0, 0, 0);

            tempLink.xRevType = 1;
            tempLink.rangeMin.x = 0;
            tempLink.yRevType = 1;
            tempLink.rangeMin.y = 0;
            tempLink.zRevType = 1;
            tempLink.rangeMin.z = 0;

            labObj.linkToPropertys.Add(tempLink);
        }

        {
            Lab3D.LinkToProperty tempLink = new Lab3D.LinkToProperty();
            tempLink.linkType = "JZEnableD";
            tempLink.linkNameSW = "TCBoxA";
            tempLink.position = new Vector3(0, 0, 0);

            tempLink.xRevType = 1;
            tempLink.rangeMin.x = 0;
            tempLink.yRevType = 1;
            tempLink.rangeMin.y = 0;
            tempLink.zRevType = 1;
            tempLink.rangeMin.z = 0;

            labObj.linkToPropertys.Add(tempLink);
        }

        {
            Lab3D.LinkToProperty tempLink = new Lab3D.LinkToProperty();
            tempLink.linkType = "JZEnableE";
            tempLink.linkNameSW = "TCBoxA";
            tempLink.position = new Vector3(0, 0, 0);

            tempLink.yRevType = 1;
            tempLink.rangeMin.y = 0;

            labObj.linkToPropertys.Add(tempLink);
        }

        // Called once every link slot above has been added to labObj.
        Lab3D.AddTCBoxA(labObj, "TCBoxA");

        labObj.isMenuEnable = true;

        labObj.labMenu = new LabMenu();

        // The menu offset grows with the body scale, so larger prefabs place their menu further
        // out.
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);

        labObj.labMenu.iCount = 8;

        labObj.labMenu.strMenu = new string[8];

        labObj.labMenu.iMenuState = new int[8];

        // States of 1 and -1 are assigned here; when auto control is on, Update recomputes entries
        // 0 and 1 each frame unless their state is -1, and leaves the others as set here.
        labObj.labMenu.strMenu[0] = "关闭倒置";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "关闭清倒";
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "中心十字架";
        labObj.labMenu.iMenuState[2] = -1;
        labObj.labMenu.strMenu[3] = "互动模拟水滴";
        labObj.labMenu.iMenuState[3] = -1;
        labObj.labMenu.strMenu[4] = "互动模拟容器壁";
        labObj.labMenu.iMenuState[4] = -1;
        labObj.labMenu.strMenu[5] = "撤销操作";
        labObj.labMenu.iMenuState[5] = -1;
        labObj.labMenu.strMenu[6] = "暂停/开始";
        labObj.labMenu.iMenuState[6] = 1;
        labObj.labMenu.strMenu[7] = "清除药剂";
        labObj.labMenu.iMenuState[7] = -1;

        labObj.settingDialogName = "ZhuiXingPing_ChemDialog";

        // Registration makes this object visible to the Lab3D lookups used in Update, such as
        // FindLabObjectByGuid on linked objects.
        Lab3D.labObjs.Add(labObj);
    }




        /// <summary>
        /// Runs after Awake, so labObj, mlType and both scale factors already exist when the tables
        /// are built from them.
        /// </summary>
        void Start () {
            psParticleSteam.Stop();

            // Nine rows of pairs scaled by initMeshScale; the first column rises from 0.002 to
            // 0.1005, and the table is complete before CreatInitMesh is called on the next step.
            labObj.labRongQi.HRCount = 9;
            labObj.labRongQi.degStep = 3f;
            labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];

            labObj.labRongQi.HRStep[0, 0] = 0.002f * initMeshScale;
            labObj.labRongQi.HRStep[0, 1] = 0.0241f * initMeshScale;

            labObj.labRongQi.HRStep[1, 0] = 0.004f * initMeshScale;
            labObj.labRongQi.HRStep[1, 1] = 0.0272f * initMeshScale;

            labObj.labRongQi.HRStep[2, 0] = 0.006f * initMeshScale;
            labObj.labRongQi.HRStep[2, 1] = 0.0286f * initMeshScale;

            labObj.labRongQi.HRStep[3, 0] = 0.008f * initMeshScale;
            labObj.labRongQi.HRStep[3, 1] = 0.0298f * initMeshScale;

            labObj.labRongQi.HRStep[4, 0] = 0.01f * initMeshScale;
            labObj.labRongQi.HRStep[4, 1] = 0.0305f * initMeshScale;

            labObj.labRongQi.HRStep[5, 0] = 0.012f * initMeshScale;
            labObj.labRongQi.HRStep[5, 1] = 0.0308f * initMeshScale;

            labObj.labRongQi.HRStep[6, 0] = 0.0783f * initMeshScale;
            labObj.labRongQi.HRStep[6, 1] = 0.011f * initMeshScale;

            labObj.labRongQi.HRStep[7, 0] = 0.095f * initMeshScale;
            labObj.labRongQi.HRStep[7, 1] = 0.011f * initMeshScale;

            labObj.labRongQi.HRStep[8, 0] = 0.1005f * initMeshScale;
            labObj.labRongQi.HRStep[8, 1] = 0.0125f * initMeshScale;

            labObj.labRongQi.CreatInitMesh(true,true,true);

            // Ten rows pairing a height with a volume; the volume column is scaled by capacity
            // over 500. Example: for mlType 100, row 8 gives 500 times 100 over 500, which is 100,
            // and row 9 gives 116. Row 0 uses initMeshScale for its height while the others use
            // initOtherScale.
            labObj.labRongQi.HVCount = 10;
            labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];

            labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
            labObj.labRongQi.HVStep[0, 1] = 0f;

            labObj.labRongQi.HVStep[1, 0] = 0.0203f * initOtherScale;
            labObj.labRongQi.HVStep[1, 1] = 100f * float.Parse(mlType) / 500;

            labObj.labRongQi.HVStep[2, 0] = 0.0372f * initOtherScale;
            labObj.labRongQi.HVStep[2, 1] = 200f * float.Parse(mlType) / 500;

            labObj.labRongQi.HVStep[3, 0] = 0.0474f * initOtherScale;
            labObj.labRongQi.HVStep[3, 1] = 250f * float.Parse(mlType) / 500;

            labObj.labRongQi.HVStep[4, 0] = 0.0603f * initOtherScale;
            labObj.labRongQi.HVStep[4, 1] = 300f * float.Parse(mlType) / 500;

            labObj.labRongQi.HVStep[5, 0] = 0.0732f * initOtherScale;
            labObj.labRongQi.HVStep[5, 1] = 350f * float.Parse(mlType) / 500;

            labObj.labRongQi.HVStep[6, 0] = 0.0889f * initOtherScale;
            labObj.labRongQi.HVStep[6, 1] = 400f * float.Parse(mlType) / 500;

            labObj.labRongQi.HVStep[7, 0] = 0.1041f * initOtherScale;
            labObj.labRongQi.HVStep[7, 1] = 450f * float.Parse(mlType) / 500;

            labObj.labRongQi.HVStep[8, 0] = 0.1232f * initOtherScale;
            labObj.labRongQi.HVStep[8, 1] = 500f * float.Parse(mlType) / 500;

            labObj.labRongQi.HVStep[9, 0] = 0.172f * initOtherScale;
            labObj.labRongQi.HVStep[9, 1] = 580f * float.Parse(mlType) / 500;

            // Seven rows whose first column falls from 105 to 30, with the second column taking
            // the same capacity-scaled volumes as HVStep and the third column all zero.
            labObj.labRongQi.QDCount = 7;
            labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];

            labObj.labRongQi.QDStep[0, 0] = 105f;
            labObj.labRongQi.QDStep[0, 1] = 0f;
            labObj.labRongQi.QDStep[0, 2] = 0;

            labObj.labRongQi.QDStep[1, 0] = 92f;
            labObj.labRongQi.QDStep[1, 1] = 100f * float.Parse(mlType) / 500;
            labObj.labRongQi.QDStep[1, 2] = 0;

            labObj.labRongQi.QDStep[2, 0] = 83.43069f;
            labObj.labRongQi.QDStep[2, 1] = 200f * float.Parse(mlType) / 500;
            labObj.labRongQi.QDStep[2, 2] = 0;

            labObj.labRongQi.QDStep[3, 0] = 76.8317f;
            labObj.labRongQi.QDStep[3, 1] = 300f * float.Parse(mlType) / 500;
            labObj.labRongQi.QDStep[3, 2] = 0;

            labObj.labRongQi.QDStep[4, 0] = 70.9f;
            labObj.labRongQi.QDStep[4, 1] = 400f * float.Parse(mlType) / 500;
            labObj.labRongQi.QDStep[4, 2] = 0;

            labObj.labRongQi.QDStep[5, 0] = 61f;
            labObj.labRongQi.QDStep[5, 1] = 500f * float.Parse(mlType) / 500;
            labObj.labRongQi.QDStep[5, 2] = 0;

            labObj.labRongQi.QDStep[6, 0] = 30f;
            labObj.labRongQi.QDStep[6, 1] = 580f * float.Parse(mlType) / 500;
            labObj.labRongQi.QDStep[6, 2] = 0;

            // Three symmetric rows: -105 maps to +0.04 scaled, 0 maps to 0, and 105 maps to -0.04
            // scaled.
            labObj.labRongQi.QDSolidCount = 3;
            labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];

            labObj.labRongQi.QDSolidStep[0, 0] = -105f;
            labObj.labRongQi.QDSolidStep[0, 1] = 0.04f * initOtherScale;

            labObj.labRongQi.QDSolidStep[1, 0] = 0f;
            labObj.labRongQi.QDSolidStep[1, 1] = 0f;

            labObj.labRongQi.QDSolidStep[2, 0] = 105f;
            labObj.labRongQi.QDSolidStep[2, 1] = -0.04f * initOtherScale;

            labObj.labRongQi.qingDaoPoint = new Vector2 (-0.0218f * initOtherScale, 0.1715f * initOtherScale);
            labObj.labRongQi.yBottomQD = 0.002f * initMeshScale;
            // 0.172 is also the top height in HVStep row 9; this limit adds a further 0.05 above
            // it.
            labObj.labRongQi.maxHeightQD = 0.172f * initOtherScale + 0.05f;
            labObj.labRongQi.daoGuanAxisMin = new Vector3 (0, 0.002f * initMeshScale, 0);
            labObj.labRongQi.daoGuanAxisMax = new Vector3 (0, 0.1719f * initOtherScale, 0);
            labObj.labRongQi.daoGuanAxisR = 0.016f * initOtherScale;

            // Maximum volume is the last HVStep volume times 1e-06. Example: mlType 1000 gives 580
            // times 1000 over 500, which is 1160, and so an fMaxV of 0.00116.
            labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;
            LabRongQi.initGasDX(labObj.chemContainer);

            labObj.labRongQi.psSolidQiPaoPosition = new Vector3 (0, 0.005f, 0);
            labObj.labRongQi.psLiquidQiPaoPosition = new Vector3 (0, 0.005f, 0);
            labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0, 0.05f, 0);

            // Each particle system's emission and shape modules are stored on labRongQi and the
            // system is stopped, so particles only appear once the Draw calls in Update start
            // them.
            labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
            labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
            labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
            labObj.labRongQi.psSolidQiPao.Stop();

            labObj.labRongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
            labObj.labRongQi.emLiquidQiPao = labObj.labRongQi.psLiquidQiPao.emission;
            labObj.labRongQi.shapeLiquidQiPao = labObj.labRongQi.psLiquidQiPao.shape;
            labObj.labRongQi.psLiquidQiPao.Stop();

            labObj.labRongQi.psChenDianTypeA = gmePSChenDianTypeA.GetComponent<ParticleSystem>();
            labObj.labRongQi.emChenDianTypeA = labObj.labRongQi.psChenDianTypeA.emission;
            labObj.labRongQi.shapeChenDianTypeA = labObj.labRongQi.psChenDianTypeA.shape;
            labObj.labRongQi.psChenDianTypeA.Stop();

            labObj.labRongQi.psChenDianTypeB = gmePSChenDianTypeB.GetComponent<ParticleSystem>();
            labObj.labRongQi.emChenDianTypeB = labObj.labRongQi.psChenDianTypeB.emission;
            labObj.labRongQi.shapeChenDianTypeB = labObj.labRongQi.psChenDianTypeB.shape;
            labObj.labRongQi.psChenDianTypeB.Stop();

            // Restores the pose captured in Awake: rotation is reset to identity before Rotate, so
            // the stored angles are applied from a neutral pose rather than added to the current
            // rotation.
            labObj.gmeObj.transform.position = labObj.position0;
            labObj.gmeObj.transform.rotation = Quaternion.identity;

            labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);

            labObj.gmeObj.transform.localScale = labObj.scale0;

            if (labObj.isRigidbody)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            }

            // Position and velocity are clamped before the link positions are first published, so
            // the links start from a position inside the limits.
            Lab3D.FixPosition(labObj);
            Lab3D.FixVelocity(labObj);

            UpdateLinkByPropertys();
            UpdateLinkToPropertys();

            // Runs one full Update pass straight away, so sealing, meshes, mass and link positions
            // are all computed by the end of Start.
            Update();
        }


	// LateUpdate is called once per frame
	void LateUpdate () 
	{
        // LateUpdate runs after every Update of the frame, so these calls see this frame's final
        // transforms. Mode 0 is passed for both QiPao systems and modes 1 and 2 for the two
        // ChenDian systems.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeB, labObj, gmePSChenDianTypeB.transform.localPosition, 2);
    }


	// Update is called once per frame
	void Update () 
	{
        Rigidbody rigidbodyForLink;
        int i;
        LabObject labObjForLink;

        // Clamping happens before anything reads the position, and again after link handling at
        // the end of the frame.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        // Sealing is recomputed from scratch every frame, so removing the covering object unseals
        // the container on the next Update.
        labObj.chemContainer.isMiFeng = false;

        for (i = 0; i < labObj.linkedBys.Count; i++)
        {
            labObjForLink = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);

            // Only an object whose origin lies within 0.001 of the LinkByCenter point counts;
            // other linked objects are skipped.
            if (!(Vector3.Distance(labObjForLink.gmeObj.transform.position, linkByCenter.transform.position) < 0.001))
                continue;

            // The first object that matches a prefix decides the result and ends the loop. A
            // Beaker seals at once; an Erlenmeyer needs at least one link of its own, an
            // ErlenmeyerValve at least two and a Stopper at least three. An object matching none
            // of these prefixes is passed over and the loop goes on.
            if (labObjForLink.name.StartsWith("Beaker"))
            {
                labObj.chemContainer.isMiFeng = true;
                break;
            }
            if (labObjForLink.name.StartsWith("Erlenmeyer") && !labObjForLink.name.StartsWith("ErlenmeyerValve"))
            {
                if (labObjForLink.linkedBys.Count > 0)
                    labObj.chemContainer.isMiFeng = true;
                break;
            }
            if (labObjForLink.name.StartsWith("ErlenmeyerValve"))
            {
                if (labObjForLink.linkedBys.Count > 1)
                    labObj.chemContainer.isMiFeng = true;
                break;
            }
            if (labObjForLink.name.StartsWith("Stopper"))
            {
                if (labObjForLink.linkedBys.Count > 2)
                    labObj.chemContainer.isMiFeng = true;
                break;
            }
        }

        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            // A state of -1 leaves entry 0 alone. Otherwise it starts at 1 and drops to 0 if any
            // one condition holds: sealed, isQingDao, isDaoZhi, or any object linked onto this
            // one.
            if (labObj.labMenu.iMenuState[0] != -1)
            {
                labObj.labMenu.iMenuState[0] = 1;

                if (labObj.chemContainer.isMiFeng)
                    labObj.labMenu.iMenuState[0] = 0;
                if (labObj.labRongQi.isQingDao)
                    labObj.labMenu.iMenuState[0] = 0;
                if (labObj.labRongQi.isDaoZhi)
                    labObj.labMenu.iMenuState[0] = 0;
                if (labObj.linkedBys.Count > 0)
                    labObj.labMenu.iMenuState[0] = 0;
            }

            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;

                // Entry 1 stays at 1 only while isDaoZhi or isQingDao is true, and is 0 otherwise.
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                    labObj.labMenu.iMenuState[1] = 0;
            }
        }

        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh,
                            ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);

        // While sealed the steam system is stopped every frame; otherwise DrawZhengQi drives it.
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

        // Mass is rebuilt from zero each frame, so totals never accumulate across frames.
        labObj.mass = 0f;

        rigidbodyForLink = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbodyForLink != null)
        {
            labObj.mass = rigidbodyForLink.mass;
        }

        // Contents add all_zhi_liang times 0.001 and subtract all_fuli. Example: Rigidbody mass
        // 0.2 and all_zhi_liang 150 give 0.35 before all_fuli is subtracted.
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            LabObject theLabObject = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);

            // An object that is being dragged (mouse down and in the Default layer) is left out,
            // so its mass is not counted while it is in the hand. Each linked object's labObj.mass
            // already includes what its own Update added.
            if (Lab3D.mouseState == MouseState.DOWN && theLabObject.gmeObj.layer == LayerMask.NameToLayer("Default"))
                continue;

            labObj.mass += theLabObject.mass;
        }

        if (gmeTextNoraml != null)
        {
            gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
        }

        // Dragging this object or an active isQingDao puts the body to sleep with gravity off and
        // zero velocity, so physics does not fight the pose being set.
        if ((gmeObjMain.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == MouseState.DOWN) || labObj.labRongQi.isQingDao)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }

            if (!Lab3D.isMouseCtrlButton && gmeTextNoraml != null)
            {
                Destroy(gmeTextNoraml);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        // Shadows are cast while the object is in the Default layer or when
        // Lab3D.isAlwaysShowShadow is set, and are switched off otherwise.
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("Default"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.Off;
        }

        // Link positions are refreshed before Lab3D.UpdateLinkTos so it works from this frame's
        // position; UpdateTransFormForLink may then move the object, which is why clamping and the
        // refresh are repeated afterwards so the published link positions match the final pose.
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
	/// Index 0 is the JZBox property added in Awake; its position follows the LinkByCenter child in
	/// world space, the same point Update uses for its 0.001 sealing test.
	/// </summary>
	public void UpdateLinkByPropertys()
	{

		labObj.linkByPropertys[0].position=linkByCenter.transform.position;
        
    }
	
	/// <summary>
	/// Every link-to slot shares the object's origin as its position, overwriting the zero vectors
	/// set in Awake.
	/// </summary>
	public void UpdateLinkToPropertys()
	{
		foreach(Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}
	
	public void UpdateTransFormForLink()
	{
		// While this object is being dragged, no link may move it.
		if (gmeObjMain.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}
		

		
		foreach(Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			GameObject linkByObject;
			
			// Any link other than JZOfficial snaps the object to the linked property's position
			// plus the stored offset. Update restored isKinematic earlier in the same frame, so it
			// is set back to true here on every frame the link remains.
			if(linkedTo.linkType !="JZOfficial")
			{
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

				labObj.gmeObj.transform.position=linkedTo.linkByProperty.position+linkedTo.relativePosition;
				continue;
			}
			
			// A JZOfficial link is handled only when the object is in the Default layer or has
			// exactly one link; then just z is aligned with the linked object, and x and y are
			// left as they are.
			if (labObj.gmeObj.layer != LayerMask.NameToLayer("Default") && labObj.linkedTos.Count != 1)
				continue;
			
			// A link whose guid no longer resolves to a registered object is skipped rather than
			// read.
			if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
				continue;

			linkByObject = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
				
			labObj.gmeObj.transform.position=new Vector3(labObj.gmeObj.transform.position.x,
			                                             labObj.gmeObj.transform.position.y,
			                                             linkByObject.transform.position.z);
        }
	}
}
