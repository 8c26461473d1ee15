/*
 * Six category buttons share one pattern of press, hover-enter and hover-exit handlers. A press
 * stores that button's key string in the static Garvetec_Chu_Labs.currentNode, resets colours with
 * AllZhiShiDianInitColor, tints the pressed button orange, calls RefreshLabs and SearchLab, shows
 * or hides gmePanelItems by _style, titles the panel with the button's caption and records the
 * button as LastBtn 1 to 6. Hover-enter turns the button's label white. Hover-exit turns it grey
 * again only when currentNode holds a different key, so the selected button's label stays white.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

//---------TongBu First

public partial class _CanvasHomeTongBu_S : MonoBehaviour
{
	#region KC_SHENGTAI_LX button
	[MethodImpl(MethodImplOptions.NoInlining)]

	public void OnLiXueDown()
    {
		// Set first: each Exit handler compares currentNode with its own key, and this value is
		// already in place when the refresh and search calls below run.
		Garvetec_Chu_Labs.currentNode = EncryptedStrings.Get(11112);
		// Runs before this button is tinted, so whatever it resets cannot undo the orange applied
		// next.
		AllZhiShiDianInitColor();

		ColorBlock cbColor;
		// ColorBlock is a struct, so this is a copy and editing it alone changes nothing on the
		// button.
		cbColor = gmeButtonLiXue.GetComponent<Button>().colors;
		// Normal and highlighted both get orange, so the pressed button stays orange while the
		// pointer is over it.
		cbColor.normalColor = Lab3D.colorOrange;
		cbColor.highlightedColor = Lab3D.colorOrange;
		// Writing the edited copy back is what applies the new colours.
		gmeButtonLiXue.GetComponent<Button>().colors = cbColor;

        RefreshLabs();
		SearchLab();

        // Only 1 and 0 are handled; any other _style value leaves the panel in whatever active
        // state it already had.
        switch(_style )
        {
            case 1:
		        gmePanelItems.SetActive(true);
                break;
            case 0:
        		gmePanelItems.SetActive(false);
                break;
        }

		// The title comes from the button's first child, which must exist and carry a Text
		// component, or this line throws.
		gmePanelItemsTitleText.GetComponent<Text>().text = gmeButtonLiXue.transform.GetChild(0).GetComponent<Text>().text;

		// Each button stores its own number here: 1 for this one, up to 6 for the last one.
		LastBtn = 1;
    }
    
	[MethodImpl(MethodImplOptions.NoInlining)]

	public void OnLiXueEnter()
    {
        // The label is looked up by a name prefix rather than by child index, unlike the title
        // copy in the press handler.
        Lab3D.GetChildGameObjectStartsWith(gmeButtonLiXue, EncryptedStrings.Get(5554)).GetComponent<Text>().color = Color.white;
    }
    
	[MethodImpl(MethodImplOptions.NoInlining)]

	public void OnLiXueExit()
    {
		GameObject gmeBtnTextObject = Lab3D.GetChildGameObjectStartsWith(gmeButtonLiXue, EncryptedStrings.Get(5554));
		// Example: after OnNengLiangDown has run, currentNode holds key 11124, so leaving this
		// button greys its label, while leaving the NengLiang button keeps its label white.
		if (Garvetec_Chu_Labs.currentNode != EncryptedStrings.Get(11112))
		{
			// All three channels are equal, so this is a neutral grey.
			gmeBtnTextObject.GetComponent<Text>().color = new Color(0.6039216f, 0.6039216f, 0.6039216f);
		}
	}
    #endregion

    #region KC_SHENGTAI_NL button
	[MethodImpl(MethodImplOptions.NoInlining)]

	public void OnNengLiangDown()
    {
		// Same flow as OnLiXueDown, with key 11124, which OnNengLiangExit checks.
		Garvetec_Chu_Labs.currentNode = EncryptedStrings.Get(11124);
		AllZhiShiDianInitColor();

		ColorBlock cbColor;
		cbColor = gmeButtonNengLiang.GetComponent<Button>().colors;
		cbColor.normalColor = Lab3D.colorOrange;
		cbColor.highlightedColor = Lab3D.colorOrange;
		gmeButtonNengLiang.GetComponent<Button>().colors = cbColor;

        RefreshLabs();
		SearchLab();

        switch (_style)
        {
            case 1:
        	    gmePanelItems.SetActive(true);
                break;
            case 0:
        		gmePanelItems.SetActive(false);
                break;
        }

		gmePanelItemsTitleText.GetComponent<Text>().text = gmeButtonNengLiang.transform.GetChild(0).GetComponent<Text>().text;
		// Number 2 marks NengLiang as the last pressed button.
		LastBtn = 2;
    }
    
	[MethodImpl(MethodImplOptions.NoInlining)]

	public void OnNengLiangEnter()
    {
        Lab3D.GetChildGameObjectStartsWith(gmeButtonNengLiang, EncryptedStrings.Get(5554)).GetComponent<Text>().color = Color.white;
    }
    
	[MethodImpl(MethodImplOptions.NoInlining)]

	public void OnNengLiangExit()
    {
		GameObject gmeBtnTextObject = Lab3D.GetChildGameObjectStartsWith(gmeButtonNengLiang, EncryptedStrings.Get(5554));
		// Stays white only while 11124 is the current node.
		if (Garvetec_Chu_Labs.currentNode != EncryptedStrings.Get(11124))
		{
			gmeBtnTextObject.GetComponent<Text>().color = new Color(0.6039216f, 0.6039216f, 0.6039216f);
		}
	}
    #endregion

    #region KC_SHENGTAI_GX button
	[MethodImpl(MethodImplOptions.NoInlining)]

	public void OnGuangXueDown()
    {
		// Key 11136 pairs with the check in OnGuangXueExit; the two must match or the label greys
		// even while this button is selected.
		Garvetec_Chu_Labs.currentNode = EncryptedStrings.Get(11136);
		AllZhiShiDianInitColor();

		ColorBlock cbColor;
		cbColor = gmeButtonGuangXue.GetComponent<Button>().colors;
		cbColor.normalColor = Lab3D.colorOrange;
		cbColor.highlightedColor = Lab3D.colorOrange;
		gmeButtonGuangXue.GetComponent<Button>().colors = cbColor;

        RefreshLabs();
		SearchLab();

        switch (_style)
        {
            case 1:
		        gmePanelItems.SetActive(true);
                break;
            case 0:
        		gmePanelItems.SetActive(false);
                break;
        }

		gmePanelItemsTitleText.GetComponent<Text>().text = gmeButtonGuangXue.transform.GetChild(0).GetComponent<Text>().text;
		// Number 3 marks GuangXue.
		LastBtn = 3;
    }
    
	[MethodImpl(MethodImplOptions.NoInlining)]

	public void OnGuangXueEnter()
    {
        Lab3D.GetChildGameObjectStartsWith(gmeButtonGuangXue, EncryptedStrings.Get(5554)).GetComponent<Text>().color = Color.white;
    }
    
	[MethodImpl(MethodImplOptions.NoInlining)]

	public void OnGuangXueExit()
    {
		GameObject gmeBtnTextObject = Lab3D.GetChildGameObjectStartsWith(gmeButtonGuangXue, EncryptedStrings.Get(5554));
		// The grey is skipped only while GuangXue is the current node.
		if (Garvetec_Chu_Labs.currentNode != EncryptedStrings.Get(11136))
		{
			gmeBtnTextObject.GetComponent<Text>().color = new Color(0.6039216f, 0.6039216f, 0.6039216f);
		}
    }
    #endregion

    #region KC_SHENGTAI_DX button
	[MethodImpl(MethodImplOptions.NoInlining)]

	public void OnDianXueDown()
    {
		// Key 11154, also compared in OnDianXueExit.
		Garvetec_Chu_Labs.currentNode = EncryptedStrings.Get(11154);
		AllZhiShiDianInitColor();

		ColorBlock cbColor;
		cbColor = gmeButtonDianXue.GetComponent<Button>().colors;
		cbColor.normalColor = Lab3D.colorOrange;
		cbColor.highlightedColor = Lab3D.colorOrange;
		gmeButtonDianXue.GetComponent<Button>().colors = cbColor;

        RefreshLabs();
		SearchLab();

        switch (_style)
        {
            case 1:
        		gmePanelItems.SetActive(true);
                break;
            case 0:
        		gmePanelItems.SetActive(false);
                break;
        }

		gmePanelItemsTitleText.GetComponent<Text>().text = gmeButtonDianXue.transform.GetChild(0).GetComponent<Text>().text;
		// Number 4 marks DianXue.
		LastBtn = 4;
    }
    
	[MethodImpl(MethodImplOptions.NoInlining)]

	public void OnDianXueEnter()
    {
        Lab3D.GetChildGameObjectStartsWith(gmeButtonDianXue, EncryptedStrings.Get(5554)).GetComponent<Text>().color = Color.white;
    }
    
	[MethodImpl(MethodImplOptions.NoInlining)]

	public void OnDianXueExit()
    {
		GameObject gmeBtnTextObject = Lab3D.GetChildGameObjectStartsWith(gmeButtonDianXue, EncryptedStrings.Get(5554));
		// Keeps the label white while DianXue is selected.
		if (Garvetec_Chu_Labs.currentNode != EncryptedStrings.Get(11154))
		{
			gmeBtnTextObject.GetComponent<Text>().color = new Color(0.6039216f, 0.6039216f, 0.6039216f);
		}
    }
    #endregion

    #region KC_SHENGTAI_SXX button
	[MethodImpl(MethodImplOptions.NoInlining)]

	public void OnShengXianXiangDown()
    {
		// Key 11172, also compared in OnShengXianXiangExit.
		Garvetec_Chu_Labs.currentNode = EncryptedStrings.Get(11172);
		AllZhiShiDianInitColor();

		ColorBlock cbColor;
		cbColor = gmeButtonShengXianXiang.GetComponent<Button>().colors;
		cbColor.normalColor = Lab3D.colorOrange;
		cbColor.highlightedColor = Lab3D.colorOrange;
		gmeButtonShengXianXiang.GetComponent<Button>().colors = cbColor;

        RefreshLabs();
		SearchLab();

        switch (_style)
        {
            case 1:
		        gmePanelItems.SetActive(true);
                break;
            case 0:
        		gmePanelItems.SetActive(false);
                break;
        }

		gmePanelItemsTitleText.GetComponent<Text>().text = gmeButtonShengXianXiang.transform.GetChild(0).GetComponent<Text>().text;
		// Number 5 marks ShengXianXiang.
		LastBtn = 5;
    }
    
	[MethodImpl(MethodImplOptions.NoInlining)]

	public void OnShengXianXiangEnter()
    {
        Lab3D.GetChildGameObjectStartsWith(gmeButtonShengXianXiang, EncryptedStrings.Get(5554)).GetComponent<Text>().color = Color.white;
    }
    
	[MethodImpl(MethodImplOptions.NoInlining)]

	public void OnShengXianXiangExit()
    {
		GameObject gmeBtnTextObject = Lab3D.GetChildGameObjectStartsWith(gmeButtonShengXianXiang, EncryptedStrings.Get(5554));
		// Greys the label only when another key is current.
		if (Garvetec_Chu_Labs.currentNode != EncryptedStrings.Get(11172))
		{
			gmeBtnTextObject.GetComponent<Text>().color = new Color(0.6039216f, 0.6039216f, 0.6039216f);
		}
    }
    #endregion

    #region KC_SHENGTAI_NTZ button
	[MethodImpl(MethodImplOptions.NoInlining)]

	public void OnTuoZhanDown()
    {
		// Key 11194, also compared in OnTuoZhanExit.
		Garvetec_Chu_Labs.currentNode = EncryptedStrings.Get(11194);
		AllZhiShiDianInitColor();

		ColorBlock cbColor;
		cbColor = gmeButtonTuoZhan.GetComponent<Button>().colors;
		cbColor.normalColor = Lab3D.colorOrange;
		cbColor.highlightedColor = Lab3D.colorOrange;
		gmeButtonTuoZhan.GetComponent<Button>().colors = cbColor;

        RefreshLabs();
		SearchLab();

        switch (_style)
        {
            case 1:
        		gmePanelItems.SetActive(true);
                break;
            case 0:
        		gmePanelItems.SetActive(false);
                break;
        }

		gmePanelItemsTitleText.GetComponent<Text>().text = gmeButtonTuoZhan.transform.GetChild(0).GetComponent<Text>().text;

		// Number 6 marks TuoZhan, the highest value any handler here sets.
		LastBtn = 6;
    }
    
	[MethodImpl(MethodImplOptions.NoInlining)]

	public void OnTuoZhanEnter()
    {
        Lab3D.GetChildGameObjectStartsWith(gmeButtonTuoZhan, EncryptedStrings.Get(5554)).GetComponent<Text>().color = Color.white;
    }
    
	[MethodImpl(MethodImplOptions.NoInlining)]

	public void OnTuoZhanExit()
    {
		GameObject gmeBtnTextObject = Lab3D.GetChildGameObjectStartsWith(gmeButtonTuoZhan, EncryptedStrings.Get(5554));
		// Same rule as the other exits, checked against key 11194.
		if (Garvetec_Chu_Labs.currentNode != EncryptedStrings.Get(11194))
		{
			gmeBtnTextObject.GetComponent<Text>().color = new Color(0.6039216f, 0.6039216f, 0.6039216f);
		}
    }
    #endregion

}
