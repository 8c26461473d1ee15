/*
 * Simulates a bendable delivery tube in the 3D lab, either straight (mlType "HL") or L-shaped with
 * a corner at the object origin (mlType "ZA"), and chosen by the prefix of the object's name.
 * Awake builds one LabObjectChem record that registers the two tube ends as ports, sets how the
 * tube attaches to containers, and reserves persisted slots. Start reapplies that record to the
 * transform. Each Update rebuilds the tube's shape from the end positions, then refreshes the link
 * properties and lets links move the ends or the whole body. LateUpdate copies the end geometry
 * back into the record and drains each port's stored gas, from floatDates[0] and [1], into bubble
 * particles. Those bubbles are then held inside the container or water trough that the port sits
 * in.
 */
using UnityEngine;
public class garvetec_zenvano_035_DaoGuan:MonoBehaviour
{

//物体
// 类内
GameObject gmeObjMain;
/// <summary>
/// shapesH/shapeH are the horizontal or straight segment and shapesV/shapeV the vertical arm (ZA
/// only); the "s" objects carry the scale, length × 100, that Update and LateUpdate read back.
/// </summary>
GameObject shapesH;
GameObject shapesV;
GameObject shapeH;
GameObject shapeV;
/// <summary>
/// The two tube ends. Their positions drive the whole shape, and each one is also a port where
/// links attach.
/// </summary>
GameObject linkToCenter1;
GameObject linkToCenter2;
GameObject cylinder1;
GameObject cylinder2;
GameObject sphere1;
GameObject sphere2;
GameObject sphereHalf;
/// <summary>
/// One bubble emitter per end; Update puts each emitter at its end's local position every frame.
/// </summary>
GameObject gmeParticleQiPaoTypeC1;
GameObject gmeParticleQiPaoTypeC2;
ParticleSystem psQiPaoTypeC1;
ParticleSystem psQiPaoTypeC2;
/// <summary>
/// Emission modules cached so LateUpdate can set the continuous rate to zero and emit bubbles only
/// through explicit Emit calls.
/// </summary>
ParticleSystem.EmissionModule emQiPaoTypeC1;
ParticleSystem.EmissionModule emQiPaoTypeC2;

//分量
LabObject labObj;
/// <summary>
/// "HL" for TypeA/TypeB and "ZA" for TypeD; it stays null for any other name, so no shape branch in
/// Update runs.
/// </summary>
string mlType;
/// <summary>
/// True only for TypeA, which gets its own scale, end layout and minimum height.
/// </summary>
bool isHV; //是否纵向
/// <summary>
/// Forces the recentring step in Update on the first pass; Update clears it at its end.
/// </summary>
bool isFirstUpdate;

//初始化
void Awake() {
    Lab3D.TranslateControl tranCtrl;
    Lab3D.LinkByProperty lIkByPty;
    Lab3D.LinkToProperty lIkToPty;

    // isHV and isFirstUpdate are reset here because the type dispatch below only ever sets isHV to
    // true.
    isHV = false;
    isFirstUpdate = true;

//初始化物体
    gmeObjMain = base.gameObject;
    // The emitters are looked up before the type dispatch because every type uses them and
    // LateUpdate depends on them.
    gmeParticleQiPaoTypeC1 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "QiPaoTypeC1");
    psQiPaoTypeC1 = gmeParticleQiPaoTypeC1.GetComponent<ParticleSystem>();
    emQiPaoTypeC1 = psQiPaoTypeC1.emission;
    gmeParticleQiPaoTypeC2 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "QiPaoTypeC2");
    psQiPaoTypeC2 = gmeParticleQiPaoTypeC2.GetComponent<ParticleSystem>();
    emQiPaoTypeC2 = psQiPaoTypeC2.emission;

    // Each branch renames the object with the global counter Lab3D.ObjNameNO and post-increments
    // it, so instances get distinct suffixes; with the counter at 7 the name becomes
    // "DaoGuanTypeA_7" and the counter becomes 8. Later prefix checks still match because the
    // prefix is kept.
    if (gmeObjMain.name.StartsWith("DaoGuanTypeA")){ //物体类型判断
        mlType = "HL";
        gmeObjMain.name = "DaoGuanTypeA_" + Lab3D.ObjNameNO++;
        shapesH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "shapesHeng");
        shapeH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "shapes/Heng");
        isHV = true;
    } else if (gmeObjMain.name.StartsWith("DaoGuanTypeB")){
        mlType = "HL";
        gmeObjMain.name = "DaoGuanTypeB_" + Lab3D.ObjNameNO++;
        shapesH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "shapesHeng");
        shapeH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "shapes/Heng");
    } else if (gmeObjMain.name.StartsWith("DaoGuanTypeC")){
        Debug.LogError("倒管类型错误");
    } else if (gmeObjMain.name.StartsWith("DaoGuanTypeD")){
        mlType = "ZA";
        gmeObjMain.name = "DaoGuanTypeD_" + Lab3D.ObjNameNO++;
        shapesH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "shapesHeng");
        shapeH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "shapes/Heng");
        shapesV = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "shapesZong");
        shapeV = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "shapes/Zong");
        sphereHalf = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "QiPaoQiuTypeAHalf");
    }

    linkToCenter1 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "DaoGuanGuan1");
    linkToCenter2 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "DaoGuanGuan2");
    // TypeA starts as a vertical tube. The ends go to local y = ±0.05 × scale.y, which is ±0.05
    // since scale.y is 1, giving 0.1 between them, and each is turned -90° about z to point along
    // the tube.
    if (isHV){
        base.gameObject.transform.localScale = new Vector3(0.6f, 1f, 0.6f);
        linkToCenter1.transform.localPosition = new Vector3(0, 0.05f * base.gameObject.transform.localScale.y, 0);
        linkToCenter1.transform.Rotate(0, 0, -90);
        linkToCenter2.transform.localPosition = new Vector3(0, -0.05f * base.gameObject.transform.localScale.y, 0);
        linkToCenter2.transform.Rotate(0, 0, -90);
    }
    // Port visuals; Update switches their renderers on only when that port has a link.
    cylinder1 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "cylinder/1");
    cylinder2 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "cylinder/2");
    sphere1 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "QiPaoQiuTypeA/1");
    sphere2 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "QiPaoQiuTypeA/2");

//初始化平连分量
    tranCtrl = new Lab3D.TranslateControl();
    tranCtrl.gameObject = linkToCenter1;
    tranCtrl.type = 1;
    tranCtrl.isCheckMinMax = false;
    tranCtrl.position = new Vector3(0, 0, 0);
    if (mlType == "HL"){
        tranCtrl.lineBegin = new Vector3(0, -1, 0);
        tranCtrl.lineEnd = new Vector3(0, 1, 0);
        tranCtrl.rotate = new Vector3(90, 0, 0);
    } else if (mlType == "ZL"){
        Debug.LogError("倒管类型错误");
    } else if (mlType == "ZA"){
        // In ZA, end 1 sits at the end of the horizontal arm, local (dw,0,0), so its line runs
        // along x. End 2 sits at (0,dh,0), so its control below runs along y.
        tranCtrl.lineBegin = new Vector3(-1, 0, 0);
        tranCtrl.lineEnd = new Vector3(1, 0, 0);
        tranCtrl.rotate = new Vector3(90, 0, 0);
    }
    Lab3D.tranCtrls.Add(tranCtrl);

    // The same set-up for end 2. In ZA this is the only control whose type Update changes.
    tranCtrl = new Lab3D.TranslateControl();
    tranCtrl.gameObject = linkToCenter2;
    tranCtrl.type = 1;
    tranCtrl.isCheckMinMax = false;
    tranCtrl.position = new Vector3(0, 0, 0);
    if (mlType == "HL"){
        tranCtrl.lineBegin = new Vector3(0, -1, 0);
        tranCtrl.lineEnd = new Vector3(0, 1, 0);
        tranCtrl.rotate = new Vector3(90, 0, 0);
    } else if (mlType == "ZL"){
        Debug.LogError("倒管类型错误");
    } else if (mlType == "ZA"){
        tranCtrl.lineBegin = new Vector3(0, -1, 0);
        tranCtrl.lineEnd = new Vector3(0, 1, 0);
        tranCtrl.rotate = new Vector3(90, 0, 0);
    }
    Lab3D.tranCtrls.Add(tranCtrl);

//初始化分量
    labObj = new LabObjectChem();
    labObj.gmeObj = gmeObjMain;
    labObj.name = gmeObjMain.name;
    labObj.parentName = "";
    // The name already carries its numbered suffix here, so the prefix test still separates TypeA
    // from TypeB.
    if (mlType == "HL"){
        if (gmeObjMain.name.StartsWith("DaoGuanTypeA")){
            labObj.prefabName = "030_BoxDGLieFang.prefab";
        } else {
            labObj.prefabName = "035_DaoGuanTypeB.prefab";
        }
    } else if (mlType == "ZA"){
        labObj.prefabName = "035_DaoGuanTypeD.prefab";
    }
    labObj.type = "DaoGuanCenterMiddle";
    labObj.position0 = transform.position;
    labObj.eulerAngles0 = transform.eulerAngles;
    labObj.scale0 = transform.localScale;

    labObj.isCastShadows = true;
    labObj.isRigidbody = false;
    labObj.isUseGravity = false; //是否用重力
    labObj.isKinematic = false;
    labObj.mass = 0f;

    //回收限制
    labObj.limitPXType = 0;
    labObj.limitPYType = 0;
    labObj.limitPZType = 0;
    // Keeps the tube inside the desktop bounds, inset 0.03 on x and z and 0.005 above the
    // desktop's minimum y.
    labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.03f,Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z + 0.03f);
    labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.03f,Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.03f);
    labObj.limitEXType = 1;
    labObj.limitEYType = 1;
    labObj.limitEZType = 1;
    labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
    labObj.limitVXType = 1;
    labObj.limitVYType = 1;
    labObj.limitVZType = 1;
    labObj.limitMinVelocity = Vector3.zero;

//  管口1 linkByProperty
    lIkByPty = new Lab3D.LinkByProperty();
    lIkByPty.linkType = "LinkTypeDao";
    lIkByPty.linkNameSW = "DaoGuanGuan1";
    lIkByPty.maxLinkCount = 1;
    lIkByPty.rangeMin.x = -0.01f;
    lIkByPty.rangeMax.x = 0.01f;
    lIkByPty.rangeMin.y = -0.01f;
    lIkByPty.rangeMax.y = 0.01f;
    lIkByPty.rangeMin.z = -0.0001f;
    lIkByPty.rangeMax.z = 0.0001f;
    labObj.linkByPropertys.Add(lIkByPty);
//  管口2 linkByProperty
    lIkByPty = new Lab3D.LinkByProperty();
    lIkByPty.linkType = "LinkTypeDao";
    lIkByPty.linkNameSW = "DaoGuanGuan2";
    lIkByPty.maxLinkCount = 1;
    lIkByPty.rangeMin.x = -0.01f;
    lIkByPty.rangeMax.x = 0.01f;
    lIkByPty.rangeMin.y = -0.01f;
    lIkByPty.rangeMax.y = 0.01f;
    lIkByPty.rangeMin.z = -0.0001f;
    lIkByPty.rangeMax.z = 0.0001f;
    labObj.linkByPropertys.Add(lIkByPty);

    //  linkToProperty的数据据  插入容器
        lIkToPty = new Lab3D.LinkToProperty();
        lIkToPty.linkType = "LinkTypeGuan";
        lIkToPty.linkNameSW = "DaoGuanCenterMiddle";
        lIkToPty.position = new Vector3(0, 0, 0);
        lIkToPty.xRevType = 1;
        lIkToPty.yRevType = 2;
        lIkToPty.zRevType = 1;
        lIkToPty.rangeMin.x = 0f;
        // Both shapes start with the same 0–0.03 insertion depth on y. Update overwrites it with
        // the tube's real vertical span each frame.
        if (mlType == "HL"){
            lIkToPty.rangeMin.y = 0f;
            lIkToPty.rangeMax.y = 0.03f;
            lIkToPty._rangeMin.y = 0f;
            lIkToPty._rangeMax.y = 0.03f;
        } else if (mlType == "ZA"){
            lIkToPty.rangeMin.y = 0f;
            lIkToPty.rangeMax.y = 0.03f;
            lIkToPty._rangeMin.y = 0f;
            lIkToPty._rangeMax.y = 0.03f;
        }
        lIkToPty.rangeMin.z = 0f;
        // Marked strong, unlike the two port entries below.
        lIkToPty.isStrong = true;
        labObj.linkToPropertys.Add(lIkToPty);

    //  linkToProperty的数据据  给管口1插上胶皮管
        lIkToPty = new Lab3D.LinkToProperty();
        lIkToPty.linkType = "LinkTypeDao";
        lIkToPty.linkNameSW = "DaoGuanGuan1";
        lIkToPty.position = new Vector3(0, 0, 0);
        lIkToPty.xRevType = 1;
        lIkToPty.yRevType = 1;
        lIkToPty.zRevType = 1;
        lIkToPty.rangeMin.x = 0f;
        lIkToPty.rangeMin.y = 0f;
        lIkToPty.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(lIkToPty);

    // linkToProperty的数据据  给管口2插上胶皮管
        lIkToPty = new Lab3D.LinkToProperty();
        lIkToPty.linkType = "LinkTypeDao";
        lIkToPty.linkNameSW = "DaoGuanGuan2";
        lIkToPty.position = new Vector3(0, 0, 0);
        lIkToPty.xRevType = 1;
        lIkToPty.yRevType = 1;
        lIkToPty.zRevType = 1;
        lIkToPty.rangeMin.x = 0f;
        lIkToPty.rangeMin.y = 0f;
        lIkToPty.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(lIkToPty);

    Lab3D.AddTCBoxA(labObj, "DaoGuanCenterMiddle");

    // floatDates[0] and [1] hold the gas waiting at ports 1 and 2. LateUpdate reads them and
    // drains them whole bubbles at a time.
    labObj.intDates.Add(0);
    // 两个管口的气体量等，保存在labObj中
    labObj.floatDates.Add(0f);
    labObj.floatDates.Add(0f);
    labObj.floatDates.Add(0f);
    labObj.floatDates.Add(0f);

//  第0 个  Vector3 据点为  linkToCenter1 的localPosition
    labObj.vector3Dates.Add(linkToCenter1.transform.localPosition);
//  第1 个  Vector3 据点为  linkToCenter2 的localPosition
    labObj.vector3Dates.Add(linkToCenter2.transform.localPosition);
    // Slots 2 and 3 exist only for ZA, so reads of them are guarded by the same mlType test.
    if (mlType == "ZA"){
//  第2 个  Vector3 据点为  shapesH 的localScale
        labObj.vector3Dates.Add(shapesH.transform.localScale);
//  第3 个  Vector3 据点为  shapesV 的localScale
        labObj.vector3Dates.Add(shapesV.transform.localScale);
    }
    Lab3D.labObjs.Add(labObj);
}

//气泡位置修正（容器内）
void QiPaoXiuZhengDG(ParticleSystem ps, LabObjectChem otherLabobj){
    // The emitter's position in the container's local frame is the centre from which bubbles are
    // spread outward.
    Vector3 emitterLocalPos = otherLabobj.gmeObj.transform.InverseTransformPoint(ps.transform.position);
    // Works on a snapshot: the particles are read, moved in the container's local frame, and
    // written back with SetParticles at the end.
    ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];
    int cnt = ps.GetParticles(particles);

    // When isDaoZhi is set, bubbles are removed at the cut plane and gather under the last HRStep
    // row. Otherwise they are removed at a tilted liquid surface and kept above the first row.
    if (otherLabobj.labRongQi.isDaoZhi){
        for (int t = 0; t < cnt; t++){
            Vector3 localPos = otherLabobj.gmeObj.transform.InverseTransformPoint(particles[t].position);
            float py = localPos.y;
            float px = localPos.x;
            float pz = localPos.z;
            float radius = 0f;
            float gap = 0.0025f;
            float dx = px - emitterLocalPos.x;
            float dz = pz - emitterLocalPos.z;
            float dis = Mathf.Sqrt(dx * dx + dz * dz);
            float rad = Math3D.XYToRad(dx, dz);
            // Every bubble drifts outward from the emitter by 0.01 units per second, keeping its
            // angle around the emitter.
            dis += 0.01f * Time.deltaTime;
            px = emitterLocalPos.x + dis * Mathf.Cos(rad);
            pz = emitterLocalPos.z + dis * Mathf.Sin(rad);
            bool isFixed = false;
            int lastStep = otherLabobj.labRongQi.HRCount - 1;

            // A bubble that comes within gap of the cut plane is sent to y = 1000 with zero
            // remaining lifetime, so it disappears instead of staying at the plane.
            if (py - gap < otherLabobj.labRongQi.cutPlanePosition.y){
                //复位
                particles[t].position = new Vector3(0, 1000, 0);
                particles[t].remainingLifetime = 0f;
                isFixed = true;
            } else if (py + gap > otherLabobj.labRongQi.HRStep[lastStep, 0]){
                float XYDis = Mathf.Sqrt(px * px + pz * pz);
                float XYRad = Math3D.XYToRad(px, pz);
                // The cap uses the radius of the last row, the row its height also comes from.
                radius = otherLabobj.labRongQi.HRStep[lastStep, 1] - gap;
                Vector3 newPos;
                if (XYDis > radius){
                    newPos = new Vector3(radius * Mathf.Cos(XYRad), otherLabobj.labRongQi.HRStep[lastStep, 0] - gap, radius * Mathf.Sin(XYRad));
                    particles[t].position = otherLabobj.gmeObj.transform.TransformPoint(newPos);
                    isFixed = true;
                } else {
                    newPos = new Vector3(px, otherLabobj.labRongQi.HRStep[lastStep, 0] - gap, pz);
                    particles[t].position = otherLabobj.gmeObj.transform.TransformPoint(newPos);
                    isFixed = true;
                }
                particles[t].velocity = new Vector3(particles[t].velocity.x, 0.0f, particles[t].velocity.z);
            } else {
                // Between rows, the wall radius is interpolated linearly. With rows (0.02, 0.03)
                // and (0.04, 0.05) and py = 0.025, the fraction is 1 − 0.015/0.02 = 0.25, so
                // radius = 0.03 + 0.25 × 0.02 − 0.0025 = 0.0325. Heights must rise row by row for
                // a bracket to be found.
                float XYDis = Mathf.Sqrt(px * px + pz * pz);
                float XYRad = Math3D.XYToRad(px, pz);
                for (int iStep = 0; iStep < otherLabobj.labRongQi.HRCount - 1; iStep++){
                    if (py >= otherLabobj.labRongQi.HRStep[iStep, 0] && py < otherLabobj.labRongQi.HRStep[iStep + 1, 0]){
                        radius = otherLabobj.labRongQi.HRStep[iStep, 1] + (1f - (otherLabobj.labRongQi.HRStep[iStep + 1, 0] - py) / (otherLabobj.labRongQi.HRStep[iStep + 1, 0] - otherLabobj.labRongQi.HRStep[iStep, 0])) * (otherLabobj.labRongQi.HRStep[iStep + 1, 1] - otherLabobj.labRongQi.HRStep[iStep, 1]) - gap;
                        // Only bubbles outside the wall are pushed back onto it, at the same angle
                        // and height. A bubble inside keeps its drifted position through the
                        // !isFixed step.
                        if (XYDis > radius){
                            particles[t].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(radius * Mathf.Cos(XYRad), py, radius * Mathf.Sin(XYRad)));
                            isFixed = true;
                        }
                        break;
                    }
                }
            }
            // Writes back the outward drift for bubbles that no bound touched, including any whose
            // height no row pair brackets.
            if (!isFixed){
                particles[t].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(px, py, pz));
            }
        }
    } else {
        // The liquid surface tilts with oldQingDaoDeg. A bubble is tested by projecting it onto
        // the surface normal (sin, cos) in x/y; at 0° the test is simply py > cutPlane.y − gap.
        float qingDaoRad = otherLabobj.labRongQi.oldQingDaoDeg * Mathf.Deg2Rad;
        for (int t = 0; t < cnt; t++){
            Vector3 localPos = otherLabobj.gmeObj.transform.InverseTransformPoint(particles[t].position);
            float py = localPos.y;
            float px = localPos.x;
            float pz = localPos.z;
            float radius = 0f;
            float gap = 0.0025f;
            float dx = px - emitterLocalPos.x;
            float dz = pz - emitterLocalPos.z;
            float dis = Mathf.Sqrt(dx * dx + dz * dz);
            float rad = Math3D.XYToRad(dx, dz);
            dis += 0.01f * Time.deltaTime;
            px = emitterLocalPos.x + dis * Mathf.Cos(rad);
            pz = emitterLocalPos.z + dis * Mathf.Sin(rad);
            bool isFixed = false;

            if (px * Mathf.Sin(qingDaoRad) + py * Mathf.Cos(qingDaoRad) > -gap + otherLabobj.labRongQi.cutPlanePosition.y * Mathf.Cos(qingDaoRad) + otherLabobj.labRongQi.cutPlanePosition.x * Mathf.Sin(qingDaoRad)){
                //超出液面，复位
                particles[t].position = new Vector3(0, 1000, 0);
                particles[t].remainingLifetime = 0f;
                isFixed = true;
            } else if (py < otherLabobj.labRongQi.HRStep[0, 0] + gap){
                float XYDis = Mathf.Sqrt(px * px + pz * pz);
                float XYRad = Math3D.XYToRad(px, pz);
                radius = otherLabobj.labRongQi.HRStep[0, 1] - gap;
                Vector3 newPos;
                if (XYDis > radius){
                    newPos = new Vector3(radius * Mathf.Cos(XYRad), otherLabobj.labRongQi.HRStep[0, 0] + gap, radius * Mathf.Sin(XYRad));
                    particles[t].position = otherLabobj.gmeObj.transform.TransformPoint(newPos);
                    isFixed = true;
                } else {
                    newPos = new Vector3(px, otherLabobj.labRongQi.HRStep[0, 0] + gap, pz);
                    particles[t].position = otherLabobj.gmeObj.transform.TransformPoint(newPos);
                    isFixed = true;
                }
                particles[t].velocity = new Vector3(particles[t].velocity.x, 0.0f, particles[t].velocity.z);
            } else {
                float XYDis = Mathf.Sqrt(px * px + pz * pz);
                float XYRad = Math3D.XYToRad(px, pz);
                for (int iStep = 0; iStep < otherLabobj.labRongQi.HRCount - 1; iStep++){
                    if (py >= otherLabobj.labRongQi.HRStep[iStep, 0] && py < otherLabobj.labRongQi.HRStep[iStep + 1, 0]){
                        radius = otherLabobj.labRongQi.HRStep[iStep, 1] + (1f - (otherLabobj.labRongQi.HRStep[iStep + 1, 0] - py) / (otherLabobj.labRongQi.HRStep[iStep + 1, 0] - otherLabobj.labRongQi.HRStep[iStep, 0])) * (otherLabobj.labRongQi.HRStep[iStep + 1, 1] - otherLabobj.labRongQi.HRStep[iStep, 1]) - gap;
                        if (XYDis > radius){
                            particles[t].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(radius * Mathf.Cos(XYRad), py, radius * Mathf.Sin(XYRad)));
                            isFixed = true;
                        }
                        break;
                    }
                }
            }
            if (!isFixed){
                particles[t].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(px, py, pz));
            }
        }
    }
    // Only the first cnt entries are written back, the count that GetParticles actually filled.
    ps.SetParticles(particles, cnt);
}

//气泡位置修正（水槽内）
void QiPaoXiuZhengDGInShuiCao(ParticleSystem ps, LabObject otherLabObj){
    // The water trough is treated as a fixed box in its own local frame: walls at x ±0.092 and z
    // ±0.063, floor at 0.005, surface at 0.056.
    Vector3 emitterLocalPos = otherLabObj.gmeObj.transform.InverseTransformPoint(ps.transform.position);
    ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];
    int cnt = ps.GetParticles(particles);
    for (int t = 0; t < cnt; t++){
        Vector3 localPos = otherLabObj.gmeObj.transform.InverseTransformPoint(particles[t].position);
        float py = localPos.y;
        float px = localPos.x;
        float pz = localPos.z;
        float gap = 0.0025f;
        float dx = px - emitterLocalPos.x;
        float dz = pz - emitterLocalPos.z;
        float dis = Mathf.Sqrt(dx * dx + dz * dz);
        float rad = Math3D.XYToRad(dx, dz);
        dis += 0.01f * Time.deltaTime;
        px = emitterLocalPos.x + dis * Mathf.Cos(rad);
        pz = emitterLocalPos.z + dis * Mathf.Sin(rad);
        bool isFixed = false;

        // Bubbles above the surface are removed at once. This test has no gap.
        if (py > 0.056f){
            //超出水面，复位
            particles[t].position = new Vector3(0, 1000, 0);
            particles[t].remainingLifetime = 0f;
            isFixed = true;
        } else if (py < 0.005f + gap){
            if (px < -0.092f){
                px = -0.092f + gap;
            } else if (px > 0.092f){
                px = 0.092f - gap;
            }
            py = 0.005f + gap;
            if (pz < -0.063f){
                pz = -0.063f + gap;
            } else if (pz > 0.063f){
                pz = 0.063f - gap;
            }
            particles[t].velocity = new Vector3(particles[t].velocity.x, 0.0f, particles[t].velocity.z);
            particles[t].position = otherLabObj.gmeObj.transform.TransformPoint(new Vector3(px, py, pz));
            isFixed = true;
        } else {
            // In mid-water only the walls are enforced; a bubble inside the box keeps the drift
            // applied above.
            if (px < -0.092f){
                px = -0.092f + gap;
                isFixed = true;
            } else if (px > 0.092f){
                px = 0.092f - gap;
                isFixed = true;
            }
            if (pz < -0.063f){
                pz = -0.063f + gap;
                isFixed = true;
            } else if (pz > 0.063f){
                pz = 0.063f - gap;
                isFixed = true;
            }
            if (isFixed){
                particles[t].position = otherLabObj.gmeObj.transform.TransformPoint(new Vector3(px, py, pz));
            }
        }
        if (!isFixed){
            particles[t].position = otherLabObj.gmeObj.transform.TransformPoint(new Vector3(px, py, pz));
        }
    }
    ps.SetParticles(particles, cnt);
}

//物体第一帧之后的
void LateUpdate(){
    float rad8;
    // The current end positions, and the arm scales for ZA, are saved back into the record every
    // frame so that Start can restore the last shape.
    labObj.vector3Dates[0] = linkToCenter1.transform.localPosition;
    labObj.vector3Dates[1] = linkToCenter2.transform.localPosition;
    if (mlType == "ZA"){
        labObj.vector3Dates[2] = shapesH.transform.localScale;
        labObj.vector3Dates[3] = shapesV.transform.localScale;
    }

    // Both emitters get a start speed of −0.05 times the sine of the angle between the two ends in
    // x/y. If that angle is π/2, both start at −0.05.
    rad8 = Math3D.XYToRad(gmeParticleQiPaoTypeC1.transform.position.x - gmeParticleQiPaoTypeC2.transform.position.x, gmeParticleQiPaoTypeC1.transform.position.y - gmeParticleQiPaoTypeC2.transform.position.y);
    psQiPaoTypeC1.startSpeed = -0.05f * Mathf.Sin(rad8);
    psQiPaoTypeC2.startSpeed = -0.05f * Mathf.Sin(rad8);

    // Each logic entry pairs up to two tubes with the objects their ports sit in. This tube
    // handles the side where it appears as daoGuan1 and, separately, the side where it appears as
    // daoGuan2.
    foreach (ChemCommon.LogicDaoGuan lgcDaoGuan in ChemCommon.logicDaoGuans){
        LabObjectChem tmpLabobj;
        ParticleSystem psQiPao;
        ParticleSystem.EmissionModule emQiPao;
        float fQiTi;
        float fRate;
        int cnt;

        if (lgcDaoGuan.daoGuan1 == labObj){
            tmpLabobj = lgcDaoGuan.labObj1 as LabObjectChem;
            // The link number picks the emitter and the gas slot together: 1 uses C1 and
            // floatDates[0], and any other value uses C2 and floatDates[1].
            if (lgcDaoGuan.daoGuan1LinkNO == 1){
                psQiPao = psQiPaoTypeC1;
                emQiPao = emQiPaoTypeC1;
            }else{
                psQiPao = psQiPaoTypeC2;
                emQiPao = emQiPaoTypeC2;
            }
            if (tmpLabobj != null){
                // Bubbles are simulated only when iEditStation is 1; in any other mode the emitter
                // is paused so its bubbles freeze in place.
                if (Lab3D.iEditStation == 1){
                    if (tmpLabobj != null && lgcDaoGuan.isUnderLiquid1){
                        // Bubbles are emitted only when the port is under the liquid and the
                        // container holds more than 0.1 of liquid. Otherwise the emitter is
                        // stopped and cleared.
                        if (tmpLabobj.chemContainer.all_yeti_tiji > 0.1f){
                            if (lgcDaoGuan.daoGuan1LinkNO == 1){
                                fQiTi = labObj.floatDates[0];
                            }else{
                                fQiTi = labObj.floatDates[1];
                            }
                            //换算到标准状况
                            fQiTi = fQiTi * (tmpLabobj.chemContainer.wenduK / Lab3D.standardT) / (tmpLabobj.chemContainer.fPa / Lab3D.standardAP);
                            // The stored gas is divided into whole bubbles of 0.06544985 each.
                            // With 0.2 stored at standard conditions, fRate ≈ 3.056 and cnt = 3,
                            // and the slot keeps 0.2 × 0.056 / 3.056 ≈ 0.0037. This is what
                            // remains after three bubbles' worth is taken out.
                            fRate = fQiTi / 0.06544985f;
                            cnt = (int)fRate;
                            if (fRate > 1f){
                                if (lgcDaoGuan.daoGuan1LinkNO == 1){
                                    labObj.floatDates[0] = labObj.floatDates[0] * (fRate - cnt) / fRate;
                                }else{
                                    labObj.floatDates[1] = labObj.floatDates[1] * (fRate - cnt) / fRate;
                                }
                                // The store is reduced by all cnt bubbles before the cap is
                                // applied, so at most 6 bubbles appear per frame even if more gas
                                // was drained.
                                if (cnt > 6){
                                    cnt = 6;
                                }
                                Math3D.intVar1 += cnt;
                                psQiPao.Emit(cnt);
                            }
                            // The continuous rate is held at zero, so only the Emit call above
                            // adds bubbles; Play keeps the existing ones moving.
                            emQiPao.rate = new ParticleSystem.MinMaxCurve(0f);
                            psQiPao.Play();
                            QiPaoXiuZhengDG(psQiPao, tmpLabobj);
                        }else{
                            psQiPao.Stop();
                            psQiPao.Clear();
                        }
                    }else if (tmpLabobj == null){
                        psQiPao.Stop();
                        psQiPao.Clear();
                    }else{
                        // When the port is out of the liquid, no new bubbles are made but the
                        // existing ones keep being corrected until they are removed.
                        psQiPao.Stop();
                        QiPaoXiuZhengDG(psQiPao, tmpLabobj);
                    }
                }else{
                    psQiPao.Pause();
                }
            }else if (lgcDaoGuan.labObj1 == null){
                psQiPao.Stop();
                psQiPao.Clear();
            }else if (lgcDaoGuan.labObj1.name.StartsWith("ShuiCao")){
                if (Lab3D.iEditStation != 1){
                    psQiPao.Pause();
                }else{
                    if (lgcDaoGuan.daoGuan1LinkNO == 1){
                        fQiTi = labObj.floatDates[0];
                    }else{
                        fQiTi = labObj.floatDates[1];
                    }
                    fQiTi *= Lab3D.environmentT / Lab3D.standardT;
                    fRate = fQiTi / 0.06544985f;
                    cnt = (int)fRate;
                    if (fRate > 1f){
                        if (lgcDaoGuan.daoGuan1LinkNO == 1){
                            labObj.floatDates[0] = labObj.floatDates[0] * (fRate - cnt) / fRate;
                        }else{
                            labObj.floatDates[1] = labObj.floatDates[1] * (fRate - cnt) / fRate;
                        }
                        if (cnt > 6){
                            cnt = 6;
                        }
                        Math3D.intVar1 += cnt;
                        psQiPao.Emit(cnt);
                    }
                    emQiPao.rate = new ParticleSystem.MinMaxCurve(0f);
                    psQiPao.Play();
                    // Clamps the bubbles to the trough's box instead of the container's row
                    // profile.
                    QiPaoXiuZhengDGInShuiCao(psQiPao, lgcDaoGuan.labObj1);
                }
            }
        }

        // The same handling for the side where this tube is daoGuan2, using daoGuan2LinkNO,
        // isUnderLiquid2 and labObj2.
        if (lgcDaoGuan.daoGuan2 == labObj){
            tmpLabobj = lgcDaoGuan.labObj2 as LabObjectChem;
            if (lgcDaoGuan.daoGuan2LinkNO == 1){
                psQiPao = psQiPaoTypeC1;
                emQiPao = emQiPaoTypeC1;
            }else{
                psQiPao = psQiPaoTypeC2;
                emQiPao = emQiPaoTypeC2;
            }
            if (tmpLabobj != null){
                if (Lab3D.iEditStation == 1){
                    if (tmpLabobj != null && lgcDaoGuan.isUnderLiquid2){
                        if (tmpLabobj.chemContainer.all_yeti_tiji > 0.1f){
                            if (lgcDaoGuan.daoGuan2LinkNO == 1){
                                fQiTi = labObj.floatDates[0];
                            }else{
                                fQiTi = labObj.floatDates[1];
                            }
                            //换算到标准状况
                            fQiTi = fQiTi * (tmpLabobj.chemContainer.wenduK / Lab3D.standardT) / (tmpLabobj.chemContainer.fPa / Lab3D.standardAP);
                            fRate = fQiTi / 0.06544985f;
                            cnt = (int)fRate;
                            if (fRate > 1f){
                                if (lgcDaoGuan.daoGuan2LinkNO == 1){
                                    labObj.floatDates[0] = labObj.floatDates[0] * (fRate - cnt) / fRate;
                                }else{
                                    labObj.floatDates[1] = labObj.floatDates[1] * (fRate - cnt) / fRate;
                                }
                                if (cnt > 6){
                                    cnt = 6;
                                }
                                psQiPao.Emit(cnt);
                            }
                            emQiPao.rate = new ParticleSystem.MinMaxCurve(0f);
                            psQiPao.Play();
                            QiPaoXiuZhengDG(psQiPao, tmpLabobj);
                        }else{
                            psQiPao.Stop();
                            psQiPao.Clear();
                        }
                    }else if (tmpLabobj == null){
                        psQiPao.Stop();
                        psQiPao.Clear();
                    }else{
                        psQiPao.Stop();
                        QiPaoXiuZhengDG(psQiPao, tmpLabobj);
                    }
                }else{
                    psQiPao.Pause();
                }
            }else if (lgcDaoGuan.labObj2 == null){
                psQiPao.Stop();
                psQiPao.Clear();
            }else if (lgcDaoGuan.labObj2.name.StartsWith("ShuiCao")){
                if (Lab3D.iEditStation != 1){
                    psQiPao.Pause();
                }else{
                    if (lgcDaoGuan.daoGuan2LinkNO == 1){
                        fQiTi = labObj.floatDates[0];
                    }else{
                        fQiTi = labObj.floatDates[1];
                    }
                    fQiTi *= Lab3D.environmentT / Lab3D.standardT;
                    fRate = fQiTi / 0.06544985f;
                    cnt = (int)fRate;
                    if (fRate > 1f){
                        if (lgcDaoGuan.daoGuan2LinkNO == 1){
                            labObj.floatDates[0] = labObj.floatDates[0] * (fRate - cnt) / fRate;
                        }else{
                            labObj.floatDates[1] = labObj.floatDates[1] * (fRate - cnt) / fRate;
                        }
                        if (cnt > 6){
                            cnt = 6;
                        }
                        psQiPao.Emit(cnt);
                    }
                    emQiPao.rate = new ParticleSystem.MinMaxCurve(0f);
                    psQiPao.Play();
                    QiPaoXiuZhengDGInShuiCao(psQiPao, lgcDaoGuan.labObj2);
                }
            }
        }
    }

}

//加载完成之后
void Start(){
    // The rotation is rebuilt from identity by turning through the saved Euler angles. Whatever
    // the record holds at this point, including values written after Awake, becomes the live
    // state.
    labObj.gmeObj.transform.position = labObj.position0;
    labObj.gmeObj.transform.rotation = Quaternion.identity;
    labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
    labObj.gmeObj.transform.localScale = labObj.scale0;

    // The end positions and arm scales come back from the persisted slots in the order they were
    // stored.
    linkToCenter1.transform.localPosition = labObj.vector3Dates[0];
    linkToCenter2.transform.localPosition = labObj.vector3Dates[1];
    if (mlType == "ZA"){
        shapesH.transform.localScale = labObj.vector3Dates[2];
        shapesV.transform.localScale = labObj.vector3Dates[3];
    }

    if (labObj.isRigidbody){
        labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
        labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
    }

    // TypeA's ends sit 0.05 above and below its centre, so its centre is kept at least 0.05 high.
    // Other types only need 0.005, which keeps the tube off the desktop.
    if (isHV){
        if (base.gameObject.transform.position.y < 0.05f){
            base.gameObject.transform.position = new Vector3(base.gameObject.transform.position.x, 0.05f, base.gameObject.transform.position.z);
        }
    }else{
        if (base.gameObject.transform.position.y < 0.005f){
            base.gameObject.transform.position = new Vector3(base.gameObject.transform.position.x, 0.005f, base.gameObject.transform.position.z);
        }
    }
    Lab3D.FixPosition(labObj);
    Lab3D.FixVelocity(labObj);

    // The link properties are refreshed and then Update is called once, so the first shape and
    // recentring pass happens inside Start.
    UpdateLinkByPropertys();
    UpdateLinkToPropertys();
    Update();
}

void Update(){
        float length;
        float rad8;
        float deg;
        Vector3 offset;
        float dw = 0f;
        float dh = 0f;
        Vector3 pos1, pos2, oldPos;
        Lab3D.LinkToProperty lIkToPty;

        // While the body itself is dragged, gravity is off, the body sleeps and its velocity is
        // zeroed. Otherwise the record's physics flags are applied and only vertical velocity is
        // kept.
        if (gmeObjMain.layer == UnityEngine.LayerMask.NameToLayer("ZhengTrigger") && Lab3D.mouseState == MouseState.DOWN){
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null){
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }else{
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null){
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }

        if (mlType == "HL"){
            // A tube inserted into a container switches both end controls to type 2; it goes back
            // to type 1 once it is removed.
            if (Lab3D.FindLinkedToByType(labObj, "LinkTypeGuan") != null){
                Lab3D.FindTCByGameObject(linkToCenter1).type = 2;
                Lab3D.FindTCByGameObject(linkToCenter2).type = 2;
            }else{
                Lab3D.FindTCByGameObject(linkToCenter1).type = 1;
                Lab3D.FindTCByGameObject(linkToCenter2).type = 1;
            }

            //管口不低于桌面
            if (linkToCenter1.layer == UnityEngine.LayerMask.NameToLayer("ZhengTrigger") && Lab3D.mouseState == MouseState.DOWN && linkToCenter1.transform.position.y < 0.005f){
                linkToCenter1.transform.position = new Vector3(linkToCenter1.transform.position.x, 0.005f, linkToCenter1.transform.position.z);
            }else if (linkToCenter2.layer == UnityEngine.LayerMask.NameToLayer("ZhengTrigger") && Lab3D.mouseState == MouseState.DOWN && linkToCenter2.transform.position.y < 0.005f){
                linkToCenter2.transform.position = new Vector3(linkToCenter2.transform.position.x, 0.005f, linkToCenter2.transform.position.z);
            }else if ((linkToCenter1.transform.position.y <= 0.005f || linkToCenter2.transform.position.y <= 0.005f) && gmeObjMain.layer == UnityEngine.LayerMask.NameToLayer("ZhengTrigger") && Lab3D.mouseState == MouseState.DOWN){
                if (linkToCenter1.transform.position.y < linkToCenter2.transform.position.y){
                    gmeObjMain.transform.position += new Vector3(0, -linkToCenter1.transform.position.y + 0.005f, 0);
                }else{
                    gmeObjMain.transform.position += new Vector3(0, -linkToCenter2.transform.position.y + 0.005f, 0);
                }
            }

            //计算长度和角度
            length = Vector3.Distance(linkToCenter1.transform.position, linkToCenter2.transform.position);
            if (length < 0.03f){
                length = 0.03f;
            }
            rad8 = Math3D.XYToRad(linkToCenter1.transform.position.x - linkToCenter2.transform.position.x, linkToCenter1.transform.position.y - linkToCenter2.transform.position.y);
            deg = 57.295776f * rad8;

            //未两端连接时，角度吸附到整90度
            if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "DaoGuanGuan1") == null || Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "DaoGuanGuan2") == null){
                if (Mathf.Abs(deg - 0f) < 3f){
                    deg = 0f;
                }else if (Mathf.Abs(deg - 90f) < 3f){
                    deg = 90f;
                }
                if (Mathf.Abs(deg - 180f) < 3f){
                    deg = 180f;
                }else if (Mathf.Abs(deg - 270f) < 3f){
                    deg = 270f;
                }else if (Mathf.Abs(deg - 360f) < 3f){
                    deg = 0f;
                }
            }
            rad8 = deg / 180f * Mathf.PI;

            // The straight segment's x scale is its length in hundredths: 0.05 gives a scale of 5.
            // ZA later divides by 100 to turn a scale back into a length.
            shapesH.transform.localScale = new Vector3(length * 100, 1, 1);
            shapesH.transform.rotation = Quaternion.identity;
            shapesH.transform.Rotate(0, 0, deg);

            // A dragged end is placed again at the clamped length and snapped angle from the other
            // end, keeping its own z, so both the snap and the minimum length show up at the end
            // being moved.
            if (linkToCenter1.layer == UnityEngine.LayerMask.NameToLayer("ZhengTrigger") && Lab3D.mouseState == MouseState.DOWN && Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "DaoGuanKou1") == null){
                linkToCenter1.transform.position = new Vector3(linkToCenter2.transform.position.x + length * Mathf.Cos(rad8), linkToCenter2.transform.position.y + length * Mathf.Sin(rad8), linkToCenter1.transform.position.z);
            }else if (linkToCenter2.layer == UnityEngine.LayerMask.NameToLayer("ZhengTrigger") && Lab3D.mouseState == MouseState.DOWN && Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "DaoGuanKou2") == null){
                linkToCenter2.transform.position = new Vector3(linkToCenter1.transform.position.x - length * Mathf.Cos(rad8), linkToCenter1.transform.position.y - length * Mathf.Sin(rad8), linkToCenter2.transform.position.z);
            }

            // The segment sits at the midpoint of the ends in x/y, using end 2's z.
            shapesH.transform.position = new Vector3((linkToCenter1.transform.position.x + linkToCenter2.transform.position.x) / 2 , (linkToCenter1.transform.position.y + linkToCenter2.transform.position.y) / 2, linkToCenter2.transform.position.z );

            //将中心移回物体原点
            if (isFirstUpdate || Mathf.Abs(shapesH.transform.localPosition.x) > 1e-05 || Mathf.Abs(shapesH.transform.localPosition.y) > 1e-05){
                offset = shapesH.transform.localPosition;
                linkToCenter1.transform.localPosition -= offset;
                linkToCenter2.transform.localPosition -= offset;
                linkToCenter1.transform.rotation = Quaternion.identity;
                linkToCenter1.transform.Rotate(0, 0, deg - 90);
                linkToCenter2.transform.rotation = Quaternion.identity;
                linkToCenter2.transform.Rotate(0, 0, deg - 90);
                gmeObjMain.transform.position += offset;
                shapesH.transform.localPosition = Vector3.zero;
                linkToCenter1.transform.localPosition = new Vector3(linkToCenter1.transform.localPosition.x, linkToCenter1.transform.localPosition.y, 0);
                linkToCenter2.transform.localPosition = new Vector3(linkToCenter2.transform.localPosition.x, linkToCenter2.transform.localPosition.y, 0);
                for (int iLink = 0; iLink < labObj.linkedTos.Count; iLink++){
                    if (labObj.linkedTos[iLink].linkToProperty.linkType == "LinkTypeGuan"){
                        labObj.linkedTos[iLink].relativePosition += offset;
                    }
                }
            }

            //竖直时才可插入容器
            if (Mathf.Abs(linkToCenter1.transform.position.x - linkToCenter2.transform.position.x) < 1e-05){
                lIkToPty = Lab3D.FindLinkedToPropertyByType(labObj, "LinkTypeGuan");
                lIkToPty.isEnable = true;
                if (linkToCenter1.transform.position.y > linkToCenter2.transform.position.y){
                    lIkToPty.rangeMin.y = linkToCenter2.transform.localPosition.y;
                    lIkToPty._rangeMin.y = linkToCenter2.transform.localPosition.y;
                    lIkToPty.rangeMax.y = linkToCenter1.transform.localPosition.y;
                    lIkToPty._rangeMax.y = linkToCenter1.transform.localPosition.y;
                }else{
                    lIkToPty.rangeMin.y = linkToCenter1.transform.localPosition.y;
                    lIkToPty._rangeMin.y = linkToCenter1.transform.localPosition.y;
                    lIkToPty.rangeMax.y = linkToCenter2.transform.localPosition.y;
                    lIkToPty._rangeMax.y = linkToCenter2.transform.localPosition.y;
                }
            }else{
                Lab3D.FindLinkedToPropertyByType(labObj, "LinkTypeGuan").isEnable = false;
            }
        }else if (mlType == "ZA"){
            // dw and dh start at zero so that the elbow step below leaves the elbow unchanged when
            // nothing set them.
            dw = 0f;
            dh = 0f;
            // In ZA only end 2's control changes type with container insertion. It is null-checked
            // because the lookup may find none.
            if (Lab3D.FindLinkedToByType(labObj, "LinkTypeGuan") != null){
                Lab3D.FindTCByGameObject(linkToCenter2).type = 2;
            }else if (Lab3D.FindTCByGameObject(linkToCenter2) != null){
                Lab3D.FindTCByGameObject(linkToCenter2).type = 1;
            }

            //管口不低于桌面
            if (linkToCenter1.layer == UnityEngine.LayerMask.NameToLayer("ZhengTrigger") && linkToCenter1.transform.position.y < 0.005f){
                linkToCenter1.transform.position = new Vector3(linkToCenter1.transform.position.x, 0.005f, linkToCenter1.transform.position.z);
            }else if (linkToCenter2.layer == UnityEngine.LayerMask.NameToLayer("ZhengTrigger") && linkToCenter2.transform.position.y < 0.005f){
                linkToCenter2.transform.position = new Vector3(linkToCenter2.transform.position.x, 0.005f, linkToCenter2.transform.position.z);
            }else if (linkToCenter1.transform.position.y <= 0.005f || linkToCenter2.transform.position.y <= 0.005f){
                if (linkToCenter1.transform.position.y < linkToCenter2.transform.position.y){
                    gmeObjMain.transform.position += new Vector3(0, -linkToCenter1.transform.position.y + 0.005f, 0);
                }else{
                    gmeObjMain.transform.position += new Vector3(0, -linkToCenter2.transform.position.y + 0.005f, 0);
                }
            }

            pos1 = linkToCenter1.transform.position;
            pos2 = linkToCenter2.transform.position;
            // While end 1 is dragged, dw = x1 − x2 is the horizontal arm and dh = y2 − y1 the
            // vertical arm. Each keeps its sign but is at least 0.03 in size, and a zero becomes
            // −0.03.
            if (linkToCenter1.layer == UnityEngine.LayerMask.NameToLayer("ZhengTrigger") && Lab3D.mouseState == MouseState.DOWN){
                //计算宽度
                dw = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                dh = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;
                //限制宽度范围
                if (Mathf.Abs(dw) < 0.03f){
                    if (dw > 0f){
                        dw = 0.03f;
                    } else {
                        dw = -0.03f;
                    }
                }
                shapesH.transform.localScale = new Vector3(dw * 100, 1, 1);
                // If the vertical arm had to be clamped, the body is moved so the corner sits dh
                // below end 2. The ends' world positions, saved in pos1 and pos2, are then put
                // back, because moving the body moves its children.
                if (Mathf.Abs(dh) < 0.03f){
                    if (dh > 0f){
                        dh = 0.03f;
                    } else {
                        dh = -0.03f;
                    }
                    shapesV.transform.localScale = new Vector3(1, dh * 100, 1);
                    gmeObjMain.transform.position = new Vector3(gmeObjMain.transform.position.x, linkToCenter2.transform.position.y - dh, gmeObjMain.transform.position.z);
                    linkToCenter1.transform.position = pos1;
                    linkToCenter2.transform.position = pos2;
                }else{
                    // Otherwise the corner moves to end 1's height and the ends are set from the
                    // arms. With end 1 at (0.10, 0.05) and end 2 at (0.02, 0.15), dw = 0.08 and dh
                    // = 0.10, the scales are 8 and 10, and the local ends are (0.08,0,0) and
                    // (0,0.10,0). Container links shift by the body's movement.
                    shapesV.transform.localScale = new Vector3(1, dh * 100, 1);
                    oldPos = gmeObjMain.transform.position;
                    gmeObjMain.transform.position = new Vector3(gmeObjMain.transform.position.x, linkToCenter1.transform.position.y, gmeObjMain.transform.position.z);
                    linkToCenter1.transform.localPosition = new Vector3(dw, 0f, 0f);
                    linkToCenter2.transform.localPosition = new Vector3(0, dh, 0);
                    for (int iLink = 0; iLink < labObj.linkedTos.Count; iLink++){
                        if (labObj.linkedTos[iLink].linkToProperty.linkType == "LinkTypeGuan"){
                            labObj.linkedTos[iLink].relativePosition += gmeObjMain.transform.position - oldPos;
                        }
                    }
                }
            }else if (linkToCenter2.layer == UnityEngine.LayerMask.NameToLayer("ZhengTrigger") && Lab3D.mouseState == MouseState.DOWN){
                dw = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                dh = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;
                //限制高度范围
                if (Mathf.Abs(dh) < 0.03f){
                    if (dh > 0f) {
                        dh = 0.03f;
                    } else {
                        dh = -0.03f;
                    }
                }
                //设置垂线高度
                shapesV.transform.localScale = new Vector3(1, dh * 100, 1);
                if (Mathf.Abs(dw) < 0.03f){
                    if (dw > 0f){
                        dw = 0.03f;
                    } else {
                        dw = -0.03f;
                    }
                    shapesH.transform.localScale = new Vector3(dw * 100, 1, 1);
                    gmeObjMain.transform.position = new Vector3(linkToCenter1.transform.position.x - dw, linkToCenter1.transform.position.y, gmeObjMain.transform.position.z);
                    linkToCenter1.transform.position = pos1;
                    linkToCenter2.transform.position = pos2;
                }else{
                    shapesH.transform.localScale = new Vector3(dw * 100, 1, 1);
                    gmeObjMain.transform.position = new Vector3(linkToCenter2.transform.position.x, gmeObjMain.transform.position.y, gmeObjMain.transform.position.z);
                    linkToCenter1.transform.localPosition = new Vector3(dw, 0f, 0f);
                    linkToCenter2.transform.localPosition = new Vector3(0, dh, 0);
                }
            }else{
                // When neither end is dragged, the arm scales decide the shape and both ends are
                // put back at the ends of the arms.
                dw = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                dh = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;
                linkToCenter1.transform.localPosition = new Vector3(shapesH.transform.localScale.x / 100, 0f, 0f);
                //将垂线场景中高度转化为局部高度
                linkToCenter2.transform.localPosition = new Vector3(0, shapesV.transform.localScale.y / 100, 0);
            }

            //插入容器的范围
            foreach (Lab3D.LinkToProperty lkToPty in labObj.linkToPropertys){
                if (lkToPty.linkType == "LinkTypeGuan"){
                    if (shapesV.transform.localScale.y < 0f){
                        lkToPty.rangeMin.y = 0f;
                        lkToPty.rangeMax.y = -shapesV.transform.localScale.y * 0.01f;
                        lkToPty._rangeMin.y = 0f;
                        lkToPty._rangeMax.y = -shapesV.transform.localScale.y * 0.01f;
                    }else{
                        lkToPty.rangeMin.y = -shapesV.transform.localScale.y * 0.01f;
                        lkToPty.rangeMax.y = 0f;
                        lkToPty._rangeMin.y = -shapesV.transform.localScale.y * 0.01f;
                        lkToPty._rangeMax.y = 0f;
                    }
                }
            }

            //弯头方向
            if (dw > 0f && dh < 0f){
                sphereHalf.transform.rotation = Quaternion.identity;
                sphereHalf.transform.Rotate(-90, 0, 0);
            }else if (dw > 0f && dh > 0f){
                sphereHalf.transform.localRotation = Quaternion.identity;
                sphereHalf.transform.Rotate(90, 0, 0);
                sphereHalf.transform.Rotate(90, 180, 0);
            }else if (dw < 0f && dh < 0f){
                sphereHalf.transform.rotation = Quaternion.identity;
                sphereHalf.transform.Rotate(0, 90, -90);
            }else if (dw < 0f && dh > 0f){
                sphereHalf.transform.localRotation = Quaternion.identity;
                sphereHalf.transform.Rotate(90, 180, 0);
            }
        }

        //管口连接的显示
        if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "DaoGuanGuan1") != null){
            cylinder1.GetComponent<Renderer>().enabled = true;
            sphere1.GetComponent<Renderer>().enabled = true;
        }else{
            cylinder1.GetComponent<Renderer>().enabled = false;
            sphere1.GetComponent<Renderer>().enabled = false;
        }
        if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "DaoGuanGuan2") != null){
            cylinder2.GetComponent<MeshRenderer>().enabled = true;
            sphere2.GetComponent<MeshRenderer>().enabled = true;
        }else{
            cylinder2.GetComponent<MeshRenderer>().enabled = false;
            sphere2.GetComponent<MeshRenderer>().enabled = false;
        }
        if (Lab3D.FindLinkedByByLinkNameSW(labObj, "DaoGuanGuan1") != null){
            cylinder1.GetComponent<Renderer>().enabled = true;
        }
        if (Lab3D.FindLinkedByByLinkNameSW(labObj, "DaoGuanGuan2") != null){
            cylinder2.GetComponent<Renderer>().enabled = true;
        }
        // The port cylinders sit at ±0.667 along their own axis, on the side given by the sign of
        // their arm, so they stay at the open end.
        if (mlType == "ZA"){
            if (linkToCenter1.transform.localPosition.x > 0f){
                cylinder1.transform.localPosition = new Vector3(0, 0.667f, 0);
            }else{
                cylinder1.transform.localPosition = new Vector3(0, -0.667f, 0);
            }
            if (linkToCenter2.transform.localPosition.y > 0f){
                cylinder2.transform.localPosition = new Vector3(0, -0.667f, 0);
            }else{
                cylinder2.transform.localPosition = new Vector3(0, 0.667f, 0);
            }
        }

        //是否显示平连形状辅助线
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == UnityEngine.LayerMask.NameToLayer("ZhengTrigger")){
            if (mlType == "HL"){
                shapeH.GetComponent<MeshRenderer>().enabled = true;
            }else if (mlType == "ZA"){
                shapeH.GetComponent<MeshRenderer>().enabled = true;
                shapeV.GetComponent<MeshRenderer>().enabled = true;
            }
        }else{
            if (mlType == "HL"){
                shapeH.GetComponent<MeshRenderer>().enabled = false;
            }else if (mlType == "ZA"){
                shapeH.GetComponent<MeshRenderer>().enabled = false;
                shapeV.GetComponent<MeshRenderer>().enabled = false;
            }
        }

        // Link properties are refreshed before the links are updated and again after links and
        // fixes have moved the tube, so the stored positions match the final positions for this
        // frame.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // The emitters follow the ends here, after every move, so that bubbles start from where
        // the ports are now.
        gmeParticleQiPaoTypeC1.transform.localPosition = linkToCenter1.transform.localPosition;
        gmeParticleQiPaoTypeC2.transform.localPosition = linkToCenter2.transform.localPosition;
        isFirstUpdate = false;
}

public void UpdateLinkToPropertys()
    {
        // Indices 0 and 3 follow the body's centre and indices 1 and 2 follow the ends. Both ports
        // are enabled by default and may be disabled below.
        labObj.linkToPropertys[0].position = gmeObjMain.transform.position;
        labObj.linkToPropertys[1].position = linkToCenter1.transform.position; //修改管口的碰撞盒子位置
        labObj.linkToPropertys[2].position = linkToCenter2.transform.position;
        labObj.linkToPropertys[3].position = gmeObjMain.transform.position;
        labObj.linkToPropertys[1].isEnable = true;
        labObj.linkToPropertys[2].isEnable = true;

        // A port that has something plugged into it cannot also plug into something else; its
        // outgoing links are removed and its property disabled.
        foreach (Lab3D.LinkedBy lkBy in labObj.linkedBys){
            if (lkBy.linkNameSW == "DaoGuanGuan1"){
                Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[1]);
                labObj.linkToPropertys[1].isEnable = false;
            }

            if (lkBy.linkNameSW == "DaoGuanGuan2"){
                Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[2]);
                labObj.linkToPropertys[2].isEnable = false;
            }
        }

        // Once inserted into a container, a straight tube can no longer plug either end anywhere.
        // ZA keeps port 1, on the horizontal arm, available.
        if (Lab3D.FindLinkedToByType(labObj, "LinkTypeGuan") != null){
            if (mlType == "HL"){
                Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[1]);
                labObj.linkToPropertys[1].isEnable = false;
                Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[2]);
                labObj.linkToPropertys[2].isEnable = false;
            }else if (mlType == "ZA"){
                Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[2]);
                labObj.linkToPropertys[2].isEnable = false;
            }
        }
    }
public void UpdateLinkByPropertys()
    {
        // The port positions are updated and both are enabled by default. A port that already
        // plugs into something stops accepting a plug itself, so each port plays only one role at
        // a time.
        labObj.linkByPropertys[0].position = linkToCenter1.transform.position;
        labObj.linkByPropertys[1].position = linkToCenter2.transform.position;
        labObj.linkByPropertys[0].isEnable = true;
        labObj.linkByPropertys[1].isEnable = true;
        foreach (Lab3D.LinkedTo lkTo in labObj.linkedTos){
            if (lkTo.linkToProperty.linkNameSW == "DaoGuanGuan1"){
                labObj.linkByPropertys[0].isEnable = false;
            }
            if (lkTo.linkToProperty.linkNameSW == "DaoGuanGuan2"){
                labObj.linkByPropertys[1].isEnable = false;
            }
        }

    }
public void UpdateTransFormForLink()
    {
        // While the body is being dragged, links do not move it, so the user's drag wins.
        if (gmeObjMain.layer == UnityEngine.LayerMask.NameToLayer("ZhengTrigger") && Lab3D.mouseState == MouseState.DOWN){
            return;
        }
        // Both end colliders are enabled first; only ends that currently hold a link are disabled
        // again in the loop below.
        linkToCenter1.GetComponent<Collider>().enabled = true;
        linkToCenter2.GetComponent<Collider>().enabled = true;
        foreach (Lab3D.LinkedTo lkTo in labObj.linkedTos){
            Vector3 oldPos;
            Vector3 newPos;
            float dw;
            float dh;
            // Container links put the body at the host position plus the stored offset.
            // "LinkTypeJia" links copy only the held object's z, and the lookup guards against a
            // missing object.
            if (lkTo.linkToProperty.linkNameSW == "DaoGuanCenterMiddle"){
                if (lkTo.linkType == "LinkTypeGuan"){
                    labObj.gmeObj.transform.position = lkTo.linkByProperty.position + lkTo.relativePosition;
                }else if (lkTo.linkType == "LinkTypeJia"){
                    GameObject gmeTmp;
                    if (Lab3D.FindLabObjectByGuid(lkTo.guid) != null){
                        gmeTmp = Lab3D.FindLabObjectByGuid(lkTo.guid).gmeObj;
                        labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y,  gmeTmp.transform.position.z );
                    }
                }
                continue;
            }

            // If both ports are linked, end 1 goes straight to its target and the tube stretches
            // between the two targets; ZA then rebuilds its arms around the new end 1.
            if (lkTo.linkToProperty.linkNameSW == "DaoGuanGuan1"){
                if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "DaoGuanGuan2") != null){
                    linkToCenter1.transform.position = lkTo.linkByProperty.position + lkTo.relativePosition;
                    if (mlType == "ZA"){
                        dw = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                        dh = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;
                        shapesH.transform.localScale = new Vector3(dw * 100, 1, 1);
                        shapesV.transform.localScale = new Vector3(1, dh * 100, 1);
                        gmeObjMain.transform.position = new Vector3(gmeObjMain.transform.position.x, linkToCenter1.transform.position.y, gmeObjMain.transform.position.z);
                        linkToCenter2.transform.localPosition = new Vector3(0, dh, 0);
                    }
                }else if (mlType == "HL"){
                    oldPos = linkToCenter1.transform.position;
                    newPos = lkTo.linkByProperty.position + lkTo.relativePosition;
                    gmeObjMain.transform.position += newPos - oldPos;
                }else if (mlType == "ZA"){
                    // A ZA tube in a container cannot move as a whole, so end 1 is moved and the
                    // arms are rebuilt instead. The container offset is recomputed from the new
                    // body position so the insertion holds on the next frame.
                    Lab3D.LinkedTo lkToGuan = Lab3D.FindLinkedToByType(labObj, "LinkTypeGuan");
                    if (lkToGuan != null){
                        linkToCenter1.transform.position = lkTo.linkByProperty.position + lkTo.relativePosition;
                        dw = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                        dh = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;
                        shapesH.transform.localScale = new Vector3(dw * 100, 1, 1);
                        shapesV.transform.localScale = new Vector3(1, dh * 100, 1);
                        gmeObjMain.transform.position = new Vector3(gmeObjMain.transform.position.x, linkToCenter1.transform.position.y, gmeObjMain.transform.position.z);
                        linkToCenter2.transform.localPosition = new Vector3(0, dh, 0);
                        lkToGuan.relativePosition = gmeObjMain.transform.position - lkToGuan.linkByProperty.position;
                    }else{
                        oldPos = linkToCenter1.transform.position;
                        newPos = lkTo.linkByProperty.position + lkTo.relativePosition;
                        gmeObjMain.transform.position += newPos - oldPos;
                    }
                }
                // A linked end is taken out of picking by disabling its collider and moving it to
                // the HiddenLabObject layer. If it was selected, Lab3D.isMouseCtrlButton is set.
                if (linkToCenter1.layer == UnityEngine.LayerMask.NameToLayer("ZhengTrigger")){
                    Lab3D.isMouseCtrlButton = true;
                }
                linkToCenter1.GetComponent<Collider>().enabled = false;
                linkToCenter1.layer = UnityEngine.LayerMask.NameToLayer("HiddenLabObject");
            } else if (lkTo.linkToProperty.linkNameSW == "DaoGuanGuan2"){
                // Port 2 works the same way, except that when only port 2 is linked, both shapes
                // move the whole body by the difference between the target and end 2's position.
                if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "DaoGuanGuan1") != null){
                    linkToCenter2.transform.position = lkTo.linkByProperty.position + lkTo.relativePosition;
                    if (mlType == "ZA"){
                        dw = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                        dh = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;
                        shapesV.transform.localScale = new Vector3(1, dh * 100, 1);
                        shapesH.transform.localScale = new Vector3(dw * 100, 1, 1);
                        gmeObjMain.transform.position = new Vector3(linkToCenter2.transform.position.x, gmeObjMain.transform.position.y, gmeObjMain.transform.position.z);
                        linkToCenter1.transform.localPosition = new Vector3(dw, 0f, 0f);
                    }
                }else{
                    oldPos = linkToCenter2.transform.position;
                    newPos = lkTo.linkByProperty.position + lkTo.relativePosition;
                    gmeObjMain.transform.position += newPos - oldPos;
                }
                if (linkToCenter2.layer == UnityEngine.LayerMask.NameToLayer("ZhengTrigger")){
                    Lab3D.isMouseCtrlButton = true;
                }
                linkToCenter2.GetComponent<Collider>().enabled = false;
                linkToCenter2.layer = UnityEngine.LayerMask.NameToLayer("HiddenLabObject");
            }
        }
    }
}
