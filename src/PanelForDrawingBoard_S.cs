/*
 * Holds the state of a Unity drawing-board panel: a static Instance set in Awake, public
 * references to tool and sub-panel objects, and fields for the current colour, width, line type
 * and draw history. Start records the parent canvas size and scale, stops the paint surface from
 * taking raycasts, and refreshes the colour, size and line-type buttons. It then hides the
 * sub-buttons, the arrow image and the panel itself, so the panel starts hidden.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public partial class PanelForDrawingBoard_S : MonoBehaviour
{
    private static PanelForDrawingBoard_S pb;
    public static PanelForDrawingBoard_S Instance
    {
        get
        {
            return pb;
        }
        private set
        {
            pb = value;
        }
    }
    /// <summary>
    /// Whichever instance runs Awake last becomes Instance, and Instance stays null until one does.
    /// </summary>
    void Awake()
    {
        Instance = this;
    }
    public GameObject gmePanelForDrawingBoard_Paint;

    public GameObject gmeImageBaseFull;
    public GameObject gmeImageBaseHalf;
    public GameObject gmeImageBaseDot;
    public GameObject gmeImageBaseArrow;

    public GameObject gmeImagePen;
    public GameObject gmeImageRubber;
    public GameObject gmeImageText;
    public GameObject gmeForTrans;
    public GameObject gmeInputField;
    public GameObject gmePanellSubButtons;
    public GameObject gmeImageArrow;
    public GameObject gmeBottom;
    void Start()
    {
        // Captured once as the starting values; for example, a 1920 by 1080 canvas gives a ratio
        // of 1920 / 1080 ≈ 1.78.
        fCanvasWidthOld = transform.parent.gameObject.GetComponent<RectTransform>().rect.width;
        fCanvasHeightOld = transform.parent.gameObject.GetComponent<RectTransform>().rect.height;
        fLossyScaleOld = gameObject.transform.parent.lossyScale.x;
        fBiLiXYOld = fCanvasWidthOld / fCanvasHeightOld;
        gmePanelForDrawingBoard_Paint.GetComponent<Image>().raycastTarget = false;
        SetColorButtonColor();
        SetSizeButtonColor();
        SetLineTypeButtonColor();
        gmePanellSubButtons.SetActive(false);
        gmeImageArrow.SetActive(false);
        // This comes last, so the button setup above still runs before the panel hides itself.
        gameObject.SetActive(false);
    }

    private int iNumber;
    private float fCanvasWidthOld;
    private float fCanvasHeightOld;
    private float fLossyScaleOld;
    private float fBiLiXYOld;
    private bool isFirstUpdate;

    public List<DrawObject> drawObjs = new List<DrawObject>();
    private List<OperateRecorder> operateRecorders = new List<OperateRecorder>();
    private string strCreatType = "";
    private bool isCreated;
    private Color colNow;
    private int iColButtonIndex = 1;
    private string strMainButton;
    private float fWidthNow = 2f;
    private float fWidthXiShu = 2f;
    private string strLineType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14608);
    private float fBroken = 10f;
    private float fBrokenWithWidth;
    private bool isPanelForDrawingBoardMouseDown;
}
