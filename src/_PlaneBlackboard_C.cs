/*
 * Drives a board in the 3D lab scene: each frame it works out which section is selected from which
 * button object sits on the Default layer, loads the scene's notes text resource, strips carriage
 * returns and tabs, and shows the tagged section in a scrolling text panel. The Back button
 * instead tears down lab state through Lab3D and restores a board object. In the fire.1 and fire.3
 * scenes it also copies live values from a control component into extra data panels. Start must
 * run first to cache the Text and component references Update writes to, and strCurrent carries
 * the selection between frames so text is reloaded only when it changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class _PlaneBlackboard_C : MonoBehaviour {

	//物理实验场公告版块按钮和内容
	public GameObject gmeBack;//公告版共用按钮

	public GameObject gme3DTextNameOfShiYan;//3D文字
	public GameObject gmeSYMD;//虚拟实验实验目的按钮
	public GameObject gmeSYYL;//实验背景按钮
	public GameObject gmeSYQC;//实验器材按钮
	public GameObject gmeSYBZ;//实验步骤按钮
	public GameObject gmeSYJL;//记录栏
	public GameObject gmeSYBG;//数据记录与分析

	//物理实验场公告版块按钮和内容
	public GameObject gmeRawImageMask;
	public GameObject gmeTextNote;
	public GameObject gmeScrollBar;

	/// <summary>
	/// Object found by the "garvetec_chu_082" tag; in both supported scenes the control component
	/// is read from this one object.
	/// </summary>
	private GameObject runScript;

	//实验一内容控件
	public GameObject gme082_1;
	public GameObject gme082_2;
	private garvetec_chu_082_S garvetec_chu_082_SScript;
	private Text remainCuYanTxt;
	private Text dissolvingCuYanTxt1;
	private Text dissolvingCuYanTxt2;
	private Text JingYan_ZhiLiangTxt;
	private Text JingYan_ChanLvTxt;

	//实验二内容控件
    public GameObject gme030_1;
	public GameObject gme030_2;
	private garvetec_chu_030_S garvetec_chu_030_SScript;
	private Text fanYingQian1;
	private Text fanYingHou1;
	private Text fanYingQian2;
	private Text fanYingHou2;

	//公告板文字内容控制变量
	float scrollVValue1 = 0;//滚动条的值
	RectTransform rectTransformTextNote;
	/// <summary>
	/// Holds the last selected section label, compared each frame so the notes resource is reloaded
	/// and parsed only when the selection changes; it also picks which button is highlighted.
	/// </summary>
	string strCurrent = "";//目前执行的是哪个按钮
	Text noteText;//声明变量
	/// <summary>
	/// Set after the title has been written once, so the title and font size are applied on the
	/// first Update that has notes, not on every frame.
	/// </summary>
	bool isFirstUpdate = false;//是否没有点击按钮之前
	string strCurrentShowModel = "";

	// Use this for initialization
	void Start () {

		// This tag lookup runs in every scene, but the result is only used in the fire.1 and
		// fire.3 branches below.
		runScript = GameObject.FindGameObjectWithTag("garvetec_chu_082");//脚本位置

		// Only these two scenes have data panels; in other scenes the panel fields stay null and
		// Update never touches them because it checks the same scene names.
		if(Lab3D.currentSceneName == "fire.1")
		{
			garvetec_chu_082_SScript = runScript.GetComponent<garvetec_chu_082_S>();//控制脚本

			remainCuYanTxt = gme082_1.transform.Find("remainCuYan_value").GetComponent<Text>();//实验场剩余硝酸铜控件文本

			dissolvingCuYanTxt1 = gme082_1.transform.Find("dissolvingCuYan_value").GetComponent<Text>();//发射管消耗硝酸铜（消耗后）控件文本

			dissolvingCuYanTxt2 = gme082_2.transform.Find("dissolvingCuYan_value").GetComponent<Text>();//发射管消耗硝酸铜（消耗后）控件文本

			JingYan_ZhiLiangTxt = gme082_2.transform.Find("JingYan_ZhiLiang_value").GetComponent<Text>();//经验值（质量）

			JingYan_ChanLvTxt = gme082_2.transform.Find("JingYan_ChanLv_value").GetComponent<Text>();//经验值（产率）
		}
		else if(Lab3D.currentSceneName == "fire.3")
		{
			garvetec_chu_030_SScript = runScript.GetComponent<garvetec_chu_030_S>();//控制脚本

			fanYingQian1 = gme030_1.transform.Find("fanYingQian_Value").GetComponent<Text>();//反应前--第一组实验    控件文本

			fanYingHou1 = gme030_1.transform.Find("fanYingHou_Value").GetComponent<Text>();//反应后--第一组实验    控件文本

			fanYingQian2 = gme030_2.transform.Find("fanYingQian_Value").GetComponent<Text>();//反应前--第二组实验    控件文本
			
			fanYingHou2 = gme030_2.transform.Find("fanYingHou_Value").GetComponent<Text>();//反应后--第二组实验    字控件文本
		}

		//公告板文字控制
		noteText = gmeTextNote.GetComponent<Text>();//获取公告版文字脚本
		scrollVValue1 = gmeScrollBar.GetComponent<Scrollbar>().value;//滚动条的值
		rectTransformTextNote = gmeTextNote.GetComponent<RectTransform> ();//获取文字移动署性

		// Update treats whichever button sits on the Default layer as the selected one, so placing
		// the purpose button there makes the purpose section the first one shown.
		gmeSYMD.layer = LayerMask.NameToLayer ("Default");//公告版共用按钮为UI层，为不让其遮挡射线检测，修改他的layer为Default

	} //void Start () {

	// Update is called once per frame
	void Update () {

		//没有公告版内容时不处理
		if(Lab3D.currentSceneNotesName == "")
			return;

		//第一次执行时设置3D文字标题
		if(!isFirstUpdate)
		{
			isFirstUpdate = true;//是否没有点击按钮之前

			gme3DTextNameOfShiYan.GetComponent<TextMesh>().text = Lab3D.currentSceneTitleName;
			// Titles shorter than 19 characters use size 25; for example an 18-character title
			// gets 25 and a 19-character one gets 20.
			if(Lab3D.currentSceneTitleName.Length < 19)
				gme3DTextNameOfShiYan.GetComponent<TextMesh>().fontSize = 25;
			else
				gme3DTextNameOfShiYan.GetComponent<TextMesh>().fontSize = 20;
		}

		string strPath = "";

		//公告板点击按钮控制--开始
		if( gmeSYMD.layer == LayerMask.NameToLayer ("Default") )//目的
		{
			if(strCurrent != "实验目的")
			{
				strCurrent = "实验目的";

				// The notes are a text resource named by Lab3D.currentSceneNotesName; ToString on
				// the loaded asset gives its full text.
				strPath = Resources.Load (Lab3D.currentSceneNotesName).ToString ();

				//去除不用的字符
				int indexOfChar = strPath.IndexOf ("\r");
				while(indexOfChar != -1)
				{
					strPath = strPath.Substring (0, indexOfChar) + strPath.Substring (indexOfChar + 1, strPath.Length - indexOfChar - 1);
					indexOfChar = strPath.IndexOf ("\r");
				}
				// Tabs are removed the same way, so indentation in the notes file does not appear
				// on the board.
				indexOfChar = strPath.IndexOf ("\t");
				while(indexOfChar != -1)
				{
					strPath = strPath.Substring (0, indexOfChar) + strPath.Substring (indexOfChar + 1, strPath.Length - indexOfChar - 1);
					indexOfChar = strPath.IndexOf ("\t");
				}

				int indexOf_gmeSYMDS = strPath.IndexOf ("<gmeSYMDS>");
				int indexOf_gmeSYMDE = strPath.IndexOf ("</gmeSYMDE>");
				// The four leading newlines push the section text down on the board; if the start
				// marker is missing, only these blank lines are shown.
				string strClear_gmeSYMD = "\n\n\n\n";
				if(indexOf_gmeSYMDS != -1)
					strClear_gmeSYMD += strPath.Substring (indexOf_gmeSYMDS + 10, indexOf_gmeSYMDE - indexOf_gmeSYMDS - 11);//去除格式化标记

				noteText.text = strClear_gmeSYMD;
			}
		} else if ( gmeSYYL.layer == LayerMask.NameToLayer ("Default") )//原理
		{
			if(strCurrent != "实验原理")
			{
				strCurrent = "实验原理";

				strPath = Resources.Load (Lab3D.currentSceneNotesName).ToString ();

				//去除不用的字符
				int indexOfChar = strPath.IndexOf ("\r");
				while(indexOfChar != -1)
				{
					strPath = strPath.Substring (0, indexOfChar) + strPath.Substring (indexOfChar + 1, strPath.Length - indexOfChar - 1);
					indexOfChar = strPath.IndexOf ("\r");
				}
				indexOfChar = strPath.IndexOf ("\t");
				while(indexOfChar != -1)
				{
					strPath = strPath.Substring (0, indexOfChar) + strPath.Substring (indexOfChar + 1, strPath.Length - indexOfChar - 1);
					indexOfChar = strPath.IndexOf ("\t");
				}

				int indexOf_YLS = strPath.IndexOf ("<gmeSYYLS>");
				int indexOf_YLE = strPath.IndexOf ("</gmeSYYLE>");
				string strClear_YL = "\n\n\n\n";
				if(indexOf_YLS != -1)
					strClear_YL += strPath.Substring (indexOf_YLS + 10, indexOf_YLE - indexOf_YLS - 11);

				noteText.text = strClear_YL;
			}
		} else if ( gmeSYQC.layer == LayerMask.NameToLayer ("Default") )//器材
		{
			if(strCurrent != "实验器材")
			{
				strCurrent = "实验器材";

				strPath = Resources.Load (Lab3D.currentSceneNotesName).ToString ();

				//去除不用的字符
				int indexOfChar = strPath.IndexOf ("\r");
				while(indexOfChar != -1)
				{
					strPath = strPath.Substring (0, indexOfChar) + strPath.Substring (indexOfChar + 1, strPath.Length - indexOfChar - 1);
					indexOfChar = strPath.IndexOf ("\r");
				}
				indexOfChar = strPath.IndexOf ("\t");
				while(indexOfChar != -1)
				{
					strPath = strPath.Substring (0, indexOfChar) + strPath.Substring (indexOfChar + 1, strPath.Length - indexOfChar - 1);
					indexOfChar = strPath.IndexOf ("\t");
				}

				int indexOf_ZLS = strPath.IndexOf ("<gmeQCS>");
				int indexOf_ZLE = strPath.IndexOf ("</gmeQCE>");
				string strClear_ZL = "\n\n\n\n";
				if(indexOf_ZLS != -1)
					strClear_ZL += strPath.Substring (indexOf_ZLS + 8, indexOf_ZLE - indexOf_ZLS - 9);

				noteText.text = strClear_ZL;
			}
		} else if ( gmeSYBZ.layer == LayerMask.NameToLayer ("Default") )//步骤
		{
			if(strCurrent != "实验步骤")
			{
				strCurrent = "实验步骤";

				strPath = Resources.Load (Lab3D.currentSceneNotesName).ToString ();

				//去除不用的字符
				int indexOfChar = strPath.IndexOf ("\r");
				while(indexOfChar != -1)
				{
					strPath = strPath.Substring (0, indexOfChar) + strPath.Substring (indexOfChar + 1, strPath.Length - indexOfChar - 1);
					indexOfChar = strPath.IndexOf ("\r");
				}
				indexOfChar = strPath.IndexOf ("\t");
				while(indexOfChar != -1)
				{
					strPath = strPath.Substring (0, indexOfChar) + strPath.Substring (indexOfChar + 1, strPath.Length - indexOfChar - 1);
					indexOfChar = strPath.IndexOf ("\t");
				}

				int indexOf_BZS = strPath.IndexOf ("<gmeBZS>");
				int indexOf_BZE = strPath.IndexOf ("</gmeBZE>");
				string strClear_BZ = "\n\n\n\n";
				if(indexOf_BZS != -1)
					strClear_BZ += strPath.Substring (indexOf_BZS + 8, indexOf_BZE - indexOf_BZS - 9);

				noteText.text = strClear_BZ;
			}
		} else if( gmeSYJL.layer == LayerMask.NameToLayer ("Default") )//记录
		{
			if(strCurrent != "实验记录")
			{
				strCurrent = "实验记录";

				strPath = Resources.Load (Lab3D.currentSceneNotesName).ToString ();

				//去除不用的字符
				int indexOfChar = strPath.IndexOf ("\r");
				while(indexOfChar != -1)
				{
					strPath = strPath.Substring (0, indexOfChar) + strPath.Substring (indexOfChar + 1, strPath.Length - indexOfChar - 1);
					indexOfChar = strPath.IndexOf ("\r");
				}
				indexOfChar = strPath.IndexOf ("\t");
				while(indexOfChar != -1)
				{
					strPath = strPath.Substring (0, indexOfChar) + strPath.Substring (indexOfChar + 1, strPath.Length - indexOfChar - 1);
					indexOfChar = strPath.IndexOf ("\t");
				}

				int indexOf_JLS = strPath.IndexOf ("<gmeJLS>");
				int indexOf_JLE = strPath.IndexOf ("</gmeJLE>");
				string strClear_JL = "\n\n\n\n";
				if(indexOf_JLS != -1)
					strClear_JL += strPath.Substring (indexOf_JLS + 8, indexOf_JLE - indexOf_JLS - 9);

				noteText.text = strClear_JL;
			}
		} else if( gmeBack.layer == LayerMask.NameToLayer ("Default") && Lab3D.mouseState == MouseState.DOWN )//返回
		{
			AudioListener.pause = true;

			//排除某些特效（排除所有）
			Lab3D.psWorlds.Clear();

			//清除所有线条
			Lab3D.RemoveAllLinkeds();

			Lab3D.labObjs.Clear();

			Lab3D.UpdatePlayerAndPlayerControl ();

			if(Lab3D.typeOf3D == "NO")
			{
				Cursor.visible = true;//还原鼠标
			}

			//如果观察模式为显示模型
			if(Lab3D.showModel == "Yes")
			{
				Lab3D.showModel = "No";
				// When model display is switched off here, CameraMain_S is told the new value so
				// its display follows Lab3D.showModel.
				GameObject.Find("CameraMain").GetComponent<CameraMain_S>().ChangeLEDShow(Lab3D.showModel);
			}

			CameraMain_S.IsChange = true;//可以移动镜头

			if(Lab3D.LabModel == "NO")
			{
				//给公告版恢复默任角度（如果没恢复会导致无法订位物体）
				GameObject gmePlaneBlackboard = GameObject.Find("PlaneBlackboard");
				// If no board object exists, one is created from the PlaneBlackboard resource.
				if(gmePlaneBlackboard == null)
				{
					gmePlaneBlackboard = Instantiate(Resources.Load("PlaneBlackboard"), Vector3.zero, Quaternion.identity) as GameObject;
				}

				// The decoration and fire.2 scenes use a board turned 90 degrees about the Y axis;
				// every other scene uses zero rotation.
				if(Lab3D.currentSceneName == "decoration" || Lab3D.currentSceneName == "fire.2")
				{
					gmePlaneBlackboard.transform.localEulerAngles = new Vector3(0.0f, 90.0f, 0.0f);
				}
				else
				{
					gmePlaneBlackboard.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
				}

				// Instantiate gives the copy a "(Clone)" suffix, so the name is reset so later
				// GameObject.Find("PlaneBlackboard") calls locate it.
				gmePlaneBlackboard.name = "PlaneBlackboard";
				gmePlaneBlackboard.SetActive(true);
			}
		} else if( gmeSYBG.layer == LayerMask.NameToLayer ("Default") )//数据记录与分析
		{
			if(strCurrent != "Memory")
			{
				strCurrent = "Memory";
			}

			// The notes text is cleared on every frame this section stays selected, leaving room
			// for the scene's data panels.
			noteText.text = "";
		}
		//公告板点击按钮控制--结束

		//控制不同场景的公告版内容
		if(Lab3D.currentSceneName == "fire.1")
		{
			// Data panels show only for the data section and hide for the five text sections;
			// while Back is selected their state is left as it was.
			if( gmeSYBG.layer == LayerMask.NameToLayer ("Default") )
			{
				gme082_1.SetActive (true);
				gme082_2.SetActive (true);
			}
			else if( gmeSYMD.layer == LayerMask.NameToLayer ("Default")
			    || gmeSYYL.layer == LayerMask.NameToLayer ("Default")
			    || gmeSYQC.layer == LayerMask.NameToLayer ("Default")
			    || gmeSYBZ.layer == LayerMask.NameToLayer ("Default")
			    || gmeSYJL.layer == LayerMask.NameToLayer ("Default"))
			{
				gme082_1.SetActive(false);
				gme082_2.SetActive(false);
			}

			// Values are copied every frame whatever section is shown, formatted with two
			// decimals, for example 3.456 becomes "3.46".
			remainCuYanTxt.text = garvetec_chu_082_SScript.remainCuYan.ToString("f2");//实验场剩余硝酸铜

			dissolvingCuYanTxt1.text = garvetec_chu_082_SScript.dissolvingCuYan.ToString("f2");//发射管消耗硝酸铜（消耗后）

			//发射管消耗硝酸铜（消耗后）
			dissolvingCuYanTxt2.text = garvetec_chu_082_SScript.dissolvingCuYan.ToString("f2");
			//经验与改进（经验值）
			JingYan_ZhiLiangTxt.text = garvetec_chu_082_SScript.JingYan_ZhiLiang.ToString("f2");
			//经验与改进（经验值）
            JingYan_ChanLvTxt.text = garvetec_chu_082_SScript.JingYan_ChanLv.ToString("f2");
		}
		else if(Lab3D.currentSceneName == "fire.3")
		{
			// Same show and hide rule as fire.1, for this scene's two panels.
			if( gmeSYBG.layer == LayerMask.NameToLayer ("Default") )
			{
				gme030_1.SetActive (true);
				gme030_2.SetActive (true);
			}
			else if( gmeSYMD.layer == LayerMask.NameToLayer ("Default")
			    || gmeSYYL.layer == LayerMask.NameToLayer ("Default")
			    || gmeSYQC.layer == LayerMask.NameToLayer ("Default")
			    || gmeSYBZ.layer == LayerMask.NameToLayer ("Default")
			    || gmeSYJL.layer == LayerMask.NameToLayer ("Default"))
			{
				gme030_1.SetActive(false);
				gme030_2.SetActive(false);
			}

			// These four values are refreshed every frame with two decimals, like the fire.1
			// values.
			fanYingQian1.text = garvetec_chu_030_SScript.fanYingQian1.ToString("f2");//反应前--第一组实验   
			
			fanYingHou1.text = garvetec_chu_030_SScript.fanYingHou1.ToString("f2");//反应后--第一组实验    

			fanYingQian2.text = garvetec_chu_030_SScript.fanYingQian2.ToString("f2");//反应前--第二组实验

			fanYingHou2.text = garvetec_chu_030_SScript.fanYingHou2.ToString("f2");//反应后--第二组实验 
		} //if(Lab3D.currentSceneName == "fire.1")

		//公告板--开始
	  float textContentHeight = gmeRawImageMask.GetComponent<RectTransform> ().sizeDelta.y;//遮罩区域的高度

	  //文本内容高度
	  float textMaskHeight = (noteText.preferredHeight - 5f) * 0.0028f;

	  // The text is reset to the top every frame, then moved below only when the scrollbar is in
	  // use.
	  rectTransformTextNote.anchoredPosition = new Vector3(0, 0, 0);

	  //遮罩高度与文本高度之比
	  float allTextHeight = Mathf.Abs(textContentHeight / textMaskHeight) ;

      //是否要显示scrollbar
      if (allTextHeight <= 1 )
      {
          gmeScrollBar.SetActive(true);
          gmeScrollBar.GetComponent<Scrollbar>().size = allTextHeight;
          // The overflow is scrolled in proportion to the bar: with text 2.8, mask 1 and value
          // 0.5, the text moves up by (2.8 − 1) × 0.5 = 0.9, and a value of 1 leaves it at the
          // top.
          noteText.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, (textMaskHeight - textContentHeight) * (1 - gmeScrollBar.GetComponent<Scrollbar>().value), 0);
      }
      else
      {
          // When everything fits, the bar is reset to full size and value 1 before hiding, so
          // later overflowing text starts at the top.
          gmeScrollBar.GetComponent<Scrollbar>().size = 1 ;
          gmeScrollBar.GetComponent<Scrollbar>().value = 1;
          gmeScrollBar.SetActive(false);
      }
		//公告板--结束

		//全屏模式按钮点击颜色：未选按钮为灰色，当前按钮为亮色
		gmeSYMD.GetComponent<MeshRenderer>().material.color = new Color(0.45f, 0.45f, 0.45f);
		gmeSYYL.GetComponent<MeshRenderer>().material.color = new Color(0.45f, 0.45f, 0.45f);
		gmeSYQC.GetComponent<MeshRenderer>().material.color = new Color(0.45f, 0.45f, 0.45f);
		gmeSYBZ.GetComponent<MeshRenderer>().material.color = new Color(0.45f, 0.45f, 0.45f);
		gmeSYJL.GetComponent<MeshRenderer>().material.color = new Color(0.45f, 0.45f, 0.45f);
		gmeSYBG.GetComponent<MeshRenderer>().material.color = new Color(0.45f, 0.45f, 0.45f);

		switch(strCurrent)
		{
		case "实验目的":
			gmeSYMD.GetComponent<MeshRenderer>().material.color = new Color(0.85f, 0.85f, 0.85f);
			break;
		case "实验原理":
			gmeSYYL.GetComponent<MeshRenderer>().material.color = new Color(0.85f, 0.85f, 0.85f);
			break;
		case "实验器材":
			gmeSYQC.GetComponent<MeshRenderer>().material.color = new Color(0.85f, 0.85f, 0.85f);
			break;
		case "实验步骤":
			gmeSYBZ.GetComponent<MeshRenderer>().material.color = new Color(0.85f, 0.85f, 0.85f);
			break;
		case "实验记录":
			gmeSYJL.GetComponent<MeshRenderer>().material.color = new Color(0.85f, 0.85f, 0.85f);
			break;
		case "Memory":
			gmeSYBG.GetComponent<MeshRenderer>().material.color = new Color(0.85f, 0.85f, 0.85f);
			break;
		}

	}//void Update(){

	/// <summary>
	/// Sets Lab3D.mouseState back to UP, which stops the Back branch in Update from running again
	/// on the next frame.
	/// </summary>
	public void unfree()
	{
		Lab3D.mouseState = MouseState.UP;
	}

}//public class _PlaneBlackboard_C : MonoBehaviour {
