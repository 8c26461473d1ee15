/*
 * Registers the GameObject as a free lab object with a hidden three-item menu, desktop position
 * limits and a sealed chemistry container that holds one substance at 0.01. Awake builds that
 * record and adds it to Lab3D.labObjs, and Start then applies the saved transform and fills the
 * container. Each Update scales the visible shape by the amount of substance left. It then uses
 * the gmeIn point to find the enclosing container and sets the parent and liquid flags, and it
 * asks for a reaction update when either of them changes. Last, it runs the link and position
 * fixes.
 */
using UnityEngine;
/// <summary>
///  铁丝 脚本【被绑定的铁丝对象的初始值配置脚本】
///  FileName:"garvetec_chu_068_TieSi.cs"
/// </summary>
public partial class garvetec_chu_068_TieSi : MonoBehaviour
{
    #region 参数设置
    private Mesh mesh;
    private Vector3[] vertices;
    /// <summary>
    /// Its world position, not this object's, decides each frame which container the wire is in.
    /// </summary>
    public GameObject gmeIn; // 指示对象

    /// <summary>
    /// Awake reads the mesh from this object, so it must be assigned before the scene starts.
    /// Update rescales it as the substance is used up.
    /// </summary>
    public GameObject gmeShapeTieSi;
    #endregion

    #region 变量定义
    /// <summary>
    ///  实验对象   
    /// </summary>
    private LabObjectChem labObj;
    private LabObjectChem parentLabObj;
    // 是否真
    private bool istrue;
    #endregion
    #region 初始化界面
    /// <summary>
    /// 脚本初始化
    /// </summary>
    void Awake()
    {
        mesh = gmeShapeTieSi.GetComponentInChildren<MeshFilter>().mesh;
        vertices = mesh.vertices;

        #region 界面操作行为设置
        this.gameObject.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(91670) + Lab3D.ObjNameNO++;
        labObj = new LabObjectChem(); // 实验对象
        labObj.gmeObj = this.gameObject;
        labObj.name = this.gameObject.name;
        labObj.showName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(49742) + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";
        labObj.prefabName = "";
        labObj.isFreeObject = true;
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The position is limited to the desktop box, with the minimum height raised by 0.005 so
        // the object rests slightly above the surface.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z + 0);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitMinEulerAngles = transform.localEulerAngles;
        Lab3D.AddTCBoxA(labObj, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(84014));
        #endregion

        #region UI界面初始化设置
        labObj.isMenuEnable = true;                 // 菜单启动
        labObj.labMenu = new LabMenu();// 菜单 
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);// 界面偏移量
        // iCount must match the length of both arrays below, and all three entries are set to
        // state 2, which hides them.
        labObj.labMenu.iCount = 3;                     // 菜单数量
        labObj.labMenu.strMenu = new string[3];      // 菜单名称
        labObj.labMenu.iMenuState = new int[3];      // 菜单状态
        labObj.labMenu.isShowing = false;                  // 是否显示
        labObj.labMenu.strMenu[0] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33560);    // 设置菜单
        labObj.labMenu.iMenuState[0] = 2;                  // 0表示不启动 1表示启动 2表示隐藏
        labObj.labMenu.strMenu[1] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33666);  // 拷贝菜单
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.strMenu[2] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(20510);       // 删除菜单
        labObj.labMenu.iMenuState[2] = 2;
        labObj.settingDialogName = "";
        #endregion
        // 化学容器设置
        labObj.chemContainer.isShowWDAndQY = false;
        // 添加到系统容器实验对象中
        Lab3D.labObjs.Add(labObj);
    }

    /// <summary>
    /// 数据初始化
    /// </summary>
    void Start()
    {
        #region 化学容器动态设置
        // Rotation is reset to identity before Rotate, so the result equals the Euler angles
        // captured in Awake rather than adding to the prefab rotation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        labObj.chemContainer.isMiFeng = true;
        labObj.chemContainer.fMaxV = 1;
        labObj.chemContainer.iHeatingType = 0;//(此对象)加热类型  = 无
        // The container is cleared first so it holds only the single substance added next. Its
        // amount of 0.01 equals the mass set below.
        labObj.chemContainer.ClearYP();/*清空原有容器物质重新设置*/
        labObj.mass = 0.01f; // 质量
        labObj.chemContainer.AddYP(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(49876), 0.01f);
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(49876))] = 1;
        labObj.chemContainer.fanYingSpeed *= 0.2f; // 反应速度调慢一点
        #endregion
    }

    /// <summary>
    /// 数据更新【实验/本对象】
    /// </summary>
    void Update()
    {
        float V;

        // 铁丝
        labObj.chemContainer.qi_pao_molA *= 0.1f;
        V = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(49876))];
        // The scale is the remaining amount over the starting 0.01, so 0.005 left gives a scale of
        // 0.5 and the full 0.01 gives 1.
        gmeShapeTieSi.transform.localScale = new Vector3(V / 0.01f, V / 0.01f, V / 0.01f);

        #region 容器所在试管的判断处理
        float blow; // 液面影响量
        // When blow is positive, the branch below treats the point as above the parent's liquid.
        LabObjectChem rq = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, this.gmeIn.transform.position, out blow);
        {
            // 第二步找到其在哪个容器中
            bool result = false;
            // 容器变化的情况：容器名称不同或原容器需要更新
            if (this.labObj.parentName != (rq == null ? "" : rq.name) || result)
            {
                result = true;
            }
            // 找到的前提下处理
            if (rq != null)
            {
                // 溶液增加注入的玻璃仪器
                this.labObj.parentName = rq.name;
                this.labObj.chemContainer.parentLabObj = rq;
                // 气泡会传递
                rq.chemContainer.qi_pao_molA = this.labObj.chemContainer.qi_pao_molA;
                if (blow > 0)
                {
                    this.labObj.chemContainer.isInParentLiquid = false;
                }
                else
                {
                    // Entering the liquid from outside also triggers the reaction update, but
                    // staying submerged does not.
                    if (!this.labObj.chemContainer.isInParentLiquid)
                    {
                        result = true;
                    }
                    this.labObj.chemContainer.isInParentLiquid = true;
                }
            }
            // 找不到的情况下
            else
            {
                // 溶液增去 注入的玻璃仪器
                this.labObj.parentName = ""; // 无容器属性              
                this.labObj.chemContainer.parentLabObj = null;
                this.labObj.chemContainer.isInParentLiquid = false;
                rq = null;
            }

            if (result)
            {
                this.labObj.chemContainer.isAutoFanYingNeedUpdate = true;
            }
        }
        #endregion

        #region 更新关联的系统对象参数
        // Link properties are refreshed before the link and position fixes and again after them.
        // Linked objects therefore receive the position after clamping by FixPosition.
        UpdateLinkByPropertys();
        this.UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(this.labObj);
        this.UpdateTransFormForLink();
        // 坐标
        Lab3D.FixPosition(labObj);
        // 推力
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        this.UpdateLinkToPropertys();
        #endregion
    }

    /// <summary>
    /// This method has no body, so both calls to it in Update do nothing.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
    }

    public void UpdateLinkToPropertys()
    {
        // 连接属性更新连接链表参数
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            // Each outgoing link property is given the current world position. Lab3D.UpdateLinkTos
            // runs right after this in Update.
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }
    #endregion
    /// <summary>
    /// 改变连接坐标类对象的Trasform属性值
    /// </summary>
    public void UpdateTransFormForLink()
    {
        // On the layer named by this key, a pressed mouse stops the object from following its
        // links, so a drag is not overridden.
        if (base.gameObject.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)))
        {
            // 已在编辑状态，直接返回
            if (Lab3D.mouseState == MouseState.DOWN)
                return;
        }

        // 找到连接所属对象
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // Links of any other type make the body kinematic and snap it to the linked property's
            // position plus the stored offset.
            if (linkedTo.linkType != vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(716))
            {
                // 其他连接类型，则设置为kinematic状态并跟随连接坐标
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }
            // A link of the matching type is handled only while on that layer or when it is the
            // object's sole link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && labObj.linkedTos.Count != 1)
                continue;
            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
            {
                // 获取连接对象位置
                GameObject gmeLink = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                // Only z is taken from the linked object, while x and y keep their current values.
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLink.transform.position.z);
            }
        }
    }
}
