/*
 * Handles the drawing board's pointer and toolbar events. Each tool button stores a type key in
 * strCreatType, makes the paint panel's Image a raycast target, and places the sub-button bar and
 * its arrow under that tool. A mouse-down on the panel then appends a DrawObject carrying the
 * current colour, width and line type; for the key that OnButtonTextClick assigns, it also builds
 * a parent GameObject holding a focused input field. Mouse-up turns the newest object's points and
 * bounds into local coordinates through gmeForTrans and adds a copy to operateRecorders. The
 * handlers share strCreatType, isCreated, drawObjs and iNumber, and treat the last entry of
 * drawObjs as the object in progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class PanelForDrawingBoard_S : MonoBehaviour
{
    //模式非常固定，先按下，操作一系列全局变量，执行完成后再
    public void OnPanelForDrawingBoardMouseDown()
    {
        // isCreated is cleared on every press, so mouse-up only acts on something flagged during
        // this press. FinishTextInput(true) runs before any new object is added.
        isCreated = false;
        FinishTextInput(true);

        // An empty strCreatType means no drawing tool is selected, because OnButtonMouseClick
        // clears it. The click then only hides the bar and arrow at the end.
        if (strCreatType != "")
        {
            Lab3D.isMouseCtrlButton = true;

            DrawObject drawObj = new DrawObject(); //新建一个绘制对象

            drawObj.strType = strCreatType;  //将上边的绘制对象类型传入到对象里
            drawObj.strLineType = this.strLineType;
            // Post-increment gives this object the current counter value. For example, if iNumber
            // is 7, this object gets 7 and the next one gets 8.
            drawObj.iNumber = iNumber++;
            drawObj.col = this.colNow;
            drawObj.fWidth = this.fWidthNow;

            // From here on, drawObjs[drawObjs.Count - 1] is treated as the current object. Nothing
            // else may be appended between this press and its mouse-up.
            drawObjs.Add(drawObj);

            isPanelForDrawingBoardMouseDown = true;

            if (strCreatType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(5554))
            {
                // The activator holds the new field, so the delayed lambda passed to
                // TestInputField can reach it.
                InputFieldActivator activator = new InputFieldActivator();

                //画布，点击哪个可绘制区域就挂载哪个
                GameObject gmeFatherDrawingArea = new GameObject(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14594) + drawObjs[drawObjs.Count - 1].iNumber);  //得到一次绘画预制体中画布的名字

                //每一次绘画都有独立的画布作为父物体，初始化画布
                gmeFatherDrawingArea.transform.SetParent(gmePanelForDrawingBoard_Paint.transform);
                // SetParent(transform) keeps the world position and scale, so the local values are
                // reset afterwards. This puts the parent at the paint panel's origin with unit
                // scale.
                gmeFatherDrawingArea.transform.localPosition = Vector3.zero;
                gmeFatherDrawingArea.transform.localScale = new Vector3(1, 1, 1);

                drawObjs[drawObjs.Count - 1].gmeParent = gmeFatherDrawingArea;  //并将与画布绑定好，只有最后一个绘画对象能接收操作，使得赋值能起作用

                activator.tmpInputField = Instantiate(gmeInputField, Vector3.zero, Quaternion.identity);
                activator.tmpInputField.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14636);
                activator.tmpInputField.transform.SetParent(drawObjs[drawObjs.Count - 1].gmeParent.transform);
                // The position is set in world space from Lab3D.mouseX/mouseY after parenting, so
                // the box appears at the click point.
                activator.tmpInputField.transform.position = new Vector3(Lab3D.mouseX, Lab3D.mouseY, 0);
                activator.tmpInputField.transform.localScale = new Vector3(1, 1, 1);

                //初始化时让输入框不可用看不到，但是点击时才会显示出来
                activator.tmpInputField.SetActive(true);

                // The child is found by name and gets colNow. The font size below follows
                // fWidthNow within 0.1: 1, 2.5 or 4.5 times fWidthXiShu give 13, 20 or 32. For
                // example, with fWidthXiShu 2 and fWidthNow 5 it gets 20. Any other width keeps
                // the prefab's size.
                Lab3D.GetChildGameObjectByName(activator.tmpInputField, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(5554)).GetComponent<Text>().color = colNow;

                //输入框的字体一定要改动，根据输入框的height的不同做到不同的字体大小
                if (Mathf.Abs(fWidthNow - 1 * fWidthXiShu) < 0.1f)
                { Lab3D.GetChildGameObjectByName(activator.tmpInputField, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(5554)).GetComponent<Text>().fontSize = 13; }
                else if (Mathf.Abs(fWidthNow - 2.5f * fWidthXiShu) < 0.1f)
                { Lab3D.GetChildGameObjectByName(activator.tmpInputField, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(5554)).GetComponent<Text>().fontSize = 20; }
                else if (Mathf.Abs(fWidthNow - 4.5f * fWidthXiShu) < 0.1f)
                { Lab3D.GetChildGameObjectByName(activator.tmpInputField, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(5554)).GetComponent<Text>().fontSize = 32; }

                // The text is emptied and focus is requested at once. The coroutine requests focus
                // again 0.1 seconds later.
                activator.tmpInputField.GetComponent<InputField>().text = "";
                activator.tmpInputField.GetComponent<InputField>().ActivateInputField();

                StartCoroutine(TestInputField(activator.activate));

                // This is the only place in these handlers that sets isCreated to true.
                isCreated = true;
            }
        }

        // This runs on every panel press, whether or not a tool is selected.
        gmePanellSubButtons.SetActive(false);
        gmeImageArrow.SetActive(false);
    }
    
    // 新建文字输入框的闭包：延时后让该输入框获得输入焦点
    class InputFieldActivator
    {
        /// <summary>
        /// The lambda reads this field when it is invoked, not when it is built. So it acts on
        /// whatever field was assigned before the delay ends.
        /// </summary>
        public GameObject tmpInputField;
        public System.Action activate;

        public InputFieldActivator()
        {
            activate = () => tmpInputField.GetComponent<InputField>().ActivateInputField();
        }
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so the action is delayed by 0.1 seconds of game time. It
    /// never fires while Time.timeScale is 0.
    /// </summary>
    IEnumerator TestInputField(System.Action action)
    {
        yield return new WaitForSeconds(0.1f);
        action();
    }

    public void OnPanelForDrawingBoardMouseUp()
    {
        // The pressed flag is cleared unconditionally, even when nothing is recorded.
        isPanelForDrawingBoardMouseDown = false;

        // Conversion and recording happen only for a non-empty, non-text type, and only if
        // isCreated became true after this gesture's mouse-down.
        if (strCreatType != "" && strCreatType != vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(5554) && isCreated)
        {
            // gmeForTrans serves as a scratch transform. Each world point is written to its
            // position and read back as localPosition, giving coordinates in its parent's space.
            // The list is overwritten in place.
            for (int i = 0; i < drawObjs[drawObjs.Count - 1].penDots.Count; i++)
            {
                gmeForTrans.transform.position = drawObjs[drawObjs.Count - 1].penDots[i];
                drawObjs[drawObjs.Count - 1].penDots[i] = gmeForTrans.transform.localPosition;
            }
            // Start and end points go through the same world-to-local round trip.
            gmeForTrans.transform.position = drawObjs[drawObjs.Count - 1].vct2Start;
            drawObjs[drawObjs.Count - 1].vct2Start = gmeForTrans.transform.localPosition;
            gmeForTrans.transform.position = drawObjs[drawObjs.Count - 1].vct2End;
            drawObjs[drawObjs.Count - 1].vct2End = gmeForTrans.transform.localPosition;

            // The min and max corners are converted one at a time. Each one is written back
            // through the Rect's xMin/yMin and xMax/yMax setters.
            gmeForTrans.transform.position = new Vector2(drawObjs[drawObjs.Count - 1].rect.xMin, drawObjs[drawObjs.Count - 1].rect.yMin);
            drawObjs[drawObjs.Count - 1].rect.xMin = gmeForTrans.transform.localPosition.x;
            drawObjs[drawObjs.Count - 1].rect.yMin = gmeForTrans.transform.localPosition.y;
            gmeForTrans.transform.position = new Vector2(drawObjs[drawObjs.Count - 1].rect.xMax, drawObjs[drawObjs.Count - 1].rect.yMax);
            drawObjs[drawObjs.Count - 1].rect.xMax = gmeForTrans.transform.localPosition.x;
            drawObjs[drawObjs.Count - 1].rect.yMax = gmeForTrans.transform.localPosition.y;

            //操作记录打开
            OperateRecorder operateRecorder = new OperateRecorder();
            // The record gets a copy of the object after conversion, so it holds local
            // coordinates.
            operateRecorder.strType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14660);
            operateRecorder.drawObj.Copy(drawObjs[drawObjs.Count - 1]);
            operateRecorders.Add(operateRecorder);
        }

        // This resets the flag so a later mouse-up without a new press does nothing.
        isCreated = false;
    }
    
    public void OnButtonDown()
    {
        // Pressing a toolbar button does the same first steps as a panel press: it sets
        // isMouseCtrlButton and calls FinishTextInput(true).
        Lab3D.isMouseCtrlButton = true;
        FinishTextInput(true);
    }

    //画布对象的按钮点击
    public void OnButtonMouseClick()
    {
        // Clearing the tool and turning off raycastTarget stops the paint panel from receiving
        // clicks. The bar and arrow are hidden and the main button is recoloured.
        strCreatType = "";
        gmePanelForDrawingBoard_Paint.GetComponent<Image>().raycastTarget = false;
        gmePanellSubButtons.SetActive(false);
        gmeImageArrow.SetActive(false);
        strMainButton = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14670);
        SetMainButtonColor();
        Lab3D.isHasPanelShowSelected = false;
    }

    public void OnButtonPenClick()
    {
        // Every tool handler follows the same steps: set the type key, enable raycasts, reset the
        // sub-buttons, then size and place the bar. The bar is 4 * 66 = 264 wide at y 32. The
        // arrow's x steps by 24 per tool: pen -96, line -72, arrow -48, rect -24, ellipse 0, text
        // 24.
        strCreatType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14512);
        gmePanelForDrawingBoard_Paint.GetComponent<Image>().raycastTarget = true;
        // Sub-button visibility is reset before the bar is shown and resized.
        SetPanelSubButtonsAllActiveTrue();

        gmePanellSubButtons.SetActive(true);
        gmeImageArrow.SetActive(true);
        gmePanellSubButtons.GetComponent<RectTransform>().sizeDelta = new Vector2(4 * 66, 20);

        gmePanellSubButtons.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 32);
        gmeImageArrow.GetComponent<RectTransform>().anchoredPosition = new Vector2(-96f, 15.46f);

        strMainButton = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14696);
        SetMainButtonColor();
        Lab3D.isHasPanelShowSelected = false;
    }
    
    //与其他相同也是打开和关闭panelSubButtonsAll
    public void OnButtonLineClick()
    {
        // The line tool uses arrow x -72.
        strCreatType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14522);
        gmePanelForDrawingBoard_Paint.GetComponent<Image>().raycastTarget = true;
        SetPanelSubButtonsAllActiveTrue();

        gmePanellSubButtons.SetActive(true);
        gmeImageArrow.SetActive(true);
        gmePanellSubButtons.GetComponent<RectTransform>().sizeDelta = new Vector2(4 * 66, 20);

        gmePanellSubButtons.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 32);
        gmeImageArrow.GetComponent<RectTransform>().anchoredPosition = new Vector2(-72f, 15.46f);

        strMainButton = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14718);
        SetMainButtonColor();
        Lab3D.isHasPanelShowSelected = false;
    }

    public void OnButtonArrowClick()
    {
        // The arrow tool uses arrow x -48.
        strCreatType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14534);
        gmePanelForDrawingBoard_Paint.GetComponent<Image>().raycastTarget = true;
        SetPanelSubButtonsAllActiveTrue();

        gmePanellSubButtons.SetActive(true);
        gmeImageArrow.SetActive(true);
        gmePanellSubButtons.GetComponent<RectTransform>().sizeDelta = new Vector2(4 * 66, 20);

        gmePanellSubButtons.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 32);
        gmeImageArrow.GetComponent<RectTransform>().anchoredPosition = new Vector2(-48f, 15.46f);

        strMainButton = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14742);
        SetMainButtonColor();
        Lab3D.isHasPanelShowSelected = false;
    }
    
    public void OnButtonRectClick()
    {
        // The rectangle tool uses arrow x -24.
        strCreatType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14548);
        gmePanelForDrawingBoard_Paint.GetComponent<Image>().raycastTarget = true;
        SetPanelSubButtonsAllActiveTrue();

        gmePanellSubButtons.SetActive(true);
        gmeImageArrow.SetActive(true);
        gmePanellSubButtons.GetComponent<RectTransform>().sizeDelta = new Vector2(4 * 66, 20);

        gmePanellSubButtons.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 32);
        gmeImageArrow.GetComponent<RectTransform>().anchoredPosition = new Vector2(-24f, 15.46f);

        strMainButton = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14768);
        SetMainButtonColor();
        Lab3D.isHasPanelShowSelected = false;
    }

    public void OnButtonEllipseClick()
    {
        // The ellipse tool uses arrow x 0.
        strCreatType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14560);
        gmePanelForDrawingBoard_Paint.GetComponent<Image>().raycastTarget = true;
        SetPanelSubButtonsAllActiveTrue();

        gmePanellSubButtons.SetActive(true);
        gmeImageArrow.SetActive(true);
        gmePanellSubButtons.GetComponent<RectTransform>().sizeDelta = new Vector2(4 * 66, 20);

        gmePanellSubButtons.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 32);
        gmeImageArrow.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 15.46f);

        strMainButton = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14792);
        SetMainButtonColor();
        Lab3D.isHasPanelShowSelected = false;
    }

    public void OnButtonTextClick()
    {
        // This key is the one the mouse-down and mouse-up handlers compare against to choose the
        // input-field path.
        strCreatType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(5554);
        gmePanelForDrawingBoard_Paint.GetComponent<Image>().raycastTarget = true;
        SetPanelSubButtonsAllActiveTrue();

        gmePanellSubButtons.SetActive(true);
        gmeImageArrow.SetActive(true);
        // The bar is narrower here, 220 instead of 264, and two of its children are hidden by name
        // below.
        gmePanellSubButtons.GetComponent<RectTransform>().sizeDelta = new Vector2(220, 20);

        gmePanellSubButtons.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 32);
        gmeImageArrow.GetComponent<RectTransform>().anchoredPosition = new Vector2(24, 15.46f);

        Lab3D.GetChildGameObjectByName(gmePanellSubButtons, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14822)).SetActive(false);
        Lab3D.GetChildGameObjectByName(gmePanellSubButtons, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14852)).SetActive(false);

        strMainButton = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14880);
        SetMainButtonColor();
        // Of the tool handlers, only this one sets isHasPanelShowSelected to true.
        Lab3D.isHasPanelShowSelected = true;
    }
}
