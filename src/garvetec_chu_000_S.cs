/*
 * On Awake, enables the StandaloneInputModule on the assigned _event object and stores this
 * scene's name in Lab3D.currentSceneName.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class garvetec_chu_000_S : MonoBehaviour
{
    public GameObject _canvas_tongbu;
    public GameObject _event;
    public Camera cam;
    private void Awake()
    {
        // Precondition: _event must carry a StandaloneInputModule, or the next line throws.
        StandaloneInputModule standaloneInput = _event.GetComponent<StandaloneInputModule>();
        standaloneInput.enabled = true;
        Lab3D.currentSceneName = "garvetec_chu_000_S";
    }

}
