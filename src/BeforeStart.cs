/*
 * Boots the application: it reads an optional scene name from the command line, shows a background
 * mask, then waits half a second of real time before checking a fixed cutoff date. Before the
 * cutoff it loads either the requested lab scene or the home scene. On or after the cutoff it
 * shows a close-only message box and stays on this scene. Awake, Start and Update run in that
 * order, sharing scene_Load, isFirstLoad and the start time. The class also exposes AES and MD5
 * string helpers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BeforeStart : MonoBehaviour
{
    #region 操作方式

    delegate void Fun();

    [Header("操作方式")]
    public GameObject eventSystem;  //用于切换字
    public GameObject pico;     //用于选择手柄
    public GameObject actionOne;    //用于防止模式之间的点击切换
    public GameObject wave;
    public GameObject nvr;
    public GameObject rhinoX;
    public Font arial;

    public Transform VRCanvasPos;
    int moveState;

    bool isFirstUpdate;

    /// <summary>
    /// Static, so it survives scene reloads. It stays empty unless a command-line argument is
    /// given, and empty means the home scene is loaded.
    /// </summary>
    static string scene_Load = string.Empty;
    List<string> yanShiName = new List<string>();
    /// <summary>
    /// Static: Start clears it, so only the first instance in a process opens the mask.
    /// </summary>
    static bool isFirstLoad = true;
    Coroutine ct_LoadScene;
    bool isFirstEncryptionUpdate = true;
    int i;
    float time;

    [Header("UI显示")]
    public GameObject canvasMain;
    public Text text_StrDebug;
    public GameObject panel_Background;

    bool isMask;
    GameObject mask_VR;
    readonly Color color_Background_PC;
    readonly Color color_Background_VR;
    float time_Fade;
    Coroutine ct_Fade_PC;
    Coroutine ct_Fade_Pico;

    void Awake()
    {
        Awake_SceneMgr();
        if (!ShowLine.RayOrigin)
        {
            ShowLine.RayOrigin = new GameObject();
            ShowLine.RayOrigin.transform.position = Vector3.zero;
        }
        if (VRCanvasPos == null)
        {
            VRCanvasPos = GameObject.Find("作用于开头VR平台").transform;
        }
        InputFieldMagnger.isFollow = false;
    }

    private void Start()
    {
        Start_UI();
        Start_OperationMode();
        Start_Mask();
        isFirstLoad = false;
        time = Time.realtimeSinceStartup;
    }

    void Start_OperationMode()
    {
    }

    /// <summary>
    /// Turns the main canvas into a small world-space panel. It swaps the standalone raycaster and
    /// input module for the VR ones, so clicks are not handled twice.
    /// </summary>
    void Switch2VRMode()
    {
        canvasMain.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
        canvasMain.transform.position = new Vector3(0f, 0.781f, 0.672f);
        canvasMain.transform.localScale = new Vector3(0.0035f, 0.0035f, 1f);

        # region VR交互
        canvasMain.GetComponent<GraphicRaycaster>().enabled = false; // 设置画布上的这个属性，是为了不重复触发canvas上按钮事件。
        canvasMain.AddComponent<WorldCanvasRaycast>(); // 添加VR射线
        eventSystem.GetComponent<StandaloneInputModule>().enabled = false;
        eventSystem.AddComponent<VRInputModule>(); // 添加vr目光输入
        eventSystem.AddComponent<VRPointer>(); // vr眼动
        # endregion

        Camera component = GetComponent<Camera>();
        if (component != null)
        {
            // A culling mask of 0 draws no layers, so the camera only clears to the background
            // colour.
            component.cullingMask = 0;
            component.clearFlags = CameraClearFlags.SolidColor;
            component.backgroundColor = color_Background_PC;
        }
    }

    #endregion

    #region 加密解密

    /// <summary>
    /// 使用AES 解密文本 128bit
    /// </summary>
    /// <param name="text">需要解密的文本</param>
    /// <param name="key">key</param>
    /// <param name="iv">iv</param>
    /// <returns>解密后的字符串</returns>
    public static string AESDecrypt(string text, string key, string iv = "1234523589356780")
    {
        // The UTF-8 byte length of key must be a valid AES size (16, 24 or 32 bytes) and the IV
        // must be 16 bytes, or assigning Key or IV throws.
        byte[] keyArray = Encoding.UTF8.GetBytes(key);
        byte[] ivArray = Encoding.UTF8.GetBytes(iv);
        // text must be Base64; other input throws FormatException here.
        byte[] output = Convert.FromBase64String(text);
        RijndaelManaged rijndaelManaged = new RijndaelManaged();
        rijndaelManaged.Key = keyArray;
        rijndaelManaged.IV = ivArray;
        rijndaelManaged.Mode = CipherMode.CBC;
        rijndaelManaged.Padding = PaddingMode.PKCS7;
        // Decrypts the whole buffer in one call and strips PKCS7 padding. A wrong key or IV can
        // surface as a padding error thrown here.
        byte[] result = rijndaelManaged.CreateDecryptor().TransformFinalBlock(output, 0, output.Length);
        return Encoding.UTF8.GetString(result);
    }

    /// <summary>
    /// MD5 加密
    /// </summary>
    public static string MD5(string code)
    {
        System.Security.Cryptography.MD5 mD = System.Security.Cryptography.MD5.Create();
        byte[] array = mD.ComputeHash(Encoding.UTF8.GetBytes(code));
        StringBuilder stringBuilder = new StringBuilder();
        byte[] array2 = array;
        foreach (byte b in array2)
        {
            // "x2" writes two lowercase hex digits per byte, so the 16-byte hash becomes a
            // 32-character string.
            stringBuilder.Append(b.ToString("x2"));
        }
        return stringBuilder.ToString();
    }

    #endregion

    #region 时间记录

    DateTime LimitTime
    {
        // Compared against the local clock in FirstUpdate_Encryption.
        get { return new DateTime(2021, 7, 1); }
    }

    /// <summary>
    /// vr是Drop，pc是Drop_PC
    /// </summary>
    /// <returns></returns>
    string Partial_GetHomeScene()
    {
        // Used both for the async load when no scene was requested and as the fallback when a
        // requested name is not a demo lab.
        return "Drop_PC";
    }

    #endregion

    #region 加密界面

    void FirstUpdate_Encryption()
    {
        try
        {
            // A failure here is only logged, so the date check still runs.
            Lab3D.str_Application_persistentDataPath = Application.persistentDataPath;
        }
        catch (Exception)
        {
            Debug.LogError("不能旋转精灵");
        }

        // Once local time reaches LimitTime, scene entry is skipped and the app stays here until
        // the user quits.
        if (DateTime.Now >= LimitTime)
        {
            Lab3D.ShowMessageBoxForClose("软件授权到期，请与管理员联系。\n邮箱：sales@vendor.example\n电话：000-00000000", "退出程序");
            GameObject gameObject = GameObject.Find("A是描实验室_加密界面");
            if (null != gameObject)
            {
                // The quit handler is attached only if the dialog object is found by its exact
                // name.
                gameObject.transform.Find("关闭_Button").GetComponent<Button>().onClick.AddListener(delegate
                {
                    Application.Quit();
                    Debug.Log("退出程序用GameClose(string nxtScene)");
                });
            }
            // Fades the mask out so the message box is visible.
            CloseMask();
            return;
        }
        EnterScene();
    }

    void Update_Encryption()
    {
    }
    #endregion

    #region 场景切换

    void Awake_SceneMgr()
    {
        // Element 0 is the executable path, so element 1 is the first user argument; launching
        // with "Lab1" sets scene_Load to "Lab1".
        string[] commandLineArgs = Environment.GetCommandLineArgs();
        if (commandLineArgs.Length > 1)
        {
            scene_Load = commandLineArgs[1];
        }
    }

    /// <summary>
    /// 进入场景
    /// </summary>
    void EnterScene()
    {
        if (scene_Load == string.Empty)
        {
            // Guards against starting a second load coroutine.
            if (ct_LoadScene == null)
            {
                ct_LoadScene = StartCoroutine(Ct_LoadScene());
            }
        }
        else
        {
            Partial_LoadLabScene(scene_Load);
        }
    }

    void Partial_LoadLabScene(string mes)
    {
        bool isFound = false;
        Garvetec_Chu_Labs.init();
        yanShiName.Clear();
        // Collects the Unity scene names of the labs flagged as demos; only these may be loaded by
        // name.
        for (int index = 0; index < Garvetec_Chu_Labs.labCount; index++)
        {
            if (Garvetec_Chu_Labs.isDemo[index])
            {
                yanShiName.Add(Garvetec_Chu_Labs.strUnityNO[index]);
            }
        }

        Scene scene = SceneManager.GetActiveScene();
        // If the requested scene is already active, nothing is loaded.
        if (scene.name != mes)
        {
            Lab3D.Init();
            for (int index = 0; index < yanShiName.Count; index++)
            {
                // An exact, case-sensitive match against a demo name loads that scene.
                if (mes == yanShiName[index])
                {
                    Lab3D.RemoveAllLinkeds();
                    SceneManager.LoadScene(mes);
                    isFound = true;
                }
            }
            // Any other name falls back to the home scene.
            if (!isFound)
            {
                Lab3D.RemoveAllLinkeds();
                SceneManager.LoadScene(Partial_GetHomeScene());
            }
        }
    }

    public void AndroidGetMessage(string strEnCodeMessage)
    {
        // Stores the passed string unchanged.
        Lab3D.strDeviceID = strEnCodeMessage;
    }

    IEnumerator Ct_LoadScene()
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(Partial_GetHomeScene());
        // The scene activates as soon as loading finishes, and the yield waits for that.
        async.allowSceneActivation = true;
        yield return async;
    }

    #endregion

    #region 表面遮罩

    void Start_Mask()
    {
        // Later instances in the same process skip the mask, so no fade runs for them.
        if (isFirstLoad)
        {
            isMask = true;
            OpenMask_PC();
        }
    }

    void CloseMask()
    {
        if (isMask)
        {
            isMask = false;
            CloseMask_PC(true);
        }
    }

    void OpenMask_PC()
    {
        panel_Background.SetActive(true);
        panel_Background.GetComponent<Image>().color = color_Background_PC;
        // Clicks pass through the panel while it covers the screen.
        panel_Background.GetComponent<Image>().raycastTarget = false;
    }

    void CloseMask_PC(bool isFade)
    {
        if (!isFade)
        {
            panel_Background.SetActive(false);
            return;
        }
        ct_Fade_PC = StartCoroutine(Ct_FadeEnter_PC(time_Fade));
    }

    IEnumerator Ct_FadeEnter_PC(float time_Fade)
    {
        // Alpha falls linearly as 1 - elapsed/time_Fade using scaled frame time. With time_Fade 2
        // and 0.5 s elapsed, alpha is 0.75. After the loop, alpha is forced to 0 and the panel is
        // hidden.
        float time = 0;
        Color color = color_Background_PC;
        Image component = panel_Background.GetComponent<Image>();
        component.color = color_Background_PC;
        while (true)
        {
            time += Time.deltaTime;
            if (time >= time_Fade)
            {
                break;
            }
            color.a = 1f - (time / time_Fade);
            component.color = color;
            yield return new WaitForEndOfFrame();
        }
        color.a = 0f;
        component.color = color;
        panel_Background.SetActive(false);
    }

    #endregion


    #region UI

    void Start_UI()
    {
        // Centres the debug text at half scale. Overflow on both axes keeps long messages from
        // wrapping or being clipped.
        RectTransform rect = text_StrDebug.GetComponent<RectTransform>();
        rect.anchorMax = new Vector2(0.5f, 0.5f);
        rect.anchorMin = new Vector2(0.5f, 0.5f);
        rect.pivot = new Vector2(0.5f, 0.5f);
        rect.anchoredPosition = Vector2.zero;
        rect.localScale = new Vector3(0.5f, 0.5f, 1);

        Text strText = text_StrDebug.GetComponent<Text>();
        strText.color = Color.yellow;
        strText.fontSize = 28;
        strText.horizontalOverflow = HorizontalWrapMode.Overflow;
        strText.verticalOverflow = VerticalWrapMode.Overflow;

    }
    /// <summary>
    /// The delay follows Time.timeScale; a null callback is skipped.
    /// </summary>
    IEnumerator Ct_WaitForSeconds(float time, Fun fun)
    {
        yield return new WaitForSeconds(time);
        if (fun != null)
        {
            fun();
        }
    }

    /// <summary>
    /// Runs the callback after the current frame has been rendered.
    /// </summary>
    IEnumerator Ct_EndFrame(Fun fun)
    {
        yield return new WaitForEndOfFrame();
        if (fun != null)
        {
            fun();
        }
    }

    #endregion


    #region UPdate

    void Update()
    {
        // realtimeSinceStartup ignores timeScale, so this fires once, 0.5 s of real time after
        // Start.
        if (isFirstEncryptionUpdate && Time.realtimeSinceStartup - time > 0.5F)
        {
            isFirstEncryptionUpdate = false;
            FirstUpdate_Encryption();
        }
        // Mirrors the shared debug string every frame.
        text_StrDebug.text = Lab3D.strDebug;
        Update_Encryption();
    }

    void OnDestroy()
    {
        // Restores InputFieldMagnger.isFollow, which Awake cleared, and sets the keyboard look-at
        // flag when this object goes away.
        VRKeyBoard.isLookAt = true;
        if (mask_VR)
        {
            mask_VR.SetActive(false);
        }
        InputFieldMagnger.isFollow = true;
    }

    void OnApplicationQuit()
    {
        // Erases every saved PlayerPrefs key on exit and switches to a 1600x900 window.
        PlayerPrefs.DeleteAll();
        Screen.SetResolution(1600, 900, false);
    }

    #endregion
}
