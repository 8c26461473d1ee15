/*
 * Controls a hint panel that holds a confirm child object, found by path under the panel the first
 * time it is needed. ShowMBSConfirmUI first hides that child through Refresh, then shows the panel
 * and then the child.
 */
using UnityEngine;

using UnityEngine.UI;



using OBRORIO.Attribute;



namespace OBRORIO.UI

{
    /// <summary>

    /// 面板提示类

    /// </summary>

    public class OBRORIO_Hint : OBRORIO_UIPanel

    {

        private GameObject m_RMSConfirm;

        public GameObject RMSConfirm

        {

            get

            {

                // Unity's bool test is false both for null and for a destroyed object, so a
                // destroyed child gets looked up again by path.
                if (!m_RMSConfirm)

                {

                    m_RMSConfirm = OBRORIO_Kit.FindChild(gameObject, OBRORIO_Path.UI_Hint_Confirm);

                }

                return m_RMSConfirm;

            }

        }

        /// <summary>

        /// 显示组织产品UI

        /// </summary>

        public void ShowMBSConfirmUI()

        {

            // Hiding first means the confirm object is only made visible after the panel itself is
            // active.
            Refresh();

            gameObject.SetActive(true);

            if (RMSConfirm)

            {

                RMSConfirm.SetActive(true);

            }

        }

        public void Refresh()

        {

            if (RMSConfirm)

            {

                RMSConfirm.SetActive(false);

            }

        }

    }

}
