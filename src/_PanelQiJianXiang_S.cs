/*
 * Builds a horizontal strip of buttons for the current sub-panel from Lab3D.labQJX.buttons, and
 * eases the strip toward a scrollbar's value. Awake finds the button panel and scrollbar children.
 * Start builds the HXRQ strip. Each OnButtonChem handler sets Lab3D.labQJX.currentSubPanelQJX and
 * an index into scrollCurrentValueQJX, then rebuilds. CreatButtons writes the layout back into
 * Lab3D.labQJX (left, width and each button's position), and Update reads that width to turn
 * scroll values into offsets. The mouse handlers set shared Lab3D flags that mark a panel or
 * scrollbar, rather than the scene, as under control.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 器械箱面板
/// </summary>
public class _PanelQiJianXiang_S : MonoBehaviour {
    GameObject gmePanelQJXButtons;
    GameObject gmeScrollbarQJX;
    /// <summary>
    /// Holds one remembered scroll value per sub-panel slot, and currentPanelQJXIndex picks the
    /// entry, so its length must exceed every index used, which is 0 and 1 here.
    /// </summary>
    public float[] scrollCurrentValueQJX;
    public int currentPanelQJXIndex = 0;
    /// <summary>
    /// True between scrollbar press and release, and while it is true Update leaves the strip where
    /// it is.
    /// </summary>
    bool isScrollBarDown = false;

    void Awake() {
        gmePanelQJXButtons = Lab3D.GetChildGameObjectStartsWith (gameObject, "PanelQJXButtons");
        if (gmePanelQJXButtons != null) {
            gmeScrollbarQJX = Lab3D.GetChildGameObjectStartsWith (gameObject, "ScrollbarQJX");
        }
    }

    void Start () {
        //初始化化学仪器
        if (gmePanelQJXButtons != null) {
		    OnButtonChem_HXRQDown ();
        }
	}
	
	// Update is called once per frame
	void Update () {
		//更新按钮，取消滚动
		if (!isScrollBarDown) {
			RectTransform rt = gmePanelQJXButtons.GetComponent<RectTransform> ();
			float range;

			// Eases only while the stored value and the scrollbar value differ by more than a tiny
			// epsilon.
			if (Mathf.Abs (scrollCurrentValueQJX [currentPanelQJXIndex] - gmeScrollbarQJX.GetComponent<Scrollbar> ().value) > 0.000001f) {

				// Offset before this step: value 0 maps to 0 and value 1 maps to -(content width -
				// panel width).
				float anchoredPositionX = -(Lab3D.labQJX.width - rt.rect.width) * scrollCurrentValueQJX [currentPanelQJXIndex];
				// Moves a third of the remaining distance each frame. For example, with stored 0
				// and scrollbar 0.9, the value goes to 0.3, then 0.5, then about 0.63.
				scrollCurrentValueQJX [currentPanelQJXIndex] += (gmeScrollbarQJX.GetComponent<Scrollbar> ().value - scrollCurrentValueQJX[currentPanelQJXIndex]) / 3;
				range = -(Lab3D.labQJX.width - rt.rect.width) * scrollCurrentValueQJX[currentPanelQJXIndex];
				rt.anchoredPosition = new Vector2 (range, 0f);

				//如果滚动范围特别小，则认为值不变化
				if (Mathf.Abs (anchoredPositionX - range) < 1) {
					scrollCurrentValueQJX [currentPanelQJXIndex] = gmeScrollbarQJX.GetComponent<Scrollbar> ().value;
					float newRange = -(Lab3D.labQJX.width - rt.rect.width) * gmeScrollbarQJX.GetComponent<Scrollbar>().value;
					rt.anchoredPosition = new Vector2 (newRange, 0f);
				}
			}
		}
	}

	/// <summary>
	/// 创按钮
	/// </summary>
	void CreatButtons() {
		RectTransform rtQJXButtons = gmePanelQJXButtons.GetComponent<RectTransform> ();
		//删除已有的按钮
		for (int i = 0; i < gmePanelQJXButtons.transform.childCount; i++) {
			Destroy (gmePanelQJXButtons.transform.GetChild (i).gameObject);
		}
		float panelWidth = rtQJXButtons.rect.width;
        // Layout uses panel-local coordinates centred on zero, so the cursor starts at the panel's
        // left edge.
        Lab3D.labQJX.left = -panelWidth / 2;
		foreach (LabQJX.QJXButton qjx in Lab3D.labQJX.buttons) {
			if (qjx.subPanelQJX == Lab3D.labQJX.currentSubPanelQJX) {
                // Count is reset from Count0 on each rebuild, and entries whose starting count is
                // zero get no button.
                qjx.Count = qjx.Count0;
				if (qjx.Count == 0)
					continue;
				Lab3D.labQJX.left += 20;
				//创建按钮
				GameObject gmeButton = (GameObject)Instantiate (Resources.Load (qjx.prefabBtnName), Vector3.zero, Quaternion.identity);
				// The name is the last segment of the prefab path plus a global counter. For
				// example, "A/B/Item" with counter 7 gives "Item7", and the counter moves on to 8.
				qjx.gmeObjBtnName = qjx.prefabBtnName.Substring (qjx.prefabBtnName.LastIndexOf ("/") + 1) + Lab3D.QJXBtnNO++;
				//创建按钮名称
				gmeButton.name = qjx.gmeObjBtnName;
				gmeButton.transform.SetParent (gmePanelQJXButtons.transform); 
				gmeButton.transform.localScale = new Vector3 (1, 1, 1);
				//判断补充图标数或描述数量
				GameObject gmeSuppIcon = Lab3D.GetChildGameObjectByName (gmeButton, "ImageSuppIcon");
				if (gmeSuppIcon != null) {
					if (qjx.type == -1) {	//可补充类型数量为负一
						gmeSuppIcon.GetComponent<Image> ().enabled = true;
					} else {
						gmeSuppIcon.GetComponent<Image> ().enabled = false;
					}
				}
				RectTransform rtButton = gmeButton.GetComponent<RectTransform> ();
				// Centres the button at left plus half its width so its left edge sits on the
				// cursor.
				rtButton.anchoredPosition = new Vector2 (Lab3D.labQJX.left + rtButton.rect.width / 2, 53);
				qjx.anchoredPosition = rtButton.anchoredPosition;
				Lab3D.labQJX.left += rtButton.rect.width;
			}
		}
        // Content width is the cursor shifted back by half the panel, plus a trailing 20 gap. For
        // example, a 400 panel with two 100-wide buttons moves left through -200, -180, -80, -60
        // and 40, which gives a width of 260.
        Lab3D.labQJX.width = Lab3D.labQJX.left + panelWidth / 2 + 20;
		// When the content is narrower than the panel, the scrollbar is hidden and the strip is
		// centred. In the example above the offset is (400-260)/2 = 70.
		if (Lab3D.labQJX.width < panelWidth) {
			gmeScrollbarQJX.SetActive (false);
			rtQJXButtons.anchoredPosition = new Vector2 ((panelWidth - Lab3D.labQJX.width) / 2, 0f);
		} else {
			Scrollbar scrollbar = gmeScrollbarQJX.GetComponent<Scrollbar> ();
			// Thumb size is the visible fraction: a 400 panel over 1000 of content gives 0.4, kept
			// at 0.07 or more.
			scrollbar.size = panelWidth / Lab3D.labQJX.width;
			if (scrollbar.size < 0.07f) {
				scrollbar.size = 0.07f;
			}
			// Restores this slot's remembered position so Update starts with nothing to ease.
			scrollbar.value = scrollCurrentValueQJX [currentPanelQJXIndex];
			gmeScrollbarQJX.SetActive (true);
			rtQJXButtons.anchoredPosition = new Vector2 (-(Lab3D.labQJX.width - rtQJXButtons.rect.width) * scrollbar.value, 0f);
		}
    }

    /// <summary>
    /// 鼠标按下
    /// </summary>
    public void OnMouseDown() {
        Lab3D.gmePanelControlDown = gameObject; 
        Lab3D.isPanelControlDown = true; //继续拖动
        Lab3D.isMouseCtrlButton = true;
    }

    /// <summary>
    /// 鼠标抬起
    /// </summary>		
    public void OnMouseUp() {
        Lab3D.isPanelControlDown = false;
        Lab3D.gmePanelControlDown = null;
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void OnClose() {
        Lab3D.labQJX.AnchoredPosition = gameObject.GetComponent<RectTransform>().anchoredPosition;
        gameObject.SetActive(false);
    }

	public void OnPanelQJXButtonsMouseDown() {	//按钮面板鼠标按下
        Debug.Log ("PanelQJXButton MouseDown");
		GameObject.Find ("MainCamera").GetComponent<CameraMain_S> ().OnPanelQJXButtonsMouseDown (); //放置器械
	}

    /// <summary>
    /// 滚动条鼠标按下
    /// </summary>
    public void OnScrollBarMouseDown() {
        isScrollBarDown = true;
        Lab3D.isMouseCtrlButton = true; //滚动条控制
    }

    /// <summary>
    /// 滚动条鼠标抬起
    /// </summary>
    public void OnScrollBarMouseUp() {
        isScrollBarDown = false;
        Lab3D.isMouseCtrlButton = false; //控制取消
    }

	#region 刷新器械按钮

	/// <summary>
	/// Only HXRQ uses slot 0, while the other four handlers share slot 1 and so share one
	/// remembered scroll position.
	/// </summary>
	public void OnButtonChem_HXRQDown () {
        Lab3D.labQJX.currentSubPanelQJX = "HXRQ";
        currentPanelQJXIndex = 0;
		Lab3D.isMouseCtrlButton = true;
		CreatButtons ();
	}

	public void OnButtonChem_FZQCDown () {
		Lab3D.labQJX.currentSubPanelQJX = "FZQC";
		currentPanelQJXIndex = 1;
		Lab3D.isMouseCtrlButton = true;
		CreatButtons ();
	}

	public void OnButtonChem_ZHZZDown () {
		Lab3D.labQJX.currentSubPanelQJX = "ZHZZ";
		currentPanelQJXIndex = 1;
		Lab3D.isMouseCtrlButton = true;
		CreatButtons ();
	}

	public void OnButtonChem_YaoPinDown () {
		Lab3D.labQJX.currentSubPanelQJX = "YPHJ";
		currentPanelQJXIndex = 1;
		Lab3D.isMouseCtrlButton = true;
		CreatButtons ();
	}

	public void OnButtonChem_ShiJiDown () {
		Lab3D.labQJX.currentSubPanelQJX = "SJDYQT";
		currentPanelQJXIndex = 1;
		Lab3D.isMouseCtrlButton = true;
		CreatButtons ();
	}
	#endregion
}
