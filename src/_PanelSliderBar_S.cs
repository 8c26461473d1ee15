/*
 * Binds a UI slider to one of two float fields on a LabObject and keeps the panel on screen beside
 * a world object. Start copies the field into the slider, OnSliderValueChange writes the slider
 * back, and OnSliderDown sets the shared Lab3D flag.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

public class _PanelSliderBar_S : MonoBehaviour
{
    public Vector2 relativePosition;

    public LabObject labObject;

    public GameObject gmeRelative;
    public GameObject gmeSlider;

    /// <summary>
    /// Only "Ctrl1" and "Ctrl2" select a field; any other value leaves the slider unbound.
    /// </summary>
    public string strType;

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        if (labObject == null)
        {
            return;
        }
        if (strType == "Ctrl1")
        {
            gmeSlider.GetComponent<Slider>().value = labObject.fSwitch1;
        }
        else if (strType == "Ctrl2")
        {
            gmeSlider.GetComponent<Slider>().value = labObject.fSwitch2;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        if (gmeRelative != null)
        {
            Vector3 pos = Camera.main.WorldToScreenPoint(gmeRelative.transform.position);
            // relativePosition is a screen-space offset added to the projected point, and z is
            // forced to 0.
            transform.position = new Vector3(pos.x + relativePosition.x, pos.y + relativePosition.y, 0);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnSliderDown()
    {
        Lab3D.isMouseCtrlButton = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnSliderValueChange()
    {
        if (labObject == null)
        {
            return;
        }
        if (strType == "Ctrl1")
        {
            labObject.fSwitch1 = gmeSlider.GetComponent<Slider>().value;
        }
        else if (strType == "Ctrl2")
        {
            labObject.fSwitch2 = gmeSlider.GetComponent<Slider>().value;
        }
    }

}
