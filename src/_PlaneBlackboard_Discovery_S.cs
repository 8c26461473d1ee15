/*
 * Drives a blackboard of up to six text entries filled from ChemCommon.chemDiscoveryNotes. Refresh
 * writes the 3D texts, hides empty entries and puts visible ones on the layer named by
 * DecryptStr.ks(588). Update polls that layer every frame to find the selected entry. When the
 * selection changes, Update copies that entry's note into the UI Text and calls RefreshSub, which
 * greys every entry, brightens the selected one and resizes the note and its scroll view. Refresh
 * runs on the first Update rather than in Start, after the note components are cached.
 */
using UnityEngine;
using UnityEngine.UI;
using StringDecrypt;

public class _PlaneBlackboard_Discovery_S : MonoBehaviour
{
    public GameObject gme3DTextNameOfShiYan;
    public GameObject gmeText1;
    public GameObject gmeText2;
    public GameObject gmeText3;
    public GameObject gmeText4;
    public GameObject gmeText5;
    public GameObject gmeText6;
    public GameObject gmeRawImageMask;

    /// <summary>
    /// Holds both the UI Text and the RectTransform that Start caches into noteText and
    /// rectTransformTextNote.
    /// </summary>
    public GameObject gmeTextNote;
    Text noteText;

    public GameObject gmeShowLine;
    public GameObject gmeScrollView;
    RectTransform rectTransformTextNote;

    /// <summary>
    /// Key of the selected entry: DecryptStr.ks(9164) through ks(9234) for entries one to six. It
    /// is empty after Refresh, which leaves every entry greyed.
    /// </summary>
    string strCurrent ;
    // Use this for initialization
    void Start ()
    {
        this.rectTransformTextNote = this.gmeTextNote.GetComponent<RectTransform>();
        this.noteText = this.gmeTextNote.GetComponent<Text>();
        this.noteText.text = "";
    }

    /// <summary>
    /// Stays false until the first Update runs Refresh and RefreshSub. Start has run by then, so
    /// noteText and rectTransformTextNote, which RefreshSub uses, are already cached.
    /// </summary>
    private bool isFirstUpdate;
    private string strCurrentShowModel;
    // Update is called once per frame
    void Update ()
    {
        if (!isFirstUpdate)
        {
            isFirstUpdate = true;
            Refresh();
            RefreshSub();
        }

        // Entries are tested in order one to six, so when several active entries sit on the
        // ks(588) layer, the lowest-numbered one wins. The note is rewritten only when the
        // winner's key differs from strCurrent, not every frame.
        if (gmeText1.layer == LayerMask.NameToLayer(DecryptStr.ks(588)) && gmeText1.activeSelf)
        {
            if (strCurrent != DecryptStr.ks(9164))
            {
                // Selecting entry one, two or three also sets Lab3D.mouseState to UP. Entries four
                // to six leave it unchanged.
                Lab3D.mouseState = MouseState.UP;
                strCurrent = DecryptStr.ks(9164);
                noteText.text = ChemCommon.chemDiscoveryNotes.strText1_Notes;
                RefreshSub();
            }
        }
        else if (gmeText2.layer == LayerMask.NameToLayer(DecryptStr.ks(588)) && gmeText2.activeSelf)
        {
            if (strCurrent != DecryptStr.ks(9178))
            {
                Lab3D.mouseState = MouseState.UP;
                strCurrent = DecryptStr.ks(9178);
                noteText.text = ChemCommon.chemDiscoveryNotes.strText2_Notes;
                RefreshSub();
            }
        }
        else if (gmeText3.layer == LayerMask.NameToLayer(DecryptStr.ks(588)) && gmeText3.activeSelf)
        {
            if (strCurrent != DecryptStr.ks(9192))
            {
                Lab3D.mouseState = MouseState.UP;
                strCurrent = DecryptStr.ks(9192);
                noteText.text = ChemCommon.chemDiscoveryNotes.strText3_Notes;
                RefreshSub();
            }
        }
        else if (gmeText4.layer == LayerMask.NameToLayer(DecryptStr.ks(588)) && gmeText4.activeSelf)
        {
            if (strCurrent != DecryptStr.ks(9206))
            {
                strCurrent = DecryptStr.ks(9206);
                noteText.text = ChemCommon.chemDiscoveryNotes.strText4_Notes;
                RefreshSub();
            }
        }
        else if (gmeText5.layer == LayerMask.NameToLayer(DecryptStr.ks(588)) && gmeText5.activeSelf)
        {
            if (strCurrent != DecryptStr.ks(9220))
            {
                strCurrent = DecryptStr.ks(9220);
                noteText.text = ChemCommon.chemDiscoveryNotes.strText5_Notes;
                RefreshSub();
            }
        }
        else if (gmeText6.layer == LayerMask.NameToLayer(DecryptStr.ks(588)) && gmeText6.activeSelf)
        {
            if (strCurrent != DecryptStr.ks(9234))
            {
                strCurrent = DecryptStr.ks(9234);
                noteText.text = ChemCommon.chemDiscoveryNotes.strText6_Notes;
                RefreshSub();
            }
        }
    }


    /// <summary>
    /// Only raises the shared Lab3D.isMouseCtrlButton flag; nothing in this class clears it.
    /// </summary>
    public void OnScrollDown()
    {
        Lab3D.isMouseCtrlButton = true;
    }

    /// <summary>
    /// Reloads all texts from ChemCommon.chemDiscoveryNotes and rebuilds which entries are visible
    /// and selectable. It ends with strCurrent empty, so the next Update re-selects an entry and
    /// loads its note.
    /// </summary>
    public void Refresh()
    {
        gme3DTextNameOfShiYan.GetComponent<TextMesh>().text = ChemCommon.chemDiscoveryNotes.strTitle;
        gmeText1.GetComponent<TextMesh>().text = ChemCommon.chemDiscoveryNotes.strText1;
        gmeText2.GetComponent<TextMesh>().text = ChemCommon.chemDiscoveryNotes.strText2;
        gmeText3.GetComponent<TextMesh>().text = ChemCommon.chemDiscoveryNotes.strText3;
        gmeText4.GetComponent<TextMesh>().text = ChemCommon.chemDiscoveryNotes.strText4;
        gmeText5.GetComponent<TextMesh>().text = ChemCommon.chemDiscoveryNotes.strText5;
        gmeText6.GetComponent<TextMesh>().text = ChemCommon.chemDiscoveryNotes.strText6;
        gmeTextNote.GetComponent<Text>().text = "";

        // Every entry first returns to the ks(646) layer, so no selection carries over from
        // earlier content.
        gmeText1.layer = LayerMask.NameToLayer(DecryptStr.ks(646));
        gmeText2.layer = LayerMask.NameToLayer(DecryptStr.ks(646));
        gmeText3.layer = LayerMask.NameToLayer(DecryptStr.ks(646));
        gmeText4.layer = LayerMask.NameToLayer(DecryptStr.ks(646));
        gmeText5.layer = LayerMask.NameToLayer(DecryptStr.ks(646));
        gmeText6.layer = LayerMask.NameToLayer(DecryptStr.ks(646));

        // Among entries one to three, only the first non-empty one joins the ks(588) layer.
        // Entries four to six below join it whenever they are non-empty. Example: text one empty,
        // two and three filled gives two on ks(588) and three on ks(646).
        bool isSelected = false;

        if (ChemCommon.chemDiscoveryNotes.strText1 == "")
        {
            gmeText1.SetActive(false);
        }
        else
        {
            gmeText1.SetActive(true);
            if (!isSelected)
            {
                isSelected = true;
                gmeText1.layer = LayerMask.NameToLayer(DecryptStr.ks(588));
            }
        }

        if (ChemCommon.chemDiscoveryNotes.strText2 == "")
        {
            gmeText2.SetActive(false);
        }
        else
        {
            gmeText2.SetActive(true);
            if (!isSelected)
            {
                isSelected = true;
                gmeText2.layer = LayerMask.NameToLayer(DecryptStr.ks(588));
            }
        }

        if (ChemCommon.chemDiscoveryNotes.strText3 == "")
        {
            gmeText3.SetActive(false);
        }
        else
        {
            gmeText3.SetActive(true);
            if (!isSelected)
            {
                isSelected = true;
                gmeText3.layer = LayerMask.NameToLayer(DecryptStr.ks(588));
            }
        }

        if (ChemCommon.chemDiscoveryNotes.strText4 == "")
        {
            gmeText4.SetActive(false);
        }
        else
        {
            gmeText4.SetActive(true);
            gmeText4.layer = LayerMask.NameToLayer(DecryptStr.ks(588));
        }

        if (ChemCommon.chemDiscoveryNotes.strText5 == "")
        {
            gmeText5.SetActive(false);
        }
        else
        {
            gmeText5.SetActive(true);
            gmeText5.layer = LayerMask.NameToLayer(DecryptStr.ks(588));
        }

        if (ChemCommon.chemDiscoveryNotes.strText6 == "")
        {
            gmeText6.SetActive(false);
        }
        else
        {
            gmeText6.SetActive(true);
            gmeText6.layer = LayerMask.NameToLayer(DecryptStr.ks(588));
        }

        if (ChemCommon.chemDiscoveryNotes.isShowLine)
        {
            gmeShowLine.SetActive(true);
        }
        else
        {
            gmeShowLine.SetActive(false);
        }

        // Entry one goes onto ks(588) even when hidden. In that case Update's activeSelf check
        // skips it and picks the first active entry on that layer, entry two in the example above.
        gmeText1.layer = LayerMask.NameToLayer(DecryptStr.ks(588));
        // Clearing the key makes the next Update treat the entry it finds as a new selection.
        strCurrent = "";
    }
    /// <summary>
    /// Shows strCurrent visually and fits the note panel. It is called after every selection change
    /// and once after Refresh.
    /// </summary>
    public void RefreshSub()
    {
        // Reading .material gives each renderer its own material instance, so recolouring one
        // entry leaves the shared asset and the other entries untouched.
        gmeText1.GetComponent<MeshRenderer>().material.color = new Color(0.45f, 0.45f, 0.45f);
        gmeText2.GetComponent<MeshRenderer>().material.color = new Color(0.45f, 0.45f, 0.45f);
        gmeText3.GetComponent<MeshRenderer>().material.color = new Color(0.45f, 0.45f, 0.45f);
        gmeText4.GetComponent<MeshRenderer>().material.color = new Color(0.45f, 0.45f, 0.45f);
        gmeText5.GetComponent<MeshRenderer>().material.color = new Color(0.45f, 0.45f, 0.45f);
        gmeText6.GetComponent<MeshRenderer>().material.color = new Color(0.45f, 0.45f, 0.45f);

        // At most one entry is brightened to 0.85. An empty or unmatched key, as right after
        // Refresh, leaves all six at 0.45.
        string current = strCurrent;
        if (current == DecryptStr.ks(9164))
        {
            gmeText1.GetComponent<MeshRenderer>().material.color = new Color(0.85f, 0.85f, 0.85f);
        }
        else if (current == DecryptStr.ks(9178))
        {
            gmeText2.GetComponent<MeshRenderer>().material.color = new Color(0.85f, 0.85f, 0.85f);
        }
        else if (current == DecryptStr.ks(9192))
        {
            gmeText3.GetComponent<MeshRenderer>().material.color = new Color(0.85f, 0.85f, 0.85f);
        }
        else if (current == DecryptStr.ks(9206))
        {
            gmeText4.GetComponent<MeshRenderer>().material.color = new Color(0.85f, 0.85f, 0.85f);
        }
        else if (current == DecryptStr.ks(9220))
        {
            gmeText5.GetComponent<MeshRenderer>().material.color = new Color(0.85f, 0.85f, 0.85f);
        }
        else if (current == DecryptStr.ks(9234))
        {
            gmeText6.GetComponent<MeshRenderer>().material.color = new Color(0.85f, 0.85f, 0.85f);
        }

        // An empty note, as after Refresh, is replaced by the ks(2638) text before it is measured,
        // so the panel never collapses to zero height.
        if (this.noteText.text == "")
        {
            this.noteText.text = DecryptStr.ks(2638);
        }
        // The note takes its full preferred height, while the scroll view is capped at 276.67. A
        // preferredHeight of 150 gives a 471x150 view. A preferredHeight of 400 gives a 471x276.67
        // view, with the 400-high note scrolling inside it.
        this.rectTransformTextNote.sizeDelta = new Vector2(492f, this.noteText.preferredHeight);
        if (this.noteText.preferredHeight < 276.67f)
        {
            this.gmeScrollView.GetComponent<RectTransform>().sizeDelta = new Vector2(471f, this.noteText.preferredHeight);
            return;
        }
        this.gmeScrollView.GetComponent<RectTransform>().sizeDelta = new Vector2(471f, 276.67f);
    }
}
