/*
 * While a monitor session is open, this turns off raycasting and interaction on the Image, Button
 * and OBRORIO_ButtonBase on this object. It turns them back on when the session closes. Awake
 * caches whichever of the three components exist and hooks the static open and close events.
 * OnMonitorEnter saves each current flag into its bool field before clearing it, and OnMonitorExit
 * writes those bools back, so the two are expected to alternate.
 */
using OBRORIO;
using OBRORIO.UI;
using UnityEngine;
using UnityEngine.UI;
using NetWork = OBRORIO.NetWork;

public class OBRORIO_MonitorMask : OBRORIO_NoSerialize
{
    Image targetImage;
    Button UnityButton;
    OBRORIO_ButtonBase OBRORIOButton;
    bool targetImage_Value;
    bool UnityButton_Value;
    bool OBRORIOButton_Value;
    void Awake()
    {
        if (targetImage == null)
        {
            targetImage = GetComponent<Image>();
        }
        if (UnityButton == null)
        {
            UnityButton = GetComponent<Button>();
        }
        if (OBRORIOButton == null)
        {
            OBRORIOButton = GetComponent<OBRORIO_ButtonBase>();
        }
        // Client and Server subscribe the same way. Any other use type subscribes nothing, so the
        // targets are then never changed.
        switch (OBRORIO_Utility.L_UseType)
        {
            case OBRORIO_Utility.UserType.Client:
                NetWork.OBRORIO_CSBase.OnOpen_Monitor += OnMonitorEnter;
                NetWork.OBRORIO_CSBase.OnClose_Monitor += OnMonitorExit;
                break;
            case OBRORIO_Utility.UserType.Server:
                NetWork.OBRORIO_CSBase.OnOpen_Monitor += OnMonitorEnter;
                NetWork.OBRORIO_CSBase.OnClose_Monitor += OnMonitorExit;
                break;
            default:
                break;
        }
    }
    void OnMonitorEnter()
    {
        // Unity's bool conversion skips components that were not found or have been destroyed.
        if (targetImage)
        {
            targetImage_Value = targetImage.raycastTarget;
            targetImage.raycastTarget = false;
        }
        if (UnityButton)
        {
            UnityButton_Value = UnityButton.interactable;
            UnityButton.interactable = false;
        }
        if (OBRORIOButton)
        {
            OBRORIOButton_Value = OBRORIOButton.Interactable;
            OBRORIOButton.Interactable = false;
        }
    }
    /// <summary>
    /// This restores from the bools captured by the latest OnMonitorEnter. Before any enter, they
    /// hold false.
    /// </summary>
    void OnMonitorExit()
    {
        if (targetImage)
        {
            targetImage.raycastTarget = targetImage_Value;
        }
        if (UnityButton)
        {
            UnityButton.interactable = UnityButton_Value;
        }
        if (OBRORIOButton)
        {
            OBRORIOButton.Interactable = OBRORIOButton_Value;
        }
    }
    void OnDestroy()
    {
        // This mirrors Awake. The events are static, so without unsubscribing, a destroyed object
        // would still receive calls.
        switch (OBRORIO_Utility.L_UseType)
        {
            case OBRORIO_Utility.UserType.Client:
                NetWork.OBRORIO_CSBase.OnOpen_Monitor -= OnMonitorEnter;
                NetWork.OBRORIO_CSBase.OnClose_Monitor -= OnMonitorExit;
                break;
            case OBRORIO_Utility.UserType.Server:
                NetWork.OBRORIO_CSBase.OnOpen_Monitor -= OnMonitorEnter;
                NetWork.OBRORIO_CSBase.OnClose_Monitor -= OnMonitorExit;
                break;
            default:
                break;
        }
    }
}
