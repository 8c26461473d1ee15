/*
 * Drives the photo screen's save/cancel panel, timed save reminder, disabled-button overlay, page
 * counter and loading image. Each control is looked up under this object on first use of its
 * property, then cached in its field. ShowSaveCancel shows the panel with the overlay.
 * ShowSaveReminder swaps the panel for a message that a coroutine later hides, together with the
 * overlay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

namespace OBRORIO.UI
{
    public class OBRORIO_UIPhotoButtons : MonoBehaviour
    {
        GameObject ui_SaveCancel;
        Text ui_SaveReminderInfo;
        GameObject ui_SaveReminder;
        GameObject ui_DisabledBtn;
        Text ui_ImageReminder;
        Image ui_LoadIAnimaton;

        public GameObject UI_SaveCancel { get {
                if (ui_SaveCancel == null)
                    ui_SaveCancel = gameObject.FindChild(OBRORIO_Path.UI_Photo_Buttons_SaveCancel);

                return ui_SaveCancel;
            } }

        /// <summary>
        /// Searches inside the reminder object, not this one, so it resolves UI_SaveReminder first.
        /// </summary>
        public Text UI_SaveReminderInfo { get {
                if (ui_SaveReminderInfo==null)
                    ui_SaveReminderInfo = UI_SaveReminder.FindChild<Text>("Info");

                return ui_SaveReminderInfo;
            } }
        public GameObject UI_SaveReminder
        {
            get
            {
                if (ui_SaveReminder == null)
                    ui_SaveReminder = gameObject.FindChild(OBRORIO_Path.UI_Photo_Buttons_SaveReminder);

                return ui_SaveReminder;
            }
        }

        public GameObject UI_DisabledBtn
        {
            get
            {
                if (ui_DisabledBtn == null)
                    ui_DisabledBtn = gameObject.FindChild(OBRORIO_Path.UI_Photo_Buttons_DisabledBtn);

                return ui_DisabledBtn;
            }
        }
        public Text UI_ImageReminder
        {
            get
            {
                if (ui_ImageReminder == null)
                    ui_ImageReminder = gameObject.FindChild<Text>(OBRORIO_Path.UI_Photo_Buttons_ImageReminder);

                return ui_ImageReminder;
            }
        }
        public Image UI_LoadIAnimaton
        {
            get
            {
                if (ui_LoadIAnimaton == null)
                    ui_LoadIAnimaton = gameObject.FindChild<Image>(OBRORIO_Path.UI_Photo_LoadIAnimaton);

                return ui_LoadIAnimaton;
            }
        }
        /// <summary>
        /// Seconds the reminder stays up, counted in unscaled time, so a time scale of zero does
        /// not hold it open.
        /// </summary>
        public float WaitTimeCloseReminder = 2;
        float timer;
        private void OnEnable()
        {
            // Hides all three panels on every enable, which also triggers the lookup of any
            // control not yet cached.
            CloseButtons();
        }

        public void ShowSaveReminder(string _info)
        {

            UI_SaveCancel.SetActive(false);
            UI_SaveReminderInfo.text = _info;
         // The coroutine belongs to this component, so disabling the object stops it early; the
         // next OnEnable then hides the reminder.
         StartCoroutine(CloseSaveReminder());
        }
        IEnumerator CloseSaveReminder()
        {
            UI_SaveReminder.SetActive(true);
            timer = 0;
            while (true)
            {
                // With the default of 2, the loop ends on the first frame where the summed real
                // frame times reach 2 seconds.
                timer += Time.unscaledDeltaTime;
                if (timer>= WaitTimeCloseReminder)
                    break;
                yield return new WaitForEndOfFrame();
            }
            UI_SaveReminder.SetActive(false);
            // Also clears the overlay turned on by ShowSaveCancel.
            UI_DisabledBtn.SetActive(false);
        }
        public void ShowSaveCancel()
        {
            UI_SaveCancel.SetActive(true);
            UI_SaveReminder.SetActive(false);
            UI_DisabledBtn.SetActive(true);
        }
        public void CloseButtons()
        {
            UI_SaveCancel.SetActive(false);
            UI_SaveReminder.SetActive(false);
            UI_DisabledBtn.SetActive(false);
        }
        public void UpdataCurret(int _current, int _count)
        {
            // For example, 3 and 10 give "3/10".
            UI_ImageReminder.text = _current + "/" + _count;
        }
        public void ActiveLoadImageAnimaton(bool _active,Sprite _thumb)
        {
            // The sprite is set even when hiding.
            UI_LoadIAnimaton.sprite = _thumb;
            UI_LoadIAnimaton.gameObject.SetActive(_active);
        }
    }
}
