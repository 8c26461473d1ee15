using UnityEngine;

namespace OBRORIO.UI
{
	[RequireComponent(typeof(Canvas))]
	public class OBRORIO_UGUICanvasCameraAdd : MonoBehaviour

	{
		Canvas canvas;
		/// <summary>
		/// Checked every frame so the canvas follows OBRORIO_OBRORIO.MainCamera when that camera
		/// changes.
		/// </summary>
		void Update()
		{
			if (Canvas.worldCamera != OBRORIO_OBRORIO.MainCamera)
			{
				Canvas.worldCamera = OBRORIO_OBRORIO.MainCamera;
			}
		}
		public Canvas Canvas
		{
			get
			{
				if (canvas == null)
				{
					canvas = this.GetComponent<Canvas>();
				}
				return canvas;
			}
		}
	}
}
