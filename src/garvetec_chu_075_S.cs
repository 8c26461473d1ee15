/*
 * Sets up a chemistry lab scene and drives a two-step apparatus sequence from UI buttons. Start
 * places the camera, registers the scene, loads starting quantities into the containers matched in
 * Lab3D.labObjs, and caches two liquid renderers. QuTouFa moves the touFa objects into place and,
 * one second later, shows the laTouFa button. LaShen then swaps each touFa for its touFa_2
 * counterpart. CXSY resets Lab3D state and reloads this scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class garvetec_chu_075_S : MonoBehaviour {

	public GameObject gmeXFJ;//液体1 未知溶液
	public GameObject gmeHFS;//液体2 盐酸
	public GameObject gmeHCl;
	public GameObject gmeCu;//铜片
	public GameObject gmeH2O;
	public GameObject gmeNa2CO3;
	public GameObject gmeNaOH;
	LabObjectChem labXFJ; 
	LabObjectChem labHFS;
	LabObjectChem labHCl;
	LabObjectChem labCu;
	LabObjectChem labH2O;
	LabObjectChem labNa2CO3;
	LabObjectChem labNaOH;

	public GameObject[] touFa;
	public GameObject[] touFa_2;
	public GameObject quToufa;
	public GameObject laTouFa;
	public Transform[] pos;
	MeshRenderer xfj;
	MeshRenderer hfs;
	public Text buttonText;
	public Text buttonQC;
	public Text buttonLC;
	// Use this for initialization
	void Start () {

		Lab3D.labScene.initCameraPosition1 = new Vector3(0f,0.31f, -0.65f );
		Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.25f, 0f);
		Lab3D.labScene.initfieldOfView1 = 60;
		Lab3D.labScene.backGroundColor1 = new Color ( 0.3137255f,0.3137255f,0.3137255f,1f );
		Lab3D.labScene.initCamrea( GameObject.Find("LabCamrea").GetComponent<Camera>(), 1 );

		Lab3D.currentSceneName = "garvetec/chu/075/S";//实验文件名  
		Lab3D.currentSceneTitleName = "Determination of molarity";//标题  
		Lab3D.currentSceneNotesName = "garvetec_chu_075_S-NB";
		Lab3D.titleNamePY="garvetec_chu_075_S";

		// Objects are matched by GameObject reference, so only the exact assigned instances get
		// the starting quantities below.
		foreach( LabObject obj in Lab3D.labObjs ) {
			if(obj.gmeObj == gmeXFJ){
				labXFJ = obj as LabObjectChem;
				labXFJ.chemContainer.AddYP ("YP_ADDYW",2.0f);
				labXFJ.chemContainer.AddYP ("YP_XSDD", 0.0000000001f);
				labXFJ.chemContainer.AddYP ("YP_XSDD1",0.000000042f);
				labXFJ.isMenuEnable = false;
			}
			else if(obj.gmeObj == gmeHFS){
				labHFS = obj as LabObjectChem;
				labHFS.chemContainer.AddYP ("YP_ADDYW",2.0f);
				labHFS.chemContainer.AddYP ("YP_XSDD1", 0.0000000001f);
				labHFS.chemContainer.AddYP ("YP_XSDD",0.000000042f);
				labHFS.isMenuEnable = false;
			}
			else if(obj.gmeObj == gmeHCl){
				labHCl = obj as LabObjectChem;
				labHCl.chemContainer.AddYP ("YP_JRDD",0.1f);
				labHCl.chemContainer.AddYP ("YP_ADDYW",0.5f);
			}
			else if(obj.gmeObj == gmeCu){
				labCu = obj as LabObjectChem;
				labCu.chemContainer.AddYP ("YP_ADDYVOL",0.001f);
				labCu.chemContainer.AddYP ("YP_ADDYW",0.5f);
			}
			else if(obj.gmeObj == gmeH2O){
				labH2O = obj as LabObjectChem;
				labH2O.chemContainer.AddYP ("YP_ADDYW",0.5f);
			}
			else if(obj.gmeObj == gmeNa2CO3){
				labNa2CO3 = obj as LabObjectChem;
				labNa2CO3.chemContainer.AddYP ("YP_ADDYW3",0.000001f);
				labNa2CO3.chemContainer.AddYP ("YP_ADDYW",0.5f);
			}
			else if(obj.gmeObj == gmeNaOH){
				labNaOH = obj as LabObjectChem;
				labNaOH.chemContainer.AddYP ("YP_ADDYW1",0.0001f);
				labNaOH.chemContainer.AddYP ("YP_ADDYW",0.5f);
			}
			// Runs for every lab object, matched or not, so no object in this scene opens its
			// menu.
			if( obj.isMenuEnable ){
				obj.isMenuEnable = false;
			}
		} 
		// The keys must exist in languagesDic, or the dictionary indexer throws and the rest of
		// Start is skipped.
		buttonText.text = Lab3D.languagesDic ["142677"];
		buttonQC.text = Lab3D.languagesDic ["142725"];
		buttonLC.text = Lab3D.languagesDic ["62899"];

		Lab3D.mouseState = MouseState.UP;// 取消全局鼠标悬停放大

		xfj = Lab3D.GetChildGameObjectByName (gmeXFJ, "XSHLZ").GetComponent<MeshRenderer> ();  
		hfs = Lab3D.GetChildGameObjectByName (gmeHFS, "XSHLZ").GetComponent<MeshRenderer> ();  

	}

	void Update () {
		// Reapplied every frame, so any other change to this liquid's color is overwritten by the
		// next Update.
		hfs.material.color = new Color(0.84f, 0.816f, 0.46f, 0.2f);
	}

	public void QuTouFa(){
		// pos must have at least as many entries as touFa, because pos[i] is read for each i.
		for (int i = 0; i < touFa.Length; i++) {
			touFa[i].transform.position = pos [i].position;
			touFa[i].transform.SetParent(null	);
			touFa[i].transform.eulerAngles = new Vector3 (90f, 0, 0);
		}
		quToufa.SetActive (false);
		// Invoke finds YanChi by its string name, so renaming that method would silently stop
		// laTouFa from appearing.
		Invoke ("YanChi", 1f);
	}

	/// <summary>
	/// Expects QuTouFa to have run first so the touFa objects sit at their placed positions, and
	/// touFa must be at least as long as touFa_2.
	/// </summary>
	public void LaShen(){
		for (int i = 0; i < touFa_2.Length; i++) {
			touFa_2 [i].transform.position = touFa [i].transform.position;
			touFa_2 [i].SetActive (true);
			// Only the first two replacements get the 90-degree x rotation; the others keep the
			// rotation they already have.
			if (i == 0 || i == 1) {
				touFa_2 [i].transform.eulerAngles = new Vector3 (90f, 0, 0);
			}
			Destroy( touFa[i]);
		}
		// Hiding the button prevents a second call, which would read touFa objects that were
		// already destroyed.
		laTouFa.SetActive (false);
	}
	void YanChi(){
		laTouFa.SetActive (true);
	
	}
	void DeleteTouFa(){
		for (int i = 0; i < touFa_2.Length; i++) {
			Destroy( touFa_2[i]);
		}
	
	}
	public void CXSY(){
		Lab3D.RemoveAllLinkeds();
		// The path passed to LoadScene matches currentSceneName, so the lab restarts in this same
		// scene.
		Lab3D.Init1();
		UnityEngine.SceneManagement.SceneManager.LoadScene("garvetec/chu/075/S");

	}


}
