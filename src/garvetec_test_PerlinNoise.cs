/*
 * Flickers a Light while m_Burning is set. Start picks a random offset between 0 and 100, so
 * separate instances sample different regions of Perlin noise. Update drives intensity, local
 * position and color from noise over time. Extinguish clears the flag and disables the light,
 * which stops Update from changing anything further.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class garvetec_test_PerlinNoise : MonoBehaviour
{
	private float m_Rnd;
	private bool m_Burning;
	private Light m_Light;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		m_Rnd = UnityEngine.Random.value * 100f;
		m_Light = GetComponent<Light>();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		if (!m_Burning)
		{
			return;
		}
		// PerlinNoise returns roughly 0 to 1, so intensity stays roughly between 0 and 4.
		m_Light.intensity = 4f * Mathf.PerlinNoise(m_Rnd + Time.time, m_Rnd + 1f + Time.time * 1f);
		float a = Mathf.PerlinNoise(m_Rnd + 1f + Time.time * 0.2f, m_Rnd + 2f + Time.time * 0.2f) - 0.1f;
		float b = Mathf.PerlinNoise(m_Rnd + 1f + Time.time * 0.2f, m_Rnd + 2f + Time.time * 0.2f) - 0.1f;
		float c = Mathf.PerlinNoise(m_Rnd + 1f + Time.time * 0.2f, m_Rnd + 2f + Time.time * 0.2f) - 0.1f;
		base.transform.localPosition = new Vector3(a, b, c) * 1f;
		m_Light.color = new Color(Mathf.PerlinNoise(Time.time, 0f), Mathf.PerlinNoise(0f, Time.time), Mathf.PerlinNoise(Time.time, Time.time));
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Extinguish()
	{
		m_Burning = false;
		m_Light.enabled = false;
	}
}
