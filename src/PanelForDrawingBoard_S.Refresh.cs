/*
 * Rebuilds the on-screen graphics of one DrawObject from its stored data: its dots, colour, width,
 * line style and shape type. ReFresh destroys any previous graphics root, creates a fresh root
 * under gmePanelForDrawingBoard_Paint, and fills it with copies of the prefab images
 * gmeImageBaseFull, gmeImageBaseHalf, gmeImageBaseDot and gmeImageBaseArrow, or gmeInputField for
 * text. Every line-based shape is built segment by segment between consecutive points in penDots,
 * and drawObj.penLengths and drawObj.fLengthAll are rebuilt along the way. The running total
 * fLengthAll carries the dash phase from one segment into the next, so segments must be processed
 * in point order.
 */
using UnityEngine;
using UnityEngine.UI;
using vJiGl01UUJfXfNWas3;

public partial class PanelForDrawingBoard_S : MonoBehaviour
{
	/// <summary>
	/// A null argument is allowed and does nothing. Otherwise the object's whole visual tree is
	/// replaced, so repeated calls do not stack graphics.
	/// </summary>
	private void ReFresh(PanelForDrawingBoard_S.DrawObject drawObj = null)
	{
		if (drawObj == null)
		{
			return;
		}
		// DestroyImmediate removes the old root and all its children at once, so the old and new
		// copies never exist together in the same frame.
		if (drawObj.gmeParent != null)
		{
			UnityEngine.Object.DestroyImmediate(drawObj.gmeParent);
		}
		// The type string chooses exactly one branch below. A type that matches none of them
		// leaves the object with no graphics root, because the old one has already been destroyed.
		string strType = drawObj.strType;
		if (strType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(14512))
		{
			// penLengths is reset to a leading 0 so that, after the loop, entry k holds the length
			// of the segment that ends at penDots[k]. The list then has the same count as penDots.
			drawObj.penLengths.Clear();
			drawObj.penLengths.Add(0f);
			drawObj.fLengthAll = 0f;
			// The new root sits at the panel origin with unit scale, so the penDots coordinates
			// can be used directly as local positions of the children.
			GameObject gmeFatherDrawingArea = new GameObject(DyyVDbaRvM1YfIq9il.KX0HrYNeb(14594) + drawObj.iNumber);
			gmeFatherDrawingArea.transform.SetParent(gmePanelForDrawingBoard_Paint.transform);
			gmeFatherDrawingArea.transform.localPosition = Vector3.zero;
			gmeFatherDrawingArea.transform.localScale = new Vector3(1f, 1f, 1f);
			drawObj.gmeParent = gmeFatherDrawingArea;
			// This start cap is placed at penDots[0] for every line style, so this branch needs at
			// least one point. Its diameter-like scale of 2 × fWidth matches the joint dots added
			// after each solid segment.
			GameObject gmeStartDot = UnityEngine.Object.Instantiate<GameObject>(gmeImageBaseDot, Vector3.zero, Quaternion.identity);
			gmeStartDot.transform.SetParent(drawObj.gmeParent.transform);
			gmeStartDot.transform.localPosition = drawObj.penDots[0];
			gmeStartDot.transform.localScale = new Vector3(2f * drawObj.fWidth, 2f * drawObj.fWidth, 1f);
			gmeStartDot.GetComponent<Image>().color = drawObj.col;
			gmeStartDot.SetActive(true);
			// Each segment is drawn as one stretched image centred on the midpoint of its two
			// points. Its x scale is the segment length, its y scale is fWidth, and it is rotated
			// to the direction of travel.
			for (int i = 1; i < drawObj.penDots.Count; i++)
			{
				Vector2 from = drawObj.penDots[i - 1];
				Vector2 to = drawObj.penDots[i];
				float length = Vector2.Distance(from, to);
				// The radian value is kept alongside the degree angle because the dashed branch
				// below needs Cos and Sin of it to offset pieces along the segment.
				float rad = Math3D.XYToRad(to.x - from.x, to.y - from.y);
				float angle = rad * Mathf.Rad2Deg;
				if (drawObj.strLineType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(14608))
				{
					GameObject gmeSegment = UnityEngine.Object.Instantiate<GameObject>(gmeImageBaseFull, Vector3.zero, Quaternion.identity);
					gmeSegment.transform.SetParent(drawObj.gmeParent.transform);
					gmeSegment.transform.localPosition = (from + to) / 2f;
					gmeSegment.GetComponent<Image>().color = drawObj.col;
					gmeSegment.SetActive(true);
					gmeSegment.transform.localScale = new Vector3(length, drawObj.fWidth, 1f);
					gmeSegment.transform.eulerAngles = new Vector3(0f, 0f, angle);
				}
				else if (drawObj.strLineType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(14620))
				{
					// Positions are measured in dash periods of fBrokenWithWidth along the whole
					// stroke so far. The code treats the first half of each period as drawn and
					// the second half as gap.
					float fromPos = drawObj.fLengthAll / fBrokenWithWidth;
					int fromIndex = (int)fromPos;
					float fromFrac = fromPos - fromIndex;
					float toPos = (drawObj.fLengthAll + length) / fBrokenWithWidth;
					int toIndex = (int)toPos;
					float toFrac = toPos - toIndex;
					// Segments shorter than one period are cut by hand with the full image,
					// because a tiled texture would not line up at that size. Longer segments fall
					// to the tiled-material path below.
					if (toPos - fromPos < 1f)
					{
						if (fromIndex == toIndex)
						{
							// The segment lies inside one period and ends in the drawn half, so
							// all of it is drawn. Example with period 10: fLengthAll 21 and length
							// 3 give fromPos 2.1 and toPos 2.4, so the whole segment is drawn.
							if (toFrac <= 0.5f)
							{
								GameObject gmeSegment = UnityEngine.Object.Instantiate<GameObject>(gmeImageBaseFull, Vector3.zero, Quaternion.identity);
								gmeSegment.transform.SetParent(drawObj.gmeParent.transform);
								gmeSegment.transform.localPosition = (from + to) / 2f;
								gmeSegment.GetComponent<Image>().color = drawObj.col;
								gmeSegment.SetActive(true);
								gmeSegment.transform.localScale = new Vector3(length, drawObj.fWidth, 1f);
								gmeSegment.transform.eulerAngles = new Vector3(0f, 0f, angle);
							}
							else if (fromFrac < 0.5f)
							{
								// The segment starts in the drawn half and ends in the gap, so
								// only the part up to the half-period mark is drawn. When the
								// start is also past half, no branch runs and nothing is drawn.
								// Example: fLengthAll 25 and length 3 give fromFrac 0.5 and toFrac
								// 0.8, and nothing is created.
								GameObject gmeSegment = UnityEngine.Object.Instantiate<GameObject>(gmeImageBaseFull, Vector3.zero, Quaternion.identity);
								gmeSegment.transform.SetParent(drawObj.gmeParent.transform);
								// The piece's centre lies half of its drawn length,
								// fBrokenWithWidth × (0.5 − fromFrac) / 2, beyond `from` along the
								// segment direction. Example: period 10 and fromFrac 0.2 put the
								// centre 1.5 units past `from`.
								gmeSegment.transform.localPosition = new Vector3(from.x + fBrokenWithWidth * (0.5f - fromFrac) / 2f * Mathf.Cos(rad), from.y + fBrokenWithWidth * (0.5f - fromFrac) / 2f * Mathf.Sin(rad), 0f);
								gmeSegment.GetComponent<Image>().color = drawObj.col;
								gmeSegment.SetActive(true);
								// The scale converts the period fraction back into length.
								// Example: length 6, fromFrac 0.2 and toFrac 0.8 give 6 / 0.6 ×
								// 0.3 = 3, which equals 10 × (0.5 − 0.2).
								gmeSegment.transform.localScale = new Vector3(length / (toFrac - fromFrac) * (0.5f - fromFrac), drawObj.fWidth, 1f);
								gmeSegment.transform.eulerAngles = new Vector3(0f, 0f, angle);
							}
						}
						else
						{
							// The segment crosses into the next period, and only the part after
							// that boundary is drawn. Example: period 10, fLengthAll 27 and length
							// 5 give toFrac 0.2. The piece is 5 / (1 + 0.2 − 0.7) × 0.2 = 2 long
							// and centred 1 unit before `to`.
							GameObject gmeSegment = UnityEngine.Object.Instantiate<GameObject>(gmeImageBaseFull, Vector3.zero, Quaternion.identity);
							gmeSegment.transform.SetParent(drawObj.gmeParent.transform);
							gmeSegment.transform.localPosition = new Vector3(to.x - fBrokenWithWidth * toFrac / 2f * Mathf.Cos(rad), to.y - fBrokenWithWidth * toFrac / 2f * Mathf.Sin(rad), 0f);
							gmeSegment.GetComponent<Image>().color = drawObj.col;
							gmeSegment.SetActive(true);
							gmeSegment.transform.localScale = new Vector3(length / (1f + toFrac - fromFrac) * toFrac, drawObj.fWidth, 1f);
							gmeSegment.transform.eulerAngles = new Vector3(0f, 0f, angle);
						}
					}
					else
					{
						// Segments of one period or more use the half-patterned image, which is
						// tiled along its length instead of being cut into separate pieces.
						GameObject gmeDashedSegment = UnityEngine.Object.Instantiate<GameObject>(gmeImageBaseHalf, Vector3.zero, Quaternion.identity);
						gmeDashedSegment.transform.SetParent(drawObj.gmeParent.transform);
						gmeDashedSegment.transform.localPosition = (from + to) / 2f;
						gmeDashedSegment.GetComponent<Image>().color = drawObj.col;
						gmeDashedSegment.SetActive(true);
						gmeDashedSegment.transform.localScale = new Vector3(length + 0f, drawObj.fWidth, 1f);
						gmeDashedSegment.transform.eulerAngles = new Vector3(0f, 0f, angle);
						// A fresh Material copy is made per segment so that its own tiling and
						// offset do not change other images that share the prefab's material.
						Material material = new Material(gmeDashedSegment.GetComponent<Image>().material);
						// The tiling equals the segment length in periods. Example: length 35 with
						// period 10 gives a scale of 3.5.
						material.mainTextureScale = new Vector2(length / fBrokenWithWidth, 1f);
						// The offset is the fractional phase of the stroke so far, so the pattern
						// continues from the previous segment. Example: fLengthAll 27 with period
						// 10 gives an offset of 0.7.
						int whole = (int)(drawObj.fLengthAll / fBrokenWithWidth);
						float offset = drawObj.fLengthAll / fBrokenWithWidth - whole;
						material.mainTextureOffset = new Vector2(offset, 1f);
						gmeDashedSegment.GetComponent<Image>().material = material;
					}
				}
				// The length is recorded before fLengthAll grows, because the dashed calculations
				// above must read the total as it stood at the segment's start.
				drawObj.penLengths.Add(length);
				drawObj.fLengthAll += length;
				// Solid lines get a round dot at every joint to cover the gaps between rotated
				// rectangles. Dashed lines get none, so their gaps stay open.
				if (drawObj.strLineType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(14608))
				{
					GameObject gmeDot = UnityEngine.Object.Instantiate<GameObject>(gmeImageBaseDot, Vector3.zero, Quaternion.identity);
					gmeDot.transform.SetParent(drawObj.gmeParent.transform);
					gmeDot.transform.localPosition = to;
					gmeDot.transform.localScale = new Vector3(2f * drawObj.fWidth, 2f * drawObj.fWidth, 1f);
					gmeDot.GetComponent<Image>().color = drawObj.col;
					gmeDot.SetActive(true);
				}
			}
		}
		else if (strType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(14522))
		{
			// This branch draws the same segments as the first one but with no start or joint
			// dots. Dashed segments always use the tiled image here, whatever their length.
			drawObj.penLengths.Clear();
			drawObj.penLengths.Add(0f);
			drawObj.fLengthAll = 0f;
			GameObject gmeFatherDrawingArea = new GameObject(DyyVDbaRvM1YfIq9il.KX0HrYNeb(14594) + drawObj.iNumber);
			gmeFatherDrawingArea.transform.SetParent(gmePanelForDrawingBoard_Paint.transform);
			gmeFatherDrawingArea.transform.localPosition = Vector3.zero;
			gmeFatherDrawingArea.transform.localScale = new Vector3(1f, 1f, 1f);
			drawObj.gmeParent = gmeFatherDrawingArea;
			// The loop starts at index 1, so an empty or one-point list just leaves an empty root
			// with penLengths holding only its leading 0.
			for (int i = 1; i < drawObj.penDots.Count; i++)
			{
				Vector2 from = drawObj.penDots[i - 1];
				Vector2 to = drawObj.penDots[i];
				float length = Vector2.Distance(from, to);
				float angle = Math3D.XYToRad(to.x - from.x, to.y - from.y) * Mathf.Rad2Deg;
				if (drawObj.strLineType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(14608))
				{
					GameObject gmeSegment = UnityEngine.Object.Instantiate<GameObject>(gmeImageBaseFull, Vector3.zero, Quaternion.identity);
					gmeSegment.transform.SetParent(drawObj.gmeParent.transform);
					gmeSegment.transform.localPosition = (from + to) / 2f;
					gmeSegment.GetComponent<Image>().color = drawObj.col;
					gmeSegment.SetActive(true);
					gmeSegment.transform.localScale = new Vector3(length, drawObj.fWidth, 1f);
					gmeSegment.transform.eulerAngles = new Vector3(0f, 0f, angle);
				}
				else if (drawObj.strLineType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(14620))
				{
					GameObject gmeDashedSegment = UnityEngine.Object.Instantiate<GameObject>(gmeImageBaseHalf, Vector3.zero, Quaternion.identity);
					gmeDashedSegment.transform.SetParent(drawObj.gmeParent.transform);
					gmeDashedSegment.transform.localPosition = (from + to) / 2f;
					gmeDashedSegment.GetComponent<Image>().color = drawObj.col;
					gmeDashedSegment.SetActive(true);
					gmeDashedSegment.transform.localScale = new Vector3(length + 0f, drawObj.fWidth, 1f);
					gmeDashedSegment.transform.eulerAngles = new Vector3(0f, 0f, angle);
					Material material = new Material(gmeDashedSegment.GetComponent<Image>().material);
					material.mainTextureScale = new Vector2(length / fBrokenWithWidth, 1f);
					int whole = (int)(drawObj.fLengthAll / fBrokenWithWidth);
					float offset = drawObj.fLengthAll / fBrokenWithWidth - whole;
					material.mainTextureOffset = new Vector2(offset, 1f);
					gmeDashedSegment.GetComponent<Image>().material = material;
				}
				drawObj.penLengths.Add(length);
				drawObj.fLengthAll += length;
			}
		}
		else if (strType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(14534))
		{
			drawObj.penLengths.Clear();
			drawObj.penLengths.Add(0f);
			drawObj.fLengthAll = 0f;
			GameObject gmeFatherDrawingArea = new GameObject(DyyVDbaRvM1YfIq9il.KX0HrYNeb(14594) + drawObj.iNumber);
			gmeFatherDrawingArea.transform.SetParent(gmePanelForDrawingBoard_Paint.transform);
			gmeFatherDrawingArea.transform.localPosition = Vector3.zero;
			gmeFatherDrawingArea.transform.localScale = new Vector3(1f, 1f, 1f);
			drawObj.gmeParent = gmeFatherDrawingArea;
			for (int i = 1; i < drawObj.penDots.Count; i++)
			{
				Vector2 from = drawObj.penDots[i - 1];
				Vector2 tip = drawObj.penDots[i];
				// The shaft is shortened by 10 units, and the arrow-head image is placed at the
				// true end point instead. A segment of 10 units or less gets a shaft of 1 unit.
				float length = Vector2.Distance(from, tip) - 10f;
				if (length <= 0f)
				{
					length = 1f;
				}
				// `to` is recomputed along the original direction at the shortened length, so the
				// shaft's midpoint and angle match the shortened line rather than the tip.
				Vector2 to = from + (tip - from).normalized * length;
				float angle = Math3D.XYToRad(to.x - from.x, to.y - from.y) * Mathf.Rad2Deg;
				if (drawObj.strLineType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(14608))
				{
					GameObject gmeSegment = UnityEngine.Object.Instantiate<GameObject>(gmeImageBaseFull, Vector3.zero, Quaternion.identity);
					gmeSegment.transform.SetParent(drawObj.gmeParent.transform);
					gmeSegment.transform.localPosition = (from + to) / 2f;
					gmeSegment.GetComponent<Image>().color = drawObj.col;
					gmeSegment.SetActive(true);
					gmeSegment.transform.localScale = new Vector3(length, drawObj.fWidth, 1f);
					gmeSegment.transform.eulerAngles = new Vector3(0f, 0f, angle);
				}
				else if (drawObj.strLineType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(14620))
				{
					GameObject gmeDashedSegment = UnityEngine.Object.Instantiate<GameObject>(gmeImageBaseHalf, Vector3.zero, Quaternion.identity);
					gmeDashedSegment.transform.SetParent(drawObj.gmeParent.transform);
					gmeDashedSegment.transform.localPosition = (from + to) / 2f;
					gmeDashedSegment.GetComponent<Image>().color = drawObj.col;
					gmeDashedSegment.SetActive(true);
					gmeDashedSegment.transform.localScale = new Vector3(length + 0f, drawObj.fWidth, 1f);
					gmeDashedSegment.transform.eulerAngles = new Vector3(0f, 0f, angle);
					Material material = new Material(gmeDashedSegment.GetComponent<Image>().material);
					material.mainTextureScale = new Vector2(length / fBrokenWithWidth, 1f);
					int whole = (int)(drawObj.fLengthAll / fBrokenWithWidth);
					float offset = drawObj.fLengthAll / fBrokenWithWidth - whole;
					material.mainTextureOffset = new Vector2(offset, 1f);
					gmeDashedSegment.GetComponent<Image>().material = material;
				}
				// One head is added per segment, rotated to that segment's angle, so a multi-point
				// input gets a head at every point after the first.
				GameObject gmeArrowHead = UnityEngine.Object.Instantiate<GameObject>(gmeImageBaseArrow, Vector3.zero, Quaternion.identity);
				gmeArrowHead.transform.SetParent(drawObj.gmeParent.transform);
				gmeArrowHead.transform.localPosition = tip;
				gmeArrowHead.GetComponent<Image>().color = drawObj.col;
				gmeArrowHead.SetActive(true);
				// The head grows much more slowly than the line width. Example: fWidth 8 gives
				// 8^0.3 ≈ 1.87, which makes a scale of about 2.24.
				gmeArrowHead.transform.localScale = new Vector3(1.2f * Mathf.Pow(drawObj.fWidth, 0.3f), 1.2f * Mathf.Pow(drawObj.fWidth, 0.3f), 1f);
				gmeArrowHead.transform.eulerAngles = new Vector3(0f, 0f, angle);
				// For this type, penLengths and fLengthAll hold the shortened shaft lengths, not
				// the distances to the tips.
				drawObj.penLengths.Add(length);
				drawObj.fLengthAll += length;
			}
		}
		else if (strType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(14548))
		{
			drawObj.penLengths.Clear();
			drawObj.penLengths.Add(0f);
			drawObj.fLengthAll = 0f;
			GameObject gmeFatherDrawingArea = new GameObject(DyyVDbaRvM1YfIq9il.KX0HrYNeb(14594) + drawObj.iNumber);
			gmeFatherDrawingArea.transform.SetParent(gmePanelForDrawingBoard_Paint.transform);
			gmeFatherDrawingArea.transform.localPosition = Vector3.zero;
			gmeFatherDrawingArea.transform.localScale = new Vector3(1f, 1f, 1f);
			drawObj.gmeParent = gmeFatherDrawingArea;
			// The shape is closed over exactly four points, with the last edge joining penDots[3]
			// back to penDots[0]. penDots must therefore hold at least four entries.
			for (int i = 0; i < 4; i++)
			{
				Vector2 from = drawObj.penDots[i];
				Vector2 to = (i == 3) ? drawObj.penDots[0] : drawObj.penDots[i + 1];
				float length = Vector2.Distance(from, to);
				float angle = Math3D.XYToRad(to.x - from.x, to.y - from.y) * Mathf.Rad2Deg;
				if (drawObj.strLineType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(14608))
				{
					GameObject gmeSegment = UnityEngine.Object.Instantiate<GameObject>(gmeImageBaseFull, Vector3.zero, Quaternion.identity);
					gmeSegment.transform.SetParent(drawObj.gmeParent.transform);
					gmeSegment.transform.localPosition = (from + to) / 2f;
					gmeSegment.GetComponent<Image>().color = drawObj.col;
					gmeSegment.SetActive(true);
					// Each edge is lengthened by fWidth, half a width past each end, because it
					// stays centred, so the corners overlap with no notch and no joint dots are
					// needed.
					gmeSegment.transform.localScale = new Vector3(length + drawObj.fWidth, drawObj.fWidth, 1f);
					gmeSegment.transform.eulerAngles = new Vector3(0f, 0f, angle);
				}
				else if (drawObj.strLineType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(14620))
				{
					GameObject gmeDashedSegment = UnityEngine.Object.Instantiate<GameObject>(gmeImageBaseHalf, Vector3.zero, Quaternion.identity);
					gmeDashedSegment.transform.SetParent(drawObj.gmeParent.transform);
					gmeDashedSegment.transform.localPosition = (from + to) / 2f;
					gmeDashedSegment.GetComponent<Image>().color = drawObj.col;
					gmeDashedSegment.SetActive(true);
					gmeDashedSegment.transform.localScale = new Vector3(length + drawObj.fWidth, drawObj.fWidth, 1f);
					gmeDashedSegment.transform.eulerAngles = new Vector3(0f, 0f, angle);
					Material material = new Material(gmeDashedSegment.GetComponent<Image>().material);
					material.mainTextureScale = new Vector2(length / fBrokenWithWidth, 1f);
					int whole = (int)(drawObj.fLengthAll / fBrokenWithWidth);
					float offset = drawObj.fLengthAll / fBrokenWithWidth - whole;
					material.mainTextureOffset = new Vector2(offset, 1f);
					gmeDashedSegment.GetComponent<Image>().material = material;
				}
				drawObj.penLengths.Add(length);
				drawObj.fLengthAll += length;
			}
			// A trailing 0 follows the four edge lengths, leaving penLengths with six entries for
			// this shape.
			drawObj.penLengths.Add(0f);
		}
		else if (strType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(14560))
		{
			GameObject gmeFatherDrawingArea = new GameObject(DyyVDbaRvM1YfIq9il.KX0HrYNeb(14594) + drawObj.iNumber);
			gmeFatherDrawingArea.transform.SetParent(gmePanelForDrawingBoard_Paint.transform);
			gmeFatherDrawingArea.transform.localPosition = Vector3.zero;
			gmeFatherDrawingArea.transform.localScale = new Vector3(1f, 1f, 1f);
			drawObj.gmeParent = gmeFatherDrawingArea;
			// CreatEllipsePoints fills drawObj.penDots with points from the rect's centre and
			// half-extents. With pointCount fixed at 120 here, the outline is drawn as a closed
			// chain of chords that wraps from the last point to the first.
			int pointCount = 120;
			Rect rect = drawObj.rect;
			CreatEllipsePoints(drawObj, pointCount, rect.center, rect.width / 2f, rect.height / 2f);
			// The running length restarts at 0 so the dash phase of the outline begins fresh at
			// its first point.
			drawObj.fLengthAll = 0f;
			for (int i = 0; i < drawObj.penDots.Count; i++)
			{
				Vector2 from = drawObj.penDots[i];
				Vector2 to = (i == drawObj.penDots.Count - 1) ? drawObj.penDots[0] : drawObj.penDots[i + 1];
				float length = Vector2.Distance(from, to);
				float rad = Math3D.XYToRad(to.x - from.x, to.y - from.y);
				float angle = rad * Mathf.Rad2Deg;
				if (drawObj.strLineType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(14608))
				{
					GameObject gmeSegment = UnityEngine.Object.Instantiate<GameObject>(gmeImageBaseFull, Vector3.zero, Quaternion.identity);
					gmeSegment.transform.SetParent(drawObj.gmeParent.transform);
					gmeSegment.transform.localPosition = (from + to) / 2f;
					gmeSegment.GetComponent<Image>().color = drawObj.col;
					gmeSegment.SetActive(true);
					gmeSegment.transform.localScale = new Vector3(length, drawObj.fWidth, 1f);
					gmeSegment.transform.eulerAngles = new Vector3(0f, 0f, angle);
				}
				else if (drawObj.strLineType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(14620))
				{
					float fromPos = drawObj.fLengthAll / fBrokenWithWidth;
					int fromIndex = (int)fromPos;
					float fromFrac = fromPos - fromIndex;
					float toPos = (drawObj.fLengthAll + length) / fBrokenWithWidth;
					int toIndex = (int)toPos;
					float toFrac = toPos - toIndex;
					if (toPos - fromPos < 1f)
					{
						if (fromIndex == toIndex)
						{
							if (toFrac <= 0.5f)
							{
								GameObject gmeSegment = UnityEngine.Object.Instantiate<GameObject>(gmeImageBaseFull, Vector3.zero, Quaternion.identity);
								gmeSegment.transform.SetParent(drawObj.gmeParent.transform);
								gmeSegment.transform.localPosition = (from + to) / 2f;
								gmeSegment.GetComponent<Image>().color = drawObj.col;
								gmeSegment.SetActive(true);
								gmeSegment.transform.localScale = new Vector3(length, drawObj.fWidth, 1f);
								gmeSegment.transform.eulerAngles = new Vector3(0f, 0f, angle);
							}
							else if (fromFrac >= 0.5f)
							{
								// Unlike the first branch, a segment lying wholly in the gap still
								// gets an image, but a transparent one with its default scale and
								// rotation.
								GameObject gmeSegment = UnityEngine.Object.Instantiate<GameObject>(gmeImageBaseFull, Vector3.zero, Quaternion.identity);
								gmeSegment.transform.SetParent(drawObj.gmeParent.transform);
								gmeSegment.transform.localPosition = (from + to) / 2f;
								gmeSegment.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
								gmeSegment.SetActive(true);
							}
							else
							{
								GameObject gmeSegment = UnityEngine.Object.Instantiate<GameObject>(gmeImageBaseFull, Vector3.zero, Quaternion.identity);
								gmeSegment.transform.SetParent(drawObj.gmeParent.transform);
								gmeSegment.transform.localPosition = new Vector3(from.x + fBrokenWithWidth * (0.5f - fromFrac) / 2f * Mathf.Cos(rad), from.y + fBrokenWithWidth * (0.5f - fromFrac) / 2f * Mathf.Sin(rad), 0f);
								gmeSegment.GetComponent<Image>().color = drawObj.col;
								gmeSegment.SetActive(true);
								gmeSegment.transform.localScale = new Vector3(length / (toFrac - fromFrac) * (0.5f - fromFrac), drawObj.fWidth, 1f);
								gmeSegment.transform.eulerAngles = new Vector3(0f, 0f, angle);
							}
						}
						else
						{
							GameObject gmeSegment = UnityEngine.Object.Instantiate<GameObject>(gmeImageBaseFull, Vector3.zero, Quaternion.identity);
							gmeSegment.transform.SetParent(drawObj.gmeParent.transform);
							gmeSegment.transform.localPosition = new Vector3(to.x - fBrokenWithWidth * toFrac / 2f * Mathf.Cos(rad), to.y - fBrokenWithWidth * toFrac / 2f * Mathf.Sin(rad), 0f);
							gmeSegment.GetComponent<Image>().color = drawObj.col;
							gmeSegment.SetActive(true);
							gmeSegment.transform.localScale = new Vector3(length / (1f + toFrac - fromFrac) * toFrac, drawObj.fWidth, 1f);
							gmeSegment.transform.eulerAngles = new Vector3(0f, 0f, angle);
						}
					}
					else
					{
						GameObject gmeDashedSegment = UnityEngine.Object.Instantiate<GameObject>(gmeImageBaseHalf, Vector3.zero, Quaternion.identity);
						gmeDashedSegment.transform.SetParent(drawObj.gmeParent.transform);
						gmeDashedSegment.transform.localPosition = (from + to) / 2f;
						gmeDashedSegment.GetComponent<Image>().color = drawObj.col;
						gmeDashedSegment.SetActive(true);
						gmeDashedSegment.transform.localScale = new Vector3(length + 0f, drawObj.fWidth, 1f);
						gmeDashedSegment.transform.eulerAngles = new Vector3(0f, 0f, angle);
						Material material = new Material(gmeDashedSegment.GetComponent<Image>().material);
						material.mainTextureScale = new Vector2(length / fBrokenWithWidth, 1f);
						int whole = (int)(drawObj.fLengthAll / fBrokenWithWidth);
						float offset = drawObj.fLengthAll / fBrokenWithWidth - whole;
						material.mainTextureOffset = new Vector2(offset, 1f);
						gmeDashedSegment.GetComponent<Image>().material = material;
					}
				}
				drawObj.penLengths.Add(length);
				drawObj.fLengthAll += length;
				if (drawObj.strLineType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(14608))
				{
					GameObject gmeDot = UnityEngine.Object.Instantiate<GameObject>(gmeImageBaseDot, Vector3.zero, Quaternion.identity);
					gmeDot.transform.SetParent(drawObj.gmeParent.transform);
					gmeDot.transform.localPosition = to;
					gmeDot.transform.localScale = new Vector3(2f * drawObj.fWidth, 2f * drawObj.fWidth, 1f);
					gmeDot.GetComponent<Image>().color = drawObj.col;
					gmeDot.SetActive(true);
				}
			}
			// isCreated is set only by this branch and the text branch below.
			this.isCreated = true;
		}
		else if (strType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(5554))
		{
			GameObject gmeFatherDrawingArea = new GameObject(DyyVDbaRvM1YfIq9il.KX0HrYNeb(14594) + drawObj.iNumber);
			gmeFatherDrawingArea.transform.SetParent(gmePanelForDrawingBoard_Paint.transform);
			gmeFatherDrawingArea.transform.localPosition = Vector3.zero;
			gmeFatherDrawingArea.transform.localScale = new Vector3(1f, 1f, 1f);
			drawObj.gmeParent = gmeFatherDrawingArea;
			// Text is rebuilt as a copy of gmeInputField placed at vct2Start, with its stored
			// string restored afterwards.
			GameObject gmeTextInput = UnityEngine.Object.Instantiate<GameObject>(gmeInputField, Vector3.zero, Quaternion.identity);
			gmeTextInput.name = DyyVDbaRvM1YfIq9il.KX0HrYNeb(14636);
			gmeTextInput.transform.SetParent(drawObj.gmeParent.transform);
			gmeTextInput.transform.localPosition = drawObj.vct2Start;
			gmeTextInput.transform.localScale = new Vector3(1f, 1f, 1f);
			gmeTextInput.SetActive(true);
			// The child is looked up by the same string that selected this branch, and it receives
			// the object's colour.
			Lab3D.GetChildGameObjectByName(gmeTextInput, DyyVDbaRvM1YfIq9il.KX0HrYNeb(5554)).GetComponent<Text>().color = drawObj.col;
			// fWidth is read here as a text size. Only 1, 2.5 and 4.5 times fWidthXiShu, each
			// within 0.1, map to font sizes 13, 20 and 32. Any other width keeps the prefab's font
			// size.
			if (Mathf.Abs(drawObj.fWidth - 1f * fWidthXiShu) < 0.1f)
			{
				Lab3D.GetChildGameObjectByName(gmeTextInput, DyyVDbaRvM1YfIq9il.KX0HrYNeb(5554)).GetComponent<Text>().fontSize = 13;
			}
			else if (Mathf.Abs(drawObj.fWidth - 2.5f * fWidthXiShu) < 0.1f)
			{
				Lab3D.GetChildGameObjectByName(gmeTextInput, DyyVDbaRvM1YfIq9il.KX0HrYNeb(5554)).GetComponent<Text>().fontSize = 20;
			}
			else if (Mathf.Abs(drawObj.fWidth - 4.5f * fWidthXiShu) < 0.1f)
			{
				Lab3D.GetChildGameObjectByName(gmeTextInput, DyyVDbaRvM1YfIq9il.KX0HrYNeb(5554)).GetComponent<Text>().fontSize = 32;
			}
			gmeTextInput.GetComponent<InputField>().text = drawObj.strText;
			this.isCreated = true;
			// FinishTextInput(false) is called only after the text and isCreated have been set.
			FinishTextInput(false);
		}
	}
}
