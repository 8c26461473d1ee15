/*
 * Runs the base class's highlighting steps inside Unity's per-frame camera image callback.
 */
using UnityEngine;

namespace HighlightingSystem
{
	public class HighlightingMobile : HighlightingBase
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnRenderImage(RenderTexture src, RenderTexture dst)
		{
			RenderHighlighting(src);
			// Only this call receives dst, which Unity passes to the next effect or the screen.
			BlitHighlighting(src, dst);
		}
	}
}
