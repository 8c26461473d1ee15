/*
 * Handles the drawing board's toolbar buttons: eraser mode, undo, delete-all, stroke width and pen
 * colour. Delete-all and undo share the operateRecorders list, which is used as a stack. Delete
 * pushes one clear-flagged copy for each stroked object. Undo pops records from the end and
 * reverses them, restoring a run of clear-flagged records in one call. The width and colour
 * handlers only update fWidthNow, colNow and iColButtonIndex, then repaint the button tints.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

public partial class PanelForDrawingBoard_S : MonoBehaviour
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnButtonRubberClick()
	{
		// The mode string and main-button key are set before SetMainButtonColor runs, which reads
		// the new state.
		this.strCreatType = StringTable.Get(14496);
		// Turning on raycastTarget lets the paint panel receive pointer events while this mode is
		// active.
		this.gmePanelForDrawingBoard_Paint.GetComponent<Image>().raycastTarget = true;
		this.gmePanellSubButtons.SetActive(false);
		this.gmeImageArrow.SetActive(false);
		this.strMainButton = StringTable.Get(14904);
		this.SetMainButtonColor();
		// Unparenting and then reparenting makes the rubber image the last child of the paint
		// panel, so the UI draws it above the strokes.
		this.gmeImageRubber.transform.SetParent(null);
		this.gmeImageRubber.transform.SetParent(this.gmePanelForDrawingBoard_Paint.transform);
		Lab3D.isHasPanelShowSelected = false;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnButtonUndoClick()
	{
		// Starts true so that at least one record is popped when the list is not empty; an empty
		// list leaves everything as it is.
		bool isClearBatch = true;
		while (isClearBatch && this.operateRecorders.Count > 0)
		{
			isClearBatch = false;
			string strType = this.operateRecorders[this.operateRecorders.Count - 1].strType;
			if (strType == StringTable.Get(14660))
			{
				// The loop breaks right after Remove, so changing the list during the foreach does
				// not cause an exception.
				foreach (PanelForDrawingBoard_S.DrawObject drawObject in this.drawObjs)
				{
					if (drawObject.iNumber == this.operateRecorders[this.operateRecorders.Count - 1].drawObj.iNumber)
					{
						UnityEngine.Object.DestroyImmediate(drawObject.gmeParent);
						this.drawObjs.Remove(drawObject);
						break;
					}
				}
			}
			else if (strType != StringTable.Get(14932) && strType == StringTable.Get(14578))
			{
				PanelForDrawingBoard_S.DrawObject drawObject = new PanelForDrawingBoard_S.DrawObject();
				drawObject.Copy(this.operateRecorders[this.operateRecorders.Count - 1].drawObj);
				this.drawObjs.Add(drawObject);
				this.ReFresh(drawObject);
				// Keeps looping while the next record down is also clear-flagged. For example, a
				// delete that recorded three objects is fully restored by a single undo.
				if (this.operateRecorders.Count >= 2 && this.operateRecorders[this.operateRecorders.Count - 1].isClear && this.operateRecorders[this.operateRecorders.Count - 2].isClear)
				{
					isClearBatch = true;
				}
			}
			// Each pass pops exactly one record, whichever branch ran, so the loop always ends.
			this.operateRecorders.RemoveAt(this.operateRecorders.Count - 1);
		}
		this.gmePanellSubButtons.SetActive(false);
		this.gmeImageArrow.SetActive(false);
		Lab3D.isHasPanelShowSelected = false;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnButtonDeleteClick()
	{
		foreach (PanelForDrawingBoard_S.DrawObject drawObject in this.drawObjs)
		{
			// Objects with no pen lengths are destroyed without a record, so undo cannot bring
			// them back.
			if (drawObject.penLengths.Count > 0)
			{
				PanelForDrawingBoard_S.OperateRecorder operateRecorder = new PanelForDrawingBoard_S.OperateRecorder();
				operateRecorder.strType = StringTable.Get(14578);
				operateRecorder.isClear = true;
				operateRecorder.drawObj.Copy(drawObject);
				this.operateRecorders.Add(operateRecorder);
			}
			UnityEngine.Object.DestroyImmediate(drawObject.gmeParent);
		}
		// The list is cleared only after the loop, because removing items inside the foreach would
		// break the enumeration.
		this.drawObjs.Clear();
		this.gmePanellSubButtons.SetActive(false);
		this.gmeImageArrow.SetActive(false);
		Lab3D.isHasPanelShowSelected = false;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetPanelSubButtonsAllActiveTrue()
	{
		// Enumerating a Transform visits only its direct children, not deeper descendants.
		foreach (Transform tranSubButton in this.gmePanellSubButtons.transform)
		{
			tranSubButton.gameObject.SetActive(true);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnButtonSize1Click()
	{
		// Widths are multiples of fWidthXiShu (1, 2.5 and 4.5), and SetSizeButtonColor maps them
		// back to a button using the 2 and 4 thresholds.
		this.fWidthNow = 1f * this.fWidthXiShu;
		this.SetSizeButtonColor();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnButtonSize2Click()
	{
		this.fWidthNow = 2.5f * this.fWidthXiShu;
		this.SetSizeButtonColor();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnButtonSize3Click()
	{
		this.fWidthNow = 4.5f * this.fWidthXiShu;
		this.SetSizeButtonColor();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void SetSizeButtonColor()
	{
		// ColorBlock is a struct, so these are copies; they are written back to the buttons at the
		// end of the method.
		ColorBlock cbSize1 = Lab3D.GetChildGameObjectByName(base.gameObject, StringTable.Get(14948)).GetComponent<Button>().colors;
		ColorBlock cbSize2 = Lab3D.GetChildGameObjectByName(base.gameObject, StringTable.Get(14974)).GetComponent<Button>().colors;
		ColorBlock cbSize3 = Lab3D.GetChildGameObjectByName(base.gameObject, StringTable.Get(15000)).GetComponent<Button>().colors;
		// Example: with fWidthXiShu = 2, size 2 gives 5; 5 > 4 but not > 8, so the second button
		// takes colNow.
		if (this.fWidthNow > 2f * this.fWidthXiShu)
		{
			if (this.fWidthNow > 4f * this.fWidthXiShu)
			{
				cbSize3.normalColor = this.colNow;
				// Unselected buttons get a plain mid-grey normal colour.
				cbSize1.normalColor = new Color(0.5f, 0.5f, 0.5f);
				cbSize2.normalColor = new Color(0.5f, 0.5f, 0.5f);
			}
			else
			{
				cbSize2.normalColor = this.colNow;
				cbSize1.normalColor = new Color(0.5f, 0.5f, 0.5f);
				cbSize3.normalColor = new Color(0.5f, 0.5f, 0.5f);
			}
		}
		else
		{
			cbSize1.normalColor = this.colNow;
			cbSize2.normalColor = new Color(0.5f, 0.5f, 0.5f);
			cbSize3.normalColor = new Color(0.5f, 0.5f, 0.5f);
		}
		// Every size button highlights in the current pen colour, whether it is selected or not.
		cbSize1.highlightedColor = this.colNow;
		cbSize2.highlightedColor = this.colNow;
		cbSize3.highlightedColor = this.colNow;
		Lab3D.GetChildGameObjectByName(base.gameObject, StringTable.Get(14948)).GetComponent<Button>().colors = cbSize1;
		Lab3D.GetChildGameObjectByName(base.gameObject, StringTable.Get(14974)).GetComponent<Button>().colors = cbSize2;
		Lab3D.GetChildGameObjectByName(base.gameObject, StringTable.Get(15000)).GetComponent<Button>().colors = cbSize3;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnButtonColor1Click()
	{
		// Each colour handler records which swatch was chosen and copies that swatch image's own
		// colour as the pen colour.
		this.iColButtonIndex = 1;
		this.colNow = Lab3D.GetChildGameObjectByName(base.gameObject, StringTable.Get(15026)).GetComponent<Image>().color;
		this.SetColorButtonColor();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnButtonColor2Click()
	{
		this.iColButtonIndex = 2;
		this.colNow = Lab3D.GetChildGameObjectByName(base.gameObject, StringTable.Get(15052)).GetComponent<Image>().color;
		this.SetColorButtonColor();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnButtonColor3Click()
	{
		this.iColButtonIndex = 3;
		this.colNow = Lab3D.GetChildGameObjectByName(base.gameObject, StringTable.Get(15078)).GetComponent<Image>().color;
		this.SetColorButtonColor();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnButtonColor4Click()
	{
		this.iColButtonIndex = 4;
		this.colNow = Lab3D.GetChildGameObjectByName(base.gameObject, StringTable.Get(15104)).GetComponent<Image>().color;
		this.SetColorButtonColor();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnButtonColor5Click()
	{
		this.iColButtonIndex = 5;
		this.colNow = Lab3D.GetChildGameObjectByName(base.gameObject, StringTable.Get(15130)).GetComponent<Image>().color;
		this.SetColorButtonColor();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnButtonColor6Click()
	{
		this.iColButtonIndex = 6;
		this.colNow = Lab3D.GetChildGameObjectByName(base.gameObject, StringTable.Get(15156)).GetComponent<Image>().color;
		this.SetColorButtonColor();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnButtonColor7Click()
	{
		this.iColButtonIndex = 7;
		this.colNow = Lab3D.GetChildGameObjectByName(base.gameObject, StringTable.Get(15182)).GetComponent<Image>().color;
		this.SetColorButtonColor();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnButtonColor8Click()
	{
		this.iColButtonIndex = 8;
		this.colNow = Lab3D.GetChildGameObjectByName(base.gameObject, StringTable.Get(15208)).GetComponent<Image>().color;
		this.SetColorButtonColor();
	}
}
