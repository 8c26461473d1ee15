/*
 * Lifts the panel while its bottom object is below ground and records the parent canvas's size and
 * aspect ratio whenever the parent's x scale changes; a click handler shows or hides the panel
 * together with its paint panel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// “PanelForDrawingBoard”对象上用的脚本，控制此页面的显示与关闭
/// </summary>
public partial class PanelForDrawingBoard_S : MonoBehaviour
{
    void LateUpdate()
    {
        // The 10-unit lift repeats on every frame the bottom stays below y = 0.
        if (gmeBottom.transform.position.y < 0)//底板到地面下后位置升高一些
        {
            gameObject.transform.position += new Vector3(0, 10, 0);
        }

        //视口缩放改变时，记录视口当前的宽高和宽高比
        if (this.transform.parent.lossyScale.x != fLossyScaleOld)
        {
            fLossyScaleOld = this.transform.parent.lossyScale.x;
            fCanvasWidthOld = this.transform.parent.gameObject.GetComponent<RectTransform>().rect.width;
            fCanvasHeightOld = this.transform.parent.gameObject.GetComponent<RectTransform>().rect.height;
            // For example, 1920 / 1080 gives about 1.78; a zero height yields Infinity or NaN, not
            // an exception.
            fBiLiXYOld = fCanvasWidthOld / fCanvasHeightOld;
        }
    }

    public void OnClick_CanvasMain()
    {
        if (gameObject.activeSelf)
        {
            // Runs while the panel is still active, before it is hidden.
            OnButtonMouseClick();
            gameObject.SetActive(false);
            gmePanelForDrawingBoard_Paint.SetActive(false);
            Lab3D.isHasPanelShowSelected = false;
        }
        else
        {
            gameObject.SetActive(true);
            gmePanelForDrawingBoard_Paint.SetActive(true);
        }
    }
}
