/*
 * A table row that highlights its UI cells when pressed and writes an edited speed into the
 * container held by the _RongQiSetting_S object. Start finds that settings object by a
 * table-string name and caches its script. OnPointDown works with the script's shared
 * currentLineFCS field: the previously stored row is reset to white through its own OnPointExit,
 * then this row is tinted and stored. EndEditSpeed parses the speed text, rejects bad input with a
 * message box, and otherwise updates the fcs entries that match this row.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

public class _PanelTableLineFCSInRongQiSetting_S : MonoBehaviour
{
	/// <summary>
	/// Cached in Start; OnPointDown and EndEditSpeed dereference it, so both rely on Start having
	/// run and found the settings object.
	/// </summary>
	private _RongQiSetting_S scriptRongQiSetting_S;

	public GameObject gmeButtonFCS;

	public GameObject gmeInputFieldTiaoJian;

	public GameObject gmeInputFieldSpeed;

	/// <summary>
	/// EndEditSpeed parses this Text object's text; gmeInputFieldSpeed is used only for colouring
	/// and as the message box target.
	/// </summary>
	public GameObject textInPutFieldSpeed;

	public GameObject gmeInputFieldK;

	public GameObject gmeInputFieldJ;

	public GameObject gmeRongQiSetting;

	public ChemContainer chemContainer;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		gmeRongQiSetting = GameObject.Find(StringTable.Get(30234));
		scriptRongQiSetting_S = gmeRongQiSetting.GetComponent<_RongQiSetting_S>();
		// In the two display modes matched here, the row's local z is set to 0 while x and y are
		// kept.
		if (Lab3D.showModel == StringTable.Get(13946) || Lab3D.showModel == StringTable.Get(6932))
		{
			gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, 0f);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnPointDown()
	{
		// The previous row is reset before this one becomes current; pressing the same row again
		// resets it and then re-tints it.
		if (scriptRongQiSetting_S.currentLineFCS != null)
		{
			scriptRongQiSetting_S.currentLineFCS.GetComponent<_PanelTableLineFCSInRongQiSetting_S>().OnPointExit();
		}
		gmeButtonFCS.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
		gmeInputFieldTiaoJian.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
		gmeInputFieldSpeed.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
		gmeInputFieldK.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
		gmeInputFieldJ.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
		scriptRongQiSetting_S.currentLineFCS = gameObject;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnPointExit()
	{
		// Opaque white restores the default look; currentLineFCS is not cleared here.
		gmeButtonFCS.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
		gmeInputFieldTiaoJian.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
		gmeInputFieldSpeed.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
		gmeInputFieldK.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
		gmeInputFieldJ.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void EndEditSpeed()
	{
		float speed;
		InputField inputField;
		// A failed parse and a negative value show the same message and leave fcs unchanged; zero
		// is accepted.
		if (!float.TryParse(textInPutFieldSpeed.GetComponent<Text>().text, out speed))
		{
			inputField = gmeInputFieldSpeed.GetComponent<InputField>();
			Lab3D.ShowMessageBox(StringTable.Get(16256), StringTable.Get(30266), 0, inputField);
			return;
		}
		if (speed < 0f)
		{
			inputField = gmeInputFieldSpeed.GetComponent<InputField>();
			Lab3D.ShowMessageBox(StringTable.Get(16256), StringTable.Get(30266), 0, inputField);
			return;
		}
		for (int i = 0; i < scriptRongQiSetting_S.chemContainer.fcs.Count; i++)
		{
			// Every fcs entry whose name equals this row's GameObject name gets the speed, so
			// duplicate names are all updated, and no match changes nothing.
			if (scriptRongQiSetting_S.chemContainer.fcs[i].name == name)
			{
				scriptRongQiSetting_S.chemContainer.fcs[i].fSpeed = speed;
			}
		}
	}
}
