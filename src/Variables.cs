/*
 * Connects a networked client SDK to the app's scene and mode state, and adds a few small
 * component helpers. InitClient stores the scene list and sends it to the server once login has
 * happened, either right away or through the login event. Incoming data updates the static
 * CurrentMode and CurrentString and raises ClientStateManager's ModeEvent and SceneEvent. A text
 * message shows a shared panel under the main camera, and a camera-manager event hides it again.
 * ClientStateManager is the lazily created access point other code uses to start this and read the
 * current state.
 */
using UnityEngine;
using UnityEngine.Networking;
using System;
using OBRORIO;


public class CustomTweenSize : CydaLin.Tween.TweenFloat {
    /// <summary>
    /// Only the x scale is read as the tween value, and writing sets all three axes to it, so the
    /// object always scales uniformly.
    /// </summary>
    public override float current { get => transform.localScale.x; set => transform.localScale = new Vector3(value, value, value); }
}

public class PingPongMoveAlongPath : MonoBehaviour {
    private CydaLin.Paths.MoveAlongPath move;

    private void Awake() {
        move = GetComponent<CydaLin.Paths.MoveAlongPath>();
    }

    /// <summary>
    /// Reverses direction at either end of the path: at or below 0 the speed becomes 1.25, and at
    /// or past the path length it becomes -1.25. Between the ends the speed is left unchanged.
    /// </summary>
    private void LateUpdate() {
        if (move.distance <= 0f)
            move.speed = 1.25f;
        else if (move.distance >= move.path.length)
            move.speed = -1.25f;
    }
}

public class UIPanel : MonoBehaviour {
    public Color enabledColor;
    public Color disabledColor;

    public void SetColor(bool enabled) {
        GetComponent<UnityEngine.UI.Image>().color = enabled ? enabledColor : disabledColor;
    }
}

public class ClientState : OBRORIO_SDKClient {

    static bool IsLogin;
    public static string[] TempScenes;
    public static Mode CurrentMode = Mode.freedom;
    public static string CurrentString = "";

    protected override void OnLogin() { IsLogin = true; }
    protected void Start() {
        DA_CameraManager.Inl.CloseUI += CloseUIPanel;
    }

    //Init
    public static void InitClient(string[] Scenes) {
        TempScenes = Scenes;
        OBRORIO_Client.OnClientLogin += LoginInit;
        if (IsLogin) {
            Debug.Log("Init");
            LoginInit();
        }
    }

    static void LoginInit() {
        Debug.Log("LoginInit");
        OBRORIO.OBRORIO_Data InitDataMsg = new OBRORIO.OBRORIO_Data();
        // An empty list sends the SceneIsNull key instead, and CurrentString keeps its value.
        // Otherwise the first scene becomes the current one before the whole list is sent.
        if (TempScenes.Length != 0) {
            CurrentString = TempScenes[0];
            Debug.Log("SceneList");
            InitDataMsg.SetString(MyConstString.SceneList, TempScenes);
        } else
            InitDataMsg.SetString(MyConstString.SceneIsNull, "");
        SendToServer(InitDataMsg);
        Debug.Log("InitClient __ ");
    }

    /// <summary>
    /// The Mode and SceneName keys raise their events on every message. CurrentMode and
    /// CurrentScene raise them only when the value differs from the stored one, so a CurrentScene
    /// equal to CurrentString changes nothing. The events are invoked without a null check, so
    /// handlers must be assigned before such data arrives.
    /// </summary>
    protected override void OnReceiveData(OBRORIO.OBRORIO_Data _getData, ref OBRORIO.OBRORIO_Data _setData) {
        if (_getData.CheckData(MyConstString.SceneName)) {
            Debug.Log(_getData.GetString(MyConstString.SceneName));
            CurrentString = _getData.GetString(MyConstString.SceneName);
            ClientStateManager.Instance.SceneEvent(_getData.GetString(MyConstString.SceneName));
        }
        if (_getData.CheckData("Mode")) {
            Debug.Log(_getData.GetInt("Mode"));
            CurrentMode = (Mode)_getData.GetInt("Mode");
            ClientStateManager.Instance.ModeEvent((Mode)_getData.GetInt("Mode"));
        }
        if (_getData.CheckData(MyConstString.TargetMessage)) {
            Debug.Log(_getData.GetString(MyConstString.TargetMessage));
            ShowTeachersMessage(_getData.GetString(MyConstString.TargetMessage));
        }
        if (_getData.CheckData(MyConstString.CurrentMode)) {
            if (CurrentMode != (Mode)_getData.GetInt(MyConstString.CurrentMode)) {
                CurrentMode = (Mode)_getData.GetInt(MyConstString.CurrentMode);
                ClientStateManager.Instance.ModeEvent(CurrentMode);
            }
        }
        if (_getData.CheckData(MyConstString.CurrentScene)) {
            if (CurrentString != _getData.GetString(MyConstString.CurrentScene)) {
                CurrentString = _getData.GetString(MyConstString.CurrentScene);
                ClientStateManager.Instance.SceneEvent(CurrentString);
            }
        }
    }

    public static GameObject ClientUIPanel = null;
    void ShowTeachersMessage(string str) {
        // The panel is created once and then reused. Because the field is static, every instance
        // shares it, and CloseUIPanel only hides it.
        if (ClientUIPanel == null) ClientUIPanel = Instantiate(Resources.Load("OBRORIO_Resources/FENBELIO/Button"), OBRORIO.OBRORIO_OBRORIO.L_MainCamera.transform) as GameObject;
        ClientUIPanel.SetActive(true);
        ClientUIPanel.GetComponentInChildren<UnityEngine.UI.Text>().text = str;
    }

    void CloseUIPanel() {
        if (ClientUIPanel != null) ClientUIPanel.SetActive(false);
    }

    private void Update() {

    }
}

public class MyConstString {
    public const string ResPos = "OBRORIO_Resources/FENBELIO/Button";
    public const string Init = "Init";
    public const string IsSceneModes = "IsSceneModes";
    public const string SceneList = "SceneList";
    public const string Mode = "Mode";
    public const string SceneName = "SceneName";
    public const string CurrentMode = "CurrentMode";
    public const string CurrentScene = "CurrentScene";
    public const string SceneIsNull = "SceneIsNull";
    public const string TargetMessage = "TargetMessage";
}

public class ClientStateManager {
    private static ClientStateManager instance = null;
    public static ClientStateManager Instance {
        get {
            // Created on first access; the constructor is not called anywhere else here.
            if (instance == null) {
                instance = new ClientStateManager();
            }
            return instance;
        }
    }

    public void Init(string[] Scenes) {
        ClientState.InitClient(Scenes);
    }

    /// <summary>
    /// Null until the first message has been shown.
    /// </summary>
    public GameObject MessageObj { get => ClientState.ClientUIPanel; }

    public Action<Mode> ModeEvent;
    public Action<string> SceneEvent;

    public Mode GetCurrentMode() {
        return ClientState.CurrentMode;
    }

    public string GetCurrentScene() {
        return ClientState.CurrentString;
    }

}
