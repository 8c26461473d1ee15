/*
 * A floating panel that follows a world object on screen and uses a slider to set how much of one
 * chemical that object's container holds. Start resolves the LabObjectChem for gmeRelative and
 * reads midu and fenziliang for chemName from ChemCommon.all_yp. Update repositions the panel
 * every frame. On each slider change, OnValueChangeSlide recomputes the ZhiLiang and mol labels
 * and refills the container.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

public class _PanelYaoChi_Setting_S : MonoBehaviour
{
	public Vector2 relativePosition;

	private LabObjectChem labObject;

	public GameObject gmeRelative;

	public Slider gmeSlider;

	public Text gmeTextZhiLiang;

	public Text gmeTextMol;

	private float maxTiJi;

	public string chemName;

	private string ShowName;

	private float maxZhiLing;

	private float FenZiLiang;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		labObject = Lab3D.FindLabObjectByGameObject(gmeRelative) as LabObjectChem;
		// Scaling by 3 matches the slider × 3 ml passed to AddYP_By_ml, so a slider value of 1
		// corresponds to 3 ml; midu 1.2 gives maxZhiLing 3.6.
		maxZhiLing = ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index(chemName)].midu * 3f;
		FenZiLiang = ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index(chemName)].fenziliang;
		gmeSlider.value = 1f;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		if (gmeRelative != null)
		{
			Vector3 screenPosition = Camera.main.WorldToScreenPoint(gmeRelative.transform.position);
			// relativePosition is an offset in screen pixels from the projected object, and z is
			// fixed at 0.
			transform.position = new Vector3(screenPosition.x + relativePosition.x, screenPosition.y + relativePosition.y, 0f);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnValueChangeSlide()
	{
		// Slider 0.5 with maxZhiLing 3.6 gives 1.8; with FenZiLiang 18 the mol label shows 0.1.
		float zhiLiang = gmeSlider.value * maxZhiLing;
		gmeTextZhiLiang.text = zhiLiang.ToString(StringTable.Get(30196)) + StringTable.Get(30206);
		float mol = zhiLiang / FenZiLiang;
		gmeTextMol.text = mol.ToString(StringTable.Get(30212)) + StringTable.Get(30224);
		// ClearYP runs before AddYP_By_ml, which is called with slider × 3 (slider 0.5 gives 1.5)
		// for chemName.
		labObject.chemContainer.ClearYP();
		labObject.chemContainer.AddYP_By_ml(chemName, gmeSlider.value * 3f);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnPointDown()
	{
		// Sets the global flag to true; nothing in this class sets it back.
		Lab3D.isMouseCtrlButton = true;
	}
}
