/*
 * Freezes this object's animator on the first frame of a clip at start, and holds handlers that
 * hide or show a water stream and swap two hose objects; YeFenFa is called by the flip animation's
 * end event. While the canvas's isMove flag is set, FixedUpdate grows the stream after LiuShuiOn,
 * then shrinks it once full. YeFenFa clears isMove, marks the canvas finished and disables the
 * animator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class lordetia_YeFenFa : MonoBehaviour
{
    private Animator animator; //引用
    private _CanvasMain_S canvasMain;
    public GameObject liuShui;
    bool isLiuShui = false;
    bool isAdd = false;

    float length = 0;
    public GameObject ruanGuan01;
    public GameObject ruanGuan02;


    /// <summary>
    /// 叶片翻外动画的结束事件的调用的方法
    /// </summary>
    void YeFenFa()
    {
        canvasMain = GameObject.Find("_CanvasMain").GetComponent<_CanvasMain_S>();
        canvasMain.isMove = false;

        canvasMain.isFinsh = true;
        canvasMain.playAndPauseImage.sprite = canvasMain.play;

        // Disabling the animator holds the pose of the last frame.
        animator.enabled = false;

        lordetia_RulesSetting.instance.OnRefushColor();
    }

    void ReturnNum(int ruleIndex)
    {
        lordetia_RulesSetting.instance.OnRefushColor();
        lordetia_RulesSetting.instance.OnChangeColor(ruleIndex);
    }

    void LiuShuiOn()
    {
        liuShui.SetActive(true);
        liuShui.transform.localScale = new Vector3(1, 0, 1);
        isAdd = true;
        isLiuShui = true;
    }

    void LiuShuiOff()
    {
        isLiuShui = false;

        liuShui.SetActive(false);
        // Resetting length lets the next LiuShuiOn grow the stream from zero again.
        length = 0;
        isAdd = false;
        liuShui.transform.localScale = new Vector3(1, 0, 1);
    }

    void RuanGuanRestart()
    {
        ruanGuan01.SetActive(true);
        ruanGuan02.SetActive(false);
    }

    void RuanGuanChange()
    {
        ruanGuan01.SetActive(false);
        ruanGuan02.SetActive(true);
    }

    void Start()
    {
        // The coroutine first waits until end of frame, so animator, fetched below, is set before
        // it is used.
        StartCoroutine(DelayTime());
        canvasMain = GameObject.Find("_CanvasMain").GetComponent<_CanvasMain_S>();
        animator = gameObject.GetComponent<Animator>();
        animator.enabled = true; 
        
    }

    private void Update()
    {
    }

    void FixedUpdate()
    {
        if (isAdd)
        {
            if (canvasMain.isMove)
            {
                // At 0.001 per fixed step the stream reaches the 0.105 cap after about 105 steps.
                length += 0.001f;

                if (length > 0.105f)
                {
                    isAdd = false;
                    length = 0.105f;
                }

                liuShui.transform.localScale = new Vector3(1, length, 1);
            }
        }

        if (isLiuShui)
        {
            if (canvasMain.isMove)
            {
                if (!isAdd)
                {
                    // Once full, the scale falls 0.000055 per step, so from 0.105 it needs about
                    // 1909 steps to reach zero.
                    length -= 0.000055f;
                    liuShui.transform.localScale = new Vector3(1, length, 1);
                }
            }
        }
    }

    IEnumerator DelayTime()//翻转时间
    {
        yield return new WaitForEndOfFrame();
        animator.Play("shengchengdongtu", 0, 0);
        // Evaluating at zero time applies the clip's first frame before the animator is disabled.
        animator.Update(0f);
        animator.enabled = false;
    }
}
