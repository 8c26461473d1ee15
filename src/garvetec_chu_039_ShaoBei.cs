/*
 * Sets up one lab container object, keeps it in step with the physics scene, and registers it with
 * the shared Lab3D registry. Awake reads a capacity from the object's own name prefix, renames the
 * object with a global counter, finds its child meshes and particle objects, and fills a
 * LabObjectChem record with limits, link slots and a menu before adding it to Lab3D.labObjs. Start
 * depends on that record: it fills the shape, volume and pouring tables scaled from the body's
 * size, caches and stops the particle systems, and restores the captured transform. Each frame,
 * Update recomputes menu states, drawing, total mass, rigidbody behaviour, shadows and link
 * positions, and LateUpdate then adjusts the particle systems.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class garvetec_chu_039_ShaoBei : MonoBehaviour
{
    private GameObject
      gmeObjMain;
    private GameObject
      gmeBody;
    private GameObject
      gmeScreen2DCenter;
    private GameObject
      gmeTextNoraml;
    private GameObject
      gmePointText; //参考点资料
    /// <summary>
    /// Body x scale divided by 0.3, so it is 1 when the body's localScale.x is 0.3 and 2 when it is
    /// 0.6. It multiplies the profile table, the bottom heights and the menu offset.
    /// </summary>
    private float initMeshScale; //试管等的body状物体mesh计算用
    /// <summary>
    /// Body x scale divided by 0.513. With localScale.x 0.3 this is about 0.585, while
    /// initMeshScale is 1. It scales the pour point, the solid pour offsets and the top heights.
    /// </summary>
    private float initOtherScale; //烧杯cone计算用

    private GameObject
      gmeQingDaoPoint;
    private GameObject
      gmeLiquidMesh;
    private GameObject
      gmeGasMesh;
    private GameObject
      gmeSolidMesh;
    private GameObject
      gmeSolidMeshFenMo;
    /// <summary>
    /// Ten slots that Awake fills from children whose names start with a suffix from 0 to 9. The
    /// whole array is handed by ref to DrawAll every frame.
    /// </summary>
    private GameObject[]
      gmeSolidMeshKeLi;
    private GameObject
      gmePSQiPaoTypeA;
    private GameObject
      gmePSQiPaoTypeB;
    /// <summary>
    /// Start calls Stop on this system with no null check, so it must be assigned before Start
    /// runs. Update then passes it to DrawZhengQi.
    /// </summary>
    public ParticleSystem psParticleSteam; //「水」、「醋酸」的水汽。
    private GameObject
      gmePSChenDianTypeA;
    private GameObject
      gmePSChenDianTypeB;

    private LabObjectChem labObj;

    /// <summary>
    /// Holds one of the five capacity strings, chosen from the name prefix. The Awake and Start
    /// switches key on it, and Start also parses it as a number to scale the pour table.
    /// </summary>
    private string mlType;
    /// <summary>
    /// Insets the desktop bounds on x and z in Awake. For example, at 100 ml the minimum x becomes
    /// desktopMin.x + 0.025.
    /// </summary>
    private float halfR; //半径的一半。

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Awake()
    {
      Rigidbody rbd;
      Lab3D.LinkByProperty linkByProperty;
      Lab3D.LinkToProperty linkToProperty;

      // This component's own object; the rename below gives it a unique name.
      gmeObjMain = this.gameObject;

      // Its localScale.x drives both scale factors, and Update sets shadow casting on its
      // Renderer, so this child has to exist.
      gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GARVETEC_液体_水");

      gmeScreen2DCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ToolTip_Screen2D_Center");

      // The four particle children found here are used twice: Start takes their ParticleSystem
      // components, and LateUpdate reads their local positions every frame.
      gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "GARVETEC_粒子_气泡A"/*固体产气泡*/);
      gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "GARVETEC_粒子_气泡B"/*液体产气泡*/);
      gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "GARVETEC_粒子_沉淀A");
      gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "GARVETEC_粒子_沉淀B");

      gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ToolTip_PointText");

      //数据
      if (gmeObjMain.name.StartsWith("GARVETEC_烧杯_100ml"))
      {
        mlType = "100";
        // Each branch appends the current counter value and then increments it. A counter of 7
        // gives a name ending in "_7" and leaves the counter at 8.
        gmeObjMain.name = "GARVETEC_烧杯_100ml_" + Lab3D.ObjNameNO++;
      }
      else if (gmeObjMain.name.StartsWith("GARVETEC_烧杯_150ml"))
      {
        mlType = "150";
        gmeObjMain.name = "GARVETEC_烧杯_150ml_" + Lab3D.ObjNameNO++;
      }
      else if (gmeObjMain.name.StartsWith("GARVETEC_烧杯_200ml"))
      {
        mlType = "200";
        gmeObjMain.name = "GARVETEC_烧杯_200ml_" + Lab3D.ObjNameNO++;
      }
      else if (gmeObjMain.name.StartsWith("GARVETEC_烧杯_250ml"))
      {
        mlType = "250";
        gmeObjMain.name = "GARVETEC_烧杯_250ml_" + Lab3D.ObjNameNO++;
      }
      else if (gmeObjMain.name.StartsWith("GARVETEC_烧杯_500ml"))
      {
        mlType = "500";
        gmeObjMain.name = "GARVETEC_烧杯_500ml_" + Lab3D.ObjNameNO++;
      }

      // Both factors are read from the body once, here, so rescaling the body after Awake does not
      // change the tables Start builds.
      initMeshScale = gmeBody.transform.localScale.x / 0.3f;
      initOtherScale = gmeBody.transform.localScale.x / 0.513f;

      // These meshes are kept in fields because Update passes them by ref to DrawAll each frame.
      gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GARVETEC_液体_去离子水");
      gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GARVETEC_气体_Nothing");
      gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GARVETEC_固体_Nothing");
      gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GARVETEC_粉末锌粒");

      // The array is only allocated when missing, but the loop always overwrites all ten slots.
      if (gmeSolidMeshKeLi == null) gmeSolidMeshKeLi = new GameObject[10];
      for (int i = 0; i < 10; i++)
      {
        gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GARVETEC_颗粒_" + i);
      }

      // Every later step reads and writes this record. Pointing chemContainer.labObj back at it
      // lets the container reach its owner.
      labObj = new LabObjectChem();
      labObj.gmeObj = gmeObjMain;
      labObj.name = gmeObjMain.name;
      // Subtracting 1 reuses the number that the rename just consumed. With the counter now at 8,
      // showName ends in 7, matching the "_7" name.
      labObj.showName = "GARVETEC_chu_039_ShaoBei" + (Lab3D.ObjNameNO - 1);
      labObj.parentName = "";
      labObj.chemContainer.labObj = labObj;

      // Sets prefab, type and halfR for each capacity. If the default branch runs, it only logs,
      // so halfR stays 0 and the position limits below use the raw desktop bounds.
      switch (mlType)
      {
        case "100":
          labObj.prefabName = "GARVETEC_chu_039_ShaoBei_100ml";
          labObj.type = "CHM烧杯39_100ml";
          halfR = 0.025f;
          break;
        case "150":
          labObj.prefabName = "GARVETEC_chu_039_ShaoBei_150ml";
          labObj.type = "CHM烧杯39_150ml";
          halfR = 0.03f;
          break;
        case "200":
          labObj.prefabName = "GARVETEC_chu_039_ShaoBei_200ml";
          labObj.type = "CHM烧杯39_200ml";
          halfR = 0.0325f;
          break;
        case "250":
          labObj.prefabName = "GARVETEC_chu_039_ShaoBei_250ml";
          labObj.type = "CHM烧杯39_250ml";
          halfR = 0.035f;
          break;
        case "500":
          labObj.prefabName = "GARVETEC_chu_039_ShaoBei_500ml";
          labObj.type = "CHM烧杯39_500ml";
          halfR = 0.0425f;
          break;
        default:
          UnityEngine.Debug.LogError("没有此名称供使用。");
          break;
      }

      // Start puts the object back to these captured values before its first frame.
      labObj.position0 = this.transform.position;
      labObj.eulerAngles0 = this.transform.eulerAngles;
      labObj.scale0 = this.transform.localScale;

      //
      labObj.isCastShadows = true;
      labObj.isSeparateXZ = true;

      // With a rigidbody, its current flags and mass are copied so that Update can restore them
      // after a drag. Without one, mass falls back to 1.
      rbd = labObj.gmeObj.GetComponent<Rigidbody>();
      if (rbd != null)
      {
        labObj.isRigidbody = true;

        labObj.isUseGravity = rbd.useGravity;
        labObj.isKinematic = rbd.isKinematic;
        labObj.mass = rbd.mass;
      }
      else
      {
        labObj.isRigidbody = false;

        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.mass = 1f; //该变量始终指当前物品自身的质量
      }

      //
      labObj.limitPXType = 2;
      labObj.limitPYType = 2;
      labObj.limitPZType = 2;
      // Shrinking x and z by halfR on both sides keeps the footprint within the desktop, while y
      // keeps the raw desktop bounds. For example, at 500 ml each side moves in by 0.0425.
      labObj.limitMinPosition = new Vector3((Lab3D.labScene.desktopMin.x + halfR), Lab3D.labScene.desktopMin.y, (Lab3D.labScene.desktopMin.z + halfR));
      labObj.limitMaxPosition = new Vector3((Lab3D.labScene.desktopMax.x - halfR), Lab3D.labScene.desktopMax.y, (Lab3D.labScene.desktopMax.z - halfR));
      labObj.limitEXType = 1;
      labObj.limitEYType = 1;
      labObj.limitEZType = 0;
      labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
      labObj.limitVXType = 1;
      labObj.limitVYType = 2;
      labObj.limitVZType = 1;
      // Only the y floor of -10 is non-zero among the velocity bounds. The x and z bounds and the
      // y ceiling are all 0.
      labObj.limitMinVelocity = new Vector3(0, (-10f), 0);
      labObj.limitMaxVelocity = new Vector3(0, 0, 0);

      //
      linkByProperty = new Lab3D.LinkByProperty();
      linkByProperty.linkType = "Container";
      linkByProperty.linkNameSW = "GARVETEC_液体_水";
      linkByProperty.maxLinkCount = 5;
      linkByProperty.rangeMin.x = -0.03f;
      linkByProperty.rangeMax.x = 0.03f;
      linkByProperty.rangeMin.y = -0.02f;
      linkByProperty.rangeMax.y = 0.069f;
      linkByProperty.rangeMin.z = 0f;
      linkByProperty.rangeMax.z = 0.03f;
      labObj.linkByPropertys.Add(linkByProperty);

      // Six link-to entries follow, and UpdateLinkToPropertys moves all of them to the object's
      // position each frame. UpdateTransFormForLink handles "Container_0" on its own branch and
      // treats every other type alike.
      linkToProperty = new Lab3D.LinkToProperty();
      linkToProperty.linkType = "Container_0";
      linkToProperty.linkNameSW = "GARVETEC_液体_水";
      linkToProperty.position = new Vector3(0, 0, 0);
      linkToProperty.xRevType = 1;
      linkToProperty.rangeMin.x = 0;
      linkToProperty.yRevType = 1;
      linkToProperty.rangeMin.y = 0;
      linkToProperty.zRevType = 1;
      linkToProperty.rangeMin.z = 0;
      labObj.linkToPropertys.Add(linkToProperty);

      linkToProperty = new Lab3D.LinkToProperty();
      linkToProperty.linkType = "Container_1";
      linkToProperty.linkNameSW = "GARVETEC_液体_水";
      linkToProperty.position = new Vector3(0, 0, 0);
      linkToProperty.yRevType = 1;
      linkToProperty.ryRevType = 1;
      linkToProperty.rangeMin.y = 0;
      // The 100 ml capacity gets ry 0.02; every other capacity gets 0.01.
      if (mlType == "100")
        linkToProperty.ry = 0.02f;
      else
        linkToProperty.ry = 0.01f;
      labObj.linkToPropertys.Add(linkToProperty);

      linkToProperty = new Lab3D.LinkToProperty();
      linkToProperty.linkType = "Liquid_Position";
      linkToProperty.linkNameSW = "GARVETEC_液体_水";
      linkToProperty.position = new Vector3(0, 0, 0);
      linkToProperty.yRevType = 1;
      linkToProperty.rangeMin.y = 0;
      labObj.linkToPropertys.Add(linkToProperty);

      linkToProperty = new Lab3D.LinkToProperty();
      linkToProperty.linkType = "Container_2";
      linkToProperty.linkNameSW = "GARVETEC_液体_水";
      linkToProperty.position = new Vector3(0, 0, 0);
      linkToProperty.xRevType = 1;
      linkToProperty.rangeMin.x = 0;
      linkToProperty.yRevType = 1;
      linkToProperty.rangeMin.y = 0;
      linkToProperty.zRevType = 1;
      linkToProperty.rangeMin.z = 0;
      labObj.linkToPropertys.Add(linkToProperty);

      linkToProperty = new Lab3D.LinkToProperty();
      linkToProperty.linkType = "Container_3";
      linkToProperty.linkNameSW = "GARVETEC_液体_水";
      linkToProperty.position = new Vector3(0, 0, 0);
      linkToProperty.xRevType = 1;
      linkToProperty.rangeMin.x = 0;
      linkToProperty.yRevType = 1;
      linkToProperty.rangeMin.y = 0;
      linkToProperty.zRevType = 1;
      linkToProperty.rangeMin.z = 0;
      labObj.linkToPropertys.Add(linkToProperty);

      linkToProperty = new Lab3D.LinkToProperty();
      linkToProperty.linkType = "Container_4";
      linkToProperty.linkNameSW = "GARVETEC_液体_水";
      linkToProperty.position = new Vector3(0, 0, 0);
      linkToProperty.yRevType = 1;
      linkToProperty.rangeMin.y = 0;
      labObj.linkToPropertys.Add(linkToProperty);

      //容器没有它无法满足「砝码」职能。
      Lab3D.AddTCBoxA(labObj, "GARVETEC_液体_水"); //容器用

      //菜单
      labObj.isMenuEnable = true;
      labObj.labMenu = new LabMenu();
      // The offset is 30 on x and y times initMeshScale, so it grows with the body.
      labObj.labMenu.menuPosition = new Vector3(30f * initMeshScale, 30f * initMeshScale, 0f);
      // Seven slots are allocated. When auto control is on, Update recomputes the states of
      // entries 0 and 1; the remaining states keep the values set here.
      labObj.labMenu.iCount = 7;
      labObj.labMenu.strMenu = new string[7];
      labObj.labMenu.iMenuState = new int[7];
      labObj.labMenu.strMenu[0] = "上下";
      labObj.labMenu.iMenuState[0] = 1;
      labObj.labMenu.strMenu[1] = "取出";
      labObj.labMenu.iMenuState[1] = 1;
      labObj.labMenu.strMenu[2] = "菜单2";
      labObj.labMenu.iMenuState[2] = 0;
      labObj.labMenu.strMenu[3] = "菜单3";
      labObj.labMenu.iMenuState[3] = 2;
      labObj.labMenu.strMenu[4] = "菜单4";
      labObj.labMenu.iMenuState[4] = 2;
      labObj.labMenu.strMenu[5] = "菜单5";
      labObj.labMenu.iMenuState[5] = 0;

      labObj.settingDialogName = "ShaoBeiSettingDialog";

      // The record is added to the shared list only after it is fully configured.
      Lab3D.labObjs.Add(labObj);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
      int i = 0;

      psParticleSteam.Stop();

      //数据
      i = 0;
      // Nine rows of height and radius, both multiplied by initMeshScale. Heights rise from 0.002
      // to 0.0688; with initMeshScale 2 the first row becomes 0.004 and 0.0318. The table is
      // filled before CreatInitMeshShaoBei is called with the same scale.
      labObj.labRongQi.HRCount = 9;
      labObj.labRongQi.degStep = 3f;
      labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
      labObj.labRongQi.HRStep[i, 0] = 0.002f * initMeshScale;
      labObj.labRongQi.HRStep[i, 1] = 0.0159f * initMeshScale;
      //
      i++;
      labObj.labRongQi.HRStep[i, 0] = 0.003f * initMeshScale;
      labObj.labRongQi.HRStep[i, 1] = 0.0195f * initMeshScale;
      //
      i++;
      labObj.labRongQi.HRStep[i, 0] = 0.004f * initMeshScale;
      labObj.labRongQi.HRStep[i, 1] = 0.0213f * initMeshScale;
      //
      i++;
      labObj.labRongQi.HRStep[i, 0] = 0.006f * initMeshScale;
      labObj.labRongQi.HRStep[i, 1] = 0.0229f * initMeshScale;
      //
      i++;
      labObj.labRongQi.HRStep[i, 0] = 0.008f * initMeshScale;
      labObj.labRongQi.HRStep[i, 1] = 0.0236f * initMeshScale;
      //
      i++;
      labObj.labRongQi.HRStep[i, 0] = 0.01f * initMeshScale;
      labObj.labRongQi.HRStep[i, 1] = 0.024f * initMeshScale;
      //
      i++;
      labObj.labRongQi.HRStep[i, 0] = 0.056f * initMeshScale;
      labObj.labRongQi.HRStep[i, 1] = 0.0249f * initMeshScale;
      //
      i++;
      labObj.labRongQi.HRStep[i, 0] = 0.064f * initMeshScale;
      labObj.labRongQi.HRStep[i, 1] = 0.026f * initMeshScale;
      //
      i++;
      labObj.labRongQi.HRStep[i, 0] = 0.0688f * initMeshScale;
      labObj.labRongQi.HRStep[i, 1] = 0.0267f * initMeshScale;

      labObj.labRongQi.CreatInitMeshShaoBei(true, true, true, initMeshScale);

      // From here on, upper positions use initOtherScale while bottom heights use initMeshScale.
      labObj.labRongQi.qingDaoPoint = new Vector3(-0.06f * initOtherScale, 0.11752f * initOtherScale, 0f);

      // Three rows pair an angle of -90, 0 and 90 with offsets of +0.04, 0 and -0.04 times
      // initOtherScale.
      labObj.labRongQi.QDSolidCount = 3;
      labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
      i = 0;
      labObj.labRongQi.QDSolidStep[i, 0] = -90f;
      labObj.labRongQi.QDSolidStep[i, 1] = 0.04f * initOtherScale;
      //
      i++;
      labObj.labRongQi.QDSolidStep[i, 0] = 0;
      labObj.labRongQi.QDSolidStep[i, 1] = 0;
      //
      i++;
      labObj.labRongQi.QDSolidStep[i, 0] = 90;
      labObj.labRongQi.QDSolidStep[i, 1] = -0.04f * initOtherScale;

      labObj.labRongQi.yBottomQD = 0.002f * initMeshScale;
      // Only 0.1172 is scaled; the extra 0.05 is added unscaled.
      labObj.labRongQi.maxHeightQD = 0.1172f * initOtherScale + 0.05f;

      labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.002f * initMeshScale, 0f);
      labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.123f * initOtherScale, 0f);
      labObj.labRongQi.daoGuanAxisR = 0.04f * initOtherScale;

      //容量
      switch (mlType)
      {
        case "500":
          labObj.labRongQi.HVCount = 7;
          labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
          i = 0;
          labObj.labRongQi.HVStep[i, 0] = 0.002f * initMeshScale;
          labObj.labRongQi.HVStep[i, 1] = 0f;
          i++;
          labObj.labRongQi.HVStep[i, 0] = 0.0262f;
          labObj.labRongQi.HVStep[i, 1] = 100f;
          i++;
          labObj.labRongQi.HVStep[i, 0] = 0.04419f;
          labObj.labRongQi.HVStep[i, 1] = 200f;
          i++;
          labObj.labRongQi.HVStep[i, 0] = 0.0622f;
          labObj.labRongQi.HVStep[i, 1] = 300f;
          i++;
          labObj.labRongQi.HVStep[i, 0] = 0.0802f;
          labObj.labRongQi.HVStep[i, 1] = 400f;
          i++;
          labObj.labRongQi.HVStep[i, 0] = 0.0982f;
          labObj.labRongQi.HVStep[i, 1] = 500f;
          i++;
          labObj.labRongQi.HVStep[i, 0] = 0.1172f;
          labObj.labRongQi.HVStep[i, 1] = 650f;
          break;
        case "250":
          labObj.labRongQi.HVCount = 4;
          labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
          i = 0;
          labObj.labRongQi.HVStep[i, 0] = 0.002f * initMeshScale;
          labObj.labRongQi.HVStep[i, 1] = 0f;
          i++;
          labObj.labRongQi.HVStep[i, 0] = 0.0216f;
          labObj.labRongQi.HVStep[i, 1] = 50f;
          i++;
          labObj.labRongQi.HVStep[i, 0] = 0.0789f;
          labObj.labRongQi.HVStep[i, 1] = 250f;
          i++;
          labObj.labRongQi.HVStep[i, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
          labObj.labRongQi.HVStep[i, 1] = 310f;
          break;
        case "200":
          labObj.labRongQi.HVCount = 4;
          labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
          i = 0;
          labObj.labRongQi.HVStep[i, 0] = 0.002f * initMeshScale;
          labObj.labRongQi.HVStep[i, 1] = 0f;
          i++;
          labObj.labRongQi.HVStep[i, 0] = 0.01937f;
          labObj.labRongQi.HVStep[i, 1] = 40f;
          i++;
          labObj.labRongQi.HVStep[i, 0] = 0.0724f;
          labObj.labRongQi.HVStep[i, 1] = 200f;
          i++;
          labObj.labRongQi.HVStep[i, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
          labObj.labRongQi.HVStep[i, 1] = 250f;
          break;
        case "150":
          labObj.labRongQi.HVCount = 4;
          labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
          i = 0;
          labObj.labRongQi.HVStep[i, 0] = 0.002f * initMeshScale;
          labObj.labRongQi.HVStep[i, 1] = 0f;
          i++;
          labObj.labRongQi.HVStep[i, 0] = 0.01882f;
          labObj.labRongQi.HVStep[i, 1] = 30f;
          i++;
          labObj.labRongQi.HVStep[i, 0] = 0.06692f;
          labObj.labRongQi.HVStep[i, 1] = 150f;
          i++;
          labObj.labRongQi.HVStep[i, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
          labObj.labRongQi.HVStep[i, 1] = 185f;
          break;
        case "100":
          labObj.labRongQi.HVCount = 4;
          labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
          i = 0;
          labObj.labRongQi.HVStep[i, 0] = 0.002f * initMeshScale;
          labObj.labRongQi.HVStep[i, 1] = 0f;
          i++;
          labObj.labRongQi.HVStep[i, 0] = 0.01475f;
          labObj.labRongQi.HVStep[i, 1] = 20f;
          i++;
          labObj.labRongQi.HVStep[i, 0] = 0.05693f;
          labObj.labRongQi.HVStep[i, 1] = 100f;
          i++;
          labObj.labRongQi.HVStep[i, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
          labObj.labRongQi.HVStep[i, 1] = 125f;
          break;
        default:
          UnityEngine.Debug.LogError("没有此容量供使用。");
          break;
      }

      //倾倒
      labObj.labRongQi.QDCount = 8;
      labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
      i = 0;
      labObj.labRongQi.QDStep[i, 0] = 90;
      labObj.labRongQi.QDStep[i, 1] = 0;
      labObj.labRongQi.QDStep[i, 2] = 0;
      //
      i++;
      labObj.labRongQi.QDStep[i, 0] = 70;
      labObj.labRongQi.QDStep[i, 1] = 20f * float.Parse(mlType) / 500f;
      labObj.labRongQi.QDStep[i, 2] = 0;
      //
      i++;
      labObj.labRongQi.QDStep[i, 0] = 60;
      labObj.labRongQi.QDStep[i, 1] = 100f * float.Parse(mlType) / 500f;
      labObj.labRongQi.QDStep[i, 2] = 0;
      //
      i++;
      labObj.labRongQi.QDStep[i, 0] = 50;
      labObj.labRongQi.QDStep[i, 1] = 250f * float.Parse(mlType) / 500f;
      labObj.labRongQi.QDStep[i, 2] = 0;
      //
      i++;
      labObj.labRongQi.QDStep[i, 0] = 40;
      labObj.labRongQi.QDStep[i, 1] = 350f * float.Parse(mlType) / 500f;
      labObj.labRongQi.QDStep[i, 2] = 0;
      //
      i++;
      labObj.labRongQi.QDStep[i, 0] = 30;
      labObj.labRongQi.QDStep[i, 1] = 400f * float.Parse(mlType) / 500f;
      labObj.labRongQi.QDStep[i, 2] = 0;
      //
      i++;
      labObj.labRongQi.QDStep[i, 0] = 20;
      labObj.labRongQi.QDStep[i, 1] = 500f * float.Parse(mlType) / 500f;
      labObj.labRongQi.QDStep[i, 2] = 0;
      //
      i++;
      labObj.labRongQi.QDStep[i, 0] = 15;
      labObj.labRongQi.QDStep[i, 1] = 650f * float.Parse(mlType) / 500f;
      labObj.labRongQi.QDStep[i, 2] = 0;

      // Reads the volume in the last HVStep row, so it depends on the switch above having built
      // the table. For example, at 500 ml it gives 650 * 1e-6 = 0.00065.
      labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;

      // Runs after fMaxV is set, on the same container.
      LabRongQi.initGasDX(labObj.chemContainer);

      //粒子
      labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
      labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);
      labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0, 0.05f, 0);
      labObj.labRongQi.psChenDianTypeBPosition = new Vector3(0, 0.05f, 0);

      // Each system's emission and shape modules are cached next to it, and the system is stopped.
      // In Unity these module structs act on their system, so changes made through them later take
      // effect.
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

      //初始位置
      labObj.gmeObj.transform.position = labObj.position0;
      labObj.gmeObj.transform.rotation = Quaternion.identity;
      labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
      labObj.gmeObj.transform.localScale = labObj.scale0;

      if (labObj.isRigidbody)
      {
        labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
        labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
      }

      // The object is clamped and its link positions refreshed before the direct Update call, so
      // its state is drawn before the first frame. Update then also runs normally on that frame.
      Lab3D.FixPosition(labObj);
      Lab3D.FixVelocity(labObj);

      UpdateLinkByPropertys();
      UpdateLinkToPropertys();

      //
      Update();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void LateUpdate()
    {
      // Runs after Update has drawn. Each bubble and sediment system is corrected using its
      // child's local position and a mode of 0, 0, 1 or 2.
      LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
      LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
      LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
      LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeB, labObj, gmePSChenDianTypeB.transform.localPosition, 2);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
      Rigidbody rbdUpdate;

      // This is reset every frame before anything reads it, so in this method the steam branch
      // below is always taken.
      labObj.chemContainer.isMiFeng = false; //密封功能。

      //菜单状态
      if (labObj.isMenuEnable == true && labObj.isMenuAutoControl == true)
      {
        // Entries set to -1 are left alone. Otherwise entry 0 is enabled unless isQingDao or
        // isDaoZhi is set or something is linked to this object.
        if (labObj.labMenu.iMenuState[0] != -1)
        {
          labObj.labMenu.iMenuState[0] = 1;
          if (labObj.chemContainer.isMiFeng == true) labObj.labMenu.iMenuState[0] = 0;
          if (labObj.labRongQi.isQingDao == true) labObj.labMenu.iMenuState[0] = 0;
          if (labObj.labRongQi.isDaoZhi == true) labObj.labMenu.iMenuState[0] = 0;
          if (labObj.linkedBys.Count > 0) labObj.labMenu.iMenuState[0] = 0;
        }

        // Entry 1 is enabled only while isDaoZhi or isQingDao is true.
        if (labObj.labMenu.iMenuState[1] != -1)
        {
          labObj.labMenu.iMenuState[1] = 1;
          if (labObj.labRongQi.isDaoZhi == false && labObj.labRongQi.isQingDao == false)
          {
            labObj.labMenu.iMenuState[1] = 0;
          }
        }
      }

      //lab计算
      labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
      labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
      labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);
      if ((labObj.chemContainer.isMiFeng == false)/*密封*/)
      {
        labObj.labRongQi.DrawZhengQi(psParticleSteam);
      }
      labObj.labRongQi.DealQingDao(labObj, 0);
      labObj.labRongQi.DealYiChu(labObj);

      //Mass
      labObj.mass = 0;
      rbdUpdate = labObj.gmeObj.GetComponent<Rigidbody>();
      if (rbdUpdate != null)
      {
        labObj.mass = rbdUpdate.mass;
      }
      labObj.mass = labObj.mass + labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

      // Each object linked onto this one adds its own mass. The exception is an object on the UI
      // layer while the mouse is down, which is skipped.
      foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
      {
        LabObject linkedLabObj = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
        if (Lab3D.mouseState != MouseState.DOWN || linkedLabObj.gmeObj.layer != LayerMask.NameToLayer("UI"))
        {
          labObj.mass += linkedLabObj.mass;
        }
      }

      if (gmeTextNoraml != null)
      {
        gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
      }

      //刚体
      if ((gmeObjMain.layer == LayerMask.NameToLayer("UI") && Lab3D.mouseState == MouseState.DOWN) || labObj.labRongQi.isQingDao == true)
      {
        if (rbdUpdate != null)
        {
          rbdUpdate.useGravity = false;
          rbdUpdate.isKinematic = false;
          rbdUpdate.Sleep();
          rbdUpdate.velocity = new Vector3(0, 0, 0);
        }

        if (Lab3D.isMouseCtrlButton == false && gmeTextNoraml != null)
        {
          Destroy(gmeTextNoraml);
        }
      }
      else if (rbdUpdate != null)
      {
        // Otherwise the stored flags are restored and only vertical velocity is kept, so x and z
        // motion is cancelled every frame.
        rbdUpdate.useGravity = labObj.isUseGravity;
        rbdUpdate.isKinematic = labObj.isKinematic;
        rbdUpdate.WakeUp();
        rbdUpdate.velocity = new Vector3(0, rbdUpdate.velocity.y, 0);
      }

      //阴影
      if (Lab3D.isAlwaysShowShadow == true || gmeObjMain.layer == LayerMask.NameToLayer("UI"))
      {
        gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
      }
      else
      {
        gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
      }

      //处理连接关系
      UpdateLinkByPropertys();
      UpdateLinkToPropertys();
      Lab3D.UpdateLinkTos(labObj);
      UpdateTransFormForLink();

      Lab3D.FixPosition(labObj);
      Lab3D.FixVelocity(labObj);

      UpdateLinkByPropertys();
      UpdateLinkToPropertys();

      labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {
      // This writes only the first entry, the Container slot added in Awake.
      labObj.linkByPropertys[0].position = (this.gameObject.transform.position);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
      // Every link-to entry gets the same world position, the object's own position.
      foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
      {
        linkToProperty.position = (labObj.gmeObj.transform.position);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
      GameObject tgmeObj;

      // Nothing is snapped while the object is being dragged on the UI layer.
      if (gmeObjMain.layer == LayerMask.NameToLayer("UI") && Lab3D.mouseState == MouseState.DOWN)
      {
        return;
      }

      foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
      {
        // For every link type other than "Container_0", the body is made kinematic and placed at
        // the partner's position plus the stored offset. If several links qualify, the last one
        // wins.
        if (linkedTo.linkType != "Container_0")
        {
          labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
          labObj.gmeObj.transform.position = (linkedTo.linkByProperty.position + linkedTo.relativePosition);
          continue;
        }

        //底部接触的点
        if (labObj.gmeObj.layer != LayerMask.NameToLayer("UI") && labObj.linkedTos.Count != 1)
        {
          continue;
        }

        if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
        {
          continue;
        }

        // Only z is taken from the partner; x and y stay as they are.
        tgmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;

        labObj.gmeObj.transform.position = (new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, tgmeObj.transform.position.z));
      }

      // Done after any snapping so that the menu anchor follows the final position.
      labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;
    }
}
