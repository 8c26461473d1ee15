/*
 * On start, points a canvas (the assigned one, else this object's own) at
 * OBRORIO.OBRORIO_OBRORIO.MainCamera.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ChangeCamera : MonoBehaviour
{
    public Canvas canvas;

    void Start()
    {
        if (!canvas)
        {
            canvas = GetComponent<Canvas>();
        }
        if (canvas)
        {
            canvas.worldCamera = OBRORIO.OBRORIO_OBRORIO.MainCamera;
        }
    }
    void Update() { }
}
