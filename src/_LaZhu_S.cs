/*
 * Registers a lab object in Awake with movement limits, a link point and a menu, then lights and
 * puts out a flame on it. While the object's ignition flag is set, LateUpdate tweens a match
 * toward the object and, once it arrives, hides it and shows the flame. Each Update finds the
 * container the flame sits in and its oxygen share, and puts the flame out below 6 percent. Update
 * then refreshes links and clamps position and velocity. Collisions with objects whose names start
 * with certain prefixes can turn the box collider into a trigger.
 */
using System; using System.Collections.Generic; using System.Linq; using System.Text; using UnityEngine; using UnityEngine.SceneManagement; using DG.Tweening; using System.Collections; using System.Runtime.CompilerServices; using System.Runtime.InteropServices;

public partial class _LaZhu_S : MonoBehaviour
{
	/// <summary>
	/// gmeFire's position is also the probe point Update uses to find the enclosing container.
	/// </summary>
	public GameObject gmeHuoChai, gmeFire, gmeSmoke;
	Vector3 oldHuoChai;
	/// <summary>
	/// Ignition step: 0 means not started, 1 means the match is moving and 2 means lit. Update sets
	/// it back to 0 when oxygen runs low.
	/// </summary>
	public int iDianRanState = 0;
	[MethodImpl(MethodImplOptions.NoInlining)]
	void Awake()
	{
		Lab3D.LinkToProperty mLinkToProperty = null;
		oldHuoChai = gmeHuoChai.transform.position;
		gmeFire.SetActive(false);
		gmeHuoChai.SetActive(false);
		// ObjNameNO is post-incremented, so showName below uses ObjNameNO - 1 to get the same
		// number. For example, with a counter of 5, both names end in 5 and the counter becomes 6.
		gameObject.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb((int)88426) + Lab3D.ObjNameNO++;
		labObj = new LabObjectChem();
		labObj.gmeObj = gameObject;
		labObj.name = gameObject.name;
		labObj.showName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb((int)39362) + (Lab3D.ObjNameNO - 1);
		labObj.parentName = "";
		labObj.isFreeObject = true;
		labObj.chemContainer.fMaxV = 1f;
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		labObj.isSeparateXZ = false;
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// The position limits are the desktop bounds, with zero margins on x and z.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0f);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		labObj.limitVXType = 1;
		labObj.limitVYType = 2;
		labObj.limitVZType = 1;
		// The only velocity range given is on y, from -10 to 0.
		labObj.limitMinVelocity = new Vector3(0f, -10f, 0f);
		labObj.limitMaxVelocity = new Vector3(0f, 0f, 0f);
		labObj.limitAVXType = 1;
		labObj.limitAVYType = 1;
		labObj.limitAVZType = 1;
		labObj.limitMinAngleVelocity = Vector3.zero;
		// This link point's position is overwritten every frame by UpdateLinkToPropertys. Only its
		// ranges set here persist: x within ±0.03 and y at least 0.001.
		mLinkToProperty = new Lab3D.LinkToProperty();
		mLinkToProperty.linkType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb((int)88442);
		mLinkToProperty.linkNameSW = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb((int)32180);
		mLinkToProperty.position = new Vector3(0f, 0f, 0f);
		mLinkToProperty.xRevType = 2;
		mLinkToProperty.rangeMin.x = -0.03f;
		mLinkToProperty.rangeMax.x = 0.03f;
		mLinkToProperty.yRevType = 1;
		mLinkToProperty.rangeMin.y = 0.001f;
		mLinkToProperty.zRevType = 1;
		mLinkToProperty.rangeMin.z = 0f;
		labObj.linkToPropertys.Add(mLinkToProperty);
		Lab3D.AddTCBoxA(labObj, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb((int)39362));
		labObj.isMenuEnable = true;
		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(35f, 0f, 0f);
		labObj.labMenu.iCount = 2;
		labObj.labMenu.strMenu = new string[2];
		labObj.labMenu.strMenu[0] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb((int)20814);
		labObj.labMenu.iMenuState = new int[2];
		labObj.labMenu.iMenuState[0] = 1;
		labObj.labMenu.isShowing = false;
		// Adding the object to the shared list makes it visible to Lab3D lookups such as
		// FindLabObjectByGuid.
		Lab3D.labObjs.Add(labObj);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	void LateUpdate()
	{
		if (labObj.isDianRaning)
		{
			if (iDianRanState == 0)
			{
				// The match starts at a local offset of (0.03, 0.036, 0). It is tweened over one
				// second to the same offset from the object's world position.
				gmeHuoChai.transform.localPosition = new Vector3(0.01f, 0.012f, 0f) * 3f;
				gmeHuoChai.SetActive(true);
				iTween.MoveTo(gmeHuoChai, (gameObject.transform.position + new Vector3(0.01f, 0.012f, 0f) * 3f), 1f);
				iDianRanState = 1;
			}
			else if (iDianRanState == 1)
			{
				// The arrival point is (0.03, 0.09, 0) above the object. The retargeted tween
				// below aims at (0.03, 0.0918, 0), which is 0.0018 away and inside the 0.002
				// tolerance, so a match resting at that target still counts as arrived.
				if (Vector3.Distance(gmeHuoChai.transform.position, (gameObject.transform.position + new Vector3(0.01f, 0.03f, 0f) * 3f)) < 0.002f)
				{
					labObj.isDianRaning = false;
					gmeHuoChai.SetActive(false);
					// The match is moved far off as well as hidden, and its tween is stopped so it
					// does not drag it back.
					gmeHuoChai.transform.position = new Vector3(100000000f, 100000000f, 100000000f);
					gmeFire.SetActive(true);
					iDianRanState = 2;
					iTween.Stop(gmeHuoChai);
				}
				else
				{
					iTween.MoveTo(gmeHuoChai, (gameObject.transform.position + new Vector3(0.01f, 0.0306f, 0f) * 3f), 1f);
				}
			}
		}
		// State 2 is enforced every frame even after isDianRaning is cleared. This keeps the match
		// hidden and the flame object active until Update resets the state.
		if (iDianRanState == 2)
		{
			if (gmeHuoChai.activeSelf)
			{
				gmeHuoChai.SetActive(false);
				gmeHuoChai.transform.position = new Vector3(100000000f, 100000000f, 100000000f);
			}
			if (!gmeFire.activeSelf)
			{
				gmeFire.SetActive(true);
			}
		}
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	void Update()
	{
		// While the object is on the named layer and the mouse is down, any rigidbody loses
		// gravity, sleeps and is stopped. Otherwise gravity returns and only vertical velocity is
		// kept. The null checks cover objects without a rigidbody.
		if (gameObject.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb((int)588)) && Lab3D.mouseState == MouseState.DOWN)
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
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = true;
			labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
			labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
		}

		LabObjectChem labParent = null;
		string oldP = labObj.parentName;
		float newH = 0;
		// newH greater than 0 is treated as the flame being above the liquid. Zero or less counts
		// as submerged, which stops heating and the flame particles.
		labParent = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmeFire.transform.position, out newH);
		if (labParent != null)
		{
			labObj.parentName = labParent.name;
			labObj.chemContainer.parentLabObj = labParent;
			if (newH > 0)
			{
				labObj.chemContainer.isInParentLiquid = false;
			}
			else
			{
				labObj.chemContainer.isInParentLiquid = true;
				labObj.chemContainer.iHeatingType = 0;
				gmeFire.GetComponent<ParticleSystem>().Stop();
			}
		}
		else
		{
			labObj.parentName = "";
			labObj.chemContainer.parentLabObj = null;
			labObj.chemContainer.isInParentLiquid = false;
		}
		// Any change of parent, including leaving one, marks the reaction state for recalculation.
		if (oldP != labObj.parentName)
		{
			labObj.chemContainer.isAutoFanYingNeedUpdate = true;
		}

		// With no parent container the flame is in open air, and 0.21 passes the 0.06 threshold
		// below.
		float fO2Percent = 0.21f;
		if (labParent != null)
		{
			int iO2 = labParent.chemContainer.GetYPIndex(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb((int)39506));
			fO2mol = 0f;
			if (iO2 != -1)
			{
				// fO2mol is a field, reset to zero and only overwritten when oxygen is listed, so a
				// container without oxygen reads zero. Example: 0.002 mol O2 in 0.01 mol gas
				// gives 0.2, which keeps the flame.
				fO2mol = labParent.chemContainer.yp_mol[iO2];
			}
			// Near-zero total gas is treated as no oxygen instead of being divided by, so the
			// flame goes out.
			if (labParent.chemContainer.all_qiti_mol < 1e-10)
			{
				fO2Percent = 0f;
			}
			else
			{
				fO2Percent = fO2mol / labParent.chemContainer.all_qiti_mol;
			}
		}

		// For example, 0.005 mol of O2 in 0.1 mol of gas gives 0.05, so the flame is put out.
		// Smoke plays only when the heating type was 3, so the check must come before the type is
		// zeroed. Resetting the state to 0 stops LateUpdate from re-enabling the flame.
		if (fO2Percent < 0.06f)
		{
			if (labObj.chemContainer.iHeatingType == 3)
			{
				gmeSmoke.GetComponent<ParticleSystem>().Play();
			}
			labObj.chemContainer.iHeatingType = 0;
			gmeFire.GetComponent<ParticleSystem>().Stop();
			iDianRanState = 0;
		}

		// Link points are refreshed before and after the move and clamp steps, so they end the
		// frame at the final clamped position.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	void OnCollisionStay(Collision collision)
	{
		// Once the collider is a trigger this returns at once, and nothing here turns it back.
		if (GetComponent<BoxCollider>().isTrigger)
		{
			return;
		}
		// Each name prefix has its own horizontal tolerance: 0.0205, 0.0246, 0.028, 0.0305 or
		// 0.04. When the x offset is within it, the collider becomes a trigger and stops colliding
		// physically.
		if (collision.gameObject.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb((int)50818)))
		{
			if (Mathf.Abs(gameObject.transform.position.x - collision.transform.position.x) <= 0.0205f)
			{
				GetComponent<BoxCollider>().isTrigger = true;
			}
		}
		else if (collision.gameObject.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb((int)50926)))
		{
			if (Mathf.Abs(gameObject.transform.position.x - collision.transform.position.x) <= 0.0246f)
			{
				GetComponent<BoxCollider>().isTrigger = true;
			}
		}
		else if (collision.gameObject.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb((int)51034)))
		{
			if (Mathf.Abs(gameObject.transform.position.x - collision.transform.position.x) <= 0.028f)
			{
				GetComponent<BoxCollider>().isTrigger = true;
			}
		}
		else if (collision.gameObject.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb((int)51142)))
		{
			if (Mathf.Abs(gameObject.transform.position.x - collision.transform.position.x) <= 0.0305f)
			{
				GetComponent<BoxCollider>().isTrigger = true;
			}
		}
		else if (collision.gameObject.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb((int)51250)))
		{
			if (Mathf.Abs(gameObject.transform.position.x - collision.transform.position.x) <= 0.04f)
			{
				GetComponent<BoxCollider>().isTrigger = true;
			}
		}
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkByPropertys()
	{
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkToPropertys()
	{
		// Each link point takes the object's current world position.
		foreach (Lab3D.LinkToProperty linkToProperty in this.labObj.linkToPropertys)
		{
			linkToProperty.position = this.labObj.gmeObj.transform.position;
		}
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		// While the object is being held with the mouse on the named layer, links do not move it.
		if (gameObject.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb((int)588)) && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			// For other link types the object is made kinematic and snapped to the linked point
			// plus its stored offset. For the named type only z is aligned with the linked object,
			// and only when held or when this is the sole link.
			if (linkedTo.linkType != vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb((int)716))
			{
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			}
			else if (labObj.gmeObj.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb((int)588)) || labObj.linkedTos.Count == 1)
			{
				if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
				{
					GameObject linkObjOfLab3DThumb = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
					labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkObjOfLab3DThumb.transform.position.z);
				}
			}
		}
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	public _LaZhu_S()
	{
		cH8IXcwQY4Peh2qpAn.xrUtBVoaXtCT6B0w6a.pAGeiHyzAbsKF();
	}

	/// <summary>
	/// This is assigned in Awake, and every other method reads it without a null check.
	/// </summary>
	LabObjectChem labObj;
	float fpersent;
	float fO2mol;
	int state;
}
