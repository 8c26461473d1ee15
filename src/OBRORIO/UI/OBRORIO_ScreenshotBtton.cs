/*
 * A screenshot thumbnail button built on OBRORIO_DButton. Awake finds the click and disabled child
 * objects by name and keeps their Image components along with the normal one. A click registers
 * this button as the current selection on the nearest parent thumbnail view, and SetSprite gives
 * all three state images one picture.
 */
using UnityEngine;

using UnityEngine.UI;

using UnityEngine.EventSystems;



namespace OBRORIO.UI

{
    /// <summary>

    /// 截图按钮

    /// </summary>

    public class OBRORIO_ScreenshotBtton : OBRORIO_DButton

    {

        public Image NormalSprite;

        public Image ClickSprite;

        public Image DisableSprite;

        private OBRORIO_UIThumb uiThumb;

        /// <summary>
        /// Found among the parents on first read unless a value was set first; OnClick relies on
        /// one being found.
        /// </summary>
        public OBRORIO_UIThumb UIThumb

        {

            get

            {

                if (uiThumb == null)

                {

                    uiThumb = OBRORIO_Kit.FindParent<OBRORIO_UIThumb>(gameObject);

                }

                return uiThumb;

            }

            set

            {

                uiThumb = value;

            }

        }

        void Awake()

        {

            Click = OBRORIO_Kit.FindChild(gameObject,"MBS_PhotoItem_Click");

            Disabled = OBRORIO_Kit.FindChild(gameObject, "MBS_PhotoItem_Disabled");

            // Normal must already be set here, because its Image is read in the same step as the
            // two children found just above.
            NormalSprite = Normal.GetComponent<Image>();

            ClickSprite = Click.GetComponent<Image>();

            DisableSprite = Disabled.GetComponent<Image>();
        }

        void Update()

        {



        }

        public override void OnClick(PointerEventData eventData)

        {

            base.OnClick(eventData);

            // The base click handling runs first, then this button becomes the parent's current
            // selection.
            UIThumb.CurrentSelect = this;

        }

        /// <summary>

        /// 设置选择和停止被选择的图片

        /// </summary>

        public void SetSprite(Sprite _sprite)

        {

            // With the same sprite in all three images, the button shows the same picture whatever
            // state it is in.
            ClickSprite.sprite = _sprite;

            NormalSprite.sprite = _sprite;

            DisableSprite.sprite = _sprite;

        }

    }
}
