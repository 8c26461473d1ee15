/*
 * Builds and drives a lab part made of two draggable end children, 左端部 and 右端部, joined by scaled
 * segment meshes, and emits bubble particles from those ends into whatever object they are linked
 * to. Awake picks a variant from the prefab-name prefix: NaCl and H2SO4 give the straight "禾苗"
 * form, and ShuiCao gives the two-arm "水草" form. It then registers drag controls and link
 * properties with the shared Lab3D lists and seeds labObj's data lists, which Start reads back
 * before running one Update pass. Each Update rebuilds the shape from the end positions, refreshes
 * the link properties, applies link constraints and fixes position again. LateUpdate saves the end
 * state into labObj and turns the per-end gas amounts into bubbles, keeping them inside the target
 * with the two correction methods.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;



/// <summary>
/// Unity component with one instance per placed part. Every child handle below is found by name
/// prefix in Awake, so Start, Update and LateUpdate all depend on Awake having filled them.
/// </summary>
public class RuanGuan_ : MonoBehaviour 
{
    /// <summary>
    /// The object this component sits on. Update and the link code move it to keep the 禾苗 segment
    /// centred on it or to keep the 水草 corner at its origin.
    /// </summary>
    GameObject gmeObjMain;

    /// <summary>
    /// shapesH and shapeH are both looked up with the prefix ChemCube_H. shapesH is scaled, rotated
    /// and placed as the segment between the ends, while shapeH only has its MeshRenderer switched
    /// on and off.
    /// </summary>
    GameObject shapesH;
    /// <summary>
    /// Vertical-arm counterparts, looked up only for the 水草 variant; they stay null for the other
    /// variants.
    /// </summary>
    GameObject shapesV;
    GameObject shapeH;
    GameObject shapeV;
    /// <summary>
    /// The 左端部 child. Its world position drives the shape in Update, and its local position is
    /// stored in labObj.vector3Dates[0] and restored from there in Start.
    /// </summary>
    GameObject linkToCenter1;
    /// <summary>
    /// The 右端部 child. Its local position is stored in labObj.vector3Dates[1].
    /// </summary>
    GameObject linkToCenter2;
    /// <summary>
    /// Connection visuals. Update shows or hides their renderers according to whether each end is
    /// linked.
    /// </summary>
    GameObject cylinder1;
    GameObject cylinder2;
    GameObject sphere1;
    GameObject sphere2;
    /// <summary>
    /// Corner piece of the 水草 variant. Update rotates it according to the signs of the horizontal
    /// and vertical arm lengths.
    /// </summary>
    GameObject sphereHalf;

    /// <summary>
    /// Bubble emitter children. Update pins their local positions to the two ends, and LateUpdate
    /// picks C1 when a link number is 1 and C2 for any other value.
    /// </summary>
    GameObject gmeParticleQiPaoTypeC1;
    GameObject gmeParticleQiPaoTypeC2;
    GameObject gmeDot1;
    GameObject gmeDot2;

    /// <summary>
    /// Cached particle systems of the two emitters, used for Emit, Play, Pause, Stop and the
    /// position corrections.
    /// </summary>
    ParticleSystem psQiPaoTypeC1;
    ParticleSystem psQiPaoTypeC2;
    /// <summary>
    /// Emission modules cached once in Awake. Setting rate on them changes the live particle
    /// system, which is how LateUpdate turns off automatic emission.
    /// </summary>
    ParticleSystem.EmissionModule emQiPaoTypeC1;
    ParticleSystem.EmissionModule emQiPaoTypeC2;


    #region 实验物体
    /// <summary>
    /// Record added to Lab3D.labObjs. The order of Awake's Add calls fixes the list indices that
    /// the rest of this class reads and writes.
    /// </summary>
    LabObject labObj;
    /// <summary>
    /// Holds "禾苗" or "水草" after Awake, or stays null for any other prefix, in which case every
    /// mlType branch in this class is skipped.
    /// </summary>
    string mlType;
    /// <summary>
    /// True only for the NaCl variant. It selects the initial end layout in Awake, the prefabName,
    /// and the minimum height in Start.
    /// </summary>
    bool isHV = false;
    /// <summary>
    /// Set in Awake and cleared at the end of Update, so the first Update (the one Start calls)
    /// always recentres the 禾苗 shape.
    /// </summary>
    bool isFirstUpdate = false;
    #endregion

    #region unity 事件函数
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Awake()
    {
        isHV = false;
        isFirstUpdate = true;
        // This component's own object; the prefix checks that follow read its prefab-derived
        // name before it is renamed below.
        gmeObjMain = this.gameObject;

        // The particle system is read from the first child found under this prefix, then its
        // emission module is cached.
        gmeParticleQiPaoTypeC1 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ParticleQiPaoTypeC1");
        psQiPaoTypeC1 = gmeParticleQiPaoTypeC1.GetComponent<ParticleSystem>();
        emQiPaoTypeC1 = psQiPaoTypeC1.emission;

        gmeParticleQiPaoTypeC2 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ParticleQiPaoTypeC2");
        psQiPaoTypeC2 = gmeParticleQiPaoTypeC2.GetComponent<ParticleSystem>();
        emQiPaoTypeC2 = psQiPaoTypeC2.emission;

        // The checks read the prefab-derived name. Each recognised branch renames the object to
        // "obj" plus a post-incremented counter, so each instance gets a new number.
        if (gmeObjMain.name.StartsWith("NaCl"))
        {
            mlType = "禾苗";
            gmeObjMain.name = "obj" + Lab3D.ObjNameNO++;
            shapesH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ChemCube_H");
            shapeH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ChemCube_H");

            // Only NaCl sets isHV; H2SO4 runs the same setup without it.
            isHV = true;
        }
        else if (gmeObjMain.name.StartsWith("H2SO4"))
        {
            mlType = "禾苗";
            gmeObjMain.name = "obj" + Lab3D.ObjNameNO++;
            shapesH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ChemCube_H");
            shapeH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ChemCube_H");
        }
        else if (gmeObjMain.name.StartsWith("Other"))
        {
            Debug.LogError("不支持的物体类型");
        }
        else if (gmeObjMain.name.StartsWith("ShuiCao"))
        {
            mlType = "水草";
            gmeObjMain.name = "obj" + Lab3D.ObjNameNO++;
            shapesH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ChemCube_H");
            shapeH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ChemCube_H");
            // Only the 水草 variant has a vertical arm and a corner piece.
            shapesV = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ChemCube_V");
            shapeV = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ChemCube_V");
            sphereHalf = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SphereHalf");
        }

        //左端部
        linkToCenter1 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "左端部");
        //右端部
        linkToCenter2 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "右端部");

        // NaCl starts at unit scale with its ends 0.05 above and below the origin, each turned -90
        // degrees about z. Update's first pass then recentres the segment between them.
        if (isHV)
        {
            this.gameObject.transform.localScale = new Vector3(1, 1, 1);
            linkToCenter1.transform.localPosition = new Vector3(0, 0.05f, 0);
            linkToCenter1.transform.Rotate(0, 0, -90);
            linkToCenter2.transform.localPosition = new Vector3(0, -0.05f, 0);
            linkToCenter2.transform.Rotate(0, 0, -90);
        }

        cylinder1 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Cylinder1");
        cylinder2 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Cylinder2");
        sphere1 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Sphere1");
        sphere2 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Sphere2");

        //添加物体变换原件
        Lab3D.TranslateControl translateControl;

        // Drag control for 左端部. Update later fetches it through Lab3D.FindTCByGameObject and
        // switches its type between 1 and 2 depending on whether a 挂靠 link exists.
        translateControl = new Lab3D.TranslateControl();
        translateControl.gameObject = linkToCenter1;
        translateControl.type = 1;
        translateControl.isCheckMinMax = false;
        translateControl.position = new Vector3(0, 0, 0);
        // The line endpoints depend on the variant. For 禾苗 both ends use the y line; for 水草 this
        // end uses the x line, matching its horizontal arm.
        if (mlType == "禾苗")
        {
            translateControl.lineBegin = new Vector3(0, -1, 0);
            translateControl.lineEnd = new Vector3(0, 1, 0);
            translateControl.rotate = new Vector3(90, 0, 0);
        }
        else if (mlType == "其它类型")
        {
            Debug.LogError("不支持的物体类型");
        }
        else if (mlType == "水草")
        {
            translateControl.lineBegin = new Vector3(-1, 0, 0);
            translateControl.lineEnd = new Vector3(1, 0, 0);
            translateControl.rotate = new Vector3(90, 0, 0);
        }
        // Registering the control in Lab3D.tranCtrls is what lets the FindTCByGameObject lookups
        // in Update find it by end object.
        Lab3D.tranCtrls.Add(translateControl);

        translateControl = new Lab3D.TranslateControl();
        translateControl.gameObject = linkToCenter2;
        translateControl.type = 1;
        translateControl.isCheckMinMax = false;
        translateControl.position = new Vector3(0, 0, 0);
        if (mlType == "禾苗")
        {
            translateControl.lineBegin = new Vector3(0, -1, 0);
            translateControl.lineEnd = new Vector3(0, 1, 0);
            translateControl.rotate = new Vector3(90, 0, 0);
        }
        else if (mlType == "其它类型")
        {
            Debug.LogError("不支持的物体类型");
        }
        else if (mlType == "水草")
        {
            // For 水草 the second end moves along the y line, matching the vertical arm whose local
            // offset Update sets to (0, h, 0).
            translateControl.lineBegin = new Vector3(0, -1, 0);
            translateControl.lineEnd = new Vector3(0, 1, 0);
            translateControl.rotate = new Vector3(90, 0, 0);
        }
        Lab3D.tranCtrls.Add(translateControl);


        labObj = new LabObject();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.parentName = "";
        // Only "禾苗" or "水草" set prefabName. Because the object was already renamed, the
        // NaCl variant is told apart here by isHV rather than by its name.
        if (mlType == "禾苗")
        {
            if (isHV)
            {
                labObj.prefabName = "NaCl";
            }
            else
            {
                labObj.prefabName = "H2SO4";
            }
        }
        else if (mlType == "水草")
        {
            labObj.prefabName = "ShuiCao";
        }
        labObj.type = "化学物";
        // These starting values are written back onto the transform by Start.
        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.mass = 0;

        // Desktop limits. The minimum is inset 0.03 on x and z and raised 0.005 on y, and the
        // maximum is inset 0.03 on x and z. For example, a desktopMin.x of -0.5 gives a
        // limitMinPosition.x of -0.47.
        labObj.limitPXType = 0;
        labObj.limitPYType = 0;
        labObj.limitPZType = 0;
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.03f, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z + 0.03f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.03f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.03f);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;

        #region 添加联动
        Lab3D.LinkByProperty linkByProp;
        Lab3D.LinkToProperty linkToProp;

        //左端部
        linkByProp = new Lab3D.LinkByProperty();
        //绑定的哪类联动类型
        linkByProp.linkType = "联结";
        //绑定的属性链接名
        linkByProp.linkNameSW = "左端部";
        //可以同时被几个联动
        linkByProp.maxLinkCount = 1;
        // Incoming-link capture box of ±0.01 in x and y and only ±0.0001 in z.
        linkByProp.rangeMin.x = -0.01f;
        linkByProp.rangeMax.x = 0.01f;
        linkByProp.rangeMin.y = -0.01f;
        linkByProp.rangeMax.y = 0.01f;
        linkByProp.rangeMin.z = -0.0001f;
        linkByProp.rangeMax.z = 0.0001f;
        // Index 0 is 左端部, index 1 is 右端部 and index 2 is 自身. UpdateLinkByPropertys writes positions
        // and enable flags by these indices.
        labObj.linkByPropertys.Add(linkByProp);

        //右端部
        linkByProp = new Lab3D.LinkByProperty();
        linkByProp.linkType = "联结";
        linkByProp.linkNameSW = "右端部";
        linkByProp.maxLinkCount = 1;
        linkByProp.rangeMin.x = -0.01f;
        linkByProp.rangeMax.x = 0.01f;
        linkByProp.rangeMin.y = -0.01f;
        linkByProp.rangeMax.y = 0.01f;
        linkByProp.rangeMin.z = -0.0001f;
        linkByProp.rangeMax.z = 0.0001f;
        labObj.linkByPropertys.Add(linkByProp);

        //自身
        linkByProp = new Lab3D.LinkByProperty();
        // 自身 accepts links of type 化学物 inside a wider ±0.03 box in x and y.
        linkByProp.linkType = "化学物";
        linkByProp.linkNameSW = "自身";
        linkByProp.maxLinkCount = 1;
        linkByProp.rangeMin.x = -0.03f;
        linkByProp.rangeMax.x = 0.03f;
        linkByProp.rangeMin.y = -0.03f;
        linkByProp.rangeMax.y = 0.03f;
        linkByProp.rangeMin.z = -0.0001f;
        linkByProp.rangeMax.z = 0.0001f;
        labObj.linkByPropertys.Add(linkByProp);


        //自身挂靠
        linkToProp = new Lab3D.LinkToProperty();
        // Outgoing index 0, a 挂靠 link onto a 化学物 target. UpdateLinkToPropertys moves it to the
        // object position, and Update replaces its y range every frame.
        linkToProp.linkType = "挂靠";
        linkToProp.linkNameSW = "化学物";
        //位置 
        linkToProp.position = new Vector3(0, 0, 0);
        //约束类型
        linkToProp.xRevType = 1;
        linkToProp.yRevType = 2;
        linkToProp.zRevType = 1;
        linkToProp.rangeMin.x = 0f;

        // Both variants start with the same y range of 0 to 0.03.
        if (mlType == "禾苗")
        {
            linkToProp.rangeMin.y = 0f;
            linkToProp.rangeMax.y = 0.03f;
            linkToProp._rangeMin.y = 0f;
            linkToProp._rangeMax.y = 0.03f;
        }
        else if (mlType == "水草")
        {
            linkToProp.rangeMin.y = 0f;
            linkToProp.rangeMax.y = 0.03f;
            linkToProp._rangeMin.y = 0f;
            linkToProp._rangeMax.y = 0.03f;
        }

        linkToProp.rangeMin.z = 0f;
        linkToProp.isStrong = true;
        labObj.linkToPropertys.Add(linkToProp);

        //左端部，自身左端面中心点
        linkToProp = new Lab3D.LinkToProperty();
        // Outgoing index 1 (左端部) and index 2 (右端部). UpdateLinkToPropertys turns these off whenever
        // the same end is already taken by an incoming link or the object is hanging.
        linkToProp.linkType = "联结";
        linkToProp.linkNameSW = "左端部";
        //位置 
        linkToProp.position = new Vector3(0, 0, 0);
        linkToProp.xRevType = 1;
        linkToProp.yRevType = 1;
        linkToProp.zRevType = 1;
        linkToProp.rangeMin.x = 0f;
        linkToProp.rangeMin.y = 0f;
        linkToProp.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(linkToProp);

        //右端部，自身右端面中心点
        linkToProp = new Lab3D.LinkToProperty();
        linkToProp.linkType = "联结";
        linkToProp.linkNameSW = "右端部";
        //位置 
        linkToProp.position = new Vector3(0, 0, 0);
        linkToProp.xRevType = 1;
        linkToProp.yRevType = 1;
        linkToProp.zRevType = 1;
        linkToProp.rangeMin.x = 0f;
        linkToProp.rangeMin.y = 0f;
        linkToProp.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(linkToProp);
        #endregion

        Lab3D.AddTCBoxA(labObj, "化学物");

        // floatDates[0] and floatDates[1] are the per-end gas amounts that LateUpdate turns into
        // bubbles. Both start at zero, so no bubbles come out until something raises them.
        labObj.intDates.Add(0);
        labObj.floatDates.Add(0);
        labObj.floatDates.Add(0);
        labObj.floatDates.Add(0);
        labObj.floatDates.Add(0);

        // vector3Dates holds end 1 and end 2 local positions at indices 0 and 1, and for 水草 the
        // horizontal and vertical segment scales at 2 and 3. LateUpdate writes these indices and
        // Start reads them back.
        labObj.vector3Dates.Add(linkToCenter1.transform.localPosition);
        labObj.vector3Dates.Add(linkToCenter2.transform.localPosition);

        if (mlType == "水草")
        {
            labObj.vector3Dates.Add(shapesH.transform.localScale);
            labObj.vector3Dates.Add(shapesV.transform.localScale);
        }

        //添加到查询队列中
        Lab3D.labObjs.Add(labObj);
    }

    /// <summary>
    /// DG气泡坐标修正
    /// </summary>
    /// <param name="ps"></param>
    /// <param name="otherLabobj"></param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void QiPaoXiuZhengDG(ParticleSystem ps, LabObjectChem otherLabobj)
    {
        // Moves each bubble of ps in the local frame of the container otherLabobj. It drifts
        // bubbles outward, removes those past the liquid surface, holds those at the end face on
        // that face, and pulls those outside the profile wall onto it. The profile is a table of
        // layers in labRongQi.HRStep, where column 0 is compared with height and column 1 with
        // radius. The emitter position pl0 in the same frame is the centre of the drift.
        Vector3 pl0 = otherLabobj.gmeObj.transform.InverseTransformPoint(ps.transform.position);
        Vector3 pl;

        // The buffer is sized to the current count, and only the n particles GetParticles fills
        // are edited and written back.
        ParticleSystem.Particle[] parList = new ParticleSystem.Particle[ps.particleCount];

        int n = ps.GetParticles(parList);

        // When isDaoZhi is false, the surface test uses the container's stored tilt, converted
        // from degrees to radians.
        bool isDaoZhi = otherLabobj.labRongQi.isDaoZhi;
        float qingDaoRad = 0;
        if (!isDaoZhi)
        {
            qingDaoRad = otherLabobj.labRongQi.oldQingDaoDeg * Mathf.Deg2Rad;
        }

        // Margin kept between bubbles and each boundary; it is subtracted from or added to every
        // limit below.
        float tJiao = 0.0025f;

        float x, y, z;
        float r;
        float rad;
        float sw;
        float capY;
        bool isInMask;

        for (int p = 0; p < n; p++)
        {
            // The drift is computed in the container's frame so that it spreads horizontally
            // relative to the container.
            pl = otherLabobj.gmeObj.transform.InverseTransformPoint(parList[p].position);
            x = pl.x;
            y = pl.y;
            z = pl.z;

            //以发射点为中心缓慢向外扩散
            r = Mathf.Sqrt((x - pl0.x) * (x - pl0.x) + (z - pl0.z) * (z - pl0.z));
            // Polar form around the emitter. The radius grows by 0.01 per second at the same
            // angle; for example, 0.02 with deltaTime 0.02 becomes 0.0202.
            rad = Math3D.XYToRad(x - pl0.x, z - pl0.z);
            r += 0.01f * Time.deltaTime;
            x = pl0.x + r * Mathf.Cos(rad);
            z = pl0.z + r * Mathf.Sin(rad);

            isInMask = false;

            // Surface test. With isDaoZhi, anything below cutPlanePosition.y plus the margin
            // counts as past the surface. Otherwise the point and the cut point are both projected
            // onto (sin, cos) of the tilt; at zero tilt this reduces to y > cutPlanePosition.y -
            // 0.0025.
            if (isDaoZhi
                ? (y - tJiao < otherLabobj.labRongQi.cutPlanePosition.y)
                : (x * Mathf.Sin(qingDaoRad) + y * Mathf.Cos(qingDaoRad) > -tJiao + otherLabobj.labRongQi.cutPlanePosition.y * Mathf.Cos(qingDaoRad) + otherLabobj.labRongQi.cutPlanePosition.x * Mathf.Sin(qingDaoRad)))
            {
                //超出液面，移除气泡
                parList[p].position = new Vector3(0, 1000, 0);
                // A remaining lifetime of zero removes the bubble, and moving it far up keeps it
                // out of sight for the frame.
                parList[p].remainingLifetime = 0;
                isInMask = true;
            }
            else if (isDaoZhi
                ? (y + tJiao > otherLabobj.labRongQi.HRStep[otherLabobj.labRongQi.HRCount - 1, 0])
                : (y < otherLabobj.labRongQi.HRStep[0, 0] + tJiao))
            {
                //容器端面
                int faceRow = isDaoZhi ? otherLabobj.labRongQi.HRCount - 1 : 0;
                // The end face is the last HRStep row when isDaoZhi is set and the first row
                // otherwise. The bubble is held just inside it by the margin.
                capY = isDaoZhi
                    ? otherLabobj.labRongQi.HRStep[faceRow, 0] - tJiao
                    : otherLabobj.labRongQi.HRStep[faceRow, 0] + tJiao;

                // Radius and angle are measured about the container axis here, not about the
                // emitter.
                r = Mathf.Sqrt(x * x + z * z);
                rad = Math3D.XYToRad(x, z);
                // At the end face, the radius limit comes from the same row as the face.
                sw = otherLabobj.labRongQi.HRStep[faceRow, 1] - tJiao;

                // A bubble outside the face radius is placed on the rim at its own angle;
                // otherwise it keeps its x and z.
                if (r > sw)
                {
                    parList[p].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(sw * Mathf.Cos(rad), capY, sw * Mathf.Sin(rad)));
                }
                else
                {
                    parList[p].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(x, capY, z));
                }

                // Zeroing the vertical velocity keeps the bubble from leaving the face on its own
                // next frame.
                parList[p].velocity = new Vector3(parList[p].velocity.x, 0, parList[p].velocity.z);
                isInMask = true;
            }
            else
            {
                r = Mathf.Sqrt(x * x + z * z);
                rad = Math3D.XYToRad(x, z);

                // Linear search for the layer band containing y, which assumes rows rise in column
                // 0. The wall radius is interpolated between the two rows. For example, rows (0,
                // 0.02) and (0.1, 0.04) at y = 0.025 give t = 0.25 and sw = 0.02 + 0.005 - 0.0025
                // = 0.0225. A y that falls in no band gets no wall check.
                for (int i = 0; i < otherLabobj.labRongQi.HRCount - 1; i++)
                {
                    //逐层判断是否位于此层与下一层的夹层内
                    if (y >= otherLabobj.labRongQi.HRStep[i, 0] && y < otherLabobj.labRongQi.HRStep[i + 1, 0])
                    {
                        //计算宽度
                        sw = otherLabobj.labRongQi.HRStep[i, 1] + (1 - (otherLabobj.labRongQi.HRStep[i + 1, 0] - y) / (otherLabobj.labRongQi.HRStep[i + 1, 0] - otherLabobj.labRongQi.HRStep[i, 0])) * (otherLabobj.labRongQi.HRStep[i + 1, 1] - otherLabobj.labRongQi.HRStep[i, 1]) - tJiao;

                        // Only bubbles outside the wall are moved onto it. Bubbles inside fall
                        // through to the write-back below with their drifted x and z.
                        if (r > sw)
                        {
                            parList[p].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(sw * Mathf.Cos(rad), y, sw * Mathf.Sin(rad)));
                            isInMask = true;
                        }

                        break;
                    }
                }
            }

            // Any bubble not already placed by a branch gets its drifted position, converted back
            // to world space.
            if (!isInMask)
            {
                parList[p].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(x, y, z));
            }
        }

        // Without this write-back none of the edits would reach the particle system.
        ps.SetParticles(parList, n);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void QiPaoXiuZhengDGInShuiCao(ParticleSystem ps, LabObject otherLabObj)
    {
        // Same drift as QiPaoXiuZhengDG, but the target is a fixed box in otherLabObj's local
        // frame: walls at x = ±0.092 and z = ±0.063, a floor at y = 0.005 and a top at y = 0.056,
        // above which bubbles are removed.
        Vector3 pl0 = otherLabObj.gmeObj.transform.InverseTransformPoint(ps.transform.position);
        Vector3 pl;

        ParticleSystem.Particle[] parList = new ParticleSystem.Particle[ps.particleCount];

        int n = ps.GetParticles(parList);

        float tJIao;
        float x, y, z;
        float r;
        float rad;

        for (int p = 0; p < n; p++)
        {
            pl = otherLabObj.gmeObj.transform.InverseTransformPoint(parList[p].position);
            y = pl.y;
            x = pl.x;
            z = pl.z;

            // Margin kept inside each wall and above the floor.
            tJIao = 0.0025f;

            //以发射点为中心缓慢向外扩散
            r = Mathf.Sqrt((x - pl0.x) * (x - pl0.x) + (z - pl0.z) * (z - pl0.z));
            rad = Math3D.XYToRad(x - pl0.x, z - pl0.z);
            r += 0.01f * Time.deltaTime;
            x = pl0.x + r * Mathf.Cos(rad);
            z = pl0.z + r * Mathf.Sin(rad);

            bool isInMask = false;

            // A bubble above the top is removed the same way as past the liquid surface in
            // QiPaoXiuZhengDG.
            if (y > 0.056f)
            {
                //超出水面，移除气泡
                parList[p].position = new Vector3(0, 1000, 0);
                parList[p].remainingLifetime = 0;
                isInMask = true;
            }
            else if (y < 0.005f + tJIao)
            {
                // On the floor, x and z outside the walls are moved to the margin-inset wall. For
                // example, x = 0.1 becomes 0.0895.
                if (x < -0.092f)
                {
                    x = -0.092f + tJIao;
                }
                else if (x > 0.092f)
                {
                    x = 0.092f - tJIao;
                }

                // Setting y to the floor plus the margin and zeroing the vertical velocity keeps
                // floor bubbles from sinking below it.
                y = 0.005f + tJIao;

                if (z < -0.063f)
                {
                    z = -0.063f + tJIao;
                }
                else if (z > 0.063f)
                {
                    z = 0.063f - tJIao;
                }

                parList[p].velocity = new Vector3(parList[p].velocity.x, 0, parList[p].velocity.z);
                parList[p].position = otherLabObj.gmeObj.transform.TransformPoint(new Vector3(x, y, z));
                isInMask = true;
            }
            else
            {
                // Above the floor, only the horizontal walls are enforced; isInMask records
                // whether any clamp happened.
                if (x < -0.092f)
                {
                    x = -0.092f + tJIao;
                    isInMask = true;
                }
                else if (x > 0.092f)
                {
                    x = 0.092f - tJIao;
                    isInMask = true;
                }

                if (z < -0.063f)
                {
                    z = -0.063f + tJIao;
                    isInMask = true;
                }
                else if (z > 0.063f)
                {
                    z = 0.063f - tJIao;
                    isInMask = true;
                }

                // Clamped bubbles are written here. Unclamped ones are written by the !isInMask
                // block below, so each bubble is written exactly once.
                if (isInMask)
                {
                    parList[p].position = otherLabObj.gmeObj.transform.TransformPoint(new Vector3(x, y, z));
                }
            }

            if (!isInMask)
            {
                parList[p].position = otherLabObj.gmeObj.transform.TransformPoint(new Vector3(x, y, z));
            }
        }

        // Commits the edited particles back to the system.
        ps.SetParticles(parList, n);
    }



    [MethodImpl(MethodImplOptions.NoInlining)]
    void LateUpdate()
    {
        // Saves the live end positions and, for 水草, the segment scales into the same indices that
        // Start restores from.
        labObj.vector3Dates[0] = linkToCenter1.transform.localPosition;
        labObj.vector3Dates[1] = linkToCenter2.transform.localPosition;

        if (mlType == "水草")
        {
            labObj.vector3Dates[2] = shapesH.transform.localScale;
            labObj.vector3Dates[3] = shapesV.transform.localScale;
        }

        float n;
        // Angle from XYToRad for the world x-y offset between the two emitters. Both emitters get
        // a start speed of -0.05 times its sine, so the speed follows the part's orientation.
        n = Math3D.XYToRad(
            gmeParticleQiPaoTypeC1.transform.position.x - gmeParticleQiPaoTypeC2.transform.position.x,
            gmeParticleQiPaoTypeC1.transform.position.y - gmeParticleQiPaoTypeC2.transform.position.y
            );
        psQiPaoTypeC1.startSpeed = -0.05f * Mathf.Sin(n);
        psQiPaoTypeC2.startSpeed = -0.05f * Mathf.Sin(n);

        // Each entry can name this part as daoGuan1, daoGuan2 or both. The two regions below
        // handle those sides separately, each with its own emitter choice and target object.
        foreach (ChemCommon.LogicDaoGuan logicDaoGuan in ChemCommon.logicDaoGuans)
        {
            ParticleSystem ps;
            ParticleSystem.EmissionModule em;
            float pt, s, st;
            int h;

            #region dg1气泡
            // Side 1. The emitter is picked by daoGuan1LinkNO, and the target is labObj1 when it
            // is a LabObjectChem.
            if (logicDaoGuan.daoGuan1 == labObj)
            {
                LabObjectChem otherLabObj1 = logicDaoGuan.labObj1 as LabObjectChem;

                if (logicDaoGuan.daoGuan1LinkNO == 1)
                {
                    ps = psQiPaoTypeC1;
                    em = emQiPaoTypeC1;
                }
                else
                {
                    ps = psQiPaoTypeC2;
                    em = emQiPaoTypeC2;
                }

                // A chem target is paused unless Lab3D.iEditStation is 1. If the end is not under
                // the liquid, emission stops but existing bubbles are still corrected. A liquid
                // volume above 0.1 emits, and a lower volume clears all bubbles.
                if (otherLabObj1 != null)
                {
                    if (Lab3D.iEditStation != 1)
                    {
                        ps.Pause();
                    }
                    else if (!logicDaoGuan.isUnderLiquid1)
                    {
                        ps.Stop();
                        QiPaoXiuZhengDG(ps, otherLabObj1);
                    }
                    else if (otherLabObj1.chemContainer.all_yeti_tiji > 0.1f)
                    {
                        // The gas amount for the linked end comes from floatDates[0] when the link
                        // number is 1 and from floatDates[1] otherwise.
                        if (logicDaoGuan.daoGuan1LinkNO == 1)
                        {
                            pt = labObj.floatDates[0];
                        }
                        else
                        {
                            pt = labObj.floatDates[1];
                        }

                        // The amount is scaled by container temperature over Lab3D.standardT and
                        // divided by container pressure over Lab3D.standardAP, so it grows with
                        // heat and shrinks with pressure.
                        pt = pt * (otherLabObj1.chemContainer.wenduK / Lab3D.standardT) / (otherLabObj1.chemContainer.fPa / Lab3D.standardAP);
                        s = 0.06544985f;
                        // st counts bubble units of size s, and h is its whole part.
                        st = pt / s;
                        h = (int)st;

                        // Bubbles are emitted only when st is strictly above 1, and the stored
                        // amount keeps only the fractional share. For example, with 0.2 at
                        // standard conditions, st is about 3.056 and h is 3, so 0.2 becomes about
                        // 0.00366, equal to 0.2 - 3 × s.
                        if (st > 1)
                        {
                            if (logicDaoGuan.daoGuan1LinkNO == 1)
                            {
                                labObj.floatDates[0] = labObj.floatDates[0] * (st - h) / st;
                            }
                            else
                            {
                                labObj.floatDates[1] = labObj.floatDates[1] * (st - h) / st;
                            }

                            // The cap comes after the stored amount is reduced, so units beyond
                            // six in one frame are not carried over.
                            if (h > 6)
                            {
                                h = 6;
                            }

                            // Math3D.intVar1 accumulates the number of bubbles emitted on side 1.
                            Math3D.intVar1 += h;
                            ps.Emit(h);
                        }

                        // A rate of zero leaves Emit as the only source of bubbles; Play keeps the
                        // already emitted ones moving.
                        em.rate = new ParticleSystem.MinMaxCurve(0);
                        ps.Play();
                        QiPaoXiuZhengDG(ps, otherLabObj1);
                    }
                    else
                    {
                        // Too little liquid: emission stops and existing bubbles are removed.
                        ps.Stop();
                        ps.Clear();
                    }
                }
                else if (logicDaoGuan.labObj1 == null)
                {
                    // No target: same stop and clear.
                    ps.Stop();
                    ps.Clear();
                }
                else if (logicDaoGuan.labObj1.name.StartsWith("ShuiCao"))
                {
                    // A target whose name starts with ShuiCao uses only the environment
                    // temperature ratio, with no pressure term, and the box correction instead of
                    // the container profile.
                    if (Lab3D.iEditStation != 1)
                    {
                        ps.Pause();
                    }
                    else
                    {
                        if (logicDaoGuan.daoGuan1LinkNO == 1)
                        {
                            pt = labObj.floatDates[0];
                        }
                        else
                        {
                            pt = labObj.floatDates[1];
                        }

                        pt *= Lab3D.environmentT / Lab3D.standardT;
                        s = 0.06544985f;
                        st = pt / s;
                        h = (int)st;

                        if (st > 1)
                        {
                            if (logicDaoGuan.daoGuan1LinkNO == 1)
                            {
                                labObj.floatDates[0] = labObj.floatDates[0] * (st - h) / st;
                            }
                            else
                            {
                                labObj.floatDates[1] = labObj.floatDates[1] * (st - h) / st;
                            }

                            if (h > 6)
                            {
                                h = 6;
                            }

                            Math3D.intVar1 += h;
                            ps.Emit(h);
                        }

                        em.rate = new ParticleSystem.MinMaxCurve(0);
                        ps.Play();
                        // The ShuiCao target is passed as a plain LabObject because the cast to
                        // LabObjectChem gave null on this path.
                        QiPaoXiuZhengDGInShuiCao(ps, logicDaoGuan.labObj1);
                    }
                }
            }
            #endregion

            #region dg2气泡
            // Side 2 runs only when this part is daoGuan2; the continue moves on to the next
            // entry.
            if (logicDaoGuan.daoGuan2 != labObj)
            {
                continue;
            }

            // Side 2 repeats side 1 with labObj2, isUnderLiquid2 and daoGuan2LinkNO, including the
            // same stored-amount reduction and cap.
            LabObjectChem otherLabObj2 = logicDaoGuan.labObj2 as LabObjectChem;

            if (logicDaoGuan.daoGuan2LinkNO == 1)
            {
                ps = psQiPaoTypeC1;
                em = emQiPaoTypeC1;
            }
            else
            {
                ps = psQiPaoTypeC2;
                em = emQiPaoTypeC2;
            }

            if (otherLabObj2 != null)
            {
                if (Lab3D.iEditStation != 1)
                {
                    ps.Pause();
                }
                else if (!logicDaoGuan.isUnderLiquid2)
                {
                    ps.Stop();
                    QiPaoXiuZhengDG(ps, otherLabObj2);
                }
                else if (otherLabObj2.chemContainer.all_yeti_tiji > 0.1f)
                {
                    if (logicDaoGuan.daoGuan2LinkNO == 1)
                    {
                        pt = labObj.floatDates[0];
                    }
                    else
                    {
                        pt = labObj.floatDates[1];
                    }

                    pt = pt * (otherLabObj2.chemContainer.wenduK / Lab3D.standardT) / (otherLabObj2.chemContainer.fPa / Lab3D.standardAP);
                    s = 0.06544985f;
                    st = pt / s;
                    h = (int)st;

                    if (st > 1)
                    {
                        if (logicDaoGuan.daoGuan2LinkNO == 1)
                        {
                            labObj.floatDates[0] = labObj.floatDates[0] * (st - h) / st;
                        }
                        else
                        {
                            labObj.floatDates[1] = labObj.floatDates[1] * (st - h) / st;
                        }

                        if (h > 6)
                        {
                            h = 6;
                        }

                        // On side 2 the emitted count is not added to Math3D.intVar1.
                        ps.Emit(h);
                    }

                    em.rate = new ParticleSystem.MinMaxCurve(0);
                    ps.Play();
                    QiPaoXiuZhengDG(ps, otherLabObj2);
                }
                else
                {
                    ps.Stop();
                    ps.Clear();
                }
            }
            else if (logicDaoGuan.labObj2 == null)
            {
                ps.Stop();
                ps.Clear();
            }
            else if (logicDaoGuan.labObj2.name.StartsWith("ShuiCao"))
            {
                // When not in edit station 1 the ShuiCao emitter is paused and the rest of this
                // entry is skipped.
                if (Lab3D.iEditStation != 1)
                {
                    ps.Pause();
                    continue;
                }

                if (logicDaoGuan.daoGuan2LinkNO == 1)
                {
                    pt = labObj.floatDates[0];
                }
                else
                {
                    pt = labObj.floatDates[1];
                }

                // Environment temperature scaling, as on side 1 for ShuiCao targets.
                pt *= Lab3D.environmentT / Lab3D.standardT;
                s = 0.06544985f;
                st = pt / s;
                h = (int)st;

                if (st > 1)
                {
                    if (logicDaoGuan.daoGuan2LinkNO == 1)
                    {
                        labObj.floatDates[0] = labObj.floatDates[0] * (st - h) / st;
                    }
                    else
                    {
                        labObj.floatDates[1] = labObj.floatDates[1] * (st - h) / st;
                    }

                    if (h > 6)
                    {
                        h = 6;
                    }

                    ps.Emit(h);
                }

                em.rate = new ParticleSystem.MinMaxCurve(0);
                ps.Play();
                QiPaoXiuZhengDGInShuiCao(ps, logicDaoGuan.labObj2);
            }
            #endregion
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        // Restores the transform saved in labObj. The rotation is reset first so that Rotate
        // applies the saved Euler angles from identity.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // Restores the ends, and for 水草 the segment scales, from vector3Dates in the order Awake
        // and LateUpdate write them.
        linkToCenter1.transform.localPosition = labObj.vector3Dates[0];
        linkToCenter2.transform.localPosition = labObj.vector3Dates[1];

        if (mlType == "水草")
        {
            shapesH.transform.localScale = labObj.vector3Dates[2];
            shapesV.transform.localScale = labObj.vector3Dates[3];
        }

        // Awake sets isRigidbody to false, so this applies only if the record has been changed
        // before Start runs.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // Minimum start height is 0.05 for NaCl and 0.005 for the other variants.
        if (isHV)
        {
            if (this.gameObject.transform.position.y < 0.05f)
            {
                this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, 0.05f, this.gameObject.transform.position.z);
            }
        }
        else
        {
            if (this.gameObject.transform.position.y < 0.005f)
            {
                this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, 0.005f, this.gameObject.transform.position.z);
            }                
        }

        // Position and velocity are fixed before the link properties are recomputed, so those
        // properties start from the corrected transform.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // One direct Update pass, with isFirstUpdate still true, lays out the shape and recentres
        // it before the first rendered frame.
        Update();
    }
    #endregion

    #region 联动
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Update()
    {
        //---------------------------------
        //拖动时冻结刚体
        if (gmeObjMain.layer == LayerMask.NameToLayer("Runtime") && Lab3D.mouseState == MouseState.DOWN)
        {
            // While the object itself is dragged, its rigidbody is put to sleep and stopped.
            // Otherwise the saved gravity and kinematic flags are restored and horizontal velocity
            // is cleared.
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

        #region 物体结构联动
        //物体结构联动
        if (mlType == "禾苗")
        {
            // While a 挂靠 link exists, both end controls switch to type 2; otherwise they go back
            // to type 1.
            if (Lab3D.FindLinkedToByType(labObj, "挂靠") != null)
            {
                Lab3D.FindTCByGameObject(linkToCenter1).type = 2;
                Lab3D.FindTCByGameObject(linkToCenter2).type = 2;
            }
            else
            {
                if (Lab3D.FindTCByGameObject(linkToCenter1) != null)
                {
                    Lab3D.FindTCByGameObject(linkToCenter1).type = 1;
                }

                if (Lab3D.FindTCByGameObject(linkToCenter2) != null)
                {
                    Lab3D.FindTCByGameObject(linkToCenter2).type = 1;
                }
            }

            //端部不能低于桌面
            if (linkToCenter1.layer == LayerMask.NameToLayer("Runtime") && Lab3D.mouseState == MouseState.DOWN && linkToCenter1.transform.position.y < 0.005f)
            {
                // A dragged end below 0.005 is raised to 0.005 on its own. When the whole object
                // is dragged, the object is raised instead by the lower end's deficit; for
                // example, an end at 0.002 lifts the object by 0.003.
                linkToCenter1.transform.position = new Vector3(linkToCenter1.transform.position.x, 0.005f, linkToCenter1.transform.position.z);
            }
            else if (linkToCenter2.layer == LayerMask.NameToLayer("Runtime") && Lab3D.mouseState == MouseState.DOWN && linkToCenter2.transform.position.y < 0.005f)
            {
                linkToCenter2.transform.position = new Vector3(linkToCenter2.transform.position.x, 0.005f, linkToCenter2.transform.position.z);
            }
            else if ((linkToCenter1.transform.position.y <= 0.005f || linkToCenter2.transform.position.y <= 0.005f)
                && gmeObjMain.layer == LayerMask.NameToLayer("Runtime") && Lab3D.mouseState == MouseState.DOWN)
            {
                if (linkToCenter1.transform.position.y < linkToCenter2.transform.position.y)
                {
                    gmeObjMain.transform.position += new Vector3(0, -linkToCenter1.transform.position.y + 0.005f, 0);
                }
                else
                {
                    gmeObjMain.transform.position += new Vector3(0, -linkToCenter2.transform.position.y + 0.005f, 0);
                }
            }

            float n, m, angle;
            //长度
            n = Vector3.Distance(linkToCenter1.transform.position, linkToCenter2.transform.position);
            // The segment length never goes below 0.03, so the ends can't collapse onto each
            // other.
            if (n < 0.03f)
            {
                n = 0.03f;
            }

            // The angle of the end2-to-end1 offset in the x-y plane is converted to degrees, since
            // 57.295776 equals 180 divided by pi.
            m = Math3D.XYToRad(linkToCenter1.transform.position.x - linkToCenter2.transform.position.x, linkToCenter1.transform.position.y - linkToCenter2.transform.position.y);
            angle = 57.295776f * m;

            //未两端联结时，角度吸附到水平或竖直方向
            if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "左端部") == null
                || Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "右端部") == null)
            {
                // Snapping applies only while at least one end is unlinked. Within 3 degrees of 0,
                // 90, 180, 270 or 360 the angle becomes the nearest of 0, 90, 180 or 270; for
                // example, 88.5 becomes 90.
                if (Mathf.Abs(angle - 0) < 3)
                {
                    angle = 0;
                }
                else if (Mathf.Abs(angle - 90) < 3)
                {
                    angle = 90;
                }
                else if (Mathf.Abs(angle - 180) < 3)
                {
                    angle = 180;
                }
                else if (Mathf.Abs(angle - 270) < 3)
                {
                    angle = 270;
                }
                else if (Mathf.Abs(angle - 360) < 3)
                {
                    angle = 0;
                }
            }

            // Radians are recomputed from the possibly snapped angle so that the end placement
            // below follows the snap.
            m = angle / 180f * Mathf.PI;

            // The segment's x scale is 100 times its length, so a length of 0.05 gives a scale of
            // 5.
            shapesH.transform.localScale = new Vector3(n * 100, 1, 1);
            shapesH.transform.rotation = Quaternion.identity;
            shapesH.transform.Rotate(0, 0, angle);

            if (linkToCenter1.layer == LayerMask.NameToLayer("Runtime") && Lab3D.mouseState == MouseState.DOWN
                && Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "左侧联动") == null)
            {
                // A dragged end is put back at the clamped length and snapped angle from the other
                // end, keeping its own z. This is skipped while a 左侧联动 or 右侧联动 link exists.
                linkToCenter1.transform.position = new Vector3(
                    linkToCenter2.transform.position.x + n * Mathf.Cos(m),
                    linkToCenter2.transform.position.y + n * Mathf.Sin(m), linkToCenter1.transform.position.z
                    );
            }
            else if (linkToCenter2.layer == LayerMask.NameToLayer("Runtime") && Lab3D.mouseState == MouseState.DOWN
                && Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "右侧联动") == null)
            {
                linkToCenter2.transform.position = new Vector3(
                    linkToCenter1.transform.position.x - n * Mathf.Cos(m),
                    linkToCenter1.transform.position.y - n * Mathf.Sin(m), linkToCenter2.transform.position.z
                    );
            }

            //左端部和右端部的连线
            shapesH.transform.position = new Vector3(
                (linkToCenter1.transform.position.x + linkToCenter2.transform.position.x) / 2,
                (linkToCenter1.transform.position.y + linkToCenter2.transform.position.y) / 2,
                linkToCenter2.transform.position.z
                );

            //物体中心回到连线中点
            if (isFirstUpdate
                || Mathf.Abs(shapesH.transform.localPosition.x) > 0.00001f
                || Mathf.Abs(shapesH.transform.localPosition.y) > 0.00001f)
            {
                // Whenever the segment's midpoint sits off the object origin, or on the first
                // pass, the offset d is moved from the ends onto the object. The world layout
                // stays the same, but the object origin ends up at the midpoint.
                Vector3 d = shapesH.transform.localPosition;

                // The ends are moved back by d because the object is moved forward by d below.
                linkToCenter1.transform.localPosition -= d;
                linkToCenter2.transform.localPosition -= d;

                linkToCenter1.transform.rotation = Quaternion.identity;
                linkToCenter1.transform.Rotate(0, 0, angle - 90);
                linkToCenter2.transform.rotation = Quaternion.identity;
                linkToCenter2.transform.Rotate(0, 0, angle - 90);

                // The object is moved by d and the segment is zeroed locally, which brings the
                // segment back to the origin.
                gmeObjMain.transform.position += d;
                shapesH.transform.localPosition = Vector3.zero;

                // Flattening the ends' local z keeps both ends in the object's plane.
                linkToCenter1.transform.localPosition = new Vector3(linkToCenter1.transform.localPosition.x, linkToCenter1.transform.localPosition.y, 0);
                linkToCenter2.transform.localPosition = new Vector3(linkToCenter2.transform.localPosition.x, linkToCenter2.transform.localPosition.y, 0);

                // 挂靠 links store a position relative to their target. Adding d to it keeps the
                // next constraint pass from pulling the object back.
                for (int e = 0; e < labObj.linkedTos.Count; e++)
                {
                    if (labObj.linkedTos[e].linkToProperty.linkType == "挂靠")
                    {
                        labObj.linkedTos[e].relativePosition += d;
                    }
                }
            }

            //竖直时才可挂靠
            if (Mathf.Abs(linkToCenter1.transform.position.x - linkToCenter2.transform.position.x) < 0.00001f)
            {
                // Hanging is possible only when the segment is vertical, with both ends' x equal
                // within 0.00001. The 挂靠 y range then runs from the lower end's local y to the
                // upper end's local y.
                Lab3D.LinkToProperty linkToProp = Lab3D.FindLinkedToPropertyByType(labObj, "挂靠");
                linkToProp.isEnable = true;

                if (linkToCenter1.transform.position.y > linkToCenter2.transform.position.y)
                {
                    linkToProp.rangeMin.y = linkToCenter2.transform.localPosition.y;
                    linkToProp._rangeMin.y = linkToCenter2.transform.localPosition.y;
                    linkToProp.rangeMax.y = linkToCenter1.transform.localPosition.y;
                    linkToProp._rangeMax.y = linkToCenter1.transform.localPosition.y;
                }
                else
                {
                    linkToProp.rangeMin.y = linkToCenter1.transform.localPosition.y;
                    linkToProp._rangeMin.y = linkToCenter1.transform.localPosition.y;
                    linkToProp.rangeMax.y = linkToCenter2.transform.localPosition.y;
                    linkToProp._rangeMax.y = linkToCenter2.transform.localPosition.y;
                }
            }
            else
            {
                // When the segment is not vertical, the 挂靠 property is switched off.
                Lab3D.FindLinkedToPropertyByType(labObj, "挂靠").isEnable = false;
            }
        }
        else if (mlType == "水草")
        {
            // g is the horizontal arm, end1 x minus end2 x, and h is the vertical arm, end2 y
            // minus end1 y. The corner at the object origin joins them.
            float g = 0;
            float h = 0;

            // In the 水草 variant only the 右端部 control changes type while hanging.
            if (Lab3D.FindLinkedToByType(labObj, "挂靠") != null)
            {
                Lab3D.FindTCByGameObject(linkToCenter2).type = 2;
            }
            else if (Lab3D.FindTCByGameObject(linkToCenter2) != null)
            {
                Lab3D.FindTCByGameObject(linkToCenter2).type = 1;
            }

            //端部不能低于桌面
            if (linkToCenter1.layer == LayerMask.NameToLayer("Runtime") && linkToCenter1.transform.position.y < 0.005f)
            {
                // Unlike 禾苗, these floor clamps run whether or not the mouse is down.
                linkToCenter1.transform.position = new Vector3(linkToCenter1.transform.position.x, 0.005f, linkToCenter1.transform.position.z);
            }
            else if (linkToCenter2.layer == LayerMask.NameToLayer("Runtime") && linkToCenter2.transform.position.y < 0.005f)
            {
                linkToCenter2.transform.position = new Vector3(linkToCenter2.transform.position.x, 0.005f, linkToCenter2.transform.position.z);
            }
            else if (linkToCenter1.transform.position.y <= 0.005f || linkToCenter2.transform.position.y <= 0.005f)
            {
                if (linkToCenter1.transform.position.y < linkToCenter2.transform.position.y)
                {
                    gmeObjMain.transform.position += new Vector3(0, -linkToCenter1.transform.position.y + 0.005f, 0);
                }
                else
                {
                    gmeObjMain.transform.position += new Vector3(0, -linkToCenter2.transform.position.y + 0.005f, 0);
                }
            }

            // World positions saved before any reshaping, so they can be restored after the object
            // moves.
            Vector3 fPos1 = linkToCenter1.transform.position;
            Vector3 fPos2 = linkToCenter2.transform.position;

            if (linkToCenter1.layer == LayerMask.NameToLayer("Runtime") && Lab3D.mouseState == MouseState.DOWN)
            {
                g = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                h = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;

                // Each arm is kept at least 0.03 long with its sign preserved; a zero length
                // becomes -0.03.
                if (Mathf.Abs(g) < 0.03f)
                {
                    g = g > 0 ? 0.03f : -0.03f;
                }
                shapesH.transform.localScale = new Vector3(g * 100, 1, 1);

                if (Mathf.Abs(h) < 0.03f)
                {
                    h = h > 0 ? 0.03f : -0.03f;
                    // When the vertical arm is too short, the object is moved so end2 stays h
                    // above the corner. The saved world positions are then put back, because
                    // moving the parent moved its children.
                    shapesV.transform.localScale = new Vector3(1, h * 100, 1);
                    gmeObjMain.transform.position = new Vector3(gmeObjMain.transform.position.x, linkToCenter2.transform.position.y - h, gmeObjMain.transform.position.z);
                    linkToCenter1.transform.position = fPos1;
                    linkToCenter2.transform.position = fPos2;
                }
                else
                {
                    shapesV.transform.localScale = new Vector3(1, h * 100, 1);

                    Vector3 oldPos = gmeObjMain.transform.position;
                    // Otherwise the corner goes to end1's height, and the ends are placed at (g,
                    // 0, 0) and (0, h, 0). For example, g = 0.05 and h = 0.10 give segment scales
                    // of 5 and 10.
                    gmeObjMain.transform.position = new Vector3(gmeObjMain.transform.position.x, linkToCenter1.transform.position.y, gmeObjMain.transform.position.z);
                    linkToCenter1.transform.localPosition = new Vector3(g, 0, 0);
                    linkToCenter2.transform.localPosition = new Vector3(0, h, 0);

                    // 挂靠 relative positions shift by the object's movement, for the same reason as
                    // in the 禾苗 recentring.
                    for (int m = 0; m < labObj.linkedTos.Count; m++)
                    {
                        if (labObj.linkedTos[m].linkToProperty.linkType == "挂靠")
                        {
                            labObj.linkedTos[m].relativePosition += gmeObjMain.transform.position - oldPos;
                        }
                    }
                }
            }
            else if (linkToCenter2.layer == LayerMask.NameToLayer("Runtime") && Lab3D.mouseState == MouseState.DOWN)
            {
                // Dragging end2 mirrors the end1 case with the two axes swapped: the horizontal
                // arm is the one clamped, and the corner moves to end2's x.
                g = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                h = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;

                if (Mathf.Abs(h) < 0.03f)
                {
                    h = h > 0 ? 0.03f : -0.03f;
                }
                shapesV.transform.localScale = new Vector3(1, h * 100, 1);

                if (Mathf.Abs(g) < 0.03f)
                {
                    g = g > 0 ? 0.03f : -0.03f;
                    shapesH.transform.localScale = new Vector3(g * 100, 1, 1);
                    gmeObjMain.transform.position = new Vector3(linkToCenter1.transform.position.x - g, linkToCenter1.transform.position.y, gmeObjMain.transform.position.z);
                    linkToCenter1.transform.position = fPos1;
                    linkToCenter2.transform.position = fPos2;
                }
                else
                {
                    shapesH.transform.localScale = new Vector3(g * 100, 1, 1);
                    gmeObjMain.transform.position = new Vector3(linkToCenter2.transform.position.x, gmeObjMain.transform.position.y, gmeObjMain.transform.position.z);
                    linkToCenter1.transform.localPosition = new Vector3(g, 0, 0);
                    linkToCenter2.transform.localPosition = new Vector3(0, h, 0);
                }
            }
            else
            {
                // When no end is dragged, the scales are taken as the true shape and the ends are
                // rebuilt from them at scale / 100; g and h are still computed for the corner
                // orientation.
                g = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                h = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;

                linkToCenter1.transform.localPosition = new Vector3(shapesH.transform.localScale.x / 100, 0, 0);
                linkToCenter2.transform.localPosition = new Vector3(0, shapesV.transform.localScale.y / 100, 0);
            }

            //挂靠范围随竖直段长度变化
            foreach (Lab3D.LinkToProperty linkToProp in labObj.linkToPropertys)
            {
                // Only 挂靠 properties get this y range.
                if (linkToProp.linkType != "挂靠")
                {
                    continue;
                }

                // The range spans from 0 to minus the vertical scale / 100, ordered so min is
                // below max. For example, a scale of 10 gives -0.1 to 0, and a scale of -10 gives
                // 0 to 0.1.
                if (shapesV.transform.localScale.y < 0)
                {
                    linkToProp.rangeMin.y = 0;
                    linkToProp.rangeMax.y = -shapesV.transform.localScale.y * 0.01f;
                    linkToProp._rangeMin.y = 0;
                    linkToProp._rangeMax.y = -shapesV.transform.localScale.y * 0.01f;
                }
                else
                {
                    linkToProp.rangeMin.y = -shapesV.transform.localScale.y * 0.01f;
                    linkToProp.rangeMax.y = 0;
                    linkToProp._rangeMin.y = -shapesV.transform.localScale.y * 0.01f;
                    linkToProp._rangeMax.y = 0;
                }
            }

            //拐角半球的朝向
            if (g > 0 && h < 0)
            {
                // The corner piece is rotated for each sign combination of g and h; if either is
                // exactly zero it keeps its last rotation.
                sphereHalf.transform.rotation = Quaternion.identity;
                sphereHalf.transform.Rotate(-90, 0, 0);
            }
            else if (g > 0 && h > 0)
            {
                sphereHalf.transform.localRotation = Quaternion.identity;
                sphereHalf.transform.Rotate(90, 0, 0);
            }
            else if (g < 0 && h < 0)
            {
                sphereHalf.transform.rotation = Quaternion.identity;
                sphereHalf.transform.Rotate(0, 90, -90);
            }
            else if (g < 0 && h > 0)
            {
                sphereHalf.transform.localRotation = Quaternion.identity;
                sphereHalf.transform.Rotate(90, 180, 0);
            }
        }
        #endregion

        //---------------------------------
        #region 连接线
        if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "左端部") != null)
        {
            // Each end's cylinder and sphere are shown while that end has an outgoing 联结 link.
            cylinder1.GetComponent<Renderer>().enabled = true;
            sphere1.GetComponent<Renderer>().enabled = true;
        }
        else
        {
            cylinder1.GetComponent<Renderer>().enabled = false;
            sphere1.GetComponent<Renderer>().enabled = false;
        }

        if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "右端部") != null)
        {
            cylinder2.GetComponent<MeshRenderer>().enabled = true;
            sphere2.GetComponent<MeshRenderer>().enabled = true;
        }
        else
        {
            cylinder2.GetComponent<MeshRenderer>().enabled = false;
            sphere2.GetComponent<MeshRenderer>().enabled = false;
        }

        // An incoming link on an end also shows its cylinder, but not its sphere.
        if (Lab3D.FindLinkedByByLinkNameSW(labObj, "左端部") != null)
        {
            cylinder1.GetComponent<Renderer>().enabled = true;
        }

        if (Lab3D.FindLinkedByByLinkNameSW(labObj, "右端部") != null)
        {
            cylinder2.GetComponent<Renderer>().enabled = true;
        }

        if (mlType == "水草")
        {
            // In the 水草 variant each cylinder sits at ±0.667 on its local y, on the side given by
            // the sign of its end's offset.
            if (linkToCenter1.transform.localPosition.x > 0)
            {
                cylinder1.transform.localPosition = new Vector3(0, 0.667f, 0);
            }
            else
            {
                cylinder1.transform.localPosition = new Vector3(0, -0.667f, 0);
            }

            if (linkToCenter2.transform.localPosition.y > 0)
            {
                cylinder2.transform.localPosition = new Vector3(0, -0.667f, 0);
            }
            else
            {
                cylinder2.transform.localPosition = new Vector3(0, 0.667f, 0);
            }
        }
        #endregion

        //---------------------------------
        //阴影显示
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("Runtime"))
        {
            // The segment meshes are shown when Lab3D.isAlwaysShowShadow is set or the object is
            // on the Runtime layer, and hidden otherwise.
            if (mlType == "禾苗")
            {
                shapeH.GetComponent<MeshRenderer>().enabled = true;
            }
            else if (mlType == "水草")
            {
                shapeH.GetComponent<MeshRenderer>().enabled = true;
                shapeV.GetComponent<MeshRenderer>().enabled = true;
            }
        }
        else
        {
            if (mlType == "禾苗")
            {
                shapeH.GetComponent<MeshRenderer>().enabled = false;
            }
            else if (mlType == "水草")
            {
                shapeH.GetComponent<MeshRenderer>().enabled = false;
                shapeV.GetComponent<MeshRenderer>().enabled = false;
            }
        }

        //---------------------------------
        //内部联动刷新
        UpdateLinkByPropertys();
        // Link properties are refreshed before Lab3D.UpdateLinkTos so that it sees this frame's
        // end positions and enable flags.
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);

        //---------------------------------
        //物体联动被控对象的位置约束
        UpdateTransFormForLink();

        // UpdateTransFormForLink can move the ends and the object, so position is fixed afterwards
        // and the link properties are refreshed again.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        //气泡发射点跟随端部
        gmeParticleQiPaoTypeC1.transform.localPosition = linkToCenter1.transform.localPosition;
        // The emitters follow the ends through local position, which only matches because both are
        // children of the same object.
        gmeParticleQiPaoTypeC2.transform.localPosition = linkToCenter2.transform.localPosition;

        // After this, recentring in 禾苗 happens only when the segment drifts off the origin.
        isFirstUpdate = false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {
        // Link-by positions are indexed as Awake added them: 0 for 左端部, 1 for 右端部 and 2 for the
        // object itself.
        labObj.linkByPropertys[0].position = linkToCenter1.transform.position;
        labObj.linkByPropertys[1].position = linkToCenter2.transform.position;
        labObj.linkByPropertys[2].position = gameObject.transform.position;

        //左端部
        labObj.linkByPropertys[0].isEnable = true;
        //右端部
        labObj.linkByPropertys[1].isEnable = true;

        // An end that already links outward is closed to incoming links; this is rechecked from
        // all outgoing links every call.
        foreach (Lab3D.LinkedTo linkTo in labObj.linkedTos)
        {
            //左端部的链接
            if (linkTo.linkToProperty.linkNameSW == "左端部")
            {
                //左端部
                labObj.linkByPropertys[0].isEnable = false;
            }

            //右端部的链接
            if (linkTo.linkToProperty.linkNameSW == "右端部")
            {
                //右端部
                labObj.linkByPropertys[1].isEnable = false;
            }
        }
    }

    //---------------------------------
    //Link算法
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        // Outgoing link-to positions: 0 and 3 at the object, 1 at 左端部 and 2 at 右端部.
        labObj.linkToPropertys[0].position = gmeObjMain.transform.position;
        labObj.linkToPropertys[1].position = linkToCenter1.transform.position;
        labObj.linkToPropertys[2].position = linkToCenter2.transform.position;
        labObj.linkToPropertys[3].position = gmeObjMain.transform.position;

        // Both end links start enabled each call and are switched off by the checks below.
        labObj.linkToPropertys[1].isEnable = true;
        labObj.linkToPropertys[2].isEnable = true;

        // An end that already receives an incoming link loses its outgoing link and is disabled,
        // so one end can't be both source and target.
        foreach (Lab3D.LinkedBy labBy in labObj.linkedBys)
        {
            if (labBy.linkNameSW == "左端部")
            {
                Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[1]);
                labObj.linkToPropertys[1].isEnable = false;
            }

            if (labBy.linkNameSW == "右端部")
            {
                Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[2]);
                labObj.linkToPropertys[2].isEnable = false;
            }
        }

        // While hanging, the 禾苗 variant drops both end links and the 水草 variant drops only the 右端部
        // link.
        if (Lab3D.FindLinkedToByType(labObj, "挂靠") != null)
        {
            if (mlType == "禾苗")
            {
                Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[1]);
                labObj.linkToPropertys[1].isEnable = false;

                Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[2]);
                labObj.linkToPropertys[2].isEnable = false;
            }
            else if (mlType == "水草")
            {
                Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[2]);
                labObj.linkToPropertys[2].isEnable = false;
            }
        }
    }
    #endregion

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        //拖动自身时不跟随联动
        if (gmeObjMain.layer == LayerMask.NameToLayer("Runtime") && Lab3D.mouseState == MouseState.DOWN)
            return;

        // End colliders are turned back on first. Any end that is still linked gets them turned
        // off again in the loop below.
        linkToCenter1.GetComponent<Collider>().enabled = true;
        linkToCenter2.GetComponent<Collider>().enabled = true;

        // Each outgoing link places the object or one end on its target, at the target's link-by
        // position plus the stored relative position.
        foreach (Lab3D.LinkedTo linkObj in labObj.linkedTos)
        {
            float n, m;

            //自身
            if (linkObj.linkToProperty.linkNameSW == "化学物")
            {
                // 挂靠 places the whole object. 放置 copies only the z of the target object found by
                // guid.
                if (linkObj.linkType == "挂靠")
                {
                    labObj.gmeObj.transform.position = linkObj.linkByProperty.position + linkObj.relativePosition;
                }
                else if (linkObj.linkType == "放置")
                {
                    if (Lab3D.FindLabObjectByGuid(linkObj.guid) != null)
                    {
                        GameObject gmeObjLT = Lab3D.FindLabObjectByGuid(linkObj.guid).gmeObj;

                        labObj.gmeObj.transform.position = new Vector3(
                                                            labObj.gmeObj.transform.position.x,
                                                            labObj.gmeObj.transform.position.y,
                                                            gmeObjLT.transform.position.z
                                                            );
                    }
                }
            }
            //左端部
            else if (linkObj.linkToProperty.linkNameSW == "左端部")
            {
                // With both ends linked, 左端部 is moved onto its target directly. For 水草 the arms
                // are rebuilt from the new end positions, and the corner moves to end1's height.
                if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "右端部") != null)
                {
                    linkToCenter1.transform.position = linkObj.linkByProperty.position + linkObj.relativePosition;

                    if (mlType == "水草")
                    {
                        n = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                        m = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;
                        shapesH.transform.localScale = new Vector3(n * 100, 1, 1);
                        shapesV.transform.localScale = new Vector3(1, m * 100, 1);

                        gmeObjMain.transform.position = new Vector3(gmeObjMain.transform.position.x, linkToCenter1.transform.position.y, gmeObjMain.transform.position.z);
                        linkToCenter2.transform.localPosition = new Vector3(0, m, 0);
                    }
                }
                else if (mlType == "禾苗")
                {
                    // With only 左端部 linked, the 禾苗 variant moves the whole object by the gap
                    // between the end and its target, keeping the shape.
                    Vector3 fPos = linkToCenter1.transform.position;
                    gmeObjMain.transform.position += (linkObj.linkByProperty.position + linkObj.relativePosition) - fPos;
                }
                else if (mlType == "水草")
                {
                    // A hanging 水草 stretches instead of moving. End1 goes to its target, the arms
                    // are rebuilt, and the 挂靠 relative position is reset to the new object
                    // position so the hang doesn't pull it back.
                    Lab3D.LinkedTo linkToHang = Lab3D.FindLinkedToByType(labObj, "挂靠");

                    if (linkToHang != null)
                    {
                        linkToCenter1.transform.position = linkObj.linkByProperty.position + linkObj.relativePosition;

                        n = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                        m = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;
                        shapesH.transform.localScale = new Vector3(n * 100, 1, 1);
                        shapesV.transform.localScale = new Vector3(1, m * 100, 1);

                        gmeObjMain.transform.position = new Vector3(gmeObjMain.transform.position.x, linkToCenter1.transform.position.y, gmeObjMain.transform.position.z);
                        linkToCenter2.transform.localPosition = new Vector3(0, m, 0);

                        linkToHang.relativePosition = gmeObjMain.transform.position - linkToHang.linkByProperty.position;
                    }
                    else
                    {
                        Vector3 fPos = linkToCenter1.transform.position;
                        gmeObjMain.transform.position += (linkObj.linkByProperty.position + linkObj.relativePosition) - fPos;
                    }
                }

                // If the end being placed is on the Runtime layer, Lab3D.isMouseCtrlButton is set.
                if (linkToCenter1.layer == LayerMask.NameToLayer("Runtime"))
                {
                    Lab3D.isMouseCtrlButton = true;
                }

                // A linked end loses its collider and moves to the Mask layer, so it can't be
                // picked up while attached.
                linkToCenter1.GetComponent<Collider>().enabled = false;
                linkToCenter1.layer = LayerMask.NameToLayer("Mask");
            }
            //右端部
            else if (linkObj.linkToProperty.linkNameSW == "右端部")
            {
                // 右端部 mirrors 左端部. With both ends linked, the 水草 corner moves to end2's x and end1
                // is reset to (n, 0, 0).
                if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "左端部") != null)
                {
                    linkToCenter2.transform.position = linkObj.linkByProperty.position + linkObj.relativePosition;

                    if (mlType == "水草")
                    {
                        n = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                        m = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;
                        shapesV.transform.localScale = new Vector3(1, m * 100, 1);
                        shapesH.transform.localScale = new Vector3(n * 100, 1, 1);

                        gmeObjMain.transform.position = new Vector3(linkToCenter2.transform.position.x, gmeObjMain.transform.position.y, gmeObjMain.transform.position.z);
                        linkToCenter1.transform.localPosition = new Vector3(n, 0, 0);
                    }
                }
                else
                {
                    // With only 右端部 linked, both variants move the whole object so this end lands
                    // on its target.
                    Vector3 fPos = linkToCenter2.transform.position;
                    gmeObjMain.transform.position += (linkObj.linkByProperty.position + linkObj.relativePosition) - fPos;
                }

                if (linkToCenter2.layer == LayerMask.NameToLayer("Runtime"))
                {
                    Lab3D.isMouseCtrlButton = true;
                }

                // Same collider and layer change as for 左端部.
                linkToCenter2.GetComponent<Collider>().enabled = false;
                linkToCenter2.layer = LayerMask.NameToLayer("Mask");
            }
        }
    }
}
