/*
 * Drives an Animator for subclasses that react to animation states. Awake finds the Animator when
 * none is assigned, and the PlayClip overloads and PauseClip start states or freeze and resume
 * playback through the Animator speed. The three virtual hooks do nothing here and are meant to be
 * overridden. The remaining helpers wrap hashing, bool parameters and loop counting.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class OBRORIO_ClipBase : MonoBehaviour
{
    public Animator Ator;
    /// <summary>
    /// Holds the animator speed saved by PauseClip; it is 1, the Animator default, until PauseClip
    /// has run once.
    /// </summary>
    private float speed = 1f;
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()
    {
        
        // Only looks on the same GameObject, and only when the inspector left Ator empty, so an
        // assigned Animator is kept.
        if (Ator == null)
            Ator = GetComponent<Animator>();

    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {

    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void OnClipEnter(AnimatorStateInfo _stateInFo)
    {

    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void OnAlipUpdate(AnimatorStateInfo _stateInFo)
    {

    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void OnAlipExit(AnimatorStateInfo _stateInFo)
    {

    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void PlayClip(string _StateName, int _layer, float _normalTime)
    {
        if (Ator)
        {
            // Leaves speed alone, so after PauseClip the new state is set but stays frozen until
            // another PlayClip overload restores the speed.
            Ator.Play(_StateName, _layer, _normalTime);
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void PlayClip()
    {
        if (Ator)
        {
            // Resumes with the speed saved by the last PauseClip, or 1 if PauseClip has never run.
            Ator.speed = speed;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void PlayClip(string _StateName)
    {
        if (Ator)
        {
            Ator.speed = speed;
            Ator.Play(_StateName);
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void PauseClip()
    {
        if (Ator)
        {
            // Pausing twice in a row keeps the speed saved by the first pause.
            if (Ator.speed != 0)
                speed = Ator.speed;
            // A speed of 0 freezes the Animator without leaving the current state.
            Ator.speed = 0;
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public int ToHash(string _name)
    {
        // Gives the same value as AnimatorStateInfo.shortNameHash for a state name, which
        // OBRORIO_ClipEvent uses to match states.
        return Animator.StringToHash(_name);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OpenBool(string _boolName)
    {
        Ator.SetBool(_boolName, true);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CloseBool(string _boolName)
    {
        Ator.SetBool(_boolName, false);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetCurrentPlayCount(AnimatorStateInfo _info, string _StateName)
    {
        // The integer part of normalizedTime counts finished loops: 2.4 gives 2. Any other state
        // gives 0.
        if (_info.IsName(_StateName))
            return (int)(_info.normalizedTime);

        else
            return 0;
    }
}
