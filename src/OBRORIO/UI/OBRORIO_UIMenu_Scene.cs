using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;

namespace OBRORIO.UI
{
	/// <summary>
	/// 選擇關卡場景 : Class.
	/// </summary>
	public class OBRORIO_UIMenu_Scene
		: OBRORIO_UIPanel
	{
		
		#region "Variable"

		private OBRORIO_UITweener uiTweener;

		/// <summary>
		/// 選擇關卡場景 標題 : Get component.
		/// </summary>
		public OBRORIO_UITweener UITweener {
		
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				
				// The lookup is cached after the first success. Unity's null comparison also
				// treats a destroyed component as null, so it is looked up again.
				if (uiTweener == null) {
					
					uiTweener = this.gameObject.GetComponent<OBRORIO_UITweener>();
					
				}
				
				return uiTweener;
			
			}
		
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => uiTweener = value;
		
		}

		private GameObject ui_Menu_Title;

		/// <summary>
		/// 選擇關卡場景 標題 : Get gameobject.
		/// </summary>
		public GameObject Menu_Title {
		
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				
				if (ui_Menu_Title == null) {
					
					// Child names are built from the namespace prefix plus a fixed suffix.
					// Renaming the namespace or the child object breaks this lookup.
					ui_Menu_Title = OBRORIO_Kit.FindChild(this.gameObject, OBRORIO_Path.CSharp_Info.Namespace + ".UI_Main_Menu_Title");
					
				}
				
				return ui_Menu_Title;
			
			}
		
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => ui_Menu_Title = value;
		
		}
		
		#region "Prompt"

		private OBRORIO_UITweener ui_Title_Prompt;

		/// <summary>
		/// 選擇關卡場景 標題 提示 : Get component.
		/// </summary>
		public OBRORIO_UITweener Title_Prompt {
		
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				
				if (ui_Title_Prompt == null) {
					
					// The prompt is searched under Menu_Title, so Menu_Title must resolve first.
					ui_Title_Prompt = OBRORIO_Kit.FindChild<OBRORIO_UITweener>(Menu_Title, OBRORIO_Path.CSharp_Info.Namespace + ".UI_Main_Menu_Title_Prompt");
					
				}
				
				return ui_Title_Prompt;
			
			}
		
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => ui_Title_Prompt = value;
		
		}

		private OBRORIO_Button ui_Title_Prompt_Button;
		/// <summary>
		/// 選擇關卡場景 標題 提示 : Get component.
		/// </summary>
		public OBRORIO_Button Title_Prompt_Button {

			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				
				if (ui_Title_Prompt_Button == null) {
					
					// The button and the info text are searched under the prompt's GameObject,
					// which depends on Title_Prompt being found first.
					ui_Title_Prompt_Button = OBRORIO_Kit.FindChild<OBRORIO_Button>(Title_Prompt.gameObject, OBRORIO_Path.CSharp_Info.Namespace + ".UI_Main_Menu_Title_Prompt_Button");
					
				}
				
				return ui_Title_Prompt_Button;
			
			}
		
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => ui_Title_Prompt_Button = value;
		
		}
		
		private Text ui_Title_Prompt_Info;

		/// <summary>
		/// 選擇關卡場景 標題 提示資訊 : Get component.
		/// </summary>
		public Text Title_Prompt_Info {

			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				
				if (ui_Title_Prompt_Info == null) {
					
					ui_Title_Prompt_Info = OBRORIO_Kit.FindChild<Text>(Title_Prompt.gameObject, OBRORIO_Path.UI_Main_Title_Prompt_Info);
					
				}
				
				return ui_Title_Prompt_Info;
			
			}
		
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => ui_Title_Prompt_Info = value;
		
		}
		
		#endregion
		
		#region "Scene"

		private GameObject ui_Scenes;

		/// <summary>
		/// 選擇關卡場景 : Get gameobject.
		/// </summary>
		public GameObject Scenes {
		
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				
				if (ui_Scenes == null) {
					
					ui_Scenes = OBRORIO_Kit.FindTargetChild(this.gameObject, OBRORIO_Path.CSharp_Info.Namespace + ".UI_Main_Menu_Scene", -1);
					
				}
				
				return ui_Scenes;
			
			}
		
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => ui_Scenes = value;
		
		}
		
		/// <summary>
		/// 選擇關卡場景 : 按鈕.
		/// </summary>
		public OBRORIO_Button[] SceneButtons;
		
		#endregion
		
		#region "SceneMode"

		private GameObject ui_Title_SceneModes;

		/// <summary>
		/// 選擇關卡場景 模式 : Get gameobject.
		/// </summary>
		public GameObject Title_SceneModes {
		
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				
				if (ui_Title_SceneModes == null) {
					
					// The mode container sits under Menu_Title. Its children are the individual
					// modes, named after the scenes they belong to.
					ui_Title_SceneModes = ui_Title_SceneModes = OBRORIO_Kit.FindChild(Menu_Title, OBRORIO_Path.CSharp_Info.Namespace + ".UI_Main_Menu_Title_SceneModes");
					
				}
				
				return ui_Title_SceneModes;
			
			}
		
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => ui_Title_SceneModes = value;
		
		}

		private OBRORIO_UISceneMode ui_sceneMode;

		/// <summary>
		/// 選擇關卡場景 模式 : Get component.
		/// </summary>
		public OBRORIO_UISceneMode UI_SceneMode {
		
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				
				if (ui_sceneMode == null) {
					
					ui_sceneMode = OBRORIO_Kit.FindChild<OBRORIO_UISceneMode>(this.gameObject, OBRORIO_Path.UI_SceneMode);

					// The back-reference is set only on the first lookup, so the mode component
					// learns its owner menu the first time this getter resolves it.
					ui_sceneMode.UIMenu_Scene = this;
					
				}
				
				return ui_sceneMode;
			
			}
		
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => ui_sceneMode = value;
		
		}
		
		/// <summary>
		/// 選擇關卡場景 模式 : 模式陣列. 
		/// </summary>
		public GameObject[] SceneModes;
		
		/// <summary>
		/// 選擇關卡場景 模式 : 當前模式.
		/// </summary>
		public GameObject CurrentMode;
		
		#endregion
		
		#region "Setting"
		
		private bool interactableAllButton;

		/// <summary>
		/// 選擇關卡場景 按鈕 : 開啟/關閉.
		/// </summary>
		public bool Interactable_AllButton {
		
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => interactableAllButton;
		
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				
				// The handler runs only when the value changes. Assigning the current value again
				// does not re-apply it to the buttons. To force a refresh, call
				// OnInteractable_AllButton directly.
				if (interactableAllButton != value) {
					
					OnInteractable_AllButton(value);
					
				}
				
				interactableAllButton = value;
			
			}
		
		}
		
		private bool interactable_UIScenes;

		/// <summary>
		/// 選擇關卡場景 場景 : 開啟/關閉.
		/// </summary>
		public bool Interactable_UIScenes {
		
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => interactable_UIScenes;
		
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				
				if (value != interactable_UIScenes) {
					
					OnInteractable_UIScenes(value);
					
				}
				
				interactable_UIScenes = value;

			}
		
		}
		
		private bool interactable_UIModes;

		/// <summary>
		/// 選擇關卡場景 模式 : 開啟/關閉.
		/// </summary>
		public bool Interactable_UIModes {
		
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => interactable_UIModes;
		
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				
				if (interactable_UIModes != value) {
					
					OnInteractable_Modes(value);
					
				}
				
				interactable_UIModes = value;
			
			}
		
		}

		private bool isShowMode;
		
		/// <summary>
		/// 選擇關卡場景 模式 : 顯示/隱藏.
		/// </summary>
		public bool IsShowMode {
		
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => isShowMode;
		
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				
				isShowMode = value;

				// Modes are shown only when both the request is true and OBRORIO_Kit.CheckScene
				// passes. Otherwise the flag is forced back to false, so reading IsShowMode after
				// setting it true can return false.
				if (isShowMode && OBRORIO_Kit.CheckScene()) {

					ShowMode();
					
				}
				else {
					
					isShowMode = false;
					
					HideMode();
					
				}
			
			}
		
		}
		
		#endregion
		
		#endregion
		
		#region "Overrides"

		/// <summary>
		/// 選擇關卡場景 : 開始.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Start() {
			
			// 取得選擇關卡場景 場景陣列.
			if (Scenes) {

				// The array has one slot per child of Scenes. A child without a OBRORIO_Button
				// leaves a null slot, which OnInteractable_UIScenes skips.
				SceneButtons = new OBRORIO_Button[Scenes.transform.childCount];

				for (int i = 0; i < Scenes.transform.childCount; i++) {
					
					SceneButtons[i] = Scenes.transform.GetChild(i).GetComponent<OBRORIO_Button>();
					
				}
				
			}
			
			// 取得選擇關卡場景 模式陣列.
			if (Title_SceneModes) {

				// SceneModes is rebuilt from the children of Title_SceneModes, replacing any array
				// set in the inspector, so only those children can match a scene.
				SceneModes = new GameObject[Title_SceneModes.transform.childCount];

				for (int i = 0; i < Title_SceneModes.transform.childCount; i++) {

					SceneModes[i] = Title_SceneModes.transform.GetChild(i).gameObject;

				}
				
			}
			
			// 關卡標題點擊 : 註冊回呼.
			if (Title_Prompt_Button) {
				
				// The listener is added once in Start. Calling Start's logic again would register
				// Close_Monitor a second time.
				Title_Prompt_Button.Event_Click.AddListener(Close_Monitor);
				
			}
			
		}

		/// <summary>
		/// 選擇關卡場景 : 初始化.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void OnInit() {

			// Outside the scenes accepted by CheckScene, the mode title starts hidden.
			if (!OBRORIO_Kit.CheckScene()) {
				
				HideMode();
				
			}
			
		}

		/// <summary>
		/// 選擇關卡場景 : 載入關卡.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void OnLevelWasLoaded()
		{
			// This runs before the load is forwarded, so ShowMode has already recomputed
			// CurrentMode for the newly active scene when UI_SceneMode handles it.
			IsShowMode = true;

			UI_SceneMode.OnLevelWasLoaded();
			
		}
		
		/// <summary>
		/// 選擇關卡場景 : 載入.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void OnLoadScene(string _loadTargetSceneName)
		{

			UI_SceneMode.OnLoadScene(_loadTargetSceneName);
			
			// Starting a scene load resets the title prompt to its inactive state.
			Title_Prompt.ReStatUnActive();
			
		}

		#endregion
		
		#region "Modes"

		/// <summary>
		/// 選擇關卡場景 : 開啟 模式.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ShowMode() {

			// Every mode is hidden first, so at most the one matching the active scene stays
			// visible afterwards.
			HideAllMode();
			
			CurrentMode = CheckInSceneModes();
			
			if (CurrentMode && !CurrentMode.activeSelf) {

				CurrentMode.SetActive(true);
				
			}
			
			if (Title_SceneModes) {
				
				Title_SceneModes.gameObject.SetActive(true);
				
			}
			
		}

		/// <summary>
		/// 選擇關卡場景 : 關閉 模式.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void HideMode() {

			if (OBRORIO_Kit.CheckScene()) {
				
				CurrentMode = CheckInSceneModes();
				
				if (CurrentMode && !CurrentMode.activeSelf) {
					
					CurrentMode.SetActive(false);
					
				}
				
			}
			
			if (Title_SceneModes) {
				
				Title_SceneModes.gameObject.SetActive(false);
				
			}
			
		}
		
		/// <summary>
		/// 選擇關卡場景 : 關閉全部 模式.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void HideAllMode() {

			// Null entries are skipped, but the array itself must exist. Start fills it when
			// Title_SceneModes is found.
			for (int i = 0; i < SceneModes.Length; i++) {
				
				if (SceneModes[i]) {
					
					SceneModes[i].SetActive(false);
					
				}
				
			}
			
		}
		
		#endregion
		
		#region "Setting Interactable"
		
		/// <summary>
		/// 選擇關卡場景 : 設定按鈕.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnInteractable_AllButton(bool _Interactable) {

			// The scene buttons are set before the buttons of the current mode. Both follow the
			// same value.
			OnInteractable_UIScenes(_Interactable);
			
			OnInteractable_Modes(_Interactable);
	
		}

		/// <summary>
		/// 選擇關卡場景 : 設定 場景.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnInteractable_UIScenes(bool _Interactable)
		{

			for (int i = 0; i < SceneButtons.Length; i++) {
				
				if (SceneButtons[i]) {
					
					SceneButtons[i].Interactable = _Interactable;
					
				}
				
			}
			
		}

		/// <summary>
		/// 選擇關卡場景 : 設定 模式.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnInteractable_Modes(bool _Interactable)
		{

			// With no current mode there are no mode buttons to toggle, so only the scene buttons
			// are affected by OnInteractable_AllButton.
			if (CurrentMode == null) {
				
				return;
				
			}
			
			// Mode buttons are looked up under a child of the current mode, not under
			// Title_SceneModes. A mode without that child has no buttons to toggle.
			var getUIMode = OBRORIO_Kit.FindChild(CurrentMode, OBRORIO_Path.CSharp_Info.Namespace + ".UI_Menu_Scene_Mode");

			if (getUIMode != null) { // 當前模式有存在按鈕.
				
				for (int i = 0; i < getUIMode.transform.childCount; i++) {
					
					OBRORIO_Button button = getUIMode.transform.GetChild(i).GetComponent<OBRORIO_Button>();
					
					// Children without a OBRORIO_Button are skipped, so layout or decoration
					// objects may sit beside the buttons.
					if (button) {
						
						button.Interactable = _Interactable;
						
					}

				}
				
			}
			
		}
		
		#endregion
		
		#region "Tools"

		/// <summary>
		/// 選擇關卡場景 : 檢查是否有相對應的 模式.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private GameObject CheckInSceneModes() {

			// 當前場景名稱.
			string currentSceneName = SceneManager.GetActiveScene().name;

			if (currentSceneName == null) {
				
				return null;
				
			}

			// 當前模式是否符合場景名稱.
			if (CurrentMode && CurrentMode.name.Equals(currentSceneName)) {
				
				return CurrentMode;
				
			}
			
			// 依據場景名稱找模式.
			for (int i = 0; i < SceneModes.Length; i++) {
			
				if (SceneModes[i].name.Equals(currentSceneName)) {
				
					return SceneModes[i];

				}
			
			}

			return null;

		}
		
		/// <summary>
		/// 選擇關卡場景 : 設定 標題.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetTitleActive(bool _active) {

			// The title tween is optional. Without a OBRORIO_UITweener on this object, the call
			// does nothing.
			if (UITweener) {
				
				UITweener.SetActive(_active);
				
			}
			
		}

		/// <summary>
		/// 選擇關卡場景 : 設定 提示.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetTitle_Prompt(bool _active, string _info) {
			
			if (Title_Prompt.enabled) {
				
				if (Title_Prompt) {
					
					Title_Prompt.SetActive(_active);
					
				}
				
			}

			// A null or empty message keeps the text already shown, so SetTitle_Prompt(false,
			// null) only hides the prompt.
			if (string.IsNullOrEmpty(_info)) {
				
				_info = Title_Prompt_Info.text;
				
			}

			if (Title_Prompt_Info) {
				
				Title_Prompt_Info.text = _info;
				
			}
			
		}
		
		#endregion
		
		#region "Events"

		/// <summary>
		/// 選擇關卡場景 :  改變場景玩法.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void OnChangeSceneMode(SceneMode _sceneMode)
		{
			
			// Mode changes are only forwarded. UI_SceneMode decides what the change means for the
			// menu.
			UI_SceneMode.OnChangeSceneMode(_sceneMode);
			
		}

		/// <summary>
		/// 選擇關卡場景 : 關閉 監控.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Close_Monitor() {

			// Only an active monitor is switched off. Repeated clicks after that do nothing, and
			// the prompt is hidden only on the click that actually stops monitoring.
			if (UIManager.ServerInfo.IsMonitor) {
				
				UIManager.ServerInfo.IsMonitor = false;

				SetTitle_Prompt(false, null);
				
			}
			
		}
		
		#endregion

	}

}
