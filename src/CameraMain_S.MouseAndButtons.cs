/*
 * Drags lab objects with the mouse and handles the camera's UI button callbacks. A drag step takes
 * the first of three paths that applies: a translate control in Lab3D.tranCtrls whose gameObject
 * is the dragged object, then a physical-coupling link of the object, then a plain screen-delta
 * move. The control and link paths raycast onto TCControlPlane and subtract the grab offset
 * RayCastPointToPosition from the hit point. Across calls the code shares isFirstMove,
 * oldPositionUsedByMove, RayCastPoint and RayCastPointToPosition, and every step ends by storing
 * the position and clearing isFirstMove. The button handlers clear and rebuild the scene, spawn
 * prefabs and toggle the bottom panel icon.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class CameraMain_S : MonoBehaviour
{
    //拖动游戏物体的函数
    private void MoveGameObjectByMouse(GameObject tmpGmeObj, float oldMouseX, float oldMouseY, float newMouseX, float newMouseY)
    {
        Vector3 oldMousePosition;
        Vector3 newMousePosition;
        bool canMoveThisObj = false;
        // tmpLabObj may be null; only the link path checks for that.
        LabObject tmpLabObj = Lab3D.FindLabObjectByName(tmpGmeObj.name);
        // Only the first control bound to this object is used, because the loop breaks after
        // handling it.
        foreach (Lab3D.TranslateControl tranCtrl in Lab3D.tranCtrls)
        {
            if (tranCtrl.gameObject != tmpGmeObj)
                continue;
            if (tranCtrl.type == TranslateControlType.lineGME)
            {
                // Using the camera-to-object distance as screen depth turns the mouse delta into a
                // world offset at the object's own depth. The object therefore stays under the
                // cursor whether it is near or far.
                oldMousePosition = Camera.main.ScreenToWorldPoint(new Vector3(oldMouseX, oldMouseY, Vector3.Distance(transform.position, tmpGmeObj.transform.position)));//当前鼠标屏幕坐标转换为游戏世界坐标
                newMousePosition = Camera.main.ScreenToWorldPoint(new Vector3(newMouseX, newMouseY, Vector3.Distance(transform.position, tmpGmeObj.transform.position)));
                tmpGmeObj.transform.Translate(newMousePosition - oldMousePosition, Space.World);
            }
            else
            {
                // The plane is placed in the parent's space at the control's local position and
                // rotation, so raycasts hit a surface oriented like the constraint.
                TCControlPlane.transform.SetParent(tmpGmeObj.transform.parent);
                TCControlPlane.transform.localRotation = Quaternion.identity;
                TCControlPlane.transform.localPosition = tranCtrl.position;
                TCControlPlane.transform.Rotate(tranCtrl.rotate);
                // On the first step of a non-local drag, the object is snapped to the foot of its
                // perpendicular on the plane. The grab offset is reduced by the same shift, so
                // later steps keep the object in line with the cursor.
                if (isFirstMove && !tranCtrl.isLocal)
                {
                    Vector3 oldPosition = tmpGmeObj.transform.position;
                    tmpGmeObj.transform.position = Math3D.GetFootOfPlane3D(tmpGmeObj.transform.position, TCControlPlane.transform.TransformDirection(0, 1, 0), TCControlPlane.transform.position);
                    RayCastPointToPosition -= (tmpGmeObj.transform.position - oldPosition);
                }
                // The plane is moved through the grab point, so the first hit lands where the drag
                // started.
                TCControlPlane.transform.position = RayCastPoint;
                Ray ray;
                RaycastHit hit;
                ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
                // Rays hit only colliders on the mouse-control layer, up to 100 units away. On a
                // miss the position is unchanged, but the clamp and projection below still run.
                int layerMask = 1 << LayerMask.NameToLayer(LabStringConstant.layerNameMouseCtrlButton);
                if (Physics.Raycast(ray, out hit, 100f, layerMask))
                {
                    tmpGmeObj.transform.position = hit.point - RayCastPointToPosition;
                }
                // Each local axis is clamped on its own. For example, with min.x = -0.1, max.x =
                // 0.1 and x = 0.15, x becomes 0.1. Because the max test runs second, it wins if
                // min exceeds max.
                if ((tranCtrl.type == TranslateControlType.box) && tranCtrl.isCheckMinMax)
                {
                    float x, y, z;
                    x = tmpGmeObj.transform.localPosition.x;
                    y = tmpGmeObj.transform.localPosition.y;
                    z = tmpGmeObj.transform.localPosition.z;

                    if (x < tranCtrl.min.x)
                        x = tranCtrl.min.x;
                    if (x > tranCtrl.max.x)
                        x = tranCtrl.max.x;
                    if (y < tranCtrl.min.y)
                        y = tranCtrl.min.y;
                    if (y > tranCtrl.max.y)
                        y = tranCtrl.max.y;
                    if (z < tranCtrl.min.z)
                        z = tranCtrl.min.z;
                    if (z > tranCtrl.max.z)
                        z = tranCtrl.max.z;

                    tmpGmeObj.transform.localPosition = new Vector3(x, y, z);
                }
                // Plane and line controls both project the local position onto the line through
                // lineBegin and lineEnd. They differ only in the last flag passed to
                // GetFootOfLine3D, and box controls skip this step.
                if (tranCtrl.type == TranslateControlType.plane)
                {
                    tmpGmeObj.transform.localPosition = Math3D.GetFootOfLine3D(tmpGmeObj.transform.localPosition, tranCtrl.lineBegin, tranCtrl.lineEnd, true);
                }
                else if (tranCtrl.type == TranslateControlType.line)
                {
                    tmpGmeObj.transform.localPosition = Math3D.GetFootOfLine3D(tmpGmeObj.transform.localPosition, tranCtrl.lineBegin, tranCtrl.lineEnd, false);
                }
            }
            // Any matching control marks the step as handled, so the link and fallback paths are
            // skipped.
            canMoveThisObj = true;
            break;
        }
        if ((tmpLabObj != null) && !canMoveThisObj)
        {
            foreach (Lab3D.LinkedTo tmpLink in tmpLabObj.linkedTos)
            {
                // Only the first physical-coupling link is followed. The object first takes the
                // linked object's z, and the offset then absorbs the object's movement since the
                // last step.
                if (tmpLink.linkType == LabStringConstant.physicalCouplingRelation)
                {//连动跟随
                    tmpGmeObj.transform.position = new Vector3(tmpGmeObj.transform.position.x, tmpGmeObj.transform.position.y, Lab3D.FindLabObjectByGuid(tmpLink.guid).gmeObj.transform.position.z);
                    LabObject labObjLinked = Lab3D.FindLabObjectByGuid(tmpLink.guid);
                    TCControlPlane.transform.position = labObjLinked.gmeObj.transform.position;
                    TCControlPlane.transform.rotation = Quaternion.identity;
                    TCControlPlane.transform.Rotate(90, 0, 0);
                    TCControlPlane.transform.position = RayCastPoint;
                    RayCastPointToPosition -= (tmpGmeObj.transform.position - oldPositionUsedByMove);
                    Ray ray;
                    RaycastHit hit;
                    ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
                    int layerMask = 1 << LayerMask.NameToLayer(LabStringConstant.layerNameMouseCtrlButton);
                    if (Physics.Raycast(ray, out hit, 100f, layerMask))
                    {
                        tmpGmeObj.transform.position = hit.point - RayCastPointToPosition;
                    }
                    canMoveThisObj = true;
                    break;
                }
            }
        }
        // The fallback is the same screen-delta translation used for lineGME controls.
        if (!canMoveThisObj)
        {//移动
            oldMousePosition = Camera.main.ScreenToWorldPoint(new Vector3(oldMouseX, oldMouseY, Vector3.Distance(transform.position, tmpGmeObj.transform.position)));
            newMousePosition = Camera.main.ScreenToWorldPoint(new Vector3(newMouseX, newMouseY, Vector3.Distance(transform.position, tmpGmeObj.transform.position)));
            tmpGmeObj.transform.Translate(newMousePosition - oldMousePosition, Space.World);
        }
        // This runs on every path, including when tmpLabObj is null.
        Lab3D.FixPosition(tmpLabObj);
        // The next step's link path measures its offset change from this stored position.
        oldPositionUsedByMove = tmpGmeObj.transform.position;
        // Clearing the flag here confines the plane snap to the first call after isFirstMove is
        // set.
        isFirstMove = false;
    }

    public void NoMove()
    {
        // This sets the same flag as OnPanelBottomMouseDown.
        Lab3D.isMouseCtrlButton = true;
    }
    public void ClearAll()
    {
        Debug.LogError("实验台加载链接错误");
        if (gmePanelQJXButtons != null)
        {
            // Destroying the children empties the button panel, and the list is cleared below.
            foreach (Transform tmpTransform in gmePanelQJXButtons.transform)
            {
                GameObject.Destroy(tmpTransform.gameObject);
            }
        }
        Lab3D.labQJX.buttons.Clear();
        foreach (GameObject gmeTmp in Lab3D.Players)
        {
            // Destroy is deferred to the end of the frame, so the tag is changed first. Code
            // running later in the same frame can then tell these objects apart by tag.
            gmeTmp.tag = Lab3D.GetTagNameByEnum(LabObjTag.comment);//被标记为删除
            GameObject.Destroy(gmeTmp);
        }
        foreach (GameObject gmeTmp in Lab3D.PlayerControllers)
        {
            gmeTmp.tag = Lab3D.GetTagNameByEnum(LabObjTag.comment);//被标记为删除
            GameObject.Destroy(gmeTmp);
        }
        Lab3D.labObjs.Clear();
        Lab3D.tranCtrls.Clear();
        // Object name numbering restarts from zero after the clear.
        Lab3D.ObjNameNO = 0;
        // The lab bench prefab is reloaded only for an isTCBoxA scene when no object named
        // playerHoldingName is found. It is placed slightly below y = 0.
        if (Lab3D.labScene.isTCBoxA && (Lab3D.FindLabObjectByNameSW(LabStringConstant.playerHoldingName) == null))
        {
            //加载实验台
            GameObject.Instantiate(Resources.Load(LabStringConstant.prefabPathLab), new Vector3(0, -0.0004f, 0), Quaternion.identity);
        }
        // The player and controller lists are refreshed after the destroys and the possible
        // reload.
        Lab3D.UpdatePlayerAndPlayerControl();
    }
    public void OnCameraInit()
    {
        Lab3D.isCameraInit = true;
        UnityEngine.Debug.Log("接收到测试点击");
    }
    public void OnButtonLoadClick()
    {

    }


    public void OnButtonSaveClick()
    {
    }


    public void OnButtonCreatGOClick()
    {
        // Twelve AOA prefabs are spawned in two rows, at z = -0.08 and z = -0.12, with x at ±0.15,
        // ±0.2 and ±0.25. One Player is spawned at the origin.
        Object.Instantiate(Resources.Load("Prefabs/AOA"), new Vector3(-0.15f, 0.01f, -0.08f), Quaternion.identity);
        Object.Instantiate(Resources.Load("Prefabs/AOA"), new Vector3(-0.2f, 0.01f, -0.08f), Quaternion.identity);
        Object.Instantiate(Resources.Load("Prefabs/AOA"), new Vector3(-0.25f, 0.01f, -0.08f), Quaternion.identity);
        Object.Instantiate(Resources.Load("Prefabs/AOA"), new Vector3(0.15f, 0.01f, -0.08f), Quaternion.identity);
        Object.Instantiate(Resources.Load("Prefabs/AOA"), new Vector3(0.2f, 0.01f, -0.08f), Quaternion.identity);
        Object.Instantiate(Resources.Load("Prefabs/AOA"), new Vector3(0.25f, 0.01f, -0.08f), Quaternion.identity);

        Object.Instantiate(Resources.Load("Prefabs/Player"), new Vector3(0f, 0f, 0f), Quaternion.identity);

        Object.Instantiate(Resources.Load("Prefabs/AOA"), new Vector3(-0.15f, 0.01f, -0.12f), Quaternion.identity);
        Object.Instantiate(Resources.Load("Prefabs/AOA"), new Vector3(-0.2f, 0.01f, -0.12f), Quaternion.identity);
        Object.Instantiate(Resources.Load("Prefabs/AOA"), new Vector3(-0.25f, 0.01f, -0.12f), Quaternion.identity);
        Object.Instantiate(Resources.Load("Prefabs/AOA"), new Vector3(0.15f, 0.01f, -0.12f), Quaternion.identity);
        Object.Instantiate(Resources.Load("Prefabs/AOA"), new Vector3(0.2f, 0.01f, -0.12f), Quaternion.identity);
        Object.Instantiate(Resources.Load("Prefabs/AOA"), new Vector3(0.25f, 0.01f, -0.12f), Quaternion.identity);
        // The player lists are refreshed so the new Player is registered.
        Lab3D.UpdatePlayerAndPlayerControl();

        Debug.Log("创建GME！");
    }
    public void OnButtonClearClick()
    {
        // This reuses the full reset used for a failed bench load.
        ClearAll();
        UnityEngine.Debug.Log("执行清除操作完成！");
    }
    public void OnPanelBottomLock()
    {
        // The panel is looked up by name on every click, and a missing object would fail at
        // GetComponent.
        GameObject gmePanelBottom = GameObject.Find("Panel_Bottom_Lock");
        // The Enlarge icon is shown after unlocking and the Reduce icon after locking, and
        // isPanelBottomLocked toggles each click.
        if (isPanelBottomLocked)
        {
            gmePanelBottom.GetComponent<RawImage>().texture = Resources.Load("Textures/EnlargeButton") as Texture;

            isPanelBottomLocked = false;
        }
        else
        {
            gmePanelBottom.GetComponent<RawImage>().texture = Resources.Load("Textures/ReduceButton") as Texture;

            isPanelBottomLocked = true;
        }
        Debug.Log("错误：无关的实验类型！");
    }

    public void OnPanelBottomMouseDown()
    {
        Lab3D.isMouseCtrlButton = true;
    }

}
