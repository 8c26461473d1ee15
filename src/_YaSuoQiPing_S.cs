/*
 * Registers this part as a lab object in Awake, with a two-entry menu, desktop position limits, a
 * text box and one attachment point, then in Start restores its saved transform and physics and
 * fills its sealed chem container with water. Each frame, Update switches the rigidbody between a
 * held state and free physics. It shows Cylinder only while Lab3D finds a link named
 * "yasuoqi_meihuo01", lets Lab3D.UpdateLinkTos and UpdateTransFormForLink move the object onto
 * what it is attached to, and then clamps position and velocity. Link points are refreshed before
 * and after the clamping so other objects read current positions.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class _YaSuoQiPing_S : MonoBehaviour {
	LabObjectChem labObj;

	GameObject gmeBody;

	public GameObject linkByCenter;

	public GameObject Cylinder;
	
	void Awake () {
		// The counter is appended and then incremented, so showName uses ObjNameNO-1 to match:
		// with a counter of 7 the name gets "7", the counter becomes 8, and showName is "Part-7".
		this.gameObject.name += Lab3D.ObjNameNO++;

		labObj = new LabObjectChem ();
		labObj.gmeObj = this.gameObject;
		
		labObj.name = this.gameObject.name;
		labObj.showName = "Part-" + (Lab3D.ObjNameNO-1);
		
		labObj.position0 = this.gameObject.transform.position;
		labObj.eulerAngles0 = this.gameObject.transform.eulerAngles;
		labObj.scale0 = this.gameObject.transform.localScale;
		
		labObj.isMenuEnable = true;
		
		labObj.parentName = "";
		labObj.prefabName = "YaSuoQiPingShang_S";//预制件名称
		labObj.isRigidbody = true;
		labObj.isKinematic = false;
		// Requires a Rigidbody on this object; without one, reading mass throws.
		labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;

		labObj.isUseGravity = true;
		labObj.isCastShadows = true;

        //初始化菜单
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = Vector3.zero;
        labObj.labMenu.iMenuState = new int[2];
        // Both menu states start at -1, one per menu string below.
        labObj.labMenu.iMenuState [0] = -1;
		labObj.labMenu.iMenuState [1] = -1;

        //could free
        labObj.labMenu.iCount = 2;
        labObj.labMenu.strMenu = new string[2];
        labObj.labMenu.strMenu [0] = "Free";         
        labObj.labMenu.strMenu [1] = "Remove";

		// x and z are inset 0.05 from each desktop edge, while y uses the full desktop range.
		labObj.limitMinPosition = new Vector3 (Lab3D.labScene.desktopMin.x + 0.05f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.05f);
		labObj.limitMaxPosition = new Vector3 (Lab3D.labScene.desktopMax.x - 0.05f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.05f);

		labObj.limitMinEulerAngles = new Vector3 (0, 0, 0);
		
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		
		labObj.floatDates.Add(30.0f);//刷新力
		
		//windows dialog 
		labObj.settingDialogName = "YaSuoQiPingSDialog";
		
		//used for text
		Lab3D.AddTCBoxA(labObj, "textBox1");

        //部件连接属性
        {
            Lab3D.LinkByProperty lbp = new Lab3D.LinkByProperty();
			lbp.linkType = "xuanzhuan_meihuo";//连接类型
			lbp.linkNameSW = "yasuoqi_meihuo01";
            lbp.maxLinkCount = 1; //最大连接个数
            // The capture box is ±0.01 in x and y but only ±0.0001 in z.
            lbp.rangeMin = new Vector3(-0.01f * 1.0f, -0.01f * 1.0f, -0.0001f * 1.0f);
            lbp.rangeMax = new Vector3(0.01f * 1.0f, 0.01f * 1.0f, 0.0001f * 1.0f);
            labObj.linkByPropertys.Add(lbp);
        }

		// Added to the shared list only after every field above is set.
		Lab3D.labObjs.Add(labObj);
	}
	
	void Start () {
		labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
		// Resetting to identity first makes Rotate reproduce the stored angles exactly instead of
		// adding to the current rotation.
		labObj.gmeObj.transform.Rotate (labObj.eulerAngles0);
		
		labObj.gmeObj.transform.localScale = labObj.scale0;

		if (labObj.isRigidbody) {
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}

		Lab3D.FixPosition (labObj);
		Lab3D.FixVelocity (labObj);

		// linkByPropertys[0] exists because Awake added one entry, and linkByCenter must be
		// assigned in the inspector.
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();
		
		//添加混液
		labObj.chemContainer.isMiFeng = true;
		labObj.chemContainer.isAutoFanYing = false;
		labObj.chemContainer.fMaxV = 1;
		labObj.chemContainer.AddYP("Water", 1.0f);

		// Runs one Update at once so physics and link state are consistent before the first frame.
		Update();
	}

	public void UpdateLinkByPropertys() {
		// Only the first attachment point is tracked, and it follows linkByCenter.
		labObj.linkByPropertys [0].position = linkByCenter.transform.position;
	}
	
	public void UpdateLinkToPropertys() {
		foreach(Lab3D.LinkToProperty ltp in labObj.linkToPropertys) {
			ltp.position = labObj.gmeObj.transform.position;
		}
	}
	
	// Update is called once per frame
	void Update () {

		//用户拖放物品
		if (this.gameObject.layer == LayerMask.NameToLayer (ApplicationModel.LayerName_HandObject) && Lab3D.mouseState == MouseState.DOWN) {
			// While held, gravity is off and velocity is zeroed so the object does not fall or
			// drift under the cursor.
			if (labObj.gmeObj.GetComponent<Rigidbody> () != null) {
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				//sleep
				labObj.gmeObj.GetComponent<Rigidbody> ().Sleep ();
				labObj.gmeObj.GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0f, 0);
			}
		} else if (labObj.gmeObj.GetComponent<Rigidbody> () != null) {
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
			//awake
			labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
			// Keeps only vertical velocity, which cancels any horizontal sliding each frame.
			labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
		}

		//get in link to state
		if (Lab3D.FindLinkedByByLinkNameSW (labObj, "yasuoqi_meihuo01") != null) {
			Cylinder.GetComponent<Renderer>().enabled = true;
		} else {
			Cylinder.GetComponent<Renderer>().enabled = false;
		}

		// Refreshed before UpdateLinkTos so that linking reads this frame's points.
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();

		//部件连接 link to 
		Lab3D.UpdateLinkTos(labObj);

		//更新 used for link to
		UpdateTransFormForLink ();

		Lab3D.FixPosition (labObj);
		Lab3D.FixVelocity (labObj);

		// FixPosition may have moved the object, so the points are refreshed again.
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();
	}

	//根据link to 更新被连接体
	public void UpdateTransFormForLink() {
		//object itself is being dragged by the user
		if(this.gameObject.layer == LayerMask.NameToLayer (ApplicationModel.LayerName_HandObject) && Lab3D.mouseState == MouseState.DOWN) {
			// While held, the user's drag decides the position.
			return;
		}
		foreach(Lab3D.LinkedTo lt in labObj.linkedTos) {
			if(lt.linkType != "xuanzhuan_meihuo") {
				//rigid
				labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = true;
			    labObj.gmeObj.transform.position = lt.linkByProperty.position + lt.relativePosition;
				continue;
			}
			// Here only z is copied from the parent, and x and y stay free, when the object is on
			// the hand layer with the mouse not down or has exactly one link.
			if(labObj.gmeObj.layer == LayerMask.NameToLayer (ApplicationModel.LayerName_HandObject) || labObj.linkedTos.Count == 1) {
				// The linked object may have been removed, so it is skipped.
				if(Lab3D.FindLabObjectByGuid (lt.guid) == null)
					continue;
				GameObject parentObj = Lab3D.FindLabObjectByGuid (lt.guid).gmeObj;
				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, parentObj.transform.position.z);
			}
		}
	}
}
