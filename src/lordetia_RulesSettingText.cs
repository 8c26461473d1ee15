/*
 * Fills a rules panel with one numbered section of a language-specific text resource, then lays
 * that text out. Start picks the section from lordetia_RulesSetting.numButton, puts the section's
 * first line into the title and the following lines into up to five paragraph objects, and hides
 * the paragraphs it does not fill. It then sizes each paragraph to its preferred height, stacks
 * the paragraphs downward with fixed gaps, turns vertical scrolling on only when their total
 * height exceeds 380, and writes the counts and heights back into static fields of
 * lordetia_RulesSetting. UnFree is a separate public method that sets Lab3D.mouseState to UP.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

public class lordetia_RulesSettingText : MonoBehaviour {

    /// <summary>
    /// tt1 to tt5 must each carry both a Text and a RectTransform, tt1's parent is resized as the
    /// scroll content, and the object three levels above tt1 must carry the ScrollRect.
    /// </summary>
    public GameObject tt1, tt2, tt3, tt4, tt5, Ttitle;


    /// <summary>
    /// Number of paragraphs filled for the current section, from 1 to 5; the switch below uses it
    /// to decide how many heights to sum.
    /// </summary>
    int numActive;
    /// <summary>
    /// Sum of the heights of the filled paragraphs only; it is compared with 380 to decide on
    /// scrolling.
    /// </summary>
    float preferredHeights;


    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Start()
    {
        // The resource name joins a prefix from KX0HrYNeb with Lab3D.languageStr, so each language
        // has its own text asset holding every section.
        string str = Resources.Load(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(0xA22) + Lab3D.languageStr).ToString();
        // numButton is offset by one, so button 0 selects section 1.
        int i = lordetia_RulesSetting.numButton + 1;
        // The section runs from the number followed by one marker up to, but not including, a
        // second marker followed by the same number, so the cut holds the heading line and its
        // paragraphs.
        int strIndex_1 = str.IndexOf(i.ToString() + vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(0xA38));
        int strIndex_2 = str.IndexOf(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(0xA3E) + i.ToString());
        str = str.Substring(strIndex_1, strIndex_2 - strIndex_1);

        string[] strArray_1, strArray_2, strArray_3, strArray_4, strArray_5;

        // Each section number has a fixed paragraph count; these eight sections use four lines
        // after the heading.
        if (i == 1 || i == 2 || i == 6 || i == 11 || i == 15 || i == 18 || i == 20 || i == 21)
        {
            strArray_1 = str.Split('\n');
            // The heading line starts with the section number, so one extra character is dropped
            // once the number has two digits: two characters for 1 to 9, three for 10 and above.
            if (i >= 10)
            {
                Ttitle.GetComponent<Text>().text = strArray_1[0].Substring(3, strArray_1[0].Length - 3);
            }
            else
            {
                Ttitle.GetComponent<Text>().text = strArray_1[0].Substring(2, strArray_1[0].Length - 2);
            }
            if (i == 15)
            {
                // Limits the best-fit font size of the title for this section only.
                Ttitle.GetComponent<Text>().resizeTextMaxSize = 50;
            }
            tt1.GetComponent<Text>().text = strArray_1[1];
            tt2.GetComponent<Text>().text = strArray_1[2];
            tt3.GetComponent<Text>().text = strArray_1[3];
            tt4.GetComponent<Text>().text = strArray_1[4];
            tt5.SetActive(false);
            numActive = 4;
        }
        else if (i == 9 || i == 10 || i == 13 || i == 14 || i == 16 || i == 17)
        {
            // These six sections use two paragraphs, and tt3 to tt5 are hidden.
            strArray_2 = str.Split('\n');
            if (i >= 10)
            {
                Ttitle.GetComponent<Text>().text = strArray_2[0].Substring(3, strArray_2[0].Length - 3);
            }
            else
            {
                Ttitle.GetComponent<Text>().text = strArray_2[0].Substring(2, strArray_2[0].Length - 2);
            }
            if (i == 14)
            {
                Ttitle.GetComponent<Text>().resizeTextMaxSize = 50;
            }
            tt1.GetComponent<Text>().text = strArray_2[1];
            tt2.GetComponent<Text>().text = strArray_2[2];
            tt3.SetActive(false);
            tt4.SetActive(false);
            tt5.SetActive(false);
            numActive = 2;
        }
        else if (i == 4 || i == 7 || i == 8 || i == 19)
        {
            // These four sections use three paragraphs.
            strArray_3 = str.Split('\n');
            if (i >= 10)
            {
                Ttitle.GetComponent<Text>().text = strArray_3[0].Substring(3, strArray_3[0].Length - 3);
            }
            else
            {
                Ttitle.GetComponent<Text>().text = strArray_3[0].Substring(2, strArray_3[0].Length - 2);
            }
            tt1.GetComponent<Text>().text = strArray_3[1];
            tt2.GetComponent<Text>().text = strArray_3[2];
            tt3.GetComponent<Text>().text = strArray_3[3];
            tt4.SetActive(false);
            tt5.SetActive(false);
            numActive = 3;
        }
        else if (i == 3)
        {
            // Section 3 has a one-digit number, so the title always drops two characters here.
            strArray_4 = str.Split('\n');
            Ttitle.GetComponent<Text>().text = strArray_4[0].Substring(2, strArray_4[0].Length - 2);
            tt1.GetComponent<Text>().text = strArray_4[1];
            tt2.SetActive(false);
            tt3.SetActive(false);
            tt4.SetActive(false);
            tt5.SetActive(false);
            numActive = 1;
        }
        else if (i == 5 || i == 12)
        {
            // Sections 5 and 12 fill all five paragraphs, so no paragraph object is hidden.
            strArray_5 = str.Split('\n');
            if (i == 5)
            {
                Ttitle.GetComponent<Text>().text = strArray_5[0].Substring(2, strArray_5[0].Length - 2);
            }
            else
            {
                Ttitle.GetComponent<Text>().text = strArray_5[0].Substring(3, strArray_5[0].Length - 3);
            }
            tt1.GetComponent<Text>().text = strArray_5[1];
            tt2.GetComponent<Text>().text = strArray_5[2];
            tt3.GetComponent<Text>().text = strArray_5[3];
            tt4.GetComponent<Text>().text = strArray_5[4];
            tt5.GetComponent<Text>().text = strArray_5[5];
            numActive = 5;
        }

        // Heights are read from all five paragraphs, hidden ones included, so every object can be
        // sized and placed, while only the filled ones count toward the total.
        float tt1PreferredHeight = tt1.GetComponent<Text>().preferredHeight;
        float tt2PreferredHeight = tt2.GetComponent<Text>().preferredHeight;
        float tt3PreferredHeight = tt3.GetComponent<Text>().preferredHeight;
        float tt4PreferredHeight = tt4.GetComponent<Text>().preferredHeight;
        float tt5PreferredHeight = tt5.GetComponent<Text>().preferredHeight;

        // Width is fixed at 860, and height is set to fit the text.
        tt1.GetComponent<RectTransform>().sizeDelta = new Vector2(860f, tt1PreferredHeight);
        tt2.GetComponent<RectTransform>().sizeDelta = new Vector2(860f, tt2PreferredHeight);
        tt3.GetComponent<RectTransform>().sizeDelta = new Vector2(860f, tt3PreferredHeight);
        tt4.GetComponent<RectTransform>().sizeDelta = new Vector2(860f, tt4PreferredHeight);
        tt5.GetComponent<RectTransform>().sizeDelta = new Vector2(860f, tt5PreferredHeight);

        switch (numActive)
        {
            case 1:
                preferredHeights = tt1PreferredHeight;
                break;
            case 2:
                preferredHeights = tt1PreferredHeight + tt2PreferredHeight;
                break;
            case 3:
                preferredHeights = tt1PreferredHeight + tt2PreferredHeight + tt3PreferredHeight;
                break;
            case 4:
                preferredHeights = tt1PreferredHeight + tt2PreferredHeight + tt3PreferredHeight + tt4PreferredHeight;
                break;
            case 5:
                preferredHeights = tt1PreferredHeight + tt2PreferredHeight + tt3PreferredHeight + tt4PreferredHeight + tt5PreferredHeight;
                break;
        }

        // A total above 380 grows the content to hold every paragraph and enables vertical
        // scrolling; otherwise scrolling is switched off and the content keeps its size.
        if (preferredHeights > 380f)
        {
            // The 60 adds padding beyond the paragraph heights, so a total of 500 gives a content
            // height of 560.
            tt1.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, preferredHeights + 60f);
            tt1.transform.parent.parent.parent.GetComponent<ScrollRect>().vertical = true;
        }
        else
        {
            tt1.transform.parent.parent.parent.GetComponent<ScrollRect>().vertical = false;
        }

        // A paragraph 66 high sits at -45, and each extra unit of height moves it down by half a
        // unit, so a height of 100 gives -62.
        float tt1PosY = -45f - (tt1.GetComponent<Text>().preferredHeight - 66f) / 2f;
        // Each position is treated as a paragraph's middle and is spaced 14 below the previous
        // paragraph's bottom edge; with tt1 at -45 and 66 high, a tt2 40 high lands at -45 - 14 -
        // 33 - 20 = -112.
        float tt2PosY = tt1PosY - 14f - tt1PreferredHeight / 2f - tt2PreferredHeight / 2f;
        float tt3PosY = tt2PosY - 14f - tt2PreferredHeight / 2f - tt3PreferredHeight / 2f;
        float tt4PosY = tt3PosY - 14f - tt3PreferredHeight / 2f - tt4PreferredHeight / 2f;
        float tt5PosY = tt4PosY - 14f - tt4PreferredHeight / 2f - tt5PreferredHeight / 2f;

        tt1.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, tt1PosY);
        tt2.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, tt2PosY);
        tt3.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, tt3PosY);
        tt4.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, tt4PosY);
        tt5.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, tt5PosY);

        // Publishes the paragraph count and the measured heights after layout, for other code to
        // read from lordetia_RulesSetting.
        lordetia_RulesSetting.textShow = numActive;
        // highCount is the summed height without the 60 padding added to the content.
        lordetia_RulesSetting.highCount = preferredHeights;
        lordetia_RulesSetting.highNum01 = tt1PreferredHeight;
        lordetia_RulesSetting.highNum02 = tt2PreferredHeight;
        lordetia_RulesSetting.highNum03 = tt3PreferredHeight;
        lordetia_RulesSetting.highNum04 = tt4PreferredHeight;
        lordetia_RulesSetting.highNum05 = tt5PreferredHeight;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]  
    void Update() {
		
	}


    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]  
    public void UnFree() {
        // Sets Lab3D.mouseState to UP and changes nothing else.
        Lab3D.mouseState = MouseState.UP;
    }

}
