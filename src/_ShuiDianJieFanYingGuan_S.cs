/*
 * Sets up one lab container object and drives it each frame. Awake finds the child objects, builds
 * a LabObjectChem record from the starting transform and Rigidbody, adds one link point, and
 * registers the record in Lab3D.labObjs. Start fills the container's lookup tables, derives the
 * maximum volume, prepares the two bubble particle systems, and reapplies the saved transform.
 * Update swaps the hose meshes based on links, sets the valve and menu states, passes drawing and
 * pouring to labRongQi, and then refreshes link positions. LateUpdate corrects all three particle
 * systems after that.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;
using static Lab3D;
using static UnityEngine.ParticleSystem;

public class _ShuiDianJieFanYingGuan_S : MonoBehaviour
{
    private GameObject gmeObjMain;
    private GameObject gmeBody;
    private GameObject gmePointText;
    private float initMeshScale;

    private GameObject gmeQingDaoPoint;
    private GameObject gmeLiquidMesh;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    private GameObject[] gmeSolidMeshKeLi;

    private GameObject gmePSQiPaoTypeA;
    private GameObject gmePSQiPaoTypeB;
    private GameObject gmePSQiPao;

    LabObjectChem labObj;

    private GameObject gmeLink1;
    private GameObject gmeRuanGuan;
    private GameObject gmeRuanGuan_Bie;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Awake()
    {
        // This component's own object; the rename below gives it a unique name.
        gmeObjMain = gameObject;
        // ObjNameNO is incremented after it is read, so showName below uses ObjNameNO - 1 to get
        // the same number. For example, with ObjNameNO at 3 the name ends in 3, the counter
        // becomes 4, and showName uses 4 - 1 = 3.
        gmeObjMain.name = "ShuiDianJieFanYingGuan" + ObjNameNO++;

        gmeLink1 = GetChildGameObjectByName(gameObject, "Link1");

        gmeBody = GetChildGameObjectStartsWith(gameObject, "TuBiao");
        gmeLiquidMesh = GetChildGameObjectStartsWith(gmeObjMain, "YeTi");
        gmeGasMesh = GetChildGameObjectStartsWith(gmeObjMain, "QiTi");
        gmeSolidMesh = GetChildGameObjectStartsWith(gmeObjMain, "GuTi");
        gmeSolidMeshFenMo = GetChildGameObjectStartsWith(gmeObjMain, "GuTiFenMo");
        gmePointText = GetChildGameObjectStartsWith(gmeObjMain, "TanDian");

        gmePSQiPaoTypeA = GetChildGameObjectStartsWith(gameObject, "QiPaoTypeA");
        gmePSQiPaoTypeB = GetChildGameObjectStartsWith(gameObject, "QiPaoTypeB");
        gmePSQiPao = GetChildGameObjectStartsWith(gameObject, "QiPaoGuan");

        // Fixed at 1, so every table value in Start that is multiplied by it keeps its literal
        // value.
        initMeshScale = 1;

        // Ten slots, filled from children whose names start with KeLi0 through KeLi9. The array is
        // later passed by ref to DrawAll.
        gmeSolidMeshKeLi = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = GetChildGameObjectStartsWith(gmeObjMain, "KeLi" + i);
        }

        labObj = new LabObjectChem();

        labObj.name = gmeObjMain.name;
        labObj.gmeObj = gmeObjMain;
        labObj.showName = "实验室电解池" + (ObjNameNO - 1);
        // Back-references let the container and chemical parts reach the record that owns them.
        labObj.labRongQi.labObj = labObj;
        labObj.chemContainer.labObj = labObj;
        labObj.chemContainer.isHydrogenion = true;

        labObj.parentName = "ScienceLabBench037";

        labObj.isCastShadows = true;
        // Saved before Start so that Start can write the same transform back onto the object.
        labObj.position0 = transform.localPosition;
        labObj.eulerAngles0 = transform.localEulerAngles;
        labObj.scale0 = transform.localScale;

        Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();

        // With no Rigidbody the flags stay false and mass defaults to 1. Otherwise the body's own
        // settings are mirrored, and Start reapplies them only in that case.
        if (rb == null)
        {
            labObj.isRigidbody = false;
            labObj.isUseGravity = false;
            labObj.isKinematic = false;

            labObj.mass = 1;
        }
        else
        {
            labObj.isRigidbody = true;
            labObj.isUseGravity = rb.useGravity;
            labObj.isKinematic = rb.isKinematic;

            labObj.mass = rb.mass;
        }
        labObj.isSeparateXZ = true;

        LinkByProperty linkByProperty;

        // One point named Link1 that accepts at most one connection. Its range box spans -0.03 to
        // 0.03 on each axis, so it is 0.06 wide in each direction.
        linkByProperty = new LinkByProperty();
        linkByProperty.linkType = "正极";
        linkByProperty.linkNameSW = "Link1";
        linkByProperty.maxLinkCount = 1;

        linkByProperty.rangeMax.x = 0.03f;
        linkByProperty.rangeMax.y = 0.03f;
        linkByProperty.rangeMax.z = 0.03f;

        linkByProperty.rangeMin.x = -0.03f;
        linkByProperty.rangeMin.y = -0.03f;
        linkByProperty.rangeMin.z = -0.03f;

        labObj.linkByPropertys.Add(linkByProperty);

        gmeRuanGuan = GetChildGameObjectByName(gmeLink1, "RuanGuan");
        gmeRuanGuan_Bie = GetChildGameObjectByName(gmeLink1, "RuanGuan_Bie");
        // The hose starts in the RuanGuan form, and Update swaps the two children when the link
        // state changes.
        gmeRuanGuan_Bie.SetActive(false);

        Lab3D.labObjs.Add(labObj);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Start()
    {
        // Each row holds two values, with the first rising from 0 to 0.3223. The last row is
        // repeated.
        labObj.labRongQi.HRStep = new float[,]{
            { 0 * initMeshScale, 0.0072f * initMeshScale},
            { 0.033f * initMeshScale, 0.0072f * initMeshScale},
            { 0.066f * initMeshScale, 0.0072f * initMeshScale},
            { 0.099f * initMeshScale, 0.0072f * initMeshScale},
            { 0.132f * initMeshScale, 0.0072f * initMeshScale},
            { 0.165f * initMeshScale, 0.0072f * initMeshScale},
            { 0.2748f * initMeshScale, 0.0072f * initMeshScale},
            { 0.2841f * initMeshScale, 0.0064f * initMeshScale},
            { 0.3007f * initMeshScale, 0.0031f * initMeshScale},
            { 0.3163f * initMeshScale, 0.0028f * initMeshScale},
            { 0.3223f * initMeshScale, 0.0024f * initMeshScale},
            { 0.3223f * initMeshScale, 0.0024f * initMeshScale},
        };
        // Length counts every element of a 2D array, so a [12,2] table gives 24 / 2 = 12 rows.
        labObj.labRongQi.HRCount = labObj.labRongQi.HRStep.Length / 2;
        labObj.labRongQi.degStep = 3;

        labObj.labRongQi.CreatInitMesh(true, true, true);

        // The first column rises from 0 to 0.3163, and the second column rises from 0 to 40 in
        // steps of 5. HVCount becomes 18 / 2 = 9.
        labObj.labRongQi.HVStep = new float[,]
        {
        { 0 * initMeshScale,    0 },
        { 0.0537f,  5 },
        { 0.0832f,  10 },
        { 0.1162f,  15 },
        { 0.1492f,  20 },
        { 0.1826f,  25 },
        { 0.2156f,  30 },
        { 0.2486f,  35 },
        { 0.3163f,  40 },
        };
        labObj.labRongQi.HVCount = labObj.labRongQi.HVStep.Length / 2;

        labObj.labRongQi.qingDaoPoint = new Vector3(-0.06f, 0.11752f, 0);

        labObj.labRongQi.QDSolidStep = new float[,]{
            { -90, 0.04f},
            {   0, 0    },
            {  90, -0.04f},
        };
        labObj.labRongQi.QDSolidCount = labObj.labRongQi.QDSolidStep.Length / 2;

        labObj.labRongQi.yBottomQD = 0.002f * initMeshScale;
        labObj.labRongQi.maxHeightQD = 0.2503f;

        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.261f, 0);
        labObj.labRongQi.daoGuanAxisR = 0.0001f;

        // The rows have three columns, so the count divides by 3: 21 / 3 = 7 rows.
        labObj.labRongQi.QDStep = new float[,]
        {
            { 90, 0, 0 },
            { 70, 20, 0 },
            { 60, 40, 0 },
            { 50, 60, 0 },
            { 40, 80, 0 },
            { 30, 100, 0 },
            { 20, 120, 0 },
        };
        labObj.labRongQi.QDCount = labObj.labRongQi.QDStep.Length / 3;

        // Reads the last row's second column, which is row HVCount - 1 = 8, with value 40. So
        // fMaxV = 40 * 1e-06 = 4e-05. It must follow the HVCount assignment, because it uses that
        // count as an index.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;

        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0, 0.05f, 0);
        labObj.labRongQi.psChenDianTypeBPosition = new Vector3(0, 0.05f, 0);

        // The emission and shape modules are cached alongside each system. Stop leaves both bubble
        // systems idle until drawing starts them.
        labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
        labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
        labObj.labRongQi.psSolidQiPao.Stop();

        labObj.labRongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
        labObj.labRongQi.emLiquidQiPao = labObj.labRongQi.psLiquidQiPao.emission;
        labObj.labRongQi.shapeLiquidQiPao = labObj.labRongQi.psLiquidQiPao.shape;
        labObj.labRongQi.psLiquidQiPao.Stop();

        // Resets the rotation to identity and then rotates by the saved Euler angles, which
        // restores the transform captured in Awake.
        labObj.gmeObj.transform.localPosition = labObj.position0;
        labObj.gmeObj.transform.localRotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // Runs only when Awake found a Rigidbody, so GetComponent here returns one.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // One manual Update so that the meshes, hose and states are set before the first frame
        // renders.
        Update();
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void LateUpdate()
    {
        // Runs after every Update in the frame, so it sees the positions that Update and the link
        // fixes have just set.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(gmePSQiPao.GetComponent<ParticleSystem>(), labObj, gmePSQiPao.transform.localPosition, 0);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Update()
    {
        // The hose form only changes when the mouse is up, so it does not flip during a drag. The
        // activeSelf checks make each swap happen once per change of link state.
        if (labObj.linkedBys.Count > 0)
        {
            if (gmeRuanGuan.activeSelf && Lab3D.mouseState == MouseState.UP)
            {
                gmeRuanGuan_Bie.SetActive(true);
                gmeRuanGuan.SetActive(false);
            }
        }
        else
        {
            if (gmeRuanGuan_Bie.activeSelf && Lab3D.mouseState == MouseState.UP)
            {
                gmeRuanGuan_Bie.SetActive(false);
                gmeRuanGuan.SetActive(true);
            }
        }

        // Cleared every frame before the menu logic below reads it.
        labObj.chemContainer.isMiFeng = false;

        // The valve is open by default and is closed only while the entry found for Link1 is among
        // linkedBys.
        labObj.labRongQi.isFaMenOpen = true;

        if (labObj.linkedBys.Contains(Lab3D.FindLinkedByByLinkNameSW(labObj, "Link1")))
        {
            labObj.labRongQi.isFaMenOpen = false;
        }

        // A state of -1 leaves that menu entry untouched; otherwise it is set to 1 and then
        // lowered to 0 by any blocking condition. Entry 0 stays 1 only when the container is not
        // isQingDao, not isDaoZhi, and has no links. Entry 1 is 1 only when isDaoZhi or isQingDao
        // is true.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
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
            }

            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;

                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                {
                    labObj.labMenu.iMenuState[1] = 0;
                }
            }
        }

        // Drawing runs first, then bubbles, then the isQingDao handling, then DealYiChu. The refs
        // let these calls replace the mesh and particle objects.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);

        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);

        labObj.labRongQi.DealQingDao(labObj, 0);

        labObj.labRongQi.DealYiChu(labObj);

        // Shadows are on when isAlwaysShowShadow is set or the object is on the SFX_bizonghuaxue
        // layer, and off otherwise.
        if (isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
        }
        else
        {
            if (gmeObjMain.layer == LayerMask.NameToLayer("SFX_bizonghuaxue"))
            {
                gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
            }
            else
            {
                gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.Off;
            }
        }

        // Links are refreshed after drawing, and the position and velocity fixes run last in the
        // frame.
        Lab3D.UpdateLinkTos(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {
        // Each link-by entry follows Link1's world position. The entry added in Awake is the only
        // one in this file.
        for (int i = 0; i < labObj.linkByPropertys.Count; i++)
        {
            labObj.linkByPropertys[i].position = gmeLink1.transform.position;
        }
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        // Link-to entries follow the object's own world position.
        for (int i = 0; i < labObj.linkToPropertys.Count; i++)
        {
            labObj.linkToPropertys[i].position = labObj.gmeObj.transform.position;
        }
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        // Leaves the transform alone while the mouse is down on an object in the SFX_bizonghuaxue
        // layer.
        if (gmeObjMain.layer == LayerMask.NameToLayer("SFX_bizonghuaxue") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }
        foreach (var item in labObj.linkedTos)
        {
            // For this link type only the parent's z is copied, and x and y are kept. The entry is
            // skipped when the object is off that layer and linkedTos does not hold exactly one
            // item, or when the guid finds no object.
            if (item.linkType == "偏移")
            {
                if (labObj.gmeObj.layer != LayerMask.NameToLayer("SFX_bizonghuaxue") && labObj.linkedTos.Count != 1)
                {
                    continue;
                }
                if (FindLabObjectByGuid(item.guid) == null)
                {
                    continue;
                }
                GameObject gmeParent = FindLabObjectByGuid(item.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeParent.transform.position.z);
            }
            else
            {
                // Other link types make the body kinematic and place the object at the partner's
                // link point plus the stored relative offset.
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = item.linkByProperty.position + item.relativePosition;
            }
        }
    }
}
