/*
 * An on-screen keyboard that appends each pressed key's GameObject name to the input field in
 * ShowLine.InstanceInputField, with delete, clear, a number/symbol page toggle and a confirm key
 * that hides ShowLine.VRKeyBoard. All listeners are wired once in Awake, and OnEnable puts the
 * keyboard back on the number page each time it is shown. Every handler except confirm starts
 * IEnd, which refocuses the field, zeroes InputFieldMagnger.mTime and moves the caret to the end
 * after the frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NumberKeyBoard : MonoBehaviour {
    Coroutine CorMouse;

    public Transform _NumberKeyBoard;
    public Transform FukeyBoard;
    public Transform MenuKeyBoard;

    private Button cleanBtn;
    private Button fuHaoBtn;
    private Button backBtn;//删除
    private Button confirmBtn;//收起
    private Button moveBtn;

    private Text fuTxt;

    void Awake() {
        // The number page search skips inactive buttons, while the symbol page passes true so its
        // buttons are found even if that page is hidden.
        UnityEngine.UI.Button[] numerKeyBoardBtns = _NumberKeyBoard.GetComponentsInChildren<UnityEngine.UI.Button>();
        UnityEngine.UI.Button[] fukeyBoardBtns = FukeyBoard.GetComponentsInChildren<UnityEngine.UI.Button>(true);

//数字和符号按钮做对应按钮事件
        for (int i = 0; i < numerKeyBoardBtns.Length; i++) {
            // Each closure captures its own copy, because the loop variable is shared and would
            // read its final value at click time.
            int index = i;
            numerKeyBoardBtns[index].onClick.AddListener(delegate ()
            {
                // The field is read at click time, so keys type into whichever field is current
                // then.
                NormalBtn(numerKeyBoardBtns[index], ShowLine.InstanceInputField);
            });
        }
        for (int i = 0; i < fukeyBoardBtns.Length; i++) {
            int index = i;
            fukeyBoardBtns[index].onClick.AddListener(delegate ()
            {
                NormalBtn(fukeyBoardBtns[index], ShowLine.InstanceInputField);
            });

        }
//按钮特殊功能按钮事件
        backBtn = MenuKeyBoard.Find("DeleteBtn").GetComponent<Button>();
        cleanBtn = MenuKeyBoard.Find("CleanBtn").GetComponent<Button>();
        fuHaoBtn = MenuKeyBoard.Find("FuHaoBtn").GetComponent<Button>();
        confirmBtn = MenuKeyBoard.Find("ConfirmBtn").GetComponent<Button>();
        fuTxt = fuHaoBtn.GetComponentInChildren<Text>();

        backBtn.onClick.AddListener(
            delegate ()
            {
                BackTxt(ShowLine.InstanceInputField);
            });
        cleanBtn.onClick.AddListener(
            delegate ()
            {
                CleanBtn(ShowLine.InstanceInputField);
            });
        fuHaoBtn.onClick.AddListener(
            delegate ()
            {
                FuHaoBtn();
            });
        confirmBtn.onClick.AddListener(ConfrimBtn);
    }

    //因为键盘禁用而不是物体隐藏 所以每次打开重置键盘状态
    void OnEnable() {
        KetBoardChongZhi();
    }

    //键盘按钮功能
    void NormalBtn(Button obj, InputField TextShowTxt) {        
        StartCoroutine(IEnd());
        if (TextShowTxt != null) {
            // The key text is the button's object name, so a button named "7" appends "7".
            TextShowTxt.text += obj.name;
        }
    }

    void BackTxt(InputField TextShowTxt) {
        StartCoroutine(IEnd());
        if (TextShowTxt != null && TextShowTxt.text != "") {
            // The empty check keeps Remove from being called with -1, which would throw.
            TextShowTxt.text = TextShowTxt.text.Remove(TextShowTxt.text.Length - 1);
        }
    }

    void CleanBtn(InputField TextShowTxt) {
        StartCoroutine(IEnd());
        if (TextShowTxt != null) {
            TextShowTxt.text = "";
        }
    }

    //切换标点符号键盘
    void FuHaoBtn() {
        StartCoroutine(IEnd());
        // The label names the page now shown: "符号" when the symbols page opens, reset to "123"
        // when numbers return.
        fuTxt.text = "符号";
        if (_NumberKeyBoard.gameObject.activeSelf) {
            _NumberKeyBoard.gameObject.SetActive(false);
            FukeyBoard.gameObject.SetActive(true);
        }
        else {
            FukeyBoard.gameObject.SetActive(false);
            _NumberKeyBoard.gameObject.SetActive(true);

            fuTxt.text = "123";
        }
    }

    //键盘重置
    void KetBoardChongZhi() {
        _NumberKeyBoard.gameObject.SetActive(true);
        FukeyBoard.gameObject.SetActive(false);
        fuTxt.text = "123";
    }

    //关闭键盘操作
    void ConfrimBtn() {
        ShowLine.VRKeyBoard.SetActive(false);
    }

    //计算帧末
    IEnumerator IEnd()
    {
        if (ShowLine.InstanceInputField) {
            ShowLine.InstanceInputField.ActivateInputField();
            InputFieldMagnger.mTime = 0;
            // Waiting to frame end lets the activation settle before the caret is moved.
            yield return new WaitForEndOfFrame();
            ShowLine.InstanceInputField.MoveTextEnd(true);
            //结束该协程
            CorMouse = null;
        }
    }

    //点一下内容以便下次继续输入文字 实现连续输入
    public void OnClickBG() {
        CorMouse = StartCoroutine(IEnd());
    }
}
