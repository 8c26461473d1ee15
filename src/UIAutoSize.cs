/*
 * Makes the attached canvas an 800 by 450 world-space canvas on Awake, disables any
 * GraphicRaycaster and ensures an enabled WorldCanvasRaycast handles its pointer input instead. It
 * also sets the static isCanvasHomeTongBu flag from whether an object named VR exists.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class UIAutoSize : MonoBehaviour
{
    private Canvas mCanvas; //Canvas组件引用
    private RectTransform _canvasRect;
    private Vector3 offset;
    public static bool isCanvasHomeTongBu = false;

    private void Awake()
    {
        _canvasRect = base.GetComponent<RectTransform>();
        mCanvas = base.transform.GetComponent<Canvas>();
        mCanvas.renderMode = RenderMode.WorldSpace;
        mCanvas.worldCamera = null;
        base.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(800f, 450f);
        if (base.transform.GetComponent<GraphicRaycaster>())
        {
            base.transform.GetComponent<GraphicRaycaster>().enabled = false;
        }
        if (base.gameObject.GetComponent<WorldCanvasRaycast>() == null)
        {
            base.gameObject.AddComponent<WorldCanvasRaycast>();
        }
        else
        {
            base.gameObject.GetComponent<WorldCanvasRaycast>().enabled = true;
        }
        offset = new Vector3(0f, 0.781f, 0.585f);
        // The flag is static, so the last UIAutoSize to wake decides what every reader sees.
        if (GameObject.Find("VR"))
        {
            isCanvasHomeTongBu = true;
        }
        else
        {
            isCanvasHomeTongBu = false;
        }
    }
}
