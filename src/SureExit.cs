/*
 * Exit confirmation panel: while it is shown, the WorldCanvasRaycast on Canvasm is off; Change
 * either quits the application or hides the panel and turns that raycaster back on.
 */
using UnityEngine;

public class SureExit : MonoBehaviour {

    //屏蔽Canvasm 可点击性 的脚本
    public GameObject Canvasm;
    void OnEnable()
    {
        if (Canvasm != null)
        {
            Canvasm.GetComponent<WorldCanvasRaycast>().enabled = false;
        }

    }
    /// <summary>
    /// An argument of 0 quits; any other value hides the panel.
    /// </summary>
    public void Change(int i)
    {
        if (i == 0)
        {
            Application.Quit();
            return;
        }
        else
        {
            gameObject.SetActive(false);

        }
        if (Canvasm != null)
        {
            Canvasm.GetComponent<WorldCanvasRaycast>().enabled = true;
        }
    }


}
