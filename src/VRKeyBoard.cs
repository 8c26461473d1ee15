/*
 * Handlers for a world-space keyboard's keys, which recolour each key's child Text and its Image
 * on enter, exit and press. Update turns the keyboard to the VR head's rotation while isLookAt is
 * set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class VRKeyBoard : MonoBehaviour {
    public static InputField InstanceIputField;
    //标识了当前按钮和物品是否处于活跃状态，游戏最开始的时候处于非活跃状态
    public static bool isLookAt;
    public void KeyBoardBtnDown(Button b) {
        for (int i = 0; i < b.transform.childCount; i++) {
            // Each child of the key is expected to carry a Text component.
            b.transform.GetChild(i).GetComponent<Text>().color = UnityEngine.Color.white;
        }
        // Pressing a key also hands this keyboard object and ShowLine.UIPoint to
        // ShowLine.PassChose.
        ShowLine.PassChose(this.gameObject, ShowLine.UIPoint);
    }
    public void KeyBoardBtnExit(UnityEngine.UI.Image image) {

        for (int i = 0; i < image.transform.childCount; i++) {
            image.transform.GetChild(i).GetComponent<Text>().color = new Color(0, 255, 255, 255);
        }
        image.GetComponent<Image>().color = UnityEngine.Color.black;
    }
    public void KeyBoardBtnEnter(UnityEngine.UI.Image image) {
        for (int i = 0; i < image.transform.childCount; i++) {
            image.transform.GetChild(i).GetComponent<Text>().color = UnityEngine.Color.white;
        }
        image.GetComponent<Image>().color = UnityEngine.Color.white;
    }
    void Start()
    {
        // isLookAt starts false, so the keyboard keeps its own rotation until something sets it.
        isLookAt=false;
    }

    void Update()
    {
        if (ShowLine.VR_Head != null && isLookAt)
        {
            // Only the orientation is copied from the head; the position is left unchanged.
            transform.rotation = ShowLine.VR_Head.transform.rotation;
        }
    }


}
