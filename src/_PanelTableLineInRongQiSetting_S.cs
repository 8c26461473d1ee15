/*
 * A table row that highlights its cells in the same way as the FCS row, but through the shared
 * currentLineYP field, and converts between the ZhiLiang and mol inputs for one container entry.
 * Each EndEdit method parses its own field and shows a message box if parsing fails. Otherwise it
 * finds the yp entry whose symbol equals the row's GameObject name. It derives the other value
 * through that entry's fenziliang, stores both in the parallel yp_zhiliang and yp_mol lists, and
 * writes both fields back formatted.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

public class _PanelTableLineInRongQiSetting_S : MonoBehaviour
{
	/// <summary>
	/// Cached in Start and used only by OnPointDown to reach currentLineYP.
	/// </summary>
	private _RongQiSetting_S scriptRongQiSetting_S;

	public GameObject gmeButton1;

	public GameObject gmeButton2;

	public GameObject gmeButton3;

	public GameObject gmeButton4;

	public GameObject gmeRongQiSetting;

	public GameObject gmeInputFieldZhiLiang;

	public GameObject gmeInputFieldMol;

	/// <summary>
	/// Set from outside; both EndEdit methods return silently when it is null, but only after the
	/// parse check has passed.
	/// </summary>
	public ChemContainer chemContainer;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		gmeRongQiSetting = GameObject.Find(StringTable.Get(30234));
		scriptRongQiSetting_S = gmeRongQiSetting.GetComponent<_RongQiSetting_S>();
		if (Lab3D.showModel == StringTable.Get(13946) || Lab3D.showModel == StringTable.Get(6932))
		{
			gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, 0f);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnPointDown()
	{
		if (scriptRongQiSetting_S.currentLineYP != null)
		{
			// Deselects the previously stored row first, so each press leaves the earlier row
			// white before this one is tinted.
			scriptRongQiSetting_S.currentLineYP.GetComponent<_PanelTableLineInRongQiSetting_S>().OnPointExit();
		}
		gmeButton1.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
		gmeButton2.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
		gmeButton3.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
		gmeButton4.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
		gmeInputFieldZhiLiang.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
		gmeInputFieldMol.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
		scriptRongQiSetting_S.currentLineYP = gameObject;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnPointExit()
	{
		gmeButton1.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
		gmeButton2.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
		gmeButton3.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
		gmeButton4.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
		gmeInputFieldZhiLiang.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
		gmeInputFieldMol.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void EndEditMol()
	{
		float mol;
		// If parsing fails, the message box targets the mol field and neither the container nor
		// the texts change.
		if (!float.TryParse(gmeInputFieldMol.GetComponent<InputField>().text, out mol))
		{
			InputField inputField = gmeInputFieldMol.GetComponent<InputField>();
			Lab3D.ShowMessageBox(StringTable.Get(16256), StringTable.Get(30298), 0, inputField);
			return;
		}
		if (chemContainer == null)
		{
			return;
		}
		// yp, yp_zhiliang and yp_mol are indexed by the same i, so the lists must stay aligned;
		// only the first matching symbol is updated.
		for (int i = 0; i < chemContainer.yp.Count; i++)
		{
			if (gameObject.name == chemContainer.yp[i].symbol)
			{
				// The stored ZhiLiang value is mol × fenziliang: mol 0.5 with fenziliang 58.5
				// gives 29.25.
				chemContainer.yp_zhiliang[i] = mol * chemContainer.yp[i].fenziliang;
				chemContainer.yp_mol[i] = mol;
				// Both fields are rewritten with Lab3D.strNumberRule, so the typed text is
				// replaced by the formatted stored values.
				gmeInputFieldZhiLiang.GetComponent<InputField>().text = chemContainer.yp_zhiliang[i].ToString(Lab3D.strNumberRule);
				gmeInputFieldMol.GetComponent<InputField>().text = chemContainer.yp_mol[i].ToString(Lab3D.strNumberRule);
				return;
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void EndEditZhiLiang()
	{
		float zhiLiang;
		if (!float.TryParse(gmeInputFieldZhiLiang.GetComponent<InputField>().text, out zhiLiang))
		{
			InputField inputField = gmeInputFieldZhiLiang.GetComponent<InputField>();
			Lab3D.ShowMessageBox(StringTable.Get(16256), StringTable.Get(30326), 0, inputField);
			return;
		}
		if (chemContainer == null)
		{
			return;
		}
		// If no yp symbol matches the row's name, nothing is stored and the typed text stays as
		// entered.
		for (int i = 0; i < chemContainer.yp.Count; i++)
		{
			if (gameObject.name == chemContainer.yp[i].symbol)
			{
				chemContainer.yp_zhiliang[i] = zhiLiang;
				// This is the inverse of EndEditMol: 29.25 / 58.5 gives 0.5. A fenziliang of 0
				// yields float infinity or NaN rather than an exception.
				chemContainer.yp_mol[i] = zhiLiang / chemContainer.yp[i].fenziliang;
				gmeInputFieldZhiLiang.GetComponent<InputField>().text = chemContainer.yp_zhiliang[i].ToString(Lab3D.strNumberRule);
				gmeInputFieldMol.GetComponent<InputField>().text = chemContainer.yp_mol[i].ToString(Lab3D.strNumberRule);
				return;
			}
		}
	}
}
