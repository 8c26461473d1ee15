/*
 * Sets up one selectable entry in a horizontally scrolling list. Clicking the entry stores its
 * label text as the shared prefab name, hides the items panel and refreshes the notes on the
 * shared script. Dragging the entry scrolls the list content by moving `qiCaiContent`
 * horizontally. `Start` first fits the icon in child slot 1 into a 64×64 box.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TextTongBuShiYanName_S1 : MonoBehaviour, IBeginDragHandler,IEventSystemHandler, IEndDragHandler, IDragHandler
{
    public GameObject GmeCanvasHomeTongBu;
    public _CanvasHomeTongBu_S otherScript;

    private bool isDrag;
    private Vector2 downPos;
    private Vector2 movePos;
    private float startValue;

    // Use this for initialization
    void Start()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(() =>
        {
            OnClick();
        });

        Transform icon = transform.GetChild(1);
        icon.GetComponent<Image>().SetNativeSize();
        float width = icon.GetComponent<RectTransform>().sizeDelta.x;
        float height = icon.GetComponent<RectTransform>().sizeDelta.y;
        // Both factors map the icon's native size onto 64 units, and the smaller one is kept so
        // both sides fit; e.g. a native 128×32 icon gives 0.5 and 2, so it is scaled by 0.5 to
        // 64×16.
        float scaleWidth = 64 / width;
        float scaleHeight = 64 / height;
        float scale = 1;

        if (scaleWidth > scaleHeight)
        {
            scale = scaleHeight;
        }
        else
        {
            scale = scaleWidth;
        }
        // Moves the scaled icon down by half the unused height; with the 128×32 example the scaled
        // height is 16, so y = -0.5 × (64 − 16) = -24.
        icon.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -0.5f * (64 - height * scale), 0);
        icon.GetComponent<RectTransform>().localScale = new Vector3(scale, scale,1);
    }
    public void OnClick()
    {
        // `isDrag` is set by `OnBeginDrag` and cleared by `OnEndDrag`, so a press that turned into
        // a scroll does not also pick the entry.
        if(isDrag)
        {
            return;
        }
        // Child 0 must hold a Text whose string becomes the static `prefabname` that
        // `RefreshNotes` can read.
        _CanvasHomeTongBu_S.prefabname = transform.GetChild(0).GetComponent<Text>().text.ToString();

        otherScript.gmePanelItems.SetActive(false);
        otherScript.RefreshNotes();
    }
    public void OnEnter()
    {
    }
    public void OnEixt()
    {
    }

    private void fun1(float value)
    {
        GetComponent<RectTransform>().localScale = new Vector3(value, value, 1);
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (CameraMain_S.IsChange)
        {
            return;
        }
        // Records the content's x and the press point in viewport-local space, so the drag can be
        // applied as an offset from these.
        startValue = otherScript.qiCaiContent.transform.localPosition.x;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(otherScript.qiCaiViewPort.GetComponent<RectTransform>(), eventData.position, eventData.pressEventCamera, out downPos);
        isDrag = true;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (CameraMain_S.IsChange)
        {
            return;
        }
        RectTransformUtility.ScreenPointToLocalPointInRectangle(otherScript.qiCaiViewPort.GetComponent<RectTransform>(), eventData.position, eventData.pressEventCamera, out movePos);
        // Only x changes. For example, start x 100, press at 20 and pointer now at -30 gives 100 +
        // (-50) = 50; y and z are kept as they are.
        otherScript.qiCaiContent.transform.localPosition = new Vector3(startValue + (movePos.x - downPos.x), otherScript.qiCaiContent.transform.localPosition.y, otherScript.qiCaiContent.transform.localPosition.z);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        isDrag = false;
    }
}
