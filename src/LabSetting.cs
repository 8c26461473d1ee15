/*
 * Holds lab display settings, such as the surroundings name, colours, light levels, shadow and
 * reflection switches, anti-aliasing level and glass material values, and can copy them from
 * another instance.
 */
using UnityEngine;

public class LabSetting
{
	public string strSurrounding;

	public Color colGB;

	public float fHJLight;

	public float fSYLight;

	public bool isShadow;

	public bool isRefect;

	public int iAntiAliasing;

	public Color colGlass;

	public float fMetallicGlass;

	public float fSmoothnessGlass;

	/// <summary>
	/// Assigns each field from the source; Color is a struct, so later changes to the source's
	/// colours do not reach this instance.
	/// </summary>
	public void Copy(LabSetting from)
	{
		strSurrounding = from.strSurrounding;
		colGB = from.colGB;
		fHJLight = from.fHJLight;
		fSYLight = from.fSYLight;
		isShadow = from.isShadow;
		isRefect = from.isRefect;
		iAntiAliasing = from.iAntiAliasing;
		colGlass = from.colGlass;
		fMetallicGlass = from.fMetallicGlass;
		fSmoothnessGlass = from.fSmoothnessGlass;
	}

	public void LoadSetting()
	{
	}

	public void SaveSetting()
	{
	}
}
