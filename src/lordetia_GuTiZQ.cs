/*
 * Animates a heated-tube demonstration in two layers: while isFollow is set, each frame moves
 * huoChaiHMP onto huoChaiTouP, and while the canvas's isMove flag is on, timers started by
 * ShuiQiOn first fade in the tube and drop materials, then scroll and shrink two drop textures.
 * When the small drop reaches its lowest offset, GuTiZQ halts playback and the Animator and clears
 * the guide highlight. ShuiQiOff rewinds every timer, alpha, offset and scale, and it needs Start
 * to have cached mS and mB first.
 */
using UnityEngine;

public class lordetia_GuTiZQ : MonoBehaviour
{
    private Animator animator;

    private _CanvasMain_S canvasMain;

    private bool isFollow;


    //火焰
    public GameObject huoMiao;
    public GameObject huoChaiHM;
    public Transform huoChaiTouP;
    public Transform huoChaiHMP;

    public GameObject shuiQi;
    public GameObject shiGuanSQ;


    public GameObject huoChai;
    public Material mat01;
    public Material mat02;


    bool shuiDiMove;//开始动画
    float showTime;//非循环动画用的时间 

    bool shuiQiShow;
    float moveTime;
    float time;

    float alphaSQ;
    float alphaSD;

    public GameObject shuiDiMS;
    public GameObject shuiDiMB;

    Material mS;
    Material mB;



    /// <summary>
    /// These offsets stay 0 until ShuiQiOff sets them to 0.98 and 1, so without that reset
    /// OnShuiDiMS would take its finishing branch on the first call.
    /// </summary>
    float offsetYS;
    float offsetYB;

    float scaleYS;
    float scaleYB;

    float aMS;
    float aMB;

    bool isMoveStart;

    /// <summary>
    /// Clearing isMove also stops the Update branch that called this, so it runs once per finish.
    /// </summary>
    void GuTiZQ()
    {
        canvasMain.isMove = false;
        canvasMain.isFinsh = true;
        animator.enabled = false;
        canvasMain.playAndPauseImage.sprite = canvasMain.play;
        lordetia_RulesSetting.instance.OnRefushColor();
    }

    void HuoMiaoOn()
    {

        huoMiao.SetActive(true);

    }

    void HuoMiaoOff()
    {
        huoMiao.SetActive(false);
    }

    void HuoChaiHMOn()
    {
        huoChaiHM.SetActive(true);
        isFollow = true;
        huoChai.GetComponent<MeshRenderer>().materials[0].CopyPropertiesFromMaterial(mat02);
    }

    void HuoChaiHMOff()
    {
        huoChaiHM.SetActive(false);
        isFollow = false;
    }

    /// <summary>
    /// Zeroing both alphas makes the next fade-in start from fully transparent.
    /// </summary>
    void HuoChai()
    {

        alphaSQ  = 0;
        alphaSD  = 0;
        huoChai.GetComponent<MeshRenderer>().materials[0].CopyPropertiesFromMaterial(mat01);

    }

    void ShuiQiOn()
    {
        shuiQiShow = true;
    }

    /// <summary>
    /// The drop objects are reactivated because OnShuiDiMB hides the big one, and they are made
    /// transparent and both timers cleared so the 3 s and 7 s thresholds in Update count again from
    /// zero.
    /// </summary>
    void ShuiQiOff()
    {
        shuiQi.SetActive(false);
        shuiQiShow = false;
        time = 0;

        offsetYS = 0.98f;
        offsetYB = 1f;

        scaleYB = 1f;
        scaleYS = 1f;

        aMS = 0;
        aMB = 0;

        mS.SetTextureOffset("_MainTex", new Vector2(0.5f, offsetYS));
        mB.SetTextureOffset("_MainTex", new Vector2(0.5f, offsetYB));

        mS.SetTextureScale("_MainTex", new Vector2(1, scaleYS));
        mB.SetTextureScale("_MainTex", new Vector2(1, scaleYB));

        isMoveStart = false;

        shuiDiMS.SetActive(true);
        shuiDiMB.SetActive(true);

        shiGuanSQ.GetComponent<MeshRenderer>().material.color = new Color(0.5f, 0.5f, 0.5f, 0);
        shuiDiMS.GetComponent<MeshRenderer>().material.color = new Color(0.5f, 0.5f, 0.5f, 0);
        shuiDiMB.GetComponent<MeshRenderer>().material.color = new Color(0.5f, 0.5f, 0.5f, 0);

        shuiDiMove = false;
        moveTime = 0;
        showTime = 0;
    }

    /// <summary>
    /// Clears the guide's highlight first, so only step ruleIndex is coloured.
    /// </summary>
    void ReturnNum(int ruleIndex)
    {
        lordetia_RulesSetting.instance.OnRefushColor();
        lordetia_RulesSetting.instance.OnChangeColor(ruleIndex);
    }

    void Start()
    {
        animator = transform.GetComponent<Animator>();

        // GameObject.Find returns null when no object has this name, so GetComponent would throw
        // here.
        canvasMain = GameObject.Find("_CanvasMain").GetComponent<_CanvasMain_S>();

        huoMiao.SetActive(false);
        huoChaiHM.SetActive(false);

        isFollow = false;

        mS = shuiDiMS.GetComponent<MeshRenderer>().material;
        mB = shuiDiMB.GetComponent<MeshRenderer>().material;

        alphaSQ = 0;

    }
    
    void Update()
    {
        if (isFollow)
        {
            huoChaiHMP.position = huoChaiTouP.position;
        }

        if (canvasMain.isMove)
        {
            if (shuiQiShow)
            {
                showTime = showTime + Time.deltaTime;

                // Alphas grow by fixed steps per frame, not by deltaTime: alphaSQ passes 0.25
                // after about 313 frames, which starts alphaSD, and both level off near 0.5 after
                // about 625 frames.
                if (showTime > 6)
                {
                    if (alphaSQ < 0.5f)
                    {
                        alphaSQ = alphaSQ + 0.0008f;
                    }

                    if (alphaSQ > 0.25f && alphaSD < 0.5f)
                    {
                        alphaSD = alphaSD + 0.0016f;
                    }

                    shiGuanSQ.GetComponent<MeshRenderer>().material.color = new Color(0.5f, 0.5f, 0.5f, alphaSQ);
                    shuiDiMS.GetComponent<MeshRenderer>().material.color = new Color(0.5f, 0.5f, 0.5f, alphaSD);
                    shuiDiMB.GetComponent<MeshRenderer>().material.color = new Color(0.5f, 0.5f, 0.5f, alphaSD);
                }

                // shuiDiMove stays set once true, so scrolling begins about 10 s of playing time
                // after ShuiQiOn (3 s here plus 7 s below).
                if (showTime > 3)
                {
                    shuiDiMove = true;
                }
            }

            if (shuiDiMove)
            {
                moveTime = moveTime + Time.deltaTime;

                if (moveTime > 7)
                {
                    OnShuiDiMS();
                }

                if (isMoveStart)
                {
                    OnShuiDiMB();
                }
            }
        }
    }

    /// <summary>
    /// Moves the small drop 0.0005 per frame from 0.98 to 0.32, about 1320 frames, shrinking its
    /// scale to 0.9 in the first 100; after about 760 frames the offset is below 0.6 and
    /// isMoveStart lets the big drop begin.
    /// </summary>
    void OnShuiDiMS()
    {
        if (offsetYS > 0.32f)
        {
            offsetYS = offsetYS - 0.0005f;
            mS.SetTextureOffset("_MainTex", new Vector2(0.5f, offsetYS));

            if (scaleYS > 0.9f)
            {
                scaleYS = scaleYS - 0.001f;
            }
            mS.SetTextureScale("_MainTex", new Vector2(1, scaleYS));

            if (offsetYS < 0.6f && !isMoveStart)
            {
                isMoveStart = true;
            }
        }
        else
        {
            GuTiZQ();
        }
    }


    /// <summary>
    /// Moves the big drop 0.0004 per frame from 1 to 0.73, about 675 frames, with its scale falling
    /// to 0.8 over 200, then hides it on every later call.
    /// </summary>
    void OnShuiDiMB()
    {
        if(offsetYB > 0.73f)
        {
            offsetYB = offsetYB - 0.0004f;
            mB.SetTextureOffset("_MainTex", new Vector2(0.5f, offsetYB));

            if (scaleYB > 0.8f)
            {
                scaleYB = scaleYB - 0.001f;
            }
            mB.SetTextureScale("_MainTex", new Vector2(1, scaleYB));
        }
        else
        {
            shuiDiMB.SetActive(false);
        }
    }


}
