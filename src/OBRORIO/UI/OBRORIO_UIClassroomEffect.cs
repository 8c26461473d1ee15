/*
 * Drives a row of star toggles that sets the class rating. The star list is built once from this
 * object's children. Start opens every star and subscribes OnOpenStar and OnCloseStar to each
 * toggle's open and close events. Both handlers rearrange the stars so the open ones run from the
 * first star, then write the run length to the parent OBRORIO_UIClassRegister's StarCount. The
 * IsRefresh flag makes either handler return at once while a rearrangement is under way.
 */
using UnityEngine;
using OBRORIO;
using OBRORIO.Attribute;

namespace OBRORIO.UI
{
    /// <summary>
    /// 课堂评价效果
    /// </summary>

    public class OBRORIO_UIClassroomEffect : MonoBehaviour
    {
        [SerializeField] [OBRORIO_GetSet("UIClassRegister")] private OBRORIO_UIClassRegister uiClassRegister;

        // open stars
        private OBRORIO_Toggle[] stars;

        // refresh
        private bool IsRefresh;

        public OBRORIO_UIClassRegister UIClassRegister
        {
            get
            {
                if (!uiClassRegister)
                {
                    uiClassRegister = OBRORIO_Kit.FindParent<OBRORIO_UIClassRegister>(gameObject);
                }
                return uiClassRegister;
            }
            set
            {
                uiClassRegister = value;
            }
        }

        public OBRORIO_Toggle[] Stars
        {
            get
            {
                if (stars == null)
                {
                    // One slot per child transform, in hierarchy order, so the child order sets
                    // the star order. A child without a OBRORIO_Toggle leaves its slot null.
                    stars = new OBRORIO_Toggle[transform.childCount];

                    for(int i = 0; i < stars.Length; i++)
                    {
                        OBRORIO_Toggle t = transform.GetChild(i).GetComponent<OBRORIO_Toggle>();
                        if (t)
                        {
                            stars[i] = t;
                        }
                    }
                }
                return stars;
            }
            set
            {
                stars = value;
            }
        }

        private void Start()
        {
            for(int i = 0; i < Stars.Length; i++)
            {
                // Every star starts open, so the row is full before any click; StarCount itself is
                // not written here.
                Stars[i].IsOpen = true;
                Stars[i].Event_Open.AddListener(OnOpenStar);
                Stars[i].Event_Close.AddListener(OnCloseStar);
            }
        }

        private void Update()
        {
        }

        /// <summary>
        /// Stars Open
        /// </summary>

        public void OnOpenStar()
        {
            if (IsRefresh)
            {
                return;
            }

            IsRefresh = true;
            // Scans downward for the highest open star and opens every star below it. For example,
            // with five stars where only index 3 was just opened, i=3 is found first, stars 0 to 2
            // are opened and StarCount becomes 4.
            for(int i = Stars.Length - 1; i >= 0 ; i--)
            {
                if (!Stars[i])
                {
                    continue;
                }    

                if (Stars[i].IsOpen)
                {
                    for (int j = 0; j < i; j++)
                    {
                        Stars[j].IsOpen = true;
                    }
                    UIClassRegister.StarCount = i + 1;
                    IsRefresh = false;
                    return;
                }
            }
        }

        /// <summary>
        /// Stars Close
        /// </summary>

        public void OnCloseStar()
        {
            if (IsRefresh)
            {
                return;
            }

            IsRefresh = true;
            bool IsOpened = false;
            // The first closed star i is the one handled. If the star after it is still open, a
            // star inside the run was closed: everything after i is closed and i is reopened. So
            // with five open stars, closing index 2 leaves stars 0 to 2 open and StarCount at 3.
            // Otherwise the closed star ended the run, so closing index 4 of five open stars gives
            // StarCount 4.
            for (int i = 0; i < Stars.Length; i++)
            {
                if (Stars[i].IsOpen)
                {
                    continue;
                }

                if (i + 1 < Stars.Length && Stars[i + 1].IsOpen)
                {
                    IsOpened = true;
                }

                for (int j = i + 1; j < Stars.Length; j++)
                {
                    if (Stars[j].IsOpen)
                    {
                        Stars[j].IsOpen = false;
                    }
                }
                IsRefresh = false;

                if (IsOpened)
                {
                    Stars[i].IsOpen = true;
                    UIClassRegister.StarCount = i + 1;
                }
                else
                {
                    UIClassRegister.StarCount = i;
                }
                return;
            }
        }
    }
}
