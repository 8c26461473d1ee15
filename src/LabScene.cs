/*
 * Holds the camera and desktop layout of one lab scene, can place a Unity camera at the scene's
 * initial or focus view, and writes part of this data to a binary stream and reads it back. Save
 * and Load walk the fields in the same order and with the same types, so Load can rebuild a scene
 * from bytes that Save produced. Camera placement acts only when n is 1, using the camera 1
 * fields. Both placement methods also refresh lookAtPositionNow1 and cameraDistance31, so these
 * two fields follow whichever view was applied last.
 */
using System.IO;
using UnityEngine;

public partial class LabScene
{
	public string name;

	public string instruction;

	public string sType;

	public int index;

	public float initFieldOfView1Value;

	public string cameraType1;

	public string cameraType2;

	/// <summary>
	/// Recomputed by initCamrea and FocusCamera as the distance from camera 1 to its look-at point,
	/// and never written by Save.
	/// </summary>
	public float cameraDistance31;

	public float cameraDistance32;

	public float initfieldOfView1;

	public float initfieldOfView2;

	public float minfieldOfView1;

	public float maxfieldOfView1;

	public float minfieldOfView2;

	public float maxfieldOfView2;

	public float size1;

	public float size2;

	public float near1;

	public float far1;

	public float near2;

	public float far2;

	public Color backGroundColor1;

	public Color backGroundColor2;

	public bool isCanTranslate1;

	public bool isCanTranslate2;

	public bool isCanFocus1;

	public bool isCanFocus2;

	public bool isCanRound1;

	public bool isCanRound2;

	public bool isCanFY1;

	public bool isCanFY2;

	public float fMaxFY1;

	public float fMinFY1;

	public float fMaxFY2;

	public float fMinFY2;

	/// <summary>
	/// Kept as a float, so Save writes it and Load reads it as a four-byte single, not as an int.
	/// </summary>
	public float cameraCount;

	public float focusfieldOfView1;

	public string desktopName;

	public bool isTCBoxA;

	public Vector2 blackPosition;

	/// <summary>
	/// The names are written by Save, which cannot write a null string, so a new scene starts with
	/// empty ones.
	/// </summary>
	public LabScene()
	{
		name = "";
		instruction = "";
		sType = "";
		desktopName = "";
	}

	// 相机 1、2 的初始位置与注视点，相机 1 当前注视点、聚焦位置与移动范围
	public Vector3 initCameraPosition1;

	public Vector3 initCameraPosition2;

	public Vector3 initLookAtPosition1;

	public Vector3 initLookAtPosition2;

	public Vector3 initLookAtPosition1Value;

	/// <summary>
	/// Holds whichever look-at point was applied last, either the initial one or the focus one.
	/// </summary>
	public Vector3 lookAtPositionNow1;

	public Vector3 focusCameraPosition1;

	public Vector3 focusLookAtPosition1;

	public Vector3 minCameraPosition1;

	public Vector3 maxCameraPosition1;

	// 桌面位置、缩放与桌面范围（实验器材的摆放范围）
	public Vector3 desktopPosition;

	public Vector3 desktopScale;

	public Vector3 desktopMin;

	public Vector3 desktopMax;

	/// <summary>
	/// Puts the camera at the scene's initial view; for any n other than 1 the camera is left as it
	/// was. LookAt runs after the position is set, because it turns the camera from wherever it
	/// stands at that moment.
	/// </summary>
	public void initCamrea(Camera camera, int n = 1)
	{
		if (n != 1)
		{
			return;
		}
		camera.transform.position = initCameraPosition1;
		camera.backgroundColor = backGroundColor1;
		camera.fieldOfView = initfieldOfView1;
		camera.nearClipPlane = near1;
		camera.farClipPlane = far1;
		camera.transform.LookAt(initLookAtPosition1);
		lookAtPositionNow1 = initLookAtPosition1;
		// For example, a camera at (0, 3, -4) looking at the origin gives a distance of 5.
		cameraDistance31 = Vector3.Distance(initCameraPosition1, initLookAtPosition1);
	}

	/// <summary>
	/// Forwards to initCamrea with n passed explicitly, so the same rule that only n == 1 moves the
	/// camera applies.
	/// </summary>
	public void iniTCamrea(Camera camera, int n)
	{
		initCamrea(camera, n);
	}

	/// <summary>
	/// Moves the camera to the focus view when n is 1; unlike initCamrea it leaves the background
	/// colour alone and reuses the same near1 and far1 clip planes.
	/// </summary>
	public void FocusCamera(Camera camera, int n)
	{
		if (n != 1)
		{
			return;
		}
		camera.transform.position = focusCameraPosition1;
		camera.fieldOfView = focusfieldOfView1;
		camera.nearClipPlane = near1;
		camera.farClipPlane = far1;
		camera.transform.LookAt(focusLookAtPosition1);
		lookAtPositionNow1 = focusLookAtPosition1;
		// After focusing, the distance is measured from the focus position to the focus target.
		cameraDistance31 = Vector3.Distance(focusCameraPosition1, focusLookAtPosition1);
	}

	/// <summary>
	/// Writes the names, index, camera poses, clip planes, colours, the eight flags and then the
	/// desktop layout. The focus view, field-of-view limits and FY ranges are not written, so Load
	/// leaves those fields as they already were.
	/// </summary>
	public void Save(BinaryWriter bw)
	{
		// BinaryWriter prefixes each string with its length, which lets Load read it back with
		// ReadString.
		bw.Write(name);
		bw.Write(instruction);
		bw.Write(sType);
		bw.Write(index);
		bw.Write(cameraCount);
		bw.Write(initCameraPosition1.x);
		bw.Write(initCameraPosition1.y);
		bw.Write(initCameraPosition1.z);
		bw.Write(initCameraPosition2.x);
		bw.Write(initCameraPosition2.y);
		bw.Write(initCameraPosition2.z);
		bw.Write(initLookAtPosition1.x);
		bw.Write(initLookAtPosition1.y);
		bw.Write(initLookAtPosition1.z);
		bw.Write(initLookAtPosition2.x);
		bw.Write(initLookAtPosition2.y);
		bw.Write(initLookAtPosition2.z);
		bw.Write(initfieldOfView1);
		bw.Write(initfieldOfView2);
		bw.Write(near1);
		bw.Write(near2);
		bw.Write(far1);
		bw.Write(far2);
		// Each colour is written as four floats in r, g, b, a order.
		bw.Write(backGroundColor1.r);
		bw.Write(backGroundColor1.g);
		bw.Write(backGroundColor1.b);
		bw.Write(backGroundColor1.a);
		bw.Write(backGroundColor2.r);
		bw.Write(backGroundColor2.g);
		bw.Write(backGroundColor2.b);
		bw.Write(backGroundColor2.a);
		// Each flag takes one byte.
		bw.Write(isCanTranslate1);
		bw.Write(isCanTranslate2);
		bw.Write(isCanFocus1);
		bw.Write(isCanFocus2);
		bw.Write(isCanRound1);
		bw.Write(isCanRound2);
		bw.Write(isCanFY1);
		bw.Write(isCanFY2);
		bw.Write(desktopName);
		bw.Write(desktopPosition.x);
		bw.Write(desktopPosition.y);
		bw.Write(desktopPosition.z);
		bw.Write(desktopScale.x);
		bw.Write(desktopScale.y);
		bw.Write(desktopScale.z);
		bw.Write(desktopMin.x);
		bw.Write(desktopMin.y);
		bw.Write(desktopMin.z);
		bw.Write(desktopMax.x);
		bw.Write(desktopMax.y);
		bw.Write(desktopMax.z);
	}

	/// <summary>
	/// Reads the fields in the exact order and types that Save writes them. A change to Save must
	/// be made here too, or every later field is read from the wrong bytes. If the stream ends
	/// early, ReadString, ReadInt32 and ReadSingle throw EndOfStreamException, and the fields read
	/// before that point have already been overwritten.
	/// </summary>
	public void Load(BinaryReader br)
	{
		name = br.ReadString();
		instruction = br.ReadString();
		sType = br.ReadString();
		index = br.ReadInt32();
		// Read as a single to match the float that Save writes for cameraCount.
		cameraCount = br.ReadSingle();
		initCameraPosition1.x = br.ReadSingle();
		initCameraPosition1.y = br.ReadSingle();
		initCameraPosition1.z = br.ReadSingle();
		initCameraPosition2.x = br.ReadSingle();
		initCameraPosition2.y = br.ReadSingle();
		initCameraPosition2.z = br.ReadSingle();
		initLookAtPosition1.x = br.ReadSingle();
		initLookAtPosition1.y = br.ReadSingle();
		initLookAtPosition1.z = br.ReadSingle();
		initLookAtPosition2.x = br.ReadSingle();
		initLookAtPosition2.y = br.ReadSingle();
		initLookAtPosition2.z = br.ReadSingle();
		initfieldOfView1 = br.ReadSingle();
		initfieldOfView2 = br.ReadSingle();
		near1 = br.ReadSingle();
		near2 = br.ReadSingle();
		far1 = br.ReadSingle();
		far2 = br.ReadSingle();
		backGroundColor1.r = br.ReadSingle();
		backGroundColor1.g = br.ReadSingle();
		backGroundColor1.b = br.ReadSingle();
		backGroundColor1.a = br.ReadSingle();
		backGroundColor2.r = br.ReadSingle();
		backGroundColor2.g = br.ReadSingle();
		backGroundColor2.b = br.ReadSingle();
		backGroundColor2.a = br.ReadSingle();
		isCanTranslate1 = br.ReadBoolean();
		isCanTranslate2 = br.ReadBoolean();
		isCanFocus1 = br.ReadBoolean();
		isCanFocus2 = br.ReadBoolean();
		isCanRound1 = br.ReadBoolean();
		isCanRound2 = br.ReadBoolean();
		isCanFY1 = br.ReadBoolean();
		isCanFY2 = br.ReadBoolean();
		desktopName = br.ReadString();
		desktopPosition.x = br.ReadSingle();
		desktopPosition.y = br.ReadSingle();
		desktopPosition.z = br.ReadSingle();
		desktopScale.x = br.ReadSingle();
		desktopScale.y = br.ReadSingle();
		desktopScale.z = br.ReadSingle();
		desktopMin.x = br.ReadSingle();
		desktopMin.y = br.ReadSingle();
		desktopMin.z = br.ReadSingle();
		desktopMax.x = br.ReadSingle();
		desktopMax.y = br.ReadSingle();
		desktopMax.z = br.ReadSingle();
	}
}
