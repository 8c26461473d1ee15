/*
 * Pauses the game for the VR layer: entering pause stops game time, pauses playing audio, dims the
 * view and shows canvas text, and leaving pause undoes all of it. Entering Pause, and returning to
 * Playing from Pause, are reported as JSON over the socket. OnStartPlay uses the lock scene name
 * to decide whether to lock or unlock.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Baidu.VR;
using LitJson;

public class VRXPauseBase : IVRXPause {
	public float Brightness;
	public string Text;
	public string TextWhileStoped;
	private string LockSceneName;

	private bool _existLockScene;
	private bool _checkedLockScene;
	/// <summary>
	/// Computed on first read and then cached: true only if a scene named LockSceneName is found
	/// and has a build index of zero or more.
	/// </summary>
	private bool ExistLockScene {
		get {
			if (!_checkedLockScene) {
				var scene = SceneManager.GetSceneByName(LockSceneName);
				_existLockScene = (scene.name != null && scene.buildIndex >= 0);
				_checkedLockScene = true;
			}
			return _existLockScene;
		}
	}

	protected List<AudioSource> playingList = new List<AudioSource>();
	protected AudioSource[] currAudios;

	protected Baidu.VR.Brightness.Controller brightnessCtrl;
	private bool _pauseCanvasShowing;
	private bool PauseCanvasShowing {
		get	{
			return _pauseCanvasShowing;
		}
		// Setting the same value does nothing, and hiding is skipped if the canvas singleton no
		// longer exists.
		set {
			if (value == _pauseCanvasShowing)
				return;
			_pauseCanvasShowing = value;
			if (_pauseCanvasShowing)
				Singleton2<PauseCanvas>.Instance.Show();
			else if (Singleton2<PauseCanvas>.IsInstanceValid)
				Singleton2<PauseCanvas>.Instance.Hide();
		}
	}

	/// <summary>
	/// While not playing, this pauses any source from the pause-time snapshot that has started
	/// again and records it so it is resumed later.
	/// </summary>
	private void Update () {
		if (Status == PauseStatus.Playing)
			return;
		if (currAudios == null || currAudios.Length == 0)
			return;
		var curr = currAudios;
		for (var i = 0; i < curr.Length; i++) {
			var audioSource = curr[i];
			if (audioSource && audioSource.isPlaying) {
				audioSource.Pause();
				playingList.Add(audioSource);
			}
		}
	}

	protected override void OnPlayingEnter() {
		// Only a return from Pause is reported, not a return from Lock.
		if (_lastStatus == PauseStatus.Pause)
			Report(2);
	}
	protected override void OnPauseEnter() {
		SetBrightnessAndText(Brightness, Text);
		Report(4);
	}
	protected override void OnLockEnter() {
		SetBrightnessAndText(0f, TextWhileStoped);
	}
	/// <summary>
	/// Sources playing at this moment are paused and kept in playingList, so OnStatusDownFromPause
	/// resumes only those.
	/// </summary>
	protected override void OnStatusUpToPause() {
		Time.timeScale = 0;
		playingList.Clear();
		currAudios = AudioSource.FindObjectsOfType<AudioSource>();
		if (currAudios.Length == 0)
			return;
		foreach (var audio in currAudios) {
			if (!audio.isPlaying)
				continue;
			audio.Pause();
			playingList.Add(audio);
		}
	}
	protected override void OnStatusDownFromPause() {
		Time.timeScale = 1;
		ClearBrightnessAndText();
		if (playingList != null && playingList.Count > 0) {
			foreach (var audio in playingList) {
				// Sources destroyed during the pause compare equal to null and are skipped.
				if (audio == null)
					continue;
				audio.UnPause();
			}
			playingList.Clear();
		}
	}

	private void Report(int status) {
		var jd = new JsonData();
		jd["source"] = "1";
		jd["lessonid"] = Singleton2<SocketClient>.Instance.lessonName;
		jd["sceneName"] = Singleton2<SceneSwitch>.Instance.GetCurSceneName();
		jd["status"] = status;
		var json = jd.ToJson();
		Singleton<SocketClientSingleton>.Instance.reportStatus(json);
	}

	private void SetBrightnessAndText(float brightness, string text) {
		if (brightnessCtrl == null) {
			// The first call builds the controller at this brightness, and later calls reuse it.
			brightnessCtrl = new Baidu.VR.Brightness.Controller(brightness);
		}
		else {
			brightnessCtrl.Show(brightness);
		}
		// Null or empty text hides the canvas, leaving only the dimming.
		if (string.IsNullOrEmpty(text)) {
			PauseCanvasShowing = false;
			return;
		}
		Singleton2<PauseCanvas>.Instance.SetText(text);
		PauseCanvasShowing = true;
	}

	private void ClearBrightnessAndText() {
		if (brightnessCtrl != null) {
			brightnessCtrl.Hide();
			// The controller is dropped so the next pause builds a fresh one.
			brightnessCtrl = null;
		}
		PauseCanvasShowing = false;
	}
	
	public override IVRXPause.SolveStartPlayerResult OnStartPlay(VRXTarget target) {
		if (!ExistLockScene) {
			if (target.sceneName == LockSceneName) {
				// This is read before TryLock so the reply uses the paused state from before the
				// lock attempt: if already paused the result is Reject, otherwise the request is
				// accepted after the status switch.
				var paused = mPaused;
				if (TryLock()) {
					return paused ? IVRXPause.SolveStartPlayerResult.Reject : IVRXPause.SolveStartPlayerResult.AcceptInterestAfterStatusSwitch;
				}
				return IVRXPause.SolveStartPlayerResult.Reject;
			}
			else {
				if (TryUnlock()) {
					return IVRXPause.SolveStartPlayerResult.Accept;
				}
			}
		}
		return IVRXPause.SolveStartPlayerResult.AcceptInterest;
	}
}
