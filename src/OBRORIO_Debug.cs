/*
 * Collects error and exception log messages and shows them in an IMGUI overlay, with frame rate,
 * time and screen size. Init creates one hidden instance that survives scene loads. Awake hooks
 * Log to Unity's log callback and builds two translucent background textures. OnGUI draws the
 * panel only while isShow is true.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class OBRORIO_Debug : MonoBehaviour
{
	[RuntimeInitializeOnLoadMethod]
	static void Init()
	{
		if (Debug.unityLogger.logEnabled == false) return;
		// Skips creation when an instance already exists, so only one panel receives log
		// callbacks.
		if (FindObjectOfType<OBRORIO_Debug>()) return;
		var A = new GameObject("OBRORIO_Debug").AddComponent<OBRORIO_Debug>();
		A.gameObject.hideFlags = HideFlags.HideInHierarchy;
		DontDestroyOnLoad(A.gameObject);
	}

	void Log(string log, string trace, LogType type)
	{
		if (type == LogType.Error)
		{
			// Keeps the 50 newest errors while the counter keeps rising, so after 60 errors the
			// list holds entries 11 to 60.
			errors.Add((++errorIndex) + "] Error  " + log + "  -  \n");
            if (errors.Count > 50)
                errors.RemoveAt(0);
		}

		else if (type == LogType.Exception)
		{
			// Exceptions go into the logs list, which the panel shows under the Log heading.
			logs.Add((++logIndex) + "] Exception  " + log + "  -  \n");
			if (logs.Count > 50)
				logs.RemoveAt(0);
		}
	}

	List<string> errors = new List<string>();
	List<string> logs = new List<string>();

	int logIndex;
	int errorIndex;

	Vector2 Touch { get { return Input.mousePosition; } }

	bool isShow;

	Vector2 pos;

	Texture2D label0;

	Texture2D label1;

	Vector2 screenCenter;

	void Awake()
	{
		Application.logMessageReceived += Log;
		label0 = CreateTex2D(1, 1, new Color(0.0f, 0.0f, 0.0f, 0.8f));
		label1 = CreateTex2D(1, 1, new Color(0.0f, 0.0f, 0.0f, 0.5f));
	}

	void Update()
	{
	}

	Vector2 scrollLog;

	Vector2 scrollError;

	void OnGUI()
	{
		if (isShow == false)
			return;

		// On a 1920x1080 screen the centre is (960, 540), so the panel starts at (192, 108) and is
		// 1536x864, or 80% of the screen.
		screenCenter = new Vector2(Screen.width / 2f, Screen.height / 2f);

		// The skin is shared, so these sizes apply to every IMGUI label and button drawn
		// afterwards; at 1920 wide, labels get 34 and buttons 48.
		GUI.skin.label.fontSize = (int)(Screen.width * 0.018f);

		GUI.skin.button.fontSize = (int)(Screen.width * 0.025f);

		GUI.skin.verticalScrollbar.fixedWidth = 25;

		GUI.skin.verticalScrollbarThumb.fixedWidth = 25;

		GUI.Box(new Rect(screenCenter * 0.2f, screenCenter * 1.6f), "");

		GUILayout.BeginArea(new Rect(screenCenter * 0.2f, screenCenter * 1.6f));

		GUILabel("Error_Refresh", label0, TextAnchor.MiddleCenter);

		GUILayout.BeginHorizontal();

		GUILayout.Space(10f);

		GUILayout.BeginVertical(GUILayout.Width(Screen.width * 0.2f));

		// Unscaled delta makes the rate ignore timeScale; a 0.016 s frame shows 62.50.
		GUILayout.Label("FPS:" + (1.0f / Time.unscaledDeltaTime).ToString("F2"));//fps

		GUILayout.Label("[]");

		GUILayout.Label("Time:" + Time.unscaledTime.ToString("F2"));//time

		GUILayout.Label("TimeScale:" + Time.timeScale);

		GUILayout.Label("Width:" + Screen.width + "/" + "Height:" + Screen.height);

		GUILayout.EndVertical();

		GUILayout.BeginVertical(GUILayout.MinWidth(Screen.width * 0.25f), GUILayout.MaxWidth(Screen.width));

		GUILayout.Label("Log");

        // The dark background is set only for this scroll view and reset to null afterwards
        // because the skin is shared.
        GUI.skin.scrollView.normal.background = label1;

		scrollLog = GUILayout.BeginScrollView(scrollLog, false, true);

        for (int i = 0; i < logs.Count; i++)
            GUILayout.Label(logs[i]);

		GUILayout.EndScrollView();

		GUI.skin.scrollView.normal.background = null;

		GUILayout.EndVertical();

		GUILayout.BeginVertical(GUILayout.MinWidth(Screen.width * 0.25f), GUILayout.MaxWidth(Screen.width));

		GUILayout.Label("Error");

		GUI.skin.scrollView.normal.background = label1;

		scrollError = GUILayout.BeginScrollView(scrollError, false, true);

		for (int i = 0; i < errors.Count; i++)
			GUILayout.Label(errors[i]);

		GUILayout.EndScrollView();

		GUI.skin.scrollView.normal.background = null;

		GUILayout.EndVertical();

		GUILayout.Space(10f);

		GUILayout.EndHorizontal();

		if (GUILayout.Button("Clear"))
		{
			pos = Touch;
			isShow = false;
		}

		GUILayout.EndArea();
	}

	Texture2D CreateTex2D(int x, int y, Color color)
	{
		var A = new Color[x * y];
		var B = new Texture2D(x, y, TextureFormat.ARGB32, false);
		for (int i = 0; i < A.Length; i++)
			A[i] = color;
		B.SetPixels(A);
		B.Apply();
		return B;
	}

    void GUILabel(string str, Texture2D back, TextAnchor anchor)
    {
        TextAnchor A;
        // Saves the alignment so it can be restored after drawing; the background is reset to null
        // rather than to its earlier value.
        A = GUI.skin.label.alignment;
        GUI.skin.label.alignment = anchor;
        GUI.skin.label.normal.background = back;
        GUILayout.Label(str);
        GUI.skin.label.normal.background = null;
        GUI.skin.label.alignment = A;
    }
}
