/*
 * On Start the panel takes focus in Lab3D.gmePanelControlDown and remembers which panel held focus
 * before. On disable it hands focus back to that panel. Each frame its title bar dims whenever
 * another panel holds focus.
 */
using UnityEngine;
using UnityEngine.UI;

public class _PanelShow_S : MonoBehaviour {
    public GameObject gmePanelTitle, gmeParent;

    void Start() {
        gmePanelTitle = Lab3D.GetChildGameObjectStartsWith(gameObject, "PanelTitle");
        // Saved before focus is taken so OnDisable can give focus back.
        gmeParent = Lab3D.gmePanelControlDown;
        Lab3D.gmePanelControlDown = gameObject;
    }

    void Update() {
        if (gmePanelTitle != null) {
            if (Lab3D.gmePanelControlDown == gameObject) { //判断标题
                // The colour stays the same and only alpha changes: 1 while focused and 0.2
                // otherwise.
                gmePanelTitle.GetComponent<Image>().color = new Color(0.945f, 0.55686f, 0.215686f, 1.0F);
            } else {
                gmePanelTitle.GetComponent<Image>().color = new Color(0.945f, 0.55686f, 0.215686f, 0.2f);
            }
        }
    }

    void OnDisable() {
        Lab3D.gmePanelControlDown = gmeParent;
    }

    /// <summary>
    /// 鼠标按下
    /// </summary>
    public void OnMouseDown() {
        Lab3D.isMouseCtrlButton = true; //控制A
        Lab3D.gmePanelControlDown = gameObject;
        Lab3D.isPanelControlDown = true; //继续拖动
    }

    /// <summary>
    /// 鼠标抬起
    /// </summary>		
    public void OnMouseUp() {
        // Unlike the other panels, this one keeps focus after release.
        Lab3D.isPanelControlDown = false;
    }

    public void NoMove() {
        Lab3D.isMouseCtrlButton = true;
    }

    public void OnClose() {
        Destroy(this.gameObject);
    }

    public void OnCancel() {
        Destroy(this.gameObject);
    }
}
