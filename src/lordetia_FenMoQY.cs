/*
 * Start enables the Animator and runs a coroutine that waits for the end of the frame, jumps to a
 * named state at time 0, evaluates it once and disables the Animator, leaving the object frozen in
 * that pose. FenMoQY ends playback on the _CanvasMain_S found by name: it clears isMove, sets
 * isFinsh, shows the play sprite, freezes the Animator and resets rule colours. The other private
 * methods switch objects on, mark one rule, or reload the label's texture from Resources by its
 * material name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Runtime.CompilerServices;
using static vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il;

public class lordetia_FenMoQY : MonoBehaviour
{
    private Animator animator;
    _CanvasMain_S canvasMain;
    public GameObject yaofen; // yaofen
    public GameObject yaofenSG;
    public GameObject biaoqian;

    [MethodImpl(MethodImplOptions.NoInlining)]
    
    private void FenMoQY()
    {
        // The canvas is looked up by name on every call rather than cached.
        canvasMain = GameObject.Find(KX0HrYNeb(6438)).GetComponent<_CanvasMain_S>();
        canvasMain.isMove = false;
        canvasMain.isFinsh = true;
        canvasMain.playAndPauseImage.sprite = canvasMain.play;


        // This freezes the object in its current pose, in the same way DelayTime ends.
        animator.enabled = false;
        lordetia_RulesSetting.instance.OnRefushColor();

    }

    [MethodImpl(MethodImplOptions.NoInlining)]

    
    private void YaoFenOn()
    {
        yaofen.SetActive(true);
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]

    
    private void YaoFenOff()
    {
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]

    
    private void YaoFenSGOn()
    {
        yaofenSG.SetActive(true);
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]

    
    private void YaoFenSGOff()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]

    
    private void ReturnNum(int ruleIndex)
    {
        // Resets every rule colour first, so only rule ruleIndex ends up marked.
        lordetia_RulesSetting.instance.OnRefushColor();
        lordetia_RulesSetting.instance.OnChangeColor(ruleIndex);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]

    
    private void Start()
    {
        animator = transform.GetComponent<Animator>();
        animator.enabled = true;

        StartCoroutine(DelayTime());
    }


    [MethodImpl(MethodImplOptions.NoInlining)]

    
    void Update()
    {
      
    }

    [MethodImpl(MethodImplOptions.NoInlining)]

    
    IEnumerator DelayTime()
    {
        // Waiting until the end of the frame lets the first frame finish before the Animator is
        // posed and stopped.
        yield return new WaitForEndOfFrame();
        animator.Play(KX0HrYNeb(6830), 0, 0f);
        // Update(0f) applies the state sampled at time 0 right away, so the pose holds even though
        // the next line disables the Animator.
        animator.Update(0f);
        animator.enabled = false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]

    
    void OnChangeBiaoPian()
    {
        // Reading .material gives this renderer its own material instance, so changing the texture
        // affects only this label.
        Material thismaterial = biaoqian.transform.GetComponent<MeshRenderer>().material;

        string trb;
        trb = "";


        // If the name lacks the marker, the whole name is appended to the prefix. If the marker is
        // present, the name is cut one character before it; for example, a marker at index 8 gives
        // Substring(0, 7).
        if (thismaterial.name.IndexOf(KX0HrYNeb(6788)) == -1)
        {
            trb = KX0HrYNeb(6812) + thismaterial.name;
        }


        else
        {
            trb = KX0HrYNeb(6812) + thismaterial.name.Substring(0, thismaterial.name.IndexOf(KX0HrYNeb(6788)) - 1);

        }
        // Resources.Load yields null for a missing path, and the cast yields null for a
        // non-Texture asset, so mainTexture can end up null.
        thismaterial.mainTexture = Resources.Load(trb) as Texture;
    }
}
