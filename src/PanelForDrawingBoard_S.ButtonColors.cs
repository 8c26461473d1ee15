/*
 * Keeps the drawing panel's button tints in step with its selection state. SetColorButtonColor
 * marks the chosen colour button from iColButtonIndex and copies the matching swatch's Image
 * colour into colNow. It then refreshes the size, line-type and main button groups, and the
 * line-type and main groups paint their selected button with colNow. The line-type click handlers
 * set strLineType and refresh only that group. Each refresh reads a button's ColorBlock, edits
 * that copy and writes it back, because ColorBlock is a struct and edits to the copy alone would
 * not reach the Button.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class PanelForDrawingBoard_S : MonoBehaviour
{
    /// <summary>
    /// Resets all eight colour buttons to one dark grey, then lightens the one picked by
    /// iColButtonIndex. For example, index 3 lightens ColorBtnYellow and sets colNow to the Image
    /// colour of PanelColNowGroup/PanelColorNow_Yellow. An index outside 1 to 8 leaves every button
    /// dark and colNow unchanged.
    /// </summary>
    private void SetColorButtonColor()
    {
        // These are copies of each ColorBlock, so nothing changes on screen until they are
        // assigned back further down.
        ColorBlock c_1 = Lab3D.GetChildGameObjectByName(this.gameObject, "PanelColorBtnGroup/ColorBtnWhite").GetComponent<Button>().colors;
        ColorBlock c_2 = Lab3D.GetChildGameObjectByName(this.gameObject, "PanelColorBtnGroup/ColorBtnRed").GetComponent<Button>().colors;
        ColorBlock c_3 = Lab3D.GetChildGameObjectByName(this.gameObject, "PanelColorBtnGroup/ColorBtnYellow").GetComponent<Button>().colors;
        ColorBlock c_4 = Lab3D.GetChildGameObjectByName(this.gameObject, "PanelColorBtnGroup/ColorBtnBlue").GetComponent<Button>().colors;
        ColorBlock c_5 = Lab3D.GetChildGameObjectByName(this.gameObject, "PanelColorBtnGroup/ColorBtnBlack").GetComponent<Button>().colors;
        ColorBlock c_6 = Lab3D.GetChildGameObjectByName(this.gameObject, "PanelColorBtnGroup/ColorBtnPurple").GetComponent<Button>().colors;
        ColorBlock c_7 = Lab3D.GetChildGameObjectByName(this.gameObject, "PanelColorBtnGroup/ColorBtnCyan").GetComponent<Button>().colors;
        ColorBlock c_8 = Lab3D.GetChildGameObjectByName(this.gameObject, "PanelColorBtnGroup/ColorBtnGreen").GetComponent<Button>().colors;
        // A three-component Color has alpha 1. Every button starts from this unselected shade, so
        // the previous selection's highlight is cleared before the new one is set.
        c_1.normalColor = new Color(0.11764706f, 0.11764706f, 0.11764706f);
        c_2.normalColor = new Color(0.11764706f, 0.11764706f, 0.11764706f);
        c_3.normalColor = new Color(0.11764706f, 0.11764706f, 0.11764706f);
        c_4.normalColor = new Color(0.11764706f, 0.11764706f, 0.11764706f);
        c_5.normalColor = new Color(0.11764706f, 0.11764706f, 0.11764706f);
        c_6.normalColor = new Color(0.11764706f, 0.11764706f, 0.11764706f);
        c_7.normalColor = new Color(0.11764706f, 0.11764706f, 0.11764706f);
        c_8.normalColor = new Color(0.11764706f, 0.11764706f, 0.11764706f);
        // Only normalColor is lightened, to 0.4 grey. colNow is read from the swatch Image rather
        // than from the button, so the two can differ if the scene sets them differently.
        switch (iColButtonIndex)
        {
            case 1:
                c_1.normalColor = new Color(0.4f, 0.4f, 0.4f);
                colNow = Lab3D.GetChildGameObjectByName(this.gameObject, "PanelColNowGroup/PanelColorNow_White").GetComponent<Image>().color;
                break;
            case 2:
                c_2.normalColor = new Color(0.4f, 0.4f, 0.4f);
                colNow = Lab3D.GetChildGameObjectByName(this.gameObject, "PanelColNowGroup/PanelColorNow_Red").GetComponent<Image>().color;
                break;
            case 3:
                c_3.normalColor = new Color(0.4f, 0.4f, 0.4f);
                colNow = Lab3D.GetChildGameObjectByName(this.gameObject, "PanelColNowGroup/PanelColorNow_Yellow").GetComponent<Image>().color;
                break;
            case 4:
                c_4.normalColor = new Color(0.4f, 0.4f, 0.4f);
                colNow = Lab3D.GetChildGameObjectByName(this.gameObject, "PanelColNowGroup/PanelColorNow_Blue").GetComponent<Image>().color;
                break;
            case 5:
                c_5.normalColor = new Color(0.4f, 0.4f, 0.4f);
                colNow = Lab3D.GetChildGameObjectByName(this.gameObject, "PanelColNowGroup/PanelColorNow_Black").GetComponent<Image>().color;
                break;
            case 6:
                c_6.normalColor = new Color(0.4f, 0.4f, 0.4f);
                colNow = Lab3D.GetChildGameObjectByName(this.gameObject, "PanelColNowGroup/PanelColorNow_Purple").GetComponent<Image>().color;
                break;
            case 7:
                c_7.normalColor = new Color(0.4f, 0.4f, 0.4f);
                colNow = Lab3D.GetChildGameObjectByName(this.gameObject, "PanelColNowGroup/PanelColorNow_Cyan").GetComponent<Image>().color;
                break;
            case 8:
                c_8.normalColor = new Color(0.4f, 0.4f, 0.4f);
                colNow = Lab3D.GetChildGameObjectByName(this.gameObject, "PanelColNowGroup/PanelColorNow_Green").GetComponent<Image>().color;
                break;
        }
        // Writing the edited copies back is what applies the new tints. Each child path is looked
        // up a second time here.
        Lab3D.GetChildGameObjectByName(this.gameObject, "PanelColorBtnGroup/ColorBtnWhite").GetComponent<Button>().colors = c_1;
        Lab3D.GetChildGameObjectByName(this.gameObject, "PanelColorBtnGroup/ColorBtnRed").GetComponent<Button>().colors = c_2;
        Lab3D.GetChildGameObjectByName(this.gameObject, "PanelColorBtnGroup/ColorBtnYellow").GetComponent<Button>().colors = c_3;
        Lab3D.GetChildGameObjectByName(this.gameObject, "PanelColorBtnGroup/ColorBtnBlue").GetComponent<Button>().colors = c_4;
        Lab3D.GetChildGameObjectByName(this.gameObject, "PanelColorBtnGroup/ColorBtnBlack").GetComponent<Button>().colors = c_5;
        Lab3D.GetChildGameObjectByName(this.gameObject, "PanelColorBtnGroup/ColorBtnPurple").GetComponent<Button>().colors = c_6;
        Lab3D.GetChildGameObjectByName(this.gameObject, "PanelColorBtnGroup/ColorBtnCyan").GetComponent<Button>().colors = c_7;
        Lab3D.GetChildGameObjectByName(this.gameObject, "PanelColorBtnGroup/ColorBtnGreen").GetComponent<Button>().colors = c_8;
        // These refreshes run after colNow is updated because the line-type and main groups paint
        // their selected button with colNow. Called earlier, they would show the previous colour.
        SetSizeButtonColor();
        SetLineTypeButtonColor();
        SetMainButtonColor();
    }

    /// <summary>
    /// Stores the value returned by KX0HrYNeb(14608), which is the same value
    /// SetLineTypeButtonColor tests to tint Button_ShiXian, then repaints only the line-type group
    /// with the current colNow.
    /// </summary>
    public void OnButtonShiXianClick()
    {
        strLineType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14608);
        SetLineTypeButtonColor();
    }
    /// <summary>
    /// Stores the value returned by KX0HrYNeb(14620), which SetLineTypeButtonColor tests to tint
    /// Button_XuXian, then repaints only the line-type group.
    /// </summary>
    public void OnButtonXuXianClick()
    {
        strLineType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14620);
        SetLineTypeButtonColor();
    }

    /// <summary>
    /// Tints the selected line-type button with the current colour and greys the other. Any value
    /// of strLineType other than the solid or dashed type leaves both normal colours as they were.
    /// </summary>
    private void SetLineTypeButtonColor()
    {
        ColorBlock c_1 = Lab3D.GetChildGameObjectByName(this.gameObject, "PanelLineTypeBtnGroup/Button_ShiXian").GetComponent<Button>().colors;
        ColorBlock c_2 = Lab3D.GetChildGameObjectByName(this.gameObject, "PanelLineTypeBtnGroup/Button_XuXian").GetComponent<Button>().colors;
        // Both branches compare against the same lookups the click handlers store. A handler and
        // this check must use matching keys for a button to be tinted.
        if (strLineType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14608))
        {
            c_1.normalColor = colNow;
            c_2.normalColor = new Color(0.5f, 0.5f, 0.5f);
        }
        else if (strLineType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14620))
        {
            c_2.normalColor = colNow;
            c_1.normalColor = new Color(0.5f, 0.5f, 0.5f);
        }
        // The hover colour follows colNow on both buttons whatever strLineType holds, including
        // values that match neither branch.
        c_1.highlightedColor = colNow;
        c_2.highlightedColor = colNow;
        Lab3D.GetChildGameObjectByName(this.gameObject, "PanelLineTypeBtnGroup/Button_ShiXian").GetComponent<Button>().colors = c_1;
        Lab3D.GetChildGameObjectByName(this.gameObject, "PanelLineTypeBtnGroup/Button_XuXian").GetComponent<Button>().colors = c_2;
    }

    /// <summary>
    /// Greys all eight main buttons at full alpha, then tints the one whose name equals
    /// strMainButton. Button_ZhangKaiBuZhou gets Lab3D.colorOrangeButton rather than colNow, so its
    /// selected look does not follow the chosen drawing colour. A name matching no case leaves all
    /// eight grey.
    /// </summary>
    private void SetMainButtonColor()
    {
        ColorBlock c_1 = Lab3D.GetChildGameObjectByName(this.gameObject, "Button_ZhangKaiBuZhou").GetComponent<Button>().colors;
        ColorBlock c_2 = Lab3D.GetChildGameObjectByName(this.gameObject, "Button_ShengChengBuZhou").GetComponent<Button>().colors;
        ColorBlock c_3 = Lab3D.GetChildGameObjectByName(this.gameObject, "Button_Grab").GetComponent<Button>().colors;
        ColorBlock c_4 = Lab3D.GetChildGameObjectByName(this.gameObject, "Button_PencilDraw").GetComponent<Button>().colors;
        ColorBlock c_5 = Lab3D.GetChildGameObjectByName(this.gameObject, "Button_Curve").GetComponent<Button>().colors;
        ColorBlock c_6 = Lab3D.GetChildGameObjectByName(this.gameObject, "Button_Electric").GetComponent<Button>().colors;
        ColorBlock c_7 = Lab3D.GetChildGameObjectByName(this.gameObject, "Button_Grow").GetComponent<Button>().colors;
        ColorBlock c_8 = Lab3D.GetChildGameObjectByName(this.gameObject, "Button_Eraser").GetComponent<Button>().colors;
        c_1.normalColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        c_2.normalColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        c_3.normalColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        c_4.normalColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        c_5.normalColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        c_6.normalColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        c_7.normalColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        c_8.normalColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        // strMainButton is matched against the same names used as child paths, so renaming a
        // button object means changing both the case label and the lookups.
        switch (strMainButton)
        {
            case "Button_ZhangKaiBuZhou":
                c_1.normalColor = Lab3D.colorOrangeButton;
                break;
            case "Button_ShengChengBuZhou":
                c_2.normalColor = colNow;
                break;
            case "Button_Grab":
                c_3.normalColor = colNow;
                break;
            case "Button_PencilDraw":
                c_4.normalColor = colNow;
                break;
            case "Button_Curve":
                c_5.normalColor = colNow;
                break;
            case "Button_Electric":
                c_6.normalColor = colNow;
                break;
            case "Button_Grow":
                c_7.normalColor = colNow;
                break;
            case "Button_Eraser":
                c_8.normalColor = colNow;
                break;
        }
        // Assigning back applies the tints. Only normalColor was edited, so the other ColorBlock
        // fields keep their previous values.
        Lab3D.GetChildGameObjectByName(this.gameObject, "Button_ZhangKaiBuZhou").GetComponent<Button>().colors = c_1;
        Lab3D.GetChildGameObjectByName(this.gameObject, "Button_ShengChengBuZhou").GetComponent<Button>().colors = c_2;
        Lab3D.GetChildGameObjectByName(this.gameObject, "Button_Grab").GetComponent<Button>().colors = c_3;
        Lab3D.GetChildGameObjectByName(this.gameObject, "Button_PencilDraw").GetComponent<Button>().colors = c_4;
        Lab3D.GetChildGameObjectByName(this.gameObject, "Button_Curve").GetComponent<Button>().colors = c_5;
        Lab3D.GetChildGameObjectByName(this.gameObject, "Button_Electric").GetComponent<Button>().colors = c_6;
        Lab3D.GetChildGameObjectByName(this.gameObject, "Button_Grow").GetComponent<Button>().colors = c_7;
        Lab3D.GetChildGameObjectByName(this.gameObject, "Button_Eraser").GetComponent<Button>().colors = c_8;
    }
}
