/*
 * Pauses play while this component is enabled: enabling sets the time scale to zero, applies the
 * configured brightness and shows the shared pause canvas with the configured text, and disabling
 * hides both. On start it waits one frame, then sends a status report through the socket client
 * when the current lesson is "CelestialBody".
 */
using System.Collections;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Baidu.VR
{
	public class PauseOnEnable : MonoBehaviour
	{
		public float Brightness;

		public string Text;

		protected Brightness.Controller brightnessCtrl;

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Start()
		{
			StartCoroutine(DelayReport());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnEnable()
		{
			// OnDisable nulls the controller, so after a disable the next enable builds a new one
			// rather than reusing it.
			if (brightnessCtrl != null)
			{
				brightnessCtrl.Show(Brightness);
			}
			else
			{
				brightnessCtrl = new Brightness.Controller(Brightness);
			}
			Time.timeScale = 0f;
			Singleton2<PauseCanvas>.Instance.SetText(Text);
			Singleton2<PauseCanvas>.Instance.Show();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnDisable()
		{
			if (brightnessCtrl != null)
			{
				brightnessCtrl.Hide();
				brightnessCtrl = null;
			}
			// Hide is only called while the canvas singleton still reports a valid instance.
			if (Singleton2<PauseCanvas>.IsInstanceValid)
			{
				Singleton2<PauseCanvas>.Instance.Hide();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private IEnumerator DelayReport()
		{
			// Resumes on the next frame before the lesson name is read.
			yield return null;
			if (Singleton2<SocketClient>.Instance.lessonName == "CelestialBody")
			{
				Report(2);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Report(int status)
		{
			LitJson.JsonData jsonData = new LitJson.JsonData();
			jsonData["status"] = (LitJson.JsonData)"report";
			jsonData["lessonName"] = (LitJson.JsonData)Singleton2<SocketClient>.Instance.lessonName;
			jsonData["sceneName"] = (LitJson.JsonData)Singleton2<SceneSwitch>.Instance.GetCurSceneName();
			jsonData["params"] = (LitJson.JsonData)status;
			// Yields an object whose "params" field holds the numeric status.
			string json = jsonData.ToJson();
			Singleton<SocketClientSingleton>.Instance.reportStatus(json);
		}
	}
}
