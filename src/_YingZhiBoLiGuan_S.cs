/*
 * Builds a lab-container object with two link-by sockets and one link-to point, and registers it
 * with Lab3D. Awake finds the child models by name prefix and fills a LabObjectChem with its
 * identity, position limits, link properties and a five-entry menu. Start sets the container's
 * height tables and volume, restores the captured transform and runs one Update by hand. Each
 * frame, Update refreshes the chemical state and rendering, switches the Rigidbody between dragged
 * and free modes, and then re-syncs link positions before and after the object is snapped to what
 * it is linked to.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//薄层干涉
public class _YingZhiBoLiGuan_S : MonoBehaviour
{
    /// <summary>
    /// Main body model; only its shadow mode is changed, once per frame in Update.
    /// </summary>
    GameObject gmeBody;
    LabObjectChem labObj; // 实验对象

    GameObject linkByCenter1; // link by 枢纽的中央模型
    GameObject linkByCenter2; // link by 枢纽的中央模型
    GameObject linkToCenter; // link to 枢纽的中央模型

    GameObject cylinder1; // link by 枢纽上的圆柱
    GameObject cylinder2; // link by 枢纽上的圆柱

    GameObject sphere1; // link by 枢纽上的球
    GameObject sphere2; // link by 枢纽上的球

    /// <summary>
    /// Starts null and is passed by ref to DrawAll, which can assign it.
    /// </summary>
    GameObject gmeLiquidMesh;
    /// <summary>
    /// Fixed at 1, so the HRStep and HVStep heights in Start are used unscaled.
    /// </summary>
    float initMeshScale;
    GameObject gmeGasMesh;
    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten slots, filled in Awake by looking up the shared prefix followed by the digits 0 to 9.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi;

    // Awake
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Awake()
    {
        // 主体
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "LingYuan_20240615 (33)");
        // ObjNameNO is post-incremented, so a counter of 4 gives the suffix 4 and leaves 5 behind.
        gameObject.name = "YingZhiBoLiGuan_" + Lab3D.ObjNameNO++;

        linkByCenter1 = Lab3D.GetChildGameObjectStartsWith(gameObject, "LingYuan_20240615 (22)");
        linkByCenter2 = Lab3D.GetChildGameObjectStartsWith(gameObject, "LingYuan_20240615 (67)");
        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, "LingYuan_20240615 (38)");
        cylinder1 = Lab3D.GetChildGameObjectStartsWith(linkByCenter1, "Cylinder.001");
        cylinder2 = Lab3D.GetChildGameObjectStartsWith(linkByCenter2, "Cylinder.011");
        sphere1 = Lab3D.GetChildGameObjectStartsWith(linkByCenter1, "Sphere.002");
        sphere2 = Lab3D.GetChildGameObjectStartsWith(linkByCenter2, "Sphere.001");

        // 一些数据
        gmeLiquidMesh = null;
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "GasMesh");
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "SolidMesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, "SolidMeshFenMo");
        gmeSolidMeshKeLi = new GameObject[10];
        for (int ss = 0; ss < 10; ss++)
        {
            gmeSolidMeshKeLi[ss] = Lab3D.GetChildGameObjectStartsWith(gameObject, "LingYuan_20240614test (7)" + ss);
        }
        initMeshScale = 1f;

        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        // Subtracts 1 to undo the increment above, so the shown number matches the object-name
        // suffix (4 in that example).
        labObj.showName = "薄层干涉" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";
        labObj.prefabName = "_tc_mf_HL_BoLiGan_H1";
        labObj.type = "TC_BoLiGan_300ml_H1";

        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        // Reads the mass from a Rigidbody that must already be on the object; a missing Rigidbody
        // fails here.
        labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Lower bound is inset from the desktop minimum by 0.06 on x, 0.0222 on y and 0.03 on z.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.06f, Lab3D.labScene.desktopMin.y + 0.0222f, Lab3D.labScene.desktopMin.z + 0.03f);
        // Upper bound is inset by the same x and z margins, but y is not inset.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.06f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.03f);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;


        // LinkBy_1
        Lab3D.LinkByProperty linkByProperty1 = new Lab3D.LinkByProperty();
        linkByProperty1.linkType = Lab3D.LINKBY_MIDD; // 连接类型 Lab3D.LINKBY_MIDD Lab3D.LINKBY_U Lab3D.LINKBY_O
        linkByProperty1.linkNameSW = "LingYuan_20240615 (22)"; // 连接的名称 LinkTo方
        linkByProperty1.maxLinkCount = 1; // 最大连接数量
        // The capture box is ±0.01 on x and y but only ±0.0001 on z, so alignment along z must be
        // almost exact.
        linkByProperty1.rangeMin.x = -0.01f;
        linkByProperty1.rangeMax.x = 0.01f;
        linkByProperty1.rangeMin.y = -0.01f;
        linkByProperty1.rangeMax.y = 0.01f;
        linkByProperty1.rangeMin.z = -0.0001f;
        linkByProperty1.rangeMax.z = 0.0001f;
        // Entry 0; UpdateLinkByPropertys relies on this order to pair it with linkByCenter1.
        labObj.linkByPropertys.Add(linkByProperty1);


        // LinkBy_2
        Lab3D.LinkByProperty linkByProperty2 = new Lab3D.LinkByProperty();
        linkByProperty2.linkType = Lab3D.LINKBY_MIDD; // 连接类型 Lab3D.LINKBY_MIDD Lab3D.LINKBY_U Lab3D.LINKBY_O
        linkByProperty2.linkNameSW = "LingYuan_20240615 (67)"; // 连接的名称 LinkTo方
        linkByProperty2.maxLinkCount = 1; // 最大连接数量
        linkByProperty2.rangeMin.x = -0.01f;
        linkByProperty2.rangeMax.x = 0.01f;
        linkByProperty2.rangeMin.y = -0.01f;
        linkByProperty2.rangeMax.y = 0.01f;
        linkByProperty2.rangeMin.z = -0.0001f;
        linkByProperty2.rangeMax.z = 0.0001f;
        // Entry 1, paired with linkByCenter2.
        labObj.linkByPropertys.Add(linkByProperty2);


        // LinkTo
        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "TC_BoLiGan_100ml_H1"; // 连接类型
        linkToProperty.linkNameSW = "LingYuan_20240615 (38)"; // 连接的中心位置
        linkToProperty.xRevType = 2; // 跟随 LinkTo 的旋转(绕X，绕Y，绕Z)变换类型: 0 不旋转;1 正向旋转;2 反向旋转
        linkToProperty.yRevType = 1; // 跟随 LinkTo 的旋转(绕X，绕Y，绕Z)变换类型: 0 不旋转;1 正向旋转;2 反向旋转
        // Start position only; UpdateLinkToPropertys overwrites it with linkToCenter's position
        // every frame.
        linkToProperty.position = gameObject.transform.position;
        linkToProperty._rangeMin = new Vector3(-0.09f, -0.03f, -0.03f); 
        linkToProperty._rangeMax = new Vector3(0.09f, 0.03f, 0.03f);   


        // Only these three components of rangeMin and rangeMax are set here, separately from the
        // _rangeMin/_rangeMax pair above.
        linkToProperty.rangeMin.y = 0.0f;
        linkToProperty.rangeMin.x = -0.1f;
        linkToProperty.rangeMax.x = 0.1f;


        labObj.linkToPropertys.Add(linkToProperty);


        Lab3D.AddTCBoxA(labObj, "TC_BoLiGan_300ml_H1");

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        // iCount, strMenu and iMenuState must stay the same length; every entry starts with state
        // 1.
        labObj.labMenu.iCount = 5;
        labObj.labMenu.strMenu = new string[5];
        labObj.labMenu.strMenu[0] = "倾倒玻璃烧杯";
        labObj.labMenu.strMenu[1] = "洗涤玻璃烧杯";
        labObj.labMenu.strMenu[2] = "清空玻璃烧杯";
        labObj.labMenu.strMenu[3] = "倾倒计时沙漏";
        labObj.labMenu.strMenu[4] = "重置计时沙漏";
        labObj.labMenu.iMenuState = new int[5];
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.iMenuState[2] = 1;
        labObj.labMenu.iMenuState[3] = 1;
        labObj.labMenu.iMenuState[4] = 1;
        labObj.settingDialogName = "_YingZhiBoLiGuan_S_SettingDialog";

        // Once added to Lab3D.labObjs, the object can be found through that list.
        Lab3D.labObjs.Add(labObj);
    }

    // Start
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Start()
    {
        // Two height rows: with initMeshScale 1, heights 0 and 0.027 both map to 1.
        labObj.labRongQi.HRCount = 2;
        labObj.labRongQi.degStep = 3;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0f * initMeshScale;
        labObj.labRongQi.HRStep[0, 1] = 1f;
        labObj.labRongQi.HRStep[1, 0] = 0.027f * initMeshScale;
        labObj.labRongQi.HRStep[1, 1] = 1f;

        labObj.labRongQi.HVCount = 2;
        // Maps height to volume: 0 at height 0, 60 at height 0.027.
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0f * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0f;
        labObj.labRongQi.HVStep[1, 0] = 0.027f;
        labObj.labRongQi.HVStep[1, 1] = 60f;
        labObj.labRongQi.SQXb2 = 1.5f;

        // Set before initGasDX, which receives the container after the maximum volume is known.
        labObj.chemContainer.fMaxV = 0.00013f; // 最大容积
        LabRongQi.initGasDX(labObj.chemContainer);

        // Rotation is reset to identity before applying eulerAngles0, so the result does not
        // depend on any rotation set earlier.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // Applies the stored gravity and kinematic flags to the Rigidbody before the first frame.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Calls Update directly so that meshes, link positions and Rigidbody state are ready
        // before the first frame's Update runs.
        Update();
    }

    // Update
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Update()
    {

        // Refreshes the container before sealing and drawing, so both use the current contents.
        LabRongQi.UpdateChemContainer(labObj.chemContainer, 0f);

        labObj.chemContainer.isMiFeng = false;
        // Marked sealed only when exactly two link-bys are present; it is cleared first so it
        // becomes false again as soon as one is removed.
        if (labObj.linkedBys.Count == 2)
        {
            labObj.chemContainer.isMiFeng = true;
        }

        // Meshes are passed by ref, so DrawAll can create or replace the stored objects.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);


        // While on the UI layer with the mouse down, the body is frozen: no gravity, asleep and
        // with zero velocity.
        if (gameObject.layer == LayerMask.NameToLayer("UI") && Lab3D.mouseState == MouseState.DOWN) // layer
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            }
        }
        else
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                // Otherwise the stored flags are restored and horizontal velocity is cleared while
                // the vertical component is kept, so the object can only fall or rise.
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic; // 运动学影响精度
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
            }
        }


        // Each cylinder is shown only while its own socket has a link-by attached.
        if (Lab3D.FindLinkedByByLinkNameSW(labObj, "LingYuan_20240615 (22)") != null)
        {
            cylinder1.GetComponent<Renderer>().enabled = true;
        }
        else
        {
            cylinder1.GetComponent<Renderer>().enabled = false;
        }

        if (Lab3D.FindLinkedByByLinkNameSW(labObj, "LingYuan_20240615 (67)") != null)
        {
            cylinder2.GetComponent<Renderer>().enabled = true;
        }
        else
        {
            cylinder2.GetComponent<Renderer>().enabled = false;
        }

        // Shadows are cast when forced globally or while on the UI layer; otherwise they are
        // turned off.
        if (Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else if (gameObject.layer == LayerMask.NameToLayer("UI"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }


        // Socket positions are refreshed before UpdateLinkTos so it works from this frame's
        // transform.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        // Can move the object, so FixPosition and FixVelocity run after it.
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        // Refreshed again because the steps above may have moved the object; the next frame and
        // other objects then see its final position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }


    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {
        // Copies world positions in the Awake order: index 0 is linkByCenter1, index 1 is
        // linkByCenter2.
        labObj.linkByPropertys[0].position = linkByCenter1.transform.position;
        labObj.linkByPropertys[1].position = linkByCenter2.transform.position;

    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        // Entries 0 and 1 both receive the same world position from linkToCenter.
        labObj.linkToPropertys[0].position = linkToCenter.transform.position;
        labObj.linkToPropertys[1].position = linkToCenter.transform.position;
    }


    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        // Skipped while the object is being dragged (UI layer with mouse down), so drag input
        // takes priority over snapping.
        if (gameObject.layer != LayerMask.NameToLayer("UI") || Lab3D.mouseState != MouseState.DOWN)
        {
            Lab3D.LinkedTo linkedTo;
            IEnumerator<Lab3D.LinkedTo> enumerator = labObj.linkedTos.GetEnumerator();
            while (enumerator.MoveNext())
            {
                linkedTo = enumerator.Current;

                // For any link type other than LINKBY_U, the body becomes kinematic and is placed
                // at the partner socket plus the stored offset; with several such links, the last
                // one wins.
                if (linkedTo.linkType != Lab3D.LINKBY_U)
                {
                    // This overrides the isKinematic value restored earlier in Update for as long
                    // as the link exists.
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                }
                else
                {
                    // For LINKBY_U, only z is copied from the linked object, and only while on the
                    // UI layer or when this is the single link-to.
                    if (labObj.gmeObj.layer == LayerMask.NameToLayer("UI") || labObj.linkedTos.Count == 1)
                    {
                        GameObject objLinked = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                        labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,
                                                        labObj.gmeObj.transform.position.y,
                                                       objLinked.transform.position.z);
                    }
                }
            }
        }
    } 
}
