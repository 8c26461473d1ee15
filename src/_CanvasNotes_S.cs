/*
 * Drives a notes overlay made of a top panel and one sub panel. The top panel grows or shrinks
 * with a sine ease. The sub panel is filled with one section of a text resource and flies out from
 * a marker object while scaling. Public calls (Show, Hide, the ShowSY* methods, BackToIntroduce)
 * only set a flag, reset the shared angle radStep and set iState to -1; Update then advances
 * radStep each frame until the animation ends. At the end iState becomes 0, 1 or 2 for one
 * follow-up step in that same frame, then it is parked at 3 and Update returns early. Start must
 * have run before Show, the ShowSY* methods or Srollbar1Changed, because they use the references
 * it caches.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class _CanvasNotes_S : MonoBehaviour {

	/// <summary>
	/// The object this script sits on. Awake renames it to "Canvas_Notes", and Update later finds
	/// the canvas by that name when closing.
	/// </summary>
	private GameObject gmeCanvasNotes;
	private GameObject gmeCanvasNotesTop;
	private GameObject gmeCanvasNotesSub1;

	private GameObject gmeRawImageBackGround;
	private GameObject gmeRawImageBackGroundSub;
	private GameObject gmeTextExperimentName;
	private RectTransform rectTransformCanvasNotes;
	private RectTransform rectTransformCanvasNotesTop;
	private RectTransform rectTransformCanvasNotesSub1;

	private RectTransform rTRawImageBackGround;
	private RectTransform rTRawImageBackGroundSub;
	private RectTransform rTTextExperimentName;
	private float width0;
	private float height0;
	private float fStep;
	/// <summary>
	/// Angle in radians whose sine serves as both the scale and the travel fraction: 0 is hidden
	/// and PI/2 is fully shown.
	/// </summary>
	private float radStep;
	private float littleStep;
	/// <summary>
	/// x0,y0 is where the sub panel starts (the InitPositionTransform child) and x1,y1 is where it
	/// ends (this canvas), both in world space. Each ShowSY* call captures them, and
	/// BackToIntroduce reuses them.
	/// </summary>
	private float x0;
	private float y0;
	private float x1;
	private float y1;

	private GameObject gmeTextNote;
	private RectTransform rectTransformTextNote;
	private GameObject gmeScrollbar1;
	private GameObject gmeRawImageMask;
	private GameObject gmePanelSYQC;
	private GameObject gmePanelSYQCMask;
	private float speed;

	// 说明面板打开前的位置与缩放
	private Vector3 initPosition0;
	private Vector3 initPositionTop;
	private Vector3 scale0;
	
	/// <summary>
	/// Animation flags. Update handles at most one per frame, in the order isSubClosing,
	/// isSubShowing, isClosing, isShowing, so a pending sub close finishes before the top panel
	/// closes.
	/// </summary>
	public bool isClosing;
	public bool isShowing;

	public bool isSubShowing;
	public bool isSubClosing;
	public bool out0;
	public bool in0;

	/// <summary>
	/// iState is -1 while an animation runs and 3 when idle. For one frame it is 0, 1 or 2 to run a
	/// follow-up action: reset via init, snap the sub panel, or hide the top canvas. Awake starts
	/// it at 2, so the first Update hides the top canvas.
	/// </summary>
	public int iState;
	
	private string strSub;               //用于记录子界面中的情况，例如现在是"实验器材"，还是"实验引论"，还是“实验步骤”，等等
	private string notesFileName;
	/// <summary>
	/// Last scrollbar value. Srollbar1Changed writes it, and the equipment-panel layout in Update
	/// reuses it so that layout keeps the scroll position.
	/// </summary>
	private float scrollVValue1; 

	// Use this for initialization
	private void Awake () {
		gmeCanvasNotes = this.gameObject;
		gmeCanvasNotes.name = "Canvas_Notes";
		iState = 2;
	}

	void Start () {
		#region 查找物体
		gmeTextExperimentName = Lab3D.GetChildGameObjectStartsWith(gmeCanvasNotes, "Text_ExperimentName");
		this.gmeCanvasNotesTop = Lab3D.GetChildGameObjectStartsWith(this.gmeCanvasNotes, "Canvas_Notes_Top");
		this.gmeRawImageBackGround = Lab3D.GetChildGameObjectStartsWith(this.gmeCanvasNotes, "RawImage_BackGround");
		this.gmeRawImageBackGroundSub = Lab3D.GetChildGameObjectStartsWith(this.gmeCanvasNotes, "RawImage_BackGround_Sub");

		this.gmeCanvasNotesSub1 = Lab3D.GetChildGameObjectStartsWith(this.gmeCanvasNotes, "Canvas_Notes_Sub1");

		this.gmeScrollbar1 = Lab3D.GetChildGameObjectStartsWith(this.gmeCanvasNotes, "Scrollbar_Sub1");

		this.gmeRawImageMask = Lab3D.GetChildGameObjectStartsWith(this.gmeCanvasNotes, "RawImage_Mask");

		this.gmePanelSYQC = Lab3D.GetChildGameObjectStartsWith(this.gmeCanvasNotes, "Panel_SYQC");
		this.gmePanelSYQCMask = Lab3D.GetChildGameObjectStartsWith(this.gmeCanvasNotes, "Panel_SYQC_Mask");

		this.gmeTextNote = Lab3D.GetChildGameObjectStartsWith(this.gmeCanvasNotes, "Text_Note");

		this.rectTransformCanvasNotes = this.gmeCanvasNotes.GetComponent<RectTransform>();
		this.rectTransformCanvasNotesTop = this.gmeCanvasNotesTop.GetComponent<RectTransform>();

		this.rectTransformCanvasNotesSub1 = this.gmeCanvasNotesSub1.GetComponent<RectTransform>();

		this.rTRawImageBackGround = this.gmeRawImageBackGround.GetComponent<RectTransform>();
		this.rTRawImageBackGroundSub = this.gmeRawImageBackGroundSub.GetComponent<RectTransform>();
		this.rTTextExperimentName = this.gmeTextExperimentName.GetComponent<RectTransform>();

		this.rectTransformTextNote = this.gmeTextNote.GetComponent<RectTransform>();
		#endregion

		this.scrollVValue1 = this.gmeScrollbar1.GetComponent<Scrollbar>().value;
		
		// Size, position and scale are captured here and refreshed again on every non-idle frame
		// in Update, so a moved or resized canvas is picked up before the next animation.
		this.height0 = this.rectTransformCanvasNotes.rect.height;
		this.width0 = this.rectTransformCanvasNotes.rect.width;
		
		this.initPosition0 = this.rectTransformCanvasNotes.position;
		this.initPositionTop = this.rectTransformCanvasNotesTop.position;
		this.scale0 = this.rectTransformCanvasNotes.localScale;
		
		// PI/36 is five degrees, so going from 0 to PI/2 takes about 18 frames. The step is per
		// frame and not scaled by Time.deltaTime, so the duration in seconds depends on the frame
		// rate.
		this.littleStep = Mathf.PI / 36f;
	}


	/// <summary>
	/// Resets to the top-level view: sub canvas off, top panel at full scale, all flags cleared.
	/// Update calls this when iState reaches 0 and then sets iState to 3, overriding the 0 written
	/// here.
	/// </summary>
	public void init()
	{
		this.gmeCanvasNotesSub1.GetComponent<Canvas>().enabled = false;
		this.gmeCanvasNotesTop.GetComponent<Canvas> ().enabled = true;
		this.rectTransformCanvasNotesTop.localScale = new Vector3(1f, 1f, 1f);
		this.isShowing =false;
		this.isClosing = false;
		this.isSubShowing = false;
		this.isSubClosing= false;
		this.iState = 0;
	}

	// Update is called once per frame
	void Update () {
		// 3 is idle: nothing is refreshed or animated until a public method changes iState.
		if (this.iState == 3)
		{
			return;
		}

		this.width0 = this.rectTransformCanvasNotes.rect.width;
		this.height0 = this.rectTransformCanvasNotes.rect.height;
		this.scale0 = this.rectTransformCanvasNotes.localScale;
		this.initPosition0 = this.rectTransformCanvasNotes.position;
		this.initPositionTop = this.rectTransformCanvasNotesTop.position;

		if (this.isSubClosing)
		{
			this.radStep -= this.littleStep;
			// Scale and position use the same sine. At radStep = PI/6 the panel is half size and
			// halfway from (x0,y0) to (x1,y1); z is taken from the canvas.
			this.rectTransformCanvasNotesSub1.localScale = new Vector3(Mathf.Sin(this.radStep), Mathf.Sin(this.radStep), 1);
			this.rectTransformCanvasNotesSub1.position = new Vector3(this.x0 + (this.x1 - this.x0) * Mathf.Sin(this.radStep), this.y0 + (this.y1 - this.y0) * Mathf.Sin(this.radStep), this.initPosition0.z);

			// Stops at the first step at or below zero. iState 0 then triggers init below in this
			// same frame, which hides the sub canvas and restores the top panel.
			if (this.radStep <= 0)
			{
				this.isSubClosing = false;
				this.iState = 0;
			}
		}
		else if (this.isSubShowing)
		{
			this.radStep += this.littleStep;
			this.rectTransformCanvasNotesSub1.localScale = new Vector3(Mathf.Sin(this.radStep), Mathf.Sin(this.radStep), 1);
			this.rectTransformCanvasNotesSub1.position = new Vector3(this.x0 + (this.x1 - this.x0) * Mathf.Sin(this.radStep), this.y0 + (this.y1 - this.y0) * Mathf.Sin(this.radStep), this.initPosition0.z);

			// Reaching PI/2 sets iState 1, which below moves the sub panel exactly onto the canvas
			// position initPosition0.
			if (this.radStep >= Mathf.PI/2)
			{
				this.isSubShowing = false;
				this.iState = 1;

				// Only the equipment section recomputes its scroll from the panel's LayoutGroup.
				// This replaces the scrollbar size ShowSYQC computed from the text.
				if (this.strSub=="实验器材")
				{
					float height = this.gmePanelSYQC.GetComponent<RectTransform>().rect.height;
					float prefHeight = this.gmePanelSYQCMask.GetComponent<LayoutGroup>().preferredHeight;

					if (prefHeight > height)
					{
						// Example: a panel height of 300 and a preferred height of 600 give a
						// handle size of 0.5. With scrollVValue1 at 1 the mask's y is 150, and
						// lower values raise it by (1 - value) times (600 - 200).
						this.gmeScrollbar1.GetComponent<Scrollbar>().size = height / prefHeight;
						gmePanelSYQCMask.GetComponent<RectTransform>().localPosition = new Vector3(0, height / 2 + (1 - scrollVValue1) * (prefHeight - height / 3 * 2), 0);
						this.gmeScrollbar1.SetActive(true);
						this.gmeScrollbar1.GetComponent<Scrollbar>().value = 1.0f;
					}
					else
					{
						this.gmeScrollbar1.GetComponent<Scrollbar>().size = 1;
						this.gmeScrollbar1.SetActive(false);
					}
				}
			}
		}
		else if (this.isClosing)
		{
			this.radStep -= this.littleStep;
			// Only the top panel scales here, because Hide has already turned the sub canvas off.
			this.rectTransformCanvasNotesTop.localScale = new Vector3(Mathf.Sin(this.radStep), Mathf.Sin(this.radStep), 1);

			if (this.radStep <= 0)
			{
				this.isClosing = false;
				this.iState = 2;

				// Both canvases are found by name, so this object must keep the name Awake gave it
				// and a "Canvas_Main" object must exist. Control returns to the main canvas, and
				// Lab3D.isFreeze is released again.
				GameObject canvasNotes = GameObject.Find("Canvas_Notes");
				GameObject canvasMain = GameObject.Find("Canvas_Main");
				canvasNotes.GetComponent<Canvas>().enabled = false;
				canvasMain.GetComponent<Canvas>().enabled = true;
				Lab3D.isFreeze = false;
			}
		}
		else if (this.isShowing)
		{
			this.radStep += this.littleStep;
			this.rectTransformCanvasNotesTop.localScale = new Vector3(Mathf.Sin(this.radStep), Mathf.Sin(this.radStep), 1);

			// iState 0 then runs init below, which sets the top scale to exactly 1 whatever the
			// last sine step gave.
			if (this.radStep >= Mathf.PI/2)
			{
				this.isShowing = false;
				this.iState = 0;
			}
		}

		// Follow-up actions for a finished animation, or for an iState set directly by Awake,
		// ShowImmediately or HideImmediately. Each one parks the state at 3.
		if (this.iState == 0)
		{
			init();
			this.iState = 3;
		}
		else if (this.iState == 1)
		{
			this.rectTransformCanvasNotesSub1.position = this.initPosition0;
			this.iState = 3;
		}
		else if (this.iState == 2)
		{
			gmeCanvasNotesTop.GetComponent<Canvas> ().enabled = false;
			this.iState = 3;
		}
	}
	
	/// <summary>
	/// Opens the equipment section. The ShowSY* methods share these steps and differ in the two
	/// headings used to cut the section and in the strSub tag.
	/// </summary>
	public void ShowSYQC()  //显示实验器材
	{
		GameObject InitPositionTransform = Lab3D.GetChildGameObjectStartsWith(gmeCanvasNotes, "InitPositionTransform");
		float height, preferHeight;
		this.gmeCanvasNotesSub1.GetComponent<Canvas>().enabled = true;
		// The sub panel begins here at scale 0 and is then moved from (x0,y0) by Update. Setting
		// iState to -1 at the end takes Update out of idle.
		this.rectTransformCanvasNotesSub1.position = this.initPosition0;
		
		this.x1 = this.gmeCanvasNotes.transform.position.x;
		this.y1 = this.gmeCanvasNotes.transform.position.y;
		this.x0 = InitPositionTransform.transform.position.x;
		this.y0 = InitPositionTransform.transform.position.y;
		
		this.isSubShowing = true;
		this.radStep = 0;
		this.strSub = "实验器材";
		
		// Puts the text back at its top offset of -20, which matches the 20 units of padding in
		// the scroll math, so a newly opened section starts scrolled to the top.
		this.rectTransformTextNote.anchoredPosition = new Vector3(0, -20, 0);
		
		this.rectTransformCanvasNotesSub1.localScale = new Vector3(0, 0, 1);
		UnityEngine.UI.Text text = gmeTextNote.GetComponent<Text>();
		// The notes are reloaded from Resources on every call, using the resource name held in
		// Lab3D.currentSceneNotesName.
		string strNotes = Resources.Load(Lab3D.currentSceneNotesName).ToString();

		int iHead = strNotes.IndexOf("实验器材");

		// IndexOf returns the first occurrence, so the same word appearing earlier in the notes
		// would move the cut.
		int iNextHead = strNotes.IndexOf("指导语");

		string strSection;

		if(iHead != -1 && iNextHead - iHead - 14 >= 0)
		{
			// The section runs from the heading through to the next heading. The first 13
			// characters from the heading start are skipped and 14 characters are trimmed before
			// iNextHead. When the next heading, found with IndexOf, is missing or comes before this one,
			// the section shows empty.
			strSection = "\n" + strNotes.Substring(iHead + 13, iNextHead - iHead - 14);

		}
		else
		{
			strSection = "\n";
		}

		text.text = strSection;
		Rect rt = this.gmeRawImageMask.GetComponent<RectTransform>().rect;
		height = rt.height;
		preferHeight = text.preferredHeight;
		
		// A scrollbar is needed when the text plus 20 units of padding exceeds the mask. For
		// example, a mask of 400 and text of 780 give a handle size of 400/800 = 0.5; value 1.0
		// shows the top.
		if (preferHeight + 20 > height)
		{
			this.gmeScrollbar1.GetComponent<Scrollbar>().size = height/ (preferHeight + 20);
			this.gmeScrollbar1.SetActive(true);
			this.gmeScrollbar1.GetComponent<Scrollbar>().value = 1.0f;
		}
		else
		{
			this.gmeScrollbar1.GetComponent<Scrollbar>().size = 1;
			this.gmeScrollbar1.SetActive(false);
		}
		
	    this.gmePanelSYQC.GetComponent<Image>().enabled = false;

		// -1 wakes Update so the isSubShowing animation runs.
		this.iState = -1;
	}

	/// <summary>
	/// Opens the introduction section, cut between its heading and the next heading, with the same
	/// layout steps as ShowSYQC.
	/// </summary>
	public void ShowSYYL() //显示实验引论
	{
		GameObject InitPositionTransform = Lab3D.GetChildGameObjectStartsWith(gmeCanvasNotes, "InitPositionTransform");
		float height, prefHeight;
		this.gmeCanvasNotesSub1.GetComponent<Canvas>().enabled = true;
	    
		this.rectTransformCanvasNotesSub1.position = this.initPosition0;
		this.x1 = this.gmeCanvasNotes.transform.position.x;
		this.y1 = this.gmeCanvasNotes.transform.position.y;
		
		this.x0 = InitPositionTransform.transform.position.x;
		this.y0 = InitPositionTransform.transform.position.y;
		
		this.rectTransformCanvasNotesSub1.localScale = new Vector3(0, 0, 1);
		this.isSubShowing = true;
		this.radStep = 0;
		this.strSub = "实验引论";

		this.rectTransformTextNote.anchoredPosition = new Vector3(0, -20, 0);

		UnityEngine.UI.Text text = gmeTextNote.GetComponent<Text>();
		string strNotes = Resources.Load(Lab3D.currentSceneNotesName).ToString();

		int iHead = strNotes.IndexOf("实验引论");

		int iNextHead = strNotes.IndexOf("实验原理");

		string strSection;

		if(iHead != -1 && iNextHead - iHead - 14 >= 0)
		{
			// Example: iHead 100 and iNextHead 300 give Substring(113, 186), which covers
			// characters 113 through 298, so the section stops one character before the next
			// heading.
			strSection = "\n" + strNotes.Substring(iHead + 13, iNextHead - iHead - 14);

		}
		else
		{
			strSection = "\n";
		}

		text.text = strSection;
		Rect rt = this.gmeRawImageMask.GetComponent<RectTransform>().rect;
		height = rt.height;
		prefHeight = text.preferredHeight;
		if (prefHeight + 20 > height)
		{
			this.gmeScrollbar1.GetComponent<Scrollbar>().size = height/ (prefHeight + 20);
			this.gmeScrollbar1.SetActive(true);
			this.gmeScrollbar1.GetComponent<Scrollbar>().value = 1.0f;
			Debug.Log("ShowSYYL");
		}
		else
		{
			this.gmeScrollbar1.GetComponent<Scrollbar>().size = 1;
			this.gmeScrollbar1.SetActive(false);
		}

	    this.gmePanelSYQC.GetComponent<Image>().enabled = false;

		this.iState = -1;
	}
	
	/// <summary>
	/// Opens the steps section, cut between "实验步骤" and "实验操作", and tags strSub with the first of
	/// these.
	/// </summary>
	public void ShowSYBZ() //显示实验步骤
	{
		GameObject InitPositionTransform = Lab3D.GetChildGameObjectStartsWith(gmeCanvasNotes, "InitPositionTransform");
		float height, prefHeight;

      this.gmeCanvasNotesSub1.GetComponent<Canvas>().enabled = true;
      this.rectTransformCanvasNotesSub1.position = this.initPosition0;
      this.x1 = this.gmeCanvasNotes.transform.position.x;
      this.y1 = this.gmeCanvasNotes.transform.position.y;
      
      this.x0 = InitPositionTransform.transform.position.x;
      this.y0 = InitPositionTransform.transform.position.y;

      this.rectTransformCanvasNotesSub1.localScale = new Vector3(0, 0, 1);

      this.isSubShowing = true;
      this.radStep = 0;
      this.strSub = "实验步骤";
      
      this.rectTransformTextNote.anchoredPosition = new Vector3(0, -20, 0);
      
      UnityEngine.UI.Text text = gmeTextNote.GetComponent<Text>();
      string strNotes = Resources.Load(Lab3D.currentSceneNotesName).ToString();

      int iHead = strNotes.IndexOf("实验步骤");

      int iNextHead = strNotes.IndexOf("实验操作");

      string strSection;

      if(iHead != -1 && iNextHead - iHead - 14 >= 0)
      {
        strSection = "\n" + strNotes.Substring(iHead + 13, iNextHead - iHead - 14);
      }
      else
      {
        strSection = "\n";
      }

      text.text = strSection;
      Rect rt = this.gmeRawImageMask.GetComponent<RectTransform>().rect;
      height = rt.height;
      prefHeight = text.preferredHeight;
      if (prefHeight + 20 > height)
      {
        this.gmeScrollbar1.GetComponent<Scrollbar>().size = height/ (prefHeight + 20);
        this.gmeScrollbar1.SetActive(true);
        this.gmeScrollbar1.GetComponent<Scrollbar>().value = 1.0f;
      }
      else
      {
        this.gmeScrollbar1.GetComponent<Scrollbar>().size = 1;
        this.gmeScrollbar1.SetActive(false);
      }
	  
	    this.gmePanelSYQC.GetComponent<Image>().enabled = false;

		this.iState = -1;

	}
	
	/// <summary>
	/// Opens the conclusion section, cut between "实验结论" and "实验总结".
	/// </summary>
	public void ShowSYJL()  //显示实验结论
	{
		GameObject InitPositionTransform = Lab3D.GetChildGameObjectStartsWith(gmeCanvasNotes, "InitPositionTransform");
		float height, prefHeight;

        this.gmeCanvasNotesSub1.GetComponent<Canvas>().enabled = true;
        this.rectTransformCanvasNotesSub1.position = this.initPosition0;
        this.x1 = this.gmeCanvasNotes.transform.position.x;
        this.y1 = this.gmeCanvasNotes.transform.position.y;

		this.x0 = InitPositionTransform.transform.position.x;
		this.y0 = InitPositionTransform.transform.position.y;
		
		this.rectTransformCanvasNotesSub1.localScale = new Vector3(0, 0, 1);
		this.isSubShowing = true;
		this.radStep = 0;
		this.strSub = "实验结论";
		
		this.rectTransformTextNote.anchoredPosition = new Vector3(0, -20, 0);

		UnityEngine.UI.Text text = gmeTextNote.GetComponent<Text>();
		string strNotes = Resources.Load(Lab3D.currentSceneNotesName).ToString();

		int iHead = strNotes.IndexOf("实验结论");

		int iNextHead = strNotes.IndexOf("实验总结");

		string strSection;

		if(iHead != -1 && iNextHead - iHead - 14 >= 0)
		{
			strSection = "\n" + strNotes.Substring(iHead + 13, iNextHead - iHead - 14);

		}
		else
		{
			strSection = "\n";
		}

		text.text = strSection;
		Rect rt = this.gmeRawImageMask.GetComponent<RectTransform>().rect;
		height = rt.height;
		prefHeight = text.preferredHeight;
		if (prefHeight + 20 > height)
		{
			this.gmeScrollbar1.GetComponent<Scrollbar>().size = height/ (prefHeight + 20);
			this.gmeScrollbar1.SetActive(true);
			this.gmeScrollbar1.GetComponent<Scrollbar>().value=1.0f;
		}
		else
		{
			this.gmeScrollbar1.GetComponent<Scrollbar>().size = 1;
			this.gmeScrollbar1.SetActive(false);
		}

	    this.gmePanelSYQC.GetComponent<Image>().enabled = false;

		this.iState = -1;
	}
	
	/// <summary>
	/// Opens the section headed "实验拓展", ending at "参考文献"; strSub gets that same heading.
	/// </summary>
	public void ShowSYMD()  //显示实验扩展
	{
		GameObject InitPositionTransform = Lab3D.GetChildGameObjectStartsWith(gmeCanvasNotes, "InitPositionTransform");
		float height, prefHeight;

		this.gmeCanvasNotesSub1.GetComponent<Canvas>().enabled = true;
		this.rectTransformCanvasNotesSub1.position = this.initPosition0;
		this.x1 = this.gmeCanvasNotes.transform.position.x;
		this.y1 = this.gmeCanvasNotes.transform.position.y;
		
		this.x0 = InitPositionTransform.transform.position.x;
		this.y0 = InitPositionTransform.transform.position.y;
		
		this.rectTransformCanvasNotesSub1.localScale = new Vector3(0, 0, 1);
		this.isSubShowing = true;
		this.radStep = 0;
		this.strSub = "实验拓展"; 
		
		this.rectTransformTextNote.anchoredPosition = new Vector3(0, -20, 0);
		
		UnityEngine.UI.Text text = gmeTextNote.GetComponent<Text>();
		string strNotes = Resources.Load(Lab3D.currentSceneNotesName).ToString();

		int iHead = strNotes.IndexOf("实验拓展");

		int iNextHead = strNotes.IndexOf("参考文献");

		string strSection;

		if(iHead != -1 && iNextHead - iHead - 14 >= 0)
		{
			strSection = "\n" + strNotes.Substring(iHead + 13, iNextHead - iHead - 14);

		}
		else
		{
			strSection = "\n";
		}
		

		text.text = strSection;
		Rect rt = this.gmeRawImageMask.GetComponent<RectTransform>().rect;
		height = rt.height;
		prefHeight = text.preferredHeight;
		if (prefHeight + 20 > height)
		{
			this.gmeScrollbar1.GetComponent<Scrollbar>().size = height/ (prefHeight + 20);
			this.gmeScrollbar1.SetActive(true);
			this.gmeScrollbar1.GetComponent<Scrollbar>().value=1.0f;
		}
		else
		{
			this.gmeScrollbar1.GetComponent<Scrollbar>().size = 1;
			this.gmeScrollbar1.SetActive(false);
		}

	    this.gmePanelSYQC.GetComponent<Image>().enabled = false;

		this.iState = -1;
	}
	
	/// <summary>
	/// Starts shrinking the sub panel from full size back toward the (x0,y0) saved by the last
	/// ShowSY* call. When it reaches zero, init restores the top view.
	/// </summary>
	public void BackToIntroduce()
	{
		isSubClosing = true;
		this.radStep = Mathf.PI/2;
		this.iState = -1;
		this.strSub = "";
	}
	
	/// <summary>
	/// Closes the whole overlay. The sub canvas goes off at once and the top panel shrinks from
	/// full scale; when radStep reaches 0, Update disables this canvas and re-enables the main one.
	/// </summary>
	public void Hide() {
		gmeCanvasNotesSub1.GetComponent<Canvas>().enabled = false;
		this.isClosing = true;
		this.radStep = Mathf.PI/2;
		this.iState = -1;
		Lab3D.isFreeze = false;
	}

	/// <summary>
	/// Hides without animation. The children are looked up again from gmeCanvasNotes, which Awake
	/// set, so this does not rely on Start's cached references. iState 2 makes the next Update
	/// disable the top canvas and go idle.
	/// </summary>
	public void HideImmediately()  //立刻隐藏画面
	{
		gmeCanvasNotes.GetComponent<Canvas>().enabled = false;
		gmeCanvasNotesTop = Lab3D.GetChildGameObjectStartsWith(gmeCanvasNotes, "Canvas_Notes_Top");
		gmeCanvasNotesSub1 = Lab3D.GetChildGameObjectStartsWith(gmeCanvasNotes, "Canvas_Notes_Sub1");
		gmeCanvasNotesTop.GetComponent<Canvas>().enabled = false;
		gmeCanvasNotesSub1.GetComponent<Canvas>().enabled = false;

		this.iState = 2;
	}
	
	/// <summary>
	/// Uses references cached in Start. The top panel grows from radStep 0, but its scale is not
	/// reset here, so it keeps its old scale until the first Update step sets it to sin(PI/36).
	/// </summary>
	public void Show()
	{
		gmeCanvasNotesTop.GetComponent<Canvas>().enabled = true;

		gmeCanvasNotes.GetComponent<Canvas>().enabled = true;	
		this.isShowing = true;
		this.radStep = 0;
		this.iState = -1;
	}

	/// <summary>
	/// Shows without animation. iState 0 makes the next Update run init, which sets the top scale
	/// to 1 and hides the sub panel.
	/// </summary>
	public void ShowImmediately()  //立刻显示画面
	{
		gmeCanvasNotes.GetComponent<Canvas>().enabled = true;
		gmeCanvasNotesTop = Lab3D.GetChildGameObjectStartsWith(gmeCanvasNotes, "Canvas_Notes_Top");
		gmeCanvasNotesTop.GetComponent<Canvas>().enabled = true;		

		this.iState = 0;
	}

	/// <summary>
	/// Maps the scrollbar value to the text's y. With a mask of 400 and text of 780, value 1 gives
	/// 180 (the top) and value 0 gives 580, a move of exactly the 400-unit overflow. When the text
	/// fits, its position is left unchanged.
	/// </summary>
	public void Srollbar1Changed()
	{
		float rt;

		scrollVValue1 = gmeScrollbar1.GetComponent<Scrollbar>().value;

		UnityEngine.UI.Text text = gmeTextNote.GetComponent<Text>();

		Rect rectRt = this.gmeRawImageMask.GetComponent<RectTransform>().rect;
		rt = rectRt.height;
		float textHeight = text.preferredHeight;

		if (textHeight + 20 > rt)
		{
			rectTransformTextNote.localPosition = new Vector3(0, rt/2 - 20 + (1 - scrollVValue1) * (textHeight + 20 - rt), 0);
		}
	}

	/// <summary>
	/// Loads the scene named by Lab3D.currentSceneName in place of the current one.
	/// </summary>
	public void Load3DScene()
	{
		Application.LoadLevel(Lab3D.currentSceneName);
	}

}
