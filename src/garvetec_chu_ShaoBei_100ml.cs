/*
 * Sets up a beaker lab object in one of five sizes, picked from the GameObject's name prefix, and
 * then drives it each frame. Awake finds the child objects, renames the object with a running
 * number, and builds a LabObjectChem with movement limits, link properties and a menu, then adds
 * it to Lab3D.labObjs. Start fills the labRongQi shape and volume tables, scaled from the body's
 * size, binds the particle systems, restores the starting pose and calls Update once. Update sets
 * the menu states, draws the contents and effects, totals the mass, switches physics while dragged
 * and re-snaps links, and LateUpdate then adjusts the particle systems. The values mlType,
 * initMeshScale, initOtherScale and halfR set in Awake are read later by Start and Update.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class garvetec_chu_ShaoBei_100ml : MonoBehaviour
{
    /* GameObjects*/
    private GameObject gmeObjMain, gmeBody, gmeScreen2DCenter, gmeTextNoraml, gmePointText;
    /// <summary>
    /// Scale ratios of the body's local x scale, set in Awake and used to scale every geometry
    /// table in Start; for example a body x scale of 0.513 gives initOtherScale 1 and initMeshScale
    /// 1.71.
    /// </summary>
    private float initMeshScale, initOtherScale;
    private GameObject gmeQingDaoPoint, gmeLiquidMesh, gmeGasMesh, gmeSolidMesh, gmeSolidMeshFenMo;
    /// <summary>
    /// Ten slots, filled in Awake from the children "SolidKeLi_0" to "SolidKeLi_9" and passed by
    /// ref to DrawAll.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi = new GameObject[10];
    private GameObject gmePSQiPaoTypeA, gmePSQiPaoTypeB;
    /// <summary>
    /// Public, so it is assigned in the Inspector rather than found by name; Start stops it before
    /// any other use.
    /// </summary>
    public ParticleSystem psParticleSteam;
    private GameObject gmePSChenDianTypeA, gmePSChenDianTypeB;

    //
    private LabObjectChem labObj;
    /// <summary>
    /// One of "100", "150", "200", "250" or "500", chosen in Awake; the size branches in Awake,
    /// Start and UpdateLinkByPropertys all compare against it.
    /// </summary>
    private string mlType;

    /// <summary>
    /// Margin taken off the desktop box on x and z in Awake, so the object's position limits stay
    /// inside the desktop by this much.
    /// </summary>
    private float halfR;

    //=================
    void Awake()
    {
#region AutoGen

#region Init

gmeObjMain =  this.gameObject;
gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LDYanS_");
gmeScreen2DCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain,"鼠标坐标系中心(");

//
gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PS_QiPaoTypeA");
gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PS_QiPaoTypeB");

gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PS_ChenDianTypeA");
gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PS_ChenDianTypeB");

gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain,"PointText");

// Only the prefix is matched, and the object is renamed with a new number. Because ObjNameNO++ is
// a post-increment, a counter of 3 gives the name "ShaoBei_100ml3" and leaves the counter at 4.
if(gmeObjMain.name.StartsWith("ShaoBei_100ml")){
    mlType = "100";
    gmeObjMain.name="ShaoBei_100ml"+Lab3D.ObjNameNO++;
}
else if(gmeObjMain.name.StartsWith("ShaoBei_150ml")){
    mlType = "150";
    gmeObjMain.name="ShaoBei_150ml"+Lab3D.ObjNameNO++;
}
else if(gmeObjMain.name.StartsWith("ShaoBei_200ml")){
    mlType = "200";
    gmeObjMain.name="ShaoBei_200ml"+Lab3D.ObjNameNO++;
}
else if(gmeObjMain.name.StartsWith("ShaoBei_250ml")){
    mlType = "250";
    gmeObjMain.name="ShaoBei_250ml"+Lab3D.ObjNameNO++;
}
else if(gmeObjMain.name.StartsWith("ShaoBei_500ml")){
    mlType = "500";
    gmeObjMain.name="ShaoBei_500ml"+Lab3D.ObjNameNO++;
}

// Both ratios must be set before the menu position in Awake and before every table in Start.
initMeshScale = gmeBody.transform.localScale.x/0.3f;
initOtherScale = gmeBody.transform.localScale.x/0.513f;

gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Liquid_");
gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Gas_");
gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Solid_");
gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidFenMo");

for(int i=0; i<10; i++){
    gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidKeLi_"+i);
}

#region labObj
labObj = new LabObjectChem();
labObj.gmeObj = gmeObjMain;
labObj.name = gmeObjMain.name;
// ObjNameNO was already incremented above, so subtracting 1 gives the same number that was put
// into the object's name.
labObj.showName = "小烧杯"+(Lab3D.ObjNameNO-1);
labObj.parentName = "";
labObj.chemContainer.labObj = labObj;

// Each size sets the prefab and type names that identify it, plus its own halfR.
if(mlType=="100"){
labObj.prefabName = "garvetec_chu_ShaoBei_100ml";
labObj.type = "LabShaoBei_100ml";
halfR=0.025f;
}
else if(mlType=="150"){
labObj.prefabName = "garvetec_chu_ShaoBei_150ml";
labObj.type = "LabShaoBei_150ml";
halfR=0.03f;
}
else if(mlType=="200"){
labObj.prefabName = "garvetec_chu_ShaoBei_200ml";
labObj.type = "LabShaoBei_200ml";
halfR=0.0325f;
}
else if(mlType=="250"){
labObj.prefabName = "garvetec_chu_ShaoBei_250ml";
labObj.type = "LabShaoBei_250ml";
halfR=0.035f;
}
else if(mlType=="500"){
labObj.prefabName = "garvetec_chu_ShaoBei_500ml";
labObj.type = "LabShaoBei_500ml";
halfR=0.0425f;
}
else{
Debug.LogError("不能识别的物体:");
}
#endregion

// The pose is stored here so that Start can put it back before clamping.
labObj.position0 = gameObject.transform.position;
labObj.eulerAngles0 = gameObject.transform.eulerAngles;
labObj.scale0 = gameObject.transform.localScale;

labObj.isCastShadows = true;
labObj.isSeparateXZ = true;

// With no Rigidbody the object is marked as having none and given a mass of 1; Update later starts
// its mass from 0 in that case.
Rigidbody rigObj = labObj.gmeObj.GetComponent<Rigidbody>();
if(rigObj!=null){
labObj.isRigidbody = true;
labObj.isUseGravity = rigObj.useGravity;
labObj.isKinematic = rigObj.isKinematic;
labObj.mass = rigObj.mass;
}
else{
labObj.isRigidbody = false;
labObj.isUseGravity = false;
labObj.isKinematic = false;
labObj.mass = 1f;
}

labObj.limitPXType = 2;
labObj.limitPYType = 2;
labObj.limitPZType = 2;
        // The position box is the desktop narrowed by halfR on x and z only. With halfR 0.025 and
        // desktopMin.x of -0.5, the minimum x becomes -0.475.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x+halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z+halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x-halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z-halfR);
labObj.limitEXType = 1;
labObj.limitEYType = 1;
labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
labObj.limitVXType = 1;
labObj.limitVYType = 2;
labObj.limitVZType = 1;
        // The y velocity may range from -10 to 0, and x and z are held at 0.
        labObj.limitMinVelocity = new Vector3(0f, -10f, 0f);
        labObj.limitMaxVelocity = new Vector3(0f, 0f, 0f);
#endregion
#region LinkByProperty
// Only the 100 ml size gets a LinkByProperty, which is why UpdateLinkByPropertys writes index 0
// only for that size.
if(mlType=="100")
{
Lab3D.LinkByProperty linkByProperty;
linkByProperty = new Lab3D.LinkByProperty();
linkByProperty.linkNameSW = "LabSw2";
linkByProperty.maxLinkCount=2;
linkByProperty.linkType = "LDYanS_";
// Local box for this link: ±0.04 on x and z, and 0 to 0.03 on y, with at most two links.
linkByProperty.rangeMin.x = -0.04f;
linkByProperty.rangeMax.x = 0.04f;
linkByProperty.rangeMin.y = 0.0f;
linkByProperty.rangeMax.y = 0.03f;
linkByProperty.rangeMin.z = -0.04f;
linkByProperty.rangeMax.z = 0.04f;
labObj.linkByPropertys.Add(linkByProperty);
}
#endregion
#region LinkToProperty
// Six LinkToProperty entries follow, all sharing linkNameSW "LDYanS_". Their position starts at
// zero, and UpdateLinkToPropertys overwrites it with the object's position every frame.
Lab3D.LinkToProperty lotoProper;
lotoProper = new Lab3D.LinkToProperty();
lotoProper.linkType = "LabCat1";
lotoProper.linkNameSW = "LDYanS_";
lotoProper.position = new Vector3(0f , 0f, 0f);
lotoProper.xRevType=1;
lotoProper.rangeMin.x=0f;
lotoProper.yRevType=1;
lotoProper.rangeMin.y=0f;
lotoProper.zRevType=1;
lotoProper.rangeMin.z=0f;
labObj.linkToPropertys.Add(lotoProper);
#endregion
#region LinkToProperty
lotoProper = new Lab3D.LinkToProperty();
lotoProper.linkType = "LabCat2";
lotoProper.linkNameSW = "LDYanS_";
lotoProper.position = new Vector3(0f , 0f, 0f);
lotoProper.yRevType=1;
lotoProper.ryRevType=1;
lotoProper.rangeMin.y=0f;
// The ry value depends on size: 0.02 for 100 ml and 0.01 for all other sizes.
if(mlType=="100")
{
lotoProper.ry = 0.02f;
}
else
{
lotoProper.ry = 0.01f;
}
labObj.linkToPropertys.Add(lotoProper);
#endregion
#region LinkToProperty
lotoProper = new Lab3D.LinkToProperty();
lotoProper.linkType = "LabCat3";
lotoProper.linkNameSW = "LDYanS_";
lotoProper.position = new Vector3(0f , 0f, 0f);
lotoProper.yRevType=1;
lotoProper.rangeMin.y=0f;
labObj.linkToPropertys.Add(lotoProper);
#endregion
#region LinkToProperty
lotoProper = new Lab3D.LinkToProperty();
lotoProper.linkType = "GuanJiaoKong";
lotoProper.linkNameSW = "LDYanS_";
lotoProper.position = new Vector3(0f , 0f, 0f);
lotoProper.xRevType=1;
lotoProper.rangeMin.x=0f;
lotoProper.yRevType=1;
lotoProper.rangeMin.y=0f;
lotoProper.zRevType=1;
lotoProper.rangeMin.z=0f;
labObj.linkToPropertys.Add(lotoProper);
#endregion
#region LinkToProperty
lotoProper = new Lab3D.LinkToProperty();
lotoProper.linkType = "LabCat4";
lotoProper.linkNameSW = "LDYanS_";
lotoProper.position = new Vector3(0f , 0f, 0f);
lotoProper.xRevType=1;
lotoProper.rangeMin.x=0f;
lotoProper.yRevType=1;
lotoProper.rangeMin.y=0f;
lotoProper.zRevType=1;
lotoProper.rangeMin.z=0f;
labObj.linkToPropertys.Add(lotoProper);
#endregion
#region LinkToProperty
lotoProper = new Lab3D.LinkToProperty();
lotoProper.linkType = "LabCat5";
lotoProper.linkNameSW = "LDYanS_";
lotoProper.position = new Vector3(0f , 0f, 0f);
lotoProper.yRevType=1;
lotoProper.rangeMin.y=0f;
labObj.linkToPropertys.Add(lotoProper);
#endregion

Lab3D.AddTCBoxA(labObj, "LDYanS_");

#region labMenu
labObj.isMenuEnable = false;
labObj.labMenu = new LabMenu();
// The menu offset grows with the body's size; with initMeshScale 1 it is (30, 30, 0).
labObj.labMenu.menuPosition = new Vector3(30f*initMeshScale,30f*initMeshScale,0f);
labObj.labMenu.iCount = 7;
labObj.labMenu.strMenu = new string[7];
// Of the seven entries, the first two start in state 1 and the rest in state 2. Update rewrites
// entries 0 and 1 when the menu is enabled and auto-controlled.
labObj.labMenu.iMenuState = new int[]{0,0,0,0,0,0,0};
labObj.labMenu.strMenu[0] = "显示液体体积";
labObj.labMenu.iMenuState[0] = 1;
labObj.labMenu.strMenu[1] = "显示气体体积";
labObj.labMenu.iMenuState[1] = 1;
labObj.labMenu.strMenu[2] = "显示固体体积";
labObj.labMenu.iMenuState[2] = 2;
labObj.labMenu.strMenu[3] = "显示油腋体积";
labObj.labMenu.iMenuState[3] = 2;
labObj.labMenu.strMenu[4] = "混合溶液测量";
labObj.labMenu.iMenuState[4] = 2;
labObj.labMenu.strMenu[5] = "氦均溶液";
labObj.labMenu.iMenuState[5] = 2;
labObj.labMenu.strMenu[6] = "溶解度分析";
labObj.labMenu.iMenuState[6] = 2;
labObj.settingDialogName = "interface_SGTiaoJie";
#endregion

//
Lab3D.labObjs.Add(labObj);
// Once labObj is registered, these calls stamp the current position into the link properties
// before any frame runs.
UpdateLinkByPropertys();
UpdateLinkToPropertys();
#endregion
    }
void Start()
    {
// psParticleSteam must be assigned in the Inspector, or this call throws. From here on, only
// DrawZhengQi in Update drives it, and only while the container is not sealed.
psParticleSteam.Stop();

int i=0;
// Nine pairs, both columns scaled by initMeshScale, with the first column rising from 0.002 to
// 0.0688. These rows must be filled before CreatInitMeshShaoBei reads them.
labObj.labRongQi.HRCount=9;
labObj.labRongQi.degStep = 3f;
labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount,2];
labObj.labRongQi.HRStep[i,0] = 0.002f*initMeshScale;
labObj.labRongQi.HRStep[i,1] = 0.0159f*initMeshScale;
i++;
labObj.labRongQi.HRStep[i,0] = 0.003f*initMeshScale;
labObj.labRongQi.HRStep[i,1] = 0.0195f*initMeshScale;
i++;
labObj.labRongQi.HRStep[i,0] = 0.004f*initMeshScale;
labObj.labRongQi.HRStep[i,1] = 0.0213f*initMeshScale;
i++;
labObj.labRongQi.HRStep[i,0] = 0.006f*initMeshScale;
labObj.labRongQi.HRStep[i,1] = 0.0229f*initMeshScale;
i++;
labObj.labRongQi.HRStep[i,0] = 0.008f*initMeshScale;
labObj.labRongQi.HRStep[i,1] = 0.0236f*initMeshScale;
i++;
labObj.labRongQi.HRStep[i,0] = 0.01f*initMeshScale;
labObj.labRongQi.HRStep[i,1] = 0.024f*initMeshScale;
i++;
labObj.labRongQi.HRStep[i,0] = 0.056f*initMeshScale;
labObj.labRongQi.HRStep[i,1] = 0.0249f*initMeshScale;
i++;
labObj.labRongQi.HRStep[i,0] = 0.064f*initMeshScale;
labObj.labRongQi.HRStep[i,1] = 0.026f*initMeshScale;
i++;
labObj.labRongQi.HRStep[i,0] = 0.0688f*initMeshScale;
labObj.labRongQi.HRStep[i,1] = 0.0267f*initMeshScale;
i++;

labObj.labRongQi.CreatInitMeshShaoBei(true, true, true, initMeshScale);

// Point set with initOtherScale, so with a body x scale of 0.513 it lies at (-0.06, 0.11752, 0).
labObj.labRongQi.qingDaoPoint = new Vector3(-0.06f*initOtherScale, 0.11752f*initOtherScale, 0f);

// Three rows pairing an angle with an offset: -90 with +0.04, 0 with 0, and 90 with -0.04, the
// offsets scaled by initOtherScale.
labObj.labRongQi.QDSolidCount=3;
labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount,2];
i=0;
labObj.labRongQi.QDSolidStep[i,0] = -90f;
labObj.labRongQi.QDSolidStep[i,1] = 0.04f*initOtherScale;
i++;
labObj.labRongQi.QDSolidStep[i,0] = 0f;
labObj.labRongQi.QDSolidStep[i,1] = 0f;
i++;
labObj.labRongQi.QDSolidStep[i,0] = 90f;
labObj.labRongQi.QDSolidStep[i,1] = -0.04f*initOtherScale;

labObj.labRongQi.yBottomQD = 0.002f*initMeshScale;
labObj.labRongQi.maxHeightQD = 0.1172f*initOtherScale+0.05f;
labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.002f*initMeshScale, 0f);
labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.123f*initOtherScale, 0f);
labObj.labRongQi.daoGuanAxisR = 0.04f*initOtherScale;

// Each size has its own table. The first row is always (0.002*initMeshScale, 0), and the second
// column of the last row gives the container's maximum volume below.
if(mlType=="500"){
labObj.labRongQi.HVCount=7;
labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount,2];
i=0;
labObj.labRongQi.HVStep[i,0] = 0.002f*initMeshScale;
labObj.labRongQi.HVStep[i,1] = 0f;
i++;
labObj.labRongQi.HVStep[i,0] = 0.0262f;
labObj.labRongQi.HVStep[i,1] = 100f;
i++;
labObj.labRongQi.HVStep[i,0] = 0.04419f;
labObj.labRongQi.HVStep[i,1] = 200f;
i++;
labObj.labRongQi.HVStep[i,0] = 0.0622f;
labObj.labRongQi.HVStep[i,1] = 300f;
i++;
labObj.labRongQi.HVStep[i,0] = 0.0802f;
labObj.labRongQi.HVStep[i,1] = 400f;
i++;
labObj.labRongQi.HVStep[i,0] = 0.0982f;
labObj.labRongQi.HVStep[i,1] = 500f;
i++;
labObj.labRongQi.HVStep[i,0] = 0.1172f;
labObj.labRongQi.HVStep[i,1] = 650f;
i++;
}
else if(mlType=="250"){
labObj.labRongQi.HVCount=4;
labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount,2];
i=0;
labObj.labRongQi.HVStep[i,0] = 0.002f*initMeshScale;
labObj.labRongQi.HVStep[i,1] = 0f;
i++;
labObj.labRongQi.HVStep[i,0] = 0.0216f;
labObj.labRongQi.HVStep[i,1] = 50f;
i++;
labObj.labRongQi.HVStep[i,0] = 0.0789f;
labObj.labRongQi.HVStep[i,1] = 250f;
i++;
labObj.labRongQi.HVStep[i,0] = 0.1172f*gmeBody.transform.localScale.x/0.513f;
labObj.labRongQi.HVStep[i,1] = 310f;
i++;
}
else if(mlType=="200"){
labObj.labRongQi.HVCount=4;
labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount,2];
i=0;
labObj.labRongQi.HVStep[i,0] = 0.002f*initMeshScale;
labObj.labRongQi.HVStep[i,1] = 0f;
i++;
labObj.labRongQi.HVStep[i,0] = 0.01937f;
labObj.labRongQi.HVStep[i,1] = 40f;
i++;
labObj.labRongQi.HVStep[i,0] = 0.0724f;
labObj.labRongQi.HVStep[i,1] = 200f;
i++;
labObj.labRongQi.HVStep[i,0] = 0.1172f*gmeBody.transform.localScale.x/0.513f;
labObj.labRongQi.HVStep[i,1] = 250f;
i++;
}
else if(mlType=="150"){
labObj.labRongQi.HVCount=4;
labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount,2];
i=0;
labObj.labRongQi.HVStep[i,0] = 0.002f*initMeshScale;
labObj.labRongQi.HVStep[i,1] = 0f;
i++;
labObj.labRongQi.HVStep[i,0] = 0.01882f;
labObj.labRongQi.HVStep[i,1] = 30f;
i++;
labObj.labRongQi.HVStep[i,0] = 0.06692f;
labObj.labRongQi.HVStep[i,1] = 150f;
i++;
labObj.labRongQi.HVStep[i,0] = 0.1172f*gmeBody.transform.localScale.x/0.513f;
labObj.labRongQi.HVStep[i,1] = 185f;
i++;
}
else if(mlType=="100"){
labObj.labRongQi.HVCount=4;
labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount,2];
i=0;
labObj.labRongQi.HVStep[i,0] = 0.002f*initMeshScale;
labObj.labRongQi.HVStep[i,1] = 0f;
i++;
labObj.labRongQi.HVStep[i,0] = 0.01475f;
labObj.labRongQi.HVStep[i,1] = 20f;
i++;
labObj.labRongQi.HVStep[i,0] = 0.05693f;
labObj.labRongQi.HVStep[i,1] = 100f;
i++;
labObj.labRongQi.HVStep[i,0] = 0.1172f*gmeBody.transform.localScale.x/0.513f;
labObj.labRongQi.HVStep[i,1] = 125f;
i++;
}
else{
Debug.LogError("不能识别的物体:");
}

// Eight angle rows from 90 down to 15, where the second column is a 500 ml figure scaled by
// mlType/500. For 100 ml, the 50° row gives 250*100/500 = 50.
labObj.labRongQi.QDCount=8;
labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount,3];
i=0;
labObj.labRongQi.QDStep[i,0] = 90f;
labObj.labRongQi.QDStep[i,1] = 0f;
labObj.labRongQi.QDStep[i,2] = 0f;
i++;
labObj.labRongQi.QDStep[i,0] = 70f;
labObj.labRongQi.QDStep[i,1] = 20f*float.Parse(mlType)/500f;
labObj.labRongQi.QDStep[i,2] = 0f;
i++;
labObj.labRongQi.QDStep[i,0] = 60f;
labObj.labRongQi.QDStep[i,1] = 100f*float.Parse(mlType)/500f;
labObj.labRongQi.QDStep[i,2] = 0f;
i++;
labObj.labRongQi.QDStep[i,0] = 50f;
labObj.labRongQi.QDStep[i,1] = 250f*float.Parse(mlType)/500f;
labObj.labRongQi.QDStep[i,2] = 0f;
i++;
labObj.labRongQi.QDStep[i,0] = 40f;
labObj.labRongQi.QDStep[i,1] = 350f*float.Parse(mlType)/500f;
labObj.labRongQi.QDStep[i,2] = 0f;
i++;
labObj.labRongQi.QDStep[i,0] = 30f;
labObj.labRongQi.QDStep[i,1] = 400f*float.Parse(mlType)/500f;
labObj.labRongQi.QDStep[i,2] = 0f;
i++;
labObj.labRongQi.QDStep[i,0] = 20f;
labObj.labRongQi.QDStep[i,1] = 500f*float.Parse(mlType)/500f;
labObj.labRongQi.QDStep[i,2] = 0f;
i++;
labObj.labRongQi.QDStep[i,0] = 15f;
labObj.labRongQi.QDStep[i,1] = 650f*float.Parse(mlType)/500f;
labObj.labRongQi.QDStep[i,2] = 0f;

// Takes the last HVStep value times 1E-6. For 100 ml that is 125 * 1E-6 = 1.25E-4, which is why
// the HVStep tables must be built first.
labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount-1,1] * 1E-6f;

//
LabRongQi.initGasDX(labObj.chemContainer);

//
labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
// The two bubble systems sit at 0.005 and the two sediment systems at 0.05, all on the y axis.
labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0f, 0.05f, 0f);
labObj.labRongQi.psChenDianTypeBPosition = new Vector3(0f, 0.05f, 0f);

// Each system is taken from a child found in Awake, and its emission and shape modules are cached
// before it is stopped. If a child is missing, GetComponent on the null reference throws.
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

#region AutoGen
// Sets rotation to identity and then rotates by eulerAngles0, restoring the pose saved in Awake.
// The result is then clamped to the position and velocity limits.
labObj.gmeObj.transform.position = labObj.position0;
labObj.gmeObj.transform.rotation = Quaternion.identity;
labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
labObj.gmeObj.transform.localScale = labObj.scale0;
if(labObj.isRigidbody){
labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
}
Lab3D.FixPosition(labObj);
Lab3D.FixVelocity(labObj);
UpdateLinkByPropertys();
UpdateLinkToPropertys();
#endregion

//
Update();
    }
void LateUpdate(){
// Runs after every Update, so the adjustment sees this frame's drawn state. The last argument is 0
// for both bubble systems, 1 for sediment A and 2 for sediment B.
LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeB, labObj, gmePSChenDianTypeB.transform.localPosition, 2);
}
void Update()
    {
#region AutoGen
// The sealed flag is cleared at the start of every frame before anything reads it.
labObj.chemContainer.isMiFeng = false;

if (labObj.isMenuEnable && labObj.isMenuAutoControl)
{
// A state of -1 is left alone. Otherwise entry 0 becomes 1, then drops to 0 if the container is
// sealed, isQingDao or isDaoZhi is set, or anything is linked to it.
if(labObj.labMenu.iMenuState[0]!=-1){
labObj.labMenu.iMenuState[0] = 1;
if(labObj.chemContainer.isMiFeng) labObj.labMenu.iMenuState[0] = 0;
if(labObj.labRongQi.isQingDao) labObj.labMenu.iMenuState[0] = 0;
if(labObj.labRongQi.isDaoZhi) labObj.labMenu.iMenuState[0] = 0;
if(labObj.linkedBys.Count > 0) labObj.labMenu.iMenuState[0] = 0;
}
if(labObj.labMenu.iMenuState[1]!=-1){
labObj.labMenu.iMenuState[1] = 1;
// Entry 1 is 1 only while isDaoZhi or isQingDao is set.
if(!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao) labObj.labMenu.iMenuState[1] = 0;
}
}

//
labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);

//
labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);
if(!labObj.chemContainer.isMiFeng){
labObj.labRongQi.DrawZhengQi(psParticleSteam);
}
labObj.labRongQi.DealQingDao(labObj, 0.0f);
labObj.labRongQi.DealYiChu(labObj);

//
labObj.mass = 0f;
Rigidbody rigObj = labObj.gmeObj.GetComponent<Rigidbody>();
if(rigObj!=null){
labObj.mass = rigObj.mass;
}
labObj.mass += labObj.chemContainer.all_zhi_liang*0.001f - labObj.chemContainer.all_fuli;
foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
{
if(Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid)==null) continue;
LabObject linkedLabObj = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
// A linked object on the Default layer is left out while the mouse is down, so its mass is not
// counted while it is being dragged.
if(Lab3D.mouseState==MouseState.DOWN && linkedLabObj.gmeObj.layer == LayerMask.NameToLayer("Default")) continue;
labObj.mass+=linkedLabObj.mass;
}

//
if (gmeTextNoraml != null)
{
    // Keeps the label at the screen position of the PointText child.
    gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
}

// While the object is dragged on the Default layer with the mouse down, or while isQingDao is set,
// physics is paused. Gravity goes off, the body sleeps and its velocity is zeroed, and the label
// is removed unless isMouseCtrlButton is set.
if ((gmeObjMain.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == MouseState.DOWN) || labObj.labRongQi.isQingDao)
{
if(labObj.gmeObj.GetComponent<Rigidbody>()!=null){
labObj.gmeObj.GetComponent<Rigidbody>().useGravity=false;
labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
labObj.gmeObj.GetComponent<Rigidbody>().velocity = Vector3.zero;
}
if(!Lab3D.isMouseCtrlButton && gmeTextNoraml!=null){
Destroy(gmeTextNoraml);
}
}
else{
if(labObj.gmeObj.GetComponent<Rigidbody>()!=null){
labObj.gmeObj.GetComponent<Rigidbody>().useGravity=labObj.isUseGravity;
labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
// On release, the gravity and kinematic settings saved in labObj come back, and only the vertical
// velocity is kept, so the object can fall but not slide.
labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
}
}

// Shadows are drawn when isAlwaysShowShadow is set or when the object is on the Default layer.
if(Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("Default")){
gmeBody.GetComponent<Renderer>().shadowCastingMode=ShadowCastingMode.On;
}
else{
gmeBody.GetComponent<Renderer>().shadowCastingMode=ShadowCastingMode.Off;
}

// The order matters. Link positions are refreshed, links are applied and the transform is snapped,
// then position and velocity are clamped, and the link positions are refreshed again so they match
// the clamped transform.
UpdateLinkByPropertys();
UpdateLinkToPropertys();
Lab3D.UpdateLinkTos(labObj);
UpdateTransFormForLink();
Lab3D.FixPosition(labObj);
Lab3D.FixVelocity(labObj);
UpdateLinkByPropertys();
UpdateLinkToPropertys();
labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;
#endregion
    }

#region AutoGen

public void UpdateLinkByPropertys()
{
if(mlType=="100")
{
// Index 0 exists only for the 100 ml size, because Awake adds a LinkByProperty for that size
// alone.
labObj.linkByPropertys[0].position = transform.position;
}
}

public void UpdateLinkToPropertys()
{
foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
{
linkToProperty.position = labObj.gmeObj.transform.position;
}
}

public void UpdateTransFormForLink()
{
// Skips all snapping while this object is being dragged, so the pointer controls its position.
if(gmeObjMain.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState==MouseState.DOWN) return;

foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
{
if(linkedTo.linkType!="None")
{
// A typed link makes the body kinematic and pins the object to the link's position plus its stored
// offset.
labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
continue;
}

// An untyped link is used only when the object is on the Default layer or has exactly one link.
// Such a link copies just the z of the linked object, leaving x and y alone.
if(labObj.gmeObj.layer != LayerMask.NameToLayer("Default") && labObj.linkedTos.Count!=1) continue;

LabObject xxLabObject = Lab3D.FindLabObjectByGuid(linkedTo.guid);
if(xxLabObject==null) continue;

GameObject gmeObjLinkSourceAchor = xxLabObject.gmeObj;
labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObjLinkSourceAchor.transform.position.z);
}
// Keeps the menu's screen centre in step with the snapped transform.
labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;
}

#endregion

}
