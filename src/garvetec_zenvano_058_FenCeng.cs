/*
 * Sets up a lab container object in Unity. Awake finds the object's child mesh objects and gives
 * it a numbered name. It then registers a LabObjectChem record for the object in Lab3D.labObjs,
 * together with its starting transform. Start fills that record's labRongQi tables and settings,
 * calls CreatInitMesh, sets the container's maximum volume and calls LabRongQi.initGasDX on it.
 * Update hands the stored mesh objects by ref to labRongQi.DrawAll each frame, and both Start and
 * Update depend on labObj, which only Awake creates.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class garvetec_zenvano_058_FenCeng : MonoBehaviour
{
    GameObject gmeObjMain;
    GameObject gmeBody, linkToCenter, gmeBoLiBang;
    GameObject gmeLiquidMesh;
    /// <summary>
    /// Scale factor applied to each first-column HVStep value in Start; Awake sets it to 1, so
    /// those values are used exactly as written.
    /// </summary>
    float initMeshScale;
    GameObject gmeGasMesh;
    GameObject gmeSolidMesh, gmeSolidMeshFenMo;
    GameObject[] gmeSolidMeshKeLi;

    GameObject gmePSQiPaoTypeA, gmePSQiPaoTypeB, gmePSChenDianTypeA, gmePSChenDianTypeB;

    LabObjectChem labObj;

    // Use this for initialization
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Awake()
    {
        gmeObjMain = gameObject;
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "gBody");
        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, "linkToCenter");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_gmeGas");
        initMeshScale = 1f;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_gmeSolid");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_gmeFenMo");
        // Ten slots, filled with children whose names start with _gmeKeLi0 through _gmeKeLi9; the
        // same array is passed by ref to DrawAll.
        gmeSolidMeshKeLi = new GameObject[10];
        for (int a = 0; a < 10; a++)
        {
            gmeSolidMeshKeLi[a] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_gmeKeLi" + a);
        }

        // The post-increment gives this instance the current counter value as its suffix and
        // advances the shared counter, so the next instance gets the next number.
        gameObject.name = "eo0rg0h93" + Lab3D.ObjNameNO++;
        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        labObj.parentName = "";
        labObj.prefabName = "";
        // 1 << 12 is 4096, and adding an int to a string concatenates, so type becomes
        // "4096eo0rg0h".
        labObj.type = (1 << 12) + "eo0rg0h";
        // The starting position, rotation and scale are recorded from the transform as it stands
        // when Awake runs.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        Lab3D.labObjs.Add(labObj);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        labObj.labRongQi.HRCount = 2;
        labObj.labRongQi.degStep = 6f;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0.012f;
        labObj.labRongQi.HRStep[0, 1] = 0.008f;
        labObj.labRongQi.HRStep[1, 0] = 0.057f;
        labObj.labRongQi.HRStep[1, 1] = 0.0365f;
        // Called once the HR count, degStep and HRStep pairs are set, and before the HV and QD
        // tables are filled.
        labObj.labRongQi.CreatInitMesh(true, true, true);

        labObj.labRongQi.HVCount = 4;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        // The first column rises from 0.012 to 0.057, matching HRStep[0,0] and HRStep[1,0], while
        // the second column rises from 0 to 10.
        labObj.labRongQi.HVStep[0, 0] = 0.012f * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0f;
        labObj.labRongQi.HVStep[1, 0] = 0.0169f * initMeshScale;
        labObj.labRongQi.HVStep[1, 1] = 1f;
        labObj.labRongQi.HVStep[2, 0] = 0.0442f * initMeshScale;
        labObj.labRongQi.HVStep[2, 1] = 5f;
        labObj.labRongQi.HVStep[3, 0] = 0.057f * initMeshScale;
        labObj.labRongQi.HVStep[3, 1] = 10f;

        labObj.labRongQi.QDCount = 2;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 60f;
        labObj.labRongQi.QDStep[0, 1] = 0f;
        labObj.labRongQi.QDStep[0, 2] = 0f;
        labObj.labRongQi.QDStep[1, 0] = 15f;
        labObj.labRongQi.QDStep[1, 1] = 100f;
        labObj.labRongQi.QDStep[1, 2] = 0f;

        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -90f;
        labObj.labRongQi.QDSolidStep[0, 1] = 0f;
        labObj.labRongQi.QDSolidStep[1, 0] = 0f;
        labObj.labRongQi.QDSolidStep[1, 1] = 0f;
        labObj.labRongQi.QDSolidStep[2, 0] = 90f;
        labObj.labRongQi.QDSolidStep[2, 1] = 0f;

        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0434f, 0.1458f);
        labObj.labRongQi.speedXiShuQD = 20f;
        labObj.labRongQi.isFaMenOpen = true;
        labObj.labRongQi.yBottomQD = 0.083f;
        labObj.labRongQi.yRongQi = 0f;
        labObj.labRongQi.maxHeightQD = 0.01f;
        // Takes the last HVStep second-column value, 10, times 1e-06, so fMaxV is 1e-05; HVStep
        // must be filled before this line.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;
        LabRongQi.initGasDX(labObj.chemContainer);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        // Runs every frame; the mesh fields go by ref so that DrawAll can assign new objects into
        // them.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
    }
}
