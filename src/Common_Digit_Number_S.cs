/*
 * Drives a seven-segment digit built from seven child objects, showing the character held in
 * Value. Start finds each segment child by name once. Update then calls UpdateShow every frame,
 * which switches on Value and turns each segment on or off. Nothing is cached between frames, so a
 * change to Value from another script or the inspector shows on the next frame.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public class Common_Digit_Number_S : MonoBehaviour
{
	/// <summary>
	/// Space blanks the digit, '-' lights only the middle bar, '0' to '9' show that digit, and any
	/// other character gets the default pattern.
	/// </summary>
	public char Value;

	/// <summary>
	/// Judging by the patterns in UpdateShow, Slice1 is the top bar, Slice4 the middle bar, Slice7
	/// the bottom bar, Slice2 and Slice5 the left bars, and Slice3 and Slice6 the right bars.
	/// </summary>
	private GameObject Slice1;

	private GameObject Slice2;

	private GameObject Slice3;

	private GameObject Slice4;

	private GameObject Slice5;

	private GameObject Slice6;

	private GameObject Slice7;

	/// <summary>
	/// Each looked-up name must match a direct child. If one doesn't, its field stays null and the
	/// first SetActive call on it in UpdateShow throws.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		Slice1 = GetChild(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(92560));
		Slice2 = GetChild(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(92576));
		Slice3 = GetChild(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(92592));
		Slice4 = GetChild(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(92608));
		Slice5 = GetChild(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(92624));
		Slice6 = GetChild(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(92640));
		Slice7 = GetChild(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(92656));
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		UpdateShow();
	}

	/// <summary>
	/// Enumerating a Transform visits only its direct children, so deeper descendants are never
	/// found. With duplicate names the first child in sibling order wins, and the method returns
	/// null when nothing matches.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private GameObject GetChild(string childName)
	{
		foreach (Transform item in base.gameObject.transform)
		{
			if (item.gameObject.name == childName)
			{
				return item.gameObject;
			}
		}
		return null;
	}

	/// <summary>
	/// Every case sets all seven segments, so the result never depends on the previous frame's
	/// pattern. For example, '7' lights Slice1, Slice3 and Slice6.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void UpdateShow()
	{
		char c = Value;
		switch (c)
		{
		case ' ':
			Slice1.SetActive(false);
			Slice2.SetActive(false);
			Slice3.SetActive(false);
			Slice4.SetActive(false);
			Slice5.SetActive(false);
			Slice6.SetActive(false);
			Slice7.SetActive(false);
			break;
		case '-':
			Slice1.SetActive(false);
			Slice2.SetActive(false);
			Slice3.SetActive(false);
			Slice4.SetActive(true);
			Slice5.SetActive(false);
			Slice6.SetActive(false);
			Slice7.SetActive(false);
			break;
		case '0':
			Slice1.SetActive(true);
			Slice2.SetActive(true);
			Slice3.SetActive(true);
			Slice4.SetActive(false);
			Slice5.SetActive(true);
			Slice6.SetActive(true);
			Slice7.SetActive(true);
			break;
		case '1':
			Slice1.SetActive(false);
			Slice2.SetActive(false);
			Slice3.SetActive(true);
			Slice4.SetActive(false);
			Slice5.SetActive(false);
			Slice6.SetActive(true);
			Slice7.SetActive(false);
			break;
		case '2':
			Slice1.SetActive(true);
			Slice2.SetActive(false);
			Slice3.SetActive(true);
			Slice4.SetActive(true);
			Slice5.SetActive(true);
			Slice6.SetActive(false);
			Slice7.SetActive(true);
			break;
		case '3':
			Slice1.SetActive(true);
			Slice2.SetActive(false);
			Slice3.SetActive(true);
			Slice4.SetActive(true);
			Slice5.SetActive(false);
			Slice6.SetActive(true);
			Slice7.SetActive(true);
			break;
		case '4':
			Slice1.SetActive(false);
			Slice2.SetActive(true);
			Slice3.SetActive(true);
			Slice4.SetActive(true);
			Slice5.SetActive(false);
			Slice6.SetActive(true);
			Slice7.SetActive(false);
			break;
		case '5':
			Slice1.SetActive(true);
			Slice2.SetActive(true);
			Slice3.SetActive(false);
			Slice4.SetActive(true);
			Slice5.SetActive(false);
			Slice6.SetActive(true);
			Slice7.SetActive(true);
			break;
		case '6':
			Slice1.SetActive(true);
			Slice2.SetActive(true);
			Slice3.SetActive(false);
			Slice4.SetActive(true);
			Slice5.SetActive(true);
			Slice6.SetActive(true);
			Slice7.SetActive(true);
			break;
		case '7':
			Slice1.SetActive(true);
			Slice2.SetActive(false);
			Slice3.SetActive(true);
			Slice4.SetActive(false);
			Slice5.SetActive(false);
			Slice6.SetActive(true);
			Slice7.SetActive(false);
			break;
		case '8':
			Slice1.SetActive(true);
			Slice2.SetActive(true);
			Slice3.SetActive(true);
			Slice4.SetActive(true);
			Slice5.SetActive(true);
			Slice6.SetActive(true);
			Slice7.SetActive(true);
			break;
		case '9':
			Slice1.SetActive(true);
			Slice2.SetActive(true);
			Slice3.SetActive(true);
			Slice4.SetActive(true);
			Slice5.SetActive(false);
			Slice6.SetActive(true);
			Slice7.SetActive(true);
			break;
		// '\0' and letters land here, lighting every segment except the bottom bar.
		default:
			Slice1.SetActive(true);
			Slice2.SetActive(true);
			Slice3.SetActive(true);
			Slice4.SetActive(true);
			Slice5.SetActive(true);
			Slice6.SetActive(true);
			Slice7.SetActive(false);
			break;
		}
	}
}
