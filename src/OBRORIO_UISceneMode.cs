/*
 * Drives the scene-mode buttons of a scene menu. OnLevelWasLoaded runs InitButton, which looks up
 * a child by the active scene's name, wires its Freedom, Guidance and Click buttons to handlers
 * that set the mode on the menu's UIManager ServerInfo, and highlights the button for the global
 * OBRORIO_Utility.L_SceneMode. OnLoadScene, given a target scene name, unhooks those listeners and
 * lets each child OBRORIO_ReSceneMode reset the global mode. OnChangeSceneMode schedules a
 * highlight refresh slightly later and switches off ServerInfo.IsMonitor.
 */
using OBRORIO;
using OBRORIO.Attribute;
using OBRORIO.UI;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
/// <summary>
/// 场景模式UI
/// </summary>
public class OBRORIO_UISceneMode : MonoBehaviour
{
    /// <summary>
    /// Serialized references that InitButton overwrites whenever a scene child is found;
    /// DestroyButtonAction unhooks whatever they point at when it runs.
    /// </summary>
    public OBRORIO_Button Freedom;
    public OBRORIO_Button Guidance;
    public OBRORIO_Button Click;

    private OBRORIO_UIMenu_Scene uiMenu_Scene = null;
    /// <summary>
    /// Found on first access by searching this object's parents with OBRORIO_Kit.FindParent, then
    /// cached; while the search yields null, every access searches again.
    /// </summary>
    public OBRORIO_UIMenu_Scene UIMenu_Scene
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            if(uiMenu_Scene ==  null)
            {
                uiMenu_Scene = OBRORIO_Kit.FindParent<OBRORIO_UIMenu_Scene>(this.gameObject);
            }
            return uiMenu_Scene;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            uiMenu_Scene = value;
        }
    }

    #region ReSceneMode
    [OBRORIO_GetSet("allReSceneMode")]
    [SerializeField]
    private List<OBRORIO_ReSceneMode> _allReSceneMode;
    /// <summary>
    /// Rebuilt whenever the cached count differs from the child count. If any child lacks
    /// OBRORIO_ReSceneMode, the counts never match and the list is rebuilt on every access.
    /// </summary>
    public List<OBRORIO_ReSceneMode> allReSceneMode
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            if (_allReSceneMode == null|| _allReSceneMode.Count != this.transform.childCount)
            {
                _allReSceneMode = new List<OBRORIO_ReSceneMode>();
                // Only direct children are scanned, in hierarchy order, and only those carrying
                // OBRORIO_ReSceneMode are kept.
                for (int i = 0; i < this.transform.childCount; i++)
                {
                    Transform _child = this.transform.GetChild(i);
                    if (_child)
                    {
                        OBRORIO_ReSceneMode _sceneMode = _child.GetComponent<OBRORIO_ReSceneMode>();
                        if(_sceneMode)
                        {
                            _allReSceneMode.Add(_sceneMode);
                        }
                    }
                }
            }

            return _allReSceneMode;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _allReSceneMode = value;
        }
    }
    #endregion

    [MethodImpl(MethodImplOptions.NoInlining)]

    public void OnLevelWasLoaded()
    {
        InitButton();
    }



    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnLoadScene(string _loadTargetSceneName)
    {
        // Listeners are removed while the fields still point at the buttons InitButton wired; once
        // a later InitButton reassigns the fields, those old buttons could no longer be reached to
        // unhook.
        DestroyButtonAction();
        InvokAllReSceneMode(_loadTargetSceneName);


    }

    /// <summary>
    /// Returns the child named after the active scene, or null when OBRORIO_Kit.CheckScene fails.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    GameObject FindSceneMode()
    {
        string _str = ""; 
        UnityEngine.SceneManagement.SceneManager.GetActiveScene();
        if (OBRORIO_Kit.CheckScene())
        {
            _str = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
            return OBRORIO_Kit.FindChild(this.gameObject, _str);
        }
        else
        {
            return null;
        }
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    private void InitButton()
    {
        GameObject _go = FindSceneMode();

        // If no scene child is found, the three fields keep their previous values, get no new
        // listeners, and UpdateModeUI still runs on them.
        if (_go )
        {

            Freedom = OBRORIO_Kit.FindChild<OBRORIO_Button>(_go, OBRORIO_Path.UI_SceneMode_Freedom);
            Guidance = OBRORIO_Kit.FindChild<OBRORIO_Button>(_go, OBRORIO_Path.UI_SceneMode_Guidance);
            Click = OBRORIO_Kit.FindChild<OBRORIO_Button>(_go, OBRORIO_Path.UI_SceneMode_Click);

            // A button that FindChild does not yield leaves its field null and gets no listener;
            // UpdateModeUI then skips it too.
            if (Freedom )
            {
                Freedom.Event_Click.AddListener(OnFreedom);
            }
            if (Guidance)
            {
                Guidance.Event_Click.AddListener(OnGuidance);
            }
            if(Click)
            {
                Click.Event_Click.AddListener(OnClick);
            }
        }

        UpdateModeUI();
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    private void DestroyButtonAction()
    {

        if (Freedom)
        {
            Freedom.Event_Click.RemoveListener(OnFreedom);
        }
        if (Guidance)
        {
            Guidance.Event_Click.RemoveListener(OnGuidance);
        }
        if (Click)
        {
            Click.Event_Click.RemoveListener(OnClick);
        }
    }



    [MethodImpl(MethodImplOptions.NoInlining)]
    private void InvokAllReSceneMode(string _loadTargetSceneName)
    {
        // Each child writes OBRORIO_Utility.L_SceneMode only when its transform name equals the
        // target; if several children match, the last one in child order decides the mode.
        foreach (var item in allReSceneMode)
        {
            item.LoadScene(_loadTargetSceneName);
        }
    }

    /// <summary>
    /// These handlers write the mode to ServerInfo and not to OBRORIO_Utility.L_SceneMode, which
    /// UpdateModeUI reads.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnFreedom()
    {
        UIMenu_Scene.UIManager.ServerInfo.CurrentSceneMode = SceneMode.Freedom;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnGuidance()
    {
        UIMenu_Scene.UIManager.ServerInfo.CurrentSceneMode = SceneMode.Guidance;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnClick()
    {
        UIMenu_Scene.UIManager.ServerInfo.CurrentSceneMode = SceneMode.Click;
    }



    /// <summary>
    /// Only the button for the current mode is set to ButtonState.Click, and only when its state
    /// differs, so its setter is not called again; the other two buttons are left as they are, and
    /// a mode matching no case changes nothing.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateModeUI()
    {
        switch (OBRORIO_Utility.L_SceneMode)
        {
            case SceneMode.Freedom:
                if (Freedom)
                {
                    if(Freedom.CurrentState != ButtonState.Click)
                    {
                        Freedom.CurrentState = ButtonState.Click;
                    }
                }
                break;
            case SceneMode.Guidance:
                if (Guidance)
                {
                    if (Guidance.CurrentState != ButtonState.Click)
                    {
                        Guidance.CurrentState = ButtonState.Click;
                    }
                }
                break;
            case SceneMode.Click:
                if (Click)
                {
                    if (Click.CurrentState != ButtonState.Click)
                    {
                        Click.CurrentState = ButtonState.Click;
                    }
                }
                break;
        }
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnChangeSceneMode(SceneMode _sceneMode)
    {
        // Invoke looks UpdateModeUI up by name, which nameof keeps in step with renames, and calls
        // it after the last frame's unscaled duration, about 0.016 s at 60 fps, rather than at
        // once.
        base.Invoke(nameof(UpdateModeUI), Time.unscaledDeltaTime);

        // Each call switches monitoring off on the shared server state, whatever mode was chosen.
        OBRORIO_Server.ServerInfo.IsMonitor = false;
    }
}
