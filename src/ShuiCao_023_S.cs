/*
 * Registers the object with Lab3D as a LabObject record when it awakes, then keeps the object and
 * that record in step every frame. The record holds the starting transform, Rigidbody settings,
 * movement limits and a one-entry menu. Each frame the record goes to Lab3D's position, velocity
 * and link routines, and the Rigidbody's flags are then set from it. While the object is dragged
 * with the mouse, its position is pushed into its link-to properties. Otherwise a non-kinematic
 * body takes its position from the objects it is linked to.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public class ShuiCao_023_S : MonoBehaviour
{
    //物体对应的LabObject数据结构数据
    private LabObject labObj;

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Awake()
    {
        //创建labObj数据
        labObj = new LabObject();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        labObj.prefabName = "ShuiCao_023_S";
        labObj.type = "";

        // ObjNameNO is post-incremented. With the counter at 5, the object becomes ShuiCao5 and
        // the counter 6, so showName's 6 - 1 gives ShuiCao5 as well. The earlier name was already
        // saved in labObj.name.
        gameObject.name = "ShuiCao" + Lab3D.ObjNameNO++;
        labObj.showName = "ShuiCao" + (Lab3D.ObjNameNO - 1);

        labObj.parentName = "";
        // Read once here, so these stay the transform the object had when it awoke.
        labObj.position0.Set(transform.position.x, transform.position.y, transform.position.z);
        labObj.scale0.Set(transform.localScale.x, transform.localScale.y, transform.localScale.z);
        labObj.eulerAngles0.Set(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z);

        //读取Rigidbody组件参数
        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null)
        {
            labObj.isRigidbody = true;
            labObj.isKinematic = rigidbody.isKinematic;
            labObj.isUseGravity = rigidbody.useGravity;
            labObj.mass = rigidbody.mass;
        }
        else
        {
            // Without a Rigidbody the record keeps fixed defaults, with mass 1 and no gravity.
            labObj.isRigidbody = false;
            labObj.isKinematic = false;
            labObj.isUseGravity = false;
            labObj.mass = 1.0f;
        }

        //设置限制参数
        labObj.isMenuEnable = false;
        labObj.isCastShadows = true;

        labObj.isSeparateXZ = true;
        // The allowed area is the desktop inset by 0.1 at both x ends and 0.08 at both z ends,
        // with y unchanged. A desktopMin.x of -1 gives -0.9.
        labObj.limitMinPosition.Set(Lab3D.labScene.desktopMin.x + 0.1f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.08f);
        labObj.limitMaxPosition.Set(Lab3D.labScene.desktopMax.x - 0.1f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.08f);
        labObj.limitMinEulerAngles.Set(0f, 0f, 0f);

        labObj.limitMinScale.Set(0f, 0f, 0f);

        //for rigidbody
        labObj.limitMinVelocity.Set(0f, -10f, 0f);
        labObj.limitMaxVelocity.Set(0f, 0f, 0f);

        // Per-axis type codes tell Lab3D how each limit above is applied.
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        labObj.limitVXType = 1;
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;

        //创建右键菜单的状态
        labObj.labMenu = new LabMenu();
        labObj.labMenu.strMenu = new string[1];
        labObj.labMenu.strMenu[0] = "我是目录";
        labObj.labMenu.menuPosition.Set(30f, 30f, 0f);
        labObj.labMenu.iCount = 1;
        labObj.labMenu.iMenuState = new int[1];
        labObj.labMenu.iMenuState[0] = 2;

        //添加到全局数据结构中
        Lab3D.AddTCBoxA(labObj, "ShuiCao");  //按type分类
        Lab3D.labObjs.Add(labObj);
    }

    //每帧调用
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        //重新定位，所有Object都有
        Lab3D.FixPosition(labObj);
        //速度稳定控制，只有Rigidbody有
        if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            // The Rigidbody is looked up every frame, so velocity fixing follows whether the
            // component is present now.
            Lab3D.FixVelocity(labObj);
        }

        //更新关联性
        Lab3D.UpdateLinkTos(labObj);

        //更新自己对于其它Object的关联性，我是链接目标时跳过
        if (gameObject.layer != LayerMask.NameToLayer("LinkToObj"))
        {
            // Only a mouse-move drag of this object's own menu state pushes its position outward
            // to links.
            if (Lab3D.mouseState == Lab3D.MouseState.Move && labObj.labMenu.bMouseMove == true)
            {
                UpdateLinkToPropertys();
            }
            else
            {
                UpdateLinkByPropertys();
            }
        }

        //更新Rigidbody参数
        if (labObj.isRigidbody)
        {
            //禁止重力
            if (labObj.isUseGravity == false)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
            }
            else
            {
                //需要重力
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                //需要重力，isMove此时可能已经work=false，需要再次激活
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            }

            if (labObj.isKinematic == true)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                // A kinematic body returns here and is never repositioned from its links.
                return;
            }
            else
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                if (labObj.gmeObj.layer == LayerMask.NameToLayer("LinkToObj"))
                {
                    // A link target is put to sleep so physics does not move it while its links
                    // place it.
                    labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                }

                UpdateTransFormForLink();
            }
        }
    }

    //从目标物体更新到变量中
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {
    }

    //将更新字段设置到目标物体中
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        //根据被link的关系，更新link的位置
        foreach (Lab3D.LinkToProperty linkToPT in labObj.linkToPropertys)
        {
            linkToPT.position = labObj.gmeObj.transform.position;
        }
    }

    //将更新字段设置到自己的物体中
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        // Skipped during a drag, so the mouse position is not overwritten by link positions.
        if (Lab3D.mouseState == Lab3D.MouseState.Move && labObj.labMenu.bMouseMove == true) return;
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // Links whose guid no longer resolves to an object are passed over.
            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
                continue;
            GameObject linkedObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;

            if (labObj.gmeObj.layer == LayerMask.NameToLayer("LinkToObj"))
            {
                // A link target with exactly one link turns kinematic and copies only the linked
                // object's z, keeping its own x and y.
                if (labObj.linkedTos.Count == 1)
                {
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedObj.transform.position.z);
                }
                continue;
            }

            if (linkedTo.linkType == "链接父")
            {
                // The position is the linked property's position plus the stored offset. If
                // several such links exist, the last one in the list wins.
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }
        }
    }
}
