/*
 * Plays a one-shot filter animation on a Unity object and drives its side effects. Start resets
 * the shared material to white, then a coroutine poses the Animator at the start of "GuoLv" and
 * disables it. The private handlers toggle the spray and stream objects, step the material tint
 * darker, and start a stream whose scale FixedUpdate animates. GuoLv marks the main canvas as
 * finished and refreshes the rule colors.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//场景四缠绕过滤器（设置绿植变化时 需修改公用方法）
public class lordetia_GuoLv : MonoBehaviour
{

    Animator animator;
    _CanvasMain_S canvasMain;
    public GameObject penshui;
    public Material mat;
    public GameObject liuShui01, liuShui02;//肠道里的两根河流
    /// <summary>
    /// Y scale of liuShui02. It grows to 0.066 and then shrinks slowly until it drops below 0.06.
    /// </summary>
    private float length;//绿植23 中河流动的长度
    private bool isAddLength;
    private bool isLiuShui;
    private void Start()
    {
        animator = transform.GetComponent<Animator>();
        mat.color = new Color32(255, 255, 255, 255);
        animator.enabled = true;

        StartCoroutine(DelayTime());
    }
    private void Update()
    {
    }
    private void FixedUpdate()
    {
        // Growth takes priority, and the return holds off shrinking until it ends. Starting from 0
        // at 0.005 per step, step 14 reaches 0.07, which is clamped to 0.066.
        if (isAddLength)
        {
            length += 0.005f;
            if (length > 0.066f)
            {
                length = 0.066f;
                isAddLength = false;
            }
            liuShui02.transform.localScale = new Vector3(1, length, 1);
            return;
        }
        if (isLiuShui)
        {
            // Shrinking from 0.066 to below 0.06 at this rate takes about 600 fixed steps.
            length -= 0.00001f;
            liuShui02.transform.localScale = new Vector3(1, length, 1);
            if (length < 0.06f)
            {
                isLiuShui = false;
            }
        }
    }

    IEnumerator DelayTime()
    {
        yield return new WaitForEndOfFrame();
        animator.Play("GuoLv", 0, 0f);
        // Update(0) applies the first frame's pose at once, so disabling the animator holds it
        // there.
        animator.Update(0f);

        animator.enabled = false;
    }

    /// <summary>
    /// 时间恒定 主特效结束
    /// </summary>
    private void GuoLv()
    {
        // Looked up by name on every call, so a "_CanvasMain" object with _CanvasMain_S must exist
        // when the animation ends.
        canvasMain = UnityEngine.GameObject.Find("_CanvasMain").GetComponent<_CanvasMain_S>();
        canvasMain.isMove = false;
        canvasMain.isFinsh = true;
        canvasMain.playAndPauseImage.sprite = canvasMain.play;
        animator.enabled = false;
        lordetia_RulesSetting.instance.OnRefushColor();
    }

    /// <summary>
    /// 绿植效果1
    /// </summary>
    #region 绿植1 喷水效果
    private void PenShuiOn()
    {
        penshui.SetActive(true);
    }
    private void PenShuiOff()
    {
        penshui.SetActive(false);
    }
    #endregion

    /// <summary>
    /// 绿植 过滤器效果
    /// </summary>
    #region 绿植2 过滤器
    private void LvZhiChange01()
    {
        // The tint darkens in steps of 250, 240, 230 and 220, and LvZhiReturn restores 255.
        mat.color = new Color32(250, 250, 250, 255);
    }
    private void LvZhiChange02()
    {
        mat.color = new Color32(240, 240, 240, 255);
    }
    private void LvZhiChange03()
    {
        mat.color = new Color32(230, 230, 230, 255);
    }
    private void LvZhiChange04()
    {
        mat.color = new Color32(220, 220, 220, 255);
    }
    private void LvZhiReturn()
    {
        mat.color = new Color32(255, 255, 255, 255);
    }
    #endregion

    /// <summary>
    /// 绿植3 波粒棒效果
    /// </summary>
    #region 绿植3 波粒棒
    private void BoLiBangLiuShuiOn()
    {
        liuShui01.SetActive(true);
    }
    private void BoLiBangLiuShuiOff()
    {
        liuShui01.SetActive(false);
    }

    #endregion

    private void LouDouLiuShuiOn()
    {
        liuShui02.SetActive(true);
        isLiuShui = true;
        // Both flags are set, so the growth phase runs first and the slow shrink follows it.
        isAddLength = true;
    }
    private void LouDouLiuShuiOff()
    {
        liuShui02.SetActive(false);
        isAddLength = false;
        isLiuShui = false;
        // Zeroing length and scale makes the next LouDouLiuShuiOn grow the stream from nothing.
        length = 0;
        liuShui02.transform.localScale = new Vector3(1, 0, 1);
    }
    /// <summary>
    /// 场景四的肠道内颜色变化调用最大的算法
    /// </summary>
    private void ReturnNum(int ruleIndex)
    {
        // Colors are refreshed before ruleIndex is applied, so each call starts from the refreshed
        // state.
        lordetia_RulesSetting.instance.OnRefushColor();
        lordetia_RulesSetting.instance.OnChangeColor(ruleIndex);
    }
}
