/*
 * Runs a picker panel that lists every liquid reagent from ChemCommon.all_yp as table rows and can
 * narrow the list by a fuzzy or an exact search. It puts the chosen reagent into the container of
 * the last selected lab object. Awake finds the child objects and that lab object. Start,
 * OnShowAll and the two search handlers each rebuild the rows through RefreshYP. Update runs
 * OnVScrollbarChanged every frame, so only rows inside the visible band stay active. OnApply swaps
 * the container's contents for the selected row and then closes the panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
//声明脚本类_YaSuoQiPing_Setting_S，继承Monobehaviour基类
public class _YaSuoQiPing_Setting_S : MonoBehaviour
{
	//脚本继承的 .字段。
	private GameObject gmeTableContent;
	public GameObject gmeScrollVertical;
	public GameObject currentLine;
	public GameObject gmeTextToAdd;
	public Text textTitle;
	public GameObject gmeTextForSearch;
	private string strSearch;
	/// <summary>
	/// Search mode: 0 is a substring match, 1 is an exact match and -1 is show all.
	/// </summary>
	private int iSearchType;
	public GameObject gmeParent;
	private bool isSolidEnable;
	private bool isLiquidEnable;
	private bool isGasEnabled;

	private int iRowCount;
	private float topTableContent;

	private LabObjectChem labObj;
	//脚本继承的 .方法。
	void Awake()
	{
		this.gameObject.name = "YaSuo_Setting_Yp";
		gmeTableContent = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "TableContent");
		gmeTextToAdd = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "TextToAdd");
		// Uses the name stored in Lab3D.lastSelectedGmeObjName. When no LabObjectChem has that
		// name, labObj stays null, the title keeps its default text and OnApply later logs an
		// error.
		labObj = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;
		if (null != labObj)
		{
			textTitle.text = "添加 " + labObj.chemContainer.yp[0].name + " 中的液体物质";
		}
	}

	void Start()
	{
		RefreshYP();
	}

	void Update()
	{
		float fSrollWheel = Input.GetAxis("Mouse ScrollWheel");//滑轮往前是0.1,往后是-0.1;
		if (fSrollWheel > 0)
		{
			// Each wheel notch moves the scrollbar by one row's share of its range. With 4 rows,
			// one notch moves it by 0.25.
			gmeScrollVertical.GetComponent<Scrollbar>().value += 1f / iRowCount;
		}
		else if (fSrollWheel < 0)
		{
			gmeScrollVertical.GetComponent<Scrollbar>().value -= 1f / iRowCount;
		}

		OnVScrollbarChanged();
	}
	public void OnShowAll()
	{
		strSearch = "";
		iSearchType = -1;
		RefreshYP();
	}
	public void OnSearchMoHu()
	{
		strSearch = gmeTextForSearch.GetComponent<Text>().text;
		// Newlines are removed so that a trailing line break does not spoil the match. An empty
		// query returns early and leaves the current list and mode unchanged.
		strSearch = strSearch.Replace("\n", "");
		if (strSearch == "")
		{
			return;
		}
		iSearchType = 0;
		RefreshYP();
	}

	public void OnSearchEndEdit()
	{
		if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
		{
			OnSearch();
		}
	}
	public void OnSearch()
	{
		strSearch = gmeTextForSearch.GetComponent<Text>().text;
		strSearch = strSearch.Replace("\n", "");
		if (strSearch == "")
		{
			return;
		}
		iSearchType = 1;
		RefreshYP();
	}

	public void OnApply()
	{
		if (labObj != null)
		{
			if (currentLine != null)
			{
				labObj.chemContainer.ClearYP();
				// The row's GameObject name holds the reagent symbol that RefreshYP assigned, so
				// that symbol is what gets added, with amount 1, after the container is cleared.
				labObj.chemContainer.AddYP(currentLine.name, 1);
				Destroy(this.gameObject);
			}
			else
			{
				Lab3D.ShowMessageBox("未选中任何物质，无法添加。", "我知道了。", 1, null);
				return;
			}
		}
		else
		{
			Debug.LogError("labObject is null");
			return;
		}
	}

	void OnVScrollbarChanged()
	{
		float fCurrentposY = gmeTableContent.GetComponent<RectTransform>().anchoredPosition.y;
		// Visibility is recomputed only when the content has moved by more than 0.001 since the
		// last check. RefreshYP sets topTableContent to -10 to force one pass after a rebuild.
		if (Mathf.Abs(fCurrentposY - topTableContent) > 0.001f)
		{
			topTableContent = fCurrentposY;
			for (int i = 0; i < gmeTableContent.transform.childCount; i++)
			{
				GameObject theOne = gmeTableContent.transform.GetChild(i).gameObject;
				// Rows stay active only while their y lies within [-136.5 - pos, 40 - pos]. At pos
				// 0 that keeps rows 1 to 8, whose y runs from 0 down to 19.5 - 8 × 19.5 = -136.5.
				if (theOne.GetComponent<RectTransform>().anchoredPosition.y > 40 - fCurrentposY)
				{
					theOne.SetActive(false);
				}
				else if (theOne.gameObject.GetComponent<RectTransform>().anchoredPosition.y < -136.5f - fCurrentposY)
				{
					theOne.SetActive(false);
				}
				else
				{
					theOne.SetActive(true);
				}
			}
		}
	}
	public void OnMoved()
	{
	}
	public void NoMove()
	{
		Lab3D.isMouseCtrlButton = true;
	}
	public void RefreshYP()
	{
		gmeTextToAdd.GetComponent<Text>().text = "";
		for (int i = 0; i < gmeTableContent.transform.childCount; i++)
		{
			// DestroyImmediate removes the child at once, so childCount drops. The i-- keeps the
			// loop on index 0 until no children are left.
			DestroyImmediate(gmeTableContent.transform.GetChild(i).gameObject);
			i--;
		}
		iRowCount = 0;
		string ss = "药品记录";
		for (int i = 0; i < ChemCommon.all_yp.Count; i++)
		{
			if (ChemCommon.all_yp[i].wutai != "液态")
			{
				continue;
			}
			// ss never changes, so this filter applies whenever strSearch is not empty. A symbol
			// is compared only up to its last "(", so "H2O(l)" is matched as "H2O".
			if (ss == "药品记录" && !string.IsNullOrEmpty(strSearch))
			{
				if (iSearchType == 0)
				{
					if (ChemCommon.all_yp[i].name.ToUpper().IndexOf(strSearch.ToUpper()) == -1
						&& ChemCommon.all_yp[i].symbol.Substring(0, ChemCommon.all_yp[i].symbol.LastIndexOf("(")).ToUpper().IndexOf(strSearch.ToUpper()) == -1)
					{
						continue;
					}
				}
				else if (iSearchType == 1)
				{
					if (ChemCommon.all_yp[i].name.ToUpper() != strSearch.ToUpper()
						&& ChemCommon.all_yp[i].symbol.Substring(0, ChemCommon.all_yp[i].symbol.LastIndexOf("(")).ToUpper() != strSearch.ToUpper())
					{
						continue;
					}
				}
			}

			iRowCount++;
			GameObject gme = Instantiate(Resources.Load("Prefabs/PureUI/LiQiGuJiaJaChangFangTableLineRowUnit"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			gme.transform.SetParent(gmeTableContent.transform);
			gme.transform.localScale = new Vector3(1, 1, 1);
			// Rows are stacked 19.5 units apart, from y 0 for row 1 to y -19.5 for row 2, and so
			// on.
			gme.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 19.5f - (iRowCount * 19.5f));
			// The row is named after the full symbol so that OnApply can read the selection back
			// from currentLine.name.
			gme.name = ChemCommon.all_yp[i].symbol;
			GameObject gmeName = Lab3D.GetChildGameObjectStartsWith(gme, "TieTr");
			GameObject gmeFHuaXueShi = Lab3D.GetChildGameObjectStartsWith(gme, "FHuaXueShi");
			GameObject gmeWuTai = Lab3D.GetChildGameObjectStartsWith(gme, "BiaoQianTextLeft");
			GameObject gmeFenZiLiang = Lab3D.GetChildGameObjectStartsWith(gme, "FenZiLiang");
			gmeName.GetComponent<Text>().text = ChemCommon.all_yp[i].name;
			gmeFHuaXueShi.GetComponent<Text>().text = ChemCommon.NormalSymbol_To_UpDownSymbol(ChemCommon.all_yp[i].symbol.Substring(0, ChemCommon.all_yp[i].symbol.LastIndexOf("(")));
			// Only rows whose state is exactly "液态" get this far, so this chain sets the label to
			// "液体".
			if (ChemCommon.all_yp[i].wutai.StartsWith("固液混合"))
			{
				gmeWuTai.GetComponent<Text>().text = "固液";
			}
			else if (ChemCommon.all_yp[i].wutai.StartsWith("溶液"))
			{
				gmeWuTai.GetComponent<Text>().text = "溶液";
			}
			else if (ChemCommon.all_yp[i].wutai.StartsWith("固态"))
			{
				gmeWuTai.GetComponent<Text>().text = "固体";
			}
			else if (ChemCommon.all_yp[i].wutai.StartsWith("液态"))
			{
				gmeWuTai.GetComponent<Text>().text = "液体";
			}
			else if (ChemCommon.all_yp[i].wutai.StartsWith("气态"))
			{
				gmeWuTai.GetComponent<Text>().text = "气体";
			}
			else if (ChemCommon.all_yp[i].wutai.StartsWith("胶体"))
			{
				gmeWuTai.GetComponent<Text>().text = "胶体";
			}
			else if (ChemCommon.all_yp[i].wutai.StartsWith("其它"))
			{
				gmeWuTai.GetComponent<Text>().text = "其它";
			}
			gmeFenZiLiang.GetComponent<Text>().text = ChemCommon.all_yp[i].fenziliang.ToString();

			if (iRowCount == 1)
			{
				// The first matching row becomes the selection, with its four cells highlighted
				// and its name and state label copied into TextToAdd.
				currentLine = gme;//强制选中第一行
				Lab3D.GetChildGameObjectStartsWith(gme, "TextB").GetComponent<Image>().color = Lab3D.colorOrangeHighLight;//强制将背景色设为高亮显示状态。
				Lab3D.GetChildGameObjectStartsWith(gme, "TextC").GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
				Lab3D.GetChildGameObjectStartsWith(gme, "TextD").GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
				Lab3D.GetChildGameObjectStartsWith(gme, "TextE").GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
				GameObject gmeRating = Lab3D.GetChildGameObjectStartsWith(gme, "TieTr");
				gmeTextToAdd.GetComponent<Text>().text = gmeRating.GetComponent<Text>().text + " " + Lab3D.GetChildGameObjectStartsWith(gme, "BiaoQianTextLeft").GetComponent<Text>().text;
			}
		}

		float tp = -10;
		if (topTableContent != tp)
		{
			topTableContent = tp;
		}
		// The content height grows by 19.5 per row. Resetting the position and setting the
		// scrollbar to 1 shows the list from the top.
		gmeTableContent.GetComponent<RectTransform>().sizeDelta = new Vector2(336, 19.5f * iRowCount);
		gmeTableContent.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
		gmeScrollVertical.GetComponent<Scrollbar>().value = 1;
	}


	public void SendMessageToParent()
	{
		if (null != gmeParent)
		{
			// Does nothing unless gmeParent has been assigned. Otherwise it calls SettingFinished
			// on the parent's components with the argument "Finished".
			gmeParent.SendMessage("SettingFinished", "Finished");
		}
	}
}
