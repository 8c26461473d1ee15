/*
 * Handles mouse presses and drags on the lab's UI panels: it starts dragging a creation button
 * onto the main canvas, shows or hides the bottom manual-control panel, adds or removes a test
 * object, keeps a dragged control panel inside the canvas, and loads a 3D text prefab. These
 * handlers share state with the rest of the class and with Lab3D, such as relativeX, relativeY,
 * isGloabCreating, Lab3D.mouseX, Lab3D.mouseY and Lab3D.gmePanelControlDown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;
using UI = UnityEngine.UI;

public partial class CameraMain_S : MonoBehaviour
{
    #region CanvasQJX事件响应
    /// <summary>
    /// Checks the mouse against each button on the current sub-panel whose Count is nonzero and
    /// whose type is not -1. The first hit starts creation and ends the loop.
    /// </summary>
    public void OnPanelQJXButtonsMouseDown()
    {
        if (Lab3D.iShowModalLevel > 0) return;

        float minX, maxX, minY, maxY;

        // This is set before the loop, so a press that hits no button still counts as a UI press.
        Lab3D.isMouseCtrlButton = true;

        foreach (LabQJX.QJXButton btnQJX in Lab3D.labQJX.buttons)
        {
            Vector3[] corners = new Vector3[4];
            if (btnQJX.subPanelQJX == Lab3D.labQJX.currentSubPanelQJX && btnQJX.Count != 0 
                    && btnQJX.type != -1)
            {
                // The named object must exist and be active, because its RectTransform is read
                // straight away.
                var gmeObjBtn = GameObject.Find(btnQJX.gmeObjBtnName);

                // World corners run bottom-left, top-left, top-right, bottom-right, so corners[0] and
                // corners[2] bound the button. They are compared directly with mouse pixels, which
                // matches a screen-space canvas.
                gmeObjBtn.GetComponent<RectTransform>().GetWorldCorners(corners);

                minX = corners[0].x;
                maxX = corners[2].x;
                minY = corners[0].y;
                maxY = corners[2].y;

                if (Input.mousePosition.x >= minX && Input.mousePosition.x <= maxX
                    && Input.mousePosition.y >= minY && Input.mousePosition.y <= maxY)
                {
                    // Every player and player controller goes back to the Default layer, and every
                    // lab object loses its selection, before a new object is created.
                    foreach (var player in Lab3D.Players)
                    {
                        if (player != null) player.layer = LayerMask.NameToLayer("Default");
                    }
                    foreach (var cPlayer in Lab3D.PlayerControllers)
                    {
                        if (cPlayer != null) cPlayer.layer = LayerMask.NameToLayer("Default");
                    }
                    //重置选择状态
                    foreach (LabObject obj in Lab3D.labObjs) obj.isPlayerControlSelected = false;

                    //在画布上创造物体
                    btnQJX.isCreating = true;           //表示是在本canvas上创建
                    isGloabCreating = true;             //表示是相机创建物体的
                    // Moving the button under the main canvas lets it follow the mouse over the
                    // whole canvas.
                    gmeObjBtn.transform.SetParent(gme_CanvasMain.transform);

                    // This offset keeps the button in the same place under the cursor while it is
                    // dragged. For example, a button at (200,100) with the mouse at (190,95) gives
                    // an offset of (10,5).
                    relativeX = gmeObjBtn.transform.position.x - Input.mousePosition.x;
                    relativeY = gmeObjBtn.transform.position.y - Input.mousePosition.y;

                    break;
                }
            }
        }
    }
    #endregion //Canvas响应

    #region PanelBottom事件响应
    /// <summary>
    /// Showing and hiding swap two images between y = 37 and y = -100. Both methods look up the
    /// same two names, in opposite roles.
    /// </summary>
    public void OnImagePBManualControlShowDown()
    {
        isPanelBottomShowed = true;

        GameObject gmeImageHide = GameObject.Find(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(64578));
        GameObject gmeObjCtrl = GameObject.Find(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(64630));

        gmeImageHide.GetComponent<UI.Image>().rectTransform.anchoredPosition = new Vector2(0, -100);
        gmeObjCtrl.GetComponent<UI.Image>().rectTransform.anchoredPosition = new Vector2(0, 37);

        Lab3D.isMouseCtrlButton = true;

        Debug.Log(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(64682));
    }
    public void OnImagePBManualControlHideDown()
    {
        isPanelBottomShowed = false;

        GameObject gmeImageShow = GameObject.Find(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(64578));
        GameObject gmeObjHide = GameObject.Find(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(64630));

        gmeImageShow.GetComponent<UI.Image>().rectTransform.anchoredPosition = new Vector2(0, 37);
        gmeObjHide.GetComponent<UI.Image>().rectTransform.anchoredPosition = new Vector2(0, -100);

        Lab3D.isMouseCtrlButton = true;
    }
    #endregion //PanelBottom点击

    #region 测试代码
    /// <summary>
    /// If the named object is missing, it is created just below the origin. Otherwise it is
    /// destroyed and taken off the list. In both cases the player lists and every remaining
    /// object's links are rebuilt afterwards.
    /// </summary>
    public void OnButtonTestClick()
    {
        LabObject objTest = Lab3D.FindLabObjectByNameSW(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(716));

        if (objTest == null)
        {
            Instantiate(Resources.Load(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(64198)), new Vector3(0, -0.0004f, 0), Quaternion.identity);

            Lab3D.UpdatePlayerAndPlayerControl();
        }
        else
        {
            // All links are removed before the object is destroyed, so no remaining link points at
            // it.
            Lab3D.RemoveAllLinkeds();
            objTest.gmeObj.tag = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(17210);
            Destroy(objTest.gmeObj);
            Lab3D.labObjs.Remove(objTest);

            Lab3D.UpdatePlayerAndPlayerControl();
        }

        foreach (LabObject obj in Lab3D.labObjs)
        {
            Lab3D.UpdateLinkTos(obj);
        }
    }
    #endregion

    #region PanelContorl响应
    /// <summary>
    /// Moves the pressed panel by the mouse change since Lab3D.mouseX/mouseY. A panel whose modal
    /// level is below the current level stays still. A panel without _PanelShowModal_S can always
    /// be moved.
    /// </summary>
    public void OnPanelControlMove()
    {
        RectTransform rect, rectCanvas;

        if (Lab3D.gmePanelControlDown == null) return;

        if (Lab3D.gmePanelControlDown.GetComponent<_PanelShowModal_S>() != null
            && Lab3D.gmePanelControlDown.GetComponent<_PanelShowModal_S>().iShowModalLevel < Lab3D.iShowModalLevel)
        {
            return;
        }

        rect = Lab3D.gmePanelControlDown.GetComponent<RectTransform>();

        rectCanvas = gmeCanvas.GetComponent<RectTransform>();

        Vector3 pos = new Vector3();
        float panelWitdh = 0, panelHeight=0;
        float moveX = 0, moveY = 0;        //要移动的距离
        float scaleX, scaleY;

        panelWitdh = rect.rect.width * rect.localScale.x;
        panelHeight = rect.rect.height * rect.localScale.y;

        moveX = Input.mousePosition.x - Lab3D.mouseX;
        moveY = Input.mousePosition.y - Lab3D.mouseY;

        // Changes of one pixel or less are ignored, but the clamping below still runs.
        if (Mathf.Abs(moveX) > 1 || Mathf.Abs(moveY) > 1)
        {
            pos = new Vector3(moveX, moveY, 0);

            if (Is3D || IsVR)
            {
                // For example, a 1920-pixel screen over a 960-unit canvas gives scaleX = 2, so a
                // 10-pixel move becomes 10/(2/0.0035) = 0.0175.
                scaleX = Screen.width / rectCanvas.rect.width;
                scaleY = Screen.height / rectCanvas.rect.height;

                rect.Translate(new Vector3(moveX / (scaleX / 0.0035f), moveY / (scaleY / 0.0035f), 0));
            }
            else
            {
                rect.Translate(pos);
            }
        }

        // With a canvas width of 1000 and a panel width of 200, x is kept between -899 and -101.
        if (rect.anchoredPosition.x > -panelWitdh / 2 - 1)
        {
            rect.anchoredPosition = new Vector2(-panelWitdh / 2 - 1, rect.anchoredPosition.y);
        }
        else if (rect.anchoredPosition.x < -rectCanvas.rect.width + panelWitdh / 2 + 1)
        {
            rect.anchoredPosition = new Vector2(-rectCanvas.rect.width + panelWitdh / 2 + 1, rect.anchoredPosition.y);
        }

        // y is kept within ±(canvas height − panel height)/2. For example, 600 and 200 give ±200.
        if (rect.anchoredPosition.y > (rectCanvas.rect.height - panelHeight) / 2)
        {
            rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, (rectCanvas.rect.height - panelHeight) / 2);
        }
        else if (rect.anchoredPosition.y < (-rectCanvas.rect.height + panelHeight) / 2)
        {
            rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, (-rectCanvas.rect.height + panelHeight) / 2);
        }

    }
    #endregion //界面移动量
    /// <summary>
    /// The prefab path is a fixed prefix plus Lab3D.str3DText. The object is placed at (0, 0.1, 0)
    /// with this camera's rotation.
    /// </summary>
    public GameObject Instantiate3DText()
    {
        return Instantiate(Resources.Load(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(64698) + Lab3D.str3DText),
                new Vector3(0.0f, 0.1f, 0f), transform.rotation) as GameObject;
    }
}
