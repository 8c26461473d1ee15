/*
 * Drives a timed heating animation by showing and hiding a flame and a lit match, fading in vapour
 * and drip meshes, sliding the drip textures, and then flagging the canvas as finished. Update
 * runs only while `canvasMain.isMove` is true, so clearing that flag pauses every timer and
 * per-frame step. The sequence starts when `shuiQiShow` is set. After that, `showTime` gates the
 * fade and the `shuiDiMove` flag, `moveTime` gates the cold-drip texture slide, and `isMoveStart`
 * chains the hot-drip slide, whose end calls `GuTiCW`. `ShuiQiOff` puts every field and material
 * that this sequence changes back to its starting value.
 */
using UnityEngine;

public class lordetia_GuTiCW : MonoBehaviour
{
    private Animator animator;
    private _CanvasMain_S canvasMain;
    public GameObject huoMiao;
    /// <summary>
    /// When true, Update copies the match-head position onto the lit-match effect each frame, so
    /// the flame stays attached to the moving match.
    /// </summary>
    private bool isFollow = false;
    public GameObject huoChaiHM;
    public Transform huoChaiTouP;
    public Transform huoChaiHMP;
    public GameObject shuiQi;
    public GameObject shiGuanSQ;
    public GameObject shuiDi01;
    public GameObject shuiDi02;
    public GameObject shuiDi03;
    private float time;
    /// <summary>
    /// Per-drip growth counters that rise by 0.003 per call and serve as both the uniform scale and
    /// the downward speed of `shuiDi01`, `shuiDi02` and `shuiDi03`.
    /// </summary>
    private float timeScale01;
    private float timeScale02;
    private float timeScale03;
    public GameObject shiGuanPL;
    public GameObject shiGuan;
    public Transform shuiDiPos;
    public Transform shuiDiStop;
    private bool shuiDiMove;
    private bool shuiQiShow;
    private float moveTime;
    private float showTime;
    /// <summary>
    /// Shared alpha for the vapour and both drip materials; `HuoChai` and `ShuiQiOff` reset it to
    /// 0.
    /// </summary>
    private float a;
    public GameObject huoChai;
    public Material mat01;
    public Material mat02;
    public GameObject shuiDiMS;
    public GameObject shuiDiMB;
    /// <summary>
    /// Cached instances of the two drip materials, so texture offset and scale changes land on the
    /// same objects that `ShuiQiOff` later resets.
    /// </summary>
    private Material mS;
    private Material mB;
    private float offsetYS;
    private float offsetYB;
    private float scaleYS;
    private float scaleYB;
    private float aMS;
    private float aMB;
    /// <summary>
    /// Set by `OnShuiDiMS` partway through its slide; from then on Update also runs `OnShuiDiMB`,
    /// so the hot drip starts after the cold one.
    /// </summary>
    private bool isMoveStart;

    void Start()
    {
        animator = transform.GetComponent<Animator>();
        huoMiao.SetActive(false);
        canvasMain = GameObject.Find("_CanvasMain").GetComponent<_CanvasMain_S>();
        huoChaiHM.SetActive(false);
        isFollow = false;
        // Accessing `.material` gives each renderer its own material instance, so these edits do
        // not change the shared asset.
        mS = shuiDiMS.GetComponent<MeshRenderer>().material;
        mB = shuiDiMB.GetComponent<MeshRenderer>().material;
        a = 0;
    }

    void Update()
    {
        if (isFollow)
        {
            // Follows every frame while the flag is set, before the pause check, so the flame
            // keeps following even when the sequence is paused.
            huoChaiHMP.position = huoChaiTouP.position;
        }
        // Everything below advances only while the canvas reports playing; pausing freezes
        // `showTime`, `moveTime` and the texture slides at their current values.
        if (canvasMain.isMove == true)
        {
            if (shuiQiShow == true)
            {
                showTime += Time.deltaTime;
                // Six seconds after the vapour starts, the three materials begin fading in from
                // alpha `a`.
                if (showTime > 6)
                {
                    if (a < 0.5f)
                    {
                        // Steps per frame, not per second, so reaching 0.5 from 0 takes about 1000
                        // frames whatever the frame rate.
                        a += 0.0005f;
                    }
                    shiGuanSQ.GetComponent<MeshRenderer>().material.color = new Color(0.5f, 0.5f, 0.5f, a);
                    shuiDiMS.GetComponent<MeshRenderer>().material.color = new Color(0.5f, 0.5f, 0.5f, a);
                    shuiDiMB.GetComponent<MeshRenderer>().material.color = new Color(0.5f, 0.5f, 0.5f, a);
                }
                // At ten seconds the drip stage starts, which overlaps the fade that is still
                // running.
                if (showTime > 10)
                {
                    shuiDiMove = true;
                }
            }
            if (shuiDiMove == true)
            {
                moveTime += Time.deltaTime;
                // A further eight seconds of drip-stage time passes before the cold-drip texture
                // starts sliding.
                if (moveTime > 8)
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
    /// 古提出完成
    /// </summary>
    void GuTiCW()
    {
        // Stops the play state so Update no longer advances, and swaps the button image to the
        // play sprite so the user can start again.
        canvasMain.isMove = false;
        canvasMain.isFinsh = true;
        canvasMain.playAndPauseImage.sprite = canvasMain.play;
        animator.enabled = false;
        lordetia_RulesSetting.instance.OnRefushColor();
    }
    /// <summary>
    /// 火焰显示
    /// </summary>
    void HuoMiaoOn()
    {
        huoMiao.SetActive(true);
    }
    /// <summary>
    /// 火焰消失
    /// </summary>
    void HuoMiaoOff()
    {
        huoMiao.SetActive(false);
    }
    /// <summary>
    /// 火柴烈火状态 替换
    /// </summary>
    private void HuoChaiHMOn()
    {
        isFollow = true;
        // Copies `mat02`'s properties into the first material slot of the match to show it lit;
        // `HuoChai` copies `mat01` back.
        huoChai.GetComponent<MeshRenderer>().materials[0].CopyPropertiesFromMaterial(mat02);
        huoChaiHM.SetActive(true);
    }
    /// <summary>
    /// 火柴烈火消失
    /// </summary>
    private void HuoChaiHMOff()
    {
        huoChaiHM.SetActive(false);
        isFollow = false;
    }
    /// <summary>
    /// 火柴
    /// </summary>
    private void HuoChai()
    {
        huoChai.GetComponent<MeshRenderer>().materials[0].CopyPropertiesFromMaterial(mat01);
        // Resetting the fade alpha here means the next vapour fade starts from transparent.
        a = 0;
    }
    /// <summary>
    /// 烧煮水气显示
    /// </summary>
    private void ShuiQiOn()
    {
        shuiQiShow = true;
    }
    /// <summary>
    /// 烧煮水气消失
    /// </summary>
    private void ShuiQiOff()
    {
        // Returns the three drips to the start point and puts the offsets and scales back to the
        // values that `OnShuiDiMS` and `OnShuiDiMB` count down from.
        shuiDi01.transform.localPosition = shuiDiPos.localPosition;
        shuiDi02.transform.localPosition = shuiDiPos.localPosition;
        shuiDi03.transform.localPosition = shuiDiPos.localPosition;
        time = 0;

        offsetYS = 0.65f;
        offsetYB = 0.8f;
        scaleYB = 1;
        scaleYS = 1;
        aMS = 0;
        aMB = 0;

        mS.SetTextureOffset("_MainTex", new Vector2(0.95f, offsetYS));
        mB.SetTextureOffset("_MainTex", new Vector2(0.95f, offsetYB));
        mS.SetTextureScale("_MainTex", new Vector2(1, scaleYS));
        mB.SetTextureScale("_MainTex", new Vector2(1, scaleYB));
        isMoveStart = false;

        shuiDiMS.SetActive(true);
        shuiDiMB.SetActive(true);
        shiGuanPL.SetActive(false);
        shiGuan.transform.GetComponent<MeshRenderer>().enabled = true;
        shiGuanSQ.GetComponent<MeshRenderer>().material.color = new Color(0.5f, 0.5f, 0.5f, 0);
        shuiDiMS.GetComponent<MeshRenderer>().material.color = new Color(0.5f, 0.5f, 0.5f, 0);
        shuiDiMB.GetComponent<MeshRenderer>().material.color = new Color(0.5f, 0.5f, 0.5f, 0);
        // Clearing both flags and both timers stops the Update sequence until `ShuiQiOn` is called
        // again.
        shuiQiShow = false;
        shuiDiMove = false;
        moveTime = 0;
        showTime = 0;
    }
    /// <summary>
    /// 修改颜色
    /// </summary>
    private void ReturnNum(int ruleIndex)
    {
        // Refreshes all colours first, then highlights only the rule at `ruleIndex`.
        lordetia_RulesSetting.instance.OnRefushColor();
        lordetia_RulesSetting.instance.OnChangeColor(ruleIndex);
    }
    /// <summary>
    /// 水底面移动
    /// </summary>
    void ShuiDi()
    {
        time += 0.003f;
        timeScale01 += 0.003f;
        // Moves the drip only while it is more than 0.01 from the stop point. For example, at
        // timeScale01 0.5 and deltaTime 0.02 it moves 0.0001 units that frame.
        if (Vector3.Distance(shuiDi01.transform.localPosition, shuiDiStop.localPosition) > 0.01f)
        {
            if (timeScale01 < 1)
            {
                shuiDi01.transform.localScale = new Vector3(timeScale01, timeScale01, timeScale01);
            }
            else
            {
                shuiDi01.transform.localScale = new Vector3(1, 1, 1);
            }
            shuiDi01.transform.Translate(0, -timeScale01 * Time.deltaTime / 100, 0, Space.Self);
        }
        // Staggers the other drips: the second starts once timeScale01 passes 0.4 (about 134
        // calls), and the third once it passes 0.8 (about 267 calls).
        if (timeScale01 > 0.4f)
        {
            ShuiDi01();
            if (timeScale01 > 0.8f)
            {
                ShuiDi02();
            }
        }
    }
    /// <summary>
    /// 水底面移动
    /// </summary>
    void ShuiDi01()
    {
        timeScale02 += 0.003f;
        if (Vector3.Distance(shuiDi02.transform.localPosition, shuiDiStop.localPosition) > 0.01f)
        {
            if (timeScale01 < 1)
            {
                shuiDi02.transform.localScale = new Vector3(timeScale02, timeScale02, timeScale02);
            }
            else
            {
                shuiDi02.transform.localScale = new Vector3(1, 1, 1);
            }
            shuiDi02.transform.Translate(0, -timeScale02 * Time.deltaTime / 100, 0, Space.Self);
        }
        else
        {
            // When the second drip reaches the stop point it is scaled to zero and the tube swaps
            // to its `shiGuanPL` form.
            shuiDi02.transform.localScale = new Vector3(0, 0, 0);
            shiGuanPL.SetActive(true);
            shiGuan.transform.GetComponent<MeshRenderer>().enabled = false;
        }
    }

    /// <summary>
    /// 水底面移动
    /// </summary>
    void ShuiDi02()
    {
        timeScale03 += 0.003f;
        if (Vector3.Distance(shuiDi03.transform.localPosition, shuiDiStop.localPosition) > 0.01f)
        {
            if (timeScale03 < 1)
            {
                shuiDi03.transform.localScale = new Vector3(timeScale03, timeScale03, timeScale03);
            }
            else
            {
                shuiDi03.transform.localScale = new Vector3(1, 1, 1);
            }
            shuiDi03.transform.Translate(0, -timeScale03 * Time.deltaTime / 100, 0, Space.Self);
        }
    }
    /// <summary>
    /// 水底凉水
    /// </summary>
    void OnShuiDiMS()
    {
        // The offset falls 0.0001 per frame from 0.65 to 0.6, which takes about 500 frames, while
        // the scale shrinks 0.001 per frame from 1 to 0.5.
        if (offsetYS > 0.6f)
        {
            offsetYS -= 0.0001f;
            mS.SetTextureOffset("_MainTex", new Vector2(0.95f, offsetYS));
            if (scaleYS > 0.5f)
            {
                scaleYS -= 0.001f;
            }
            mS.SetTextureScale("_MainTex", new Vector2(1, scaleYS));
            // Once the offset goes below 0.62, about 300 frames in, the hot drip is released, so
            // the two slides overlap.
            if (offsetYS < 0.62f && isMoveStart == false)
            {
                isMoveStart = true;
            }
        }
        else
        {
            // Keeps running every frame after the slide ends while the drip stage is active,
            // repeatedly hiding the cold drip and showing `shiGuanPL`.
            shuiDiMS.SetActive(false);
            shiGuanPL.SetActive(true);
            shiGuan.transform.GetComponent<MeshRenderer>().enabled = false;
        }
    }
    /// <summary>
    /// 水底热水
    /// </summary>
    void OnShuiDiMB()
    {
        // The offset falls from 0.8 to 0.73 (about 700 frames) and the scale falls from 1 to 0.4
        // (about 600 frames), so the offset decides when this step finishes.
        if (offsetYB > 0.73f)
        {
            offsetYB -= 0.0001f;
            mB.SetTextureOffset("_MainTex", new Vector2(0.95f, offsetYB));
            if (scaleYB > 0.4f)
            {
                scaleYB -= 0.001f;
            }
            mB.SetTextureScale("_MainTex", new Vector2(1, scaleYB));
        }
        else
        {
            // The end of the hot-drip slide finishes the whole sequence by calling `GuTiCW`.
            shuiDiMB.SetActive(false);
            GuTiCW();
        }
    }
}
