/*
 * Fills a film panel and handles its buttons. Start picks the film index, pulses an Animator bool
 * for that film and fills the title and up to five text lines from the Content resource. It then
 * fits each line's height to its text and stacks the lines downward. FullScreen saves and restores
 * layout values in the float fields. The close-button rotations use iTween, with Canround1 and
 * Canround2 acting as locks that the completion callbacks release.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PlayMv : MonoBehaviour
{
    public GameObject gamBaiDuStopImage_playMv;
    public Material[] mt;
    public GameObject tt1;
    public GameObject tt2;
    public GameObject tt3;
    public GameObject tt4;
    public GameObject tt5;
    public GameObject tb;
    public GameObject mp;
    public GameObject Ttitle;
    public GameObject BigBackg;
    public GameObject SmallBackg;
    public GameObject ButtonClose;
    public GameObject ButtonClose1;
    public Sprite sp1;
    public Sprite sp2;
    public GameObject ButtonReplay;
    public GameObject ButtonPause;

    float k;

    bool isFullScreen;

    /// <summary>
    /// These hold mp's size and BigBackg's size and position. FullScreen captures them on entering
    /// full screen and writes them back on leaving.
    /// </summary>
    float mpw;
    float mph;
    float bbx;
    float bby;
    float bbw;
    float bbh;
    /// <summary>
    /// False while the ButtonClose tween runs, so AddRound or DeRound calls during those 0.1 s are
    /// ignored; fun3 sets it back to true.
    /// </summary>
    bool Canround1 = true;
    /// <summary>
    /// Same lock for ButtonClose1's tweens; fun4 sets it back to true.
    /// </summary>
    bool Canround2 = true;
    string oldText;
    string NewText;
    public Texture2D sp;
    public GameObject ani;


    // Use this for initialization
    void Start()
    {
        gamBaiDuStopImage_playMv.SetActive(false);
        // When opened through the qck link, the film index comes from _CanvasMain_S.qcknum. The
        // flag is then cleared so that the next open falls back to ButtonMovies.num.
        if (_CanvasMain_S.islinkedfromqck)
        {
            ButtonMovies.num = _CanvasMain_S.qcknum;
            _CanvasMain_S.islinkedfromqck = false;
        }
        // The Animator parameter name is the 1-based film number as text; for example, num 4 sets
        // bool "5". fun clears it 0.5 s later, so it acts as a short pulse.
        ani.GetComponent<Animator>().SetBool((ButtonMovies.num + 1).ToString(), true);
        base.Invoke("fun", 0.5f);

        // Content内容读取
        string content = Resources.Load("Content").ToString();
        int filmNum = ButtonMovies.num + 1;

        // The block runs from the first occurrence of "N##" up to, but not including, the first
        // "*N". If either marker is missing, IndexOf returns -1 and Substring throws.
        int blockStart = content.IndexOf(filmNum.ToString() + "##");
        int blockEnd = content.IndexOf("*" + filmNum.ToString());
        content = content.Substring(blockStart, blockEnd - blockStart);

        // The film number sets how many lines show: four for 1, 2, 6, 11, 12 and 15; two for 9,
        // 10, 13 and 14; three for 4, 7 and 8; one for 3; five for 5. Any other number leaves all
        // five texts as they were.
        if (filmNum == 1 || filmNum == 2 || filmNum == 6 || filmNum == 11 || filmNum == 12 || filmNum == 15)
        {
            string[] strT = content.Split('\n');// 题目数组初始化
            if (filmNum >= 10)
            {
                Ttitle.GetComponent<Text>().text = strT[0].Substring(3, strT[0].Length - 3);
            }
            else
            {
                Ttitle.GetComponent<Text>().text = strT[0].Substring(2, strT[0].Length - 2);
            }
            tt1.GetComponent<Text>().text = strT[1];
            tt2.GetComponent<Text>().text = strT[2];
            tt3.GetComponent<Text>().text = strT[3];
            tt4.GetComponent<Text>().text = strT[4];
            tt5.SetActive(false);
        }
        else if (filmNum == 9 || filmNum == 10 || filmNum == 13 || filmNum == 14)
        {
            string[] strD = content.Split('\n');// 题目数组初始化
            if (filmNum >= 10)
            {
                Ttitle.GetComponent<Text>().text = strD[0].Substring(3, strD[0].Length - 3);
            }
            else
            {
                Ttitle.GetComponent<Text>().text = strD[0].Substring(2, strD[0].Length - 2);
            }
            tt1.GetComponent<Text>().text = strD[1];
            tt2.GetComponent<Text>().text = strD[2];
            tt3.SetActive(false);
            tt4.SetActive(false);
            tt5.SetActive(false);
        }
        else if (filmNum == 4 || filmNum == 7 || filmNum == 8)
        {
            string[] strC = content.Split('\n');// 题目数组初始化
            Ttitle.GetComponent<Text>().text = strC[0].Substring(2, strC[0].Length - 2);
            tt1.GetComponent<Text>().text = strC[1];
            tt2.GetComponent<Text>().text = strC[2];
            tt3.GetComponent<Text>().text = strC[3];
            tt4.SetActive(false);
            tt5.SetActive(false);
        }
        else if (filmNum == 3)
        {
            string[] strP = content.Split('\n');// 题目数组初始化
            Ttitle.GetComponent<Text>().text = strP[0].Substring(2, strP[0].Length - 2);
            tt1.GetComponent<Text>().text = strP[1];
            tt2.SetActive(false);
            tt3.SetActive(false);
            tt4.SetActive(false);
            tt5.SetActive(false);
        }
        else if (filmNum == 5)
        {
            string[] strE = content.Split('\n');// 题目数组初始化
            Ttitle.GetComponent<Text>().text = strE[0].Substring(2, strE[0].Length - 2);
            tt1.GetComponent<Text>().text = strE[1];
            tt2.GetComponent<Text>().text = strE[2];
            tt3.GetComponent<Text>().text = strE[3];
            tt4.GetComponent<Text>().text = strE[4];
            tt5.GetComponent<Text>().text = strE[5];
        }

        // Heights are read for all five texts, hidden ones included. Each y below depends only on
        // the texts above it, so hidden trailing texts never shift visible ones.
        float h1 = tt1.GetComponent<Text>().preferredHeight;
        float h2 = tt2.GetComponent<Text>().preferredHeight;
        float h3 = tt3.GetComponent<Text>().preferredHeight;
        float h4 = tt4.GetComponent<Text>().preferredHeight;
        float h5 = tt5.GetComponent<Text>().preferredHeight;
        // Width is fixed at 188, and height fits the wrapped text.
        tt1.GetComponent<RectTransform>().sizeDelta = new Vector2(188f, h1);
        tt2.GetComponent<RectTransform>().sizeDelta = new Vector2(188f, h2);
        tt3.GetComponent<RectTransform>().sizeDelta = new Vector2(188f, h3);
        tt4.GetComponent<RectTransform>().sizeDelta = new Vector2(188f, h4);
        tt5.GetComponent<RectTransform>().sizeDelta = new Vector2(188f, h5);
        // This anchors the first text off -160, corrected by half its height beyond 66. For
        // example, h1 = 66 gives -160, and h1 = 100 gives -177.
        float y1 = -160f - (tt1.GetComponent<Text>().preferredHeight - 66f) / 2f;
        // Consecutive centres are spaced half of each height plus a 14-unit gap. For example, y1 =
        // -177, h1 = 100 and h2 = 40 give y2 = -177 - 14 - 50 - 20 = -261.
        float y2 = y1 - 14f - h1 / 2f - h2 / 2f;
        float y3 = y2 - 14f - h2 / 2f - h3 / 2f;
        float y4 = y3 - 14f - h3 / 2f - h4 / 2f;
        float y5 = y4 - 14f - h4 / 2f - h5 / 2f;
        tt1.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, y1);
        tt2.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, y2);
        tt3.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, y3);
        tt4.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, y4);
        tt5.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, y5);
    }


    // Update is called once per frame
    void Update()
    {
        // This runs every frame but only ever hides ButtonClose1; nothing here turns it back on.
        if (GetComponent<Canvas>().renderMode != RenderMode.ScreenSpaceOverlay)
        {
            ButtonClose1.SetActive(false);
        }

    }


    //全屏不用滑动的技术
    public void FullScreen()
    {
        // isFullScreen is true while full screen is on. Sizes and positions are saved only on entering, and
        // leaving restores them. mp returns to a fixed x of -111.47, not to a saved value.
        isFullScreen = !isFullScreen;
        if (isFullScreen)
        {
            // The background alpha is 30/255 while full screen and returns to 100/255 on leaving.
            BigBackg.GetComponent<RawImage>().color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 30f / 255f);
            bbw = BigBackg.GetComponent<RectTransform>().sizeDelta.x;
            bbh = BigBackg.GetComponent<RectTransform>().sizeDelta.y;
            bbx = BigBackg.GetComponent<RectTransform>().anchoredPosition.x;
            bby = BigBackg.GetComponent<RectTransform>().anchoredPosition.y;
            mpw = mp.GetComponent<RectTransform>().sizeDelta.x;
            mph = mp.GetComponent<RectTransform>().sizeDelta.y;
            // Screen.height / 2 is integer division, so odd heights round down.
            BigBackg.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, Screen.height / 2);
            BigBackg.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, 30);
            mp.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
            mp.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            tb.SetActive(true);
            // Full screen moves the object to z 0.55; leaving returns it to z 1 with the same x
            // and y.
            transform.position = new Vector3(-0.908f, -0.1f, 0.55f);
            ButtonClose1.GetComponent<Image>().sprite = sp1;
            SmallBackg.SetActive(true);
        }
        else
        {
            SmallBackg.SetActive(false);
            tb.SetActive(false);
            mp.GetComponent<RectTransform>().sizeDelta = new Vector2(mpw, mph);
            mp.GetComponent<RectTransform>().anchoredPosition = new Vector2(-111.47f, 0);
            BigBackg.GetComponent<RectTransform>().anchoredPosition = new Vector2(bbx, bby);
            BigBackg.GetComponent<RectTransform>().sizeDelta = new Vector2(bbw, bbh);
            transform.position = new Vector3(-0.908f, -0.1f, 1);
            ButtonClose1.GetComponent<Image>().sprite = sp2;
            BigBackg.GetComponent<RawImage>().color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 100f / 255f);
        }
    }

    //关闭
    public void Close()
    {
        // Each named object is re-enabled only if GameObject.Find returns it, which covers active
        // objects only. This object is then destroyed.
        if (GameObject.Find("Canvas1"))
        {
            GameObject.Find("Canvas1").GetComponent<Camera>().enabled = true;
        }
        if (GameObject.Find("newCameraBorad"))
        {
            GameObject.Find("newCameraBorad").GetComponent<Camera>().enabled = true;
        }
        if (GameObject.Find("peneilCanvas"))
        {
            GameObject.Find("peneilCanvas").GetComponent<Canvas>().enabled = true;
        }
        if (GameObject.Find("Canvas"))
        {
            GameObject.Find("Canvas").GetComponent<Canvas>().enabled = true;
        }
        UnityEngine.Object.Destroy(this.gameObject);
    }

    /// <summary>
    /// This repeats Start's animation pulse without reloading the text.
    /// </summary>
    public void RePlay()
    {
        ButtonReplay.SetActive(false);
        ani.GetComponent<Animator>().SetBool((ButtonMovies.num + 1).ToString(), true);
        base.Invoke("fun", 0.5f);
    }

    //按钮消失
    public void AddRound()
    {
        // This tweens ButtonClose from 0 to 90 degrees in 0.1 s. iTween calls fun1 and fun3 by
        // name, so renaming them breaks the tween without a compile error.
        if (Canround1) 
        {
            iTween.ValueTo(base.gameObject, iTween.Hash(new object[]
            {
                "from",
                0f,
                "to",
                90f,
                "time",
                0.1f,
                "onupdate",
                "fun1",//不能换1
                "oncomplete",
                "fun3",
            }));
            Canround1 = false;
        }
    }
    /// <summary>
    /// DeRound shares Canround1 with AddRound, so a DeRound issued mid-tween is dropped and the
    /// button can stay at 90.
    /// </summary>
    public void DeRound()
    {
        if (Canround1)
        {
            iTween.ValueTo(base.gameObject, iTween.Hash(new object[]
            {
                "from",
                90f,
                "to",
                0f,
                "time",
                0.1f,
                "onupdate",
                "fun1",//不能换1
                "oncomplete",
                "fun3",
            }));
            Canround1 = false;
        }
        
    }
    private void fun1(float value)
    {
        ButtonClose.GetComponent<RectTransform>().eulerAngles = new Vector3(0, 0, value);
    }

    //按钮出现
    public void AddRound1()
    {
        // This tweens ButtonClose1 from 45 to 135 degrees through fun2; the lock is cleared by
        // fun4.
        if (Canround2)
        {
            Canround2 = false;
            iTween.ValueTo(base.gameObject, iTween.Hash(new object[]
            {
                "from",
                45f,
                "to",
                135f,
                "time",
                0.1f,
                "onupdate",
                "fun2",
                "oncomplete",
                "fun4",
            }));
        }
    }
    /// <summary>
    /// This is the reverse of AddRound1, going from 135 back to 45 degrees under the same Canround2
    /// lock.
    /// </summary>
    public void DeRound1()
    {
        if (Canround2)
        {
            Canround2 = false;
            iTween.ValueTo(base.gameObject, iTween.Hash(new object[]
            {
                "from",
                135f,
                "to",
                45f,
                "time",
                0.1f,
                "onupdate",
                "fun2",
                "oncomplete",
                "fun4",
            }));
        }
    }
    private void fun2(float value)
    {
        ButtonClose1.GetComponent<RectTransform>().eulerAngles = new Vector3(0, 0, value);
    }
    /// <summary>
    /// fun3 and fun4 are the only places the locks reopen. If a tween never completes, its rotate
    /// methods stay disabled.
    /// </summary>
    private void fun3()
    {
        Canround1 = true;
    }
    private void fun4()
    {
        Canround2 = true;
    }

    /// <summary>
    /// This resumes playback by enabling the Animator and hides the pause button.
    /// </summary>
    public void ToPlay()
    {
        ButtonPause.SetActive(false);
        ani.GetComponent<Animator>().enabled = true;

    }
    public void ShowButton()
    {

    }

    /// <summary>
    /// Invoked by name 0.5 s after Start or RePlay, this ends the film's bool pulse.
    /// </summary>
    private void fun()
    {
        ani.GetComponent<Animator>().SetBool((ButtonMovies.num + 1).ToString(), false);
    }
}
