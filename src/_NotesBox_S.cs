/*
 * Fills a notes dialog with a title and message taken from _CanvasHomeTongBu_S, then sets six
 * toggles from flags in the first line of a Readme text resource. Update keeps the dialog's height
 * fitted to the message, up to one fifth of the screen height. t1–t4 each read one character from
 * a four-character flag segment. t5 and t6 form an either/or pair driven by one other character.
 * Each toggle's on or off state is mirrored in its colour by ChangeToggleColor and HuiFuColor.
 */
using UnityEngine;
using UnityEngine.UI;

public class _NotesBox_S : MonoBehaviour
{
    public GameObject gmeTitle;//标题
    public GameObject gmeMessage;//指标
    public GameObject Content;//滚动视图里的内容
    public GameObject ScrView;//滚动视图
    public GameObject gamPanelBody;//对话框体
    
	public Toggle t1;
	public Toggle t2;
	public Toggle t3;
	public Toggle t4;
	public Toggle t5;
	public Toggle t6;
	
	void Start () 
    {
        this.gameObject.name =  "MELVERIX";
        //标题
        gmeTitle.GetComponent<Text>().text = _CanvasHomeTongBu_S.prefabname;
        gmeMessage.GetComponent<Text>().text = _CanvasHomeTongBu_S.notes;
        Content.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);

	    // If the resource is missing, str stays empty, IndexOf returns -1, and every toggle is
	    // hidden.
	    if (Resources.Load(_CanvasHomeTongBu_S.prefabname + "/self/Readme") != null)
	    {
	        // ToString on the loaded text asset gives the Readme contents that are parsed below.
	        str = Resources.Load(_CanvasHomeTongBu_S.prefabname + "/self/Readme").ToString();
	    }

        int startIndex = str.IndexOf("/"); ;
        int endIndex = str.IndexOf("\n");

        if (startIndex != -1)
        {
            // The flags start 14 characters past the first "/" and run up to the first newline.
            // Example: with "/" at index 2 and "\n" at index 20, this gives str.Substring(16, 4).
            // The four per-character checks below need at least four characters here.
            string Name = str.Substring(startIndex + 14, endIndex - startIndex - 14);

            t1.gameObject.SetActive(true);
            t2.gameObject.SetActive(true);
            t3.gameObject.SetActive(true);
            t4.gameObject.SetActive(true);

            //验证店铺名称是否包含特殊字符
            if (Name.IndexOf("/") != -1)
            {
                t1.isOn = false;
                t2.isOn = false;
                t3.isOn = false;
                t4.isOn = false;
                HuiFuColor(t1.gameObject);
                HuiFuColor(t2.gameObject);
                HuiFuColor(t3.gameObject);
                HuiFuColor(t4.gameObject);
            }
            else
            {
                // Any character other than "0" switches the matching toggle on.
                if (Name.Substring(0, 1).Equals("0"))
                {
                    t1.isOn = false;
                    HuiFuColor(t1.gameObject);
                }
                else
                {
                    t1.isOn = true;
                    ChangeToggleColor(t1.gameObject);
                }

                if (Name.Substring(1, 1).Equals("0"))
                {
                    t2.isOn = false;
                    HuiFuColor(t2.gameObject);
                }
                else
                {
                    t2.isOn = true;
                    ChangeToggleColor(t2.gameObject);
                }

                if (Name.Substring(2, 1).Equals("0"))
                {
                    t3.isOn = false;
                    HuiFuColor(t3.gameObject);
                }
                else
                {
                    t3.isOn = true;
                    ChangeToggleColor(t3.gameObject);
                }

                if (Name.Substring(3, 1).Equals("0"))
                {
                    t4.isOn = false;
                    HuiFuColor(t4.gameObject);
                }
                else
                {
                    t4.isOn = true;
                    ChangeToggleColor(t4.gameObject);
                }
            }
        }
        else
        {
            t1.gameObject.SetActive(false);
            t2.gameObject.SetActive(false);
            t3.gameObject.SetActive(false);
            t4.gameObject.SetActive(false);
        }

        //截取字符
        int Start = str.IndexOf("/");
        int End = str.IndexOf("\n");
        if (Start != -1)
        {
            // This segment starts 11 characters past the first "/", which lands three characters
            // before the t1–t4 flags. Its first character alone decides between t5 and t6.
            string Name2 = str.Substring(Start + 11, End - Start - 11);

            t5.gameObject.SetActive(true);
            t6.gameObject.SetActive(true);

            // Both a "/" and a leading "0" select t5. Only another leading character selects t6.
            if (Name2.IndexOf("/") != -1)
            {
                t5.isOn = true;
                t6.isOn = false;
                ChangeToggleColor(t5.gameObject);
                HuiFuColor(t6.gameObject);
            }
            else if (Name2.Substring(0, 1).Equals("0"))
            {
                t5.isOn = true;
                ChangeToggleColor(t5.gameObject);
                t6.isOn = false;
                HuiFuColor(t6.gameObject);
            }
            else
            {
                t5.isOn = false;
                HuiFuColor(t5.gameObject);
                t6.isOn = true;
                ChangeToggleColor(t6.gameObject);
            }
        }
        else
        {
            t5.gameObject.SetActive(false);
            t6.gameObject.SetActive(false);
        }
    }
    //截取成单个字符串判断显示此对象
    string str = "";

	void Update () 
    {
        //根据指标文字量自适应调整panel大小（只作用于最外层显示部分panel）
        float strHeight = gmeMessage.GetComponent<Text>().preferredHeight * 0.5f + 4.5f;
        gmeMessage.GetComponent<RectTransform>().sizeDelta = new Vector2(460, strHeight);//指标size
        //内容 ScrView.content 宽0，与文字一致
        Content.GetComponent<RectTransform>().sizeDelta = new Vector2(0, strHeight + 5);
        
        // Example: on a 1080-pixel screen the cap is 216. A height of 104.5 gives a 250x124.5
        // panel and a 109.5-high scroll view. A height of 304.5 hits the cap, so the scroll view
        // is fixed at 216 and the panel at 231, and the text scrolls.
        if (strHeight < Screen.height / 5f)
        {
            GetComponent<RectTransform>().sizeDelta = new Vector2(250, strHeight + 20);
            ScrView.GetComponent<RectTransform>().sizeDelta = new Vector2(250,strHeight+5);
            gamPanelBody.GetComponent<RectTransform>().sizeDelta = new Vector2(gamPanelBody.GetComponent<RectTransform>().sizeDelta.x, ScrView.GetComponent<RectTransform>().sizeDelta.y);
        }
        else
        {
            ScrView.GetComponent<RectTransform>().sizeDelta = new Vector2(250, Screen.height / 5f);
            gamPanelBody.GetComponent<RectTransform>().sizeDelta = new Vector2(gamPanelBody.GetComponent<RectTransform>().sizeDelta.x, ScrView.GetComponent<RectTransform>().sizeDelta.y);
            GetComponent<RectTransform>().sizeDelta = new Vector2(250, Screen.height / 5f + 15);
        }
    }

    void OnDestroy()
    {
    }
    /// <summary>
    /// Applies a fixed highlight colour to the toggle's child whose name starts with "bg" and to
    /// its child whose name starts with "Label", marking the toggle as on.
    /// </summary>
    void ChangeToggleColor(GameObject tg)
    {
        Lab3D.GetChildGameObjectStartsWith(tg, "bg").GetComponent<Image>().color = new Color(0.945098f, 0.5607843f, 0.2156863f,1);
        Lab3D.GetChildGameObjectStartsWith(tg, "Label").GetComponent<Text>().color = new Color(0.945098f, 0.5607843f, 0.2156863f, 1);
    }
    /// <summary>
    /// Resets the same two children to white, marking the toggle as off.
    /// </summary>
    void HuiFuColor(GameObject tg)
    {
        Lab3D.GetChildGameObjectStartsWith(tg, "bg").GetComponent<Image>().color = new Color(1,1,1,1);
        Lab3D.GetChildGameObjectStartsWith(tg, "Label").GetComponent<Text>().color = new Color(1, 1, 1, 1);
    }
}
