/*
 * Registers its GameObject with Lab3D on Awake: a drag control confined to a z track across the
 * desktop, and a LabObject holding the starting transform, position limits and one property link.
 * Start restores that transform and runs Lab3D's fixes. Each Update sets Rigidbody physics by
 * layer and mouse state, then refreshes the link position around Lab3D's link and fix passes.
 */
using UnityEngine;

public class _TCBoxA_S : MonoBehaviour
{
	private GameObject gmeObjMain;
	private LabObject labObj;
	

	void Awake()
	{
		gmeObjMain = gameObject;
		// Appends the shared counter and then increments it, so instances created in turn get
		// different suffixes, e.g. counter 4 gives suffix 4 and leaves 5 for the next.
		gmeObjMain.name = gameObject.name + Lab3D.ObjNameNO++;

		//--- 添加拖拽组件

		var tCtrl = new Lab3D.TranslateControl();
		
		tCtrl.gameObject = gameObject;
		
		tCtrl.type = 3;
		
		tCtrl.isCheckMinMax = false;

		tCtrl.position = new Vector3(0f, -0.0004f, 0f);
		tCtrl.rotate = new Vector3(0f, 0f, 0f);
		
		// The track stops 0.075 inside each desktop z bound; limitMinPosition and limitMaxPosition
		// below use the same bounds.
		tCtrl.lineBegin = new Vector3(0f, -0.0004f, Lab3D.labScene.desktopMin.z + 0.075f);
		tCtrl.lineEnd = new Vector3(0f, -0.0004f, Lab3D.labScene.desktopMax.z - 0.075f);

		Lab3D.tranCtrls.Add(tCtrl);

		labObj = new LabObject();
		
		labObj.gmeObj = gmeObjMain;
		labObj.name = gmeObjMain.name;
		labObj.parentName = "";
		
		labObj.prefabName = "_TCBoxA";
		labObj.type = "static";
		
		labObj.position0 = gameObject.transform.position;
		labObj.eulerAngles0 = gameObject.transform.eulerAngles;
		labObj.scale0 = gameObject.transform.localScale;

		labObj.isCastShadows = false;

		labObj.isSeparateXZ = false;

		labObj.isRigidbody = false;
		
		labObj.isUseGravity = false;
		labObj.isKinematic = false;

		labObj.limitPXType = 1;
		labObj.limitPYType = 1;
		labObj.limitPZType = 2;
		
		labObj.limitMinPosition = new Vector3(0f, -0.0004f, Lab3D.labScene.desktopMin.z + 0.075f);
		labObj.limitMaxPosition = new Vector3(0f, -0.0004f, Lab3D.labScene.desktopMax.z - 0.075f);

		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;

		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
        
		var ltp = new Lab3D.LinkByProperty();	
		
		ltp.linkType = "(Strong3)";
		ltp.linkNameSW = "static";
		
		ltp.maxLinkCount = 10000;
		
		ltp.rangeMin.x = Lab3D.labScene.desktopMin.x;
		
		ltp.rangeMax.x = Lab3D.labScene.desktopMax.x;

		ltp.rangeMin.y = -3f;
		
		ltp.rangeMax.y = 3f;

		ltp.rangeMin.z = -0.075f;
		
		ltp.rangeMax.z = 0.075f;
		
		labObj.linkByPropertys.Add(ltp);

		Lab3D.labObjs.Add(labObj);

		// Fills linkByPropertys[0].position at once; index 0 is the link added just above and the
		// only one.
		UpdateLinkByPropertys();

		UpdateLinkToPropertys();
    }


	void Start()
	{
		labObj.gmeObj.transform.position = labObj.position0;

		// Resetting to identity first makes Rotate apply eulerAngles0 from zero instead of adding
		// it to the current rotation.
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);

		labObj.gmeObj.transform.localScale = labObj.scale0;
		
		// Skipped when isRigidbody is false, which is what Awake sets.
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}

		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);

		UpdateLinkByPropertys();
		
		UpdateLinkToPropertys();
	}


	public void UpdateLinkByPropertys()
	{
		labObj.linkByPropertys[0].position = gmeObjMain.transform.position;		
    }
    
	public void UpdateLinkToPropertys()
	{
	}

	public void UpdateTransFormForLink()
	{
	}	

	
	void Update()
	{
		// On this layer with the mouse down, gravity is off, the body sleeps and velocity is
		// zeroed.
		if (gmeObjMain.layer == LayerMask.NameToLayer("ProObj_TableArm_S") && Lab3D.mouseState == MouseState.DOWN)
		{
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();

				labObj.gmeObj.GetComponent<Rigidbody>().velocity =
					new Vector3(0f, 0f, 0f);
			}
		}
		else
		{
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
				labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();

				// Horizontal velocity is dropped and vertical kept, e.g. (1, -2, 3) becomes (0,
				// -2, 0).
				labObj.gmeObj.GetComponent<Rigidbody>().velocity =
					new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
			}
		}

		UpdateLinkByPropertys();
		UpdateLinkToPropertys();

		Lab3D.UpdateLinkTos(labObj);

		UpdateTransFormForLink();

		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);

		// Repeated after FixPosition so the stored link position matches any corrected transform.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}
}
