/*
 * Builds and rebuilds the 3D display of a selected molecule object in one of three styles, and
 * registers the toolbar buttons for the lab scene. Awake initialises the FenZi_S element tables
 * and fills Lab3D.labQJX.buttons with button descriptors. The three style handlers look up the
 * currently selected lab object through Lab3D, set its sModelType and call CreatFenZiModel. That
 * method clears the object's children and creates atom and bond prefab instances again from the
 * object's atomes and bonds lists. OnDeletFenZi removes the selected object from the scene. Shared
 * state lives in static members of Lab3D, ShowLine, LabObjectFenZi and FenZi_S, and in this
 * class's Atom_ and i_.
 */
using UnityEngine;
using UnityEngine.UI;

public class RunModelShow_S : MonoBehaviour
{

    /// <summary>
    /// Set by CreatFenZiModel to the "029white_01" child of the atom it has just built. It is
    /// overwritten for every atom in QIU or BILI mode, so after a rebuild it refers only to the
    /// final atom.
    /// </summary>
    public static GameObject Atom_;
    /// <summary>
    /// 1-based number of the most recently named atom. CreatFenZiModel copies the loop index into
    /// it and pre-increments it while building the name, so after atom index 4 is matched it holds
    /// 5.
    /// </summary>
    public static int i_;

    /// <summary>
    /// Prefix for the button prefab paths built in LoadModelShowQJX. Neither prefix is assigned
    /// anywhere in this class, so as private fields they keep their default null, and C#
    /// concatenation of null with a string gives just the suffix, e.g. "mainTools".
    /// </summary>
    private string strModelShowResPath_QJXButtons;
    /// <summary>
    /// Prefix for the scene-object prefab names built in the same method, paired entry by entry
    /// with the button prefix above.
    /// </summary>
    private string strModelShowResPath_Objects;

    private string strCurrentFileName;

    private GameObject  SelectObj;	
	
	
	


	/// <summary>
	/// Runs once when the component loads. FenZi_S.Init comes first, ahead of any button handler
	/// that calls CreatFenZiModel, since that method reads FenZi_S.count, sName, fSize and color.
	/// </summary>
	void Awake()
	{

        FenZi_S.Init();

        // The condition is the constant true, so on load the button list is always registered and
        // both ShowLine states are always set.
        if (true)
        {
            // Appends to Lab3D.labQJX.buttons rather than replacing it, so each Awake of an
            // instance of this component adds the whole list again.
            LoadModelShowQJX();
            ShowLine.QJXState = 2;
            ShowLine.MoveState = -1;
        }


    }




	/// <summary>
	/// Per-frame hook with an empty body; all work in this class is driven by Awake and the public
	/// handlers.
	/// </summary>
	void Update()
	{
    






    }





/// <summary>
/// Destroys every descendant of gmeDelete depth-first while keeping gmeDelete itself.
/// DestroyImmediate detaches the child at once, so childCount drops by one and the next child
/// slides into index 0; the i-- undoes the loop's i++, so the index stays 0 on every pass. Example:
/// children A, B and C are removed as A with its subtree, then B, then C, after which childCount is
/// 0 and the loop ends.
/// </summary>
public static void DeleteGameObjectchildren(GameObject gmeDelete)
	{
		for (int i=0; i<gmeDelete.transform.childCount; i++ )
		{
			GameObject go = gmeDelete.transform.GetChild(i).gameObject;
			
			// The child's own children are cleared first, so each subtree is emptied bottom-up
			// before its root is destroyed.
			DeleteGameObjectchildren(go);
			DestroyImmediate(go);
			i--;
		}
	}
	

	/// <summary>
	/// Switches the selected molecule to the QIU style. This handler and the two below share one
	/// pattern: an empty lastSelectedGmeObjName, a name Lab3D cannot resolve, or a lab object that
	/// is not a LabObjectFenZi all yield null through the as cast, and the call ends with no
	/// change.
	/// </summary>
	public void OnButtonQiuGunDown()
	{
        // Starts as null so that the single null check below also covers the case where no name is
        // selected.
        LabObjectFenZi lof = null;

        if (Lab3D.lastSelectedGmeObjName != "")
        {
            lof = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectFenZi;

        }

        if (lof == null)
            return;

        // Sets both the object's own sModelType, which CreatFenZiModel reads, and the static
        // LabObjectFenZi.ModelType_ to QIU.
        lof.sModelType = ShowLine.QIU;
        LabObjectFenZi.ModelType_ = ShowLine.QIU;

        CreatFenZiModel(lof);

    }
	

	
	
	/// <summary>
	/// Same flow as OnButtonQiuGunDown, but with ShowLine.BILI. In CreatFenZiModel this style draws
	/// only atoms, enlarged threefold, and no bonds.
	/// </summary>
	public void OnButtonBiLiDown()
    {
        LabObjectFenZi lof = null;

        if (Lab3D.lastSelectedGmeObjName != "")
        {
            lof = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectFenZi;

        }

        if (lof == null)
            return;
        lof.sModelType = ShowLine.BILI;
        LabObjectFenZi.ModelType_ = ShowLine.BILI;
        CreatFenZiModel(lof);
    }
	
	
	
	
	
	/// <summary>
	/// Same lookup as the other two handlers, but with ShowLine.BANGZHUANG. This style draws each
	/// bond as two coloured halves with small end spheres and draws no full-size atoms.
	/// </summary>
	public void OnButtonBangZhuangDown()
    {
        LabObjectFenZi lof = null;

        if (Lab3D.lastSelectedGmeObjName != "")
        {
            lof = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectFenZi;

        }

        if (lof == null)
            return;

        // Unlike the other two handlers, this one does not write LabObjectFenZi.ModelType_, so
        // that static keeps the value left by the last QIU or BILI press.
        lof.sModelType = ShowLine.BANGZHUANG;
        CreatFenZiModel(lof);
    }







   

	
	/// <summary>
	/// Rebuilds every child of labObjFenZi.gmeObj from its atomes and bonds data in the style held
	/// in sModelType. The root is first moved to the origin with zero rotation and unit scale, so
	/// world coordinates equal local ones for each new piece. Pieces are placed in world space and
	/// then parented with SetParent, whose default keeps that world pose. At the end the saved
	/// position and angles are restored, so the whole molecule moves with them, and
	/// Lab3D.UpdatePlayerAndPlayerControl is called. An sModelType other than the three ShowLine
	/// values only clears the children.
	/// </summary>
	public static void CreatFenZiModel(LabObjectFenZi labObjFenZi)
	{
		// Position and rotation are saved so they can be restored at the end. The old scale is not
		// saved, because the method always ends with a scale of 0.2.
		Vector3 pos = labObjFenZi.gmeObj.transform.position;
		Vector3 angle = labObjFenZi.gmeObj.transform.eulerAngles;

        labObjFenZi.gmeObj.transform.position = Vector3.zero;
        labObjFenZi.gmeObj.transform.eulerAngles = Vector3.zero;
        // Unit scale keeps localPosition values and bond lengths undistorted while pieces are
        // parented.
        labObjFenZi.gmeObj.transform.localScale = new Vector3(1f, 1f, 1f);

        // Old atoms and bonds are removed first, so repeated presses replace the model rather than
        // stacking copies.
        DeleteGameObjectchildren(labObjFenZi.gmeObj);
		
		int i;
		float fSize;
		Color color;

        // Atom spheres are created only for QIU and BILI; BANGZHUANG draws its small end spheres
        // in the bond loop instead.
        if (labObjFenZi.sModelType == ShowLine.QIU || labObjFenZi.sModelType == ShowLine.BILI)
        {
            for (i = 0; i < labObjFenZi.atomes.Count; i++)
            {
                // Each atom is an instance of the Resources prefab "101white", cast to GameObject.
                GameObject Atom = Instantiate(Resources.Load("101white"), Vector3.zero, Quaternion.identity) as GameObject;
                Atom.transform.SetParent(labObjFenZi.gmeObj.transform);
                // The tag "giantmolecules" and the layer "Sel" are applied to every piece this
                // method creates, atoms and bonds alike.
                Atom.tag = "giantmolecules";
                Atom.layer = LayerMask.NameToLayer("Sel");
                // localPosition is taken straight from the atom record, in the root's unscaled
                // frame.
                Atom.transform.localPosition = labObjFenZi.atomes[i].localPosition;

                // 0 and Color.black act as not-found markers for the table lookup below.
                fSize = 0;
                color = Color.black;

                int k;
                // Linear search of the FenZi_S tables by element name. The first match supplies
                // the display name, size and colour, and the break stops the search there.
                for (k = 0; k < FenZi_S.count; k++)
                {
                    if (labObjFenZi.atomes[i].sName == FenZi_S.sName[k])
                    {
                        i_ = i;
                        // Names are atomename[k], a space and the loop index plus one, so the atom
                        // at index 0 gets the suffix 1.
                        Atom.name = FenZi_S.atomename[k] + " " + (++i_);
                        fSize = FenZi_S.fSize[k];
                        color = FenZi_S.color[k];
                        break;
                    }
                }

                // A missing element only logs an error; the atom keeps size 0 and is therefore
                // scaled to nothing. An element whose table colour is itself black also triggers
                // the colour message below.
                if (fSize == 0)
                {
                    Debug.LogError("Unknow size");
                }

                if (color == Color.black)
                {
                    Debug.LogError("Unknow color");
                }

                // BILI enlarges every atom threefold.
                if (labObjFenZi.sModelType == ShowLine.BILI)
                {
                    fSize *= 3f;
                }

                // Table sizes are divided by 100: a size of 30 gives a uniform scale of 0.3 in QIU
                // and 0.9 in BILI.
                Atom.transform.localScale = new Vector3(fSize / 100, fSize / 100, fSize / 100);
                // Reading Renderer.material gives this renderer its own material instance, so the
                // colour change affects only this atom.
                Atom.GetComponent<MeshRenderer>().material.color = color;

                // The inner child "029white_01" is resized for each style, relative to the atom's
                // own scale: uniformly to 0.8 for QIU, and to 0.2 by 0.2 by 0.82 for BILI.
                if (labObjFenZi.sModelType == ShowLine.QIU)
                {
                    Atom_ = Lab3D.GetChildGameObjectByName(Atom, "029white_01");
                    Atom_.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                }
                else if (labObjFenZi.sModelType == ShowLine.BILI)
                {
                    Atom_ = Lab3D.GetChildGameObjectByName(Atom, "029white_01");
                    Atom_.transform.localScale = new Vector3(0.2f, 0.2f, 0.82f);
                }
            }
        }

        // Bonds are drawn for QIU and BANGZHUANG; BILI skips this block entirely.
        if (labObjFenZi.sModelType == ShowLine.QIU || labObjFenZi.sModelType == ShowLine.BANGZHUANG)
        {
            for (int j = 0; j < labObjFenZi.bonds.Count; j++)
            {
                // In QIU mode the bond's sType string selects the prefab. Four recognised strings
                // map to four cylinder prefabs, and any other sType draws nothing for that bond.
                if (labObjFenZi.sModelType == ShowLine.QIU)
                {
                    if (labObjFenZi.bonds[j].sType == "00098816177aC")
                    {
                        // atomIndex1 and atomIndex2 are 1-based, hence the -1; an index of 0 or
                        // one above atomes.Count throws ArgumentOutOfRangeException. The root
                        // position added here is zero at this point, so the sum equals the local
                        // position.
                        Vector3 pos1 = labObjFenZi.atomes[labObjFenZi.bonds[j].atomIndex1 - 1].localPosition + labObjFenZi.gmeObj.transform.position;
                        Vector3 pos2 = labObjFenZi.atomes[labObjFenZi.bonds[j].atomIndex2 - 1].localPosition + labObjFenZi.gmeObj.transform.position;
                        float fDistance = Vector3.Distance(pos1, pos2);

                        GameObject gmeBond = Instantiate(Resources.Load("10cylinder_1"), Vector3.zero, Quaternion.identity) as GameObject;
                        gmeBond.transform.position = pos1;
                        // The cross-section is 0.1 by 0.1 and the z scale is half the centre
                        // distance, e.g. atoms 3 units apart give 1.5. LookAt then aims the z axis
                        // from pos1 toward pos2, so the stretch runs along the bond.
                        gmeBond.transform.localScale = new Vector3(0.1f, 0.1f, fDistance / 2f);
                        gmeBond.transform.LookAt(pos2);
                        // Parented after placement; with the root at identity, the world pose
                        // becomes the local pose.
                        gmeBond.transform.SetParent(labObjFenZi.gmeObj.transform);
                        gmeBond.tag = "giantmolecules";
                        gmeBond.layer = LayerMask.NameToLayer("Sel");
                        // Named "Bond" plus the bond index, e.g. "Bond0"; the two later variants
                        // below keep the clone's default name.
                        gmeBond.name = "Bond" + j;
                    }

                    // Same placement as above, using the "cylinder_ChangeColor" prefab.
                    if (labObjFenZi.bonds[j].sType == "10cylinder_1")
                    {
                        Vector3 pos1 = labObjFenZi.atomes[labObjFenZi.bonds[j].atomIndex1 - 1].localPosition + labObjFenZi.gmeObj.transform.position;
                        Vector3 pos2 = labObjFenZi.atomes[labObjFenZi.bonds[j].atomIndex2 - 1].localPosition + labObjFenZi.gmeObj.transform.position;
                        float fDistance = Vector3.Distance(pos1, pos2);

                        GameObject gmeBond = Instantiate(Resources.Load("cylinder_ChangeColor"), Vector3.zero, Quaternion.identity) as GameObject;
                        gmeBond.transform.position = pos1;
                        gmeBond.transform.localScale = new Vector3(0.1f, 0.1f, fDistance / 2f);
                        gmeBond.transform.LookAt(pos2);
                        gmeBond.transform.SetParent(labObjFenZi.gmeObj.transform);
                        gmeBond.tag = "giantmolecules";
                        gmeBond.layer = LayerMask.NameToLayer("Sel");
                        gmeBond.name = "Bond" + j;
                    }

                    // Variant using the "cylinder" prefab; no name is assigned.
                    if (labObjFenZi.bonds[j].sType == "0000291")
                    {
                        Vector3 pos1 = labObjFenZi.atomes[labObjFenZi.bonds[j].atomIndex1 - 1].localPosition + labObjFenZi.gmeObj.transform.position;
                        Vector3 pos2 = labObjFenZi.atomes[labObjFenZi.bonds[j].atomIndex2 - 1].localPosition + labObjFenZi.gmeObj.transform.position;
                        float fDistance = Vector3.Distance(pos1, pos2);

                        GameObject LINE = Instantiate(Resources.Load("cylinder"), Vector3.zero, Quaternion.identity) as GameObject;
                        LINE.transform.position = pos1;
                        LINE.transform.localScale = new Vector3(0.1f, 0.1f, fDistance / 2f);
                        LINE.transform.LookAt(pos2);
                        LINE.transform.SetParent(labObjFenZi.gmeObj.transform);
                        LINE.tag = "giantmolecules";
                        LINE.layer = LayerMask.NameToLayer("Sel");
                    }

                    // Variant using the "cylinder_1" prefab; no name is assigned.
                    if (labObjFenZi.bonds[j].sType == "0000292")
                    {
                        Vector3 pos1 = labObjFenZi.atomes[labObjFenZi.bonds[j].atomIndex1 - 1].localPosition + labObjFenZi.gmeObj.transform.position;
                        Vector3 pos2 = labObjFenZi.atomes[labObjFenZi.bonds[j].atomIndex2 - 1].localPosition + labObjFenZi.gmeObj.transform.position;
                        float fDistance = Vector3.Distance(pos1, pos2);

                        GameObject LINE = Instantiate(Resources.Load("cylinder_1"), Vector3.zero, Quaternion.identity) as GameObject;
                        LINE.transform.position = pos1;
                        LINE.transform.localScale = new Vector3(0.1f, 0.1f, fDistance / 2f);
                        LINE.transform.LookAt(pos2);
                        LINE.transform.SetParent(labObjFenZi.gmeObj.transform);
                        LINE.tag = "giantmolecules";
                        LINE.layer = LayerMask.NameToLayer("Sel");
                    }
                }
                else if (labObjFenZi.sModelType == ShowLine.BANGZHUANG)
                {
                    // Looks up size and colour for the first bond atom; if its name is absent from
                    // the FenZi_S tables, the defaults are red and 0.
                    float fSize1 = 0;
                    Color color1 = Color.red;
                    string sName1 = labObjFenZi.atomes[labObjFenZi.bonds[j].atomIndex1 - 1].sName;

                    for (int k = 0; k < FenZi_S.count; k++)
                    {
                        if (sName1 == FenZi_S.sName[k])
                        {
                            fSize1 = FenZi_S.fSize[k];
                            color1 = FenZi_S.color[k];
                            break;
                        }
                    }

                    // Same lookup for the second atom.
                    float fSize2 = 0;
                    Color color2 = Color.red;
                    string sName2 = labObjFenZi.atomes[labObjFenZi.bonds[j].atomIndex2 - 1].sName;

                    for (int k = 0; k < FenZi_S.count; k++)
                    {
                        if (sName2 == FenZi_S.sName[k])
                        {
                            fSize2 = FenZi_S.fSize[k];
                            color2 = FenZi_S.color[k];
                            break;
                        }
                    }

                    Vector3 pos1 = labObjFenZi.atomes[labObjFenZi.bonds[j].atomIndex1 - 1].localPosition + labObjFenZi.gmeObj.transform.position;
                    Vector3 pos2 = labObjFenZi.atomes[labObjFenZi.bonds[j].atomIndex2 - 1].localPosition + labObjFenZi.gmeObj.transform.position;
                    float fDistance = Vector3.Distance(pos1, pos2);

                    // All four recognised bond types are drawn the same way in this style; other
                    // types draw nothing.
                    if (labObjFenZi.bonds[j].sType == "10cylinder_1" || labObjFenZi.bonds[j].sType == "0000291" || labObjFenZi.bonds[j].sType == "0000292" || labObjFenZi.bonds[j].sType == "00098816177aC")
                    {
                        // First half-bond: it starts at atom 1, points to atom 2, is named after
                        // atom 1's element and takes its table colour.
                        GameObject LINE1 = Instantiate(Resources.Load("cylinder_ChangeColor"), Vector3.zero, Quaternion.identity) as GameObject;
                        LINE1.name = sName1;
                        LINE1.transform.position = pos1;
                        // The bond is split in proportion to the two atom sizes. With distance 2
                        // and sizes 30 and 10, this half gets a z scale of 1 * 30/40 = 0.75 and
                        // the other 0.25, so together they span one full QIU cylinder and meet
                        // nearer the smaller atom.
                        LINE1.transform.localScale = new Vector3(0.1f, 0.1f, fDistance / 2f * (fSize1 / (fSize1 + fSize2)));
                        LINE1.transform.LookAt(pos2);
                        // The colour goes on the gmeBody object held by the prefab's BondType1_S
                        // component, not on the root.
                        LINE1.GetComponent<BondType1_S>().gmeBody.GetComponent<MeshRenderer>().material.color = color1;
                        LINE1.transform.SetParent(labObjFenZi.gmeObj.transform);
                        LINE1.tag = "giantmolecules";
                        LINE1.layer = LayerMask.NameToLayer("Sel");

                        // A sphere at scale 0.1 caps atom 1's end. An atom shared by several bonds
                        // gets one such sphere per bond, all at the same spot.
                        GameObject AtomB2 = Instantiate(Resources.Load("101white"), Vector3.zero, Quaternion.identity) as GameObject;
                        AtomB2.transform.position = pos1;
                        AtomB2.GetComponent<MeshRenderer>().material.color = color1;
                        AtomB2.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                        AtomB2.transform.SetParent(labObjFenZi.gmeObj.transform);
                        AtomB2.tag = "giantmolecules";
                        AtomB2.layer = LayerMask.NameToLayer("Sel");

                        // Second half-bond, mirrored: it starts at atom 2, aims back at atom 1,
                        // and uses atom 2's name, size share and colour.
                        GameObject LINE2 = Instantiate(Resources.Load("cylinder_ChangeColor"), Vector3.zero, Quaternion.identity) as GameObject;
                        LINE2.name = sName2;
                        LINE2.transform.position = pos2;
                        LINE2.transform.localScale = new Vector3(0.1f, 0.1f, fDistance / 2f * (fSize2 / (fSize1 + fSize2)));
                        LINE2.transform.LookAt(pos1);
                        LINE2.GetComponent<BondType1_S>().gmeBody.GetComponent<MeshRenderer>().material.color = color2;
                        LINE2.transform.SetParent(labObjFenZi.gmeObj.transform);
                        LINE2.tag = "giantmolecules";
                        LINE2.layer = LayerMask.NameToLayer("Sel");

                        // Matching end sphere at atom 2.
                        GameObject AtomA2 = Instantiate(Resources.Load("101white"), Vector3.zero, Quaternion.identity) as GameObject;
                        AtomA2.transform.position = pos2;
                        AtomA2.GetComponent<MeshRenderer>().material.color = color2;
                        AtomA2.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                        AtomA2.transform.SetParent(labObjFenZi.gmeObj.transform);
                        AtomA2.tag = "giantmolecules";
                        AtomA2.layer = LayerMask.NameToLayer("Sel");
                    }
                }
            }
        }

        // Restores the saved pose; the children, created while the root sat at the origin, move
        // and turn with it.
        labObjFenZi.gmeObj.transform.position = pos;
        labObjFenZi.gmeObj.transform.eulerAngles = angle;
        // The scale is set to 0.2 every time, whatever it was before the rebuild.
        labObjFenZi.gmeObj.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);

        // Lets Lab3D refresh its player and control state after the hierarchy has changed.
        Lab3D.UpdatePlayerAndPlayerControl();

    }



    /// <summary>
    /// Appends a fixed, ordered list of button descriptors to Lab3D.labQJX.buttons. Every entry
    /// gets the same sub-panel path, Count0 and Count of 100, isCreating false and its own new
    /// TranslateControl. Entries differ in button prefab, scene-object name and object prefab, and
    /// in type: at construction it is 2 for rotate and 1 for all others. The FenZi, BiLi and
    /// BangZhuang entries are each followed by a Lab entry and by seven entries that reuse the
    /// button prefabs Water, Plastic, Oxygen, Metallic, Salt, Glucose and CO2 with different object
    /// prefabs.
    /// </summary>
    void LoadModelShowQJX()
	{	

		// One local is reused, but each block assigns a new QJXButton before filling it, so no
		// entry shares fields with the previous one.
		LabQJX.QJXButton qjxBtn;
	
		qjxBtn = new LabQJX.QJXButton();
		qjxBtn.prefabBtnName = strModelShowResPath_QJXButtons + "mainTools";
		qjxBtn.gmeObjBtnName = "daoju_mainTools";
		qjxBtn.gmeObjPrefabName = strModelShowResPath_Objects + "mainTools";
		qjxBtn.subPanelQJX = FrmMain.strQJXResDKQH_ResPath + "mainToolspanel_Lab";
		qjxBtn.type = 1;
		qjxBtn.Count0 = 100;
		qjxBtn.Count = 100;
		qjxBtn.isCreating = false;
		qjxBtn.translateControl = new Lab3D.TranslateControl();
		// List order follows the Add calls, so inserting a block shifts the position of every
		// later entry.
		Lab3D.labQJX.buttons.Add(qjxBtn);
	
		qjxBtn = new LabQJX.QJXButton();
		qjxBtn.prefabBtnName = strModelShowResPath_QJXButtons + "createTools";
		qjxBtn.gmeObjBtnName = "daoju_createTools";
		qjxBtn.gmeObjPrefabName = strModelShowResPath_Objects + "FenZiCACHE";
		qjxBtn.subPanelQJX = FrmMain.strQJXResDKQH_ResPath + "mainToolspanel_Lab";
		qjxBtn.type = 1;
		qjxBtn.Count0 = 100;
		qjxBtn.Count = 100;
		qjxBtn.isCreating = false;
		qjxBtn.translateControl = new Lab3D.TranslateControl();
		Lab3D.labQJX.buttons.Add(qjxBtn);
	
		qjxBtn = new LabQJX.QJXButton();
		qjxBtn.prefabBtnName = strModelShowResPath_QJXButtons + "move";
		qjxBtn.gmeObjBtnName = "daoju_move";
		qjxBtn.gmeObjPrefabName = strModelShowResPath_Objects + "move";
		qjxBtn.subPanelQJX = FrmMain.strQJXResDKQH_ResPath + "mainToolspanel_Lab";
		qjxBtn.type = 1;
		qjxBtn.Count0 = 100;
		qjxBtn.Count = 100;
		qjxBtn.isCreating = false;
		qjxBtn.translateControl = new Lab3D.TranslateControl();
		Lab3D.labQJX.buttons.Add(qjxBtn);
		// This type is set after Add, so it reaches the stored entry only if QJXButton is a
		// reference type; if it is a struct, the list keeps the value set before Add. The same
		// applies to every later -1 assignment.
		qjxBtn.type = -1;
	
		qjxBtn = new LabQJX.QJXButton();
		qjxBtn.prefabBtnName = strModelShowResPath_QJXButtons + "rotate";
		qjxBtn.gmeObjBtnName = "daoju_rotate";
		qjxBtn.gmeObjPrefabName = strModelShowResPath_Objects + "rotate";
		qjxBtn.subPanelQJX = FrmMain.strQJXResDKQH_ResPath + "mainToolspanel_Lab";
		// The only entry constructed with type 2.
		qjxBtn.type = 2;
		qjxBtn.Count0 = 100;
		qjxBtn.Count = 100;
		qjxBtn.isCreating = false;
		qjxBtn.translateControl = new Lab3D.TranslateControl();
		Lab3D.labQJX.buttons.Add(qjxBtn);
		qjxBtn.type = -1;
	
		qjxBtn = new LabQJX.QJXButton();
		qjxBtn.prefabBtnName = strModelShowResPath_QJXButtons + "scale";
		qjxBtn.gmeObjBtnName = "daoju_scale";
		qjxBtn.gmeObjPrefabName = strModelShowResPath_Objects + "scale";
		qjxBtn.subPanelQJX = FrmMain.strQJXResDKQH_ResPath + "mainToolspanel_Lab";
		qjxBtn.type = 1;
		qjxBtn.Count0 = 100;
		qjxBtn.Count = 100;
		qjxBtn.isCreating = false;
		qjxBtn.translateControl = new Lab3D.TranslateControl();
		Lab3D.labQJX.buttons.Add(qjxBtn);
		qjxBtn.type = -1;
	
		qjxBtn = new LabQJX.QJXButton();
		qjxBtn.prefabBtnName = strModelShowResPath_QJXButtons + "delet";
		qjxBtn.gmeObjBtnName = "daoju_delet";
		qjxBtn.gmeObjPrefabName = strModelShowResPath_Objects + "delet";
		qjxBtn.subPanelQJX = FrmMain.strQJXResDKQH_ResPath + "mainToolspanel_Lab";
		qjxBtn.type = 1;
		qjxBtn.Count0 = 100;
		qjxBtn.Count = 100;
		qjxBtn.isCreating = false;
		qjxBtn.translateControl = new Lab3D.TranslateControl();
		Lab3D.labQJX.buttons.Add(qjxBtn);
	
		qjxBtn = new LabQJX.QJXButton();
		qjxBtn.prefabBtnName = strModelShowResPath_QJXButtons + "FenZi";
		qjxBtn.gmeObjBtnName = "daoju_FenZi";
		qjxBtn.gmeObjPrefabName = strModelShowResPath_Objects + "FenZi";
		qjxBtn.subPanelQJX = FrmMain.strQJXResDKQH_ResPath + "mainToolspanel_Lab";
		qjxBtn.type = 1;
		qjxBtn.Count0 = 100;
		qjxBtn.Count = 100;
		qjxBtn.isCreating = false;
		qjxBtn.translateControl = new Lab3D.TranslateControl();
		Lab3D.labQJX.buttons.Add(qjxBtn);
	
		qjxBtn = new LabQJX.QJXButton();
		// daoju_Lab with the Lab prefabs appears three times in the list, once after each of the
		// FenZi, BiLi and BangZhuang entries.
		qjxBtn.prefabBtnName = strModelShowResPath_QJXButtons + "Lab";
		qjxBtn.gmeObjBtnName = "daoju_Lab";
		qjxBtn.gmeObjPrefabName = strModelShowResPath_Objects + "Lab";
		qjxBtn.subPanelQJX = FrmMain.strQJXResDKQH_ResPath + "mainToolspanel_Lab";
		qjxBtn.type = 1;
		qjxBtn.Count0 = 100;
		qjxBtn.Count = 100;
		qjxBtn.isCreating = false;
		qjxBtn.translateControl = new Lab3D.TranslateControl();
		Lab3D.labQJX.buttons.Add(qjxBtn);
	
		qjxBtn = new LabQJX.QJXButton();
		qjxBtn.prefabBtnName = strModelShowResPath_QJXButtons + "Water";
		qjxBtn.gmeObjBtnName = "daoju_wobulu";
		qjxBtn.gmeObjPrefabName = strModelShowResPath_Objects + "Water";
		qjxBtn.subPanelQJX = FrmMain.strQJXResDKQH_ResPath + "mainToolspanel_Lab";
		qjxBtn.type = 1;
		qjxBtn.Count0 = 100;
		qjxBtn.Count = 100;
		qjxBtn.isCreating = false;
		qjxBtn.translateControl = new Lab3D.TranslateControl();
		Lab3D.labQJX.buttons.Add(qjxBtn);
		qjxBtn.type = -1;
	
		qjxBtn = new LabQJX.QJXButton();
		qjxBtn.prefabBtnName = strModelShowResPath_QJXButtons + "Plastic";
		qjxBtn.gmeObjBtnName = "daoju_sulao";
		qjxBtn.gmeObjPrefabName = strModelShowResPath_Objects + "Plaintless";
		qjxBtn.subPanelQJX = FrmMain.strQJXResDKQH_ResPath + "mainToolspanel_Lab";
		qjxBtn.type = 1;
		qjxBtn.Count0 = 100;
		qjxBtn.Count = 100;
		qjxBtn.isCreating = false;
		qjxBtn.translateControl = new Lab3D.TranslateControl();
		Lab3D.labQJX.buttons.Add(qjxBtn);
		qjxBtn.type = -1;
	
		qjxBtn = new LabQJX.QJXButton();
		qjxBtn.prefabBtnName = strModelShowResPath_QJXButtons + "Oxygen";
		qjxBtn.gmeObjBtnName = "daoju_yanghuayang";
		qjxBtn.gmeObjPrefabName = strModelShowResPath_Objects + "Oxygenmolecules";
		qjxBtn.subPanelQJX = FrmMain.strQJXResDKQH_ResPath + "mainToolspanel_Lab";
		qjxBtn.type = 1;
		qjxBtn.Count0 = 100;
		qjxBtn.Count = 100;
		qjxBtn.isCreating = false;
		qjxBtn.translateControl = new Lab3D.TranslateControl();
		Lab3D.labQJX.buttons.Add(qjxBtn);
		qjxBtn.type = -1;
	
		qjxBtn = new LabQJX.QJXButton();
		qjxBtn.prefabBtnName = strModelShowResPath_QJXButtons + "Metallic";
		qjxBtn.gmeObjBtnName = "daoju_tongyuan";
		qjxBtn.gmeObjPrefabName = strModelShowResPath_Objects + "Metalliccopper";
		qjxBtn.subPanelQJX = FrmMain.strQJXResDKQH_ResPath + "mainToolspanel_Lab";
		qjxBtn.type = 1;
		qjxBtn.Count0 = 100;
		qjxBtn.Count = 100;
		qjxBtn.isCreating = false;
		qjxBtn.translateControl = new Lab3D.TranslateControl();
		Lab3D.labQJX.buttons.Add(qjxBtn);
		qjxBtn.type = -1;
	
		qjxBtn = new LabQJX.QJXButton();
		qjxBtn.prefabBtnName = strModelShowResPath_QJXButtons + "Salt";
		qjxBtn.gmeObjBtnName = "daoju_lvhuana";
		qjxBtn.gmeObjPrefabName = strModelShowResPath_Objects + "Sodiumchloride";
		qjxBtn.subPanelQJX = FrmMain.strQJXResDKQH_ResPath + "mainToolspanel_Lab";
		qjxBtn.type = 1;
		qjxBtn.Count0 = 100;
		qjxBtn.Count = 100;
		qjxBtn.isCreating = false;
		qjxBtn.translateControl = new Lab3D.TranslateControl();
		Lab3D.labQJX.buttons.Add(qjxBtn);
		qjxBtn.type = -1;
	
		qjxBtn = new LabQJX.QJXButton();
		qjxBtn.prefabBtnName = strModelShowResPath_QJXButtons + "Glucose";
		qjxBtn.gmeObjBtnName = "daoju_pincuanghuasodium";
		qjxBtn.gmeObjPrefabName = strModelShowResPath_Objects + "pincoin";
		qjxBtn.subPanelQJX = FrmMain.strQJXResDKQH_ResPath + "mainToolspanel_Lab";
		qjxBtn.type = 1;
		qjxBtn.Count0 = 100;
		qjxBtn.Count = 100;
		qjxBtn.isCreating = false;
		qjxBtn.translateControl = new Lab3D.TranslateControl();
		Lab3D.labQJX.buttons.Add(qjxBtn);
		qjxBtn.type = -1;
	
		qjxBtn = new LabQJX.QJXButton();
		qjxBtn.prefabBtnName = strModelShowResPath_QJXButtons + "CO2";
		qjxBtn.gmeObjBtnName = "daoju_erhuatan";
		qjxBtn.gmeObjPrefabName = strModelShowResPath_Objects + "CO2";
		qjxBtn.subPanelQJX = FrmMain.strQJXResDKQH_ResPath + "mainToolspanel_Lab";
		qjxBtn.type = 1;
		qjxBtn.Count0 = 100;
		qjxBtn.Count = 100;
		qjxBtn.isCreating = false;
		qjxBtn.translateControl = new Lab3D.TranslateControl();
		Lab3D.labQJX.buttons.Add(qjxBtn);
		qjxBtn.type = -1;
	
		qjxBtn = new LabQJX.QJXButton();
		qjxBtn.prefabBtnName = strModelShowResPath_QJXButtons + "BiLi";
		qjxBtn.gmeObjBtnName = "daoju_BiLi";
		qjxBtn.gmeObjPrefabName = strModelShowResPath_Objects + "BiLi";
		qjxBtn.subPanelQJX = FrmMain.strQJXResDKQH_ResPath + "mainToolspanel_Lab";
		qjxBtn.type = 1;
		qjxBtn.Count0 = 100;
		qjxBtn.Count = 100;
		qjxBtn.isCreating = false;
		qjxBtn.translateControl = new Lab3D.TranslateControl();
		Lab3D.labQJX.buttons.Add(qjxBtn);
		qjxBtn.type = -1;
	
		qjxBtn = new LabQJX.QJXButton();
		qjxBtn.prefabBtnName = strModelShowResPath_QJXButtons + "Lab";
		qjxBtn.gmeObjBtnName = "daoju_Lab";
		qjxBtn.gmeObjPrefabName = strModelShowResPath_Objects + "Lab";
		qjxBtn.subPanelQJX = FrmMain.strQJXResDKQH_ResPath + "mainToolspanel_Lab";
		qjxBtn.type = 1;
		qjxBtn.Count0 = 100;
		qjxBtn.Count = 100;
		qjxBtn.isCreating = false;
		qjxBtn.translateControl = new Lab3D.TranslateControl();
		Lab3D.labQJX.buttons.Add(qjxBtn);
	
		qjxBtn = new LabQJX.QJXButton();
		qjxBtn.prefabBtnName = strModelShowResPath_QJXButtons + "Water";
		qjxBtn.gmeObjBtnName = "daoju_water_zuo";
		qjxBtn.gmeObjPrefabName = strModelShowResPath_Objects + "zuo";
		qjxBtn.subPanelQJX = FrmMain.strQJXResDKQH_ResPath + "mainToolspanel_Lab";
		qjxBtn.type = 1;
		qjxBtn.Count0 = 100;
		qjxBtn.Count = 100;
		qjxBtn.isCreating = false;
		qjxBtn.translateControl = new Lab3D.TranslateControl();
		Lab3D.labQJX.buttons.Add(qjxBtn);
		qjxBtn.type = -1;
	
		qjxBtn = new LabQJX.QJXButton();
		qjxBtn.prefabBtnName = strModelShowResPath_QJXButtons + "Plastic";
		qjxBtn.gmeObjBtnName = "daoju_plastic_chahuajing";
		qjxBtn.gmeObjPrefabName = strModelShowResPath_Objects + "shijiayouqi";
		qjxBtn.subPanelQJX = FrmMain.strQJXResDKQH_ResPath + "mainToolspanel_Lab";
		qjxBtn.type = 1;
		qjxBtn.Count0 = 100;
		qjxBtn.Count = 100;
		qjxBtn.isCreating = false;
		qjxBtn.translateControl = new Lab3D.TranslateControl();
		Lab3D.labQJX.buttons.Add(qjxBtn);
		qjxBtn.type = -1;
	
		qjxBtn = new LabQJX.QJXButton();
		qjxBtn.prefabBtnName = strModelShowResPath_QJXButtons + "Oxygen";
		qjxBtn.gmeObjBtnName = "daoju_bili_daqi";
		qjxBtn.gmeObjPrefabName = strModelShowResPath_Objects + "yang2";
		qjxBtn.subPanelQJX = FrmMain.strQJXResDKQH_ResPath + "mainToolspanel_Lab";
		qjxBtn.type = 1;
		qjxBtn.Count0 = 100;
		qjxBtn.Count = 100;
		qjxBtn.isCreating = false;
		qjxBtn.translateControl = new Lab3D.TranslateControl();
		Lab3D.labQJX.buttons.Add(qjxBtn);
	
		qjxBtn = new LabQJX.QJXButton();
		qjxBtn.prefabBtnName = strModelShowResPath_QJXButtons + "Metallic";
		qjxBtn.gmeObjBtnName = "daoju_tang_zuohe";
		qjxBtn.gmeObjPrefabName = strModelShowResPath_Objects + "jinshutangqiu";
		qjxBtn.subPanelQJX = FrmMain.strQJXResDKQH_ResPath + "mainToolspanel_Lab";
		qjxBtn.type = 1;
		qjxBtn.Count0 = 100;
		qjxBtn.Count = 100;
		qjxBtn.isCreating = false;
		qjxBtn.translateControl = new Lab3D.TranslateControl();
		Lab3D.labQJX.buttons.Add(qjxBtn);
		qjxBtn.type = -1;
	
		qjxBtn = new LabQJX.QJXButton();
		qjxBtn.prefabBtnName = strModelShowResPath_QJXButtons + "Salt";
		qjxBtn.gmeObjBtnName = "daoju_yan_zuohe";
		qjxBtn.gmeObjPrefabName = strModelShowResPath_Objects + "lvhua";
		qjxBtn.subPanelQJX = FrmMain.strQJXResDKQH_ResPath + "mainToolspanel_Lab";
		qjxBtn.type = 1;
		qjxBtn.Count0 = 100;
		qjxBtn.Count = 100;
		qjxBtn.isCreating = false;
		qjxBtn.translateControl = new Lab3D.TranslateControl();
		Lab3D.labQJX.buttons.Add(qjxBtn);
		qjxBtn.type = -1;
	
		qjxBtn = new LabQJX.QJXButton();
		qjxBtn.prefabBtnName = strModelShowResPath_QJXButtons + "Glucose";
		qjxBtn.gmeObjBtnName = "daoju_zui_zuohe";
		qjxBtn.gmeObjPrefabName = strModelShowResPath_Objects + "tingbosde";
		qjxBtn.subPanelQJX = FrmMain.strQJXResDKQH_ResPath + "mainToolspanel_Lab";
		qjxBtn.type = 1;
		qjxBtn.Count0 = 100;
		qjxBtn.Count = 100;
		qjxBtn.isCreating = false;
		qjxBtn.translateControl = new Lab3D.TranslateControl();
		Lab3D.labQJX.buttons.Add(qjxBtn);
		qjxBtn.type = -1;
	
		qjxBtn = new LabQJX.QJXButton();
		qjxBtn.prefabBtnName = strModelShowResPath_QJXButtons + "CO2";
		qjxBtn.gmeObjBtnName = "daoju_erhuatan1";
		qjxBtn.gmeObjPrefabName = strModelShowResPath_Objects + "Anhuafangtan";
		qjxBtn.subPanelQJX = FrmMain.strQJXResDKQH_ResPath + "mainToolspanel_Lab";
		qjxBtn.type = 1;
		qjxBtn.Count0 = 100;
		qjxBtn.Count = 100;
		qjxBtn.isCreating = false;
		qjxBtn.translateControl = new Lab3D.TranslateControl();
		Lab3D.labQJX.buttons.Add(qjxBtn);
		qjxBtn.type = -1;
	
		qjxBtn = new LabQJX.QJXButton();
		qjxBtn.prefabBtnName = strModelShowResPath_QJXButtons + "BangZhuang";
		qjxBtn.gmeObjBtnName = "daoju_BangZhuang";
		qjxBtn.gmeObjPrefabName = strModelShowResPath_Objects + "BangZhuang";
		qjxBtn.subPanelQJX = FrmMain.strQJXResDKQH_ResPath + "mainToolspanel_Lab";
		qjxBtn.type = 1;
		qjxBtn.Count0 = 100;
		qjxBtn.Count = 100;
		qjxBtn.isCreating = false;
		qjxBtn.translateControl = new Lab3D.TranslateControl();
		Lab3D.labQJX.buttons.Add(qjxBtn);
		qjxBtn.type = -1;
	
		qjxBtn = new LabQJX.QJXButton();
		qjxBtn.prefabBtnName = strModelShowResPath_QJXButtons + "Lab";
		qjxBtn.gmeObjBtnName = "daoju_Lab";
		qjxBtn.gmeObjPrefabName = strModelShowResPath_Objects + "Lab";
		qjxBtn.subPanelQJX = FrmMain.strQJXResDKQH_ResPath + "mainToolspanel_Lab";
		qjxBtn.type = 1;
		qjxBtn.Count0 = 100;
		qjxBtn.Count = 100;
		qjxBtn.isCreating = false;
		qjxBtn.translateControl = new Lab3D.TranslateControl();
		Lab3D.labQJX.buttons.Add(qjxBtn);
		qjxBtn.type = -1;
	
		qjxBtn = new LabQJX.QJXButton();
		qjxBtn.prefabBtnName = strModelShowResPath_QJXButtons + "Water";
		qjxBtn.gmeObjBtnName = "daoju_water_zuo1";
		qjxBtn.gmeObjPrefabName = strModelShowResPath_Objects + "zuo1";
		qjxBtn.subPanelQJX = FrmMain.strQJXResDKQH_ResPath + "mainToolspanel_Lab";
		qjxBtn.type = 1;
		qjxBtn.Count0 = 100;
		qjxBtn.Count = 100;
		qjxBtn.isCreating = false;
		qjxBtn.translateControl = new Lab3D.TranslateControl();
		Lab3D.labQJX.buttons.Add(qjxBtn);
		qjxBtn.type = -1;
	
		qjxBtn = new LabQJX.QJXButton();
		qjxBtn.prefabBtnName = strModelShowResPath_QJXButtons + "Plastic";
		qjxBtn.gmeObjBtnName = "daoju_plastic_chahuajing1";
		qjxBtn.gmeObjPrefabName = strModelShowResPath_Objects + "shijiayouqi1";
		qjxBtn.subPanelQJX = FrmMain.strQJXResDKQH_ResPath + "mainToolspanel_Lab";
		qjxBtn.type = 1;
		qjxBtn.Count0 = 100;
		qjxBtn.Count = 100;
		qjxBtn.isCreating = false;
		qjxBtn.translateControl = new Lab3D.TranslateControl();
		Lab3D.labQJX.buttons.Add(qjxBtn);
		qjxBtn.type = -1;
	
		qjxBtn = new LabQJX.QJXButton();
		qjxBtn.prefabBtnName = strModelShowResPath_QJXButtons + "Oxygen";
		qjxBtn.gmeObjBtnName = "daoju_bili_daqi1";
		qjxBtn.gmeObjPrefabName = strModelShowResPath_Objects + "yang21";
		qjxBtn.subPanelQJX = FrmMain.strQJXResDKQH_ResPath + "mainToolspanel_Lab";
		qjxBtn.type = 1;
		qjxBtn.Count0 = 100;
		qjxBtn.Count = 100;
		qjxBtn.isCreating = false;
		qjxBtn.translateControl = new Lab3D.TranslateControl();
		Lab3D.labQJX.buttons.Add(qjxBtn);
		qjxBtn.type = -1;
	
		qjxBtn = new LabQJX.QJXButton();
		qjxBtn.prefabBtnName = strModelShowResPath_QJXButtons + "Metallic";
		qjxBtn.gmeObjBtnName = "daoju_tang_zuohe1";
		qjxBtn.gmeObjPrefabName = strModelShowResPath_Objects + "jinshutangqiu1";
		qjxBtn.subPanelQJX = FrmMain.strQJXResDKQH_ResPath + "mainToolspanel_Lab";
		qjxBtn.type = 1;
		qjxBtn.Count0 = 100;
		qjxBtn.Count = 100;
		qjxBtn.isCreating = false;
		qjxBtn.translateControl = new Lab3D.TranslateControl();
		Lab3D.labQJX.buttons.Add(qjxBtn);
		qjxBtn.type = -1;
	
		qjxBtn = new LabQJX.QJXButton();
		qjxBtn.prefabBtnName = strModelShowResPath_QJXButtons + "Salt";
		qjxBtn.gmeObjBtnName = "daoju_yan_zuohe1";
		qjxBtn.gmeObjPrefabName = strModelShowResPath_Objects + "lvhua1";
		qjxBtn.subPanelQJX = FrmMain.strQJXResDKQH_ResPath + "mainToolspanel_Lab";
		qjxBtn.type = 1;
		qjxBtn.Count0 = 100;
		qjxBtn.Count = 100;
		qjxBtn.isCreating = false;
		qjxBtn.translateControl = new Lab3D.TranslateControl();
		Lab3D.labQJX.buttons.Add(qjxBtn);
		qjxBtn.type = -1;
	
		qjxBtn = new LabQJX.QJXButton();
		qjxBtn.prefabBtnName = strModelShowResPath_QJXButtons + "Glucose";
		qjxBtn.gmeObjBtnName = "daoju_zui_zuohe1";
		qjxBtn.gmeObjPrefabName = strModelShowResPath_Objects + "tingbosde1";
		qjxBtn.subPanelQJX = FrmMain.strQJXResDKQH_ResPath + "mainToolspanel_Lab";
		qjxBtn.type = 1;
		qjxBtn.Count0 = 100;
		qjxBtn.Count = 100;
		qjxBtn.isCreating = false;
		qjxBtn.translateControl = new Lab3D.TranslateControl();
		Lab3D.labQJX.buttons.Add(qjxBtn);
		qjxBtn.type = -1;
	
		qjxBtn = new LabQJX.QJXButton();
		qjxBtn.prefabBtnName = strModelShowResPath_QJXButtons + "CO2";
		qjxBtn.gmeObjBtnName = "daoju_erhuatan2";
		qjxBtn.gmeObjPrefabName = strModelShowResPath_Objects + "erhuatan1";
		qjxBtn.subPanelQJX = FrmMain.strQJXResDKQH_ResPath + "mainToolspanel_Lab";
		qjxBtn.type = 1;
		qjxBtn.Count0 = 100;
		qjxBtn.Count = 100;
		qjxBtn.isCreating = false;
		qjxBtn.translateControl = new Lab3D.TranslateControl();
		Lab3D.labQJX.buttons.Add(qjxBtn);
	
		qjxBtn = new LabQJX.QJXButton();
		qjxBtn.prefabBtnName = strModelShowResPath_QJXButtons + "created";
		qjxBtn.gmeObjBtnName = "daoju_created";
		qjxBtn.gmeObjPrefabName = strModelShowResPath_Objects + "created";
		qjxBtn.subPanelQJX = FrmMain.strQJXResDKQH_ResPath + "mainToolspanel_Lab";
		qjxBtn.type = 1;
		qjxBtn.Count0 = 100;
		qjxBtn.Count = 100;
		qjxBtn.isCreating = false;
		qjxBtn.translateControl = new Lab3D.TranslateControl();
		Lab3D.labQJX.buttons.Add(qjxBtn);
	
		qjxBtn = new LabQJX.QJXButton();
		qjxBtn.prefabBtnName = strModelShowResPath_QJXButtons + "Chemistry";
		qjxBtn.gmeObjBtnName = "daoju_Chemistry";
		qjxBtn.gmeObjPrefabName = strModelShowResPath_Objects + "Chemistry";
		qjxBtn.subPanelQJX = FrmMain.strQJXResDKQH_ResPath + "mainToolspanel_Lab";
		qjxBtn.type = 1;
		qjxBtn.Count0 = 100;
		qjxBtn.Count = 100;
		qjxBtn.isCreating = false;
		qjxBtn.translateControl = new Lab3D.TranslateControl();
		Lab3D.labQJX.buttons.Add(qjxBtn);
		qjxBtn.type = -1;
	
		qjxBtn = new LabQJX.QJXButton();
		qjxBtn.prefabBtnName = strModelShowResPath_QJXButtons + "moreTools1";
		qjxBtn.gmeObjBtnName = "daoju_moreTools1";
		qjxBtn.gmeObjPrefabName = strModelShowResPath_Objects + "moreTools1";
		qjxBtn.subPanelQJX = FrmMain.strQJXResDKQH_ResPath + "mainToolspanel_Lab";
		qjxBtn.type = 1;
		qjxBtn.Count0 = 100;
		qjxBtn.Count = 100;
		qjxBtn.isCreating = false;
		qjxBtn.translateControl = new Lab3D.TranslateControl();
		Lab3D.labQJX.buttons.Add(qjxBtn);
		qjxBtn.type = -1;
	
		qjxBtn = new LabQJX.QJXButton();
		qjxBtn.prefabBtnName = strModelShowResPath_QJXButtons + "moreTools2";
		qjxBtn.gmeObjBtnName = "daoju_moreTools2";
		qjxBtn.gmeObjPrefabName = strModelShowResPath_Objects + "moreTools2";
		qjxBtn.subPanelQJX = FrmMain.strQJXResDKQH_ResPath + "mainToolspanel_Lab";
		qjxBtn.type = 1;
		qjxBtn.Count0 = 100;
		qjxBtn.Count = 100;
		qjxBtn.isCreating = false;
		qjxBtn.translateControl = new Lab3D.TranslateControl();
		Lab3D.labQJX.buttons.Add(qjxBtn);
		qjxBtn.type = -1;

    }

	/// <summary>
	/// Destroys the scene object named by Lab3D.lastSelectedGmeObjName, including its children,
	/// then clears the selection and refreshes Lab3D. GameObject.Find returns only active objects,
	/// so an inactive or missing target leaves the selection and all state untouched.
	/// </summary>
	public void OnDeletFenZi()
	{
		GameObject go = GameObject.Find(Lab3D.lastSelectedGmeObjName);

        if (go != null)
        {
            // DestroyImmediate removes the object at once rather than at the end of the frame, so
            // the UpdatePlayerAndPlayerControl call below no longer finds it in the scene.
            DestroyImmediate(go);

            // With the name cleared, the three style handlers return early until something else is
            // selected.
            Lab3D.lastSelectedGmeObjName = "";

            Lab3D.UpdatePlayerAndPlayerControl();
        }
	}
}
