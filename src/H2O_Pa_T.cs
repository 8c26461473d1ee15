/*
 * Converts a pressure in pascals into a temperature by piecewise-linear interpolation over a fixed
 * 40-row table. The static constructor only allocates the table, Init fills it and GetT reads it,
 * so Init must run before GetT gives meaningful results. Pressures outside the table are clamped
 * to its first or last temperature.
 */
using UnityEngine;
using System.Runtime.CompilerServices;


public static class H2O_Pa_T
{
	/// <summary>
	/// Rows of (pressure, temperature) with pressures strictly ascending; GetT relies on that order
	/// to find the bracketing pair.
	/// </summary>
	private static float[,] fPaT;

	[MethodImpl(MethodImplOptions.NoInlining)]
	static H2O_Pa_T()
	{
		// Every entry starts at zero, so until Init runs GetT returns 0 for pressures below
		// 101325.
		H2O_Pa_T.fPaT = new float[40, 2];
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void Init()
	{
		H2O_Pa_T.fPaT[0, 0] = 1000f;
		H2O_Pa_T.fPaT[0, 1] = 6.9696f;
		H2O_Pa_T.fPaT[1, 0] = 2000f;
		H2O_Pa_T.fPaT[1, 1] = 17.495f;
		H2O_Pa_T.fPaT[2, 0] = 3000f;
		H2O_Pa_T.fPaT[2, 1] = 24.079f;
		H2O_Pa_T.fPaT[3, 0] = 4000f;
		H2O_Pa_T.fPaT[3, 1] = 28.96f;
		H2O_Pa_T.fPaT[4, 0] = 5000f;
		H2O_Pa_T.fPaT[4, 1] = 32.874f;
		H2O_Pa_T.fPaT[5, 0] = 6000f;
		H2O_Pa_T.fPaT[5, 1] = 36.159f;
		H2O_Pa_T.fPaT[6, 0] = 7000f;
		H2O_Pa_T.fPaT[6, 1] = 39f;
		H2O_Pa_T.fPaT[7, 0] = 8000f;
		H2O_Pa_T.fPaT[7, 1] = 41.509f;
		H2O_Pa_T.fPaT[8, 0] = 9000f;
		H2O_Pa_T.fPaT[8, 1] = 43.761f;
		H2O_Pa_T.fPaT[9, 0] = 10000f;
		H2O_Pa_T.fPaT[9, 1] = 45.806f;
		H2O_Pa_T.fPaT[10, 0] = 20000f;
		H2O_Pa_T.fPaT[10, 1] = 60.058f;
		H2O_Pa_T.fPaT[11, 0] = 30000f;
		H2O_Pa_T.fPaT[11, 1] = 69.095f;
		H2O_Pa_T.fPaT[12, 0] = 40000f;
		H2O_Pa_T.fPaT[12, 1] = 75.857f;
		H2O_Pa_T.fPaT[13, 0] = 50000f;
		H2O_Pa_T.fPaT[13, 1] = 81.317f;
		H2O_Pa_T.fPaT[14, 0] = 60000f;
		H2O_Pa_T.fPaT[14, 1] = 85.926f;
		H2O_Pa_T.fPaT[15, 0] = 70000f;
		H2O_Pa_T.fPaT[15, 1] = 89.932f;
		H2O_Pa_T.fPaT[16, 0] = 80000f;
		H2O_Pa_T.fPaT[16, 1] = 93.486f;
		H2O_Pa_T.fPaT[17, 0] = 90000f;
		H2O_Pa_T.fPaT[17, 1] = 96.687f;
		H2O_Pa_T.fPaT[18, 0] = 100000f;
		H2O_Pa_T.fPaT[18, 1] = 99.606f;
		H2O_Pa_T.fPaT[19, 0] = 101325f;
		H2O_Pa_T.fPaT[19, 1] = 100f;
		H2O_Pa_T.fPaT[20, 0] = 202650f;
		H2O_Pa_T.fPaT[20, 1] = 119.6f;
		H2O_Pa_T.fPaT[21, 0] = 303975f;
		H2O_Pa_T.fPaT[21, 1] = 132.9f;
		H2O_Pa_T.fPaT[22, 0] = 405300f;
		H2O_Pa_T.fPaT[22, 1] = 142.9f;
		H2O_Pa_T.fPaT[23, 0] = 506625f;
		H2O_Pa_T.fPaT[23, 1] = 151.1f;
		H2O_Pa_T.fPaT[24, 0] = 607950f;
		H2O_Pa_T.fPaT[24, 1] = 158.1f;
		H2O_Pa_T.fPaT[25, 0] = 709275f;
		H2O_Pa_T.fPaT[25, 1] = 164.2f;
		H2O_Pa_T.fPaT[26, 0] = 810600f;
		H2O_Pa_T.fPaT[26, 1] = 169.6f;
		H2O_Pa_T.fPaT[27, 0] = 911925f;
		H2O_Pa_T.fPaT[27, 1] = 174.5f;
		H2O_Pa_T.fPaT[28, 0] = 1013250f;
		H2O_Pa_T.fPaT[28, 1] = 179f;
		H2O_Pa_T.fPaT[29, 0] = 1114575f;
		H2O_Pa_T.fPaT[29, 1] = 183.2f;
		H2O_Pa_T.fPaT[30, 0] = 1215900f;
		H2O_Pa_T.fPaT[30, 1] = 187.1f;
		H2O_Pa_T.fPaT[31, 0] = 1317225f;
		H2O_Pa_T.fPaT[31, 1] = 190.7f;
		H2O_Pa_T.fPaT[32, 0] = 1418550f;
		H2O_Pa_T.fPaT[32, 1] = 194.1f;
		H2O_Pa_T.fPaT[33, 0] = 1519875f;
		H2O_Pa_T.fPaT[33, 1] = 197.4f;
		H2O_Pa_T.fPaT[34, 0] = 1621200f;
		H2O_Pa_T.fPaT[34, 1] = 200.4f;
		H2O_Pa_T.fPaT[35, 0] = 1722525f;
		H2O_Pa_T.fPaT[35, 1] = 203.4f;
		H2O_Pa_T.fPaT[36, 0] = 1823850f;
		H2O_Pa_T.fPaT[36, 1] = 206.1f;
		H2O_Pa_T.fPaT[37, 0] = 1925175f;
		H2O_Pa_T.fPaT[37, 1] = 208.8f;
		H2O_Pa_T.fPaT[38, 0] = 2026500f;
		H2O_Pa_T.fPaT[38, 1] = 211.4f;
		H2O_Pa_T.fPaT[39, 0] = 2735775f;
		H2O_Pa_T.fPaT[39, 1] = 227f;
	}


	[MethodImpl(MethodImplOptions.NoInlining)]
	public static float GetT(float fPa)
	{
		// In the Climate scene the pressure is ignored and 100 is returned.
		if (Lab3D.currentSceneName == "Climate")
		{
			return 100f;
		}
		// An exact 101325 returns 100 without a search; the upper loop would give the same value
		// from row 19.
		if (fPa == 101325f)
		{
			return 100f;
		}
		if (fPa < 101325f)
		{
			// Searches half-open intervals [row i-1, row i). For 1500, rows 1000 and 2000 bracket
			// it with fraction 0.5, giving 6.9696 + 0.5 × 10.5254 ≈ 12.23.
			for (int i = 1; i < 40; i++)
			{
				if (fPa >= H2O_Pa_T.fPaT[i - 1, 0] && fPa < H2O_Pa_T.fPaT[i, 0])
				{
					return H2O_Pa_T.fPaT[i - 1, 1] + (H2O_Pa_T.fPaT[i, 1] - H2O_Pa_T.fPaT[i - 1, 1]) * ((fPa - H2O_Pa_T.fPaT[i - 1, 0]) / (H2O_Pa_T.fPaT[i, 0] - H2O_Pa_T.fPaT[i - 1, 0]));
				}
			}
			// Pressures under 1000, including negatives, match no interval and clamp to the first
			// row's 6.9696.
			return H2O_Pa_T.fPaT[0, 1];
		}
		else
		{
			// Starting at 20 skips rows this branch cannot match. For 250000, rows 202650 and
			// 303975 bracket it with fraction ≈ 0.467, so 119.6 + 0.467 × 13.3 ≈ 125.8.
			for (int j = 20; j < 40; j++)
			{
				if (fPa >= H2O_Pa_T.fPaT[j - 1, 0] && fPa < H2O_Pa_T.fPaT[j, 0])
				{
					return H2O_Pa_T.fPaT[j - 1, 1] + (H2O_Pa_T.fPaT[j, 1] - H2O_Pa_T.fPaT[j - 1, 1]) * ((fPa - H2O_Pa_T.fPaT[j - 1, 0]) / (H2O_Pa_T.fPaT[j, 0] - H2O_Pa_T.fPaT[j - 1, 0]));
				}
			}
			// Pressures at or above 2735775 clamp to 227; NaN also ends here, since every
			// comparison with it is false.
			return H2O_Pa_T.fPaT[39, 1];
		}
	}
}
