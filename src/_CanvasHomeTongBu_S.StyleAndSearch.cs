/*
 * Switches a lab browser between a list view and a picture view and filters their items by a
 * search string. ChnageStyle stores the view in _style, swaps which panel, button and search field
 * are visible, and copies the query across so both views share it. In the picture view it reruns
 * the handler for LastBtn, then reads remNum, the 1-based scene numbers of the shown tiles, to
 * scroll toward the current scene. SearchLab uses _style to choose between destroying non-matching
 * list rows and hiding non-matching tiles, and in the picture view refills remNum for that scroll
 * calculation.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public partial class _CanvasHomeTongBu_S : MonoBehaviour
{
    /// <summary>
    /// Only 0 (pictures) and 1 (list) change visibility; other values still set _style and refresh.
    /// </summary>
    public void ChnageStyle(int i)
    {
        _style = i;
        refresh = true;
        if (i == 0)
        {
            PanelCenter[0].SetActive(false);
            Btn[0].SetActive(false);
            PanelCenter[1].SetActive(true);
            Btn[1].SetActive(true);
            seachInput_Pic.gameObject.SetActive(true);
            gmePanelItems.SetActive(false);
            seachInput_Pic.text = gmeSearchInputField.text;

            // LastBtn values 0 to 6 pick the category handler to rerun; any other value reruns
            // none.
            if (LastBtn == 0)
            {
                OnQuanBuDown();
            }
            else if (LastBtn == 1)
            {
                OnLiXueDown();
            }
            else if (LastBtn == 2)
            {
                OnNengLiangDown();
            }
            else if (LastBtn == 3)
            {
                OnGuangXueDown();
            }
            else if (LastBtn == 4)
            {
                OnDianXueDown();
            }
            else if (LastBtn == 5)
            {
                OnShengXianXiangDown();
            }
            else if (LastBtn == 6)
            {
                OnTuoZhanDown();
            }

            if (remNum.Count > 12)
            {
                bool found = false;
                // indexNum ends as the count of entries at or below the current scene's number.
                int currentNum = Garvetec_Chu_Labs.SceneNameToIndex(Garvetec_Chu_Labs.currentScene) + 1;
                int indexNum = 0;
                for (int a = 0; a < remNum.Count; a++)
                {
                    if (currentNum >= remNum[a])
                    {
                        indexNum++;
                    }
                    if (currentNum == remNum[a])
                    {
                        found = true;
                    }
                }

                if (found)
                {
                    // Both are ceiling divisions by col: 13 entries with col 5 give 3 rows, and
                    // indexNum 6 falls in row 2.
                    int rowCount = remNum.Count / col;
                    if (remNum.Count % col > 0)
                    {
                        rowCount++;
                    }
                    int currentRow = indexNum / col;
                    if (indexNum % col > 0)
                    {
                        currentRow++;
                    }
                    // With fewer than three rows after the target, the bar goes almost to the
                    // bottom (0.001).
                    if (rowCount - currentRow >= 3)
                    {
                        // Maps the target's row to a scrollbar value, where 1 is the top. Example:
                        // 40 items, col 5, item 23: rowCount 8, currentRow 5, value 1 - 1/5*4 = 0.2.
                        Pic_sliderNum = 1.00f - 1.0f / (rowCount - 3) * (currentRow - 1);
                    }
                    else
                    {
                        Pic_sliderNum = 0.001f;
                    }
                }
                else
                {
                    Pic_sliderNum = 1.00f;
                }
            }
            else
            {
                Pic_sliderNum = 1.00f;
            }

            // ChangeValue writes the same value again after one frame.
            gmeScrollbarVertical_Pic.GetComponent<Scrollbar>().value = Pic_sliderNum;
            StartCoroutine(ChangeValue());
        }
        else if (i == 1)
        {
            PanelCenter[0].SetActive(true);
            Btn[0].SetActive(true);
            PanelCenter[1].SetActive(false);
            Btn[1].SetActive(false);
            seachInput_Pic.gameObject.SetActive(false);
            // Copying back keeps the query typed in the picture view.
            gmeSearchInputField.text = seachInput_Pic.text;
        }
    }
    // 列表重建后等一帧，把滚动条移回顶端
    IEnumerator ChangeVal(GameObject gmeScrollbar)
    {
        yield return null;
        gmeScrollbar.GetComponent<Scrollbar>().value = 1f;
    }
    IEnumerator ChangeValue()
    {
        yield return null;
        // Restores the position computed in ChnageStyle, where ChangeVal resets to the top.
        gmeScrollbarVertical_Pic.GetComponent<Scrollbar>().value = Pic_sliderNum;
    }
    public void SearchLab()
    {
        if (_style == 1)
        {
            // Lowercasing both sides makes Contains case-insensitive.
            string lower = gmeSearchInputField.text.ToLower();
            if (lower == null)
            {
                return;
            }
            int b = 0;
            while (b < gmeContentItems.transform.childCount)
            {
                GameObject child = gmeContentItems.transform.GetChild(b).gameObject;
                if (child.GetComponentInChildren<global::UnityEngine.UI.Text>().text.ToLower().Contains(lower))
                {
                    // Kept rows sit 21 units apart from y 10, so the first is at -11 and the
                    // second at -32.
                    child.transform.localPosition = new Vector2(Lab3D.GetChildGameObjectStartsWith(child, "ItemNameText").GetComponent<Text>().preferredWidth / 4, 10 - 21 * (b + 1));
                }
                else
                {
                    // DestroyImmediate shifts the next child into index b, so b-- cancels the b++
                    // and nothing is skipped; rows removed here are not brought back by this
                    // method.
                    DestroyImmediate(child);
                    b--;
                }
                b++;
            }
            gmeContentItems.GetComponent<RectTransform>().sizeDelta = new Vector2(gmeContentItems.GetComponent<RectTransform>().sizeDelta.x, 21 * gmeContentItems.transform.childCount);
        }
        else if (_style == 0)
        {
            string lower = seachInput_Pic.text.ToLower();
            if (lower == null)
            {
                return;
            }
            // remNum is rebuilt so it lists only matching tiles, in child order.
            remNum.Clear();
            int shown = 0;
            int a = 0;
            while (a < gmeContentItems_Pic.transform.childCount)
            {
                GameObject child = gmeContentItems_Pic.transform.GetChild(a).gameObject;
                gmeContentItems_Pic.transform.GetChild(a).gameObject.SetActive(false);
                if (child.GetComponentInChildren<global::UnityEngine.UI.Text>().text.ToLower().Contains(lower))
                {
                    child.SetActive(true);
                    shown++;
                    remNum.Add(Garvetec_Chu_Labs.SceneNameToIndex(gmeContentItems_Pic.transform.GetChild(a).name) + 1);
                }
                else
                {
                    child.SetActive(false);
                }
                a++;
            }
            // UpdateCol runs before col is read below.
            UpdateCol();
            // Rows are 124 high plus a 25 margin, and a partial row adds another 124 (149). With
            // col 5: 10 tiles give 273, 12 give 397, none give 25.
            if (shown % col == 0)
            {
                gmeContentItems_Pic.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 25 + 124 * (shown / col));
            }
            else
            {
                gmeContentItems_Pic.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 149 + 124 * (shown / col));
            }
        }
        else
        {
            return;
        }
    }
}
