// 库：系统
using UnityEngine;

// 类
public class _PanelShowModal_S : MonoBehaviour
{
    // 变量
    public int iShowModalLevel = 0;
    public GameObject gmePanelTitle;
    public GameObject gmeParent;
    public GameObject gmePanelLayer;

    // 起始
    void Start()
    {
        // Takes the next modal depth above the shared one and writes it back, so a global level of
        // 2 becomes 3 for this panel and for later panels.
        iShowModalLevel = Lab3D.iShowModalLevel + 1;
        gmePanelTitle = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "SN_TitleBar_T");
        Lab3D.iShowModalLevel = iShowModalLevel;
        if (gmePanelLayer != null)
        {
            gmePanelLayer.SetActive(true);
        }
        // Remembers which panel held focus before this one opened, so OnDisable can give focus
        // back to it. This panel then becomes the focused one.
        gmeParent = Lab3D.gmePanelControlDown;
        Lab3D.gmePanelControlDown = this.gameObject;
    }

    // 帧就绪
    void Update()
    {
        // 判断是否为选中面板
        if (gmePanelTitle != null)
        {
            // While another panel holds focus, the title bar gets the same tint at 0.2 alpha and
            // the update stops. The focused panel's title is drawn at full alpha.
            if (Lab3D.gmePanelControlDown != this.gameObject)
            {
                gmePanelTitle.GetComponent<UnityEngine.UI.Image>().color = new Color(0.945f, 0.55686f, 0.215686f, 0.2f);
                return;
            }
            gmePanelTitle.GetComponent<UnityEngine.UI.Image>().color = new Color(0.945f, 0.55686f, 0.215686f, 1.0f);
        }

    }

    // 使失效
    void OnDisable()
    {
        // Lowers the shared depth on disable, clamped at zero so extra disables cannot make it
        // negative.
        Lab3D.iShowModalLevel--;
        if(Lab3D.iShowModalLevel < 0)
        {
            Lab3D.iShowModalLevel = 0;
        }
        Lab3D.gmePanelControlDown = gmeParent;
    }

    // 鼠标按下
    public void OnMouseDown()
    {
        // A click gives this panel focus and sets the pressed flag until OnMouseUp clears it.
        Lab3D.gmePanelControlDown = this.gameObject;
        Lab3D.isPanelControlDown = true;
    }

    // 鼠标抬起
    public void OnMouseUp()
    {
        Lab3D.isPanelControlDown = false;
    }

    // 不移动
    public void NoMove()
    {
        Lab3D.isMouseCtrlButton = true;
    }

    // 自身关闭
    public void OnClose()
    {
        Destroy(this.gameObject);
    }

    // 自身关闭
    public void OnCancel()
    {
        Destroy(this.gameObject);
    }
}
