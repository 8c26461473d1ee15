/*
 * Connects code-side Action delegates to UnityEvents bound in the inspector. Start subscribes
 * Click, Enter and Exit to OnClick, OnEnter and OnExit, so invoking a delegate fires the matching
 * UnityEvent.
 */
using UnityEngine;
using UnityEngine.Events;

public class Pvr_Item : MonoBehaviour
{

    //实例化事件
    public System.Action OnClick;
    public System.Action OnEnter;
    public System.Action OnExit;

    //在界面上绑定的事件
    public UnityEvent PointerClick;
    public UnityEvent PointerEnter;
    public UnityEvent PointerExit;

    /// <summary>
    /// Until Start runs, invoking the delegates does not reach the UnityEvents.
    /// </summary>
    void Start()
    {
        OnClick += Click;
        OnEnter += Enter;
        OnExit += Exit;
        
    }
    

    void Update()
    {
        
    }




    public void Click()
    {
        if (PointerClick != null)
        {
            PointerClick.Invoke();
        }
    }
    public void Enter()
    {
        if (PointerEnter != null)
        {
            PointerEnter.Invoke();
        }
    }
    public void Exit()
    {
        if (PointerExit != null)
        {
            PointerExit.Invoke();
        }
    }


}
