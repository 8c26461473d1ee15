using UnityEngine;
using UnityEngine.UI;
using vJiGl01UUJfXfNWas3;

public partial class PanelForDrawingBoard_S : MonoBehaviour
{
	/// <summary>
	/// Rebuilds the scene objects for one stored drawing under a fresh parent, with its shape
	/// chosen by strType. A null drawObj does nothing. Each branch also rebuilds penLengths and
	/// fLengthAll, except the text branch and, for penLengths, the ellipse branch.
	/// </summary>
	private void ReFresh(PanelForDrawingBoard_S.DrawObject drawObj = null)
	{
		if (drawObj == null)
		{
			return;
		}
		// The old hierarchy is removed at once, in the same frame, so a rebuild never stacks a
		// second copy of the drawing on top of the first.
		if (drawObj.gmeParent != null)
		{
			UnityEngine.Object.DestroyImmediate(drawObj.gmeParent);
		}
		string text = drawObj.strType;
		if (text == DyyVDbaRvM1YfIq9il.KX0HrYNeb(14512))
		{
			// penLengths starts with a 0 so that penLengths[i] is the length of the segment ending
			// at penDots[i]. fLengthAll is the running arc length that the dash phase is measured
			// from.
			drawObj.penLengths.Clear();
			drawObj.penLengths.Add(0f);
			drawObj.fLengthAll = 0f;
			GameObject gameObject = new GameObject(DyyVDbaRvM1YfIq9il.KX0HrYNeb(14594) + drawObj.iNumber);
			gameObject.transform.SetParent(gmePanelForDrawingBoard_Paint.transform);
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			drawObj.gmeParent = gameObject;
			// The first point gets its own dot here because the loop only adds a dot at the end of
			// each segment. A stroke with a single point still shows as a dot, while one with no
			// points fails at penDots[0].
			GameObject gameObject2 = UnityEngine.Object.Instantiate<GameObject>(gmeImageBaseDot, Vector3.zero, Quaternion.identity);
			gameObject2.transform.SetParent(drawObj.gmeParent.transform);
			gameObject2.transform.localPosition = drawObj.penDots[0];
			// The dot's diameter is twice the pen width. Solid strokes place one at every vertex
			// to fill the joints between rotated segments.
			gameObject2.transform.localScale = new Vector3(2f * drawObj.fWidth, 2f * drawObj.fWidth, 1f);
			(gameObject2.GetComponent<Image>() as Graphic).color = drawObj.col;
			gameObject2.SetActive(true);
			// With fewer than two points the loop does not run and only the start dot is drawn.
			for (int i = 1; i < drawObj.penDots.Count; i++)
			{
				Vector2 from = drawObj.penDots[i - 1];
				Vector2 to = drawObj.penDots[i];
				float length = Vector2.Distance(from, to);
				float rad = Math3D.XYToRad(to.x - from.x, to.y - from.y);
				// 57.29578 converts radians to degrees for eulerAngles.
				float angle = rad * 57.29578f;
				if (drawObj.strLineType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(14608))
				{
					GameObject gameObject3 = UnityEngine.Object.Instantiate<GameObject>(gmeImageBaseFull, Vector3.zero, Quaternion.identity);
					gameObject3.transform.SetParent(drawObj.gmeParent.transform);
					gameObject3.transform.localPosition = (from + to) / 2f;
					(gameObject3.GetComponent<Image>() as Graphic).color = drawObj.col;
					gameObject3.SetActive(true);
					gameObject3.transform.localScale = new Vector3(length, drawObj.fWidth, 1f);
					gameObject3.transform.eulerAngles = new Vector3(0f, 0f, angle);
				}
				else if (drawObj.strLineType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(14620))
				{
					// Positions are measured in dash periods of length fBrokenWithWidth. In each
					// period the first half is drawn and the second half is a gap. For example,
					// with a period of 10, fLengthAll 12 and length 4, fromPos is 1.2 and toPos is
					// 1.6.
					float fromPos = drawObj.fLengthAll / fBrokenWithWidth;
					int fromIndex = (int)fromPos;
					float fromFrac = fromPos - fromIndex;
					float toPos = (drawObj.fLengthAll + length) / fBrokenWithWidth;
					int toIndex = (int)toPos;
					float toFrac = toPos - toIndex;
					// Segments shorter than one period are cut by hand. Longer ones use the tiled
					// half texture in the else branch.
					if (toPos - fromPos < 1f)
					{
						if (fromIndex == toIndex)
						{
							// The segment ends in the drawn half of its period, so it is drawn
							// whole.
							if (toFrac <= 0.5f)
							{
								GameObject gameObject4 = UnityEngine.Object.Instantiate<GameObject>(gmeImageBaseFull, Vector3.zero, Quaternion.identity);
								gameObject4.transform.SetParent(drawObj.gmeParent.transform);
								gameObject4.transform.localPosition = (from + to) / 2f;
								(gameObject4.GetComponent<Image>() as Graphic).color = drawObj.col;
								gameObject4.SetActive(true);
								gameObject4.transform.localScale = new Vector3(length, drawObj.fWidth, 1f);
								gameObject4.transform.eulerAngles = new Vector3(0f, 0f, angle);
							}
							else if (fromFrac < 0.5f)
							{
								// Only the part up to the half mark is drawn. In the example
								// above, fromFrac is 0.2 and toFrac is 0.6, so the piece length is
								// 4 / 0.4 * 0.3 = 3. Its centre lies 10 * 0.3 / 2 = 1.5 from the
								// start along the segment.
								GameObject gameObject5 = UnityEngine.Object.Instantiate<GameObject>(gmeImageBaseFull, Vector3.zero, Quaternion.identity);
								gameObject5.transform.SetParent(drawObj.gmeParent.transform);
								gameObject5.transform.localPosition = new Vector3(from.x + fBrokenWithWidth * (0.5f - fromFrac) / 2f * Mathf.Cos(rad), from.y + fBrokenWithWidth * (0.5f - fromFrac) / 2f * Mathf.Sin(rad), 0f);
								(gameObject5.GetComponent<Image>() as Graphic).color = drawObj.col;
								gameObject5.SetActive(true);
								gameObject5.transform.localScale = new Vector3(length / (toFrac - fromFrac) * (0.5f - fromFrac), drawObj.fWidth, 1f);
								gameObject5.transform.eulerAngles = new Vector3(0f, 0f, angle);
							}
						}
						else
						{
							// The segment crosses into the next period, so the piece from the
							// period start up to the end point is drawn. With fLengthAll 18 and
							// length 4, fromFrac is 0.8 and toFrac is 0.2, giving a length of 4 /
							// 0.4 * 0.2 = 2, centred 1 back from the end point.
							GameObject gameObject6 = UnityEngine.Object.Instantiate<GameObject>(gmeImageBaseFull, Vector3.zero, Quaternion.identity);
							gameObject6.transform.SetParent(drawObj.gmeParent.transform);
							gameObject6.transform.localPosition = new Vector3(to.x - fBrokenWithWidth * toFrac / 2f * Mathf.Cos(rad), to.y - fBrokenWithWidth * toFrac / 2f * Mathf.Sin(rad), 0f);
							(gameObject6.GetComponent<Image>() as Graphic).color = drawObj.col;
							gameObject6.SetActive(true);
							gameObject6.transform.localScale = new Vector3(length / (1f + toFrac - fromFrac) * toFrac, drawObj.fWidth, 1f);
							gameObject6.transform.eulerAngles = new Vector3(0f, 0f, angle);
						}
					}
					else
					{
						// Long dashed segments stretch the half texture and set its tiling,
						// instead of creating one object per dash.
						GameObject gameObject7 = UnityEngine.Object.Instantiate<GameObject>(gmeImageBaseHalf, Vector3.zero, Quaternion.identity);
						gameObject7.transform.SetParent(drawObj.gmeParent.transform);
						gameObject7.transform.localPosition = (from + to) / 2f;
						(gameObject7.GetComponent<Image>() as Graphic).color = drawObj.col;
						gameObject7.SetActive(true);
						gameObject7.transform.localScale = new Vector3(length + 0f, drawObj.fWidth, 1f);
						gameObject7.transform.eulerAngles = new Vector3(0f, 0f, angle);
						// Each segment gets its own material copy so that its tiling and offset do
						// not overwrite those of other segments.
						Material material = new Material((gameObject7.GetComponent<Image>() as Graphic).material);
						// The tiling equals the number of periods in the segment. A length of 35
						// with a period of 10 repeats the pattern 3.5 times.
						material.mainTextureScale = new Vector2(length / fBrokenWithWidth, 1f);
						int whole = (int)(drawObj.fLengthAll / fBrokenWithWidth);
						// The offset is the fractional phase reached so far, so the pattern
						// continues across segment joins. With fLengthAll 23 and a period of 10
						// the offset is 0.3.
						float offset = drawObj.fLengthAll / fBrokenWithWidth - whole;
						material.mainTextureOffset = new Vector2(offset, 1f);
						(gameObject7.GetComponent<Image>() as Graphic).material = material;
					}
				}
				// The running totals must be updated after the segment is drawn, because the dash
				// phase above reads the length before this segment.
				drawObj.penLengths.Add(length);
				drawObj.fLengthAll += length;
				if (drawObj.strLineType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(14608))
				{
					GameObject gameObject8 = UnityEngine.Object.Instantiate<GameObject>(gmeImageBaseDot, Vector3.zero, Quaternion.identity);
					gameObject8.transform.SetParent(drawObj.gmeParent.transform);
					gameObject8.transform.localPosition = to;
					gameObject8.transform.localScale = new Vector3(2f * drawObj.fWidth, 2f * drawObj.fWidth, 1f);
					(gameObject8.GetComponent<Image>() as Graphic).color = drawObj.col;
					gameObject8.SetActive(true);
				}
			}
		}
		else if (text == DyyVDbaRvM1YfIq9il.KX0HrYNeb(14522))
		{
			drawObj.penLengths.Clear();
			drawObj.penLengths.Add(0f);
			drawObj.fLengthAll = 0f;
			GameObject gameObject9 = new GameObject(DyyVDbaRvM1YfIq9il.KX0HrYNeb(14594) + drawObj.iNumber);
			gameObject9.transform.SetParent(gmePanelForDrawingBoard_Paint.transform);
			gameObject9.transform.localPosition = Vector3.zero;
			gameObject9.transform.localScale = new Vector3(1f, 1f, 1f);
			drawObj.gmeParent = gameObject9;
			// Straight lines always use the stretched texture for dashes, without the hand-cut
			// short pieces used for freehand strokes.
			for (int i = 1; i < drawObj.penDots.Count; i++)
			{
				Vector2 from = drawObj.penDots[i - 1];
				Vector2 to = drawObj.penDots[i];
				float length = Vector2.Distance(from, to);
				float angle = Math3D.XYToRad(to.x - from.x, to.y - from.y) * 57.29578f;
				if (drawObj.strLineType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(14608))
				{
					GameObject gameObject10 = UnityEngine.Object.Instantiate<GameObject>(gmeImageBaseFull, Vector3.zero, Quaternion.identity);
					gameObject10.transform.SetParent(drawObj.gmeParent.transform);
					gameObject10.transform.localPosition = (from + to) / 2f;
					(gameObject10.GetComponent<Image>() as Graphic).color = drawObj.col;
					gameObject10.SetActive(true);
					gameObject10.transform.localScale = new Vector3(length, drawObj.fWidth, 1f);
					gameObject10.transform.eulerAngles = new Vector3(0f, 0f, angle);
				}
				else if (drawObj.strLineType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(14620))
				{
					GameObject gameObject11 = UnityEngine.Object.Instantiate<GameObject>(gmeImageBaseHalf, Vector3.zero, Quaternion.identity);
					gameObject11.transform.SetParent(drawObj.gmeParent.transform);
					gameObject11.transform.localPosition = (from + to) / 2f;
					(gameObject11.GetComponent<Image>() as Graphic).color = drawObj.col;
					gameObject11.SetActive(true);
					gameObject11.transform.localScale = new Vector3(length + 0f, drawObj.fWidth, 1f);
					gameObject11.transform.eulerAngles = new Vector3(0f, 0f, angle);
					Material material = new Material((gameObject11.GetComponent<Image>() as Graphic).material);
					material.mainTextureScale = new Vector2(length / fBrokenWithWidth, 1f);
					int whole = (int)(drawObj.fLengthAll / fBrokenWithWidth);
					float offset = drawObj.fLengthAll / fBrokenWithWidth - whole;
					material.mainTextureOffset = new Vector2(offset, 1f);
					(gameObject11.GetComponent<Image>() as Graphic).material = material;
				}
				drawObj.penLengths.Add(length);
				drawObj.fLengthAll += length;
			}
		}
		else if (text == DyyVDbaRvM1YfIq9il.KX0HrYNeb(14534))
		{
			drawObj.penLengths.Clear();
			drawObj.penLengths.Add(0f);
			drawObj.fLengthAll = 0f;
			GameObject gameObject12 = new GameObject(DyyVDbaRvM1YfIq9il.KX0HrYNeb(14594) + drawObj.iNumber);
			gameObject12.transform.SetParent(gmePanelForDrawingBoard_Paint.transform);
			gameObject12.transform.localPosition = Vector3.zero;
			gameObject12.transform.localScale = new Vector3(1f, 1f, 1f);
			drawObj.gmeParent = gameObject12;
			for (int i = 1; i < drawObj.penDots.Count; i++)
			{
				Vector2 from = drawObj.penDots[i - 1];
				Vector2 tip = drawObj.penDots[i];
				// The shaft is shortened by 10 so that the head placed at the tip covers its end.
				// If the points are 10 or less apart the shaft falls back to length 1, keeping a
				// direction for normalized.
				float length = Vector2.Distance(from, tip) - 10f;
				if (length <= 0f)
				{
					length = 1f;
				}
				// The shaft end is recomputed along the same direction, so the angle below still
				// points at the tip.
				Vector2 to = from + (tip - from).normalized * length;
				float angle = Math3D.XYToRad(to.x - from.x, to.y - from.y) * 57.29578f;
				if (drawObj.strLineType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(14608))
				{
					GameObject gameObject13 = UnityEngine.Object.Instantiate<GameObject>(gmeImageBaseFull, Vector3.zero, Quaternion.identity);
					gameObject13.transform.SetParent(drawObj.gmeParent.transform);
					gameObject13.transform.localPosition = (from + to) / 2f;
					(gameObject13.GetComponent<Image>() as Graphic).color = drawObj.col;
					gameObject13.SetActive(true);
					gameObject13.transform.localScale = new Vector3(length, drawObj.fWidth, 1f);
					gameObject13.transform.eulerAngles = new Vector3(0f, 0f, angle);
				}
				else if (drawObj.strLineType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(14620))
				{
					GameObject gameObject14 = UnityEngine.Object.Instantiate<GameObject>(gmeImageBaseHalf, Vector3.zero, Quaternion.identity);
					gameObject14.transform.SetParent(drawObj.gmeParent.transform);
					gameObject14.transform.localPosition = (from + to) / 2f;
					(gameObject14.GetComponent<Image>() as Graphic).color = drawObj.col;
					gameObject14.SetActive(true);
					gameObject14.transform.localScale = new Vector3(length + 0f, drawObj.fWidth, 1f);
					gameObject14.transform.eulerAngles = new Vector3(0f, 0f, angle);
					Material material = new Material((gameObject14.GetComponent<Image>() as Graphic).material);
					material.mainTextureScale = new Vector2(length / fBrokenWithWidth, 1f);
					int whole = (int)(drawObj.fLengthAll / fBrokenWithWidth);
					float offset = drawObj.fLengthAll / fBrokenWithWidth - whole;
					material.mainTextureOffset = new Vector2(offset, 1f);
					(gameObject14.GetComponent<Image>() as Graphic).material = material;
				}
				GameObject gameObject15 = UnityEngine.Object.Instantiate<GameObject>(gmeImageBaseArrow, Vector3.zero, Quaternion.identity);
				gameObject15.transform.SetParent(drawObj.gmeParent.transform);
				gameObject15.transform.localPosition = tip;
				(gameObject15.GetComponent<Image>() as Graphic).color = drawObj.col;
				gameObject15.SetActive(true);
				// The head grows more slowly than the pen width, by width to the power 0.3. A
				// width of 1 gives a scale of 1.2, and a width of 10 gives about 2.39.
				gameObject15.transform.localScale = new Vector3(1.2f * Mathf.Pow(drawObj.fWidth, 0.3f), 1.2f * Mathf.Pow(drawObj.fWidth, 0.3f), 1f);
				gameObject15.transform.eulerAngles = new Vector3(0f, 0f, angle);
				// The shortened shaft length is recorded, not the full distance to the tip.
				drawObj.penLengths.Add(length);
				drawObj.fLengthAll += length;
			}
		}
		else if (text == DyyVDbaRvM1YfIq9il.KX0HrYNeb(14548))
		{
			drawObj.penLengths.Clear();
			drawObj.penLengths.Add(0f);
			drawObj.fLengthAll = 0f;
			GameObject gameObject16 = new GameObject(DyyVDbaRvM1YfIq9il.KX0HrYNeb(14594) + drawObj.iNumber);
			gameObject16.transform.SetParent(gmePanelForDrawingBoard_Paint.transform);
			gameObject16.transform.localPosition = Vector3.zero;
			gameObject16.transform.localScale = new Vector3(1f, 1f, 1f);
			drawObj.gmeParent = gameObject16;
			// A rectangle needs at least four points. The fourth edge closes back to penDots[0].
			for (int i = 0; i < 4; i++)
			{
				Vector2 from = drawObj.penDots[i];
				Vector2 to = (i == 3) ? drawObj.penDots[0] : drawObj.penDots[i + 1];
				float length = Vector2.Distance(from, to);
				float angle = Math3D.XYToRad(to.x - from.x, to.y - from.y) * 57.29578f;
				if (drawObj.strLineType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(14608))
				{
					GameObject gameObject17 = UnityEngine.Object.Instantiate<GameObject>(gmeImageBaseFull, Vector3.zero, Quaternion.identity);
					gameObject17.transform.SetParent(drawObj.gmeParent.transform);
					gameObject17.transform.localPosition = (from + to) / 2f;
					(gameObject17.GetComponent<Image>() as Graphic).color = drawObj.col;
					gameObject17.SetActive(true);
					// Each edge is lengthened by one pen width, half at each end, so that the
					// corners overlap instead of leaving notches.
					gameObject17.transform.localScale = new Vector3(length + drawObj.fWidth, drawObj.fWidth, 1f);
					gameObject17.transform.eulerAngles = new Vector3(0f, 0f, angle);
				}
				else if (drawObj.strLineType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(14620))
				{
					GameObject gameObject18 = UnityEngine.Object.Instantiate<GameObject>(gmeImageBaseHalf, Vector3.zero, Quaternion.identity);
					gameObject18.transform.SetParent(drawObj.gmeParent.transform);
					gameObject18.transform.localPosition = (from + to) / 2f;
					(gameObject18.GetComponent<Image>() as Graphic).color = drawObj.col;
					gameObject18.SetActive(true);
					gameObject18.transform.localScale = new Vector3(length + drawObj.fWidth, drawObj.fWidth, 1f);
					gameObject18.transform.eulerAngles = new Vector3(0f, 0f, angle);
					Material material = new Material((gameObject18.GetComponent<Image>() as Graphic).material);
					// The dash tiling uses the unextended edge length even though the edge itself
					// is scaled longer.
					material.mainTextureScale = new Vector2(length / fBrokenWithWidth, 1f);
					int whole = (int)(drawObj.fLengthAll / fBrokenWithWidth);
					float offset = drawObj.fLengthAll / fBrokenWithWidth - whole;
					material.mainTextureOffset = new Vector2(offset, 1f);
					(gameObject18.GetComponent<Image>() as Graphic).material = material;
				}
				drawObj.penLengths.Add(length);
				drawObj.fLengthAll += length;
			}
			// A trailing 0 is appended after the four edge lengths.
			drawObj.penLengths.Add(0f);
		}
		else if (text == DyyVDbaRvM1YfIq9il.KX0HrYNeb(14560))
		{
			GameObject gameObject19 = new GameObject(DyyVDbaRvM1YfIq9il.KX0HrYNeb(14594) + drawObj.iNumber);
			gameObject19.transform.SetParent(gmePanelForDrawingBoard_Paint.transform);
			gameObject19.transform.localPosition = Vector3.zero;
			gameObject19.transform.localScale = new Vector3(1f, 1f, 1f);
			drawObj.gmeParent = gameObject19;
			// The outline is rebuilt from rect with 120 points. The loop below reads penDots, so
			// it relies on that call having filled it with the outline.
			int pointCount = 120;
			Rect rect = drawObj.rect;
			CreatEllipsePoints(drawObj, pointCount, rect.center, rect.width / 2f, rect.height / 2f);
			drawObj.fLengthAll = 0f;
			for (int i = 0; i < drawObj.penDots.Count; i++)
			{
				Vector2 from = drawObj.penDots[i];
				// The last point connects back to the first to close the ellipse.
				Vector2 to = (i == drawObj.penDots.Count - 1) ? drawObj.penDots[0] : drawObj.penDots[i + 1];
				float length = Vector2.Distance(from, to);
				float rad = Math3D.XYToRad(to.x - from.x, to.y - from.y);
				float angle = rad * 57.29578f;
				if (drawObj.strLineType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(14608))
				{
					GameObject gameObject20 = UnityEngine.Object.Instantiate<GameObject>(gmeImageBaseFull, Vector3.zero, Quaternion.identity);
					gameObject20.transform.SetParent(drawObj.gmeParent.transform);
					gameObject20.transform.localPosition = (from + to) / 2f;
					(gameObject20.GetComponent<Image>() as Graphic).color = drawObj.col;
					gameObject20.SetActive(true);
					gameObject20.transform.localScale = new Vector3(length, drawObj.fWidth, 1f);
					gameObject20.transform.eulerAngles = new Vector3(0f, 0f, angle);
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
								GameObject gameObject21 = UnityEngine.Object.Instantiate<GameObject>(gmeImageBaseFull, Vector3.zero, Quaternion.identity);
								gameObject21.transform.SetParent(drawObj.gmeParent.transform);
								gameObject21.transform.localPosition = (from + to) / 2f;
								(gameObject21.GetComponent<Image>() as Graphic).color = drawObj.col;
								gameObject21.SetActive(true);
								gameObject21.transform.localScale = new Vector3(length, drawObj.fWidth, 1f);
								gameObject21.transform.eulerAngles = new Vector3(0f, 0f, angle);
							}
							else if (fromFrac >= 0.5f)
							{
								GameObject gameObject22 = UnityEngine.Object.Instantiate<GameObject>(gmeImageBaseFull, Vector3.zero, Quaternion.identity);
								gameObject22.transform.SetParent(drawObj.gmeParent.transform);
								gameObject22.transform.localPosition = (from + to) / 2f;
								(gameObject22.GetComponent<Image>() as Graphic).color = new Color(0f, 0f, 0f, 0f);
								gameObject22.SetActive(true);
							}
							else
							{
								GameObject gameObject23 = UnityEngine.Object.Instantiate<GameObject>(gmeImageBaseFull, Vector3.zero, Quaternion.identity);
								gameObject23.transform.SetParent(drawObj.gmeParent.transform);
								gameObject23.transform.localPosition = new Vector3(from.x + fBrokenWithWidth * (0.5f - fromFrac) / 2f * Mathf.Cos(rad), from.y + fBrokenWithWidth * (0.5f - fromFrac) / 2f * Mathf.Sin(rad), 0f);
								(gameObject23.GetComponent<Image>() as Graphic).color = drawObj.col;
								gameObject23.SetActive(true);
								gameObject23.transform.localScale = new Vector3(length / (toFrac - fromFrac) * (0.5f - fromFrac), drawObj.fWidth, 1f);
								gameObject23.transform.eulerAngles = new Vector3(0f, 0f, angle);
							}
						}
						else
						{
							GameObject gameObject24 = UnityEngine.Object.Instantiate<GameObject>(gmeImageBaseFull, Vector3.zero, Quaternion.identity);
							gameObject24.transform.SetParent(drawObj.gmeParent.transform);
							gameObject24.transform.localPosition = new Vector3(to.x - fBrokenWithWidth * toFrac / 2f * Mathf.Cos(rad), to.y - fBrokenWithWidth * toFrac / 2f * Mathf.Sin(rad), 0f);
							(gameObject24.GetComponent<Image>() as Graphic).color = drawObj.col;
							gameObject24.SetActive(true);
							gameObject24.transform.localScale = new Vector3(length / (1f + toFrac - fromFrac) * toFrac, drawObj.fWidth, 1f);
							gameObject24.transform.eulerAngles = new Vector3(0f, 0f, angle);
						}
					}
					else
					{
						GameObject gameObject25 = UnityEngine.Object.Instantiate<GameObject>(gmeImageBaseHalf, Vector3.zero, Quaternion.identity);
						gameObject25.transform.SetParent(drawObj.gmeParent.transform);
						gameObject25.transform.localPosition = (from + to) / 2f;
						(gameObject25.GetComponent<Image>() as Graphic).color = drawObj.col;
						gameObject25.SetActive(true);
						gameObject25.transform.localScale = new Vector3(length + 0f, drawObj.fWidth, 1f);
						gameObject25.transform.eulerAngles = new Vector3(0f, 0f, angle);
						Material material = new Material((gameObject25.GetComponent<Image>() as Graphic).material);
						material.mainTextureScale = new Vector2(length / fBrokenWithWidth, 1f);
						int whole = (int)(drawObj.fLengthAll / fBrokenWithWidth);
						float offset = drawObj.fLengthAll / fBrokenWithWidth - whole;
						material.mainTextureOffset = new Vector2(offset, 1f);
						(gameObject25.GetComponent<Image>() as Graphic).material = material;
					}
				}
				drawObj.penLengths.Add(length);
				drawObj.fLengthAll += length;
				if (drawObj.strLineType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(14608))
				{
					GameObject gameObject26 = UnityEngine.Object.Instantiate<GameObject>(gmeImageBaseDot, Vector3.zero, Quaternion.identity);
					gameObject26.transform.SetParent(drawObj.gmeParent.transform);
					gameObject26.transform.localPosition = to;
					gameObject26.transform.localScale = new Vector3(2f * drawObj.fWidth, 2f * drawObj.fWidth, 1f);
					(gameObject26.GetComponent<Image>() as Graphic).color = drawObj.col;
					gameObject26.SetActive(true);
				}
			}
			// isCreated is set only by the ellipse and text branches.
			this.isCreated = true;
		}
		else if (text == DyyVDbaRvM1YfIq9il.KX0HrYNeb(5554))
		{
			GameObject gameObject27 = new GameObject(DyyVDbaRvM1YfIq9il.KX0HrYNeb(14594) + drawObj.iNumber);
			gameObject27.transform.SetParent(gmePanelForDrawingBoard_Paint.transform);
			gameObject27.transform.localPosition = Vector3.zero;
			gameObject27.transform.localScale = new Vector3(1f, 1f, 1f);
			drawObj.gmeParent = gameObject27;
			// A text label is an input field placed at vct2Start, with its colour taken from the
			// drawing.
			GameObject gameObject28 = UnityEngine.Object.Instantiate<GameObject>(gmeInputField, Vector3.zero, Quaternion.identity);
			gameObject28.name = DyyVDbaRvM1YfIq9il.KX0HrYNeb(14636);
			gameObject28.transform.SetParent(drawObj.gmeParent.transform);
			gameObject28.transform.localPosition = drawObj.vct2Start;
			gameObject28.transform.localScale = new Vector3(1f, 1f, 1f);
			gameObject28.SetActive(true);
			(Lab3D.GetChildGameObjectByName(gameObject28, DyyVDbaRvM1YfIq9il.KX0HrYNeb(5554)).GetComponent<Text>() as Graphic).color = drawObj.col;
			// The font size is chosen by matching the pen width to 1, 2.5 or 4.5 times fWidthXiShu
			// within 0.1. Any other width keeps the prefab's font size.
			if (Mathf.Abs(drawObj.fWidth - 1f * fWidthXiShu) < 0.1f)
			{
				Lab3D.GetChildGameObjectByName(gameObject28, DyyVDbaRvM1YfIq9il.KX0HrYNeb(5554)).GetComponent<Text>().fontSize = 13;
			}
			else if (Mathf.Abs(drawObj.fWidth - 2.5f * fWidthXiShu) < 0.1f)
			{
				Lab3D.GetChildGameObjectByName(gameObject28, DyyVDbaRvM1YfIq9il.KX0HrYNeb(5554)).GetComponent<Text>().fontSize = 20;
			}
			else if (Mathf.Abs(drawObj.fWidth - 4.5f * fWidthXiShu) < 0.1f)
			{
				Lab3D.GetChildGameObjectByName(gameObject28, DyyVDbaRvM1YfIq9il.KX0HrYNeb(5554)).GetComponent<Text>().fontSize = 32;
			}
			// The text is assigned after the font size and colour are set, and before the input is
			// finished.
			gameObject28.GetComponent<InputField>().text = drawObj.strText;
			this.isCreated = true;
			// FinishTextInput runs after isCreated is set.
			FinishTextInput(false);
		}
	}
}
