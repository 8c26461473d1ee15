/*
 * Drives the drawing board's tool overlays, text-box finishing and per-item shape data. Entering
 * the paint panel hides the system cursor and shows one overlay image, chosen by comparing
 * strCreatType against three strings; leaving restores the cursor and hides whichever overlay is
 * on. FinishTextInput acts only on the last entry of drawObjs: it discards an empty text box, or
 * freezes it, measures it and stores its corners and bounds in the local space of gmeForTrans's
 * parent. It can then append an AddText OperateRecorder to operateRecorders. DrawObject holds one
 * drawn item's geometry and style, and OperateRecorder pairs an operation name with a copied
 * DrawObject.
 */
using System.Collections.Generic; // 載入.Net泛型列表API
using UnityEngine;
using UnityEngine.UI; // 載入Unity UI API

/// <summary>  
/// 白板功能邏輯  
/// </summary>  
public partial class PanelForDrawingBoard_S : MonoBehaviour // 類別名稱必須和文件名稱一致，否則無腳本
{
    /// <summary>  
    /// 互動設備繪畫面板：進入  
    /// </summary>  
    public void OnPanelForDrawingBoard_Paint_Enter()
    {
        // If strCreatType matches none of the three cases, nothing happens and the cursor stays
        // visible; each matching case hides the cursor before showing its overlay.
        switch (strCreatType)
        {
            case var t when t == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14512):
                {
                    Cursor.visible = false; // 將游標可見性設置為隱藏
                    gmeImagePen.SetActive(true);
                    break;
                }
            case var t when t == StringTable.Get(14496):
                {
                    Cursor.visible = false;
                    gmeImageRubber.SetActive(true);
                    break;
                }
            case var t when t == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(5554):
                {
                    Cursor.visible = false;
                    gmeImageText.SetActive(true);
                    break;
                }
        }
    }
    /// <summary>  
    /// 互動設備繪畫面板：離開  
    /// </summary>  
    public void OnPanelForDrawingBoard_Paint_Exit()
    {
        // Each overlay is checked on its own, so this works whichever one Enter turned on, or
        // none.
        Cursor.visible = true; // 將游標可見性設置為顯示
        if (gmeImageRubber.activeSelf)
        {
            gmeImageRubber.SetActive(false);
        }
        if (gmeImagePen.activeSelf)
        {
            gmeImagePen.SetActive(false);
        }
        if (gmeImageText.activeSelf)
        {
            gmeImageText.SetActive(false);
        }
    }

    /// <summary>  
    /// 創建橢圓：創建橢圓點  
    /// </summary>  
    /// <param name="drawObj">繪畫物件</param>  
    /// <param name="iSegments">第幾個片段</param>  
    /// <param name="vctCenter">向量坐標：中心</param>  
    /// <param name="fradiusX">浮點數：X向量半徑</param>  
    /// <param name="fradiusY">浮點數：Y向量半徑</param>  
    void CreatEllipsePoints(DrawObject drawObj, int iSegments, Vector3 vctCenter, float fradiusX, float fradiusY)
    {
        // Both lists are reset so the new ellipse replaces any earlier points; penLengths is left
        // empty here.
        drawObj.penDots.Clear();
        drawObj.penLengths.Clear();

        float x = 0, y = 0, angle = 0; // 浮點數：X坐標，Y坐標，角度
        // Runs iSegments + 1 times so the last point lands at 360 degrees, repeating the first and
        // closing the outline. Example: iSegments 4, radii 2 and 1, centre (0,0) gives (0,1),
        // (2,0), (0,-1), (-2,0), (0,1).
        for (int i = 0; i < iSegments + 1; i++)
        {
            // 添加x，y坐標
            x = Mathf.Sin(Mathf.Deg2Rad * angle) * fradiusX + vctCenter.x;
            // Sine on X and cosine on Y start the outline at the top and move clockwise as the
            // angle grows.
            y = Mathf.Cos(Mathf.Deg2Rad * angle) * fradiusY + vctCenter.y;
            // penDots holds Vector2, so the z component is dropped when the Vector3 is converted.
            drawObj.penDots.Add(new Vector3(x, y, 0)); // 橢圓點緩存泛型列表：添加三維向量
            // With iSegments of 0 the float division gives infinity rather than an exception, and
            // only the single top point is added.
            angle += 360f / iSegments; // 角度：每個橢圓段
        }
    }

    /// <summary>  
    /// 按橡皮鍵  
    /// </summary>  
    public void OnImageRubberDown()
    {
        // Only raises the static flag on Lab3D; nothing in this class resets it.
        Lab3D.isMouseCtrlButton = true; // 滑鼠Ctrl鍵按下
    }

    /// <summary>  
    /// 完結文字輸入  
    /// </summary>  
    /// <param name="isNew"></param>  
    public void FinishTextInput(bool isNew = true)
    {
        if (drawObjs.Count > 0) // 若繪畫物件泛型列表數量大於0
        {
            // Only the most recent draw object is considered, and only when its strType equals the
            // same string that selects the text overlay in Enter.
            if (drawObjs[drawObjs.Count - 1].strType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(5554)) // 若繪畫物件泛型列表[繪畫物件泛型列表數量 - 1]的類型是文字
            {
                GameObject gmePanelTextInput = Lab3D.GetChildGameObjectByName(drawObjs[drawObjs.Count - 1].gmeParent, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14636)); // 遊戲物件：面板：文字輸入
                // Interactable serves as the still-editing marker: it is cleared first, so a
                // second call finds it false and does nothing.
                if (gmePanelTextInput.GetComponent<InputField>().interactable) // 若遊戲物件：輸入欄位.是否可互動
                {
                    gmePanelTextInput.GetComponent<InputField>().interactable = false; // 遊戲物件：輸入欄位.停止互動
                    if (gmePanelTextInput.GetComponent<InputField>().text == "") // 若遊戲物件：面板：文字輸入中的輸入欄位.文字屬性是空
                    {
                        // An empty box is destroyed at once and its entry removed, so no record is
                        // made and isCreated keeps its value.
                        DestroyImmediate(drawObjs[drawObjs.Count - 1].gmeParent); // 立即摧毀繪畫物件泛型列表[繪畫物件泛型列表數量 - 1]的父物件
                        drawObjs.RemoveAt(drawObjs.Count - 1); // 清除繪畫物件泛型列表[繪畫物件泛型列表數量 - 1]
                    }
                    else
                    {
                        GameObject gmeTextMesh = Lab3D.GetChildGameObjectByName(gmePanelTextInput, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(5554)); // 遊戲物件：文字網格
                        Text uitxtTextMeash = gmeTextMesh.GetComponent<Text>(); // ui文字：文字網格
                        uitxtTextMeash.text = gmePanelTextInput.GetComponent<InputField>().text; // ui文字：文字網格.正文 = 遊戲物件：輸入欄位.文字

                        // Preferred size is read after the text is assigned, so the panel below is
                        // resized to fit exactly this content.
                        float fTextWidth = uitxtTextMeash.preferredWidth; // 浮點數：文字寬度
                        float fTextHeight = uitxtTextMeash.preferredHeight; // 浮點數：文字高度

                        gmePanelTextInput.GetComponent<RectTransform>().sizeDelta = new Vector2(fTextWidth, fTextHeight); // 遊戲物件：面板：文字輸入.參照轉換.大小變化 = 新的二維向量(文字寬度, 文字高度)
                        // 添加文字緩存數組
                        drawObjs[drawObjs.Count - 1].strText = gmePanelTextInput.GetComponent<InputField>().text; // 繪畫物件泛型列表[繪畫物件泛型列表數量 - 1].字串文字 = 遊戲物件：面板：文字輸入：輸入欄位.文字
                        drawObjs[drawObjs.Count - 1].vct2Start = gmePanelTextInput.transform.position; // 繪畫物件泛型列表[繪畫物件泛型列表數量 - 1].起始二維向量 = 遊戲物件：面板：文字輸入.轉換.位置

                        // 添加繪畫板物件數據緩存數組
                        drawObjs[drawObjs.Count - 1].penDots.Clear(); // 繪畫物件泛型列表[繪畫物件泛型列表數量 - 1].筆點位泛型列表.清除
                        // Corners are stored clockwise from the panel position, taken as top-left:
                        // right by the width, then down by the height. UI sizes are multiplied by
                        // the paint panel's lossyScale to become world offsets; width 100, height
                        // 20, scale 0.01 gives offsets (0,0), (1,0), (1,-0.2), (0,-0.2).
                        drawObjs[drawObjs.Count - 1].penDots.Add(gmePanelTextInput.transform.position); // 繪畫物件泛型列表[繪畫物件泛型列表數量 - 1].筆點位泛型列表.添加(遊戲物件：面板：文字輸入.轉換.位置)
                        drawObjs[drawObjs.Count - 1].penDots.Add(gmePanelTextInput.transform.position + new Vector3(fTextWidth * gmePanelForDrawingBoard_Paint.transform.lossyScale.x, 0, 0)); // 繪畫物件泛型列表[繪畫物件泛型列表數量 - 1].筆點位泛型列表.添加(遊戲物件：面板：文字輸入.轉換.位置 + 新的三位向量(寬度 * 世界縮放.X坐標, 0, 0))
                        drawObjs[drawObjs.Count - 1].penDots.Add(gmePanelTextInput.transform.position + new Vector3(fTextWidth * gmePanelForDrawingBoard_Paint.transform.lossyScale.x, -fTextHeight * gmePanelForDrawingBoard_Paint.transform.lossyScale.y, 0)); // 繪畫物件泛型列表[繪畫物件泛型列表數量 - 1].筆點位泛型列表.添加(遊戲物件：面板：文字輸入.轉換.位置 + 新的三位向量(寬度 * 世界縮放.X坐標, -高度 * 世界縮放.Y坐標, 0))
                        drawObjs[drawObjs.Count - 1].penDots.Add(gmePanelTextInput.transform.position + new Vector3(0, -fTextHeight * gmePanelForDrawingBoard_Paint.transform.lossyScale.y, 0)); // 繪畫物件泛型列表[繪畫物件泛型列表數量 - 1].筆點位泛型列表.添加(遊戲物件：面板：文字輸入.轉換.位置 + 新的三位向量(0, -高度 * 世界縮放.Y坐標, 0))

                        // 添加繪畫板物件長度數據緩存數組
                        drawObjs[drawObjs.Count - 1].penLengths.Clear(); // 繪畫物件泛型列表[繪畫物件泛型列表數量 - 1].筆長度泛型列表.清除
                        // Every length is stored as zero for a text box.
                        drawObjs[drawObjs.Count - 1].penLengths.Add(0); // 繪畫物件泛型列表[繪畫物件泛型列表數量 - 1].筆長度泛型列表.添加(0)
                        drawObjs[drawObjs.Count - 1].penLengths.Add(0); // 繪畫物件泛型列表[繪畫物件泛型列表數量 - 1].筆長度泛型列表.添加(0)
                        drawObjs[drawObjs.Count - 1].penLengths.Add(0); // 繪畫物件泛型列表[繪畫物件泛型列表數量 - 1].筆長度泛型列表.添加(0)
                        drawObjs[drawObjs.Count - 1].penLengths.Add(0); // 繪畫物件泛型列表[繪畫物件泛型列表數量 - 1].筆長度泛型列表.添加(0)
                        drawObjs[drawObjs.Count - 1].penLengths.Add(0); // 繪畫物件泛型列表[繪畫物件泛型列表數量 - 1].筆長度泛型列表.添加(0)

                        // 添加矩形緩存數組
                        drawObjs[drawObjs.Count - 1].rect.xMin = gmePanelTextInput.transform.position.x; // 繪畫物件泛型列表[繪畫物件泛型列表數量 - 1].矩形.X座標最小值 = 遊戲物件：面板：文字輸入.轉換.位置.X座標
                        // The rect spans the same corners: xMin and yMax come from the top-left,
                        // xMax and yMin from the bottom-right.
                        drawObjs[drawObjs.Count - 1].rect.xMax = gmePanelTextInput.transform.position.x + fTextWidth * gmePanelForDrawingBoard_Paint.transform.lossyScale.x; // 繪畫物件泛型列表[繪畫物件泛型列表數量 - 1].矩形.X座標最大值 = 遊戲物件：面板：文字輸入.轉換.位置.X座標 + 寬度 * 遊戲物件：面板：互動設備繪畫.轉換.世界縮放.X坐標
                        drawObjs[drawObjs.Count - 1].rect.yMin = gmePanelTextInput.transform.position.y - fTextHeight * gmePanelForDrawingBoard_Paint.transform.lossyScale.y; // 繪畫物件泛型列表[繪畫物件泛型列表數量 - 1].矩形.Y座標最小值 = 遊戲物件：面板：文字輸入.轉換.位置.Y座標 - 高度 * 遊戲物件：面板：互動設備繪畫.轉換.世界縮放.Y坐標
                        drawObjs[drawObjs.Count - 1].rect.yMax = gmePanelTextInput.transform.position.y; // 繪畫物件泛型列表[繪畫物件泛型列表數量 - 1].矩形.Y座標最大值 = 遊戲物件：面板：文字輸入.轉換.位置.Y座標

                        // 將世界坐標轉換為局部坐標
                        for (int i = 0; i < drawObjs[drawObjs.Count - 1].penDots.Count; i++) // 遍歷繪畫物件泛型列表[繪畫物件泛型列表數量 - 1]的筆點位
                        {
                            // Setting gmeForTrans to a world position and reading localPosition
                            // back converts the point into the local space of gmeForTrans's
                            // parent; all stored geometry goes through this so it shares one
                            // space.
                            gmeForTrans.transform.position = drawObjs[drawObjs.Count - 1].penDots[i];
                            drawObjs[drawObjs.Count - 1].penDots[i] = gmeForTrans.transform.localPosition;
                        }
                        gmeForTrans.transform.position = drawObjs[drawObjs.Count - 1].vct2Start;
                        drawObjs[drawObjs.Count - 1].vct2Start = gmeForTrans.transform.localPosition;
                        // vct2End is not set in this method, so whatever value the entry already
                        // held is converted as well.
                        gmeForTrans.transform.position = drawObjs[drawObjs.Count - 1].vct2End;
                        drawObjs[drawObjs.Count - 1].vct2End = gmeForTrans.transform.localPosition;
                        // Bottom-left and top-right are converted as pairs so each min stays
                        // matched with its max.
                        gmeForTrans.transform.position = new Vector2(drawObjs[drawObjs.Count - 1].rect.xMin, drawObjs[drawObjs.Count - 1].rect.yMin);
                        drawObjs[drawObjs.Count - 1].rect.xMin = gmeForTrans.transform.localPosition.x; // 繪畫物件泛型列表[繪畫物件泛型列表數量 - 1].矩形.X座標最小值 = 局部位置.X座標
                        drawObjs[drawObjs.Count - 1].rect.yMin = gmeForTrans.transform.localPosition.y; // 繪畫物件泛型列表[繪畫物件泛型列表數量 - 1].矩形.Y座標最小值 = 局部位置.Y座標
                        gmeForTrans.transform.position = new Vector2(drawObjs[drawObjs.Count - 1].rect.xMax, drawObjs[drawObjs.Count - 1].rect.yMax);
                        drawObjs[drawObjs.Count - 1].rect.xMax = gmeForTrans.transform.localPosition.x; // 繪畫物件泛型列表[繪畫物件泛型列表數量 - 1].矩形.X座標最大值 = 局部位置.X座標
                        drawObjs[drawObjs.Count - 1].rect.yMax = gmeForTrans.transform.localPosition.y; // 繪畫物件泛型列表[繪畫物件泛型列表數量 - 1].矩形.Y座標最大值 = 局部位置.Y座標

                        // 添加操作記錄器泛型列表數據：繪畫物件，也就是運作結果記錄
                        if (isNew)
                        {
                            OperateRecorder recordAddText = new OperateRecorder(); // 操作記錄器：添加文字
                            recordAddText.strType = "AddText"; // 操作類型：記錄添加文字
                            // Copy rebuilds the point list, so later changes to the live entry's
                            // points leave the record unchanged; gmeParent is shared by reference.
                            recordAddText.drawObj.Copy(drawObjs[drawObjs.Count - 1]); // 操作記錄中的繪畫物件：複製 繪畫物件泛型列表[繪畫物件泛型列表數量 - 1]
                            operateRecorders.Add(recordAddText); // 操作記錄器泛型列表：添加操作記錄器
                        }
                        // Reached only on the non-empty path, after the box has been frozen and
                        // stored.
                        isCreated = false; // 被創建標誌為否
                    }
                }
            }
        }
    }

    /// <summary>
    /// One drawn item: its kind, points with matching segment lengths, endpoints, bounding rect,
    /// colour, width and the scene object holding it; Serializable lets Unity serialize it and show
    /// it in the Inspector.
    /// </summary>
    [System.Serializable] // 將該類別也顯示在面板上
                          /// <summary>  
                          /// 繪畫物件  
                          /// </summary>  
    public class DrawObject
    {
        public string strType; // 字串類型
        public string strLineType; // 字串線類型
        public int iNumber; // 創建物件的編號
        public string strText; // 字串文字
        public List<Vector2> penDots = new List<Vector2>(); // 筆點位二維向量泛型列表
        public List<float> penLengths = new List<float>(); // 筆長度浮點數泛型列表
        public float fLengthAll; // 總折線長度
        public Vector2 vct2Start; // 起始二維向量
        public Vector2 vct2End; // 結束二維向量
        public Rect rect; // 矩形
        public Color col; // 顏色
        public float fWidth; // 厚度
        public GameObject gmeParent; // 物件：保存父物件

        /// <summary>  
        /// 拷貝  
        /// </summary>  
        /// <param name="from"></param>  
        public void Copy(DrawObject from)
        {
            strType = from.strType; // 繪畫物件：字符串類型：物件類型
            strLineType = from.strLineType; // 繪畫物件：字符串：字符串線型 = 函數變數中的字符串線型
            iNumber = from.iNumber; // 繪畫物件：整數數字：整數編號 = 函數變數中的整數數字
            strText = from.strText; // 繪畫物件：字符串文字：文字
            penDots.Clear(); // 繪畫物件：二維向量泛型列表：筆的點位列表：清除
            for (int i = 0; i < from.penDots.Count; i++) // 遍歷函數變數的二維向量泛型列表
            {
                penDots.Add(new Vector2(from.penDots[i].x, from.penDots[i].y)); // 繪畫物件：二維向量泛型列表：筆的點位列表：添加 新的二維向量泛型列表(函數變數的二維向量泛型列表[索引].X坐標, 函數變數的二維向量泛型列表[索引].Y坐標)
                // penLengths is appended to rather than cleared, and read by penDots index, so
                // from.penLengths needs at least as many entries as from.penDots or an
                // ArgumentOutOfRangeException is thrown; extra lengths are not copied.
                penLengths.Add(from.penLengths[i]); // 繪畫物件：浮點數泛型列表：筆的長度列表：添加 函數變數的浮點數泛型列表中的元素
            }
            vct2Start = from.vct2Start; // 繪畫物件：始點二維向量：始二維向量 = 函數變數中的始二維向量
            vct2End = from.vct2End; // 繪畫物件：結束二維向量：結束二維向量 = 函數變數中的結束二維向量
            rect = from.rect; // 繪畫物件：矩形：矩形 = 函數變數中的矩形
            col = from.col; // 繪畫物件：顏色：顏色 = 函數變數中的顏色
            fWidth = from.fWidth; // 繪畫物件：浮點數寬度：浮點數寬度 = 函數變數中的浮點數
            // Only the reference is copied, so source and copy point at the same scene object.
            gmeParent = from.gmeParent; // 繪畫物件：遊戲物件：父物件 = 函數變數中的父物件
        }
    }

    /// <summary>  
    /// 操作記錄器  
    /// </summary>  
    public class OperateRecorder//操作記錄器
    {
        public string strType;//操作類型
        public bool isClear;//清除
        /// <summary>
        /// Created up front so callers can Copy into it straight away, as FinishTextInput does.
        /// </summary>
        public DrawObject drawObj = new DrawObject();//繪畫物件
    }
}
