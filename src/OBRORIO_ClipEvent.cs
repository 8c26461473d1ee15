/*
 * Raises per-state events from the inherited hooks. Each hook matches the incoming
 * AnimatorStateInfo against the entries of Clip_Event by short name hash and invokes that entry's
 * events. Entering a matched state invokes ClipEnter and starts a coroutine that invokes ClipEnd
 * once the state's length has passed. CurrentStateInfo keeps the state given to the last
 * OnClipEnter call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using OBRORIO;
using UnityEngine;
using UnityEngine.Events;
[AddComponentMenu("OBRORIO/Action/OBRORIO_ClipEvent")]
public class OBRORIO_ClipEvent : OBRORIO_ClipBase
{
    public OBRORIO_Clip[] Clip_Event;
    public AnimatorStateInfo CurrentStateInfo;
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
        
        if (Ator == null)
            Ator = GetComponent<Animator>();

        CurrentStateInfo = new AnimatorStateInfo();
    }
    // Update is called once per frame
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {

    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private int CheckClip(AnimatorStateInfo _stateInFo)
    {
        for (int i = 0; i < Clip_Event.Length; i++)
        {
            // The first entry with a matching name wins. Its StateInfo is overwritten so ClipEnd
            // reads the length of the state just entered.
            if (ToHash(Clip_Event[i].StateName) == _stateInFo.shortNameHash)
            {
                Clip_Event[i].StateInfo = _stateInFo;
                return i;
            }
        }
        // -1 means no entry is configured for this state, and every hook then skips its events.
        return -1;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnClipEnter(AnimatorStateInfo _stateInFo)
    {
        // Recorded before matching, so it also changes for states that have no entry.
        CurrentStateInfo = _stateInFo;
        int _index = CheckClip(_stateInFo);
        if (_index != -1)
        {
            Clip_Event[_index].ClipEnter.Invoke();
            StartCoroutine(ClipEnd(_index));
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    IEnumerator ClipEnd(int _ClipEventIndex)
    {
        // The length is read when the coroutine starts. WaitForSeconds counts scaled time, and
        // ClipEnd fires after the wait whether or not the state was left in the meantime.
        yield return new WaitForSeconds(Clip_Event[_ClipEventIndex].StateInfo.length);
        Clip_Event[_ClipEventIndex].ClipEnd.Invoke();
    }





    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnAlipUpdate(AnimatorStateInfo _stateInFo)
    {
        int _index = CheckClip(_stateInFo);
        if (_index != -1)
        {
            Clip_Event[_index].ClipOnUpdate.Invoke();
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnAlipExit(AnimatorStateInfo _stateInFo)

    {

        int _index = CheckClip(_stateInFo);
        if (_index != -1)
        {
            Clip_Event[_index].ClipExit.Invoke();
        }
    }
}
