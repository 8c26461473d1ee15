/*
 * Reverses a light-out animation, then resets playback while holding back rule highlights. Wenqiti
 * starts the reversal and sets isReturn. Refush acts only while that flag is set, and ReturnNum
 * ignores input until Refush clears it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.CompilerServices;

public class lordetia_WenQiti : MonoBehaviour
{
    Animator animator;
    _CanvasMain_S canvasMain;

    bool isReturn;

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Wenqiti()
    {
        // Starting at normalized time 0.8333 with speed -1.5 plays the "熄灭" state backward toward
        // its start.
        animator.Play("熄灭", 0, 0.8333333f);
        animator.SetFloat("Speed", -1.5f);
        canvasMain = GameObject.Find("_CanvasMain").GetComponent<_CanvasMain_S>();
        isReturn = true;
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    void Refush()
    {
        // canvasMain is assigned only in Wenqiti, and this flag guarantees that it has run.
        if (isReturn)
        {
            isReturn = false;
            canvasMain.isMove = false;
            canvasMain.isFinsh = true;
            canvasMain.playAndPauseImage.sprite = canvasMain.play;
            // Speed goes back to forward so the next play isn't reversed.
            animator.SetFloat("Speed", 1.5f);
            animator.enabled = false;
            lordetia_RulesSetting.instance.OnRefushColor();
        }
    }

    //奏出来的是节拍数字
    [MethodImpl(MethodImplOptions.NoInlining)]
    void ReturnNum(int ruleIndex)
    {
        if (!isReturn)
            lordetia_RulesSetting.instance.OnRefushColor();
        if (!isReturn)
        lordetia_RulesSetting.instance.OnChangeColor(ruleIndex);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Start()
    {
        animator = transform.GetComponent<Animator>();
        isReturn = false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
    }
}
