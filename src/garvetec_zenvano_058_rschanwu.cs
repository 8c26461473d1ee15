/*
 * Fades a flare over time, then stops it and a smoke effect, and sticks this object to a matching
 * body it touches. Update drives the fade from elapsed time, while OnCollisionEnter parents and
 * freezes the object once.
 */
using UnityEngine;

public class garvetec_zenvano_058_rschanwu : MonoBehaviour
{
	public ParticleSystem flare;

	public ParticleSystem smoke;

	public Material partsysmat;

	private float timeForJiShi;

	private Color startColor;

	private Material mat;

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void Start()
	{
		// The initial color is cached so the fade in Update scales from a fixed base rather than
		// compounding each frame.
		startColor = flare.GetComponent<ParticleSystem>().GetComponent<Renderer>().material.GetColor(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(73394));
		mat = flare.GetComponent<ParticleSystem>().GetComponent<Renderer>().material;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void Update()
	{
		timeForJiShi += Time.deltaTime;
		if (timeForJiShi < 12f && timeForJiShi > 4f)
		{
			// The multiplier falls linearly from 1.0 at 4 s to 0.2 at 12 s, so at 8 s the color is
			// scaled by 0.6.
			mat.SetColor(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(73394), startColor * (1.4f - timeForJiShi * 0.1f));
			flare.transform.position += new Vector3(0f, 0.0001f, 0f) * Time.deltaTime;
		}
		else if (timeForJiShi >= 9f)
		{
			// This is reached only from 12 s on, since the first branch covers 4 to 12 s, and the
			// stops repeat every frame.
			flare.Stop();
			smoke.Stop();
		}
		if (base.transform.position.y < 0f)
		{
			base.transform.position = new Vector3(base.transform.position.x, 0f, base.transform.position.z);
		}
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void OnCollisionEnter(Collision other)
	{
		// Once attached, further collisions are ignored.
		if (base.transform.parent != null)
		{
			return;
		}
		GameObject objA = Lab3D.GetRootGameObjectFormChild(other.gameObject, 1);
		if (!objA.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(58196)))
		{
			return;
		}
		if (!(Mathf.Abs(objA.transform.position.x - base.transform.position.x) < 0.045f))
		{
			return;
		}
		base.transform.SetParent(objA.transform);
		base.transform.GetComponent<Rigidbody>().isKinematic = true;
		base.transform.localPosition = new Vector3(base.transform.localPosition.x, 0.0316f, 0f);
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public garvetec_zenvano_058_rschanwu()
	{
		cH8IXcwQY4Peh2qpAn.xrUtBVoaXtCT6B0w6a.pAGeiHyzAbsKF();
	}
}
