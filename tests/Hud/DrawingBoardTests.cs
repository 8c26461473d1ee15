using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using static vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il;

public class HudDrawingBoardTests
{
    static readonly Color Red = new Color(0.9f, 0.1f, 0.1f, 1f);

    /// <summary>The drawing board panel under the class HUD, with its tool, colour, size and line-type buttons.</summary>
    static PanelForDrawingBoard_S Board()
    {
        TestLab.Reset();
        var canvas = TestLab.UI("Canvas_Main");
        canvas.AddComponent<Canvas>();
        var board = TestLab.UI("PanelForDrawingBoard", canvas.transform).AddComponent<PanelForDrawingBoard_S>();
        HudScene.Wire(board);
        // With the paint panel at the origin, a drawing's position equals the mouse coordinates
        // each test sets.
        board.gmePanelForDrawingBoard_Paint.transform.localPosition = Vector3.zero;
        foreach (string name in new[] { "Button_ZhangKaiBuZhou", "Button_ShengChengBuZhou", "Button_Grab", "Button_PencilDraw",
            "Button_Curve", "Button_Electric", "Button_Grow", "Button_Eraser", "PanelLineTypeBtnGroup/Button_ShiXian",
            "PanelLineTypeBtnGroup/Button_XuXian", StringTable.Get(14948), StringTable.Get(14974), StringTable.Get(15000) })
        {
            TestLab.UI(name, board.transform).AddComponent<Button>();
        }
        string[] colours = { "White", "Red", "Yellow", "Blue", "Black", "Purple", "Cyan", "Green" };
        // Button numbers count from 1 into this list: Color2 picks Red and Color4 picks Blue. Red
        // is a custom value, so a match shows it came from this table.
        Color[] values = { Color.white, Red, Color.yellow, Color.blue, Color.black, new Color(0.5f, 0f, 0.5f, 1f), new Color(0f, 1f, 1f, 1f), Color.green };
        for (int i = 0; i < 8; i++)
        {
            TestLab.UI("PanelColorBtnGroup/ColorBtn" + colours[i], board.transform).AddComponent<Button>();
            TestLab.UI("PanelColNowGroup/PanelColorNow_" + colours[i], board.transform).AddComponent<Image>().color = values[i];
            // A third image per colour, under a table name 26 entries apart: 15026 for White up to
            // 15208 for Green.
            TestLab.UI(StringTable.Get(15026 + 26 * i), board.transform).AddComponent<Image>().color = values[i];
        }
        // the option bar's line-type entries, which the text tool hides
        TestLab.UI(KX0HrYNeb(14822), board.gmePanellSubButtons.transform);
        TestLab.UI(KX0HrYNeb(14852), board.gmePanellSubButtons.transform);
        // the text box prefab: an input field whose label is the child the board looks up
        board.gmeInputField = TestLab.UI("InputFieldPrefab");
        board.gmeInputField.AddComponent<InputField>();
        TestLab.Text(KX0HrYNeb(5554), board.gmeInputField.transform);
        board.gmeInputField.SetActive(false);
        // This tick runs the board's startup, which sets Instance and leaves the board hidden.
        PlayerLoop.Tick(0.02f);
        return board;
    }

    [Fact]
    public void TheBoardOpensFromTheHudPlacesATextBoxInTheChosenColourAndSizeAndDeleteClearsIt()
    {
        PanelForDrawingBoard_S board = Board();
        Assert.Same(board, PanelForDrawingBoard_S.Instance);
        Assert.False(board.gameObject.activeSelf);

        board.OnClick_CanvasMain();
        Assert.True(board.gameObject.activeSelf);
        Assert.True(board.gmePanelForDrawingBoard_Paint.activeSelf);

        board.OnButtonColor2Click();
        // Size 3 gives a line width of 9 and a label font size of 32. Size 2 gives a width of 5.
        board.OnButtonSize3Click();
        board.OnButtonTextClick();
        Assert.True(board.gmePanellSubButtons.activeSelf);
        Assert.True(board.gmePanelForDrawingBoard_Paint.GetComponent<Image>().raycastTarget);

        Lab3D.mouseX = 320f;
        Lab3D.mouseY = 240f;
        board.OnPanelForDrawingBoardMouseDown();
        TestLab.Run(0.2f);
        board.OnPanelForDrawingBoardMouseUp();

        var drawing = Assert.Single(board.drawObjs);
        Assert.Equal(Red, drawing.col);
        Assert.Equal(9f, drawing.fWidth);
        Assert.Equal(KX0HrYNeb(14608), drawing.strLineType);
        Text label = drawing.gmeParent.GetComponentInChildren<Text>();
        Assert.Equal(Red, label.color);
        Assert.Equal(32, label.fontSize);
        Assert.Equal(new Vector3(320f, 240f, 0f), drawing.gmeParent.transform.GetChild(0).position);
        // Placing a text box hides the option bar again.
        Assert.False(board.gmePanellSubButtons.activeSelf);

        board.OnButtonDeleteClick();
        Assert.Empty(board.drawObjs);
        // Checked with == so that Unity's equality counts a destroyed object as null, which
        // Assert.Null would not do.
        Assert.True(drawing.gmeParent == null);

        board.OnClick_CanvasMain();
        Assert.False(board.gameObject.activeSelf);
        // Closing the board also clears isHasPanelShowSelected.
        Assert.False(Lab3D.isHasPanelShowSelected);
    }

    /// <summary>The pointer leaves the paint panel and enters it again with the chosen tool.</summary>
    static void Enter(PanelForDrawingBoard_S board)
    {
        board.OnPanelForDrawingBoard_Paint_Exit();
        board.OnPanelForDrawingBoard_Paint_Enter();
    }

    /// <summary>A press at the first point, the pointer through the others one frame each, and the release.</summary>
    static void Stroke(PanelForDrawingBoard_S board, params Vector2[] points)
    {
        Lab3D.mouseX = points[0].x;
        Lab3D.mouseY = points[0].y;
        board.OnPanelForDrawingBoardMouseDown();
        // The loop includes the first point, so the press point gets a frame of its own.
        foreach (Vector2 p in points)
        {
            Lab3D.mouseX = p.x;
            Lab3D.mouseY = p.y;
            PlayerLoop.Tick(0.02f);
        }
        board.OnPanelForDrawingBoardMouseUp();
    }

    [Fact]
    public void AStrokeADashedLineAndATextAreDrawnTheLastIsUndoneAndAClearIsUndoneWhole()
    {
        PanelForDrawingBoard_S board = Board();
        board.OnClick_CanvasMain();
        board.OnButtonPenClick();
        Enter(board);
        Stroke(board, new Vector2(100f, 100f), new Vector2(130f, 100f), new Vector2(160f, 120f), new Vector2(190f, 150f));
        // a dot at each of the 4 points and a piece between each pair; the pen image follows the pointer
        Assert.Equal(7, board.drawObjs[0].gmeParent.transform.childCount);
        Assert.True(board.gmeImagePen.activeSelf);
        Assert.Equal(new Vector3(190f, 150f, 0f), board.gmeImagePen.transform.position);

        board.OnButtonTextClick();
        board.OnButtonSize3Click();
        Enter(board);
        Assert.True(board.gmeImageText.activeSelf);
        Stroke(board, new Vector2(300f, 300f));
        Assert.Equal(new Vector3(300f, 300f, 0f), board.gmeImageText.transform.position);
        board.drawObjs[1].gmeParent.GetComponentInChildren<InputField>().text = "NaCl";
        // The typed text is stored in strText only when this is called.
        board.OnButtonDown();
        Assert.Equal("NaCl", board.drawObjs[1].strText);

        board.OnButtonLineClick();
        board.OnButtonXuXianClick();
        Stroke(board, new Vector2(100f, 200f), new Vector2(300f, 200f));
        Assert.Equal(3, board.drawObjs.Count);
        Assert.Equal(1, board.drawObjs[2].gmeParent.transform.childCount);

        board.OnButtonUndoClick();
        Assert.Equal(2, board.drawObjs.Count);
        // Delete is recorded as one step: a single undo restores both drawings left before it, and
        // the dashed line undone earlier stays gone.
        board.OnButtonDeleteClick();
        Assert.Empty(board.drawObjs);
        board.OnButtonUndoClick();
        Assert.Equal(2, board.drawObjs.Count);
        Assert.Equal(7, board.drawObjs.Find(d => d.strType == KX0HrYNeb(14512)).gmeParent.transform.childCount);
        Assert.Equal("NaCl", board.drawObjs.Find(d => d.strType == KX0HrYNeb(5554)).gmeParent.GetComponentInChildren<InputField>().text);

        // the eraser pressed on the stroke removes it, and undo brings it back
        board.OnButtonRubberClick();
        Enter(board);
        Assert.True(board.gmeImageRubber.activeSelf);
        Lab3D.mouseX = 130f;
        Lab3D.mouseY = 100f;
        // A mouseState of 1 holds the button down across the ticks that follow.
        Lab3D.mouseState = 1;
        PlayerLoop.Tick(0.02f);
        PanelForDrawingBoard_S.DrawObject text = Assert.Single(board.drawObjs);
        board.OnButtonUndoClick();
        Assert.Equal(2, board.drawObjs.Count);
        // pressed inside the text box, away from its edges
        Lab3D.mouseX = text.rect.center.x;
        Lab3D.mouseY = text.rect.center.y;
        PlayerLoop.Tick(0.02f);
        Lab3D.mouseState = 0;
        // The stroke's type is what remains, so the press inside the box erased the text and not
        // the stroke.
        Assert.Equal(KX0HrYNeb(14512), Assert.Single(board.drawObjs).strType);

        // a stroke in the dashed type has no joint dots; the solid button is then tinted in the current colour
        board.OnButtonPenClick();
        Stroke(board, new Vector2(0f, 400f), new Vector2(200f, 400f));
        Assert.Equal(2, board.drawObjs[1].gmeParent.transform.childCount);
        board.OnButtonShiXianClick();
        // White, because no colour button was pressed in this test.
        Assert.Equal(Color.white, Lab3D.GetChildGameObjectByName(board.gameObject, "PanelLineTypeBtnGroup/Button_ShiXian").GetComponent<Button>().colors.normalColor);
        TestLab.NoErrors();
    }

    [Fact]
    public void EachPressWithAToolMakesANewNumberedDrawingInTheCurrentStyleAndUndoWithNothingRecordedChangesNothing()
    {
        PanelForDrawingBoard_S board = Board();
        board.OnClick_CanvasMain();
        board.OnButtonPenClick();
        board.OnButtonXuXianClick();
        board.OnButtonSize2Click();

        // Press and release with no mouse position set still make one drawing each.
        board.OnPanelForDrawingBoardMouseDown();
        board.OnPanelForDrawingBoardMouseUp();
        board.OnButtonColor4Click();
        board.OnPanelForDrawingBoardMouseDown();
        board.OnPanelForDrawingBoardMouseUp();

        Assert.Equal(2, board.drawObjs.Count);
        Assert.Equal(board.drawObjs[0].iNumber + 1, board.drawObjs[1].iNumber);
        Assert.Equal(KX0HrYNeb(14620), board.drawObjs[0].strLineType);
        // The line-type button's tint follows the colour chosen after it was pressed.
        Assert.Equal(Color.blue, Lab3D.GetChildGameObjectByName(board.gameObject, "PanelLineTypeBtnGroup/Button_XuXian").GetComponent<Button>().colors.normalColor);
        Assert.Equal(5f, board.drawObjs[0].fWidth);
        Assert.Equal(Color.white, board.drawObjs[0].col);
        Assert.Equal(Color.blue, board.drawObjs[1].col);

        // Both drawings remain, because these presses recorded nothing to undo.
        board.OnButtonUndoClick();
        Assert.Equal(2, board.drawObjs.Count);

        board.OnButtonMouseClick();
        board.OnPanelForDrawingBoardMouseDown();
        // With the pointer tool, a press adds no drawing.
        Assert.Equal(2, board.drawObjs.Count);
    }
}
