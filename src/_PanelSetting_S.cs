using UnityEngine;
using UnityEngine.UI;

public class _PanelSetting_S : MonoBehaviour {
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// 鼠标按下
    /// </summary>
    public void OnMouseDown() {
        // Claims mouse control so the click is not handled elsewhere.
        Lab3D.isMouseCtrlButton = true; //控制A
        Lab3D.isPanelControlDown = true; //继续拖动
        Lab3D.gmePanelControlDown = gameObject;
    }

    /// <summary>
    /// 鼠标抬起
    /// </summary>		
    public void OnMouseUp() {
        Lab3D.isPanelControlDown = false;
        Lab3D.gmePanelControlDown = null;
    }

    public void NoMove() {
        Lab3D.isMouseCtrlButton = true;
    }

    public void OnClose() {
        // Destroying the panel ends it; nothing is stored for reopening.
        Destroy(this.gameObject);
    }

    public void OnCancel() {
        Destroy(this.gameObject);
    }
}
