/*
 * One row of a reagent table. Start looks up the panel named "Panel_YuanPeiFang_AddChemical" and
 * caches its _PanelAddChemical_S, which must happen before OnPointDown runs. When the row is
 * pressed, it clears the highlight on the row stored in that script's shared currentLine and
 * highlights its own four buttons. It then writes its text into the add panel, records itself as
 * currentLine, and shows and places the input sub-panels chosen by the reagent name in gmeText3.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// PanelDataTableLine上挂载的脚本
/// PointDown，显示对应的PanelAdd
/// PointExit，还原颜色
/// </summary>
public class PanelTableLine_S : MonoBehaviour
{
    _PanelAddChemical_S scriptPanelAddChemical_S;
    public GameObject gmeButton1, gmeButton2, gmeButton3, gmeButton4;
    public GameObject gmeText1, gmeText2, gmeText3, gmeText4;

    //父对象
    public GameObject gmePanelAddChemical;

    void Start()
    {
        // Found by exact name in the scene, so this replaces any reference assigned in the
        // Inspector.
        gmePanelAddChemical = GameObject.Find("Panel_YuanPeiFang_AddChemical");

        //不加这一行，移动父对象时，还有也会移动本身，使得切换试剂时，发生位移
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0);

        scriptPanelAddChemical_S = gmePanelAddChemical.GetComponent<_PanelAddChemical_S>();

    }

    void Update()
    {
    }

    /// <summary>
    /// 显示对应的panelAdd
    /// </summary>
    public void OnPointDown()
    {
        //为当前table_line赋值
        if (scriptPanelAddChemical_S.currentLine != null)
        {
            // Restores the previous row to white before this row is highlighted. If this row was
            // already current, it is reset here and highlighted again below.
            scriptPanelAddChemical_S.currentLine.GetComponent<PanelTableLine_S>().OnPointExit();
        }

        //点击本控件时，控件对应的按钮变色
        gmeButton1.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
        gmeButton2.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
        gmeButton3.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
        gmeButton4.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;

        //panelAdd中显示Text_Add
        scriptPanelAddChemical_S.gmeTextToAdd.GetComponent<Text>().text = gmeText1.GetComponent<Text>().text + "     " + gmeText3.GetComponent<Text>().text;

        // Stored so the next press on any row can reset this row's colors.
        scriptPanelAddChemical_S.currentLine = this.gameObject;

        //panelAdd显示数据判断部分（panelAdd根据不同试剂而改变显示界面）
        if (gmeText3.GetComponent<Text>().text == "NaCl" || gmeText3.GetComponent<Text>().text == "二水草酸" || gmeText3.GetComponent<Text>().text == "AgNO3")
        {
            scriptPanelAddChemical_S.gmePanelZhiLiangAdd.SetActive(true);
            scriptPanelAddChemical_S.gmePanelMolAdd.SetActive(true);
            scriptPanelAddChemical_S.gmePanelTiJiAdd.SetActive(false);

            scriptPanelAddChemical_S.gmePanelZhiLiangFenShuAdd.SetActive(false);

            scriptPanelAddChemical_S.gmePanelMolNongDuAdd.SetActive(false);

            scriptPanelAddChemical_S.gmePanelZhiLiangAdd.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -218);

            scriptPanelAddChemical_S.gmePanelMolAdd.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -256);
            return;
        }
        // Same as the previous group, plus the volume field placed a further 38 units down at
        // -294.
        if (gmeText3.GetComponent<Text>().text == "H2SO4" || gmeText3.GetComponent<Text>().text == "Fe2(SO4)3")
        {
            scriptPanelAddChemical_S.gmePanelZhiLiangAdd.SetActive(true);
            scriptPanelAddChemical_S.gmePanelMolAdd.SetActive(true);
            scriptPanelAddChemical_S.gmePanelTiJiAdd.SetActive(true);

            scriptPanelAddChemical_S.gmePanelZhiLiangFenShuAdd.SetActive(false);

            scriptPanelAddChemical_S.gmePanelMolNongDuAdd.SetActive(false);

            scriptPanelAddChemical_S.gmePanelZhiLiangAdd.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -218);

            scriptPanelAddChemical_S.gmePanelMolAdd.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -256);

            scriptPanelAddChemical_S.gmePanelTiJiAdd.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -294);
            return;
        }
        // Shows only the fraction and concentration fields. Reagent names that match no group
        // leave the sub-panels as the last row set them.
        if (gmeText3.GetComponent<Text>().text == "HCl" || gmeText3.GetComponent<Text>().text == "O2")
        {
            scriptPanelAddChemical_S.gmePanelZhiLiangAdd.SetActive(false);
            scriptPanelAddChemical_S.gmePanelMolAdd.SetActive(false);
            scriptPanelAddChemical_S.gmePanelTiJiAdd.SetActive(false);

            scriptPanelAddChemical_S.gmePanelZhiLiangFenShuAdd.SetActive(true);

            scriptPanelAddChemical_S.gmePanelMolNongDuAdd.SetActive(true);

            scriptPanelAddChemical_S.gmePanelZhiLiangFenShuAdd.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -231);

            scriptPanelAddChemical_S.gmePanelMolNongDuAdd.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -294);
        }
    }

    /// <summary>
    /// 指针离开时变颜色
    /// </summary>
    public void OnPointExit()
    {
        // Opaque white clears the orange highlight that OnPointDown set.
        gmeButton1.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        gmeButton2.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        gmeButton3.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        gmeButton4.GetComponent<Image>().color = new Color(1, 1, 1, 1);
    }

    /// <summary>
    /// 禁止摄像机转动，留给EventTrigger调用的方法
    /// </summary>
    public void NoMove()
    {
        // Sets the shared flag to true. Nothing in this class sets it back.
        Lab3D.isMouseCtrlButton = true;
    }
}
