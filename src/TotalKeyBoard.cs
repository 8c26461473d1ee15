/*
 * Drives an on-screen keyboard that types into the shared field ShowLine.InstanceInputField. Awake
 * wires every key button and menu button once. Character keys append their own GameObject name to
 * the field, and menu keys space, delete, clear, switch boards or hide the whole keyboard. After
 * each key press IEnd refocuses the field and moves the caret to the end, and OnEnable restores
 * the default layout each time the keyboard is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class TotalKeyBoard : MonoBehaviour
{
    /// <summary>
    /// 协程 鼠标闪烁控制
    /// </summary>
    private Coroutine CorMouse=null;
    #region UI订阅
    /// <summary>
    /// 数字键盘
    /// </summary>
    public Transform NumberKeyBoard;
    /// <summary>
    /// 符号键盘
    /// </summary>
    public Transform FukeyBoard;
    /// <summary>
    /// 字母键盘-大写
    /// </summary>
    public Transform CenterKeyUpperBoard;
    /// <summary>
    /// 字母键盘-小写
    /// </summary>
    public Transform CenterKeyTowwerBoard;
    /// <summary>
    /// 菜单按钮键盘
    /// </summary>
    public Transform MenuKeyBoard;
    /// <summary>
    /// 格式转换按钮
    /// </summary>
    private Button fomatChangeBtn;
    /// <summary>
    /// 空格键按钮
    /// </summary>
    private Button spaceBtn;
    /// <summary>
    /// 回退按钮
    /// </summary>
    private Button backBtn;
    /// <summary>
    /// 清空按钮
    /// </summary>
    private Button cleanBtn;
    /// <summary>
    /// 符号按钮
    /// </summary>
    private Button itemBtn;
    /// <summary>
    /// 确定按钮
    /// </summary>
    private Button confirmBtn;
    /// <summary>
    /// 符号按钮上的txt
    /// </summary>
    private Text fuTxt;
    #endregion
    /// <summary>
    /// 事件订阅
    /// </summary>
    private void Awake()
    {
        //数字键盘事件订阅
        var numerKeyBoardBtns=NumberKeyBoard.GetComponentsInChildren<Button>();
        //符号键盘事件订阅
        var fukeyBoardBtns= FukeyBoard.GetComponentsInChildren<Button>(true);
        //大写键盘事件订阅
        var centerKeyUpperBoards = CenterKeyUpperBoard.GetComponentsInChildren<Button>();
        //小写键盘的订阅
        var centerKeyTowwerBoards= CenterKeyTowwerBoard.GetComponentsInChildren<Button>(true);
        // Passing true includes buttons under inactive objects, so the symbol and lowercase
        // lookups above find their keys even while hidden; the number and uppercase lookups find
        // only buttons active when Awake runs.
        for (int i = 0; i < numerKeyBoardBtns.Length; i++)//数字键盘
        {
            // Each pass gets its own copy of the index for the lambda; capturing i itself would
            // leave every listener reading the final value, Length, which is out of range.
            int index = i;
            numerKeyBoardBtns[index].onClick.AddListener(()=> {
                // The field is read at click time, not at Awake, so whichever field ShowLine
                // currently exposes receives the text.
                NormalBtn(numerKeyBoardBtns[index],ShowLine.InstanceInputField);
            });
        }
        for (int i = 0; i < fukeyBoardBtns.Length; i++)//符号键盘
        {
            int index = i;
            fukeyBoardBtns[index].onClick.AddListener(() => {
                NormalBtn(fukeyBoardBtns[index],ShowLine.InstanceInputField);
            });
        }
        for (int i = 0; i < centerKeyUpperBoards.Length; i++)//大写
        {
            int index = i;
            centerKeyUpperBoards[index].onClick.AddListener(() => {
                NormalBtn(centerKeyUpperBoards[index],ShowLine.InstanceInputField);
            });
        }
        for (int i = 0; i < centerKeyTowwerBoards.Length; i++)//小写
        {
            int index = i;
            centerKeyTowwerBoards[index].onClick.AddListener(() => {
                NormalBtn(centerKeyTowwerBoards[index],ShowLine.InstanceInputField);
            });
        }
        //格式修改按钮
        fomatChangeBtn = MenuKeyBoard.Find("UpperChangeBtn").GetComponent<Button>();
        fomatChangeBtn.onClick.AddListener(TowweOrUpperBtn);//切换大小写
        //空格按钮
        spaceBtn = MenuKeyBoard.Find("SpaceBtn").GetComponent<Button>();
        spaceBtn.onClick.AddListener(()=> {
            SpaceBtn(ShowLine.InstanceInputField);
        });
        //回退按钮
        backBtn = MenuKeyBoard.Find("DeleteOneBtn").GetComponent<Button>();
        backBtn.onClick.AddListener(() => {
            BackTxt(ShowLine.InstanceInputField);
        });
        //清空按钮
        cleanBtn= MenuKeyBoard.Find("ClearBtn").GetComponent<Button>();
        cleanBtn.onClick.AddListener(() => {
            CleanBtn(ShowLine.InstanceInputField);
        });
        //隐藏/显示键盘按钮
        itemBtn = MenuKeyBoard.Find("ShowItemBtn").GetComponent<Button>();
        fuTxt = itemBtn.GetComponentInChildren<Text>();//获取符号txt
        itemBtn.onClick.AddListener(()=> {
            FuHaoBtn(fuTxt);
        });
        //确定按钮
        confirmBtn  = MenuKeyBoard.Find("ConfirmBtn").GetComponent<Button>();
        confirmBtn.onClick.AddListener(ConfrimBtn);

    }

    /// <summary>
    /// Awake runs before OnEnable on the same object, so fuTxt is already assigned when the reset
    /// uses it.
    /// </summary>
    private void OnEnable()
    {
        //重置状态
        KetBoardChongZhi();
    }

    /// <summary>
    /// 普通按钮
    /// </summary>
    /// <param name="obj"></param>
    private void NormalBtn(Button obj,InputField TextShowTxt) 
    {
        if (TextShowTxt != null)
        {
            // The button's GameObject name is the typed text, so a key object named "a" appends
            // "a".
            TextShowTxt.text += obj.name;//文本赋值
        }
        CorMouse = StartCoroutine(IEnd());//显示闪烁

    }

    /// <summary>
    /// 大小写切换按钮
    /// </summary>
    private void TowweOrUpperBtn() 
    {
        // Only the uppercase board's state decides the direction, so the two letter boards always
        // end up in opposite states.
        if (!CenterKeyUpperBoard.gameObject.activeSelf)
        {
            //完成切换
            CenterKeyUpperBoard.gameObject.SetActive(true);
            CenterKeyTowwerBoard.gameObject.SetActive(false);
        }
        else
        {
            //切换大小写
            CenterKeyTowwerBoard.gameObject.SetActive(true);
            CenterKeyUpperBoard.gameObject.SetActive(false);
        }
        CorMouse = StartCoroutine(IEnd());//显示闪烁
    }
    /// <summary>
    /// 空格按钮
    /// </summary>
    /// <param name="TextShowTxt"></param>
    private void SpaceBtn(InputField TextShowTxt) 
    {
        if (TextShowTxt != null)
        {
            // One space character is appended per press, so one press of Backspace removes it.
            TextShowTxt.text += " ";//文本赋值
        }
        CorMouse = StartCoroutine(IEnd());//显示闪烁
    }
    /// <summary>
    /// 回退一个
    /// </summary>
    /// <param name="TextShowTxt"></param>
    private void BackTxt(InputField TextShowTxt) 
    {
        if (TextShowTxt != null)
        {
            // Remove(Length-1) on an empty string would get -1 and throw, so empty text is left
            // alone; "ab" becomes "a".
            if (TextShowTxt.text != "")
            {
                TextShowTxt.text= TextShowTxt.text.Remove(TextShowTxt.text.Length-1);//删除一个
            }
        }
        CorMouse = StartCoroutine(IEnd());//显示闪烁
    }
    /// <summary>
    /// 清空按钮
    /// </summary>
    /// <param name="TextShowTxt"></param>
    private void CleanBtn(InputField TextShowTxt) 
    {
        if (TextShowTxt != null)
        {
            // Clear still runs IEnd afterwards, so the caret is refocused even on an empty field.
            TextShowTxt.text = "";
        }
        CorMouse = StartCoroutine(IEnd());//显示闪烁
    }
    /// <summary>
    /// 符号按钮
    /// </summary>
    /// <param name="FuKey"></param>
    private void FuHaoBtn(Text FuKey) 
    {
        // The label names the board the next press switches to: "?123" while numbers show, "abc"
        // while symbols show.
        if (!NumberKeyBoard.gameObject.activeSelf)
        {
            FuKey.text = "?123";
            FukeyBoard.gameObject.SetActive(false);
            NumberKeyBoard.gameObject.SetActive(true);
        }
        else
        {
            FuKey.text = "abc";
            FukeyBoard.gameObject.SetActive(true);
            NumberKeyBoard.gameObject.SetActive(false);
        }
        CorMouse = StartCoroutine(IEnd());//显示闪烁

    }
    /// <summary>
    /// 确定按钮
    /// </summary>
    private void ConfrimBtn() 
    {
        //隐藏可以了
        this.transform.root.gameObject.SetActive(false);
    }
    /// <summary>
    /// 闪烁协程
    /// </summary>
    /// <returns></returns>
    private IEnumerator IEnd() 
    {
        // Refocusing is needed because clicking a key button takes focus away from the field.
        ShowLine.InstanceInputField.ActivateInputField();//重置鼠标竖线
        InputFieldMagnger.mTime = 0;//闪烁强制开始第一帧时进行更新
        //等待一帧
        yield return new WaitForEndOfFrame();
        // Waiting until the end of the frame lets the activation, which the field applies during
        // its own update, finish first, so this caret move to the end of the text is not undone by
        // it.
        ShowLine.InstanceInputField.MoveTextEnd(true);//末端
        CorMouse = null;
    }

    /// <summary>
    /// 按钮
    /// </summary>
    public void OnClickBG() 
    {
        // Refocuses the field and restarts the caret without changing any text, for clicks on the
        // keyboard background.
        CorMouse=StartCoroutine(IEnd());
    }
    /// <summary>
    /// 键盘重置
    /// </summary>
    private void KetBoardChongZhi() 
    {
        // Default layout: uppercase letters and numbers shown, with the label set to match the
        // number board.
        CenterKeyTowwerBoard.gameObject.SetActive(false);
        CenterKeyUpperBoard.gameObject.SetActive(true);
        NumberKeyBoard.gameObject.SetActive(true);
        FukeyBoard.gameObject.SetActive(false);
        fuTxt.text= "?123";
    }
}
