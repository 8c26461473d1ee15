/*
 * Shows a short timed notice that hides itself. ShowMessage fills the text, switches between two
 * child layouts, positions and sizes the window, then activates it and loads the countdown. Update
 * spends that countdown and deactivates the object when it runs out. Child references are looked
 * up by path in Awake, and again in ShowMessage when Awake has not run yet.
 */
using UnityEngine;
using UnityEngine.UI;

public class _Message_S : MonoBehaviour
{
    GameObject JingZenvano;
    GameObject TiShi; //提示面板
    Text tishi_text;
    public float time_TiShi;

    void Awake()
    {
        JingZenvano = transform.Find(@"提示窗口/背景").gameObject;
        TiShi = transform.Find(@"提示窗口/提示面板").gameObject;
        tishi_text = transform.Find(@"提示窗口/提示面板/tishi_text").GetComponent<Text>();
    }

    void Start()
    {

    }

    void Update()
    {
        if (time_TiShi > 0)
        {
            time_TiShi -= Time.deltaTime;

            // Clamping to zero ends the countdown. A timeCz of zero or less never starts it, so
            // the window stays up until it is hidden some other way.
            if (time_TiShi <= 0)
            {
                time_TiShi = 0;
                gameObject.SetActive(false);
            }
        }
    }

    public void ShowMessage(string strMessage, int type, float timeCz)
    {
        if (tishi_text == null)
        {
            JingZenvano = transform.Find(@"提示窗口/背景").gameObject;
            TiShi = transform.Find(@"提示窗口/提示面板").gameObject;
            tishi_text = transform.Find(@"提示窗口/提示面板/tishi_text").GetComponent<Text>();
        }

        // Sending the text already on screen is ignored while more than 0.1 seconds remain, so a
        // repeated notice does not restart its timer.
        if (strMessage == tishi_text.text)
        {
            if (time_TiShi > 0.1f)
            {
                return;
            }
        }

        if (strMessage == null)
        {
            gameObject.SetActive(false);
            return;
        }

        // Type 0 shows the panel and hides the background, and type 1 does the reverse. Any other
        // type leaves both objects and the old text unchanged.
        if (type == 0)
        {
            JingZenvano.SetActive(false);// 禁用警告
            TiShi.SetActive(true);//启用提示
            tishi_text.text = strMessage;
        }
        else
        {
            if (type == 1)
            {
                JingZenvano.SetActive(true);
                TiShi.SetActive(false);
                tishi_text.text = strMessage;
            }
        }

        GameObject target = GameObject.Find("ShareMenuPanel");

        if (target != null)
        {
            // Places the window just above ShareMenuPanel. With that panel at y 0 and 100 tall and
            // this window 48 tall, y = 0 + (100+48)/2 + 5 = 79. The height used here is the one
            // from before the resize below.
            transform.GetComponent<RectTransform>().anchoredPosition = target.GetComponent<RectTransform>().anchoredPosition + new Vector2(0, target.GetComponent<RectTransform>().sizeDelta.y + transform.GetComponent<RectTransform>().sizeDelta.y) * 0.5f + new Vector2(0, 5);//放置位置
        }
        else
        {
            transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, transform.GetComponent<RectTransform>().sizeDelta.y) * 0.5f;
        }

        if (tishi_text.text.Length > 21)
        {
            transform.GetComponent<RectTransform>().sizeDelta = new Vector2(307, 48);
            tishi_text.GetComponent<RectTransform>().sizeDelta = new Vector2(260, 50);
            tishi_text.GetComponent<RectTransform>().anchoredPosition = new Vector2(178, 0);
        }
        else
        {
            // Short texts get a width of 12 per character plus 50, so 10 characters give 170.
            transform.GetComponent<RectTransform>().sizeDelta = new Vector2(tishi_text.text.Length * 12 + 50, 48);
        }

        gameObject.SetActive(true);
        time_TiShi = timeCz;
    }
}
