/*
 * Registers this object as a movable LabObject in Lab3D.labObjs and, each frame, keeps it at or
 * above a set height and drives a blowing state. Each press on the kaiguan object toggles the
 * state. While the state is on, a child spins, the AudioSource plays, the DCF_dianreshi material
 * warms in color, and a ray that hits a Beaker object removes that container's O2. Awake must run
 * before Start because Start reads labObj and replaces the minimum height limit set in Awake.
 * UpdateTransFormForLink moves the object to follow the entries in labObj.linkedTos.
 */
using UnityEngine;

public class DianChuiFeng_S : MonoBehaviour
{
    /// <summary>
    /// 本物体根物体
    /// </summary>
    GameObject gmeMain;

    /// <summary>
    /// 本物体body
    /// </summary>
    GameObject gmeBody;

    /// <summary>
    /// 传感器
    /// </summary>
    LabObject labObj;

    /// <summary>
    /// 是否正在被使用
    /// </summary>
    bool bIsUsing;

    /// <summary>
    /// 电热丝材质
    /// </summary>
    Material matDianReSi;

    /// <summary>
    /// 吹风计时
    /// </summary>
    float fChuiFengTime;

    /// <summary>
    /// 电线对象
    /// </summary>
    public GameObject dianxian;

    /// <summary>
    /// 开关对象
    /// </summary>
    public GameObject kaiguan;

    /// <summary>
    /// 电线端物体
    /// </summary>
    GameObject gmeDianXianDuan;

    /// <summary>
    /// 靶手物体
    /// </summary>
    GameObject gmeBaShou;

    /// <summary>
    /// 扇叶物体
    /// </summary>
    GameObject gmeShanYe;

    /// <summary>
    /// 目标物体
    /// </summary>
    LabObjectChem labTargetZhiHua;

    /// <summary>
    /// 开关是否可以切换
    /// </summary>
    bool canBeUse;

    /// <summary>
    /// 初始化
    /// </summary>
    private void Awake()
    {
        //记录主对象
        gmeMain = gameObject;
        //记录本身body
        gmeBody = Lab3D.GetChildGameObjectByName(gmeMain, "DCF_body");

        //获取扇页
        gmeShanYe = Lab3D.GetChildGameObjectByName(gameObject, "DCF_ShanYe");

        // Post-increment: with a counter of 5 the name becomes "obj5" and the counter becomes 6,
        // so the showName below subtracts 1 to get the same number.
        gameObject.name = "obj" + Lab3D.ObjNameNO++;

        //创建传感器
        labObj = new LabObject();
        //赋值
        {
            labObj.gmeObj = gameObject;
            labObj.name = gameObject.name;
            labObj.showName = "对象" + (Lab3D.ObjNameNO - 1);
            labObj.parentName = "";
            labObj.isFreeObject = true;

            labObj.position0 = transform.position;
            labObj.eulerAngles0 = transform.eulerAngles;
            labObj.scale0 = transform.localScale;

            labObj.isCastShadows = true;
            // Has a non-kinematic rigidbody but no gravity, so the object is not pulled down by
            // physics.
            labObj.isRigidbody = true;
            labObj.isUseGravity = false;
            labObj.isKinematic = false;

            labObj.limitPXType = 2;
            labObj.limitPYType = 2;
            labObj.limitPZType = 2;

            // This keeps the object 0.0461 above the desktop minimum, but Start raises the offset
            // to 0.181.
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0,
                                                  Lab3D.labScene.desktopMin.y + 0.0461f,
                                                  Lab3D.labScene.desktopMin.z + 0);
            labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0, 
                                                  Lab3D.labScene.desktopMax.y,
                                                  Lab3D.labScene.desktopMax.z - 0);

            labObj.limitEXType = 0;
            labObj.limitEYType = 0;
            labObj.limitEZType = 0;

            labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
            Lab3D.AddTCBoxA(labObj, "obj");

            labObj.isMenuEnable = true;
            labObj.labMenu = new LabMenu();
            labObj.labMenu.menuPosition = new Vector3(35, 0, 0);
            labObj.labMenu.iCount = 2;
            labObj.labMenu.strMenu = new string[2];
            labObj.labMenu.strMenu[0] = "把手吹热风";
            labObj.labMenu.iMenuState = new int[2];
            labObj.labMenu.iMenuState[0] = 1;

            // Once added, Lab3D lookups such as FindLabObjectByGameObject can find this object.
            Lab3D.labObjs.Add(labObj);
        }
    }

    /// <summary>
    /// 启动
    /// </summary>
    private void Start()
    {
        //获取电线端
        gmeDianXianDuan = Lab3D.GetChildGameObjectByName(dianxian, "dianxianduan");
        //获取本身靶手
        gmeBaShou = Lab3D.GetChildGameObjectByName(gameObject, "DCF_BaShou");

        bIsUsing = false;

        //吹风计时
        fChuiFengTime = 0;

        //电热丝材质
        matDianReSi = Lab3D.GetChildGameObjectByName(gameObject, "DCF_dianreshi").GetComponent<MeshRenderer>().material;

        //限制开始高度
        if (gameObject.transform.position.y < 0.18f)
        {
            // The snap target of 0.181 is just above the 0.18 test, so the clamp does not fire
            // again on the next frame.
            transform.position = new Vector3(transform.position.x,
                                             0.181f,
                                             transform.position.z);
        }

        //角度
        gameObject.transform.eulerAngles = new Vector3(71.45f, -90, -90);

        //限制高度范围
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0,
                                              Lab3D.labScene.desktopMin.y + 0.181f,
                                              Lab3D.labScene.desktopMin.z + 0);
    }

    /// <summary>
    /// 更新
    /// </summary>
    private void Update()
    {
        RaycastHit hit;

        // The cable end is moved onto the handle child every frame, so the cable follows the
        // object wherever it is dragged.
        gmeDianXianDuan.transform.position = gmeBaShou.transform.position;

        //限制高度
        if (base.gameObject.transform.position.y < 0.18f)
        {
            // This is the same height clamp as in Start, applied again each frame in case the
            // object was dragged or pushed below 0.18.
            base.transform.position = new Vector3(base.transform.position.x, 0.181f, base.transform.position.z);
        }

        //点击开关，切换吹风状态
        if (canBeUse && kaiguan.layer == 8 && Lab3D.mouseState == MouseState.DOWN)
        {
            // Flips the state and tilts the switch to +5 or -5 degrees about local Y, so the
            // switch shows whether it is on or off.
            if (labObj.isChuiFeng)
            {
                labObj.isChuiFeng = false;
                kaiguan.transform.localEulerAngles = new Vector3(0, -5, 0);
            }
            else
            {
                labObj.isChuiFeng = true;
                kaiguan.transform.localEulerAngles = new Vector3(0, 5, 0);
            }

            kaiguan.layer = LayerMask.NameToLayer("CanNotFuWei");
            ShowLine.IsResUse = true;
            // Toggling is blocked until a mouse UP sets canBeUse again, so holding the button down
            // across frames toggles only once.
            canBeUse = false;
        }

        if (Lab3D.mouseState == MouseState.UP)
        {
            canBeUse = true;
        }

        if (labObj.isChuiFeng)
        {
            fChuiFengTime += Time.deltaTime;

            // Turns 5 degrees about local Z each frame, so the spin speed depends on the frame
            // rate.
            gmeShanYe.transform.Rotate(new Vector3(0, 0, 5));

            //播放吹风音效
            if (!base.gameObject.GetComponent<AudioSource>().isPlaying)
            {
                // Starts playback only when the sound is stopped, so the clip is not restarted
                // every frame.
                base.gameObject.GetComponent<AudioSource>().Play();
            }

            // Red rises by 0.949 per second until it reaches 1.0745, so warming up from 0.0196
            // takes about (1.0745 - 0.0196) / 0.949 ≈ 1.11 s.
            if (matDianReSi.color.r < 1.0745099f)
            {
                matDianReSi.color = new Color(matDianReSi.color.r + 0.9490196f * Time.deltaTime, matDianReSi.color.g + 0.32941177f * Time.deltaTime, matDianReSi.color.b + -0.003921569f * Time.deltaTime);
            }

            // The ray starts at the object's origin and uses a fixed world direction that ignores
            // the object's rotation, has no length limit, and reports the first collider it hits.
            if (Physics.Raycast(
                new Ray(gameObject.transform.position, new Vector3(0.1135f, -0.03516f, 0)), out hit)
            )
            {
                if (hit.collider.gameObject.name.StartsWith("Beaker"))
                {
                    //获取目标物体
                    labTargetZhiHua = Lab3D.FindLabObjectByGameObject(hit.collider.gameObject) as LabObjectChem;

                    if (labTargetZhiHua != null)
                    {
                        // GetYPIndex returns -1 when O2 is absent. Otherwise AddYP is given the
                        // negative of the current O2 amount, which brings the amount to zero.
                        if (labTargetZhiHua.chemContainer.GetYPIndex("O2") != -1)
                        {
                            //消耗氧气
                            labTargetZhiHua.chemContainer.AddYP("O2", -labTargetZhiHua.chemContainer.yp_mol[labTargetZhiHua.chemContainer.GetYPIndex("O2")]);

                            // Requires the beaker to carry a ZhiHua_S component, and sets its
                            // fColorSpeed to 2 while it is being blown on.
                            labTargetZhiHua.gmeObj.GetComponent<ZhiHua_S>().fColorSpeed = 2;
                        }
                    }
                }
            }
        }
        else
        {
            // Stop is called every frame while the state is off.
            base.gameObject.GetComponent<AudioSource>().Stop();

            if (labTargetZhiHua != null)
            {
                // labTargetZhiHua still holds the last beaker that was hit, so its speed goes back
                // to 1 after the state is switched off.
                labTargetZhiHua.gmeObj.GetComponent<ZhiHua_S>().fColorSpeed = 1;
            }

            if (matDianReSi.color.r > 0.019607844f)
            {
                // Cools at one third of the warming rate, so going from r 1.0745 down to 0.0196
                // takes about 3.33 s.
                matDianReSi.color = new Color(matDianReSi.color.r - 0.9490196f * Time.deltaTime / 3, matDianReSi.color.g - 0.32941177f * Time.deltaTime / 3, matDianReSi.color.b - -0.003921569f * Time.deltaTime / 3);
            }
        }
    }

    /// <summary>
    /// 当与其他传感器连接时,更新自身属性
    /// </summary>
    public void UpdateTransFormForLink()
    {
        //如果我刚被抓起来
        if (gameObject.layer == LayerMask.NameToLayer("CanNotFuWei") && Lab3D.mouseState == MouseState.DOWN)
        {
            // While the object is on the CanNotFuWei layer and the mouse is down, link positioning
            // is skipped so it does not pull against the drag.
            return;
        }

        foreach (Lab3D.LinkedTo link in labObj.linkedTos)
        {
            GameObject posObject;

            // Any link that is not HuaDao1 makes the rigidbody kinematic and places the object at
            // the linked property's position plus the stored offset.
            if (link.linkType != "HuaDao1")
            {
                //不参与物理影响
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

                //赋值相对位置
                labObj.gmeObj.transform.position = link.linkByProperty.position + link.relativePosition;
                continue;
            }

            // A HuaDao1 link is applied only when the object is on the CanNotFuWei layer or has
            // exactly one link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("CanNotFuWei") && labObj.linkedTos.Count != 1)
            {
                continue;
            }

            if (Lab3D.FindLabObjectByGuid(link.guid) != null)
            {
                //赋值相对位置
                posObject = Lab3D.FindLabObjectByGuid(link.guid).gmeObj;

                // Only z is copied from the linked object, so the object slides along that axis
                // while keeping its own x and y.
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, posObject.transform.position.z);
            }
        }
    }
}
