/*
 * Sets up scene-wide UI helpers. Awake finds the main camera script and makes sure it carries a
 * highlight manager. Start spawns a mask panel sized to the canvas, then adds a button-down
 * handler to every button and a highlight manager to every Highlighter in the active scene,
 * inactive ones included. Each frame after the camera script clears both of its flags, Update
 * hides the mask, and in the Start scene it also hides the canvas.
 */
using HighlightingSystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class _JDUIMgr_S:MonoBehaviour
{
    private GameObject gmeCanvas;
    private GameObject gmeCanvasPanelMask;
    public static CameraMain_S cameraMain_S;

    private void Awake()
    {
        // Fails if no object named _CameraMain exists. The public static field gives other scripts
        // access to the camera script.
        cameraMain_S = GameObject.Find("_CameraMain").GetComponent<CameraMain_S>();
        if (cameraMain_S.GetComponent<_JDUIHighLightMgr_S>() == null)
        {
            cameraMain_S.gameObject.AddComponent<_JDUIHighLightMgr_S>();
        }

    }


    void Start () {
        gmeCanvas = GameObject.Find("CanvasPanel");

        gmeCanvasPanelMask = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Panel"), gmeCanvas.transform);
        gmeCanvasPanelMask.transform.parent = gmeCanvas.transform;
        gmeCanvasPanelMask.transform.localScale = Vector3.one;
        // Copying sizeDelta makes the mask cover the whole canvas.
        gmeCanvasPanelMask.GetComponent<RectTransform>().sizeDelta = gmeCanvas.GetComponent<RectTransform>().sizeDelta;

        Scene scene = SceneManager.GetActiveScene();
        GameObject[] gems = scene.GetRootGameObjects();

        for (int i = 0; i < gems.Length; i++)
        {
            UnityEngine.UI.Button[] picBtn = gems[i].GetComponentsInChildren<UnityEngine.UI.Button>(true);
            Highlighter[] highlighters = gems[i].GetComponentsInChildren<Highlighter>(true);

            for (int j = 0; j < picBtn.Length; j++)
            {
                 picBtn[j].gameObject.AddComponent<_JDUIButtonDown>();     
            }
            for (int j = 0; j < highlighters.Length; j++)
            {
                highlighters[j].gameObject.AddComponent<_JDObjHighLightMgr_S>();
            }
        }

    }

    void Update()
    {
        // Update depends on Start having assigned gmeCanvasPanelMask, and Unity runs Start before
        // the first Update.
        if (cameraMain_S.isMengTaiQiing)
            return;
        if (cameraMain_S.isFirstUpdate)
            return;

        gmeCanvasPanelMask.SetActive(false);
        if (SceneManager.GetActiveScene().name == "Start")
        {
            gmeCanvas.SetActive(false);
        }
    }
}
