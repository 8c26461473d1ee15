/*
 * Sets up a lab object that acts as a small liquid carrier: Awake fills in its limits, menu and
 * collision box, and Start restores its stored transform. Each frame it marks any vessel it is
 * dragged through as being stirred and recomputes its liquid volume. It hides the flow object when
 * that volume drops below about 0.05 and refills itself from the vessel it stands in. Touching a
 * trigger with the stirring-part name pours its liquid into that object's owner. Link positions
 * are pushed out and pulled in around the position and velocity fixes each frame.
 */
using UnityEngine;

public class _BoLiBangYL_S : MonoBehaviour {
	LabObjectChem labObj;

	GameObject gmeBody;
	public GameObject gmeLiuShui;
	float oldMouseX,oldMouseY;

	// Use this for initialization
	void Awake () {
		labObj = new LabObjectChem ();
		labObj.gmeObj = this.gameObject;
		labObj.showName = "防水镊子" + Lab3D.ObjNameNO;
		labObj.parentName = "";
		labObj.prefabName = "Ch10_S";
		// Post-increment means showName and name carry the same number: a counter of 3 gives both
		// the suffix 3 and leaves the counter at 4.
		this.gameObject.name = "Ch10_S" + Lab3D.ObjNameNO++;
		labObj.name = this.gameObject.name;
		labObj.settingDialogName = "BoLiBangYL_S";
		
		labObj.isRigidbody = false;
		labObj.isMenuEnable = true;
		
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		labObj.isCastShadows = true;
		
		labObj.position0 = this.transform.position;
		labObj.eulerAngles0 = this.transform.eulerAngles;
		labObj.scale0 = this.transform.localScale;

		labObj.limitMinEulerAngles = new Vector3(0,0,0);
		// The x and z limits sit 0.005 inside the desktop edges, while y keeps the full desktop
		// range.
		labObj.limitMinPosition = new Vector3 (Lab3D.labScene.desktopMin.x+0.005f,Lab3D.labScene.desktopMin.y,Lab3D.labScene.desktopMin.z+0.005f);
		labObj.limitMaxPosition = new Vector3 (Lab3D.labScene.desktopMax.x-0.005f,Lab3D.labScene.desktopMax.y,Lab3D.labScene.desktopMax.z-0.005f);
		
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;

		Lab3D.AddTCBoxA (labObj, "BoLiBangYL_S_TCBox");
		
		labObj.labMenu = new LabMenu ();
		labObj.labMenu.strMenu = new string[2];
		labObj.labMenu.strMenu [0] = "打开滴管夹";
		labObj.labMenu.strMenu [1] = "请取液";
		labObj.labMenu.iCount = 2;
		labObj.labMenu.menuPosition = new Vector3 (30, 30, 0);
		labObj.labMenu.iMenuState = new int[2];
		labObj.labMenu.iMenuState [0] = 2;
		labObj.labMenu.iMenuState [1] = 2;
		
		// Slot 0 starts at 0; OnTriggerEnter writes 1 into this same slot on the object that
		// receives the liquid.
		labObj.intDates.Add (0);
		gmeBody=Lab3D.GetChildGameObjectStartsWith (this.gameObject, "DongHuaBoLi");
		Lab3D.labObjs.Add (labObj);
	}
	
	void Start () {
		labObj.chemContainer.isMiFeng = false;
		labObj.labRongQi.isQingDao = true;
		labObj.labRongQi.speedXiShuQD=10000f;
		labObj.labRongQi.qingDaoPoint = Vector3.zero;
		labObj.chemContainer.fMaxV = 0.01f;
		oldMouseX = Lab3D.mouseX;
		oldMouseY = Lab3D.mouseY;

		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		// Resetting to identity first makes eulerAngles0 an absolute orientation rather than one
		// added to the current rotation.
		labObj.gmeObj.transform.Rotate (labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		if (labObj.isRigidbody) {
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		Lab3D.FixPosition (labObj);
		Lab3D.FixVelocity (labObj);
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();
		// Calling Update here computes volume, links and clamps once before the first frame.
		Update ();
	}
	
	// Update is called once per frame
	void Update () {
		if (this.gameObject.layer==LayerMask.NameToLayer(FloatLayout.C_MouseDrag3) && Lab3D.mouseState == MouseState.DOWN) {
			// The old mouse values are overwritten every frame, so only movement above 0.1 within
			// one frame counts as stirring; holding still while dragging does not.
			if (Mathf.Abs (oldMouseX - Lab3D.mouseX) > 0.1f || Mathf.Abs (oldMouseY - Lab3D.mouseY) > 0.1f) {
				LabObjectChem d = LabRongQi.WorldPositionInWitchRongQiInWater(this.gameObject.transform.position);
				if (d!=null)
					d.labRongQi.isJiaoBan = true;
			}
		}
		oldMouseX = Lab3D.mouseX;
		oldMouseY = Lab3D.mouseY;

		labObj.labRongQi.MixYeTi(labObj.chemContainer);
		// Solid volume is scaled by the fill ratio. With fMaxV 0.01, liquid 0.05 and solid
		// 0.000001, this gives 0.05 + (5 × 1,000,000) × 0.000001 = 5.05. With no liquid, the solid
		// adds nothing.
		labObj.labRongQi.liquidV=labObj.chemContainer.all_yeti_tiji
				+(labObj.chemContainer.all_yeti_tiji/labObj.chemContainer.fMaxV*1000000f)*labObj.chemContainer.all_guti_tiji;
		labObj.chemContainer.liquidV=labObj.labRongQi.liquidV;
		// 0.0501 sits just above one 0.05 dose, so the flow object is turned off whenever the rod
		// holds no more than a single dose.
		if (labObj.labRongQi.liquidV<0.0501) gmeLiuShui.SetActive(false);
		labObj.labRongQi.DealQingDao(labObj,0.05f);

		// The rod takes up liquid from the vessel it stands in only while it holds less than 0.05
		// (a drop that lands a hair under 0.05 counts as taken), so it refills in steps of 0.05
		// instead of draining the vessel.
		if (labObj.chemContainer.all_yeti_tiji<0.0499f) {
			LabObjectChem d = LabRongQi.WorldPositionInWitchRongQiInWater(this.transform.position);
			if (d!=null)
				LabRongQi.SendYaoPin(FloatLayout.C_xiPenTi,d.chemContainer,labObj.chemContainer,0.05f);
		}

		// While dragged, gravity is off and velocity is zeroed. Otherwise the stored flags come
		// back and only the vertical velocity is kept, so the object can fall but not slide.
		if (this.gameObject.layer==LayerMask.NameToLayer(FloatLayout.C_MouseDrag3) && Lab3D.mouseState == MouseState.DOWN) {
			if (labObj.gmeObj.GetComponent<Rigidbody>()!=null) {
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
			}
		} else if (labObj.gmeObj.GetComponent<Rigidbody>()!=null) {
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
			labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
			labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0,labObj.gmeObj.GetComponent<Rigidbody>().velocity.y,0);
		}

		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		// The position is pushed to the links, the linked targets are updated, the object snaps to
		// its links and is clamped, and then it is pushed again so the links see the clamped
		// position.
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}
	
	void OnTriggerEnter(Collider other)
	{
		// The rod pours only while it holds more than 0.00001.
		if (other.name==FloatLayout.C_JiaoBanZuo && labObj.chemContainer.all_yeti_tiji>0.00001f) {
			LabObjectChem d=Lab3D.FindLabObjectByGameObject(other.transform.parent.gameObject) as LabObjectChem;
			if (d!=null) {
				LabRongQi.SendYaoPin(FloatLayout.C_xiPenTi,labObj.chemContainer,d.chemContainer,0.05f);
				d.intDates[0]=1;
			}
		}
	}
	void OnTriggerStay(Collider other) {
		// The rod's y is held at least 0.0001 above the other collider's origin, which keeps it
		// resting on top.
		if (this.transform.position.y<other.transform.position.y) 
				this.transform.position=new Vector3(this.transform.position.x,
				                                    other.transform.position.y+0.0001f,
				                                    this.transform.position.z);
	}
	public void UpdateLinkByPropertys(){
	}
	public void UpdateLinkToPropertys() {
		foreach (Lab3D.LinkToProperty l in labObj.linkToPropertys) {
			l.position=labObj.gmeObj.transform.position;
		}
	}
	public void UpdateTransFormForLink() {
		// While the object is being dragged, links do not move it.
		if (this.gameObject.layer==LayerMask.NameToLayer(FloatLayout.C_MouseDrag3) && Lab3D.mouseState == MouseState.DOWN) 
			return;
		foreach (Lab3D.LinkedTo l in labObj.linkedTos) {
			switch ( l.linkType)
			{
			case "LiuShui":		
				// A LiuShui link copies only the z of the linked object. It applies when the
				// object is on the drag layer with the mouse up, or when this is its only link.
				if (this.gameObject.layer==LayerMask.NameToLayer(FloatLayout.C_MouseDrag3) || labObj.linkedTos.Count==1) {
					GameObject g=Lab3D.FindLabObjectByGuid(l.guid).gmeObj;
					labObj.gmeObj.transform.position=new Vector3(labObj.gmeObj.transform.position.x,labObj.gmeObj.transform.position.y,g.transform.position.z);
				}
				break;
			default:
				// Any other link type makes the body kinematic and places it at the linked
				// property's position plus the stored offset.
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position=l.linkByProperty.position+ l.relativePosition;
				break;
			}
		}
	}
}
