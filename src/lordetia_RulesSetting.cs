/*
 * Highlights one rule's text in orange and moves a vertical scrollbar to that rule's section. The
 * position comes from the section heights in highNum01..highNum03 and the total in highCount.
 * textShow gives how many rules are listed, and only counts 1 to 5 move the bar. Start stores the
 * singleton, sets the two colours and finds the scrollbar. It must run before OnChangeColor, which
 * needs gmeScrollBarV. OnRefushColor returns every text to the dim grey.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class lordetia_RulesSetting : MonoBehaviour
{
    public static lordetia_RulesSetting instance;
    public GameObject labRoom;
    public GameObject blackBoard;
    public GameObject environmentBoxA;
    public GameObject reflectionProbe;
    public GameObject lightOut;
    public GameObject currentObj;
    public static bool isShow;
    public static bool isEnter;
    public static int numButton;
    public List<GameObject> mens;
    public GameObject table;
    public List<Text> texts;
    private Color color01;
    private Color color02;
    private GameObject gmeScrollView;
    private GameObject gmeScrollBarV;
    public static int textShow;
    public static float highCount;
    public static float highNum01;
    public static float highNum02;
    public static float highNum03;
    public static float highNum04;
    public static float highNum05;
    private float scrollBarValue;

    public void OnChangeColor(int ruleIndex)
    {
        // ruleIndex must be a valid index into texts. Texts highlighted earlier stay orange until
        // OnRefushColor runs.
        texts[ruleIndex].color = color02;

        // At a total height of 380 or less, nothing is scrolled and only the colour changes.
        if (highCount > 380)
        {
            // Each case divides the heights of the sections above the rule by the total, and the
            // last rule always maps to 1. An index or count not listed leaves scrollBarValue at
            // its previous value, which is still applied below.
            switch (textShow)
            {
                case 1:
                    scrollBarValue = 0 / highCount;
                    break;
                case 2:
                    if (ruleIndex == 0) { scrollBarValue = 0 / highCount; }
                    if (ruleIndex == 1) { scrollBarValue = 1.0f; }
                    break;
                case 3:
                    if (ruleIndex == 0) { scrollBarValue = 0 / highCount; }
                    if (ruleIndex == 1) { scrollBarValue = highNum01 / highCount; }
                    if (ruleIndex == 2) { scrollBarValue = 1.0f; }
                    break;
                case 4:
                    if (ruleIndex == 0) { scrollBarValue = 0 / highCount; }
                    if (ruleIndex == 1) { scrollBarValue = highNum01 / highCount; }
                    // Example: highNum01 = 200, highNum02 = 150 and highCount = 800 give 350 / 800
                    // = 0.4375, so the bar is set to 0.5625.
                    if (ruleIndex == 2) { scrollBarValue = (highNum01 + highNum02) / highCount; }
                    if (ruleIndex == 3) { scrollBarValue = 1.0f; }
                    break;
                case 5:
                    switch (ruleIndex)
                    {
                        case 0:
                            scrollBarValue = 0 / highCount;
                            break;
                        case 1:
                            scrollBarValue = highNum01 / highCount;
                            break;
                        case 2:
                            scrollBarValue = (highNum01 + highNum02) / highCount;
                            break;
                        case 3:
                            scrollBarValue = (highNum01 + highNum02 + highNum03) / highCount;
                            break;
                        case 4:
                            scrollBarValue = 1.0f;
                            break;
                    }
                    break;
            }
            // Inverted because a vertical scrollbar in its default bottom-to-top direction shows
            // the top of the content at 1.
            gmeScrollBarV.GetComponent<Scrollbar>().value = 1 - scrollBarValue;
        }
    }
    public void OnRefushColor()
    {
        for (int i = 0; i < texts.Count; i++)
        {
            texts[i].color = color01;
        }

    }

    // Start is called before the first frame update
    void Start()
    {
        isEnter = false;
        instance = this;
        isShow = true;
        // Grey at about 72% alpha for normal text. color02 is opaque orange for the selected rule.
        color01 = new Color(184.0f / 255.0f, 184.0f / 255.0f, 184.0f / 255.0f, 184.0f / 255.0f);
        color02 = new Color(241.0f / 255.0f, 143.0f / 255.0f, 55.0f / 255.0f, 1f);
        
        // Depends on the hierarchy: the scroll view sits three parents above the first text.
        gmeScrollView = texts[0].transform.parent.parent.parent.gameObject;
        // The third child of the scroll view must carry the Scrollbar component.
        gmeScrollBarV = gmeScrollView.transform.GetChild(2).gameObject;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
