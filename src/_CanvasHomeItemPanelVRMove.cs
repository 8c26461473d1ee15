/*
 * Lets a drag on this panel scroll the other script's content list vertically while
 * CameraMain_S.IsChange is true. Update turns the image's raycast target on and off with that
 * flag. OnBeginDrag records the pointer and the content's height, and OnDrag then offsets the
 * content by the pointer's vertical movement.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.UI;

public class _CanvasHomeItemPanelVRMove : MonoBehaviour, IBeginDragHandler, IEventSystemHandler, IEndDragHandler, IDragHandler
{
	private bool isDrag;

	/// <summary>
	/// Set when Lab3D reports mouse-up and cleared when a drag begins, so each new drag needs a
	/// release seen by Update first.
	/// </summary>
	private bool isVRUp;

	private Vector2 downPos;

	private Vector2 movePos;

	private float startValue;

	public GameObject GmeCanvasHomeTongBu;

	public _CanvasHomeTongBu_S otherScript;

	private void Start()
	{
	}

	private void Update()
	{
		if (Lab3D.mouseState == MouseState.UP)
		{
			isVRUp = true;
		}
		GetComponent<Image>().raycastTarget = CameraMain_S.IsChange;
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		if (!CameraMain_S.IsChange)
		{
			return;
		}
		if (!isVRUp)
		{
			return;
		}
		// Pointer positions are taken in the local space of the viewport's fourth ancestor, so
		// downPos and movePos share one frame.
		RectTransformUtility.ScreenPointToLocalPointInRectangle(otherScript.gmeViewPort.transform.parent.parent.parent.parent.GetComponent<RectTransform>(), eventData.position, eventData.pressEventCamera, out downPos);
		startValue = otherScript.gmeContentItems.transform.localPosition.y;
		isDrag = true;
		isVRUp = false;
	}

	public void OnDrag(PointerEventData eventData)
	{
		if (!CameraMain_S.IsChange)
		{
			return;
		}
		RectTransformUtility.ScreenPointToLocalPointInRectangle(otherScript.gmeViewPort.transform.parent.parent.parent.parent.GetComponent<RectTransform>(), eventData.position, eventData.pressEventCamera, out movePos);
		// Only y changes: starting at 100 with the pointer moving from 20 to 50 puts the content
		// at 130.
		otherScript.gmeContentItems.transform.localPosition = new Vector3(otherScript.gmeContentItems.transform.localPosition.x, startValue + (movePos.y - downPos.y), otherScript.gmeContentItems.transform.localPosition.z);
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		isDrag = false;
	}
}
