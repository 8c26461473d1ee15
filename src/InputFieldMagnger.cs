/*
 * Opens a shared in-world keyboard when a text field is clicked, and tracks which field currently
 * receives input. A click stores this component's field in ShowLine.InstanceInputField, creates or
 * reactivates ShowLine.VRKeyBoard, places it, and shows the numeric or the full key layout chosen
 * in Start. Each instance polls that shared field in Update. When the field changes, it hides the
 * "InputImageChuTu" arrow on the new field and restores the arrow on the previous field if that
 * one was left empty.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class InputFieldMagnger : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// 输入框标签
    /// </summary>
    public KeyBoardType keyType; //按钮上的标签

    /// <summary>
    /// 需要控制的输入框内容
    /// </summary>
    public InputField NeiRong;
    /// <summary>
    /// 是否是VR虚拟键盘
    /// </summary>
    private bool isVrKey = true;

    public static float mTime;//VR键盘点击时间计算

    public enum KeyBoardType
    {
        Other, NumberKeyBoard, TotalKeyBoard
    }

    /// <summary>
    /// 是否跟随射线--辐射仪修正文字后增加了键盘跟随
    /// </summary>
    public static bool isFollow = true;
    // Use this for initialization
    void Start()
    {
        NeiRong = gameObject.GetComponent<InputField>();
        // Fields tagged Other pick a layout from their content type: decimal or integer fields get
        // the numeric keyboard, and every other type gets the full one.
        if (keyType == KeyBoardType.Other)
        {
            switch (NeiRong.contentType)
            {
                case InputField.ContentType.DecimalNumber:
                case InputField.ContentType.IntegerNumber:
                    keyType = KeyBoardType.NumberKeyBoard;
                    break;
                default:
                    keyType = KeyBoardType.TotalKeyBoard;
                    break;
            }
        }
    }

    private GameObject gmeCanvasMain;

    /// <summary>
    /// Field seen on an earlier frame, compared with the shared field to detect a focus change.
    /// </summary>
    private InputField lastInputField;

    // Update is called once per frame
    void Update()
    {
        if (ShowLine.InstanceInputField != null)//当前的输入框发生变化，
        {
            // Runs once per change, not every frame, because lastInputField catches up at the end
            // of this block.
            if (lastInputField != ShowLine.InstanceInputField)
            {
                //隐藏当前输入框上的箭头
                foreach (Transform tran in ShowLine.InstanceInputField.transform)
                {
                    if (tran.gameObject.name == "InputImageChuTu")
                    { tran.gameObject.SetActive(false); }
                }
                //上一个输入框为空时显示箭头
                if (lastInputField != null)
                {

                    // Only an empty field gets its arrow back, so a filled-in field stays
                    // unmarked.
                    if (lastInputField.text == "")
                    {
                        foreach (Transform tran in lastInputField.transform)
                        {
                            if (tran.gameObject.name == "InputImageChuTu")
                            { tran.gameObject.SetActive(true); }
                        }
                    }
                }
                lastInputField = ShowLine.InstanceInputField;
            }
        }
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        // The click is ignored only when both flags are false.
        if (!isVrKey && !CameraMain_S.IsChange)
        {
            return;
        }
        ShowLine.InstanceInputField = NeiRong; //输入框赋值
        ShowLine.InstanceInputField.placeholder.enabled = false;////获取输入框的暗文关掉
        if (!ShowLine.KeyBoardTra)
        {
            Scene currentScene = SceneManager.GetActiveScene();
            // KeyBoardTra is looked up by name only in the scene "BeforeStart"; elsewhere it must
            // already be set whenever isFollow is false.
            if (currentScene.name == "BeforeStart")
            {
                ShowLine.KeyBoardTra = GameObject.Find("KeyBoardTra").transform;
            }
        }
        if (ShowLine.VRKeyBoard == null)  //没有虚拟键盘时
        {
            // The keyboard is loaded once and kept in ShowLine; later clicks reactivate and move
            // the same object.
            ShowLine.VRKeyBoard = (GameObject)Instantiate(Resources.Load("UIController/VRKeyBoard/VRKeyBoard"), new Vector3(0, 0, 0), Quaternion.identity);
            if (isFollow)
            {
                // Places the keyboard halfway between the controller and this field, 0.4 units
                // lower: a controller at (0,1,0) and a field at (0,1,2) give (0,0.6,1).
                ShowLine.VRKeyBoard.transform.position = ShowLine.VRcontroller_pos + (transform.position - ShowLine.VRcontroller_pos) * 0.5f - new Vector3(0, 0.4f, 0);
            }
            else
            {
                ShowLine.VRKeyBoard.transform.position = ShowLine.KeyBoardTra.transform.position;
            }
            Lab3D.UpdatePlayerAndPlayerControl();
        }
        else
        {
            ShowLine.VRKeyBoard.SetActive(true);
            if (isFollow)
            {
                ShowLine.VRKeyBoard.transform.position = ShowLine.VRcontroller_pos + (transform.position - ShowLine.VRcontroller_pos) * 0.5f - new Vector3(0, 0.4f, 0);
            }
            else
            {
                ShowLine.VRKeyBoard.transform.position = ShowLine.KeyBoardTra.transform.position;
            }
        }
        ShowLine.VRKeyBoard.transform.localRotation = Quaternion.identity;
        WorldCanvasRaycast cc = transform.GetComponentInParent<WorldCanvasRaycast>();
        // Toggling the raycaster off and on refreshes it.
        cc.enabled = false; ////先图层转换为不可交互 再转换为可交互
        cc.enabled = true; ////再转换为可交互 --刷新
        // The keyboard's first child holds the layouts: its child 0 is the full keyboard and its
        // child 1 the numeric one.
        Transform keys = ShowLine.VRKeyBoard.transform.GetChild(0);
        if (keyType == KeyBoardType.NumberKeyBoard)
        {
            //数字键盘
            keys.GetChild(0).gameObject.SetActive(false);
            keys.GetChild(1).gameObject.SetActive(true);
        }
        else if (keyType == KeyBoardType.TotalKeyBoard)
        {
            //全键盘
            keys.GetChild(0).gameObject.SetActive(true);
            keys.GetChild(1).gameObject.SetActive(false);
        }
        ShowLine.InstanceInputField.ActivateInputField();
        ShowLine.InstanceInputField.MoveTextEnd(true);
        Text[] tes = ShowLine.InstanceInputField.GetComponentsInChildren<Text>();
        for (int i = 0; i < tes.Length; i++)
        {
            Text t = tes[i];
            // Same arrow marker as in Update, but found here by its Text component at any depth
            // below the field.
            if (t.gameObject.name == "InputImageChuTu")
            { t.gameObject.SetActive(false); }
        }
    }
}
