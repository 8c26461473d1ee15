/*
 * Each frame, casts a ray from the mouse through the main camera and changes the cursor look by
 * what it hits and the current Lab3D mode. VRTourModel sets the system cursor, while
 * UnityVideoModel retextures the scene object "Mouse3D" instead. Start loads the three textures
 * that Update, ResetCursor and OnDisable later apply.
 */
using UnityEngine;

public class ChangeCursor : MonoBehaviour
{
	private Texture2D _cursorTexture;
	private Texture2D Mouse3DTexture;
	private Texture2D _cursorTextureShou;
	private CursorMode cursorMode;
	private GameObject Mouse3D;
	private Ray _myray;
	private RaycastHit hit;

	private void Start()
	{
		_cursorTexture = Resources.Load("CursorTexture/cursor1") as Texture2D;
		Mouse3DTexture = Resources.Load("CursorTexture/Mouse3D") as Texture2D;
		_cursorTextureShou = Resources.Load("CursorTexture/cursorShou") as Texture2D;
	}

	private void Update()
	{
		// "Mouse3D" is looked up once and cached, and only in video mode or with a 3D camera;
		// SetMouse3DTexture needs it set.
		if (Lab3D.showModel == GameModel.UnityVideoModel || CameraMain_S.Is3D)
		{
			if (Mouse3D == null)
			{
				Mouse3D = GameObject.Find("Mouse3D");
			}
		}
		_myray = Camera.main.ScreenPointToRay(Input.mousePosition);
		// Returning here keeps last frame's cursor and also skips the ComputerModel and layer
		// steps below.
		if (Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}
		// Nothing within 100 units counts as a miss and resets the cursor.
		if (Physics.Raycast(_myray, out hit, 100f))
		{
			if (hit.transform.name.Equals("Blackboard"))
			{
				if (Lab3D.showModel == GameModel.VRTourModel)
				{
					Cursor.SetCursor(_cursorTexture, Vector2.zero, cursorMode);
				}
				else if (Lab3D.showModel == GameModel.UnityVideoModel)
				{
					SetMouse3DTexture(_cursorTexture);
				}
			}
			else if (hit.transform.name == "HandCursorTarget")
			{
				if (Lab3D.showModel == GameModel.VRTourModel)
				{
					Cursor.SetCursor(_cursorTextureShou, Vector2.zero, cursorMode);
				}
				else if (Lab3D.showModel == GameModel.UnityVideoModel)
				{
					SetMouse3DTexture(_cursorTextureShou);
				}
			}
			else
			{
				ResetCursor();
			}
		}
		else
		{
			ResetCursor();
		}
		// ResetCursor and the hit branches do nothing in ComputerModel, so this step alone sets
		// its cursor.
		if (Lab3D.showModel == GameModel.ComputerModel)
		{
			if (CameraMain_S.Is3D)
			{
				SetMouse3DTexture(Mouse3DTexture);
			}
			else
			{
				Cursor.SetCursor(null, Vector2.zero, cursorMode);
			}
		}
		if (base.gameObject.name.StartsWith("Blackboard") && base.gameObject.layer == LayerMask.NameToLayer("tongAllObjNormalLayer") && ShowLine.UseObj == null && ShowLine.lastUseObj == base.gameObject)
		{
			base.gameObject.layer = LayerMask.NameToLayer("tongAllObjIgnoreLayer");
		}
	}

	private void ResetCursor()
	{
		if (Lab3D.showModel == GameModel.VRTourModel)
		{
			Cursor.SetCursor(null, Vector2.zero, cursorMode);
		}
		else if (Lab3D.showModel == GameModel.UnityVideoModel)
		{
			SetMouse3DTexture(Mouse3DTexture);
		}
	}

	private void SetMouse3DTexture(Texture2D texture)
	{
		// Needs Mouse3D to have at least two children, each with a MeshRenderer.
		Mouse3D.transform.GetChild(0).GetComponent<MeshRenderer>().material.SetTexture("_MainTex", texture);
		Mouse3D.transform.GetChild(1).GetComponent<MeshRenderer>().material.SetTexture("_MainTex", texture);
	}

	private void OnDisable()
	{
		ResetCursor();
		if (Lab3D.showModel == GameModel.ComputerModel)
		{
			if (CameraMain_S.Is3D)
			{
				SetMouse3DTexture(Mouse3DTexture);
			}
			else
			{
				Cursor.SetCursor(null, Vector2.zero, cursorMode);
			}
		}
	}
}
