/*
 * Lets the user edit an RGBA color with four sliders and shows it on a preview panel image. Start
 * seeds the sliders and the preview from the color field. OnSliderChanger then rebuilds color from
 * the sliders. When the component is disabled, the color is copied to the gmeReturn image, if one
 * is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class _ColorSetting_S : MonoBehaviour
{
    public Color color;

    public GameObject gmePanelColor;
    public Slider sliderR;
    public Slider sliderG;
    public Slider sliderB;
    public Slider sliderA;

    public GameObject gmeReturn;

    bool isCanSlider;

    void Start()
    {
        //初始化
        sliderR.value = color.r;
        sliderG.value = color.g;
        sliderB.value = color.b;
        sliderA.value = color.a;
        gmePanelColor.GetComponent<Image>().color = color;

        if (Lab3D.showModel == Lab3D.MODE_RTSAR || Lab3D.showModel == Lab3D.MODE_AR)
        {
            // In the two AR display modes the object is flattened onto z = 0 of its parent.
            gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, 0);
        }
    }

    void Update()
    {
        // The flag is first set in the first Update. Calls to OnSliderChanger before that are
        // ignored, so assigning the sliders one by one in Start cannot rebuild color from sliders
        // that are not yet set.
        isCanSlider = true;
    }

    public void OnSliderChanger()
    {
        if (isCanSlider)
        {
            color = new Color(sliderR.value, sliderG.value, sliderB.value, sliderA.value);

            gmePanelColor.GetComponent<Image>().color = color;
        }
    }

    public void OnDisable()
    {
        //disable前颜色同步
        if (gmeReturn != null)
            gmeReturn.GetComponent<Image>().color = color;
    }
}
