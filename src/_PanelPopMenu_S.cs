/*
 * Rebuilds a pop-up menu from labObj.labMenu. It destroys the current child buttons, then
 * instantiates a Resources prefab for each menu entry whose state fits the show type. Finally it
 * sizes its own rectangle from how many buttons were created.
 */
using UnityEngine.UI;
using UnityEngine;

public class _PanelPopMenu_S : MonoBehaviour
{
    public LabObject labObj;

    RectTransform RT;

    public void ReSetRect()
    {
        for (int b = 0; b < gameObject.transform.childCount; b++)
        {
            // Destroy takes effect at the end of the frame, so childCount stays fixed while this
            // loop runs.
            Destroy(gameObject.transform.GetChild(b).gameObject);
        }

        int buttonCount = 0;

        if (labObj != null)
        {
            for (int c = 0; c < labObj.labMenu.iCount; c++)
            {
                bool show = false;

                // Show type 1 accepts states 1 and 3, and type 2 accepts states 1 and 2. Any other
                // show type creates no buttons.
                if (labObj.labMenu.iShowType == 1)
                {
                    show = labObj.labMenu.iMenuState[c] == 1 || labObj.labMenu.iMenuState[c] == 3;
                }
                else if (labObj.labMenu.iShowType == 2)
                {
                    show = labObj.labMenu.iMenuState[c] == 1 || labObj.labMenu.iMenuState[c] == 2;
                }

                if (show)
                {
                    GameObject P = (GameObject)Instantiate(Resources.Load(labObj.labMenu.strMenu[c]), Vector3.zero, Quaternion.identity);
                    P.transform.SetParent(transform);
                    P.transform.localScale = new Vector3(1, 1, 1);
                    // Keeps the prefab's x and y but sets z to 0 in the parent's space.
                    P.transform.localPosition = new Vector3(P.transform.localPosition.x, P.transform.localPosition.y, 0);
                    buttonCount++;
                }
            }
        }

        RT = gameObject.GetComponent<RectTransform>();

        // Up to four buttons fit in one row 50 tall, so 3 buttons give 150 by 50. Beyond four, the
        // width stays 200 and the height rises by 50 for each further group of four. More than 12
        // buttons leaves the old size unchanged.
        if (buttonCount == 0)
        {
            RT.sizeDelta = new Vector2(0, 0);
        }
        else if (buttonCount <= 4)
        {
            RT.sizeDelta = new Vector2(50 * buttonCount, 50);
        }
        else if (buttonCount <= 8)
        {
            RT.sizeDelta = new Vector2(200, 100);
        }
        else if (buttonCount <= 12)
        {
            RT.sizeDelta = new Vector2(200, 150);
        }
    }
}
