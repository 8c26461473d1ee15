/*
 * Reads an SN code, an email, a user name and a unit name from four input fields, checks the first
 * two, copies all four into static Lab3D fields and then starts the TCP client object. Awake sets
 * the prompt and button texts. Start builds a map from position to field, which Update uses to
 * move focus on Tab in the order 0 to 3 and then back to 0. The quit button either closes the
 * application or, when its label matches the confirm text, unlocks Lab3D, flags the main menu
 * module as open and destroys this object.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class _SN_User_Setting_S : MonoBehaviour
{

    public GameObject title;
    public GameObject info;
    public GameObject key;
    public GameObject email;
    public GameObject userName;
    public GameObject unitName;
    public GameObject message;
    public GameObject btnOKText;
    public GameObject btnQuitText;

    string quitText;
    public static string confirmText;
    string tiShiTextSN;
    string tiShiTextEmail;
    string tiShiText;
    /// <summary>
    /// These public statics are given the same values again in Awake, and other scripts can read
    /// them; for example, textCC is written into the TCP client's notes.
    /// </summary>
    public static string textSC = "授权码格式不正确，请重试！\r\n";
    public static string textUC = "用户姓名不能为空，请重试！\r\n";
    public static string textCS = "只能采集一次,确定要退出软件吗?";
    public static string textCN = "用户昵称不能为空，请重试！\r\n";
    public static string textJC = "该序列号已被使用，无法登陆！\r\n";
    public static string textCC = "连接服务器异常，请检查网络是否畅通！";
    public static string textAJ = "序列号或邮箱格式不正确，请检查并重试！\r\n";

    public GameObject keyText;
    public GameObject emailText;
    public GameObject userText;
    public GameObject unitText;

    public Font arialFort;
    public InputField inputField_SN;
    public InputField inputField_Email;
    public InputField inputField_UserName;
    public InputField inputField_UnitName;
    public Button buttonJH;

    public Text textNotes;
    public Text textButtonQuit;

    public GameObject gmeSNUserTCPClient;
    EventSystem system;
    /// <summary>
    /// Maps each Tab position to its input field object; it is filled in Start.
    /// </summary>
    Dictionary<int, GameObject> dicobj;
    /// <summary>
    /// Position of the field that Tab moves to next; it keeps its last value when the selected
    /// object is not one of the four fields.
    /// </summary>
    int index;

    bool isButtonOKClick;

    float fTime;


    // 语句优化（去空格）
    private void OptimizedText(string Mess_text)
    {
        for (int i = 0; i < Mess_text.Length; i++)
        {
            if (Mess_text.Contains(" "))
            {
                Mess_text = Mess_text.Replace(" ", "");
            }
        }
    }
    // Use this for initialization
    void Awake()
    {
        // Awake runs before Start and before any click, so these prompts are ready when
        // OnButtonOKClick needs them.
        tiShiTextSN = "授权码格式不正确，请重试！\r\n";
        textCN = "用户昵称不能为空，请重试！\r\n";
        textUC = "用户姓名不能为空，请重试！\r\n";
        textSC = "授权码格式不正确，请重试！\r\n";
        confirmText = "确 定";
        tiShiTextEmail = "邮箱格式不正确，请重试！\r\n";
        textCC = "连接服务器异常，请检查网络是否畅通！";
        textJC = "该序列号已被使用，无法登陆！\r\n";
        textAJ = "序列号或邮箱格式不正确，请检查并重试！\r\n";
        quitText = "退 出";
        textCS = "只能采集一次,确定要退出软件吗?";
        tiShiText = "提示";
    }

    void Start()
    {

        
        
        // Keys must run 0 to 3 without gaps, because Update looks up Key+1 and wraps when it
        // reaches Count.
        dicobj = new Dictionary<int, GameObject>();
        dicobj.Add(0, inputField_SN.transform.gameObject);
        dicobj.Add(1, inputField_Email.transform.gameObject);
        dicobj.Add(2, inputField_UserName.transform.gameObject);
        dicobj.Add(3, inputField_UnitName.transform.gameObject);
        system = EventSystem.current;
    }
    public void OnButtonOKClick()
    {

        

        // Exactly 16 characters are required; with 15, the SN prompt is shown and the method
        // returns before the email is checked or anything is stored.
        if (inputField_SN.text.Length != 16)
        {

            Lab3D.ShowMessageBox(tiShiText, tiShiTextSN, 0, inputField_SN);

            this.ChangFont();
            return;

        }
        else
        {
            IsNumber(inputField_SN.text);
        }

        if (!IsEmail(inputField_Email.text))
        {

            Lab3D.ShowMessageBox(tiShiText, tiShiTextEmail, 0, inputField_Email);

            this.ChangFont();
            return;

        }
        else
        {
            // Values reach Lab3D only after both checks pass.
            Lab3D.strUserSn = inputField_SN.text;
            Lab3D.strUserEmail = inputField_Email.text;
        }

        Lab3D.strUserName = inputField_UserName.text;
        Lab3D.strUserUnitName = inputField_UnitName.text;

        // The object is activated first, then its socket is initialised, its connect timer is
        // reset to 0, and its notes are preset to the connection error text.
        gmeSNUserTCPClient.SetActive(true);
        gmeSNUserTCPClient.GetComponent<_SN_TCPClient_S>().InitSocket();
        gmeSNUserTCPClient.GetComponent<_SN_TCPClient_S>().fTimeSocketConneted = 0;
        gmeSNUserTCPClient.GetComponent<_SN_TCPClient_S>().textNotes.text = textCC;

    }
    private void Update()
    {
        // Example: with the unit name field (key 3) selected, 3+1 equals Count 4, so index becomes
        // 0 and focus goes back to the SN field.
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            foreach (var item in dicobj)
            {
                if (item.Value == system.currentSelectedGameObject)
                {
                    if (item.Key + 1 == dicobj.Count)
                    {
                        index = 0;
                    }
                    else
                    {
                        index = item.Key + 1;
                    }
                    break;
                }
            }
            GameObject _obj;
            dicobj.TryGetValue(index, out _obj);

            // When nothing is selected, Tab does nothing.
            if (system.currentSelectedGameObject != null)
            {
                system.SetSelectedGameObject(_obj, new BaseEventData(system));
            }
        }
    }
    void ChangFont()
    {

    }
    public void OnButtonQuitClick()
    {
        // The label text chooses the action, so it must equal quitText or confirmText exactly,
        // including the inner space.
        if (textButtonQuit.text == quitText)
        {//退
            Application.Quit();
            return;

        }

        if (textButtonQuit.text == confirmText)
        {
            Lab3D.isUnlocked = true;
            Lab3D.isNetPassed = true;
            // Find returns null if no active object has this name, so the flag is set only when
            // the menu exists.
            GameObject gmeCanvasMainMenu = GameObject.Find("CanvasMainMenu");
            if (gmeCanvasMainMenu != null)
            {
                gmeCanvasMainMenu.GetComponent<_CanvasMain_S>().isModuleOpened = true;
            }
            Destroy(this.gameObject);


        }
    }

    /// <summary>
    /// 判断某个字符串是否为数字-非实数
    /// </summary>
    /// <param name="strInput"></param>
    /// <returns></returns>
    public bool IsNumber(string strInput)
    {
        // Needs at least one character, and all characters must be digits, so an empty string
        // gives false.
        if (new Regex(@"^\d+$").IsMatch(strInput))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 验证用户邮箱
    /// </summary>
    /// <param name="strInput"></param>
    /// <returns></returns>
    public bool IsEmail(string strInput)
    {
        if (new Regex(@"^[\w-]+(\.[\w-]+)*@[\w-]+(\.[\w-]+)+$").IsMatch(strInput))
        {
            return true;
        }
        return false;
    }
}
