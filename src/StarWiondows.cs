/*
 * A Unity component whose public method puts the game in a 1600 by 900 window, then loads another
 * scene.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;

public class StarWiondows : MonoBehaviour
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void StarOptic()
	{
		Screen.SetResolution(1600, 900, false);
		// The scene name comes from a keyed string lookup.
		SceneManager.LoadScene(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(28012));
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public StarWiondows()
	{
		cH8IXcwQY4Peh2qpAn.xrUtBVoaXtCT6B0w6a.JEOhpAuzEqwS2();
	}
}
