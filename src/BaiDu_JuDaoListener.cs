/*
 * Hooks the VR pause layer to this scene's playback: pause or play notifications set
 * Lab3D.iPlayStation and pause or resume iTween, and a start notification loads a sightseeing
 * scene named from the launch parameter.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Baidu.VR;

public class BaiDu_JuDaoListener : MonoBehaviour {
	private VRXPauseBase vrxPause;

	private void Start () {
		vrxPause = GetComponent<VRXPauseBase>();
		GameObject.Find("LeftVR").SetActive(false);
		GameObject.Find("CameraMain").AddComponent<CameraMain_S>();
		DestroyImmediate(gameObject);
	}
	
	private void Update () {
		if (CameraMain_S.IsVR) {
			vrxPause.Text = "轻触左键返回";
			return;
		}
		vrxPause.Text = "轻触左键返回";
	}

	private void OnActionNotify(VRXNotify notify, uint taskid) {
		if (notify == VRXNotify.NOTIFY_PAUSE) {
			Lab3D.iPlayStation = 2;
			iTween.Pause();
		}
		else if (notify == VRXNotify.NOTIFY_PLAY) {
			Lab3D.iPlayStation = 1;
			iTween.Resume();
		}
		else if (notify == VRXNotify.NOTIFY_START) {
			if(Time.timeScale <= 0){
				return;
			}

			string param = Singleton2<VRX>.Instance.ExecParam.param;
			if (param.StartsWith("com.tordelia.vrxaar_20160615_")) {
				// The text after the last underscore names the scene, so a parameter ending in _07
				// loads Main_SightSeeing_07.
				string sceneName = "Main_SightSeeing_" + param.Substring(param.LastIndexOf('_') + 1, param.Length - param.LastIndexOf('_') - 1);
				Lab3D.Init1();
				SceneManager.LoadSceneAsync(sceneName);
			}
		}
	}
}
