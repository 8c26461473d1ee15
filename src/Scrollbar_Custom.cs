/*
 * Lets the left and right arrow keys step a Scrollbar, with the step size derived from how many
 * items the scrolled panel holds. The step and current value are static, so every instance shares
 * them.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scrollbar_Custom : MonoBehaviour
{
    public static float changeSpeed;
    public static float sbVal;
    Scrollbar scb;
    float childCounts;//面板中子物体个数，计算滚动大小
    void Start()
    {
        childCounts = this.transform.parent.GetChild(0).GetChild(0).childCount;
        // Example: 16 items give a step of 0.5 per key press. With 0 items, the float division
        // gives infinity, so a single press jumps straight to 0 or 1.
        changeSpeed = 8 / childCounts;

        scb = transform.GetComponent<Scrollbar>();
        sbVal = scb.value;
    }
	void Update () 
    {
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            // The value is clamped to the Scrollbar's 0–1 range before it is written back.
            sbVal -= changeSpeed;
            if (sbVal < 0)
            {
                sbVal = 0;
            }
            scb.value = sbVal;
        }
        else if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            sbVal += changeSpeed;
            if (sbVal > 1)
            {
                sbVal = 1;
            }
            scb.value = sbVal;
        }
	}
}
