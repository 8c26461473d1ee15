/*
 * Turns a Scrollbar into a two-state toggle: its value is snapped to 0 or 1, and the Image is
 * tinted blue when on and grey when off. Update mirrors the value into switchState every frame.
 * OnDown snaps in the direction the value moved since the last snap, and OnUp snaps to the nearer
 * end. Start and both press handlers keep oldValue equal to the last snapped value.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

public class _Switch_S : MonoBehaviour
{
    /// <summary>
    /// Last snapped value, 0 or 1, against which OnDown measures the direction of a drag.
    /// </summary>
    float oldValue;

    public bool switchState;

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        if (switchState)
        {
            gameObject.GetComponent<Scrollbar>().value = 1;
        }
        else
        {
            gameObject.GetComponent<Scrollbar>().value = 0;
        }
        if (gameObject.GetComponent<Scrollbar>().value > 0.5)
        {
            gameObject.GetComponent<Scrollbar>().value = 1f;
            gameObject.GetComponent<Image>().color = new Color(99f / 255f, 203f / 255f, 255f / 255f);
            oldValue = 1;
        }
        else
        {
            gameObject.GetComponent<Scrollbar>().value = 0f;
            gameObject.GetComponent<Image>().color = new Color(204f / 255f, 204f / 255f, 204f / 255f);
            oldValue = 0;
        }
        // The value is already 0 or 1 here, so this assigns the same number the branch set.
        oldValue = gameObject.GetComponent<Scrollbar>().value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        // A value of exactly 0.5 counts as on here.
        if (gameObject.GetComponent<Scrollbar>().value < 0.5)
        {
            switchState = false;
            gameObject.GetComponent<Image>().color = new Color(204f / 255f, 204f / 255f, 204f / 255f);
        }
        else
        {
            switchState = true;
            gameObject.GetComponent<Image>().color = new Color(99f / 255f, 203f / 255f, 255f / 255f);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDown()
    {
        // With oldValue 0, a value of 0.3 snaps to 1; an unchanged value leaves everything as it
        // is.
        if (gameObject.GetComponent<Scrollbar>().value > oldValue)
        {
            gameObject.GetComponent<Scrollbar>().value = 1;
            gameObject.GetComponent<Image>().color = new Color(99f / 255f, 203f / 255f, 255f / 255f);
            oldValue = 1;
        }
        else if (gameObject.GetComponent<Scrollbar>().value < oldValue)
        {
            gameObject.GetComponent<Scrollbar>().value = 0;
            gameObject.GetComponent<Image>().color = new Color(204f / 255f, 204f / 255f, 204f / 255f);
            oldValue = 0;
        }
        Lab3D.isMouseCtrlButton = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnUp()
    {
        // The threshold splits values so that 0.6 snaps to 1, while 0.5 snaps to 0.
        if (gameObject.GetComponent<Scrollbar>().value > 0.5)
        {
            gameObject.GetComponent<Scrollbar>().value = 1;
            gameObject.GetComponent<Image>().color = new Color(99f / 255f, 203f / 255f, 255f / 255f);
            oldValue = 1;
        }
        else
        {
            gameObject.GetComponent<Scrollbar>().value = 0;
            gameObject.GetComponent<Image>().color = new Color(204f / 255f, 204f / 255f, 204f / 255f);
            oldValue = 0;
        }
    }
}
