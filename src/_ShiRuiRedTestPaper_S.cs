/*
 * Drives a lab-scene test-paper object whose two dot surfaces take a colour from the pH of its
 * chemistry container. Awake builds and registers a LabObjectChem with placement limits, a link
 * point and a three-entry menu. Start sets the container parameters and calls Update once so the
 * visuals exist before the first frame. Each Update caps the stored liquid, maps pH to a colour,
 * animates both dots after a trigger in intDates[0], and applies rigidbody and link positioning.
 * Link positions are refreshed both before and after the position fixes.
 */
using UnityEngine;

public class _ShiRuiRedTestPaper_S : MonoBehaviour
{
	private LabObjectChem labObj;

	public GameObject gmeSurfaceTop;
	public GameObject gmeSurfaceBottom;
	public GameObject gmeTestPaper;

	private Material dotMaterialTop;
	private Material dotMaterialBottom;


	// Use this for initialization
	void Awake()
	{
		colPHS[0] = new Color(236f / 255f, 132f / 255f, 138f / 255f);
		colPHS[1] = new Color(236f / 255f, 132f / 255f, 138f / 255f);
		colPHS[2] = new Color(236f / 255f, 132f / 255f, 138f / 255f);
		colPHS[3] = new Color(236f / 255f, 132f / 255f, 138f / 255f);
		colPHS[4] = new Color(236f / 255f, 132f / 255f, 138f / 255f);
		colPHS[5] = new Color(236f / 255f, 132f / 255f, 138f / 255f);
		colPHS[6] = new Color(236f / 255f, 132f / 255f, 138f / 255f);
		colPHS[7] = new Color(236f / 255f, 132f / 255f, 138f / 255f);
		colPHS[8] = new Color(236f / 255f, 132f / 255f, 138f / 255f);
		colPHS[9] = new Color(121f / 255f, 138f / 255f, 229f / 255f);
		colPHS[10] = new Color(121f / 255f, 138f / 255f, 229f / 255f);
		colPHS[11] = new Color(121f / 255f, 138f / 255f, 229f / 255f);
		colPHS[12] = new Color(121f / 255f, 138f / 255f, 229f / 255f);
		colPHS[13] = new Color(121f / 255f, 138f / 255f, 229f / 255f);
		colPHS[14] = new Color(121f / 255f, 138f / 255f, 229f / 255f);
		colPHS[15] = new Color(121f / 255f, 138f / 255f, 229f / 255f);

		dotMaterialTop = gmeSurfaceTop.GetComponent<MeshRenderer>().material;
		dotMaterialBottom = gmeSurfaceBottom.GetComponent<MeshRenderer>().material;

		// The post-increment makes ObjNameNO - 1 below equal the number used here: with ObjNameNO
		// at 5, the name ends in 5, the counter becomes 6 and showName also ends in 5.
		gameObject.name = "_ShiRuiRedTestPaper_S" + Lab3D.ObjNameNO++;

		labObj = new LabObjectChem();
		labObj.gmeObj = gameObject;
		labObj.name = gameObject.name;
		labObj.showName = "_Tweezers" + (Lab3D.ObjNameNO - 1);
		labObj.parentName = "";
		labObj.prefabName = "_ShiRuiRedTestPaper_S";

		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;

		labObj.isCastShadows = true;
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;

		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// x and z are inset 0.005 from the desktop bounds on both sides, while y uses the bounds
		// directly.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.005f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.005f);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

		labObj.limitVXType = 1;
		labObj.limitVYType = 1;
		labObj.limitVZType = 1;
		labObj.limitMinVelocity = Vector3.zero;

		{
			Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
			linkToProperty.linkType = "_ShiRuiRedTestPaper_S";
			linkToProperty.linkNameSW = "_ShiRuiRedTestPaper_S";
			linkToProperty.position = new Vector3(0, 0, 0);

			linkToProperty.yRevType = 1;
			linkToProperty.rangeMin.y = 0;
			labObj.linkToPropertys.Add(linkToProperty);
		}

		Lab3D.AddTCBoxA(labObj, "_ShiRuiRedTestPaper_S");

		// Slot 0 is the trigger flag read in Update, where a value of 1 starts the dot animation
		// and is reset to 0.
		labObj.intDates.Add(0);

		labObj.isMenuEnable = true;

		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
		labObj.labMenu.iCount = 3;
		labObj.labMenu.strMenu = new string[3];
		labObj.labMenu.iMenuState = new int[3];
		labObj.labMenu.strMenu[0] = "删除";
		labObj.labMenu.iMenuState[0] = 2;
		labObj.labMenu.strMenu[1] = "参数";
		labObj.labMenu.iMenuState[1] = 2;
		labObj.labMenu.strMenu[2] = "操作";
		labObj.labMenu.iMenuState[2] = 2;

		labObj.settingDialogName = "_ShiRuiRedTestPaperDialog_S";

		Lab3D.labObjs.Add(labObj);
	}

	// Use this for initialization
	void Start()
	{
		labObj.labRongQi.cutPlanePosition = new Vector3(0, 0, 0);
		labObj.labRongQi.maxHeightQD = 0.1f;
		labObj.chemContainer.fMaxV = 1.0f * 1e-6f;
		labObj.chemContainer.isAutoFanYing = true;
		labObj.chemContainer.fanYingSpeed = 1.0f;
		labObj.chemContainer.isHydrogenion = true;
		labObj.chemContainer.isDissolving = false;

		// Restores the transform captured in Awake, applying the stored Euler angles through
		// Rotate from identity.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;

		if (labObj.isRigidbody == true)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}

		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		// Called directly so colours, collider state and link positions are set before the first
		// frame.
		Update();
	}

	/// <summary>
	/// Entries 0 to 8 hold one colour and 9 to 15 another, so blending only changes colour between
	/// pH 8 and 9.
	/// </summary>
	Color[] colPHS = new Color[16];
	private float oldMouseX;
	private float oldMouseY;

	// Update is called once per frame
	void Update()
	{
		// The test paper's collider becomes a trigger only while linked to another object of this
		// same type.
		gmeTestPaper.GetComponent<BoxCollider>().isTrigger = false;
		for (int iLink = 0; iLink < labObj.linkedTos.Count; iLink++)
		{
			if (labObj.linkedTos[iLink].linkType == "_ShiRuiRedTestPaper_S")
			{
				gmeTestPaper.GetComponent<BoxCollider>().isTrigger = true;
				break;
			}
		}

		// Scales the yp_mol, yp_zhiliang and yp_tiji entries by one factor so the total returns to
		// 0.05; a total of 0.1 gives f = 0.5 and halves each entry.
		if (labObj.chemContainer.all_yeti_tiji > 0.05f)
		{
			float f = 0.05f / labObj.chemContainer.all_yeti_tiji;
			for (int pPp = 0; pPp < labObj.chemContainer.yp.Count; pPp++)
			{
				labObj.chemContainer.yp_mol[pPp] = labObj.chemContainer.yp_mol[pPp] * f;
				labObj.chemContainer.yp_zhiliang[pPp] = labObj.chemContainer.yp_zhiliang[pPp] * f;
				labObj.chemContainer.yp_tiji[pPp] = labObj.chemContainer.yp_tiji[pPp] * f;
			}
		}

		float PH = labObj.chemContainer.GetPH();

		Color col = Color.black;

		// Values at or below 0 and at or above 15 take the end colours; a pH that matches no
		// branch, such as NaN, leaves black and reaches the log below.
		if (PH <= 0)
		{
			col = colPHS[0];
		}
		else if (PH >= 15)
		{
			col = colPHS[15];
		}
		else
		{
			for (int index = 0; index < 15; index++)
			{
				if (PH >= index && PH < index + 1)
				{
					// The fractional part blends linearly toward the next entry, so pH 8.5 gives
					// index 8 and lands halfway between colPHS[8] and colPHS[9].
					float offF8 = PH - index;

					float offR = colPHS[index + 1].r - colPHS[index].r;
					float offG = colPHS[index + 1].g - colPHS[index].g;
					float offB = colPHS[index + 1].b - colPHS[index].b;

					col = new Color(colPHS[index].r + offF8 * offR, colPHS[index].g + offF8 * offG, colPHS[index].b + offF8 * offB);
					break;
				}
			}
		}

		if (col == Color.black)
		{
			Debug.Log("QQQ23");
		}

		if (labObj.intDates[0] == 1)
		{
			labObj.intDates[0] = 0;
			colorTop = col;
			col_aTop = 0;

			// A restart during a running animation only resets the alpha; the scale restarts at 1
			// only when the top animation is idle.
			if (baseScaleTop == 0)
			{
				baseScaleTop = 1f;
				col_aTop = 0;
			}

			// The bottom dot is enabled on the first trigger only and keeps animating from then
			// on.
			if (isBottomEnabled == false)
			{
				isBottomEnabled = true;
				baseScaleBottom = 1f;
				colorBottom = col;
				col_aBottom = 0;
			}
		}

		if (baseScaleTop > 0)
		{
			// Shrinks the scale by a fraction of itself each frame, so it decays roughly
			// exponentially toward the 0.25 floor.
			baseScaleTop -= baseScaleTop * Time.deltaTime;

			if (baseScaleTop < 0.25f)
			{
				baseScaleTop = 0.25f;
			}

			// Alpha rises by 1 per second, so the dot becomes fully opaque after about one second.
			col_aTop += 1f * Time.deltaTime;
			if (col_aTop > 1)
			{
				col_aTop = 1;
			}

			float scaleTopX = baseScaleTop;
			float newScaleTop = baseScaleTop * 8;

			dotMaterialTop.color = new Color(col.r * 0.9f, col.g * 0.9f, col.b * 0.9f, col_aTop);
			dotMaterialTop.SetTextureScale("_DotTex", new Vector2(scaleTopX, newScaleTop));
			// An offset of 0.5 - scale/2 keeps the texture centred; with scale 1 this gives a
			// texture scale of (1, 8) and an offset of (0, -3.5).
			dotMaterialTop.SetTextureOffset("_DotTex", new Vector2(-scaleTopX / 2 + 0.5f, -newScaleTop / 2 + 0.5f));

			if (baseScaleTop == 0.25f)
			{
				// Once the clamp is hit, the scale is set to 0, which stops updating the top
				// material and leaves its last colour and scale in place.
				baseScaleTop = 0;
			}
		}

		if (isBottomEnabled)
		{
			baseScaleBottom -= baseScaleBottom * Time.deltaTime;

			if (baseScaleBottom < 0.25f)
			{
				baseScaleBottom = 0.25f;
			}

			col_aBottom += 1f * Time.deltaTime;
			if (col_aBottom > 1)
			{
				col_aBottom = 1;
			}

			float scaleBottomX = baseScaleBottom;
			float newScaleBottom = baseScaleBottom * 8;

			float offR = col.r - colorBottom.r;
			float offG = col.g - colorBottom.g;
			float offB = col.b - colorBottom.b;

			// Moves the bottom colour toward the current pH colour by half the gap per second; a
			// gap of 0.2 at deltaTime 0.02 closes 0.002 this frame.
			colorBottom = new Color(colorBottom.r + offR / 2f * Time.deltaTime, colorBottom.g + offG / 2f * Time.deltaTime, colorBottom.b + offB / 2f * Time.deltaTime);

			dotMaterialBottom.color = new Color(colorBottom.r * 0.9f, colorBottom.g * 0.9f, colorBottom.b * 0.9f, col_aBottom);
			dotMaterialBottom.SetTextureScale("_DotTex", new Vector2(scaleBottomX, newScaleBottom));
			dotMaterialBottom.SetTextureOffset("_DotTex", new Vector2(-scaleBottomX / 2 + 0.5f, -newScaleBottom / 2 + 0.5f));
		}

		// While the object is held on the HandTouch layer with the mouse down, physics is paused
		// and the object is stopped. Otherwise the stored gravity and kinematic settings return,
		// and only vertical velocity is kept.
		if (gameObject.layer == LayerMask.NameToLayer("HandTouch") && Lab3D.mouseState == MouseState.DOWN)
		{
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
			}
		}
		else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
			labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
			labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
		}

		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		// Link state is refreshed, positions are snapped to links, then clamped, and link
		// positions are refreshed again so they match the final position.
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	public void UpdateLinkByPropertys()
	{
	}

	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			// Each link point follows the object's current world position, ignoring the zero
			// offset set in Awake.
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}

	public void UpdateTransFormForLink()
	{
		// Link snapping is skipped entirely while the object is being held with the mouse down.
		if (gameObject.layer == LayerMask.NameToLayer("HandTouch"))
		{
			if (Lab3D.mouseState == MouseState.DOWN)
			{
				return;
			}
		}

		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			if (linkedTo.linkType != "_ContainerCutS")
			{
				// Links of any other type pin the object kinematically at the linked point plus
				// its relative offset.
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
				continue;
			}

			// For a _ContainerCutS link, only z is aligned with the linked object, and only when
			// the object is held or has that single link.
			if (labObj.gmeObj.layer == LayerMask.NameToLayer("HandTouch") || labObj.linkedTos.Count == 1)
			{
				GameObject gmeLinkTo = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;

				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinkTo.transform.position.z);
			}
		}
	}

	/// <summary>
	/// A value of 0 marks the top animation as idle; Update sets it to 1 on a trigger and back to 0
	/// at the 0.25 floor.
	/// </summary>
	float baseScaleTop = 0;
	float baseScaleBottom = 0;

	float col_aTop = 0;
	float col_aBottom = 0;

	Color colorTop;
	Color colorBottom;

	bool isBottomEnabled;
}
