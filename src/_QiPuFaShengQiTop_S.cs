/*
 * Sets up and runs a lab container object in a Unity scene. Awake reads a size variant from the
 * GameObject name, finds the child meshes and particle systems, and then builds and registers a
 * LabObjectChem with movement limits, a three-entry menu and one link-to property. Start fills
 * that object's labRongQi with a 52-row height/radius profile, a height/volume table scaled by the
 * size variant, and tilt tables. It also binds the child particle systems and restores the
 * transform captured in Awake. Each frame, Update redraws the contents, runs the tilt and overflow
 * handlers, manages any Rigidbody and the shadows, and re-applies links and position fixes.
 * LateUpdate turns the amount stored in floatDates[0] into psQiPaoTypeC1 particles and constrains
 * them inside the container object returned for this object's position.
 */
using UnityEngine;

public class _QiPuFaShengQiTop_S : MonoBehaviour
{
    /// <summary>
    /// Same object as gameObject; it is cached in Awake and used for the name checks, the layer
    /// tests and the child lookups.
    /// </summary>
    GameObject gmeObjMain;
    GameObject gmeBody;

    /// <summary>
    /// Set to "30" or "50" from the name prefix in Awake; Start parses it as a number to scale the
    /// volume tables, so both setup methods depend on it.
    /// </summary>
    string mlType;
    /// <summary>
    /// Assigned in the Inspector; Awake reads its emission module, so it must be set before Awake
    /// runs.
    /// </summary>
    public ParticleSystem psQiPaoTypeC1;
    ParticleSystem.EmissionModule emQiPaoTypeC1;

    GameObject gmeLiquidMesh;
    /// <summary>
    /// Body x scale divided by 6.30; the profile, volume heights, menu position and axis values are
    /// all multiplied by it. For example, a body scale of 6.30 gives 1 and a scale of 12.6 gives 2.
    /// </summary>
    float initMeshScale;
    GameObject gmeGasMesh;
    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten children, found by the suffixes 0 to 9, which are passed together to DrawAll.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi;
    GameObject gmePSQiPaoTypeA;
    GameObject gmePSQiPaoTypeB;
    GameObject gmePSChenDianTypeA;
    GameObject gmePSChenDianTypeB;

    LabObjectChem labObj;

    /// <summary>
    /// Order matters here: the size prefix must be read before the rename, and gmeBody must be
    /// found before initMeshScale is computed from it.
    /// </summary>
    void Awake()
    {
        gmeObjMain = gameObject;

        // The name prefix selects the size variant, so it has to be read before the object is
        // renamed a few lines below.
        if (gmeObjMain.name.StartsWith("QiPuFaShengQi30ml_S"))
        {
            mlType = "30";
        }
        else if (gmeObjMain.name.StartsWith("QiPuFaShengQi50ml_S"))
        {
            mlType = "50";
        }
        else
        {
            // A name with neither prefix is logged and leaves mlType unset, so none of the mlType
            // branches below run for it.
            Debug.LogError("名称错误！");
        }

        if (mlType == "30")
        {
            // Renames the object to a common prefix plus a counter; the post-increment gives each
            // instance a different suffix.
            gmeObjMain.name = "QiPuFaShengQi_S" + Lab3D.ObjNameNO++;
        }
        else if (mlType == "50")
        {
            gmeObjMain.name = "QiPuFaShengQi_S" + Lab3D.ObjNameNO++;
        }


        // The emission module refers back to its particle system, so setting its rate in
        // LateUpdate changes psQiPaoTypeC1 itself.
        emQiPaoTypeC1 = psQiPaoTypeC1.emission;


        // Find child objs.
        gmeBody= Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "QiPuFaShengQi_S_Body");
        gmeLiquidMesh= Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "QiPuFaShengQi_S_LiquidMesh");
        // Depends on gmeBody having been found on the line above; the result is used for the menu
        // position here and for all the profile values in Start.
        initMeshScale = gmeBody.transform.localScale.x / 6.30f;

        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "QiPuFaShengQi_S_GasMesh");
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "QiPuFaShengQi_S_SolidMesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "QiPuFaShengQi_S_SolidMesh_Fen");

        // These particle lookups search base.gameObject, which is the same object as gmeObjMain.
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "QiPaoTypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "QiPaoTypeB");

        gmeSolidMeshKeLi = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "QiPuFaShengQi_S_SolidMesh_" + i);
        }

        gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "ChenDianTypeA");
        gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "ChenDianTypeB");

        // Create labObj.
        labObj = new LabObjectChem();

        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();

        {
            labObj.gmeObj = gmeObjMain;

            // Copied after the rename above, so the registered name carries the counter suffix.
            labObj.name = labObj.gmeObj.name;
            if (mlType == "30")
            {
                labObj.prefabName = "_QiPuFaShengQiTop_S";
            }
            else if (mlType == "50")
            {
                labObj.prefabName = "_QiPuFaShengQiTop_S";
            }
            else
            {
                Debug.LogError("名称错误！");
            }
            labObj.type = "_QiPuFaShengQiTop_S";

            // This captured transform is reapplied in Start once the container setup is done.
            labObj.position0 = base.transform.position;
            labObj.eulerAngles0 = base.transform.eulerAngles;
            labObj.scale0 = base.transform.localScale;

            labObj.limitPXType = 2;
            if (mlType == "30" || mlType == "50")
            {
                // The desktop bounds are inset by 0.005 on x and z at both ends, while y uses the
                // desktop values directly. The minimum is only assigned when mlType was
                // recognised.
                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.005f);
            }
            labObj.limitPYType = 2;
            labObj.limitPZType = 2;
            labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y - 0.0f, Lab3D.labScene.desktopMax.z - 0.005f);

            labObj.limitEXType = 1;
            labObj.limitEYType = 1;
            labObj.limitEZType = 1;
            labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);

            // Awake sets isRigidbody false, so the Rigidbody block in Start does not run as
            // configured here. Update still adjusts a Rigidbody whenever one is attached.
            labObj.isRigidbody = false;
            labObj.isUseGravity = false;
            labObj.isKinematic = false;

            labObj.isCastShadows = true;
            labObj.parentName = "";

            labObj.isMenuEnable = true;
            labObj.settingDialogName = "SettingDialog";
            labObj.labMenu = new LabMenu();
            // Three entries, each with state 1; iCount must match the length of both the state and
            // the text arrays.
            labObj.labMenu.iMenuState = new int[3];
            labObj.labMenu.iMenuState[0] = 1;
            labObj.labMenu.iMenuState[1] = 1;
            labObj.labMenu.iMenuState[2] = 1;
            labObj.labMenu.iCount = 3;
            labObj.labMenu.strMenu = new string[3];
            labObj.labMenu.strMenu[0] = "左";
            labObj.labMenu.strMenu[1] = "右";
            labObj.labMenu.strMenu[2] = "取消";
            labObj.labMenu.menuPosition = new Vector3(30f * initMeshScale, 30f * initMeshScale, 0f); //要按设备大小进行缩放！

            // Seeds floatDates[0] with 0. LateUpdate reads this slot as the amount to turn into
            // emitted particles and writes the leftover fraction back into it.
            labObj.floatDates.Add(0);
        }

        linkToProperty.linkNameSW = "_QiPuFaShengQiTop_S";
        // The two size variants differ here only in linkType and rangeMin.y.
        if (mlType == "30")
        {
            linkToProperty.linkType = "StanderLH";
        }
        else if (mlType == "50")
        {
            linkToProperty.linkType = "ShangXB_ShangXingE";
        }
        linkToProperty.isStrong = true;
        // This zero position lasts only until UpdateLinkToPropertys first runs and overwrites it
        // with the object's world position.
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 1;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.x = 0;
        if (mlType == "30")
        {
            linkToProperty.rangeMin.y = 0.04f;
        }
        else if (mlType == "50")
        {
            linkToProperty.rangeMin.y = 0.03174603f;
        }
        linkToProperty.rangeMin.z = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        // The object is added to labObjs only after every field above has been set.
        Lab3D.AddTCBoxA(labObj, "_QiPuFaShengQiTop_S");

        // Add to Lab3Dobjs.
        Lab3D.labObjs.Add(labObj);
    }

    /// <summary>
    /// Unity runs this after Awake, so labObj and the child references already exist here.
    /// </summary>
    private void Start()
    {
        if (1 == 1)
        {
            // HRCount must equal the number of rows written below, which is 52. Column 0 holds a
            // height and column 1 a radius, both scaled by initMeshScale, and 0.0008 *
            // initMeshScale is taken off each radius.
            labObj.labRongQi.HRCount = 52;
            labObj.labRongQi.degStep = 6;
            labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
            int i = 0;

            // Heights must ascend from row to row, because QiPaoXiuZhengDG interpolates between
            // consecutive rows and treats the first and last rows as the end caps.
            labObj.labRongQi.HRStep[i, 0] = 0f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.00388f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.01065f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.00388f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.01526f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.00476f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.02075f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.00625f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.10738f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.00788f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.14826f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.01145f * initMeshScale - 0.0008f * initMeshScale; i++;

            labObj.labRongQi.HRStep[i, 0] = 0.15211f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.01159f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.15493f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.01149f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.1574f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.01129f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.15809f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.01146f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.15857f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.01174f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.159073f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.01218f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.159099f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.012719f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.159182f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.013183f * initMeshScale - 0.0008f * initMeshScale; i++;

            labObj.labRongQi.HRStep[i, 0] = 0.159422f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.013747f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.159878f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.014315f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.160643f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.014962f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.161769f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.01566f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.163357f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.016469f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.165126f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.017834f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.166861f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.02f * initMeshScale - 0.0008f * initMeshScale; i++;

            labObj.labRongQi.HRStep[i, 0] = 0.16885f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.02306f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.17093f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.026f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.17349f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.029f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.17689f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.03203f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.18118f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.03455f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.18595f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.03627f * initMeshScale - 0.0008f * initMeshScale; i++;

            labObj.labRongQi.HRStep[i, 0] = 0.1904f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.03695f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.19511f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.03686f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.19938f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.03601f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.20342f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.03464f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.20732f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.03274f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.21049f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.03113f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.21331f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.02844f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.21542f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.02546f * initMeshScale - 0.0008f * initMeshScale; i++;

            labObj.labRongQi.HRStep[i, 0] = 0.21726f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.02226f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.21883f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.01882f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.21989f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.01583f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.22054f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.01346f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.22086f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.01103f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.22114f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.01018f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.2217f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.00934f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.22377f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.00788f * initMeshScale - 0.0008f * initMeshScale; i++;

            labObj.labRongQi.HRStep[i, 0] = 0.23764f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.00979f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.24013f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.01047f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.2415f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.01105f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.24224f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.01183f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.24255f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.01246f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.24293f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.01275f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.24338f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.01276f * initMeshScale - 0.0008f * initMeshScale; i++;

            labObj.labRongQi.HRStep[i, 0] = 0.24381f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.01247f * initMeshScale - 0.0008f * initMeshScale; i++;
            labObj.labRongQi.HRStep[i, 0] = 0.24556f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.01082f * initMeshScale - 0.0008f * initMeshScale; i++;
        }

        // Creat rongqi mesh.
        labObj.labRongQi.CreatInitMesh(true, true, true);

        if (1 == 1)
        {
            // Height-to-volume table whose volumes are scaled by mlType / 250. For "30" the rows
            // give 0, 0.36, 6, 30 and 30.36; for "50" they give 0, 0.6, 10, 50 and 50.6.
            labObj.labRongQi.HVCount = 5;
            labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
            int i = 0;
            labObj.labRongQi.HVStep[i, 0] = 0f * initMeshScale;
            labObj.labRongQi.HVStep[i, 1] = 0f;
            i++;
            labObj.labRongQi.HVStep[i, 0] = 0.0209f * initMeshScale;
            labObj.labRongQi.HVStep[i, 1] = 3 * float.Parse(mlType) / 250;
            i++;
            labObj.labRongQi.HVStep[i, 0] = 0.1673f * initMeshScale;
            labObj.labRongQi.HVStep[i, 1] = 50 * float.Parse(mlType) / 250;
            i++;
            labObj.labRongQi.HVStep[i, 0] = 0.2215f * initMeshScale;
            labObj.labRongQi.HVStep[i, 1] = 250 * float.Parse(mlType) / 250;
            i++;
            labObj.labRongQi.HVStep[i, 0] = 0.245f * initMeshScale;
            labObj.labRongQi.HVStep[i, 1] = 253 * float.Parse(mlType) / 250;
            i++;
        }

        if (1 == 1)
        {
            // Two rows of three values each; the second row's middle value reuses the top volume,
            // 253 * mlType / 250.
            labObj.labRongQi.QDCount = 2;
            labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
            int i = 0;
            labObj.labRongQi.QDStep[i, 0] = 90;
            labObj.labRongQi.QDStep[i, 1] = 0;
            labObj.labRongQi.QDStep[i, 2] = 0;
            i++;
            labObj.labRongQi.QDStep[i, 0] = 28;
            labObj.labRongQi.QDStep[i, 1] = 253 * float.Parse(mlType) / 250;
            labObj.labRongQi.QDStep[i, 2] = 0;
            i++;
        }

        if (1 == 1)
        {
            // Three rows arranged symmetrically around 0: -90 pairs with +0.018 * initMeshScale,
            // and 90 pairs with -0.018 * initMeshScale.
            labObj.labRongQi.QDSolidCount = 3;

            labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
            int i = 0;
            labObj.labRongQi.QDSolidStep[i, 0] = -90;
            labObj.labRongQi.QDSolidStep[i, 1] = 0.018f * initMeshScale;
            i++;
            labObj.labRongQi.QDSolidStep[i, 0] = 0;
            labObj.labRongQi.QDSolidStep[i, 1] = 0f;
            i++;
            labObj.labRongQi.QDSolidStep[i, 0] = 90;
            labObj.labRongQi.QDSolidStep[i, 1] = -0.018f * initMeshScale;
            i++;
        }

        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0108f * initMeshScale, 0.2467f * initMeshScale);

        labObj.labRongQi.speedXiShuQD = 30;

        labObj.labRongQi.isFaMenOpen = true;
        labObj.labRongQi.yBottomQD = 0.16f;
        // Adds a fixed 0.05, which does not scale with the body, to the scaled height also used
        // for qingDaoPoint.y.
        labObj.labRongQi.maxHeightQD = 0.2467f * initMeshScale + 0.05f;
        labObj.labRongQi.fRongQi_y = 0;

        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.2f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.2867f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisR = 0.01f * initMeshScale;

        // Taken from the last HVStep row, so it must come after that table; for "30" it is 30.36 *
        // 1e-6 = 3.036e-5. initGasDX is called after it, so fMaxV is already set when the
        // container is passed in.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-6f;
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);

        labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0, 0.05f, 0);

        // Instatiate psSolidQiPao.
        labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
        labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;

        // Stop psSolidQiPao.
        labObj.labRongQi.psSolidQiPao.Stop();

        // Instatiate psLiquidQiPao.
        labObj.labRongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
        labObj.labRongQi.emLiquidQiPao = labObj.labRongQi.psLiquidQiPao.emission;
        labObj.labRongQi.shapeLiquidQiPao = labObj.labRongQi.psLiquidQiPao.shape;

        // Stop psLiquidQiPao.
        labObj.labRongQi.psLiquidQiPao.Stop();

        // Instatiate psChenDianTypeA.
        labObj.labRongQi.psChenDianTypeA = gmePSChenDianTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.emChenDianTypeA = labObj.labRongQi.psChenDianTypeA.emission;
        labObj.labRongQi.shapeChenDianTypeA = labObj.labRongQi.psChenDianTypeA.shape;

        // Stop psChenDianTypeA.
        labObj.labRongQi.psChenDianTypeA.Stop();
        labObj.labRongQi.psChenDianTypeB = gmePSChenDianTypeB.GetComponent<ParticleSystem>();
        labObj.labRongQi.emChenDianTypeB = labObj.labRongQi.psChenDianTypeB.emission;
        labObj.labRongQi.shapeChenDianTypeB = labObj.labRongQi.psChenDianTypeB.shape;
        labObj.labRongQi.psChenDianTypeB.Stop();

        // Reapplies the transform captured in Awake. The rotation is reset to identity and then
        // rotated by the stored Euler angles to rebuild the same orientation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // Add Rigidbody.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // Position and velocity are fixed before the first link property update, so the link-to
        // positions start from the fixed position.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    /// <summary>
    /// Works in the other container's local space. Each particle drifts radially away from the
    /// emitter's position at 0.01 units per second, is removed once past the cut plane, and is
    /// otherwise pushed back inside the HRStep profile less a 0.0025 margin. With isDaoZhi true,
    /// the cut lies below cutPlanePosition.y and the end cap is the last profile row. With isDaoZhi
    /// false, the cut plane is tilted by oldQingDaoDeg and the end cap is the first row.
    /// </summary>
    void QiPaoXiuZhengDG(ParticleSystem ps, LabObjectChem otherLabobj)
    {
        Vector3 vTarget = otherLabobj.gmeObj.transform.InverseTransformPoint(ps.transform.position);

        // The buffer is sized to the current count; the loop and SetParticles both use the iNum
        // that GetParticles returns.
        ParticleSystem.Particle[] aParticles = new ParticleSystem.Particle[ps.particleCount];
        int iNum = ps.GetParticles(aParticles);

        LabRongQi rongQi = otherLabobj.labRongQi;
        float fOffset = 0.0025f;
        float rad = 0;
        // rad stays 0 when isDaoZhi is true, and it is only used by the tilted cut test.
        if (rongQi.isDaoZhi == false)
        {
            rad = rongQi.oldQingDaoDeg * Mathf.Deg2Rad;
        }

        for (int i = 0; i < iNum; i++)
        {
            Vector3 v = otherLabobj.gmeObj.transform.InverseTransformPoint(aParticles[i].position);
            float x = v.x;
            float y = v.y;
            float z = v.z;
            bool ifTranslated = false;

            // 离子旋转.
            float dx = x - vTarget.x;
            float dz = z - vTarget.z;
            // Polar coordinates around the emitter (vTarget) in the x-z plane, used only for the
            // outward drift.
            float r0 = Mathf.Sqrt(dx * dx + dz * dz);
            float rad0 = Math3D.XYToRad(dx, dz);
            r0 += 0.01f * Time.deltaTime;
            x = vTarget.x + r0 * Mathf.Cos(rad0);
            z = vTarget.z + r0 * Mathf.Sin(rad0);

            // Polar coordinates around the container axis at local x = z = 0, used for the wall
            // clamp after the drift.
            float cR = Mathf.Sqrt(x * x + z * z);
            float cRad = Math3D.XYToRad(x, z);

            bool isCut;
            if (rongQi.isDaoZhi)
            {
                isCut = y - fOffset < rongQi.cutPlanePosition.y;
            }
            else
            {
                // Projects the point onto the direction tilted by rad and compares it with
                // cutPlanePosition's projection shifted by the margin. With rad at 0 this reduces
                // to y > cutPlanePosition.y - 0.0025.
                isCut = x * Mathf.Sin(rad) + y * Mathf.Cos(rad) > -fOffset + rongQi.cutPlanePosition.y * Mathf.Cos(rad) + rongQi.cutPlanePosition.x * Mathf.Sin(rad);
            }

            if (isCut)
            {
                // Zero remaining lifetime removes the particle, and it is also moved far out of
                // view.
                aParticles[i].position = new Vector3(0, 1e30f, 0);
                aParticles[i].remainingLifetime = 0;
                ifTranslated = true;
            }
            else if (rongQi.isDaoZhi ? (y + fOffset > rongQi.HRStep[rongQi.HRCount - 1, 0]) : (y < rongQi.HRStep[0, 0] + fOffset))
            {
                // End-cap clamp: y is pinned 0.0025 inside the end row's height, and the radius is
                // limited to that row's radius less the margin. Vertical velocity is then zeroed,
                // leaving only horizontal motion.
                float yEnd = rongQi.isDaoZhi ? rongQi.HRStep[rongQi.HRCount - 1, 0] - fOffset : rongQi.HRStep[0, 0] + fOffset;
                float hr = (rongQi.isDaoZhi ? rongQi.HRStep[rongQi.HRCount - 1, 1] : rongQi.HRStep[0, 1]) - fOffset;

                if (cR > hr)
                {
                    v = new Vector3(hr * Mathf.Cos(cRad), yEnd, hr * Mathf.Sin(cRad));
                }
                else
                {
                    v = new Vector3(x, yEnd, z);
                }
                aParticles[i].position = otherLabobj.gmeObj.transform.TransformPoint(v);
                ifTranslated = true;

                aParticles[i].velocity = new Vector3(aParticles[i].velocity.x, 0, aParticles[i].velocity.z);
            }
            else
            {
                // Linearly interpolates between the two rows that bracket y. For example, rows (0,
                // 0.003) and (0.01, 0.005) at y = 0.004 give 0.003 + 0.4 * 0.002 - 0.0025 =
                // 0.0013. A particle with cR beyond this is moved onto that radius at the same
                // angle, while a y outside every interval is not clamped.
                for (int iHR = 0; iHR < rongQi.HRCount - 1; iHR++)
                {
                    if (y >= rongQi.HRStep[iHR, 0] && y < rongQi.HRStep[iHR + 1, 0])
                    {
                        float hr = rongQi.HRStep[iHR, 1] + (1 - (rongQi.HRStep[iHR + 1, 0] - y) / (rongQi.HRStep[iHR + 1, 0] - rongQi.HRStep[iHR, 0])) * (rongQi.HRStep[iHR + 1, 1] - rongQi.HRStep[iHR, 1]) - fOffset;

                        if (cR > hr)
                        {
                            v = new Vector3(hr * Mathf.Cos(cRad), y, hr * Mathf.Sin(cRad));
                            aParticles[i].position = otherLabobj.gmeObj.transform.TransformPoint(v);
                            ifTranslated = true;
                        }
                        break;
                    }
                }
            }

            // Particles that were not clamped still receive the drifted x and z.
            if (ifTranslated == false)
            {
                aParticles[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(x, y, z));
            }
        }

        ps.SetParticles(aParticles, iNum);
    }

    // Update is called once per frame
    private void LateUpdate()
    {
        // First passes this object's own particle systems to PSXiuZheng with their children's
        // local positions. It then drives psQiPaoTypeC1 from floatDates[0] when a container object
        // is found for this object's position.
        LabObjectChem otherLabobj;
        ParticleSystem ps;

        // 更换实际对象transform.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);

        // Only psChenDianTypeA is passed here, with mode 1; psChenDianTypeB is not.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);

        // A null result means no container object was found for this object's world position.
        otherLabobj = LabRongQi.WorldPositionInWitchRongQiInWater(base.transform.position);

        // 气泡.
        ps = psQiPaoTypeC1;

        if (otherLabobj == null)
        {
            // Stop together with Clear removes the live particles as well as halting emission.
            ps.Stop();
            ps.Clear();
            return;
        }

        // Away from edit station 1 the system is paused, which freezes its current particles, and
        // floatDates[0] is left untouched.
        if (Lab3D.iEditStation != 1)
        {
            ps.Pause();
            return;
        }

        // When the container's all_yeti_tiji is 0.1 or less, the system is stopped and cleared
        // instead.
        if (otherLabobj.chemContainer.all_yeti_tiji > 0.1f)
        {
            float fPa = otherLabobj.chemContainer.fPa;
            float fWenDu = otherLabobj.chemContainer.wenduK;
            // pv=nrt.
            float fV = labObj.floatDates[0] * (fWenDu / Lab3D.standardT) / (fPa / Lab3D.standardAP);
            float fQiPaoV = 0.06544985f;
            float fDegree = fV / fQiPaoV;
            // Counts whole units of fQiPaoV; for example, fV = 0.2 gives fDegree ≈ 3.056 and iNum
            // = 3.
            int iNum = (int)fDegree;

            // 更新实际气泡个数。
            if (fDegree > 1)
            {
                // Keeps only the fractional part, so 0.1 * 0.056 / 3.056 ≈ 0.0018 stays stored.
                // All iNum whole units leave the store even when the cap of 6 emits fewer. At
                // fDegree of 1 or less, nothing is emitted or removed.
                labObj.floatDates[0] = labObj.floatDates[0] * (fDegree - iNum) / fDegree;
                if (iNum > 6)
                {
                    iNum = 6;
                }
                // Math3D.intVar1 accumulates the count that is actually emitted.
                Math3D.intVar1 += iNum;
                ps.Emit(iNum);
            }

            // The continuous emission rate is 0, so after Play only the Emit call above adds
            // particles.
            emQiPaoTypeC1.rate = new ParticleSystem.MinMaxCurve(0);
            ps.Play();

            // Applied to all live particles on every frame in which this branch runs.
            QiPaoXiuZhengDG(ps, otherLabobj);
        }
        else
        {
            ps.Stop();
            ps.Clear();
        }
    }



    // Update is called once per frame
    private void Update()
    {
        // Cleared at the start of each frame, before the draw and handling calls.
        labObj.chemContainer.isMiFeng = false;

        // The child references are passed by ref, so these calls can replace the fields
        // themselves.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);

        // The flag is read again after DealQingDao, so if that call clears isQingDao, both
        // handlers run in the same frame. 600 / 1000000f passes 0.0006.
        if (labObj.labRongQi.isQingDao == true)
        {
            labObj.labRongQi.DealQingDao(labObj, 0);
        }
        if (labObj.labRongQi.isQingDao == false)
        {
            labObj.labRongQi.DealLouDouShuChu(labObj, 600 / 1000000f, 1);
        }
        labObj.labRongQi.DealYiChu(labObj);

        // While the object is dragged in the HideInWorldLight layer, or while isQingDao is set, an
        // attached Rigidbody is held still with gravity off. Otherwise its flags come back from
        // labObj and only its vertical velocity is kept.
        if ((gmeObjMain.layer == LayerMask.NameToLayer("HideInWorldLight") && Lab3D.mouseState == Lab3D.MouseState.MouseDrag) ||
            labObj.labRongQi.isQingDao == true)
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

        // isAlwaysShowShadow forces shadows on; otherwise the body casts shadows only while in the
        // HideInWorldLight layer.
        if (Lab3D.isAlwaysShowShadow == true)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else if (gmeObjMain.layer != LayerMask.NameToLayer("HideInWorldLight"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }

        // Update parent obj.
        UpdateLinkByPropertys();

        // Update props.
        UpdateLinkToPropertys();

        // Link properties are refreshed before this call from the current position, and again at
        // the end so they match the position after linking and FixPosition.
        Lab3D.UpdateLinkTos(labObj);

        // Update by link.
        UpdateTransFormForLink();

        // Update fix velocity and position.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    // Update linkinfos.
    public void UpdateLinkByPropertys()
    {
    }

    public void UpdateLinkToPropertys()
    {
        // Every link-to property follows the object's world position.
        foreach (var v in labObj.linkToPropertys)
        {
            v.position = labObj.gmeObj.transform.position;
        }
    }

    // Update transform.
    public void UpdateTransFormForLink()
    {

        // Skipped while the object is dragged in the HideInWorldLight layer, so links do not
        // override the drag.
        if (gmeObjMain.layer == LayerMask.NameToLayer("HideInWorldLight") && Lab3D.mouseState == Lab3D.MouseState.MouseDrag) { return; }

        // With several links, each one that sets the position overrides the one before, so the
        // last matching entry in linkedTos decides the result.
        foreach (var linkTo in labObj.linkedTos)
        {
            // An ordinary link places the object at the stored offset from the linked property's
            // position.
            if (linkTo.linkType != "TanTouX_EnableRotateY")
            {
                labObj.gmeObj.transform.position = linkTo.relativePosition + linkTo.linkByProperty.position;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("HideInWorldLight") || labObj.linkedTos.Count == 1)
            {
                // For "TanTouX_EnableRotateY" links, only z is copied from the object found by
                // guid, and only when this object is in the HideInWorldLight layer or this is its
                // only link.
                GameObject tGmeObj = Lab3D.FindLabObjectByGuid(linkTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,
                                                               labObj.gmeObj.transform.position.y,
                                                               tGmeObj.transform.position.z);
            }
        }
    }

}
