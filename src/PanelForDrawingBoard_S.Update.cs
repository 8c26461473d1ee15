/*
 * Drives a drawing board each frame. It places the panel once, moves a cursor image to the mouse
 * for the current creation type, and on a press removes hit drawings from drawObjs. While the
 * panel's mouse-down flag is set, it also builds or rebuilds the newest drawObjs entry as UI Image
 * pieces under gmePanelForDrawingBoard_Paint. The stroke type grows by one segment per mouse move.
 * Two-point segments, headed segments, four-sided boxes and CreatEllipsePoints curves are rebuilt
 * in place, and once isCreated is true they reuse earlier children by child index. Dashed lines
 * either get partial solid pieces or a tiled cloned material from SetDashMaterial, with the
 * running length fLengthAll keeping the pattern continuous.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using System.Runtime.CompilerServices;

public partial class PanelForDrawingBoard_S : MonoBehaviour
{
    /// <summary>
    /// Runs once per frame. Everything before the early return works whether or not the panel is
    /// pressed. The switch after it runs only while isPanelForDrawingBoardMouseDown is set, and
    /// every case edits drawObjs[drawObjs.Count - 1], so a drawObj must already be in the list for
    /// the current press before the first drawing frame.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        // One-time layout on the first frame: it slides the panel so its anchored x is minus half
        // the root canvas width and leaves its y as it was. A root rect 1920 wide gives an
        // anchored x of -960.
        if (isFirstUpdate)
        {
            isFirstUpdate = false;
            RectTransform panelRectTransform = transform.GetComponent<RectTransform>();
            Rect parentRect = transform.root.GetComponent<RectTransform>().rect;
            panelRectTransform.anchoredPosition = new Vector2(-parentRect.width / 2f, transform.GetComponent<RectTransform>().anchoredPosition.y);
        }

        // The layer is assigned on every frame, so a layer change made elsewhere is overwritten on
        // the next Update.
        gameObject.layer = LayerMask.NameToLayer("DrawingBoard");

        // In this mode the gmeImageRubber image follows the mouse, and a press tests each drawn
        // object for a hit and removes the ones that are hit.
        if (strCreatType == StringTable.Get(14496))
        {
            gmeImageRubber.transform.position = new Vector3(Lab3D.mouseX, Lab3D.mouseY, 0f);

            if (Lab3D.mouseState == MouseState.DOWN)
            {
                // Each object is tested against the pointer position in the local space of
                // gmeForTrans's parent.
                for (int b = 0; b < drawObjs.Count; b++)
                {
                    string strType = drawObjs[b].strType;
                    // Only objects whose strType is one of the six listed types can be removed;
                    // any other object is skipped.
                    if (strType != vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14512) && strType != vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14522) && strType != vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14534) && strType != vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14548) && strType != vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14560) && strType != vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(5554))
                        continue;

                    bool isErased = false;
                    // gmeForTrans acts as a converter: setting its world position to the mouse and
                    // reading back localPosition gives the mouse in its parent's local
                    // coordinates, which the distance and rect tests then use.
                    gmeForTrans.transform.position = new Vector2(Lab3D.mouseX, Lab3D.mouseY);
                    Vector3 localPos = gmeForTrans.transform.localPosition;

                    // Each consecutive pair of dots is treated as a segment, and a pointer within
                    // 7.5 units of the foot point from Math3D.GetFootOfLine3D counts as a hit. An
                    // object with fewer than two dots has no segments and cannot be hit here.
                    for (int f = 0; f < drawObjs[b].penDots.Count - 1; f++)
                    {
                        Vector3 foot = Math3D.GetFootOfLine3D(new Vector3(localPos.x, localPos.y, 0f), drawObjs[b].penDots[f], drawObjs[b].penDots[f + 1], true);
                        if (Vector2.Distance(new Vector3(localPos.x, localPos.y, 0f), foot) < 7.5f)
                        {
                            // Before anything is destroyed, an OperateRecorder holding a copy of
                            // the object (isClear false) is appended to operateRecorders. Then the
                            // object's parent GameObject and all its pieces are destroyed
                            // immediately, and the entry is removed from drawObjs.
                            OperateRecorder recorder = new OperateRecorder();
                            recorder.strType = StringTable.Get(14578);
                            recorder.isClear = false;
                            recorder.drawObj.Copy(drawObjs[b]);
                            operateRecorders.Add(recorder);
                            DestroyImmediate(drawObjs[b].gmeParent);
                            drawObjs.RemoveAt(b);
                            // isErased ends the segment loop and stops the rect test below,
                            // because after RemoveAt the index b points at a different object or
                            // past the end.
                            isErased = true;
                            break;
                        }
                    }

                    // Objects of the type looked up with key 5554 are also hit by a pointer
                    // strictly inside their rect, even far from any segment. A point exactly on
                    // the border is not a hit.
                    if (!isErased && drawObjs[b].strType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(5554)
                        && localPos.x > drawObjs[b].rect.xMin && localPos.x < drawObjs[b].rect.xMax
                        && localPos.y > drawObjs[b].rect.yMin && localPos.y < drawObjs[b].rect.yMax)
                    {
                        OperateRecorder recorder = new OperateRecorder();
                        recorder.strType = StringTable.Get(14578);
                        recorder.isClear = false;
                        recorder.drawObj.Copy(drawObjs[b]);
                        operateRecorders.Add(recorder);
                        DestroyImmediate(drawObjs[b].gmeParent);
                        drawObjs.RemoveAt(b);
                    }
                }
            }
        }
        else if (strCreatType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14512))
        {
            // In this mode only the gmeImagePen cursor image follows the mouse before the drawing
            // switch.
            gmeImagePen.transform.position = new Vector3(Lab3D.mouseX, Lab3D.mouseY, 0f);
        }
        else if (strCreatType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(5554))
        {
            // For the 5554 type the gmeImageText cursor follows the mouse and is scaled to match
            // the current width.
            gmeImageText.transform.position = new Vector3(Lab3D.mouseX, Lab3D.mouseY, 0f);

            // One of three cursor scales is picked when fWidthNow matches 1, 2.5 or 4.5 times
            // fWidthXiShu within 0.1; any other width keeps the last scale. With fWidthXiShu = 2
            // and fWidthNow = 5 the second test matches and the scale becomes 1.
            if (Mathf.Abs(fWidthNow - 1f * fWidthXiShu) < 0.1)
                gmeImageText.transform.localScale = new Vector3(0.65f, 0.65f, 0.65f);
            else if (Mathf.Abs(fWidthNow - 2.5f * fWidthXiShu) < 0.1)
                gmeImageText.transform.localScale = new Vector3(1f, 1f, 1f);
            else if (Mathf.Abs(fWidthNow - 4.5f * fWidthXiShu) < 0.1)
                gmeImageText.transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
        }

        // Drawing happens only when a creation type is selected and the panel's own mouse-down
        // flag is set. The cursor and removal work above has already run by this point.
        if (strCreatType == "" || !isPanelForDrawingBoardMouseDown)
            return;

        // The dash period grows with the cube root of the pen width: fBroken = 10 and fWidthNow =
        // 8 give about 10 × 2 = 20. The phase arithmetic and SetDashMaterial both read this value,
        // so it has to be set before the switch.
        fBrokenWithWidth = fBroken * Mathf.Pow(fWidthNow, 0.333f);
        float paintScale;

        switch (strCreatType)
        {
            // Stroke type: one segment is appended on each frame the mouse has moved, and pieces
            // built on earlier frames are never changed again.
            case var t when t == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14512):
            {
                var drawObj = drawObjs[drawObjs.Count - 1];
                // First frame of a stroke: it stores the start point with a zero length, creates a
                // parent GameObject named after iNumber under the paint panel, and places a round
                // dot scaled to 2 × fWidthNow, so a single click still leaves a mark.
                if (drawObj.penDots.Count == 0)
                {
                    drawObj.penDots.Add(new Vector2(Lab3D.mouseX, Lab3D.mouseY));
                    drawObj.penLengths.Add(0f);
                    GameObject parent = new GameObject("DrawObj" + drawObj.iNumber);
                    parent.transform.SetParent(gmePanelForDrawingBoard_Paint.transform);
                    parent.transform.localPosition = Vector3.zero;
                    parent.transform.localScale = new Vector3(1f, 1f, 1f);
                    drawObj.gmeParent = parent;

                    GameObject firstDot = Instantiate(gmeImageBaseDot, Vector3.zero, Quaternion.identity);
                    firstDot.transform.SetParent(drawObj.gmeParent.transform);
                    firstDot.transform.position = drawObj.penDots[0];
                    firstDot.transform.localScale = new Vector3(2f * fWidthNow, 2f * fWidthNow, 1f);
                    firstDot.GetComponent<Image>().color = colNow;
                    firstDot.SetActive(true);
                    isCreated = true;
                    break;
                }

                // Frames where the mouse has not moved are skipped, so no duplicate point or
                // zero-length piece is added.
                Vector2 lastDot = drawObj.penDots[drawObj.penDots.Count - 1];
                if (Lab3D.mouseX == lastDot.x && Lab3D.mouseY == lastDot.y)
                    break;

                drawObj.penDots.Add(new Vector2(Lab3D.mouseX, Lab3D.mouseY));
                Vector2 from = drawObj.penDots[drawObj.penDots.Count - 2];
                Vector2 to = drawObj.penDots[drawObj.penDots.Count - 1];
                float length = Vector2.Distance(from, to);
                float rad = Math3D.XYToRad(to.x - from.x, to.y - from.y);
                float angle = rad * Mathf.Rad2Deg;
                // length is measured in world units, so it is divided by the paint panel's world x
                // scale before being used as the piece's local x scale. The thickness fWidthNow is
                // used unchanged.
                paintScale = gmePanelForDrawingBoard_Paint.transform.lossyScale.x;

                // Solid line type (14608): one full image is centred on the segment's midpoint,
                // stretched to its length and rotated to its angle.
                if (strLineType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14608))
                {
                    GameObject segment = Instantiate(gmeImageBaseFull, Vector3.zero, Quaternion.identity);
                    segment.transform.SetParent(drawObj.gmeParent.transform);
                    segment.transform.position = (from + to) / 2f;
                    segment.GetComponent<Image>().color = colNow;
                    segment.SetActive(true);
                    segment.transform.localScale = new Vector3(length / paintScale, fWidthNow, 1f);
                    segment.transform.eulerAngles = new Vector3(0f, 0f, angle);
                }
                else if (strLineType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14620))
                {
                    // Dash phase is the distance drawn so far divided by the period. The integer
                    // part counts whole periods, and the fraction shows where inside a period the
                    // segment starts and ends. Fractions up to 0.5 form the drawn part of a period
                    // and the rest is gap.
                    float startPhase = drawObj.fLengthAll / fBrokenWithWidth;
                    int startIndex = (int)startPhase;
                    float startFraction = startPhase - startIndex;
                    float endPhase = (drawObj.fLengthAll + length) / fBrokenWithWidth;
                    int endIndex = (int)endPhase;
                    float endFraction = endPhase - endIndex;

                    // A segment shorter than one period gets at most one solid piece covering just
                    // its drawn part. Longer segments use the tiled half image in the else branch.
                    if (endPhase - startPhase < 1f)
                    {
                        // The segment crosses a period boundary, so only the part after the
                        // boundary, endFraction of a period, is drawn, ending at to. With period
                        // 10, fLengthAll 28 and length 4, the phases run from 2.8 to 3.2, the
                        // piece width is 4/(1+0.2−0.8)×0.2 = 2, and it is centred 1 unit back from
                        // to.
                        if (startIndex != endIndex)
                        {
                            GameObject piece = Instantiate(gmeImageBaseFull, Vector3.zero, Quaternion.identity);
                            piece.transform.SetParent(drawObj.gmeParent.transform);
                            piece.transform.position = new Vector3(to.x - fBrokenWithWidth * endFraction / 2f * Mathf.Cos(rad), to.y - fBrokenWithWidth * endFraction / 2f * Mathf.Sin(rad), 0f);
                            piece.GetComponent<Image>().color = colNow;
                            piece.SetActive(true);
                            piece.transform.localScale = new Vector3(length / (1f + endFraction - startFraction) * endFraction / paintScale, fWidthNow, 1f);
                            piece.transform.eulerAngles = new Vector3(0f, 0f, angle);
                        }
                        else if (endFraction <= 0.5f)
                        {
                            // The whole segment lies in the drawn part of one period, so it is
                            // drawn full length at its midpoint.
                            GameObject piece = Instantiate(gmeImageBaseFull, Vector3.zero, Quaternion.identity);
                            piece.transform.SetParent(drawObj.gmeParent.transform);
                            piece.transform.position = (from + to) / 2f;
                            piece.GetComponent<Image>().color = colNow;
                            piece.SetActive(true);
                            piece.transform.localScale = new Vector3(length / paintScale, fWidthNow, 1f);
                            piece.transform.eulerAngles = new Vector3(0f, 0f, angle);
                        }
                        else if (startFraction < 0.5f)
                        {
                            // The segment starts in the drawn part and ends in the gap, so only
                            // the part up to phase 0.5 is drawn, starting at from. With period 10,
                            // fLengthAll 23 and length 5, the phases run from 2.3 to 2.8, the
                            // width is 5/0.5×0.2 = 2, and it is centred 1 unit past from. If both
                            // ends fall in the gap, no piece is created.
                            GameObject piece = Instantiate(gmeImageBaseFull, Vector3.zero, Quaternion.identity);
                            piece.transform.SetParent(drawObj.gmeParent.transform);
                            piece.transform.position = new Vector3(from.x + fBrokenWithWidth * (0.5f - startFraction) / 2f * Mathf.Cos(rad), from.y + fBrokenWithWidth * (0.5f - startFraction) / 2f * Mathf.Sin(rad), 0f);
                            piece.GetComponent<Image>().color = colNow;
                            piece.SetActive(true);
                            piece.transform.localScale = new Vector3(length / (endFraction - startFraction) * (0.5f - startFraction) / paintScale, fWidthNow, 1f);
                            piece.transform.eulerAngles = new Vector3(0f, 0f, angle);
                        }
                    }
                    else
                    {
                        // A segment of a period or longer gets one gmeImageBaseHalf piece. A new
                        // material copied from its current material repeats the texture
                        // length/period times and is offset by the fractional phase, so the
                        // pattern picks up where the previous segment stopped.
                        GameObject segment = Instantiate(gmeImageBaseHalf, Vector3.zero, Quaternion.identity);
                        segment.transform.SetParent(drawObj.gmeParent.transform);
                        segment.transform.position = (from + to) / 2f;
                        segment.GetComponent<Image>().color = colNow;
                        segment.SetActive(true);
                        segment.transform.localScale = new Vector3(length / paintScale, fWidthNow, 1f);
                        segment.transform.eulerAngles = new Vector3(0f, 0f, angle);
                        Material material = new Material(segment.GetComponent<Image>().material);
                        material.mainTextureScale = new Vector2(length / fBrokenWithWidth, 1f);
                        int wholeDashes = (int)(drawObj.fLengthAll / fBrokenWithWidth);
                        float dashOffset = drawObj.fLengthAll / fBrokenWithWidth - wholeDashes;
                        material.mainTextureOffset = new Vector2(dashOffset, 1f);
                        segment.GetComponent<Image>().material = material;
                    }
                }

                // The lengths are updated only after drawing, because the dash phase above must
                // use the total from before this segment.
                drawObj.penLengths.Add(length);
                drawObj.fLengthAll += length;

                // Solid strokes get a round dot at each new point, so the joint between two
                // differently rotated segments is covered.
                if (strLineType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14608))
                {
                    GameObject dot = Instantiate(gmeImageBaseDot, Vector3.zero, Quaternion.identity);
                    dot.transform.SetParent(drawObj.gmeParent.transform);
                    dot.transform.position = to;
                    dot.transform.localScale = new Vector3(2f * fWidthNow, 2f * fWidthNow, 1f);
                    dot.GetComponent<Image>().color = colNow;
                    dot.SetActive(true);
                }
                break;
            }

            // Two-point segment type: the first frame stores the start point, and every later move
            // rebuilds a single piece from penDots[0] to the current mouse.
            case var t when t == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14522):
            {
                var drawObj = drawObjs[drawObjs.Count - 1];
                if (drawObj.penDots.Count == 0)
                {
                    drawObj.penDots.Add(new Vector2(Lab3D.mouseX, Lab3D.mouseY));
                    drawObj.penLengths.Add(0f);
                    GameObject parent = new GameObject("DrawObj" + drawObj.iNumber);
                    parent.transform.SetParent(gmePanelForDrawingBoard_Paint.transform);
                    parent.transform.localPosition = Vector3.zero;
                    parent.transform.localScale = new Vector3(1f, 1f, 1f);
                    drawObj.gmeParent = parent;
                    break;
                }

                Vector2 lastDot = drawObj.penDots[drawObj.penDots.Count - 1];
                if (Lab3D.mouseX == lastDot.x && Lab3D.mouseY == lastDot.y)
                    break;

                // isCreated shows whether the second point and its piece already exist. If they
                // do, the end point is overwritten and child 0 is reused; if not, both are added.
                // penLengths gets a length only on the frame that builds the piece.
                if (isCreated)
                    drawObj.penDots[drawObj.penDots.Count - 1] = new Vector2(Lab3D.mouseX, Lab3D.mouseY);
                else
                    drawObj.penDots.Add(new Vector2(Lab3D.mouseX, Lab3D.mouseY));

                Vector2 start = drawObj.penDots[drawObj.penDots.Count - 2];
                Vector2 end = drawObj.penDots[drawObj.penDots.Count - 1];
                float length = Vector2.Distance(start, end);
                float angle = Math3D.XYToRad(end.x - start.x, end.y - start.y) * Mathf.Rad2Deg;
                paintScale = gmePanelForDrawingBoard_Paint.transform.lossyScale.x;

                if (!isCreated)
                    drawObj.penLengths.Add(length);

                // Child 0 is the only child, the piece made on the first frame with movement, and
                // both line-type branches rely on that.
                if (strLineType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14608))
                {
                    GameObject segment = isCreated
                        ? drawObj.gmeParent.transform.GetChild(0).gameObject
                        : Instantiate(gmeImageBaseFull, Vector3.zero, Quaternion.identity);
                    segment.transform.SetParent(drawObj.gmeParent.transform);
                    segment.transform.position = (start + end) / 2f;
                    segment.GetComponent<Image>().color = colNow;
                    segment.SetActive(true);
                    segment.transform.localScale = new Vector3(length / paintScale, fWidthNow, 1f);
                    segment.transform.eulerAngles = new Vector3(0f, 0f, angle);
                }
                else if (strLineType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14620))
                {
                    GameObject segment = isCreated
                        ? drawObj.gmeParent.transform.GetChild(0).gameObject
                        : Instantiate(gmeImageBaseHalf, Vector3.zero, Quaternion.identity);
                    segment.transform.SetParent(drawObj.gmeParent.transform);
                    segment.transform.position = (start + end) / 2f;
                    segment.GetComponent<Image>().color = colNow;
                    segment.SetActive(true);
                    segment.transform.localScale = new Vector3(length / paintScale, fWidthNow, 1f);
                    segment.transform.eulerAngles = new Vector3(0f, 0f, angle);
                    // The dashed piece is tiled by SetDashMaterial. With false, the earlier clone
                    // is destroyed unless it is gmeImageBaseHalf's template material.
                    SetDashMaterial(segment, length, drawObj.fLengthAll, false);
                }

                // After every rebuild, vct2Start and vct2End are kept equal to penDots[0] and
                // penDots[1].
                isCreated = true;
                drawObj.vct2Start = drawObj.penDots[0];
                drawObj.vct2End = drawObj.penDots[1];
                break;
            }

            // Headed segment type: a shaft from the press point plus a gmeImageBaseArrow image at
            // the current mouse.
            case var t when t == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14534):
            {
                var drawObj = drawObjs[drawObjs.Count - 1];
                if (drawObj.penDots.Count == 0)
                {
                    drawObj.penDots.Add(new Vector2(Lab3D.mouseX, Lab3D.mouseY));
                    drawObj.penLengths.Add(0f);
                    GameObject parent = new GameObject("DrawObj" + drawObj.iNumber);
                    parent.transform.SetParent(gmePanelForDrawingBoard_Paint.transform);
                    parent.transform.localPosition = Vector3.zero;
                    parent.transform.localScale = new Vector3(1f, 1f, 1f);
                    drawObj.gmeParent = parent;
                    break;
                }

                Vector2 lastDot = drawObj.penDots[drawObj.penDots.Count - 1];
                if (Lab3D.mouseX == lastDot.x && Lab3D.mouseY == lastDot.y)
                    break;

                if (isCreated)
                    drawObj.penDots[drawObj.penDots.Count - 1] = new Vector2(Lab3D.mouseX, Lab3D.mouseY);
                else
                    drawObj.penDots.Add(new Vector2(Lab3D.mouseX, Lab3D.mouseY));

                Vector2 start = drawObj.penDots[drawObj.penDots.Count - 2];
                Vector2 end = drawObj.penDots[drawObj.penDots.Count - 1];
                Vector2 tip = drawObj.penDots[drawObj.penDots.Count - 1];
                // The shaft stops 10 units short of the tip so the head image can sit at the tip,
                // and a distance of 10 or less clamps the shaft to 1. For start (0,0) and tip
                // (30,40), the distance is 50, the shaft is 40, and end becomes (24,32).
                float length = Vector2.Distance(start, end) - 10f;
                if (length <= 0f)
                    length = 1f;
                // end is recomputed along the start-to-tip direction using the shortened length,
                // while tip keeps the real mouse point.
                end = start + (tip - start).normalized * length;
                float angle = Math3D.XYToRad(end.x - start.x, end.y - start.y) * Mathf.Rad2Deg;
                paintScale = gmePanelForDrawingBoard_Paint.transform.lossyScale.x;

                if (!isCreated)
                    drawObj.penLengths.Add(length);

                if (strLineType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14608))
                {
                    // The shaft is created first, so it is child 0; reuse depends on that order.
                    GameObject shaft = isCreated
                        ? drawObj.gmeParent.transform.GetChild(0).gameObject
                        : Instantiate(gmeImageBaseFull, Vector3.zero, Quaternion.identity);
                    shaft.transform.SetParent(drawObj.gmeParent.transform);
                    shaft.transform.position = (start + end) / 2f;
                    shaft.GetComponent<Image>().color = colNow;
                    shaft.SetActive(true);
                    shaft.transform.localScale = new Vector3(length / paintScale, fWidthNow, 1f);
                    shaft.transform.eulerAngles = new Vector3(0f, 0f, angle);
                }
                else if (strLineType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14620))
                {
                    GameObject shaft = isCreated
                        ? drawObj.gmeParent.transform.GetChild(0).gameObject
                        : Instantiate(gmeImageBaseHalf, Vector3.zero, Quaternion.identity);
                    shaft.transform.SetParent(drawObj.gmeParent.transform);
                    shaft.transform.position = (start + end) / 2f;
                    shaft.GetComponent<Image>().color = colNow;
                    shaft.SetActive(true);
                    shaft.transform.localScale = new Vector3(length / paintScale, fWidthNow, 1f);
                    shaft.transform.eulerAngles = new Vector3(0f, 0f, angle);
                    SetDashMaterial(shaft, length, drawObj.fLengthAll, false);
                }

                // The head is child 1 because it is created after the shaft. It sits at the full,
                // unshortened tip, rotated to the shaft angle and scaled by 1.2 × width^0.3, so
                // thicker lines get only slightly larger heads: width 8 gives about 2.24.
                GameObject head = isCreated
                    ? drawObj.gmeParent.transform.GetChild(1).gameObject
                    : Instantiate(gmeImageBaseArrow, Vector3.zero, Quaternion.identity);
                head.transform.SetParent(drawObj.gmeParent.transform);
                head.transform.position = tip;
                head.GetComponent<Image>().color = colNow;
                head.SetActive(true);
                head.transform.localScale = new Vector3(1.2f * Mathf.Pow(fWidthNow, 0.3f), 1.2f * Mathf.Pow(fWidthNow, 0.3f), 1f);
                head.transform.eulerAngles = new Vector3(0f, 0f, angle);

                isCreated = true;
                drawObj.vct2Start = drawObj.penDots[0];
                drawObj.vct2End = drawObj.penDots[1];
                break;
            }

            // Axis-aligned box type: the corners come from the press point penDots[0] and the
            // current mouse.
            case var t when t == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14548):
            {
                var drawObj = drawObjs[drawObjs.Count - 1];
                if (drawObj.penDots.Count == 0)
                {
                    drawObj.penDots.Add(new Vector2(Lab3D.mouseX, Lab3D.mouseY));
                    GameObject parent = new GameObject("DrawObj" + drawObj.iNumber);
                    parent.transform.SetParent(gmePanelForDrawingBoard_Paint.transform);
                    parent.transform.localPosition = Vector3.zero;
                    parent.transform.localScale = new Vector3(1f, 1f, 1f);
                    drawObj.gmeParent = parent;
                    break;
                }

                Vector2 lastDot = drawObj.penDots[drawObj.penDots.Count - 1];
                if (Lab3D.mouseX == lastDot.x && Lab3D.mouseY == lastDot.y)
                    break;

                // Once built, penDots holds five points: origin, (origin.x, mouse.y), mouse,
                // (mouse.x, origin.y), then origin again. Rebuild frames overwrite the three
                // middle points, counted from the end, and the first build appends four. Origin
                // (0,0) with mouse (40,30) gives (0,0), (0,30), (40,30), (40,0), (0,0).
                Vector2 origin = drawObj.penDots[0];
                if (isCreated)
                {
                    drawObj.penDots[drawObj.penDots.Count - 4] = new Vector2(origin.x, Lab3D.mouseY);
                    drawObj.penDots[drawObj.penDots.Count - 3] = new Vector2(Lab3D.mouseX, Lab3D.mouseY);
                    drawObj.penDots[drawObj.penDots.Count - 2] = new Vector2(Lab3D.mouseX, origin.y);
                }
                else
                {
                    drawObj.penDots.Add(new Vector2(origin.x, Lab3D.mouseY));
                    drawObj.penDots.Add(new Vector2(Lab3D.mouseX, Lab3D.mouseY));
                    drawObj.penDots.Add(new Vector2(Lab3D.mouseX, origin.y));
                    drawObj.penDots.Add(drawObj.penDots[0]);
                }

                paintScale = gmePanelForDrawingBoard_Paint.transform.lossyScale.x;

                // The four sides are drawn in order, side 3 closes back to penDots[0], and the
                // sides become children 0 to 3 in creation order.
                for (int side = 0; side < 4; side++)
                {
                    Vector2 start = drawObj.penDots[side];
                    Vector2 end = side == 3 ? drawObj.penDots[0] : drawObj.penDots[side + 1];
                    float length = Vector2.Distance(start, end);
                    float angle = Math3D.XYToRad(end.x - start.x, end.y - start.y) * Mathf.Rad2Deg;

                    if (!isCreated)
                        drawObj.penLengths.Add(length);

                    if (strLineType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14608))
                    {
                        GameObject edge = isCreated
                            ? drawObj.gmeParent.transform.GetChild(side).gameObject
                            : Instantiate(gmeImageBaseFull, Vector3.zero, Quaternion.identity);
                        edge.transform.SetParent(drawObj.gmeParent.transform);
                        edge.transform.position = (start + end) / 2f;
                        edge.GetComponent<Image>().color = colNow;
                        edge.SetActive(true);
                        // Each side is lengthened by fWidthNow, half the thickness past each end,
                        // so the corners of thick sides overlap instead of leaving notches.
                        edge.transform.localScale = new Vector3((length + fWidthNow) / paintScale, fWidthNow, 1f);
                        edge.transform.eulerAngles = new Vector3(0f, 0f, angle);
                    }
                    else if (strLineType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14620))
                    {
                        GameObject edge = isCreated
                            ? drawObj.gmeParent.transform.GetChild(side).gameObject
                            : Instantiate(gmeImageBaseHalf, Vector3.zero, Quaternion.identity);
                        edge.transform.SetParent(drawObj.gmeParent.transform);
                        edge.transform.position = (start + end) / 2f;
                        edge.GetComponent<Image>().color = colNow;
                        edge.SetActive(true);
                        edge.transform.localScale = new Vector3((length + fWidthNow) / paintScale, fWidthNow, 1f);
                        edge.transform.eulerAngles = new Vector3(0f, 0f, angle);
                        // Each side's dash pattern uses the same fLengthAll, which this case never
                        // advances, so all four sides start at the same phase.
                        SetDashMaterial(edge, length, drawObj.fLengthAll, false);
                    }
                }

                drawObj.penLengths.Add(0f);
                isCreated = true;
                // rect is reset on every frame to span from the press point to the current mouse
                // corner.
                drawObj.rect.xMin = drawObj.penDots[0].x;
                drawObj.rect.yMin = drawObj.penDots[0].y;
                drawObj.rect.xMax = drawObj.penDots[2].x;
                drawObj.rect.yMax = drawObj.penDots[2].y;
                break;
            }

            // Closed-curve type: rect runs from the press point to the current mouse.
            // CreatEllipsePoints gets 120 as the point count plus the rect's centre and half
            // extents, and the pieces are then rebuilt from penDots on every frame.
            case var t when t == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14560):
            {
                var drawObj = drawObjs[drawObjs.Count - 1];
                if (drawObj.penDots.Count == 0)
                {
                    drawObj.rect.xMin = Lab3D.mouseX;
                    drawObj.rect.yMin = Lab3D.mouseY;
                    drawObj.penDots.Add(new Vector2(Lab3D.mouseX, Lab3D.mouseY));
                    GameObject parent = new GameObject("DrawObj" + drawObj.iNumber);
                    parent.transform.SetParent(gmePanelForDrawingBoard_Paint.transform);
                    parent.transform.localPosition = Vector3.zero;
                    parent.transform.localScale = new Vector3(1f, 1f, 1f);
                    drawObj.gmeParent = parent;
                    break;
                }

                // Nothing is rebuilt while the mouse is still at the press point, since that would
                // give a zero-size rect.
                if (Lab3D.mouseX == drawObj.rect.xMin && Lab3D.mouseY == drawObj.rect.yMin)
                    break;

                drawObj.rect.xMax = Lab3D.mouseX;
                drawObj.rect.yMax = Lab3D.mouseY;
                int ellipsePointCount = 120;
                Rect bounds = drawObj.rect;
                CreatEllipsePoints(drawObj, ellipsePointCount, bounds.center, bounds.width / 2f, bounds.height / 2f);
                // fLengthAll restarts at 0 on each rebuild, so the dash phase runs from the first
                // point around the curve instead of adding up across frames.
                drawObj.fLengthAll = 0f;
                paintScale = gmePanelForDrawingBoard_Paint.transform.lossyScale.x;

                // Each point joins the next one, and the last joins back to the first to close the
                // curve.
                for (int index = 0; index < drawObj.penDots.Count; index++)
                {
                    Vector2 start = drawObj.penDots[index];
                    Vector2 end = index == drawObj.penDots.Count - 1 ? drawObj.penDots[0] : drawObj.penDots[index + 1];
                    float length = Vector2.Distance(start, end);
                    float rad = Math3D.XYToRad(end.x - start.x, end.y - start.y);
                    float angle = rad * Mathf.Rad2Deg;

                    if (strLineType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14608))
                    {
                        // With solid lines each point owns two children in creation order: its
                        // segment at index*2 and its joint dot at index*2+1. Reuse looks them up
                        // by those indexes.
                        GameObject segment = isCreated
                            ? drawObj.gmeParent.transform.GetChild(index * 2).gameObject
                            : Instantiate(gmeImageBaseFull, Vector3.zero, Quaternion.identity);
                        segment.transform.SetParent(drawObj.gmeParent.transform);
                        segment.transform.position = (start + end) / 2f;
                        segment.GetComponent<Image>().color = colNow;
                        segment.SetActive(true);
                        segment.transform.localScale = new Vector3(length / paintScale, fWidthNow, 1f);
                        segment.transform.eulerAngles = new Vector3(0f, 0f, angle);
                    }
                    else if (strLineType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14620))
                    {
                        // This is the same phase arithmetic as the stroke type, applied around the
                        // curve with fLengthAll advancing after each point.
                        float startPhase = drawObj.fLengthAll / fBrokenWithWidth;
                        int startIndex = (int)startPhase;
                        float startFraction = startPhase - startIndex;
                        float endPhase = (drawObj.fLengthAll + length) / fBrokenWithWidth;
                        int endIndex = (int)endPhase;
                        float endFraction = endPhase - endIndex;

                        if (endPhase - startPhase < 1f)
                        {
                            // Unlike the stroke case, every point produces exactly one piece here,
                            // even when its whole span is gap, so each dashed child's index
                            // matches its point index.
                            GameObject piece = isCreated
                                ? drawObj.gmeParent.transform.GetChild(index).gameObject
                                : Instantiate(gmeImageBaseFull, Vector3.zero, Quaternion.identity);
                            piece.transform.SetParent(drawObj.gmeParent.transform);

                            if (startIndex != endIndex)
                            {
                                piece.transform.position = new Vector3(end.x - fBrokenWithWidth * endFraction / 2f * Mathf.Cos(rad), end.y - fBrokenWithWidth * endFraction / 2f * Mathf.Sin(rad), 0f);
                                piece.GetComponent<Image>().color = colNow;
                                piece.SetActive(true);
                                piece.transform.localScale = new Vector3(length / (1f + endFraction - startFraction) * endFraction / paintScale, fWidthNow, 1f);
                                piece.transform.eulerAngles = new Vector3(0f, 0f, angle);
                            }
                            else if (endFraction <= 0.5f)
                            {
                                piece.transform.position = (start + end) / 2f;
                                piece.GetComponent<Image>().color = colNow;
                                piece.SetActive(true);
                                piece.transform.localScale = new Vector3(length / paintScale, fWidthNow, 1f);
                                piece.transform.eulerAngles = new Vector3(0f, 0f, angle);
                            }
                            else if (startFraction >= 0.5f)
                            {
                                // The whole span lies in the gap, so the piece is kept but made
                                // fully transparent and still holds its child slot for reuse.
                                piece.transform.position = (start + end) / 2f;
                                piece.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
                                piece.SetActive(true);
                            }
                            else
                            {
                                piece.transform.position = new Vector3(start.x + fBrokenWithWidth * (0.5f - startFraction) / 2f * Mathf.Cos(rad), start.y + fBrokenWithWidth * (0.5f - startFraction) / 2f * Mathf.Sin(rad), 0f);
                                piece.GetComponent<Image>().color = colNow;
                                piece.SetActive(true);
                                piece.transform.localScale = new Vector3(length / (endFraction - startFraction) * (0.5f - startFraction) / paintScale, fWidthNow, 1f);
                                piece.transform.eulerAngles = new Vector3(0f, 0f, angle);
                            }
                        }
                        else
                        {
                            GameObject segment = isCreated
                                ? drawObj.gmeParent.transform.GetChild(index).gameObject
                                : Instantiate(gmeImageBaseHalf, Vector3.zero, Quaternion.identity);
                            segment.transform.SetParent(drawObj.gmeParent.transform);
                            segment.transform.position = (start + end) / 2f;
                            segment.GetComponent<Image>().color = colNow;
                            segment.SetActive(true);
                            segment.transform.localScale = new Vector3(length / paintScale, fWidthNow, 1f);
                            segment.transform.eulerAngles = new Vector3(0f, 0f, angle);
                            // This passes true because a reused child may have been made from
                            // gmeImageBaseFull on an earlier frame, and that prefab's template
                            // material must be kept.
                            SetDashMaterial(segment, length, drawObj.fLengthAll, true);
                        }
                    }

                    // The lengths advance after each point, so the next point's dash phase
                    // continues from this one.
                    drawObj.penLengths.Add(length);
                    drawObj.fLengthAll += length;

                    if (strLineType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14608))
                    {
                        GameObject dot = isCreated
                            ? drawObj.gmeParent.transform.GetChild(index * 2 + 1).gameObject
                            : Instantiate(gmeImageBaseDot, Vector3.zero, Quaternion.identity);
                        dot.transform.SetParent(drawObj.gmeParent.transform);
                        dot.transform.position = end;
                        dot.transform.localScale = new Vector3(2f * fWidthNow / paintScale, 2f * fWidthNow, 1f);
                        dot.GetComponent<Image>().color = colNow;
                        dot.SetActive(true);
                    }
                }

                // Marks the curve as built, so later frames reuse the existing children instead of
                // creating new ones.
                isCreated = true;
                break;
            }
        }
    }

    /// <summary>
    /// Gives a piece its own material copy. The texture repeats length/fBrokenWithWidth times and
    /// is offset by the fractional part of fLengthAll/fBrokenWithWidth to continue the dash phase.
    /// Period 20, length 50 and fLengthAll 30 give scale 2.5 and offset 0.5. The old material is
    /// destroyed unless it is gmeImageBaseHalf's template or, with isFullBaseKept,
    /// gmeImageBaseFull's; this frees copies made on earlier frames when a child is reused.
    /// </summary>
    private void SetDashMaterial(GameObject gmeSegment, float length, float fLengthAll, bool isFullBaseKept)
    {
        Image image = gmeSegment.GetComponent<Image>();
        Material oldMaterial = image.material;
        Material material = new Material(oldMaterial);
        material.mainTextureScale = new Vector2(length / fBrokenWithWidth, 1f);
        int wholeDashes = (int)(fLengthAll / fBrokenWithWidth);
        float dashOffset = fLengthAll / fBrokenWithWidth - wholeDashes;
        material.mainTextureOffset = new Vector2(dashOffset, 1f);
        image.material = material;
        if (oldMaterial != gmeImageBaseHalf.GetComponent<Image>().material && (!isFullBaseKept || oldMaterial != gmeImageBaseFull.GetComponent<Image>().material))
            Destroy(oldMaterial);
    }
}
