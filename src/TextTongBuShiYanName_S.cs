/*
 * Turns a list entry into a lab launcher whose look and clickability come from the demo flag found
 * by matching this GameObject's name against the lab name table in Start. Pointer enter and exit
 * highlight only enabled entries. Dragging on an entry scrolls the text or picture content held by
 * otherScript, picked by _CanvasHomeTongBu_S._style. A click counts only when no drag is active
 * and the pointer is on the object it was pressed on; it then records the lab name and hands off
 * to otherScript.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A list entry whose enable state comes from Garvetec_Chu_Labs.isDemo, matched by this GameObject's
/// name. _style 1 is a text list, and _style 0 uses icons.
/// </summary>
public class TextTongBuShiYanName_S : MonoBehaviour, IBeginDragHandler, IEventSystemHandler, IEndDragHandler, IDragHandler, IPointerDownHandler, IPointerClickHandler
{
    public GameObject GmeCanvasHomeTongBu;
    public _CanvasHomeTongBu_S otherScript;

    /// <summary>
    /// Stays false when no table entry matches this name, so such an entry never highlights or
    /// launches, yet it keeps its raycast target and default colors.
    /// </summary>
    private bool isLabEnable;

    private bool isDrag;

    /// <summary>
    /// Both are local points in the viewport rect, so their y difference is the scroll distance in
    /// content units.
    /// </summary>
    private Vector2 downPos, movePos;

    /// <summary>
    /// Content y at drag start, used as the base for every OnDrag update.
    /// </summary>
    private float startValue;

    private bool canLoadScene;

    /// <summary>
    /// Object under the pointer at press, compared with the one under the pointer at click.
    /// </summary>
    private GameObject downGameObj;

    private void Start()
    {
        isLabEnable = false;

        if (_CanvasHomeTongBu_S._style == 1)
        {
            for (int i = 0; i < Garvetec_Chu_Labs.labCount; i += 1)
            {
                if (base.name == Garvetec_Chu_Labs.strUnityNO[i])
                {
                    // After the first match the method returns, so a duplicate name later in the
                    // table is never read.
                    isLabEnable = Garvetec_Chu_Labs.isDemo[i];

                    if (isLabEnable)
                    {
                        Lab3D.GetChildGameObjectStartsWith(base.gameObject, "名称文本")
                            .GetComponent<Text>().color = new Color(0.5803922f, 0.5803922f, 0.5803922f);
                        return;
                    }

                    Lab3D.GetChildGameObjectStartsWith(base.gameObject, "名称文本")
                        .GetComponent<Text>().color = new Color(0.3137255f, 0.3137255f, 0.3137255f);
                    // Turning off the raycast target stops this image from taking pointer events,
                    // which keeps a disabled lab from being highlighted or clicked through it.
                    base.transform.GetComponent<Image>().raycastTarget = false;
                    return;
                }
            }

            return;
        }

        if (_CanvasHomeTongBu_S._style == 0)
        {
            for (int j = 0; j < Garvetec_Chu_Labs.labCount; j += 1)
            {
                if (base.name == Garvetec_Chu_Labs.strUnityNO[j])
                {
                    isLabEnable = Garvetec_Chu_Labs.isDemo[j];

                    if (isLabEnable)
                    {
                        // Enabled icon entries keep their authored look.
                        return;
                    }

                    GameObject gmeIcon = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "图标");
                    Image iconImage = gmeIcon.GetComponent<Image>();
                    if (iconImage != null)
                    {
                        // Resources.Load returns null when the path is missing, and overrideSprite
                        // then falls back to the normal sprite.
                        iconImage.overrideSprite = Resources.Load("3D实验室/图标/off_闪电_06", typeof(Sprite)) as Sprite;
                        iconImage.color = new Color(1f, 1f, 1f, 1f);
                    }
                    RawImage iconRawImage = gmeIcon.GetComponent<RawImage>();
                    if (iconRawImage != null)
                    {
                        iconRawImage.color = new Color(0.6f, 0.6f, 0.6f);
                    }
                    Lab3D.GetChildGameObjectStartsWith(base.gameObject, "名称文本")
                        .GetComponent<Text>().color = new Color(0.6f, 0.6f, 0.6f);
                    base.gameObject.GetComponent<Image>().raycastTarget = false;
                    return;
                }
            }
        }
    }

    private void Update()
    {
    }

    public void OnEnter()
    {
        // Set whether or not the lab is enabled; the click handler still checks isLabEnable on its
        // own.
        canLoadScene = true;

        if (isLabEnable)
        {
            if (_CanvasHomeTongBu_S._style == 1)
            {
                Lab3D.GetChildGameObjectStartsWith(base.gameObject, "名称文本").GetComponent<Text>().color =
                    Lab3D.colorOrange;
                return;
            }

            if (_CanvasHomeTongBu_S._style == 0)
            {
                base.gameObject.transform.localScale = new Vector3(1.05f, 1.05f, 1.05f);
                // Style 0 needs an Outline component on this object, since GetComponent has no
                // null check here.
                transform.GetComponent<Outline>().enabled = true;
            }
        }
    }

    public void OnExit()
    {
        if (isLabEnable)
        {
            if (_CanvasHomeTongBu_S._style == 1)
            {
                Lab3D.GetChildGameObjectStartsWith(base.gameObject, "名称文本").GetComponent<Text>().color =
                    new Color(0.5803922f, 0.5803922f, 0.5803922f);
                return;
            }

            if (_CanvasHomeTongBu_S._style == 0)
            {
                base.gameObject.transform.localScale = Vector3.one;
                transform.GetComponent<Outline>().enabled = false;
            }
        }
    }

    public void OnClick()
    {
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Skips the drag while CameraMain_S.IsChange is true; isDrag is then left unchanged.
        if (CameraMain_S.IsChange)
        {
            return;
        }

        if (_CanvasHomeTongBu_S._style == 1)
        {
            RectTransformUtility.ScreenPointToLocalPointInRectangle(otherScript.gmeViewPort.GetComponent<RectTransform>(),
                eventData.position, eventData.pressEventCamera, out downPos);
            startValue = otherScript.gmeContentItems.transform.localPosition.y;
        }
        else
        {
            RectTransformUtility.ScreenPointToLocalPointInRectangle(otherScript.gmeViewPort_Pic.GetComponent<RectTransform>(),
                eventData.position, eventData.pressEventCamera, out downPos);
            startValue = otherScript.gmeContentItems_Pic.transform.localPosition.y;
        }

        isDrag = true;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (CameraMain_S.IsChange)
        {
            return;
        }

        if (_CanvasHomeTongBu_S._style == 1)
        {
            RectTransformUtility.ScreenPointToLocalPointInRectangle(otherScript.gmeViewPort.GetComponent<RectTransform>(),
                eventData.position, eventData.pressEventCamera, out movePos);
            // Only y moves. Example: startValue 100, downPos.y -50 and movePos.y 30 give 100 + 80
            // = 180.
            otherScript.gmeContentItems.transform.localPosition = new Vector3(otherScript.gmeContentItems.transform.localPosition.x,
                startValue + (movePos.y - downPos.y), otherScript.gmeContentItems.transform.localPosition.z);
        }
        else
        {
            RectTransformUtility.ScreenPointToLocalPointInRectangle(
                otherScript.gmeViewPort_Pic.GetComponent<RectTransform>(), eventData.position,
                eventData.pressEventCamera, out movePos);
            otherScript.gmeContentItems_Pic.transform.localPosition = new Vector3(otherScript.gmeContentItems_Pic.transform.localPosition.x,
                startValue + (movePos.y - downPos.y), otherScript.gmeContentItems_Pic.transform.localPosition.z);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        isDrag = false;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        downGameObj = eventData.pointerCurrentRaycast.gameObject;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Requiring the same object under the pointer at press and at click rejects a press that
        // slides off onto another element before release.
        if (isLabEnable && !isDrag && canLoadScene && downGameObj == eventData.pointerCurrentRaycast.gameObject)
        {
            // The name is stored before either branch runs, so the calls below come after the
            // selection is recorded.
            Garvetec_Chu_Labs.currentScene = base.gameObject.name;
            if (_CanvasHomeTongBu_S._style != 1)
            {
                otherScript.OnButtonRunDown();
            }
            else
            {
                otherScript.gmePanelItems.SetActive(false);
                otherScript.RefreshNotes();
                // Both arrow buttons become interactable once the text list panel closes.
                otherScript.gmeArrowRight.GetComponent<Button>().interactable = true;
                otherScript.gmeArrowLeft.GetComponent<Button>().interactable = true;
            }
        }

        // Set on every click, whether or not the click launched anything.
        canLoadScene = true;
    }
}
