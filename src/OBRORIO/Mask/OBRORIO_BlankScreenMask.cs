/*
 * Greys out a button on the same GameObject while the blank screen is open and restores it
 * afterwards. Awake finds the Unity Button and the OBRORIO_ButtonBase and, only in Client or
 * Server mode, subscribes to the OBRORIO_CSBase open and close events. The open handler saves the
 * OBRORIO button's state before disabling both buttons, and the close handler reads that saved
 * state back. OnDestroy removes the same subscriptions.
 */
using UnityEngine;
using UnityEngine.UI;
using OBRORIO.NetWork;
using OBRORIO.UI;

namespace OBRORIO.Mask
{
    /// <summary>
    /// 极简Demo--防御光罩
    /// </summary>
    public class OBRORIO_BlankScreenMask : OBRORIO_NoSerialize
    {
        private Button UnityButton;
        private OBRORIO_ButtonBase OBRORIOButton;

        /// <summary>
        /// State of the OBRORIO button saved by the open handler and read back by the close
        /// handler.
        /// </summary>
        ButtonState TempState;

        private void Awake()
        {
            if (UnityButton == null) { UnityButton = GetComponent<Button>(); }
            if (OBRORIOButton == null) { OBRORIOButton = GetComponent<OBRORIO_ButtonBase>(); }

            // PlayerMode subscribes to nothing, so the buttons there are never disabled by the
            // blank screen.
            switch (OBRORIO_Utility.L_UseType)
            {
                case OBRORIO_Utility.UserType.PlayerMode: break;
                case OBRORIO_Utility.UserType.Client:     OBRORIO_CSBase.OnOpen_BlankScreen += OnOpen_BlankScreen; OBRORIO_CSBase.OnClose_BlankScreen += OnClose_BlankScreen; break;
                case OBRORIO_Utility.UserType.Server:     OBRORIO_CSBase.OnOpen_BlankScreen += OnOpen_BlankScreen; OBRORIO_CSBase.OnClose_BlankScreen += OnClose_BlankScreen; break;
            }
        }

        private void OnOpen_BlankScreen()
        {
            // The state is saved before Interactable is set to false, so the close handler sees
            // what the button was before the screen opened.
            if (OBRORIOButton) { TempState = OBRORIOButton.CurrentState; OBRORIOButton.Interactable = false; }
            if (UnityButton) { UnityButton.interactable = false; }
        } 

        private void OnClose_BlankScreen()
        {
            // A button that was already Disabled stays non-interactable; any other saved state is
            // re-enabled and written back as CurrentState.
            if (OBRORIOButton) { if (TempState == ButtonState.Disabled) { OBRORIOButton.Interactable = false; } else { OBRORIOButton.Interactable = true; OBRORIOButton.CurrentState = TempState; } }
            // The Unity button is set interactable on close whatever it was before the screen
            // opened.
            if (UnityButton) { UnityButton.interactable = true; }
        }

        private void OnDestroy()
        {
            // The same mode check as Awake removes exactly the handlers Awake added, so the static
            // events stop calling into a destroyed object.
            switch (OBRORIO_Utility.L_UseType)
            {
                case OBRORIO_Utility.UserType.PlayerMode: break;
                case OBRORIO_Utility.UserType.Client: OBRORIO_CSBase.OnOpen_BlankScreen  -= OnOpen_BlankScreen; OBRORIO_CSBase.OnClose_BlankScreen -= OnClose_BlankScreen; break;
                case OBRORIO_Utility.UserType.Server: OBRORIO_CSBase.OnOpen_BlankScreen  -= OnOpen_BlankScreen; OBRORIO_CSBase.OnClose_BlankScreen -= OnClose_BlankScreen; break;
            }

        }
    }
}
