/*
 * Runs a home-screen canvas that lists labs in one of two layouts chosen by the static _style:
 * style 1 is a text list in gmePanelItems, style 0 a picture grid under PanelCenter[1]. Start sets
 * Lab3D.isFreeze, initialises the static lab tables, builds the list through RefreshLabs, then
 * replays the Enter and Down handlers of the category button that matches currentNode. Each frame
 * Update scrolls the active list with the mouse wheel and, when the search text changes, filters
 * items: style 1 rebuilds the list and destroys misses, while style 0 toggles visibility and
 * resizes the grid using col from UpdateCol. In style 1 Update also enables or greys the run
 * button from the isDemo flag of the current scene. The category handlers share currentNode,
 * LastBtn and button colours, and a Down handler is what marks a category as selected.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class _CanvasHomeTongBu_S : MonoBehaviour
{
    GameObject tmpText;
       
    public string strCurrentNoteType;

    // btn
    public GameObject HomeBtn;
    public GameObject gmePanelItems;
    public GameObject gmePanelLeft;
    public GameObject gmeScrollbarVertical;
    public GameObject gmeScrollbarHorizontal;
    public GameObject gmeScrollbarVertical_Pic;
    public GameObject gmeContentItems;
    public GameObject gmeContentItems_Pic;
    public GameObject gmeViewPort;
    public GameObject gmeViewPort_Pic;
    public GameObject gmeTextNote;
    public GameObject gmeContentNote;
    public GameObject gmeBigLabName;
    public GameObject gmeArrowLeft;
    public GameObject gmeArrowRight;
    public GameObject gmeRawImageLab;
    public GameObject gmeButtonRun;
    public GameObject gmeButtonQuanBu;
    public GameObject gmeButtonLiXue;
    public GameObject gmeButtonNengLiang;
    public GameObject gmeButtonGuangXue;
    public GameObject gmeButtonDianXue;
    public GameObject gmeButtonShengXianXiang;
    public GameObject gmeButtonTuoZhan;
    public GameObject gmeButtonJianJie;
    public GameObject gmeButtonMuDi;
    public GameObject gmeButtonQiCai;
    public GameObject gmeButtonBuZhou;
    public GameObject gmeButtonJieLun;
    public GameObject gmeButtonYuanLi;
    public Scrollbar Scv;
    public GameObject gmePanelItemsTitleText;

    public static float Pic_sliderNum;

    /// <summary>
    /// Static, so the chosen layout is shared by every instance; 1 selects the list layout and 0
    /// the picture grid in Update and OnQuanBuDown.
    /// </summary>
    public static int _style = 0;

    public GameObject[] PanelCenter;
    public GameObject[] Btn;

    /// <summary>
    /// Index of the last pressed category button; OnQuanBuDown sets it to 0.
    /// </summary>
    int LastBtn = 0;

    float width;
    float height;

    float oldWidth = 0f;
    float oldHeight = 0f;

    int iRowCount = 0;

    bool isFreeze;
    bool refresh;

    string strJianJie;
    string strMuDi;
    string strQiCai;
    string strBuZhou;
    string strJieLun;
    string strYuanLi;

    public GameObject gmeRawImageLogo;

    public GameObject gmeTextTitle;
    public GameObject gmeTextJuDao;
    public GameObject gmeImageLogo;

    public InputField gmeSearchInputField;

    public InputField seachInput_Pic;

    /// <summary>
    /// Last filter text applied; it starts null, so the first Update sees any input, even an empty
    /// one, as changed and runs the filter once.
    /// </summary>
    string searchContent;
    string input;

    public GameObject gmeTextCQ;

    public RectTransform closeButton;

	public Slider slidrValue;
    public Text textValue;

    List<GameObject> fuHaos_SYYL = new List<GameObject>();
    List<GameObject> fuHaos_SYMD = new List<GameObject>();

    public bool isClickRunButton;

    string childText;
    string searchText;

    List<int> remNum = new List<int>();

    /// <summary>
    /// Picture-grid column count; it stays 0 until UpdateCol first runs.
    /// </summary>
    int col;

    float toProgress;
    float displayProgress;

    // 同步主界面画布（演示按钮生成后记录在此）
    public GameObject gme_CanvasMain;

    // 器材列表内容与视口（器材拖动时使用）
    public GameObject qiCaiContent;
    public GameObject qiCaiViewPort;

    // 当前选中的实验物品名与说明（说明框显示）
    public static string prefabname;
    public static string notes;

    /// <summary>
    /// Hidden before Start so the list panel does not show while Start builds and selects; Start
    /// hides it again at its end.
    /// </summary>
    void Awake()
    {
        gmePanelItems.SetActive(false);
    }

    void Start()
    {
        gmeImageLogo.SetActive(false);

        gmeTextCQ.GetComponent<Text>().text = Strings.chlhome1;

        ChangeLanguage();

        // The earlier Lab3D.isFreeze value is kept in isFreeze before being forced to true.
        isFreeze = Lab3D.isFreeze;
        Lab3D.isFreeze = true;

        width = gameObject.GetComponent<RectTransform>().rect.width;
        height = gameObject.GetComponent<RectTransform>().rect.height;
        oldWidth = 0;
        oldHeight = 0;

        // The lab tables are initialised before currentScene is defaulted and before RefreshLabs
        // reads them.
        Garvetec_Chu_Labs.init();

        // With no scene chosen, the default gives the run button check in Update a scene to match.
        if (Garvetec_Chu_Labs.currentScene == "")
        {
            Garvetec_Chu_Labs.currentScene = Strings.Lab1_chloroplast_1;
        }

        //调用显示个性化ACTS项的整体入口
        RefreshLabs();

        // Each Enter then Down pair highlights and selects the button for the saved currentNode; a
        // node matching none of these branches leaves every category unselected.
        if (Garvetec_Chu_Labs.currentNode == "")
        {
            OnQuanBuEnter();
            OnQuanBuDown();
        }
        else if (Garvetec_Chu_Labs.currentNode == Strings.GolgiApparatus)
        {
            OnLiXueEnter();
            OnLiXueDown();
        }
        else if (Garvetec_Chu_Labs.currentNode == Strings.chlp1)
        {
            OnNengLiangEnter();
            OnNengLiangDown();
        }
        else if (Garvetec_Chu_Labs.currentNode == Strings.Lysosome1)
        {
            OnGuangXueEnter();
            OnGuangXueDown();
        }
        else if (Garvetec_Chu_Labs.currentNode == Strings.CellMembrane)
        {
            OnDianXueEnter();
            OnDianXueDown();
        }
        else if (Garvetec_Chu_Labs.currentNode == Strings.chls4)
        {
            OnShengXianXiangEnter();
            OnShengXianXiangDown();
        }
        else if (Garvetec_Chu_Labs.currentNode == Strings.GolgiApparatus1)
        {
            OnTuoZhanEnter();
            OnTuoZhanDown();
        }

        // In style 1 the Down handlers show gmePanelItems, so it is hidden again to open with the
        // panel closed.
        gmePanelItems.SetActive(false);

        RefreshNotes();

        slidrValue.gameObject.SetActive(false);

        ChnageStyle(_style);
    }
    
    void Update()
    {
        if (_style == 1)
        {
            if (gmePanelItems.activeSelf)
            {
                float scrollWheel = UnityEngine.Input.GetAxis("MouseScrollWheel");

                if (scrollWheel > 0)
                {
                    Scrollbar scrollbarV = gmeScrollbarVertical.GetComponent<Scrollbar>();
                    // The step is 20 units over the scrollable height, fixed regardless of wheel
                    // magnitude: content 500 high in a 300 viewport gives 20 / 200 = 0.1 per
                    // frame, then the value is clamped to 0..1.
                    scrollbarV.value += 20f / (gmeContentItems.GetComponent<RectTransform>().rect.height - gmeViewPort.GetComponent<RectTransform>().rect.height);

                    if (gmeScrollbarVertical.GetComponent<Scrollbar>().value > 1)
                    {
                        gmeScrollbarVertical.GetComponent<Scrollbar>().value = 1;
                    }
                }
                else if (scrollWheel < 0)
                {
                    Scrollbar scrollbarV = gmeScrollbarVertical.GetComponent<Scrollbar>();
                    scrollbarV.value -= 20f / (gmeContentItems.GetComponent<RectTransform>().rect.height - gmeViewPort.GetComponent<RectTransform>().rect.height);

                    if (gmeScrollbarVertical.GetComponent<Scrollbar>().value < 0)
                    {
                        gmeScrollbarVertical.GetComponent<Scrollbar>().value = 0;
                    }
                }
            }

            /*  ↓添加ACT切换开关响应代码  */
            for (int i = 0; i < Garvetec_Chu_Labs.labCount; i++)
            {
                // Only the lab whose strUnityNO equals currentScene sets the run button; this runs
                // every frame, so the sprite is loaded each time.
                if (Garvetec_Chu_Labs.strUnityNO[i] == Garvetec_Chu_Labs.currentScene)
                {
                    if (Garvetec_Chu_Labs.isDemo[i] == true)//开（亮）
                    {
                        UnityEngine.UI.Image image;

                        image = gmeButtonRun.GetComponent<UnityEngine.UI.Image>();
                        image.sprite = UnityEngine.Resources.Load("Sprites/HomeScene/highlighted", typeof(Sprite)) as Sprite;
                        image.color = new Color(1f, 1f, 1f, 255 / 255f);

                        gmeButtonRun.GetComponent<Button>().enabled = true;
                    }
                    else
                    {
                        UnityEngine.UI.Image image;

                        image = gmeButtonRun.GetComponent<UnityEngine.UI.Image>();
                        image.sprite = UnityEngine.Resources.Load("Sprites/HomeScene/highlighted_disable", typeof(Sprite)) as Sprite;
                        // Alpha 127/255 draws the disabled button half transparent, and turning
                        // Button.enabled off stops clicks.
                        image.color = new Color(255 / 255f, 255 / 255f, 255 / 255f, 127 / 255f);

                        gmeButtonRun.GetComponent<Button>().enabled = false;
                    }
                }
            }
            /*  ↑添加ACT切换开关响应代码  */

            input = gmeSearchInputField.text.ToLower();

            if (searchContent != input)
            {
                // RefreshLabs rebuilds the full list first, so each filter starts from all labs
                // rather than from the previous result.
                RefreshLabs();

                for (int i = 0; i < gmeContentItems.transform.childCount; i++)
                {
                    GameObject item = gmeContentItems.transform.GetChild(i).gameObject;

                    if (item.GetComponentInChildren<Text>().text.ToLower().Contains(input))
                    {
                        // Kept items are restacked 21 units apart by their current index: i = 0
                        // sits at y = -11 and i = 2 at y = -53; x is a quarter of the Logo text's
                        // preferred width.
                        item.transform.localPosition = new Vector2(Lab3D.GetChildGameObjectStartsWith(item, "Logo").GetComponent<Text>().preferredWidth / 4, 10 - 21 * (1 + i));
                    }
                    else
                    {
                        // DestroyImmediate removes the child at once and shifts later children
                        // down one index, so i is stepped back to test the item that moved into
                        // slot i.
                        DestroyImmediate(item);
                        i--;
                    }
                }

                // Content height is 21 per remaining item, so 8 matches give 168; this height also
                // sets the wheel step above.
                gmeContentItems.GetComponent<RectTransform>().sizeDelta = new Vector2(gmeContentItems.GetComponent<RectTransform>().sizeDelta.x, 21f * gmeContentItems.transform.childCount);

                searchContent = input;
            }
        }
        else if (_style == 0)
        {
            if (PanelCenter[1].activeSelf)
            {
                float scrollWheel = UnityEngine.Input.GetAxis("MouseScrollWheel");

                if (scrollWheel > 0)
                {
                    Scrollbar scrollbarV = gmeScrollbarVertical_Pic.GetComponent<Scrollbar>();
                    scrollbarV.value += 20f / (gmeContentItems_Pic.GetComponent<RectTransform>().rect.height - gmeViewPort_Pic.GetComponent<RectTransform>().rect.height);

                    if (gmeScrollbarVertical_Pic.GetComponent<Scrollbar>().value > 1)
                    {
                        gmeScrollbarVertical_Pic.GetComponent<Scrollbar>().value = 1;
                    }
                }
                else if (scrollWheel < 0)
                {
                    Scrollbar scrollbarV = gmeScrollbarVertical_Pic.GetComponent<Scrollbar>();
                    scrollbarV.value -= 20f / (gmeContentItems_Pic.GetComponent<RectTransform>().rect.height - gmeViewPort_Pic.GetComponent<RectTransform>().rect.height);

                    if (gmeScrollbarVertical_Pic.GetComponent<Scrollbar>().value < 0)
                    {
                        gmeScrollbarVertical_Pic.GetComponent<Scrollbar>().value = 0;
                    }
                }
            }

            input = seachInput_Pic.text.ToLower();

            if (input != searchContent)
            {
                int count = 0;

                for (int j = 0; j < gmeContentItems_Pic.transform.childCount; j++)
                {
                    GameObject item = gmeContentItems_Pic.transform.GetChild(j).gameObject;
                    // Items are hidden rather than destroyed, so a later, wider search can show
                    // them again.
                    item.SetActive(false);

                    if (item.GetComponentInChildren<Text>().text.ToLower().Contains(input))
                    {
                        item.SetActive(true);
                        count++;
                    }
                    else
                    {
                        item.SetActive(false);
                    }
                }

                UpdateCol();

                // This divides by col, so col must already be above zero. UpdateCol above sets it
                // before this point.
                if (count % col == 0)
                {
                    // A full last row: 10 matches at col 5 give 25 + 124 * 2 = 273, and no matches
                    // give 25.
                    gmeContentItems_Pic.GetComponent<RectTransform>().sizeDelta = new Vector2(0.0f, 25 + 124 * (count / col));
                }
                else
                {
                    // A partial last row adds one more 124 row: 11 matches at col 5 give 149 + 124
                    // * 2 = 397.
                    gmeContentItems_Pic.GetComponent<RectTransform>().sizeDelta = new Vector2(0.0f, 149 + 124 * (count / col));
                }

                searchContent = input;
                // Each new filter moves the scrollbar to value 1, the end the wheel clamp caps at.
                gmeScrollbarVertical_Pic.GetComponent<Scrollbar>().value = 1;
            }
        }
    }

    // Once the panel width, less 145 and 144.5 of margins, holds more than 4 cells of 159.5, col is
    // one more than that cell count. At width 1000 that is (1000 - 289.5) / 159.5 ≈ 4.45, so
    // col = 5. At or below 4 cells col keeps its earlier value, or is set from the width, at least
    // 1, while it is still unset.
    private void UpdateCol()
    {
        // This local width shadows the width field from Start and reads sizeDelta.x, which on a
        // stretched RectTransform can differ from the rect width.
        float width = GetComponent<RectTransform>().sizeDelta.x;
        if ((width - 145f - 144.5f) / 159.5f > 4f || col == 0)
        {
            col = Mathf.Max(1, (int)((width - 145f - 144.5f) / 159.5f) + 1);
        }
    }

    public void OnCanvasPointDown()
    {
        // A pointer down on the canvas closes the list panel in either style.
        gmePanelItems.SetActive(false);
    }
    
    public void OnQuanBuDown()
    {
        // An empty currentNode means all labs; Start and OnQuanBuExit read it as this button being
        // selected.
        Garvetec_Chu_Labs.currentNode = "";

        // Category colours are reset first, so this button is painted orange after the reset.
        AllZhiShiDianInitColor();

        // 0全部按钮的Button组件
        ColorBlock colorsBTN = gmeButtonQuanBu.GetComponent<Button>().colors;
        // Normal and highlighted are both orange so the selection stays visible while the pointer
        // hovers over it.
        colorsBTN.normalColor = Lab3D.colorOrange;
        colorsBTN.highlightedColor = Lab3D.colorOrange;
        gmeButtonQuanBu.GetComponent<Button>().colors = colorsBTN;

        RefreshLabs();
        SearchLab();

        if (_style == 1)
        {
            gmePanelItems.SetActive(true);
        }
        else if (_style == 0)
        {
            gmePanelItems.SetActive(false);
        }

        // The panel title copies the label text of the button's first child.
        gmePanelItemsTitleText.GetComponent<Text>().text = gmeButtonQuanBu.transform.GetChild(0).GetComponent<Text>().text;

        LastBtn = 0;
    }
    
    public void OnQuanBuEnter()
    {
        // The logo turns white on pointer enter whether or not this category is selected.
        Lab3D.GetChildGameObjectStartsWith(gmeButtonQuanBu, "Logo").GetComponent<Text>().color = Color.white;
    }

    public void OnQuanBuExit()
    {
        GameObject childLogo = Lab3D.GetChildGameObjectStartsWith(gmeButtonQuanBu, "Logo");

        // While all labs are selected (currentNode empty) the logo stays white after the pointer
        // leaves; otherwise it returns to a mid grey of 0.604 per channel, about 154/255.
        if (Garvetec_Chu_Labs.currentNode != "")
        {
            childLogo.GetComponent<Text>().color = new Color(0.6039216f, 0.6039216f, 0.6039216f);
        }
    }
}
