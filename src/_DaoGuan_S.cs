/*
 * Drives a bendable, linkable tube piece in a Unity lab scene, in one of three variants chosen in
 * Awake from the GameObject's name prefix: mlType "H" (one straight segment), "HL" (two
 * perpendicular arms) or "L" (a vertical run). Awake registers drag controls in Lab3D.tranCtrls
 * and builds a LabObject with link-by and link-to entries, data slots and limits, then adds it to
 * Lab3D.labObjs. Start restores the transform and endpoint positions from that LabObject and runs
 * Update once. Each Update reshapes the visible parts between the endpoint children, keeps
 * endpoints above a minimum height, refreshes link properties and moves the piece to satisfy its
 * links. LateUpdate walks ChemCommon.logicDaoGuans, emits particles from the endpoint particle
 * systems out of amounts stored in labObj.floatDates and keeps them inside the linked container.
 * Start, Update and LateUpdate index the lists built in Awake, so their order there must not
 * change.
 */
using System;
using UnityEngine;
public class _DaoGuan_S : MonoBehaviour
{

    #region 数据

    /// <summary>
    /// The GameObject this component sits on; every child lookup below searches under it.
    /// </summary>
    GameObject gmeObjMain; //小物体
    GameObject shapesH; //H型
    GameObject shapesV; //V型
    /// <summary>
    /// Axis meshes whose renderers Update shows or hides; shapeV is found only for the HL and L
    /// variants.
    /// </summary>
    GameObject shapeH;
    GameObject shapeV;
    /// <summary>
    /// Endpoint children found by the prefixes "ZuoBiao0" and "ZuoBiao1"; their local positions are
    /// saved in labObj.vector3Dates[0] and [1] and restored in Start.
    /// </summary>
    GameObject linkToCenter1;
    GameObject linkToCenter2;
    GameObject cylinder1;
    GameObject cylinder2;
    GameObject sphere1;
    GameObject sphere2;
    /// <summary>
    /// Corner piece, found only for the HL variant and turned in Update to match the quadrant of
    /// the two arms.
    /// </summary>
    GameObject sphereHalf;

    /// <summary>
    /// Particle objects found by name prefix; C1 is used when a logic entry gives link number 1 and
    /// C2 for any other number.
    /// </summary>
    GameObject gmeParticleQiPaoTypeC1;
    GameObject gmeParticleQiPaoTypeC2;
    ParticleSystem psQiPaoTypeC1;
    ParticleSystem psQiPaoTypeC2;

    /// <summary>
    /// Cached emission modules; LateUpdate sets their rate to zero so only explicit Emit calls add
    /// particles.
    /// </summary>
    ParticleSystem.EmissionModule emQiPaoTypeC1;
    ParticleSystem.EmissionModule emQiPaoTypeC2;

    /// <summary>
    /// Third anchor child, looked up only for the L variant, where it is the fixed lower end of the
    /// vertical run.
    /// </summary>
    GameObject linkToCenter3;
    LabObject labObj; //拉伸用的实验物体
    /// <summary>
    /// Variant key: "H", "HL" or "L". It stays null when the name matches none of the handled
    /// prefixes, and null then takes every `!= "L"` branch.
    /// </summary>
    string mlType;
    /// <summary>
    /// True only for names starting with DG1-3DCaoZuoTai; such pieces get a fixed endpoint layout
    /// in Awake and a 0.05 floor in Start.
    /// </summary>
    bool isHV;

    /// <summary>
    /// Forces the recentering block of the H branch in Update on the first pass, even when the
    /// segment already sits at the origin.
    /// </summary>
    bool isFirstUpdate = true;
    Lab3D.LinkedTo tmpLinkTo1;
    Lab3D.LinkedTo tmpLinkTo2;
    Lab3D.LinkedBy tmpLinkBy1;
    Lab3D.LinkedBy tmpLinkBy2;
    /// <summary>
    /// Recomputed in each Update for non-L pieces: 0.005 by default, raised to 0.105 for an
    /// endpoint that links to nothing but is linked by an object whose name starts with DiZuo.
    /// </summary>
    float MinHeight_1; //接线点1最低高度
    float MinHeight_2; //接线点2最低高度


    #endregion


    #region 入口

    /// <summary>
    /// Must run before Start, Update and LateUpdate, since all of them index the lists and data
    /// slots created here.
    /// </summary>
    void Awake()
    {
        isHV = false;
        isFirstUpdate = true;
        gmeObjMain = gameObject; //设置小物体

        // "QiPao" and "QiPao1" are matched with StartsWith, so which child each lookup returns
        // depends on Lab3D.GetChildGameObjectStartsWith and on the child order.
        gmeParticleQiPaoTypeC1 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "QiPao");
        psQiPaoTypeC1 = gmeParticleQiPaoTypeC1.GetComponent<ParticleSystem>();
        emQiPaoTypeC1 = psQiPaoTypeC1.emission;
        gmeParticleQiPaoTypeC2 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "QiPao1");
        psQiPaoTypeC2 = gmeParticleQiPaoTypeC2.GetComponent<ParticleSystem>();
        emQiPaoTypeC2 = psQiPaoTypeC2.emission;

        if (gmeObjMain.name.StartsWith("DG1-3DCaoZuoTai"))
        {
            mlType = "H";
            // Post-increment: if Lab3D.ObjNameNO is 7 the name becomes "DG1-3DCaoZuoTai_7" and the
            // counter moves to 8. The prefix is kept, so the StartsWith check at the prefab-name
            // step still matches after renaming.
            gmeObjMain.name = "DG1-3DCaoZuoTai_" + Lab3D.ObjNameNO++;
            shapesH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LingJianXiangGuanZuoBiao");
            shapeH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "X-1");
            isHV = true;
        }
        else if (gmeObjMain.name.StartsWith("DG1-2KaiDu"))
        {
            mlType = "H";
            gmeObjMain.name = "DG1-2KaiDu_" + Lab3D.ObjNameNO++;
            shapesH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LingJianXiangGuanZuoBiao");
            shapeH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "X-1");
        }
        else if (gmeObjMain.name.StartsWith("DG1-4RongPingCaoZuoTai"))
        {
            // This prefix gets no mlType, no rename and no shape lookups; the code further down
            // runs with mlType null.
            Debug.LogError("mlType error");
        }
        else if (gmeObjMain.name.StartsWith("DG1-1QiYaCaoZuoTai"))
        {
            // HL needs both arm groups, the horizontal one (LingJianXiangGuanZuoBiao / X-1) and
            // the vertical one (ZuoBiaoFen / Y-1), plus the corner ball.
            mlType = "HL";
            gmeObjMain.name = "DG1-1QiYaCaoZuoTai_" + Lab3D.ObjNameNO++;
            shapesH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LingJianXiangGuanZuoBiao");
            shapeH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "X-1");
            shapesV = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ZuoBiaoFen");
            shapeV = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Y-1");
            sphereHalf = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "BallHalf");
        }
        else if (gmeObjMain.name.StartsWith("DG1-1Bio"))
        {
            mlType = "L";
            gmeObjMain.name = "DG1-1Bio_" + Lab3D.ObjNameNO++;
            shapesV = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ZuoBiaoDu");
            shapeV = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Y-2");
            shapesH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LingJianXiangGuanZuoBiao");
            shapeH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "X-1");
        }

        // Looked up for every variant; the L variant also uses "ZuoBiao2" as its lower anchor.
        linkToCenter1 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ZuoBiao0");
        linkToCenter2 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ZuoBiao1");
        if (mlType == "L")
        {
            linkToCenter3 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ZuoBiao2");
        }

        // Starting layout for isHV pieces: the endpoints sit 0.05 above and below the origin and
        // turn -90 degrees about z, giving a vertical segment 0.1 long.
        if (isHV)
        {
            gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            linkToCenter1.transform.localPosition = new Vector3(0f, 0.05f, 0f);
            linkToCenter1.transform.Rotate(0f, 0f, -90f);
            linkToCenter2.transform.localPosition = new Vector3(0f, -0.05f, 0f);
            linkToCenter2.transform.Rotate(0f, 0f, -90f);
        }

        // End markers; Update turns their renderers on or off depending on whether each endpoint
        // is linked.
        cylinder1 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ZhouC2");
        cylinder2 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ZhouC3");
        sphere1 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Ball");
        sphere2 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Ball2");

        //拖拽控制
        if (mlType != "L")
        {
            // One drag control per endpoint for non-L pieces. They start as type 1, and Update
            // switches the H and HL controls to type 2 while an "上" link exists.
            Lab3D.TranslateControl tranCtlSelf1 = new Lab3D.TranslateControl();
            tranCtlSelf1.gameObject = linkToCenter1;
            tranCtlSelf1.type = 1;
            tranCtlSelf1.isCheckMinMax = false; //是否检查Min和Max，默认检查
            tranCtlSelf1.position = new Vector3(0, 0, 0);
            // H drags both endpoints along a local y line from -1 to 1. HL drags endpoint 1 along
            // x and endpoint 2 along y, which matches the HL layout in Update (endpoint 1 at local
            // (disX,0,0), endpoint 2 at (0,disY,0)).
            if (mlType == "H")
            {
                tranCtlSelf1.lineBegin = new Vector3(0, -1, 0);
                tranCtlSelf1.lineEnd = new Vector3(0, 1, 0);
                tranCtlSelf1.rotate = new Vector3(90, 0, 0);//改好坐标轴
            }
            else if (mlType == "V")
            {
                Debug.LogError("mlType error");
            }
            else if (mlType == "HL")
            {
                tranCtlSelf1.lineBegin = new Vector3(-1, 0, 0);
                tranCtlSelf1.lineEnd = new Vector3(1, 0, 0);
                tranCtlSelf1.rotate = new Vector3(90, 0, 0);//改好坐标轴
            }
            Lab3D.tranCtrls.Add(tranCtlSelf1);

            Lab3D.TranslateControl tranCtlSelf2 = new Lab3D.TranslateControl();
            tranCtlSelf2.gameObject = linkToCenter2;
            tranCtlSelf2.type = 1;
            tranCtlSelf2.isCheckMinMax = false; //是否检查Min和Max，默认检查
            tranCtlSelf2.position = new Vector3(0, 0, 0);
            if (mlType == "H")
            {
                tranCtlSelf2.lineBegin = new Vector3(0, -1, 0);
                tranCtlSelf2.lineEnd = new Vector3(0, 1, 0);
                tranCtlSelf2.rotate = new Vector3(90, 0, 0);//改好坐标轴
            }
            else if (mlType == "V")
            {
                Debug.LogError("mlType error");
            }
            else if (mlType == "HL")
            {
                tranCtlSelf2.lineBegin = new Vector3(0, -1, 0);
                tranCtlSelf2.lineEnd = new Vector3(0, 1, 0);
                tranCtlSelf2.rotate = new Vector3(90, 0, 0);//改好坐标轴
            }
            Lab3D.tranCtrls.Add(tranCtlSelf2);
        }
        else
        {
            // The L variant has one type-3 control on endpoint 1 along local y from 0.1 to 1; the
            // 0.1 start matches the minimum local height Update enforces for that endpoint.
            Lab3D.TranslateControl tranCtlSelf3 = new Lab3D.TranslateControl();
            tranCtlSelf3.gameObject = linkToCenter1;
            tranCtlSelf3.type = 3;
            tranCtlSelf3.isCheckMinMax = false; //是否检查Min和Max，默认检查
            tranCtlSelf3.position = new Vector3(0, 0, 0);
            tranCtlSelf3.lineBegin = new Vector3(0, 0.1f, 0);
            tranCtlSelf3.lineEnd = new Vector3(0, 1, 0);
            tranCtlSelf3.rotate = new Vector3(90, 0, 0);//改好坐标轴
            Lab3D.tranCtrls.Add(tranCtlSelf3);
        }

        //变量设置
        labObj = new LabObject();
        // The LabObject is the record other Lab3D code works with; its name copies the renamed
        // GameObject.
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.parentName = "";

        // The prefab name depends on the variant and the name prefix; the L variant and unmatched
        // names get none here.
        if (mlType == "H")
        {
            if (gmeObjMain.name.StartsWith("DG1-3DCaoZuoTai"))
            {
                labObj.prefabName = "_yl"; //预制物名
            }
            else
            {
                labObj.prefabName = "_yl1"; //预制物名
            }
        }
        else if (mlType == "HL")
        {
            labObj.prefabName = "_yl2"; //预制物名
        }

        // The same string serves as the linkNameSW of the "上" link-to entry and as the name passed
        // to Lab3D.AddTCBoxA.
        labObj.type = "ZuoBiaoChangDu";
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.mass = 0;
        labObj.limitPXType = 2; //二维散布
        labObj.limitPYType = 2; //二维散布
        labObj.limitPZType = 2;
        // Movement limits are the desktop bounds inset by 0.03 on x and z, with the floor raised
        // by 0.005; for example desktopMin.x = -0.5 gives -0.47.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.03f, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z + 0.03f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.03f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.03f);
        labObj.limitEXType = 0; //一维散布
        labObj.limitEYType = 1; //第二维为可变
        labObj.limitEZType = 1; //第二维为可变
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;

        //线连
        Lab3D.LinkByProperty lbpZuoBiaoZero = new Lab3D.LinkByProperty();
        // Link-by entries: index 0 belongs to ZuoBiao0 and index 1 to ZuoBiao1.
        // UpdateLinkByPropertys addresses them by index, so their order is fixed. The catch range
        // is ±0.01 in x and y but only ±0.0001 in z.
        lbpZuoBiaoZero.linkType = "左";
        lbpZuoBiaoZero.linkNameSW = "ZuoBiao0";
        lbpZuoBiaoZero.maxLinkCount = 1;
        lbpZuoBiaoZero.rangeMin.x = -0.01f;
        lbpZuoBiaoZero.rangeMax.x = 0.01f;
        lbpZuoBiaoZero.rangeMin.y = -0.01f;
        lbpZuoBiaoZero.rangeMax.y = 0.01f;
        lbpZuoBiaoZero.rangeMin.z = -0.0001f;
        lbpZuoBiaoZero.rangeMax.z = 0.0001f;
        labObj.linkByPropertys.Add(lbpZuoBiaoZero);

        Lab3D.LinkByProperty lbpZuoBiaoOne = new Lab3D.LinkByProperty();
        lbpZuoBiaoOne.linkType = "左";
        lbpZuoBiaoOne.linkNameSW = "ZuoBiao1";
        if (mlType != "L")
        {
            lbpZuoBiaoOne.maxLinkCount = 1;
        }
        else
        {
            // The L variant accepts no link on its second endpoint, and UpdateLinkByPropertys also
            // keeps that entry disabled.
            lbpZuoBiaoOne.maxLinkCount = 0;
        }
        lbpZuoBiaoOne.rangeMin.x = -0.01f;
        lbpZuoBiaoOne.rangeMax.x = 0.01f;
        lbpZuoBiaoOne.rangeMin.y = -0.01f;
        lbpZuoBiaoOne.rangeMax.y = 0.01f;
        lbpZuoBiaoOne.rangeMin.z = -0.0001f;
        lbpZuoBiaoOne.rangeMax.z = 0.0001f;
        labObj.linkByPropertys.Add(lbpZuoBiaoOne);

        //线接
        Lab3D.LinkToProperty ltpZuoBiao0 = new Lab3D.LinkToProperty();
        // Link-to order for non-L pieces, which UpdateLinkToPropertys relies on: [0] ZuoBiao0 左,
        // [1] ZuoBiaoChangDu 上, [2] ZuoBiao1 左, [3] ZuoBiao0 自由, [4] ZuoBiao1 自由, [5] ZuoBiao0 右,
        // [6] ZuoBiao1 右. The L variant gets only entry [0].
        ltpZuoBiao0.linkType = "左"; //连接类型
        ltpZuoBiao0.linkNameSW = "ZuoBiao0"; //子物体名_接线名
        ltpZuoBiao0.position = new Vector3(0, 0, 0); //设置偏移
        ltpZuoBiao0.xRevType = 1;
        ltpZuoBiao0.yRevType = 1;
        ltpZuoBiao0.zRevType = 1;
        ltpZuoBiao0.rangeMin.x = 0f; //设置相对范围
        ltpZuoBiao0.rangeMin.y = 0f;
        ltpZuoBiao0.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(ltpZuoBiao0);

        if (mlType != "L")
        {
            Lab3D.LinkToProperty ltpZuoBiao1 = new Lab3D.LinkToProperty();
            ltpZuoBiao1.linkType = "上"; //连接类型
            ltpZuoBiao1.linkNameSW = "ZuoBiaoChangDu"; //子物体名_接线名
            ltpZuoBiao1.position = new Vector3(0, 0, 0); //设置偏移
            ltpZuoBiao1.xRevType = 1;
            ltpZuoBiao1.yRevType = 2;
            ltpZuoBiao1.zRevType = 1;
            ltpZuoBiao1.rangeMin.x = 0f; //设置相对范围
            // Starting "上" range of 0 to 0.03 in y; Update overwrites it for H once the segment is
            // vertical, and for HL on every frame.
            if (mlType == "H" || mlType == "HL")
            {
                ltpZuoBiao1.rangeMin.y = 0f;
                ltpZuoBiao1.rangeMax.y = 0.03f;
                ltpZuoBiao1._rangeMin.y = 0f;
                ltpZuoBiao1._rangeMax.y = 0.03f;
            }
            ltpZuoBiao1.rangeMin.z = 0f;
            ltpZuoBiao1.isStrong = true; //被接线强制
            labObj.linkToPropertys.Add(ltpZuoBiao1);

            Lab3D.LinkToProperty ltpZuoBiao2 = new Lab3D.LinkToProperty();
            ltpZuoBiao2.linkType = "左"; //连接类型
            ltpZuoBiao2.linkNameSW = "ZuoBiao1"; //子物体名_接线名
            ltpZuoBiao2.position = new Vector3(0, 0, 0); //设置偏移
            ltpZuoBiao2.xRevType = 1;
            ltpZuoBiao2.yRevType = 1;
            ltpZuoBiao2.zRevType = 1;
            ltpZuoBiao2.rangeMin.x = 0f; //设置相对范围
            ltpZuoBiao2.rangeMin.y = 0f;
            ltpZuoBiao2.rangeMin.z = 0f;
            labObj.linkToPropertys.Add(ltpZuoBiao2);

            Lab3D.LinkToProperty ltpZuoBiao3 = new Lab3D.LinkToProperty();
            ltpZuoBiao3.linkType = "自由"; //连接类型
            ltpZuoBiao3.linkNameSW = "ZuoBiao0"; //子物体名_接线名
            ltpZuoBiao3.position = new Vector3(0, 0, 0); //设置偏移
            ltpZuoBiao3.xRevType = 1;
            ltpZuoBiao3.yRevType = 1;
            ltpZuoBiao3.zRevType = 1;
            ltpZuoBiao3.rangeMin.x = 0f; //设置相对范围
            ltpZuoBiao3.rangeMin.y = 0f;
            ltpZuoBiao3.rangeMin.z = 0f;
            ltpZuoBiao3.isStrong = true; //被接线强制
            labObj.linkToPropertys.Add(ltpZuoBiao3);

            Lab3D.LinkToProperty ltpZuoBiao4 = new Lab3D.LinkToProperty();
            ltpZuoBiao4.linkType = "自由"; //连接类型
            ltpZuoBiao4.linkNameSW = "ZuoBiao1"; //子物体名_接线名
            ltpZuoBiao4.position = new Vector3(0, 0, 0); //设置偏移
            ltpZuoBiao4.xRevType = 1;
            ltpZuoBiao4.yRevType = 1;
            ltpZuoBiao4.zRevType = 1;
            ltpZuoBiao4.rangeMin.x = 0f; //设置相对范围
            ltpZuoBiao4.rangeMin.y = 0f;
            ltpZuoBiao4.rangeMin.z = 0f;
            ltpZuoBiao4.isStrong = true; //被接线强制
            labObj.linkToPropertys.Add(ltpZuoBiao4);

            Lab3D.LinkToProperty ltpZuoBiao5 = new Lab3D.LinkToProperty();
            ltpZuoBiao5.linkType = "右"; //连接类型
            ltpZuoBiao5.linkNameSW = "ZuoBiao0"; //子物体名_接线名
            ltpZuoBiao5.position = new Vector3(0, 0, 0); //设置偏移
            ltpZuoBiao5.xRevType = 1;
            ltpZuoBiao5.yRevType = 1;
            ltpZuoBiao5.zRevType = 1;
            ltpZuoBiao5.rangeMin.x = 0f; //设置相对范围
            ltpZuoBiao5.rangeMin.y = 0f;
            ltpZuoBiao5.rangeMin.z = 0f;
            ltpZuoBiao5.isStrong = true; //被接线强制
            labObj.linkToPropertys.Add(ltpZuoBiao5);

            Lab3D.LinkToProperty ltpZuoBiao6 = new Lab3D.LinkToProperty();
            ltpZuoBiao6.linkType = "右"; //连接类型
            ltpZuoBiao6.linkNameSW = "ZuoBiao1"; //子物体名_接线名
            ltpZuoBiao6.position = new Vector3(0, 0, 0); //设置偏移
            ltpZuoBiao6.xRevType = 1;
            ltpZuoBiao6.yRevType = 1;
            ltpZuoBiao6.zRevType = 1;
            ltpZuoBiao6.rangeMin.x = 0f; //设置相对范围
            ltpZuoBiao6.rangeMin.y = 0f;
            ltpZuoBiao6.rangeMin.z = 0f;
            ltpZuoBiao6.isStrong = true; //被接线强制
            labObj.linkToPropertys.Add(ltpZuoBiao6);
        }

        // Called after all link-to entries are added.
        Lab3D.AddTCBoxA(labObj, "ZuoBiaoChangDu");

        // Data slots that later code reads by index. floatDates[0] and [1] are the pending
        // emission amounts for link numbers 1 and 2, read and reduced in LateUpdate.
        // vector3Dates[0] and [1] hold the endpoint local positions, and for HL [2] and [3] hold
        // the two arm scales.
        labObj.intDates.Add(0);
        labObj.floatDates.Add(0);
        labObj.floatDates.Add(0);
        labObj.floatDates.Add(0);
        labObj.floatDates.Add(0);
        labObj.vector3Dates.Add(linkToCenter1.transform.localPosition);
        labObj.vector3Dates.Add(linkToCenter2.transform.localPosition);
        if (mlType == "HL")
        {
            labObj.vector3Dates.Add(shapesH.transform.localScale);
            labObj.vector3Dates.Add(shapesV.transform.localScale);
        }

        //添加到数据库
        Lab3D.labObjs.Add(labObj);
    }
    #endregion


    #region 修正气泡
    /// <summary>
    /// 修正导管接入容器内的气泡位置
    /// </summary>
    /// <param name="psArg">粒子组件</param>
    /// <param name="labObjOtherArg">另一个容器</param>
    void QiPaoXiuZhengDG(ParticleSystem psArg, LabObjectChem labObjOtherArg)
    {
        // Works in the container's local space. Each particle is pushed outward horizontally from
        // the emitter, then removed, clamped to the floor or ceiling, or held inside the wall
        // profile, and written back in world space. rongQi.HRStep rows are (height, radius) pairs
        // read in rising height order.
        Transform otherTrans = labObjOtherArg.gmeObj.transform;
        var rongQi = labObjOtherArg.labRongQi;
        //粒子发射点在容器中的位置
        Vector3 psInLocal = otherTrans.InverseTransformPoint(psArg.transform.position);
        // The array is sized to the current particle count, and GetParticles reports how many it
        // filled; SetParticles at the end writes back exactly that many.
        ParticleSystem.Particle[] pArray = new ParticleSystem.Particle[psArg.particleCount];
        int count = psArg.GetParticles(pArray);
        // Margin kept between particles and every wall, floor or cut plane.
        float minWW = 0.0025f;
        // When isDaoZhi is set, the cut plane is horizontal and particles below it are removed
        // while the top ring acts as the ceiling. When it is not set, the plane is tilted by
        // oldQingDaoDeg and the bottom ring acts as the floor.
        bool isDaoZhi = rongQi.isDaoZhi;
        float cutRad = 0f;
        if (!isDaoZhi)
        {
            // With θ = cutRad, the tilted test below compares x·sinθ + y·cosθ against the same
            // projection of cutPlanePosition minus 0.0025. At θ = 0 it reduces to y > cut.y −
            // 0.0025, so particles above the plane are removed.
            cutRad = rongQi.oldQingDaoDeg * Mathf.Deg2Rad;
        }

        for (int i = 0; i < count; i++)
        {
            Vector3 pointInLocal = otherTrans.InverseTransformPoint(pArray[i].position);
            float x = pointInLocal.x;
            float y = pointInLocal.y;
            float z = pointInLocal.z;

            //以发射点为中心向外扩散
            float spreadX = x - psInLocal.x;
            float spreadZ = z - psInLocal.z;
            float spreadLen = Mathf.Sqrt(spreadX * spreadX + spreadZ * spreadZ);
            float spreadRad = Math3D.XYToRad(spreadX, spreadZ);
            spreadLen += 0.01f * Time.deltaTime;
            x = psInLocal.x + spreadLen * Mathf.Cos(spreadRad);
            z = psInLocal.z + spreadLen * Mathf.Sin(spreadRad);

            // Polar coordinates around the container's local y axis; the wall clamps below compare
            // len against a ring radius and keep rad.
            float len = Mathf.Sqrt(x * x + z * z);
            float rad = Math3D.XYToRad(x, z);
            bool isDone = false;

            if (isDaoZhi)
            {
                //截止面处剔除气泡
                if (y - minWW < rongQi.cutPlanePosition.y)
                {
                    // A removed particle is moved far away and given zero lifetime, so the
                    // particle system drops it.
                    pArray[i].position = new Vector3(0f, 1000f, 0f);
                    pArray[i].remainingLifetime = 0f;
                    isDone = true;
                }
                //顶端限制
                else if (y + minWW > rongQi.HRStep[rongQi.HRCount - 1, 0])
                {
                    // At the ceiling the clamp radius is the top ring radius.
                    float radius = rongQi.HRStep[rongQi.HRCount - 1, 1] - minWW;
                    // The ceiling sits 0.0025 below the top ring height. A particle outside the
                    // shrunken top radius is pulled in to that radius along its own angle.
                    float top = rongQi.HRStep[rongQi.HRCount - 1, 0] - minWW;
                    if (len > radius)
                    {
                        pArray[i].position = otherTrans.TransformPoint(new Vector3(radius * Mathf.Cos(rad), top, radius * Mathf.Sin(rad)));
                    }
                    else
                    {
                        pArray[i].position = otherTrans.TransformPoint(new Vector3(x, top, z));
                    }
                    // Vertical velocity is zeroed so a clamped particle stays at the ceiling
                    // instead of pressing through it again next frame.
                    pArray[i].velocity = new Vector3(pArray[i].velocity.x, 0f, pArray[i].velocity.z);
                    isDone = true;
                }
            }
            else
            {
                //截止面外剔除气泡
                if (x * Mathf.Sin(cutRad) + y * Mathf.Cos(cutRad) > -minWW + rongQi.cutPlanePosition.y * Mathf.Cos(cutRad) + rongQi.cutPlanePosition.x * Mathf.Sin(cutRad))
                {
                    pArray[i].position = new Vector3(0f, 1000f, 0f);
                    pArray[i].remainingLifetime = 0f;
                    isDone = true;
                }
                //底端限制
                else if (y < rongQi.HRStep[0, 0] + minWW)
                {
                    // Floor clamp for the tilted case, using the first HRStep row, raised by the
                    // margin and with a radius shrunk by it.
                    float radius = rongQi.HRStep[0, 1] - minWW;
                    float bottom = rongQi.HRStep[0, 0] + minWW;
                    if (len > radius)
                    {
                        pArray[i].position = otherTrans.TransformPoint(new Vector3(radius * Mathf.Cos(rad), bottom, radius * Mathf.Sin(rad)));
                    }
                    else
                    {
                        pArray[i].position = otherTrans.TransformPoint(new Vector3(x, bottom, z));
                    }
                    pArray[i].velocity = new Vector3(pArray[i].velocity.x, 0f, pArray[i].velocity.z);
                    isDone = true;
                }
            }

            //限制在容器壁内
            if (!isDone)
            {
                // Finds the segment with HRStep[k,0] ≤ y < HRStep[k+1,0] and interpolates its
                // radius linearly. A y outside every segment gets no wall clamp.
                for (int k = 0; k < rongQi.HRCount - 1; k++)
                {
                    if (y >= rongQi.HRStep[k, 0] && y < rongQi.HRStep[k + 1, 0])
                    {
                        // Example: rows (0.00, 0.02) and (0.04, 0.03) with y = 0.01 give the
                        // fraction 1 − 0.03/0.04 = 0.25, so radius = 0.02 + 0.25·0.01 − 0.0025 =
                        // 0.02. A particle with len 0.025 is pulled in to 0.02.
                        float radius = rongQi.HRStep[k, 1] + (1f - (rongQi.HRStep[k + 1, 0] - y) / (rongQi.HRStep[k + 1, 0] - rongQi.HRStep[k, 0])) * (rongQi.HRStep[k + 1, 1] - rongQi.HRStep[k, 1]) - minWW;
                        if (len > radius)
                        {
                            pArray[i].position = otherTrans.TransformPoint(new Vector3(radius * Mathf.Cos(rad), y, radius * Mathf.Sin(rad)));
                            isDone = true;
                        }
                        break;
                    }
                }
            }

            if (!isDone)
            {
                // Particles no rule touched keep their spread x and z and their original y.
                pArray[i].position = otherTrans.TransformPoint(new Vector3(x, y, z));
            }
        }

        psArg.SetParticles(pArray, count);
    }

    /// <summary>
    /// 修正水槽内的气泡位置
    /// </summary>
    /// <param name="psArg">粒子组件</param>
    /// <param name="labObjOtherArg">水槽</param>
    void QiPaoXiuZhengDGInShuiCao(ParticleSystem psArg, LabObject labObjOtherArg)
    {
        // Same spread step as QiPaoXiuZhengDG, but against hard-coded local bounds: x within
        // ±0.092, z within ±0.063, floor at 0.005 and removal above 0.056. Nothing is read from
        // the object except its transform.
        Transform otherTrans = labObjOtherArg.gmeObj.transform;
        //粒子发射点在水槽中的位置
        Vector3 psInLocal = otherTrans.InverseTransformPoint(psArg.transform.position);
        ParticleSystem.Particle[] pArray = new ParticleSystem.Particle[psArg.particleCount];
        int count = psArg.GetParticles(pArray);

        for (int i = 0; i < count; i++)
        {
            Vector3 pointInLocal = otherTrans.InverseTransformPoint(pArray[i].position);
            float y = pointInLocal.y;
            float x = pointInLocal.x;
            float z = pointInLocal.z;
            float minWW = 0.0025f;

            //以发射点为中心向外扩散
            float spreadX = x - psInLocal.x;
            float spreadZ = z - psInLocal.z;
            float spreadLen = Mathf.Sqrt(spreadX * spreadX + spreadZ * spreadZ);
            float spreadRad = Math3D.XYToRad(spreadX, spreadZ);
            spreadLen += 0.01f * Time.deltaTime;
            x = psInLocal.x + spreadLen * Mathf.Cos(spreadRad);
            z = psInLocal.z + spreadLen * Mathf.Sin(spreadRad);

            //液面以上剔除气泡
            if (y > 0.056f)
            {
                // Sent away with zero lifetime, the same removal used for containers; continue
                // skips the write-back.
                pArray[i].position = new Vector3(0f, 1000f, 0f);
                pArray[i].remainingLifetime = 0f;
                continue;
            }

            //水槽壁
            if (x < -0.092f)
            {
                // Only points past a wall are moved, and they land 0.0025 inside it: x = -0.1
                // becomes -0.0895, while x = 0.091 stays as it is.
                x = -0.092f + minWW;
            }
            else if (x > 0.092f)
            {
                x = 0.092f - minWW;
            }

            //水槽底
            if (y < 0.005f + minWW)
            {
                // On the floor, y is raised to 0.0075, z is clamped like x, and vertical velocity
                // is zeroed so the particle rests there.
                y = 0.005f + minWW;
                if (z < -0.063f)
                {
                    z = -0.063f + minWW;
                }
                else if (z > 0.063f)
                {
                    z = 0.063f - minWW;
                }
                pArray[i].velocity = new Vector3(pArray[i].velocity.x, 0f, pArray[i].velocity.z);
            }
            else
            {
                if (z < -0.063f)
                {
                    z = -0.063f + minWW;
                }
                else if (z > 0.063f)
                {
                    z = 0.063f - minWW;
                }
            }

            pArray[i].position = otherTrans.TransformPoint(new Vector3(x, y, z));
        }

        psArg.SetParticles(pArray, count);
    }
    #endregion


    #region 更新渲染
    //渲染中
    void LateUpdate()
    {
        //更改物体自身参数
        labObj.vector3Dates[0] = linkToCenter1.transform.localPosition;
        // Both endpoint positions, and for HL the two arm scales, are copied into vector3Dates
        // every frame so Start can restore them.
        labObj.vector3Dates[1] = linkToCenter2.transform.localPosition;
        if (mlType == "HL")
        {
            labObj.vector3Dates[2] = shapesH.transform.localScale;
            labObj.vector3Dates[3] = shapesV.transform.localScale;
        }

        // Angle of the vector from particle object C2 to C1 in the x-y plane. Start speed is −0.05
        // times its sine, so it is −0.05 when the sine is 1 and 0 when the sine is 0.
        float qiPaoRad = Math3D.XYToRad(gmeParticleQiPaoTypeC1.transform.position.x - gmeParticleQiPaoTypeC2.transform.position.x, gmeParticleQiPaoTypeC1.transform.position.y - gmeParticleQiPaoTypeC2.transform.position.y);
        psQiPaoTypeC1.startSpeed = -0.05f * Mathf.Sin(qiPaoRad);
        psQiPaoTypeC2.startSpeed = -0.05f * Mathf.Sin(qiPaoRad);

        // Start size is reset to 0.006 every frame for both systems.
        psQiPaoTypeC1.startSize = 0.006f;
        psQiPaoTypeC2.startSize = 0.006f;

        // The L variant's second system never gets a start speed.
        if (mlType == "L")
        {
            psQiPaoTypeC2.startSpeed = 0f;
        }

        //阀是否正常，控制气泡生成及是否允许修正
        foreach (ChemCommon.LogicDaoGuan ldg in ChemCommon.logicDaoGuans)
        {
            //本导管为导管1
            if (ldg.daoGuan1 == labObj)
            {
                // This block runs when this tube is daoGuan1 of a logic entry; daoGuan1LinkNO
                // picks the particle system. A null tempM1 means labObj1 is missing or is not a
                // LabObjectChem, and the later else-if branches tell those cases apart.
                LabObjectChem tempM1 = ldg.labObj1 as LabObjectChem;
                ParticleSystem tempPS1; //粒子
                ParticleSystem.EmissionModule tempEM1;
                if (ldg.daoGuan1LinkNO == 1)
                {
                    tempPS1 = psQiPaoTypeC1;
                    tempEM1 = emQiPaoTypeC1;
                }
                else
                {
                    tempPS1 = psQiPaoTypeC2;
                    tempEM1 = emQiPaoTypeC2;
                }

                if (tempM1 != null)
                {
                    // Particles run only while Lab3D.iEditStation is 1; any other value pauses
                    // them.
                    if (Lab3D.iEditStation == 1)
                    {
                        if (ldg.isUnderLiquid1)
                        {
                            // The container needs more than 0.1 total liquid volume
                            // (all_yeti_tiji) before anything is emitted.
                            if (tempM1.chemContainer.all_yeti_tiji > 0.1f)
                            {
                                float qiPaoNum;
                                if (ldg.daoGuan1LinkNO == 1)
                                {
                                    qiPaoNum = labObj.floatDates[0];
                                }
                                else
                                {
                                    qiPaoNum = labObj.floatDates[1];
                                }
                                //温度压力修正
                                qiPaoNum = qiPaoNum * (tempM1.chemContainer.wenduK / Lab3D.standardT) / (tempM1.chemContainer.fPa / Lab3D.standardAP);
                                // The amount is scaled by T/standardT, divided by P/standardAP,
                                // then divided by 2.1446607. For example, 4.29 at standard T and P
                                // gives 2.0003, so 2 are emitted and the stored amount drops to
                                // about 0.0007.
                                qiPaoNum = qiPaoNum / 2.1446607f;
                                // Truncation keeps the fractional part for later frames.
                                int emitNum = (int)qiPaoNum;
                                // At 1 or below nothing is emitted and the stored amount is left
                                // as it is.
                                if (qiPaoNum > 1f)
                                {
                                    //保留未发出的部分
                                    if (ldg.daoGuan1LinkNO == 1)
                                    {
                                        // The stored value keeps the fraction (q − emitNum)/q of
                                        // itself, which is the unemitted part in the stored,
                                        // unscaled units.
                                        labObj.floatDates[0] = labObj.floatDates[0] * (qiPaoNum - emitNum) / qiPaoNum;
                                    }
                                    else
                                    {
                                        labObj.floatDates[1] = labObj.floatDates[1] * (qiPaoNum - emitNum) / qiPaoNum;
                                    }
                                    // At most 6 particles are emitted per frame from this system.
                                    if (emitNum > 6)
                                    {
                                        emitNum = 6;
                                    }
                                    // Counter in Math3D, raised here in both daoGuan1 branches but
                                    // in neither daoGuan2 branch.
                                    Math3D.intVar1 += emitNum;
                                    tempPS1.Emit(emitNum);
                                }
                                // Rate zero with Play: the system keeps simulating and moving
                                // particles while only the Emit call above creates them.
                                tempEM1.rate = new ParticleSystem.MinMaxCurve(0f);
                                tempPS1.Play();
                                QiPaoXiuZhengDG(tempPS1, tempM1);
                            }
                            else
                            {
                                // Too little liquid: emission stops and existing particles are
                                // cleared.
                                tempPS1.Stop();
                                tempPS1.Clear();
                            }
                        }
                        else
                        {
                            // Endpoint not under liquid: emission stops, but particles already
                            // alive are still kept inside the container.
                            tempPS1.Stop();
                            QiPaoXiuZhengDG(tempPS1, tempM1);
                        }
                    }
                    else
                    {
                        tempPS1.Pause();
                    }
                }
                else if (ldg.labObj1 == null)
                {
                    // No object on this side of the entry: stop and clear.
                    tempPS1.Stop();
                    tempPS1.Clear();
                }
                else if (ldg.labObj1.name.StartsWith("ShuiCao"))
                {
                    // An object named ShuiCao gets only the environment temperature correction,
                    // with no pressure term, and its particles are confined by
                    // QiPaoXiuZhengDGInShuiCao. When environmentT equals standardT the factor is
                    // 1.
                    if (Lab3D.iEditStation != 1)
                    {
                        tempPS1.Pause();
                    }
                    else
                    {
                        float qiPaoNum;
                        if (ldg.daoGuan1LinkNO == 1)
                        {
                            qiPaoNum = labObj.floatDates[0];
                        }
                        else
                        {
                            qiPaoNum = labObj.floatDates[1];
                        }
                        //temperature K 温度修正。水草
                        qiPaoNum *= Lab3D.environmentT / Lab3D.standardT;
                        qiPaoNum = qiPaoNum / 2.1446607f;
                        int emitNum = (int)qiPaoNum;
                        if (qiPaoNum > 1f)
                        {
                            if (ldg.daoGuan1LinkNO == 1)
                            {
                                labObj.floatDates[0] = labObj.floatDates[0] * (qiPaoNum - emitNum) / qiPaoNum;
                            }
                            else
                            {
                                labObj.floatDates[1] = labObj.floatDates[1] * (qiPaoNum - emitNum) / qiPaoNum;
                            }
                            if (emitNum > 6)
                            {
                                emitNum = 6;
                            }
                            Math3D.intVar1 += emitNum;
                            tempPS1.Emit(emitNum);
                        }
                        tempEM1.rate = new ParticleSystem.MinMaxCurve(0f);
                        tempPS1.Play();
                        QiPaoXiuZhengDGInShuiCao(tempPS1, ldg.labObj1);
                    }
                }
            }

            //本导管为导管2
            if (ldg.daoGuan2 == labObj)
            {
                // Mirror of the daoGuan1 block using the "2" fields. A tube can match both sides
                // of one entry or of different entries, and each match runs.
                LabObjectChem tempM2 = ldg.labObj2 as LabObjectChem;
                ParticleSystem tempPS2;
                ParticleSystem.EmissionModule tempEM2;
                if (ldg.daoGuan2LinkNO == 1)
                {
                    tempPS2 = psQiPaoTypeC1;
                    tempEM2 = emQiPaoTypeC1;
                }
                else
                {
                    tempPS2 = psQiPaoTypeC2;
                    tempEM2 = emQiPaoTypeC2;
                }

                if (tempM2 != null)
                {
                    if (Lab3D.iEditStation == 1)
                    {
                        if (ldg.isUnderLiquid2)
                        {
                            if (tempM2.chemContainer.all_yeti_tiji > 0.1f)
                            {
                                float qiPaoNum;
                                if (ldg.daoGuan2LinkNO == 1)
                                {
                                    qiPaoNum = labObj.floatDates[0];
                                }
                                else
                                {
                                    qiPaoNum = labObj.floatDates[1];
                                }
                                //温度压力修正
                                qiPaoNum = qiPaoNum * (tempM2.chemContainer.wenduK / Lab3D.standardT) / (tempM2.chemContainer.fPa / Lab3D.standardAP);
                                qiPaoNum = qiPaoNum / 2.1446607f;
                                int emitNum = (int)qiPaoNum;
                                if (qiPaoNum > 1f)
                                {
                                    if (ldg.daoGuan2LinkNO == 1)
                                    {
                                        labObj.floatDates[0] = labObj.floatDates[0] * (qiPaoNum - emitNum) / qiPaoNum;
                                    }
                                    else
                                    {
                                        labObj.floatDates[1] = labObj.floatDates[1] * (qiPaoNum - emitNum) / qiPaoNum;
                                    }
                                    if (emitNum > 6)
                                    {
                                        emitNum = 6;
                                    }
                                    tempPS2.Emit(emitNum);
                                }
                                tempEM2.rate = new ParticleSystem.MinMaxCurve(0f);
                                tempPS2.Play();
                                QiPaoXiuZhengDG(tempPS2, tempM2);
                            }
                            else
                            {
                                tempPS2.Stop();
                                tempPS2.Clear();
                            }
                        }
                        else
                        {
                            tempPS2.Stop();
                            QiPaoXiuZhengDG(tempPS2, tempM2);
                        }
                    }
                    else
                    {
                        tempPS2.Pause();
                    }
                }
                else if (ldg.labObj2 == null)
                {
                    tempPS2.Stop();
                    tempPS2.Clear();
                }
                else if (ldg.labObj2.name.StartsWith("ShuiCao"))
                {
                    if (Lab3D.iEditStation != 1)
                    {
                        tempPS2.Pause();
                    }
                    else
                    {
                        float qiPaoNum;
                        if (ldg.daoGuan2LinkNO == 1)
                        {
                            qiPaoNum = labObj.floatDates[0];
                        }
                        else
                        {
                            qiPaoNum = labObj.floatDates[1];
                        }
                        //temperature K 温度修正。水草
                        qiPaoNum *= Lab3D.environmentT / Lab3D.standardT;
                        qiPaoNum = qiPaoNum / 2.1446607f;
                        int emitNum = (int)qiPaoNum;
                        if (qiPaoNum > 1f)
                        {
                            if (ldg.daoGuan2LinkNO == 1)
                            {
                                labObj.floatDates[0] = labObj.floatDates[0] * (qiPaoNum - emitNum) / qiPaoNum;
                            }
                            else
                            {
                                labObj.floatDates[1] = labObj.floatDates[1] * (qiPaoNum - emitNum) / qiPaoNum;
                            }
                            if (emitNum > 6)
                            {
                                emitNum = 6;
                            }
                            tempPS2.Emit(emitNum);
                        }
                        tempEM2.rate = new ParticleSystem.MinMaxCurve(0f);
                        tempPS2.Play();
                        QiPaoXiuZhengDGInShuiCao(tempPS2, ldg.labObj2);
                    }
                }
            }
        }
    }
    #endregion


    #region 初始修正

    void Start()
    {
        //设置修正
        labObj.gmeObj.transform.position = labObj.position0;
        // Rebuilds the rotation as one Rotate of eulerAngles0 from identity. Awake stored these
        // values from the same transform, so changes written into labObj between Awake and Start
        // take effect here.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // Endpoints, and for HL the arm scales, come from vector3Dates, which Awake filled and
        // LateUpdate keeps current.
        linkToCenter1.transform.localPosition = labObj.vector3Dates[0];
        linkToCenter2.transform.localPosition = labObj.vector3Dates[1];
        if (mlType == "HL")
        {
            shapesH.transform.localScale = labObj.vector3Dates[2];
            shapesV.transform.localScale = labObj.vector3Dates[3];
        }
        // isRigidbody is false after Awake, so this runs only when something sets it later.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        //初始修正
        if (isHV)
        {
            // isHV pieces are kept at least 0.05 high, half their starting length of 0.1, so the
            // lower endpoint does not sink below the surface; other pieces are kept at 0.005 or
            // higher.
            if (gameObject.transform.position.y < 0.05f)
            {
                gameObject.transform.position = new Vector3(gameObject.transform.position.x, 0.05f, gameObject.transform.position.z);
            }
        }
        else if (gameObject.transform.position.y < 0.005f)
        {
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, 0.005f, gameObject.transform.position.z);
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        // Calls Update directly so the shape and link properties are valid at once; Unity still
        // calls Update itself afterwards.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }
    #endregion
    //render前静态更新
    void Update()
    {
        //隐藏状态下倾斜时抬高
        if (transform.eulerAngles.x != 0f)
        {
            // While the piece is tilted about x and it or either endpoint is on the NoShowObj
            // layer, limitEXType is set to 1 and the body rises 0.03 on every such frame.
            if (gameObject.layer == LayerMask.NameToLayer("NoShowObj") || linkToCenter1.layer == LayerMask.NameToLayer("NoShowObj") || linkToCenter2.layer == LayerMask.NameToLayer("NoShowObj"))
            {
                labObj.limitEXType = 1;
                gmeObjMain.transform.position += new Vector3(0f, 0.03f, 0f);
            }
        }

        //接线点最低高度
        if (mlType != "L")
        {
            // The floors reset to 0.005 every frame and are raised only while the DiZuo condition
            // below holds.
            MinHeight_1 = 0.005f;
            MinHeight_2 = 0.005f;
            tmpLinkTo1 = Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "ZuoBiao0");
            tmpLinkBy1 = Lab3D.FindLinkedByByLinkNameSW(labObj, "ZuoBiao0");
            tmpLinkTo2 = Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "ZuoBiao1");
            tmpLinkBy2 = Lab3D.FindLinkedByByLinkNameSW(labObj, "ZuoBiao1");
            // The floor is raised only for an endpoint that links to nothing itself but is linked
            // by an object named DiZuo…, which gives 0.105.
            if (tmpLinkTo1 == null && tmpLinkBy1 != null)
            {
                LabObject linkByLabObj1 = Lab3D.FindLabObjectByGuid(tmpLinkBy1.linkByGuid);
                if (linkByLabObj1 != null && linkByLabObj1.gmeObj.name.StartsWith("DiZuo"))
                {
                    MinHeight_1 = 0.105f;
                }
            }
            if (tmpLinkTo2 == null && tmpLinkBy2 != null)
            {
                LabObject linkByLabObj2 = Lab3D.FindLabObjectByGuid(tmpLinkBy2.linkByGuid);
                if (linkByLabObj2 != null && linkByLabObj2.gmeObj.name.StartsWith("DiZuo"))
                {
                    MinHeight_2 = 0.105f;
                }
            }
        }

        if (mlType == "H")
        {
            //拖拽方式
            if (Lab3D.FindLinkedToByType(labObj, "上") != null)
            {
                // While an "上" link exists both drag controls switch to type 2, and otherwise back
                // to type 1. FindTCByGameObject is expected to find both controls registered in
                // Awake.
                Lab3D.FindTCByGameObject(linkToCenter1).type = 2;
                Lab3D.FindTCByGameObject(linkToCenter2).type = 2;
            }
            else if (Lab3D.tranCtrls.Count > 0)
            {
                Lab3D.FindTCByGameObject(linkToCenter1).type = 1;
                Lab3D.FindTCByGameObject(linkToCenter2).type = 1;
            }

            //高度修正
            if (linkToCenter1.layer == LayerMask.NameToLayer("NoShowObj") && Lab3D.mouseState == MouseState.DOWN && linkToCenter1.transform.position.y < MinHeight_1)
            {
                // Only the first matching branch runs. Dragging an endpoint clamps that endpoint
                // to its floor; dragging the body lifts the whole piece; with no drag, both
                // endpoints are clamped separately.
                linkToCenter1.transform.position = new Vector3(linkToCenter1.transform.position.x, MinHeight_1, linkToCenter1.transform.position.z);
            }
            else if (linkToCenter2.layer == LayerMask.NameToLayer("NoShowObj") && Lab3D.mouseState == MouseState.DOWN && linkToCenter2.transform.position.y < MinHeight_2)
            {
                linkToCenter2.transform.position = new Vector3(linkToCenter2.transform.position.x, MinHeight_2, linkToCenter2.transform.position.z);
            }
            else if ((linkToCenter1.transform.position.y <= MinHeight_1 || linkToCenter2.transform.position.y <= MinHeight_2) && gmeObjMain.layer == LayerMask.NameToLayer("NoShowObj") && Lab3D.mouseState == MouseState.DOWN)
            {
                if (linkToCenter1.transform.position.y < linkToCenter2.transform.position.y)
                {
                    // The body rises by the lower endpoint's shortfall: endpoint 1 at y 0.002
                    // against a floor of 0.005 lifts everything by 0.003.
                    gmeObjMain.transform.position += new Vector3(0f, -linkToCenter1.transform.position.y + MinHeight_1, 0f);
                }
                else
                {
                    gmeObjMain.transform.position += new Vector3(0f, -linkToCenter2.transform.position.y + MinHeight_2, 0f);
                }
            }
            else if (linkToCenter1.layer != LayerMask.NameToLayer("NoShowObj") && linkToCenter2.layer != LayerMask.NameToLayer("NoShowObj") && gmeObjMain.layer != LayerMask.NameToLayer("NoShowObj"))
            {
                if (linkToCenter1.transform.position.y < MinHeight_1)
                {
                    linkToCenter1.transform.position = new Vector3(linkToCenter1.transform.position.x, MinHeight_1, linkToCenter1.transform.position.z);
                }
                if (linkToCenter2.transform.position.y < MinHeight_2)
                {
                    linkToCenter2.transform.position = new Vector3(linkToCenter2.transform.position.x, MinHeight_2, linkToCenter2.transform.position.z);
                }
            }

            //长度和角度
            float linkLen = Vector3.Distance(linkToCenter1.transform.position, linkToCenter2.transform.position);
            // The segment is never shorter than 0.03.
            if (linkLen < 0.03f)
            {
                linkLen = 0.03f;
            }
            float linkRad = Math3D.XYToRad(linkToCenter1.transform.position.x - linkToCenter2.transform.position.x, linkToCenter1.transform.position.y - linkToCenter2.transform.position.y);
            // 57.295776 is 180/π, turning the angle into degrees for snapping; it is turned back
            // into radians further down.
            float linkDeg = 57.295776f * linkRad;

            //未两端都接线时，接近水平或竖直则吸附
            if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "ZuoBiao0") == null || Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "ZuoBiao1") == null)
            {
                // Unless both ends are linked, angles within 3° of 0, 90, 180, 270 or 360 snap to
                // that value, with 360 becoming 0. For example, 88.5° becomes 90°.
                if (Mathf.Abs(linkDeg - 0f) < 3f)
                {
                    linkDeg = 0f;
                }
                else if (Mathf.Abs(linkDeg - 90f) < 3f)
                {
                    linkDeg = 90f;
                }
                else if (Mathf.Abs(linkDeg - 180f) < 3f)
                {
                    linkDeg = 180f;
                }
                else if (Mathf.Abs(linkDeg - 270f) < 3f)
                {
                    linkDeg = 270f;
                }
                else if (Mathf.Abs(linkDeg - 360f) < 3f)
                {
                    linkDeg = 0f;
                }
            }
            linkRad = linkDeg / 180f * Mathf.PI;

            // Length is stored as scale × 100: a 0.1 segment gives scale x 10, which HL also reads
            // back as scale / 100.
            shapesH.transform.localScale = new Vector3(linkLen * 100f, 1f, 1f);
            shapesH.transform.rotation = Quaternion.identity;
            shapesH.transform.Rotate(0f, 0f, linkDeg);

            //拖动端点时另一端跟随
            if (linkToCenter1.layer == LayerMask.NameToLayer("NoShowObj") && Lab3D.mouseState == MouseState.DOWN && Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "GuDing1") == null)
            {
                // The dragged endpoint is rebuilt from the other one with the snapped angle and
                // the clamped length, unless a GuDing1 or GuDing2 link exists. Example: endpoint 2
                // at (0, 0.1), length 0.05 and 90° put endpoint 1 at (0, 0.15).
                linkToCenter1.transform.position = new Vector3(linkToCenter2.transform.position.x + linkLen * Mathf.Cos(linkRad), linkToCenter2.transform.position.y + linkLen * Mathf.Sin(linkRad), linkToCenter1.transform.position.z);
            }
            else if (linkToCenter2.layer == LayerMask.NameToLayer("NoShowObj") && Lab3D.mouseState == MouseState.DOWN && Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "GuDing2") == null)
            {
                linkToCenter2.transform.position = new Vector3(linkToCenter1.transform.position.x - linkLen * Mathf.Cos(linkRad), linkToCenter1.transform.position.y - linkLen * Mathf.Sin(linkRad), linkToCenter2.transform.position.z);
            }

            // The segment sits at the endpoints' midpoint in x and y, taking z from endpoint 2.
            shapesH.transform.position = new Vector3((linkToCenter1.transform.position.x + linkToCenter2.transform.position.x) / 2f, (linkToCenter1.transform.position.y + linkToCenter2.transform.position.y) / 2f, linkToCenter2.transform.position.z);

            //以中点为物体原点
            if (isFirstUpdate || Mathf.Abs(shapesH.transform.localPosition.x) > 1e-05 || Mathf.Abs(shapesH.transform.localPosition.y) > 1e-05)
            {
                // Recenters so the segment is the object's origin. Endpoints shift by −offset and
                // the body by +offset, which keeps them in place, and "上" offsets shift too so the
                // attached object follows. Example: offset (0.02, 0, 0) moves the body 0.02 and
                // both endpoints −0.02 locally.
                Vector3 offset = shapesH.transform.localPosition;
                linkToCenter1.transform.localPosition -= offset;
                linkToCenter2.transform.localPosition -= offset;
                linkToCenter1.transform.rotation = Quaternion.identity;
                linkToCenter1.transform.Rotate(0f, 0f, linkDeg - 90f);
                linkToCenter2.transform.rotation = Quaternion.identity;
                linkToCenter2.transform.Rotate(0f, 0f, linkDeg - 90f);
                gmeObjMain.transform.position += offset;
                shapesH.transform.localPosition = Vector3.zero;
                linkToCenter1.transform.localPosition = new Vector3(linkToCenter1.transform.localPosition.x, linkToCenter1.transform.localPosition.y, 0f);
                linkToCenter2.transform.localPosition = new Vector3(linkToCenter2.transform.localPosition.x, linkToCenter2.transform.localPosition.y, 0f);
                for (int k = 0; k < labObj.linkedTos.Count; k++)
                {
                    if (labObj.linkedTos[k].linkToProperty.linkType == "上")
                    {
                        labObj.linkedTos[k].relativePosition += offset;
                    }
                }
            }

            //竖直时允许上类型接线
            if (Mathf.Abs(linkToCenter1.transform.position.x - linkToCenter2.transform.position.x) < 1e-05)
            {
                // Once both endpoints share x within 1e-5, the "上" entry is enabled with a y range
                // from the lower to the upper endpoint's local y; endpoints at 0.05 and −0.05 give
                // −0.05 to 0.05.
                Lab3D.LinkToProperty ltpShang = Lab3D.FindLinkedToPropertyByType(labObj, "上");
                ltpShang.isEnable = true;
                if (linkToCenter1.transform.position.y > linkToCenter2.transform.position.y)
                {
                    ltpShang.rangeMin.y = linkToCenter2.transform.localPosition.y;
                    ltpShang._rangeMin.y = linkToCenter2.transform.localPosition.y;
                    ltpShang.rangeMax.y = linkToCenter1.transform.localPosition.y;
                    ltpShang._rangeMax.y = linkToCenter1.transform.localPosition.y;
                }
                else
                {
                    ltpShang.rangeMin.y = linkToCenter1.transform.localPosition.y;
                    ltpShang._rangeMin.y = linkToCenter1.transform.localPosition.y;
                    ltpShang.rangeMax.y = linkToCenter2.transform.localPosition.y;
                    ltpShang._rangeMax.y = linkToCenter2.transform.localPosition.y;
                }
            }
            else
            {
                Lab3D.FindLinkedToPropertyByType(labObj, "上").isEnable = false;
            }
        }
        else if (mlType == "HL")
        {
            float disX = 0f;
            float disY = 0f;

            //拖拽方式
            if (Lab3D.FindLinkedToByType(labObj, "上") != null)
            {
                // Only endpoint 2's control changes type here, after a null check.
                if (Lab3D.FindTCByGameObject(linkToCenter2) != null)
                {
                    Lab3D.FindTCByGameObject(linkToCenter2).type = 2;
                }
            }
            else if (Lab3D.FindTCByGameObject(linkToCenter2) != null)
            {
                Lab3D.FindTCByGameObject(linkToCenter2).type = 1;
            }

            //高度修正
            if (linkToCenter1.layer == LayerMask.NameToLayer("NoShowObj") && linkToCenter1.transform.position.y < MinHeight_1)
            {
                // Unlike H, these height corrections do not require the mouse to be down.
                linkToCenter1.transform.position = new Vector3(linkToCenter1.transform.position.x, MinHeight_1, linkToCenter1.transform.position.z);
            }
            else if (linkToCenter2.layer == LayerMask.NameToLayer("NoShowObj") && linkToCenter2.transform.position.y < MinHeight_2)
            {
                linkToCenter2.transform.position = new Vector3(linkToCenter2.transform.position.x, MinHeight_2, linkToCenter2.transform.position.z);
            }
            else if (linkToCenter1.transform.position.y <= MinHeight_1 || linkToCenter2.transform.position.y <= MinHeight_2)
            {
                if (linkToCenter1.transform.position.y < linkToCenter2.transform.position.y)
                {
                    gmeObjMain.transform.position += new Vector3(0f, -linkToCenter1.transform.position.y + MinHeight_1, 0f);
                }
                else
                {
                    gmeObjMain.transform.position += new Vector3(0f, -linkToCenter2.transform.position.y + MinHeight_2, 0f);
                }
            }

            // Snapshot of both endpoints, used to put them back after the body is moved below.
            Vector3 pos1 = linkToCenter1.transform.position;
            Vector3 pos2 = linkToCenter2.transform.position;
            if (linkToCenter1.layer == LayerMask.NameToLayer("NoShowObj") && Lab3D.mouseState == MouseState.DOWN)
            {
                //拖动接线点1
                disX = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                // disX = x1 − x2 and disY = y2 − y1. The corner is the origin, with endpoint 1 at
                // local (disX,0,0) and endpoint 2 at (0,disY,0). Each arm is kept at least 0.03
                // long, and 0 becomes −0.03 because it is not positive.
                disY = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;
                if (Mathf.Abs(disX) < 0.03f)
                {
                    disX = disX > 0f ? 0.03f : -0.03f;
                }
                shapesH.transform.localScale = new Vector3(disX * 100f, 1f, 1f);
                if (Mathf.Abs(disY) < 0.03f)
                {
                    disY = disY > 0f ? 0.03f : -0.03f;
                    shapesV.transform.localScale = new Vector3(1f, disY * 100f, 1f);
                    // When the vertical arm is too short, the body moves so the corner sits disY
                    // below endpoint 2, and both endpoints return to their snapshot positions.
                    gmeObjMain.transform.position = new Vector3(gmeObjMain.transform.position.x, linkToCenter2.transform.position.y - disY, gmeObjMain.transform.position.z);
                    linkToCenter1.transform.position = pos1;
                    linkToCenter2.transform.position = pos2;
                }
                else
                {
                    // Otherwise the corner takes endpoint 1's height, the endpoints are re-laid on
                    // the arms, and "上" offsets follow the body's movement.
                    shapesV.transform.localScale = new Vector3(1f, disY * 100f, 1f);
                    Vector3 posBefore = gmeObjMain.transform.position;
                    gmeObjMain.transform.position = new Vector3(gmeObjMain.transform.position.x, linkToCenter1.transform.position.y, gmeObjMain.transform.position.z);
                    linkToCenter1.transform.localPosition = new Vector3(disX, 0f, 0f);
                    linkToCenter2.transform.localPosition = new Vector3(0f, disY, 0f);
                    for (int k = 0; k < labObj.linkedTos.Count; k++)
                    {
                        if (labObj.linkedTos[k].linkToProperty.linkType == "上")
                        {
                            labObj.linkedTos[k].relativePosition += gmeObjMain.transform.position - posBefore;
                        }
                    }
                }
            }
            else if (linkToCenter2.layer == LayerMask.NameToLayer("NoShowObj") && Lab3D.mouseState == MouseState.DOWN)
            {
                //拖动接线点2
                disX = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                disY = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;
                if (Mathf.Abs(disY) < 0.03f)
                {
                    disY = disY > 0f ? 0.03f : -0.03f;
                }
                shapesV.transform.localScale = new Vector3(1f, disY * 100f, 1f);
                if (Mathf.Abs(disX) < 0.03f)
                {
                    disX = disX > 0f ? 0.03f : -0.03f;
                    shapesH.transform.localScale = new Vector3(disX * 100f, 1f, 1f);
                    gmeObjMain.transform.position = new Vector3(linkToCenter1.transform.position.x - disX, linkToCenter1.transform.position.y, gmeObjMain.transform.position.z);
                    linkToCenter1.transform.position = pos1;
                    linkToCenter2.transform.position = pos2;
                }
                else
                {
                    shapesH.transform.localScale = new Vector3(disX * 100f, 1f, 1f);
                    // Dragging endpoint 2 moves the corner to endpoint 2's x and keeps the body's
                    // y.
                    gmeObjMain.transform.position = new Vector3(linkToCenter2.transform.position.x, gmeObjMain.transform.position.y, gmeObjMain.transform.position.z);
                    linkToCenter1.transform.localPosition = new Vector3(disX, 0f, 0f);
                    linkToCenter2.transform.localPosition = new Vector3(0f, disY, 0f);
                }
            }
            else
            {
                disX = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                disY = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;
                // With no drag, the endpoints are placed from the arm scales, the inverse of the
                // ×100 scaling.
                linkToCenter1.transform.localPosition = new Vector3(shapesH.transform.localScale.x / 100f, 0f, 0f);
                linkToCenter2.transform.localPosition = new Vector3(0f, shapesV.transform.localScale.y / 100f, 0f);
            }

            //上类型接线的范围
            foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
            {
                if (ltp.linkType == "上")
                {
                    // The "上" y range covers the vertical arm: scale.y −8 gives 0 to 0.08, and
                    // scale.y 8 gives −0.08 to 0.
                    if (shapesV.transform.localScale.y < 0f)
                    {
                        ltp.rangeMin.y = 0f;
                        ltp.rangeMax.y = -shapesV.transform.localScale.y * 0.01f;
                        ltp._rangeMin.y = 0f;
                        ltp._rangeMax.y = -shapesV.transform.localScale.y * 0.01f;
                    }
                    else
                    {
                        ltp.rangeMin.y = -shapesV.transform.localScale.y * 0.01f;
                        ltp.rangeMax.y = 0f;
                        ltp._rangeMin.y = -shapesV.transform.localScale.y * 0.01f;
                        ltp._rangeMax.y = 0f;
                    }
                }
            }

            //拐角方向
            if (disX > 0f && disY < 0f)
            {
                // The corner ball turns to the quadrant given by the signs of disX and disY; when
                // either is exactly 0, no branch runs and its rotation is left as it is.
                sphereHalf.transform.rotation = Quaternion.identity;
                sphereHalf.transform.Rotate(-90f, 0f, 0f);
            }
            else if (disX > 0f && disY > 0f)
            {
                sphereHalf.transform.localRotation = Quaternion.identity;
                sphereHalf.transform.Rotate(90f, 0f, 0f);
            }
            else if (disX < 0f && disY < 0f)
            {
                sphereHalf.transform.rotation = Quaternion.identity;
                sphereHalf.transform.Rotate(0f, 90f, -90f);
            }
            else if (disX < 0f && disY > 0f)
            {
                sphereHalf.transform.localRotation = Quaternion.identity;
                sphereHalf.transform.Rotate(90f, 180f, 0f);
            }
        }
        else if (mlType == "L")
        {
            //接线点高度跟随所接物体
            if (gameObject.layer != LayerMask.NameToLayer("NoShowObj"))
            {
                // While the piece is not on NoShowObj, endpoint 1 takes the height of the linked
                // object's child named by linkNameSW for each "左" link, but never goes below a
                // local y of 0.1.
                for (int k = 0; k < labObj.linkedTos.Count; k++)
                {
                    if (labObj.linkedTos[k].linkType == "左" && Lab3D.FindLabObjectByGuid(labObj.linkedTos[k].guid) != null)
                    {
                        GameObject linkObj = Lab3D.GetChildGameObjectByName(Lab3D.FindLabObjectByGuid(labObj.linkedTos[k].guid).gmeObj, labObj.linkedTos[k].linkNameSW);
                        linkToCenter1.transform.position = new Vector3(linkToCenter1.transform.position.x, linkObj.transform.position.y, linkToCenter1.transform.position.z);
                        if (linkToCenter1.transform.localPosition.y < 0.1f)
                        {
                            linkToCenter1.transform.localPosition = new Vector3(linkToCenter1.transform.localPosition.x, 0.1f, linkToCenter1.transform.localPosition.z);
                        }
                    }
                }
            }

            // Vertical length from the lower anchor up to endpoint 1. Below 0.036 the shape is
            // left unchanged; 0.2 gives scale 20, centred 0.1 above the anchor.
            float lenV = linkToCenter1.transform.localPosition.y - linkToCenter3.transform.localPosition.y;
            if (lenV >= 0.036f)
            {
                shapesH.transform.localScale = new Vector3(lenV * 100f, 1f, 1f);
                shapesH.transform.localPosition = linkToCenter3.transform.localPosition + new Vector3(0f, lenV * 0.5f, 0f);
            }
        }

        //接线端显示
        if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "ZuoBiao0") != null)
        {
            // Markers show when the endpoint links out. Being linked by something turns the
            // cylinder on as well, and in the scene named "682_hedao1", when the linking point is
            // named ZuoBiaoDiZuo…, the sphere is shown and both parts are recoloured.
            cylinder1.GetComponent<Renderer>().enabled = true;
            sphere1.GetComponent<Renderer>().enabled = true;
        }
        else
        {
            cylinder1.GetComponent<Renderer>().enabled = false;
            sphere1.GetComponent<Renderer>().enabled = false;
        }
        if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "ZuoBiao1") != null)
        {
            cylinder2.GetComponent<MeshRenderer>().enabled = true;
            sphere2.GetComponent<MeshRenderer>().enabled = true;
        }
        else
        {
            cylinder2.GetComponent<MeshRenderer>().enabled = false;
            sphere2.GetComponent<MeshRenderer>().enabled = false;
        }
        if (Lab3D.FindLinkedByByLinkNameSW(labObj, "ZuoBiao0") != null)
        {
            cylinder1.GetComponent<Renderer>().enabled = true;
            if (Lab3D.currentSceneName == "682_hedao1" && Lab3D.FindLinkedByByLinkNameSW(labObj, "ZuoBiao0").linkByNameSW.StartsWith("ZuoBiaoDiZuo"))
            {
                sphere1.GetComponent<MeshRenderer>().enabled = true;
                cylinder1.GetComponent<MeshRenderer>().material.color = new Color(0.22352941f, 0.4f, 0.61960787f);
                sphere1.GetComponent<MeshRenderer>().material.color = new Color(0.22352941f, 0.4f, 0.61960787f);
            }
        }
        if (Lab3D.FindLinkedByByLinkNameSW(labObj, "ZuoBiao1") != null)
        {
            cylinder2.GetComponent<Renderer>().enabled = true;
            if (Lab3D.currentSceneName == "682_hedao1" && Lab3D.FindLinkedByByLinkNameSW(labObj, "ZuoBiao1").linkByNameSW.StartsWith("ZuoBiaoDiZuo"))
            {
                sphere2.GetComponent<MeshRenderer>().enabled = true;
                cylinder2.GetComponent<MeshRenderer>().material.color = new Color(0.22352941f, 0.4f, 0.61960787f);
                sphere2.GetComponent<MeshRenderer>().material.color = new Color(0.22352941f, 0.4f, 0.61960787f);
            }
        }

        if (mlType == "HL")
        {
            if (linkToCenter1.transform.localPosition.x > 0f)
            {
                // For HL the end cylinders flip between ±0.667 local y to face the side each arm
                // points to.
                cylinder1.transform.localPosition = new Vector3(0f, 0.667f, 0f);
            }
            else
            {
                cylinder1.transform.localPosition = new Vector3(0f, -0.667f, 0f);
            }
            if (linkToCenter2.transform.localPosition.y > 0f)
            {
                cylinder2.transform.localPosition = new Vector3(0f, -0.667f, 0f);
            }
            else
            {
                cylinder2.transform.localPosition = new Vector3(0f, 0.667f, 0f);
            }
        }

        //坐标轴显示
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("NoShowObj"))
        {
            // Axis meshes are visible while Lab3D.isAlwaysShowShadow is set or the body is on
            // NoShowObj; the L variant's are not touched here.
            if (mlType == "H")
            {
                shapeH.GetComponent<MeshRenderer>().enabled = true;
            }
            else if (mlType == "HL")
            {
                shapeH.GetComponent<MeshRenderer>().enabled = true;
                shapeV.GetComponent<MeshRenderer>().enabled = true;
            }
        }
        else
        {
            if (mlType == "H")
            {
                shapeH.GetComponent<MeshRenderer>().enabled = false;
            }
            else if (mlType == "HL")
            {
                shapeH.GetComponent<MeshRenderer>().enabled = false;
                shapeV.GetComponent<MeshRenderer>().enabled = false;
            }
        }

        // Order matters: properties are refreshed from the current transforms, links are updated,
        // the piece moves to obey them and is position-fixed, and then the properties are
        // refreshed again so they hold the positions after the move.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink(); //根据接线性质改变物体位置
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Emitters follow the endpoints, so particles start where the tube ends now.
        gmeParticleQiPaoTypeC1.transform.localPosition = linkToCenter1.transform.localPosition;
        gmeParticleQiPaoTypeC2.transform.localPosition = linkToCenter2.transform.localPosition;
        // From here on, the H recentering runs only when the segment has drifted off the origin.
        isFirstUpdate = false;
    }

    /// <summary>
    /// 更新LinkByProperty
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        //坐标
        labObj.linkByPropertys[0].position = linkToCenter1.transform.position;
        // Positions are world positions. The enable flags are set again on every call, then
        // cleared for any endpoint that already links out, so one endpoint cannot both link out
        // and be linked to.
        labObj.linkByPropertys[0].isEnable = true;
        labObj.linkByPropertys[1].position = linkToCenter2.transform.position;

        if (mlType != "L")
        {
            labObj.linkByPropertys[1].isEnable = true;
        }
        else
        {
            labObj.linkByPropertys[1].isEnable = false;
        }

        //已接出的接线点不再被接
        foreach (Lab3D.LinkedTo lt in labObj.linkedTos)
        {
            // Matching is on linkNameSW, so the 左, 自由 and 右 entries of an endpoint all count.
            if (lt.linkToProperty.linkNameSW == "ZuoBiao0")
            {
                labObj.linkByPropertys[0].isEnable = false;
            }
            if (lt.linkToProperty.linkNameSW == "ZuoBiao1")
            {
                labObj.linkByPropertys[1].isEnable = false;
            }
        }
    }

    /// <summary>
    /// 更新LinkToProperty
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        // Entries [0] to [6] follow the order built in Awake; the L variant has only [0].
        labObj.linkToPropertys[0].position = linkToCenter1.transform.position;
        labObj.linkToPropertys[0].isEnable = true;

        if (mlType != "L")
        {
            labObj.linkToPropertys[1].position = gmeObjMain.transform.position;
            labObj.linkToPropertys[2].position = linkToCenter2.transform.position;
            labObj.linkToPropertys[3].position = linkToCenter1.transform.position;
            labObj.linkToPropertys[4].position = linkToCenter2.transform.position;
            labObj.linkToPropertys[5].position = linkToCenter1.transform.position;
            labObj.linkToPropertys[6].position = linkToCenter2.transform.position;
            labObj.linkToPropertys[2].isEnable = true;
            labObj.linkToPropertys[3].isEnable = true;
            labObj.linkToPropertys[4].isEnable = true;
            labObj.linkToPropertys[5].isEnable = true;
            labObj.linkToPropertys[6].isEnable = true;
        }

        // This runs after the indexed assignments, so whichever entry is last in the list ends up
        // with the body's position.
        labObj.linkToPropertys[labObj.linkToPropertys.Count - 1].position = gmeObjMain.transform.position;

        //禁用忽略
        foreach (Lab3D.LinkedBy lb in labObj.linkedBys)
        {
            // An endpoint that is linked by something loses its outgoing "左" link, which is
            // removed and disabled; the 自由 and 右 entries are left alone.
            if (lb.linkNameSW == "ZuoBiao0")
            {
                Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[0]);
                labObj.linkToPropertys[0].isEnable = false;
            }
            if (mlType != "L" && lb.linkNameSW == "ZuoBiao1")
            {
                Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[2]);
                labObj.linkToPropertys[2].isEnable = false;
            }
        }

        //特殊，有上类型接线时
        if (Lab3D.FindLinkedToByType(labObj, "上") != null)
        {
            // While an "上" link holds the piece, H drops both endpoint "左" links and HL drops only
            // endpoint 2's.
            if (mlType == "H")
            {
                Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[0]);
                labObj.linkToPropertys[0].isEnable = false;
                Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[2]);
                labObj.linkToPropertys[2].isEnable = false;
            }
            else if (mlType == "HL")
            {
                Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[2]);
                labObj.linkToPropertys[2].isEnable = false;
            }
        }
    }


    /// <summary>
    /// 根据接线性质改变物体位置
    /// </summary>
    public void UpdateTransFormForLink()
    {
        //隐藏状态下拖动时不修正
        if (gmeObjMain.layer == LayerMask.NameToLayer("NoShowObj") && Lab3D.mouseState == MouseState.DOWN)
        {
            // While the body is dragged on NoShowObj, no link constraint is applied, so it follows
            // the mouse.
            return;
        }

        // Colliders are turned back on every call; the link handling below turns them off again
        // for endpoints that are still linked.
        linkToCenter1.GetComponent<Collider>().enabled = true;
        if (mlType != "L")
        {
            linkToCenter2.GetComponent<Collider>().enabled = true;
        }

        foreach (Lab3D.LinkedTo lt in labObj.linkedTos)
        {
            if (lt.linkToProperty.linkNameSW == "ZuoBiaoChangDu")
            {
                // An "上" link sets the body to the link-by position plus the stored offset, then
                // applies the same floor rules as Update.
                if (lt.linkType == "上")
                {
                    //坐标约束
                    labObj.gmeObj.transform.position = lt.linkByProperty.position + lt.relativePosition;

                    //高度约束
                    if (linkToCenter1.layer == LayerMask.NameToLayer("NoShowObj") && Lab3D.mouseState == MouseState.DOWN && linkToCenter1.transform.position.y < MinHeight_1)
                    {
                        linkToCenter1.transform.position = new Vector3(linkToCenter1.transform.position.x, MinHeight_1, linkToCenter1.transform.position.z);
                    }
                    else if (linkToCenter2.layer == LayerMask.NameToLayer("NoShowObj") && Lab3D.mouseState == MouseState.DOWN && linkToCenter2.transform.position.y < MinHeight_2)
                    {
                        linkToCenter2.transform.position = new Vector3(linkToCenter2.transform.position.x, MinHeight_2, linkToCenter2.transform.position.z);
                    }
                    else if (linkToCenter1.transform.position.y <= MinHeight_1 || linkToCenter2.transform.position.y <= MinHeight_2)
                    {
                        if (linkToCenter1.transform.position.y < linkToCenter2.transform.position.y)
                        {
                            // Example: endpoint 1 at y 0.001, below endpoint 2, with a floor of
                            // 0.005 lifts the body by 0.004.
                            gmeObjMain.transform.position += new Vector3(0f, -linkToCenter1.transform.position.y + MinHeight_1, 0f);
                        }
                        else
                        {
                            gmeObjMain.transform.position += new Vector3(0f, -linkToCenter2.transform.position.y + MinHeight_2, 0f);
                        }
                    }
                }
                else if (lt.linkType == "下")
                {
                    // A "下" link takes only the z of the linked object.
                    if (Lab3D.FindLabObjectByGuid(lt.guid) != null)
                    {
                        GameObject tmpObj = Lab3D.FindLabObjectByGuid(lt.guid).gmeObj;
                        labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, tmpObj.transform.position.z);
                    }
                }
            }
            else if (lt.linkToProperty.linkNameSW == "ZuoBiao0")
            {
                // With both ends linked, endpoint 1 is pinned and the shape stretches, and HL
                // rebuilds its arms. With only this end linked, the whole piece moves rigidly:
                // endpoint 1 at (0.1, 0.2, 0) with a target of (0.12, 0.2, 0) moves the body +0.02
                // in x.
                if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "ZuoBiao1") != null)
                {
                    //两端都接线
                    linkToCenter1.transform.position = lt.linkByProperty.position + lt.relativePosition;
                    if (mlType == "HL")
                    {
                        float disX = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                        float disY = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;
                        shapesH.transform.localScale = new Vector3(disX * 100f, 1f, 1f);
                        shapesV.transform.localScale = new Vector3(1f, disY * 100f, 1f);
                        gmeObjMain.transform.position = new Vector3(gmeObjMain.transform.position.x, linkToCenter1.transform.position.y, gmeObjMain.transform.position.z);
                        linkToCenter2.transform.localPosition = new Vector3(0f, disY, 0f);
                    }
                }
                else if (mlType == "H")
                {
                    Vector3 posBefore = linkToCenter1.transform.position;
                    gmeObjMain.transform.position += lt.linkByProperty.position + lt.relativePosition - posBefore;
                }
                else if (mlType == "HL")
                {
                    Lab3D.LinkedTo ltShang = Lab3D.FindLinkedToByType(labObj, "上");
                    if (ltShang == null)
                    {
                        Vector3 posBefore = linkToCenter1.transform.position;
                        gmeObjMain.transform.position += lt.linkByProperty.position + lt.relativePosition - posBefore;
                    }
                    else
                    {
                        // While an "上" link exists, HL pins endpoint 1, rebuilds the arms and
                        // rewrites the "上" offset, so the body keeps its new place instead of
                        // being pulled back on the next pass.
                        linkToCenter1.transform.position = lt.linkByProperty.position + lt.relativePosition;
                        float disX = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                        float disY = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;
                        shapesH.transform.localScale = new Vector3(disX * 100f, 1f, 1f);
                        shapesV.transform.localScale = new Vector3(1f, disY * 100f, 1f);
                        gmeObjMain.transform.position = new Vector3(gmeObjMain.transform.position.x, linkToCenter1.transform.position.y, gmeObjMain.transform.position.z);
                        linkToCenter2.transform.localPosition = new Vector3(0f, disY, 0f);
                        ltShang.relativePosition = gmeObjMain.transform.position - ltShang.linkByProperty.position;
                    }
                }
                else if (mlType == "L")
                {
                    Vector3 posBefore = linkToCenter1.transform.position;
                    gmeObjMain.transform.position += lt.linkByProperty.position + lt.relativePosition - posBefore;
                    //高度约束
                    if (gmeObjMain.transform.position.y < 0.005f)
                    {
                        // The L body is not allowed below a height of 0.005.
                        gmeObjMain.transform.position = new Vector3(gmeObjMain.transform.position.x, 0.005f, gmeObjMain.transform.position.z);
                    }
                }

                //已接线的接线点不可再拖动
                if (linkToCenter1.layer == LayerMask.NameToLayer("NoShowObj"))
                {
                    // When this endpoint is on NoShowObj, Lab3D.isMouseCtrlButton is set before
                    // the endpoint's collider is disabled and its layer becomes NoRayObj.
                    Lab3D.isMouseCtrlButton = true;
                }
                linkToCenter1.GetComponent<Collider>().enabled = false;
                linkToCenter1.layer = LayerMask.NameToLayer("NoRayObj");
            }
            else if (lt.linkToProperty.linkNameSW == "ZuoBiao1")
            {
                if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "ZuoBiao0") != null)
                {
                    //两端都接线
                    linkToCenter2.transform.position = lt.linkByProperty.position + lt.relativePosition;
                    if (mlType == "HL")
                    {
                        float disX = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                        float disY = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;
                        shapesV.transform.localScale = new Vector3(1f, disY * 100f, 1f);
                        shapesH.transform.localScale = new Vector3(disX * 100f, 1f, 1f);
                        // With both ends linked, HL puts the corner at endpoint 2's x and lays
                        // endpoint 1 on the horizontal arm at disX.
                        gmeObjMain.transform.position = new Vector3(linkToCenter2.transform.position.x, gmeObjMain.transform.position.y, gmeObjMain.transform.position.z);
                        linkToCenter1.transform.localPosition = new Vector3(disX, 0f, 0f);
                    }
                }
                else
                {
                    // Otherwise the whole piece moves rigidly so endpoint 2 lands on its target;
                    // this applies to every variant, with no special case for "上".
                    Vector3 posBefore = linkToCenter2.transform.position;
                    gmeObjMain.transform.position += lt.linkByProperty.position + lt.relativePosition - posBefore;
                }

                //已接线的接线点不可再拖动
                if (linkToCenter2.layer == LayerMask.NameToLayer("NoShowObj"))
                {
                    Lab3D.isMouseCtrlButton = true;
                }
                linkToCenter2.GetComponent<Collider>().enabled = false;
                linkToCenter2.layer = LayerMask.NameToLayer("NoRayObj");
            }
        }
    }
}
