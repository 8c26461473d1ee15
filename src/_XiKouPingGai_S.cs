/*
 * Registers its game object as a lab item when it wakes, then keeps its physics, pose, shadow and
 * links in step each frame. Awake picks a variant from the object's name prefix and renames the
 * object with a shared counter. It then fills a LabObject with the start pose, rigidbody settings,
 * per-variant bounds and link type, and adds it to Lab3D.labObjs. Start applies that stored state,
 * clamps it, and runs one Update pass. Update flips the object by height and switches physics off
 * while it is dragged. It refreshes link points before and after Lab3D resolves links and the
 * object moves to follow them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;

public class _XiKouPingGai_S : MonoBehaviour
{
	/// <summary>
	/// The object this script sits on; cached in Awake and checked by layer in Update.
	/// </summary>
	private GameObject gmeObjMain;

	/// <summary>
	/// Child found by name prefix; its Renderer gets the shadow mode each frame.
	/// </summary>
	private GameObject gmeBody;

	/// <summary>
	/// Variant key chosen in Awake from the name prefix; it selects the prefab name, the lower
	/// bound's height and the link type. It stays null if no prefix matches.
	/// </summary>
	private string mlType;

	/// <summary>
	/// Record shared with Lab3D; created in Awake and read by Start, Update and the link methods.
	/// </summary>
	private LabObject labObj;

	/// <summary>
	/// First object reached through a link whose type has the checked prefix; it is assigned only
	/// while still null.
	/// </summary>
	public GameObject gmeXiKouPing;

	/// <summary>
	/// Awake builds the whole LabObject before anything else runs, so Start can rely on labObj
	/// being set.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void Awake()
	{
		Lab3D.LinkToProperty linkToProperty = default(Lab3D.LinkToProperty);

		gmeObjMain = base.gameObject;

		gmeBody = Lab3D.GetChildGameObjectStartsWith(
			gmeObjMain, 
			vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(37922)
		);

		if (gmeObjMain.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(56636)))
		{
			mlType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(38366);

			// The post-increment gives this object the counter's current value and then advances
			// it, so a counter of 5 yields suffix 5 and leaves 6 for the next instance.
			gmeObjMain.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(56672) + Lab3D.ObjNameNO++;
		}
		else if (gmeObjMain.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(56708)))
		{
			mlType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(38456);

			gmeObjMain.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(56744) + Lab3D.ObjNameNO++;
		}
		else if (gmeObjMain.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(56780)))
		{
			mlType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(38176);

			gmeObjMain.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(56818) + Lab3D.ObjNameNO++;
		}
		else if (gmeObjMain.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(56856)))
		{
			mlType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(38272);

			gmeObjMain.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(56894) + Lab3D.ObjNameNO++;
		}
		else if (gmeObjMain.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(56932)))
		{
			mlType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(37984);

			gmeObjMain.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(56970) + Lab3D.ObjNameNO++;
		}
		else if (gmeObjMain.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(57008)))
		{
			mlType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(38080);

			gmeObjMain.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(57046) + Lab3D.ObjNameNO++;
		}
		else
		{
			// On no match this only logs, so mlType stays null and every later variant branch
			// falls through, leaving prefab name, lower bound and link type unset.
			Debug.LogError(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(38506));
		}

		labObj = new LabObject();

		labObj.gmeObj = gmeObjMain;

		labObj.name = gmeObjMain.name;

		labObj.parentName = "";

		if (mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(37984))
		{
			labObj.prefabName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(57084);
		}
		else if (mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(38080))
		{
			labObj.prefabName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(57172);
		}
		else if (mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(38176))
		{
			labObj.prefabName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(57260);
		}
		else if (mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(38272))
		{
			labObj.prefabName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(57348);
		}
		else if (mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(38366))
		{
			labObj.prefabName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(57436);
		}
		else if (mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(38456))
		{
			labObj.prefabName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(57522);
		}
		else
		{
			Debug.LogError(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(38506));
		}

		// These fields describe the rigidbody and bound settings that Start and Lab3D.FixPosition
		// and FixVelocity read back.
		labObj.type = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(36700);

		labObj.position0 = base.transform.position;

		labObj.eulerAngles0 = base.transform.eulerAngles;

		labObj.scale0 = base.transform.localScale;

		labObj.isCastShadows = true;

		labObj.isRigidbody = true;

		labObj.isUseGravity = true;

		labObj.isKinematic = false;

		labObj.mass = 0.02f;

		labObj.limitPXType = 2;

		labObj.limitPYType = 2;

		labObj.limitPZType = 2;

		// Lower bounds come in pairs of variants and differ only in height above desktopMin.y.
		// With desktopMin (0, 0.8, 0), the first pair gets (0.005, 0.8192, 0.005).
		if (mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(37984) || mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(38080))
		{
			labObj.limitMinPosition = new Vector3(
				Lab3D.labScene.desktopMin.x + 0.005f, 
				Lab3D.labScene.desktopMin.y + 0.0192f, 
				Lab3D.labScene.desktopMin.z + 0.005f
			);
		}
		else if (mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(38176) || mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(38272))
		{
			labObj.limitMinPosition = new Vector3(
				Lab3D.labScene.desktopMin.x + 0.005f, 
				Lab3D.labScene.desktopMin.y + 0.01533f, 
				Lab3D.labScene.desktopMin.z + 0.005f
			);
		}
		else if (mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(38366) || mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(38456))
		{
			labObj.limitMinPosition = new Vector3(
				Lab3D.labScene.desktopMin.x + 0.005f, 
				Lab3D.labScene.desktopMin.y + 0.01193f, 
				Lab3D.labScene.desktopMin.z + 0.005f
			);
		}

		// The upper bound keeps the same 0.005 inset on x and z but uses desktopMax.y unchanged.
		labObj.limitMaxPosition = new Vector3(
			Lab3D.labScene.desktopMax.x - 0.005f, 
			Lab3D.labScene.desktopMax.y, 
			Lab3D.labScene.desktopMax.z - 0.005f
		);

		labObj.limitEXType = 1;

		labObj.limitEYType = 1;

		labObj.limitEZType = 0;

		labObj.limitMinEulerAngles = new Vector3(
			0f, 
			0f, 
			0f
		);

		// Single link point added here; its position is overwritten with the object's position on
		// every refresh.
		linkToProperty = new Lab3D.LinkToProperty();

		if (mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(37984) || mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(38080))
		{
			linkToProperty.linkType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(54818);
		}
		else if (mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(38176) || mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(38272))
		{
			linkToProperty.linkType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(54790);
		}
		else if (mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(38366) || mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(38456))
		{
			linkToProperty.linkType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(54764);
		}

		// The same key is passed to Lab3D.AddTCBoxA below.
		linkToProperty.linkNameSW = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(53212);

		linkToProperty.isStrong = true;

		linkToProperty.position = new Vector3(
			0f, 
			0f, 
			0f
		);

		linkToProperty.xRevType = 1;

		linkToProperty.yRevType = 1;

		linkToProperty.zRevType = 1;

		linkToProperty.rangeMin.x = 0f;

		linkToProperty.rangeMin.y = 0f;

		linkToProperty.rangeMin.z = 0f;

		labObj.linkToPropertys.Add(linkToProperty);

		Lab3D.AddTCBoxA(
			labObj, 
			vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(53212)
		);

		// Added to the shared list only after every field is filled.
		Lab3D.labObjs.Add(labObj);
	}

	/// <summary>
	/// Start resets rotation to identity before Rotate, so the stored Euler angles are applied as
	/// an absolute pose rather than added to the current one.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void Start()
	{
		labObj.gmeObj.transform.position = labObj.position0;

		labObj.gmeObj.transform.rotation = Quaternion.identity;

		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);

		labObj.gmeObj.transform.localScale = labObj.scale0;

		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;

			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}

		Lab3D.FixPosition(labObj);

		Lab3D.FixVelocity(labObj);

		UpdateLinkByPropertys();

		UpdateLinkToPropertys();

		// Calling Update directly runs one full frame of logic before the first rendered frame.
		Update();
	}

	/// <summary>
	/// Below a height of 0.045 the object turns toward z = 180; otherwise it turns toward zero.
	/// With a zero angle step, RotateTowards keeps the Euler vector's direction and moves only its
	/// length toward the target's length, by at most 10 per call.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void Update()
	{
		Vector3 rotationB = default(Vector3);
		Vector3 rotationA = default(Vector3);

		if (base.gameObject.transform.position.y < 0.045f)
		{
			rotationA = Vector3.RotateTowards(
				base.gameObject.transform.eulerAngles, 
				new Vector3(0f, 0f, 180f), 
				0f, 
				10f
			);

			base.gameObject.transform.eulerAngles = rotationA;

			// While the turn is still short of 179 degrees, the height is pinned at 0.04.
			if (base.gameObject.transform.eulerAngles.z < 179f)
			{
				base.gameObject.transform.position = new Vector3(
					base.gameObject.transform.position.x, 
					0.04f, 
					base.gameObject.transform.position.z
				);
			}
		}
		else
		{
			rotationB = Vector3.RotateTowards(
				base.gameObject.transform.eulerAngles, 
				new Vector3(0f, 0f, 0f), 
				0f, 
				10f
			);

			base.gameObject.transform.eulerAngles = rotationB;
		}

		// While dragged on the named layer, gravity is off, the body sleeps and its velocity is
		// zeroed so that only the drag moves it. Otherwise the stored gravity and kinematic flags
		// return and only vertical velocity is kept, so sideways drift is cut every frame.
		if (gmeObjMain.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && Lab3D.mouseState == Lab3D.MouseState.DRAG)
		{
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;

				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;

				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();

				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(
					0f, 
					0f, 
					0f
				);
			}
		}
		else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;

			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;

			labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();

			labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(
				0f, 
				labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 
				0f
			);
		}

		// A shadow is cast when the global flag is set or the object is on the named layer.
		if (Lab3D.isAlwaysShowShadow)
			gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
		else if (gmeObjMain.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)))
			gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
		else
			gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.Off;

		// Link points are refreshed first, then Lab3D.UpdateLinkTos resolves links and the object
		// follows them. After clamping, the points are refreshed again so they match the final
		// position.
		UpdateLinkByPropertys();

		UpdateLinkToPropertys();

		Lab3D.UpdateLinkTos(labObj);

		UpdateTransFormForLink();

		Lab3D.FixPosition(labObj);

		Lab3D.FixVelocity(labObj);

		UpdateLinkByPropertys();

		UpdateLinkToPropertys();
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void UpdateLinkByPropertys()
	{
	}

	/// <summary>
	/// Copies the world position into link entries 0 and 1, so the list must already hold at least
	/// two entries when Start first calls this.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void UpdateLinkToPropertys()
	{
		labObj.linkToPropertys[0].position = base.gameObject.transform.position;

		labObj.linkToPropertys[1].position = base.gameObject.transform.position;
	}

	/// <summary>
	/// Does nothing while the object is dragged on the named layer. For each link whose type
	/// differs from the given key, it goes kinematic and snaps to the linker's position plus the
	/// stored offset. For links of that key, it copies only the partner's z.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		GameObject gmeObj = default(GameObject);

		if (gmeObjMain.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && Lab3D.mouseState == Lab3D.MouseState.DRAG)
			return;

		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			if (linkedTo.linkType != vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(716))
			{
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;

				if (gmeXiKouPing == null && linkedTo.linkType.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(31848)))
				{
					gmeXiKouPing = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
				}

				continue;
			}

			// Links of the key apply only on the named layer or when this is the object's only
			// link.
			if (labObj.gmeObj.layer != LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && labObj.linkedTos.Count != 1)
				continue;

			// Skips partners that Lab3D can no longer find by guid.
			if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
				continue;

			gmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;

			labObj.gmeObj.transform.position = new Vector3(
				labObj.gmeObj.transform.position.x, 
				labObj.gmeObj.transform.position.y, 
				gmeObj.transform.position.z
			);
		}
	}
}
