/*
 * Sets up a physics lab piece. On Awake it finds its named children, picks one of two variants
 * from its object name, and registers a LabObject with Lab3D that holds its prefab, rigidbody
 * flags, desktop position limits and a ColSlide link point. Start builds a profile mesh from 30
 * points and restores the saved transform and rigidbody flags. Each frame, Update clamps position
 * and velocity and re-cuts the inner mesh at a time-driven angle. It then freezes or releases the
 * rigidbody by drag state, refreshes link positions, snaps onto linked objects and sets shadow
 * visibility.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public class _ZhengLiuShaoPing_S : MonoBehaviour
{
    private GameObject gmeObjMain; //主叶
    private GameObject linkToCenter; //连接Y轴上部
    private GameObject gmeShadowCylinder; //阴影圆柱体
    private GameObject gmeBody; //身子
    private MeshRenderer meshRenderShadowCylinder;
    private MeshFilter innerMeshFilter; 
    private Mesh initMesh; 
    private float initMeshScale; //initMesh初始放缩
    private LabObject labObj = null;
    private string mlType; //步长感应方式
    /// <summary>
    /// Margin set per variant in Awake and taken off the desktop bounds in x and z; it stays 0 when
    /// the name matches neither prefix.
    /// </summary>
    private float halfR;
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Awake()
    {
        // This component's own object; the rename below gives it a unique name.
        gmeObjMain = gameObject;
        
        ///Mesh:初始mesh、将被blade切割的mesh
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "font-L");
        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "linkTo");
        gmeShadowCylinder = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Shadow");
        gmeShadowCylinder.transform.localPosition = new Vector3(0f, 30f, 0f); //通过这个坐标转换，得到影子和模型匹配
        meshRenderShadowCylinder = gmeShadowCylinder.GetComponent<MeshRenderer>();
        meshRenderShadowCylinder.enabled = false;
        
        ///步长感应方式
        if (gmeObjMain.name.StartsWith("zhengliushaoping"))
        {
            mlType = "位置";
            // Post-increment: the name takes the current counter value and the shared counter
            // moves on, so each new instance gets a different suffix.
            gmeObjMain.name = "zhengliushaoping" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("正六边形"))
        {
            mlType = "角度";
            gmeObjMain.name = "正离六边形" + Lab3D.ObjNameNO++;
        }
        
        innerMeshFilter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "font-C").GetComponent<MeshFilter>();
        // Scale relative to a base of 0.92: a body scale x of 0.92 gives 1 and 1.84 gives 2. Start
        // and Update multiply mesh sizes by this value.
        initMeshScale = gmeBody.transform.localScale.x / 0.92f;

        ///设置labObj的属性值
        labObj = new LabObject();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.parentName = "";
        // A null mlType, from a name that matched neither prefix, falls to default, so prefabName,
        // type and halfR stay unset.
        switch (mlType)
        {
            case "位置":
                labObj.prefabName = "Prefabs/zhengliushaoping_/zhengliushaoping";
                labObj.type = "SandObject";
                halfR = 0.04f;
                break;
            case "角度":
                labObj.prefabName = "Prefabs/zhengliushaoping_/正六边形小积木";
                labObj.type = "SandObject_Hexagon";
                halfR = 0.05f;
                break;
            default:
                Debug.LogError("Unknown mlType");
                break;
        }
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = true; 
        labObj.isUseGravity = true;
        labObj.isKinematic = false;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Example: with desktopMin.x = -0.5 and halfR 0.04, the minimum x becomes -0.46; y is not
        // inset.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;

        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        ///设置关联属性
        Lab3D.LinkToProperty ltpItem;
        ltpItem = new Lab3D.LinkToProperty();
        ltpItem.linkType = "ColSlide";
        ltpItem.linkNameSW = "linkTo";
        ltpItem.position = linkToCenter.transform.position;
        ltpItem.yRevType = 2;

        if (mlType == "位置")
        {
            // Allowed vertical slide of the link point, a little wider for the second variant;
            // neither range is set when mlType is null.
            ltpItem.rangeMin.y = -0.035f;
            ltpItem.rangeMax.y = 0.035f;
        }
        else if (mlType == "角度")
        {
            ltpItem.rangeMin.y = -0.045f;
            ltpItem.rangeMax.y = 0.045f;
        }
        
        ltpItem.ryRevType = 1;
        ltpItem.ry = 0;
        labObj.linkToPropertys.Add(ltpItem);
        
        Lab3D.AddTCBoxA(labObj, "SandObject_zhengliushaoping");
        Lab3D.labObjs.Add(labObj);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        ///计算mesh参数
        int triangleMaxNum = 30;
        float stepAngle = 6f;
        float[,] vertsParam = new float[triangleMaxNum, 2];
        float cylinderR = 0.023f * initMeshScale;
        float circleAngle = 0;
        
        // 27 points stepping 6 degrees, from 0 to 156 degrees, trace an arc shifted by 0.002 in x.
        // With initMeshScale 1, point 0 is (0.002, 0) and point 15, at 90 degrees, is (0.025,
        // 0.023).
        for (int i = 0; i < 27; i++)
        {
            vertsParam[i, 0] = (cylinderR - cylinderR * Mathf.Cos(circleAngle) + 0.002f);
            vertsParam[i, 1] = (cylinderR * Mathf.Sin(circleAngle));
            circleAngle += 6 * Mathf.PI / 180;
        }
        
        // The last three rows are fixed points that finish the profile after the arc, all scaled
        // by initMeshScale.
        vertsParam[27, 0] = 0.048f * initMeshScale;
        vertsParam[27, 1] = 0.007f * initMeshScale;
        vertsParam[28, 0] = 0.0509f * initMeshScale;
        vertsParam[28, 1] = 0.0056f * initMeshScale;
        vertsParam[29, 0] = 0.0934f * initMeshScale;
        vertsParam[29, 1] = 0.0056f * initMeshScale;
        
        initMesh = new Mesh();
        initMesh = LabMesh.CreatMesh(triangleMaxNum, stepAngle, vertsParam, true, true, true);

        // initMesh is kept apart as the uncut source that Update cuts again every frame.
        innerMeshFilter.mesh = initMesh;
        
        ///设置gmeObj属性
        labObj.gmeObj.transform.position = labObj.position0;
        // Rotation goes back to identity before Rotate, so the saved Euler angles are applied from
        // a clean orientation rather than added to the current one.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Called directly so the cut mesh, link state and shadow are set before the first frame's
        // own Update.
        Update();
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        ///斜面切割Mesh
        Vector3 normal;
        normal = new Vector3(0f * initMeshScale, 0.06f * initMeshScale, 0);
        float torsionAngle;
        // The angle grows by 30 per second and wraps at 180. At Time.time 7.5 s, 225 % 180 gives
        // 45, so the cut repeats every 6 seconds.
        torsionAngle = (int)(Time.time * 30) % 180;
        
        // Each frame's cut starts from initMesh; the mesh currently shown is passed in as well.
        innerMeshFilter.mesh = LabMesh.CreatCutMesh(1, torsionAngle, normal, initMesh, innerMeshFilter.mesh);
       
        // While the piece is on the player1 layer with the mouse down, gravity is off and the body
        // sleeps with zero velocity, so physics does not move it against the pointer.
        if (gmeObjMain.layer == LayerMask.NameToLayer("player1") && Lab3D.mouseState == MouseState.DOWN)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            // Only vertical speed is kept, so after release the piece can fall but sideways drift
            // is removed.
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
        }

        ///更新gme
        //1.更新gmeObj的参数表
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        // Links are resolved after the link-to positions are refreshed. Position is then clamped
        // again and the properties refreshed again, so they match the snapped position.
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        //2.更新gmeShadowCylinder
        if (Lab3D.isAlwaysShowShadow)
        {
            meshRenderShadowCylinder.enabled = true;
            // The early return skips the layer check, so the shadow stays on.
            return;
        }
        if (gmeObjMain.layer != LayerMask.NameToLayer("player1"))
            meshRenderShadowCylinder.enabled = false;
        else
            meshRenderShadowCylinder.enabled = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        // Both entries follow the world position of the linkTo child, which moves with the body.
        labObj.linkToPropertys[0].position = linkToCenter.transform.position;
        labObj.linkToPropertys[1].position = linkToCenter.transform.position;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        // No snapping happens while the piece is dragged, so the pointer keeps control.
        if (gmeObjMain.layer == LayerMask.NameToLayer("player1") && Lab3D.mouseState == MouseState.DOWN)
            return;
        
        foreach (var variable in labObj.linkedTos)
        {
            if (variable.linkType != "RotatePoint")
            {
                // Kinematic so physics stops moving it. The position places the linkTo child on
                // the partner point by taking off the child's local offset.
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = variable.linkByProperty.position + variable.relativePosition - linkToCenter.transform.localPosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("player1") || labObj.linkedTos.Count == 1)
            {
                GameObject linkedObj = Lab3D.FindLabObjectByGuid(variable.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedObj.transform.position.z);
            }
        }
    }
}
