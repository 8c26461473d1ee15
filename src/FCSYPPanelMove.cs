/*
 * Lets a VR controller drag the panel that Lab3D records as grabbed, keeping the panel's initial
 * offset from where the controller ray meets a fixed vertical plane. Each LateUpdate, while the
 * grab flag and trigger are both held, it intersects the ray with the plane x = 2.7 in two named
 * scenes or z = 0.584 otherwise, then moves the panel. When the grab ends, it clears the stored
 * offset so the next grab records a fresh one.
 */
using UnityEngine;

internal partial class FCSYPPanelMove : MonoBehaviour 
{
	Vector3 relativePos;

	#region [LateUpdate 每一帧之后更新控制面板]
	void LateUpdate()
	{
		if (Lab3D.isPanelControlDown && ShowLine.isTriggerPressed && Lab3D.gmePanelControlDown == this.gameObject)
		{
			float angle;
			float distance;
			Vector3 enterPointBox;
			//获取整个竖直平面距头显距离
			if(Lab3D.currentSceneName == "WuXianChuanShu" || Lab3D.currentSceneName == "DianCiGanYingXian")
			{
				// The distance along the ray is the gap to the plane divided by the cosine of the
				// ray's angle to the plane normal: from x = 0.7 at 60°, the gap of 2.0 divided by
				// cos 60° = 0.5 gives 4.
				angle = Vector3.Angle(ShowLine.VRcontroller_obj.transform.forward, new Vector3(2.7f, 0, 0));
				distance = (2.7f - ShowLine.VRcontroller_obj.transform.position.x) / Mathf.Cos(angle * Mathf.PI / 180);
				enterPointBox = (ShowLine.VRcontroller_obj.transform.position + distance * ShowLine.VRcontroller_obj.transform.forward) / 3;
			}
			else
			{
				angle = Vector3.Angle(ShowLine.VRcontroller_obj.transform.forward, new Vector3(0, 0, 0.584f));
				distance = (0.584f - ShowLine.VRcontroller_obj.transform.position.z) / Mathf.Cos(angle * Mathf.PI / 180);
				enterPointBox = ShowLine.VRcontroller_obj.transform.position + distance * ShowLine.VRcontroller_obj.transform.forward;
			}
			// A zero offset means no offset has been recorded yet, so the first frame of a grab
			// stores it and later frames reuse it.
			if (relativePos == Vector3.zero)
			{
				relativePos = Lab3D.gmePanelControlDown.transform.position - enterPointBox;
			}
			Lab3D.gmePanelControlDown.transform.position = enterPointBox + relativePos;

			// After the move, the anchored position is clamped to x in [-630, -170] and y in
			// [-215, 215], one axis at a time.
			if(this.transform.GetComponent<RectTransform>().anchoredPosition.x <= -630)
			{
				this.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-630,this.transform.GetComponent<RectTransform>().anchoredPosition.y);
			}
			else if(this.transform.GetComponent<RectTransform>().anchoredPosition.x >= -170)
			{
				this.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-170,this.transform.GetComponent<RectTransform>().anchoredPosition.y);
			}
			if(this.transform.GetComponent<RectTransform>().anchoredPosition.y <= -215)
			{
				this.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(this.transform.GetComponent<RectTransform>().anchoredPosition.x,-215);
			}
			else if(this.transform.GetComponent<RectTransform>().anchoredPosition.y >= 215)
			{
				this.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(this.transform.GetComponent<RectTransform>().anchoredPosition.x,215);
			}
		}
		else
		{
			// Clearing the offset here is what lets the next grab start without a jump.
			relativePos = Vector3.zero;
		}
	}
	#endregion
}
