/*
 * Each LateUpdate places this object at Position in the main camera's local space, turned by
 * Rotation relative to the camera.
 */
using UnityEngine;

public partial class KeepPosToMainCam : MonoBehaviour {

	// 相对主相机的位置（相机坐标系）与角度
	public Vector3 Position;
	public Vector3 Rotation;

	private void LateUpdate () {
		var mainCamTransform = Camera.main.transform;
		if (mainCamTransform != null) {
			transform.position = mainCamTransform.TransformPoint(Position);
			transform.rotation = mainCamTransform.rotation * Quaternion.Euler(Rotation);
		}
	}
}
