/*
 * A virtual keyboard that appends, deletes and clears characters in both an InputField and a Text
 * label, and turns its parent toward the VR head every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class VRKeyBoard_S : MonoBehaviour
{
    public InputField input;
    public Text TEXT;

    public void ClickKey(string character)
    {
        input.text += character;
        TEXT.text = input.text;
        input.ActivateInputField();
        input.text = TEXT.text;
    }

    //删除键
    public void Backspace()
    {
        if (input.text.Length > 0)
        {
            input.text = input.text.Substring(0, input.text.Length - 1);
            TEXT.text = TEXT.text.Substring(0, TEXT.text.Length - 1);
        }
    }

    //清除所有文本
    public void ClearAll()
    {
        input.text = "";
        TEXT.text = "";
    }

    void Update()
    {
        if (input == null)
        {
            // With no field assigned the parent is hidden, but LookAt below still runs this frame.
            base.transform.parent.gameObject.SetActive(false);
        }
        base.transform.parent.LookAt(ShowLine.VR_Head.transform);
    }

    public void PointDown()
    {
        // Hides the whole keyboard, which is the parent of this object.
        base.transform.parent.gameObject.SetActive(false);
    }
}
