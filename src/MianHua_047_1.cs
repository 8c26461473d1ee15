/*
 * Models a burnable lab item that registers itself with the Lab3D scene, shrinks and darkens as it
 * burns, and follows whatever it is linked to. Awake builds and registers the LabObjectChem, and
 * Start caches child objects and particle systems. Update then finds the vessel holding the fire
 * point, works out a gas fraction, drives the flame state in ifireState, and finally refreshes
 * links. OnTriggerStay lights the item from state -1 into state 0, 1 or 2 depending on which
 * substances it holds, and OnTriggerExit returns state 2 to -1. The fields fHaveC, ifireState and
 * fLiquidSpend are shared between the frame loop and the trigger callbacks.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using vJiGl01UUJfXfNWas3;

public class MianHua_047_1 : MonoBehaviour
{
	public LabObjectChem labObj;

	public Material MatBody;

	public GameObject gmeBodyCube;

	public GameObject gmeFire;

	public GameObject gmeFire1;

	private GameObject gmeSmoke;

	private GameObject gmeNieZi;

	private GameObject gmeNieZiL;

	private GameObject gmeNieZiR;

	private float iHeatingType_HC;

	private float _addiTween;

	private float _KongQiStartSize;

	private float fHaveC;

	private Vector3 _bodyScale0;

	private int ifireState;

	private ParticleSystem psFire;

	private ParticleSystem psFire1;

	private ParticleSystemRenderer fireRenderer;

	private bool isFirstXiShou;

	private float fStateTime;

	private float fLiquidSpend;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		// ObjNameNO is post-incremented here, so the showName built below with ObjNameNO - 1
		// carries the same number as this name.
		base.gameObject.name = DyyVDbaRvM1YfIq9il.KX0HrYNeb(84214) + Lab3D.ObjNameNO++;
		labObj = new LabObjectChem();
		labObj.gmeObj = base.gameObject;
		labObj.name = base.gameObject.name;
		labObj.showName = DyyVDbaRvM1YfIq9il.KX0HrYNeb(84214) + (Lab3D.ObjNameNO - 1);
		labObj.parentName = "";
		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// The minimum y sits 0.017 above the desktop minimum, so dragging cannot sink the object
		// into the table.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y + 0.017f, Lab3D.labScene.desktopMin.z + 0f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0f);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		labObj.limitMinEulerAngles = new Vector3(-90f, 0f, 0f);
		Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = DyyVDbaRvM1YfIq9il.KX0HrYNeb(32180);
		linkToProperty.linkNameSW = DyyVDbaRvM1YfIq9il.KX0HrYNeb(84214);
		linkToProperty.position = new Vector3(0f, 0f, 0f);
		linkToProperty.xRevType = 1;
		linkToProperty.rangeMin.x = 0f;
		linkToProperty.yRevType = 1;
		linkToProperty.rangeMin.y = 0f;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin.z = 0.01f;
		labObj.linkToPropertys.Add(linkToProperty);
		// This second link property has its own link type, and the ±0.02 _rangeMin/_rangeMax
		// bounds on x and y are set only here.
		linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = DyyVDbaRvM1YfIq9il.KX0HrYNeb(36676);
		linkToProperty.linkNameSW = DyyVDbaRvM1YfIq9il.KX0HrYNeb(84214);
		linkToProperty.position = new Vector3(0f, 0f, 0f);
		linkToProperty.xRevType = 1;
		linkToProperty.yRevType = 1;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin.x = 0f;
		linkToProperty.rangeMin.y = 0f;
		linkToProperty.rangeMax.y = 0f;
		linkToProperty._rangeMin.x = -0.02f;
		linkToProperty._rangeMax.x = 0.02f;
		linkToProperty._rangeMin.y = -0.02f;
		linkToProperty._rangeMax.y = 0.02f;
		linkToProperty.rangeMin.z = 0f;
		labObj.linkToPropertys.Add(linkToProperty);
		Lab3D.AddTCBoxA(labObj, DyyVDbaRvM1YfIq9il.KX0HrYNeb(84214));
		labObj.isMenuEnable = false;
		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(35f, 0f, 0f);
		// The menu declares two slots, but only slot 0 gets text and state 1; it also stays
		// disabled through isMenuEnable.
		labObj.labMenu.iCount = 2;
		labObj.labMenu.strMenu = new string[2];
		labObj.labMenu.strMenu[0] = DyyVDbaRvM1YfIq9il.KX0HrYNeb(81664);
		labObj.labMenu.iMenuState = new int[2];
		labObj.labMenu.iMenuState[0] = 1;
		Lab3D.labObjs.Add(labObj);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		// 0.05 is the full amount, and every scale and size ratio in Update divides by it.
		fHaveC = 0.05f;
		// -1 means unlit, and OnTriggerStay only ignites from this state.
		ifireState = -1;
		// The scale is captured before Update starts rescaling the body from it.
		_bodyScale0 = gmeBodyCube.transform.localScale;
		labObj.chemContainer.iHeatingType = 0;
		gmeNieZi = Lab3D.GetChildGameObjectStartsWith(base.gameObject, DyyVDbaRvM1YfIq9il.KX0HrYNeb(81968));
		gmeNieZiL = Lab3D.GetChildGameObjectStartsWith(gmeNieZi, DyyVDbaRvM1YfIq9il.KX0HrYNeb(103834));
		gmeNieZiR = Lab3D.GetChildGameObjectStartsWith(gmeNieZi, DyyVDbaRvM1YfIq9il.KX0HrYNeb(103846));
		gmeSmoke = Lab3D.GetChildGameObjectStartsWith(base.gameObject, DyyVDbaRvM1YfIq9il.KX0HrYNeb(39252));
		gmeSmoke.GetComponent<ParticleSystem>().Stop();
		MatBody.color = new Color(1f, 1f, 1f);
		psFire = gmeFire.GetComponent<ParticleSystem>();
		// The state-0 flame size is scaled down from this captured value.
		_KongQiStartSize = psFire.startSize;
		psFire1 = gmeFire1.GetComponent<ParticleSystem>();
		psFire.Stop();
		psFire1.Stop();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		// Scales the starting size by the remaining fraction of fHaveC against its starting 0.05,
		// so the body tracks the remaining amount.
		gmeBodyCube.transform.localScale = _bodyScale0 * (fHaveC / 0.05f);
		// Once 60 s have passed out of liquid, the next submersion sends a substance exactly once
		// through SendYaoPin.
		if (fStateTime > 60f)
		{
			isFirstXiShou = true;
			fStateTime = 0f;
		}
		float fDepth = 0f;
		LabObjectChem labObjectChem = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmeFire.transform.position, out fDepth);
		if (labObjectChem != null)
		{
			labObj.parentName = labObjectChem.name;
			labObj.chemContainer.parentLabObj = labObjectChem;
			// A positive depth counts as outside the liquid; zero or negative counts as submerged.
			if (fDepth > 0f)
			{
				labObj.chemContainer.isInParentLiquid = false;
				fStateTime += Time.deltaTime;
			}
			else
			{
				labObj.chemContainer.isInParentLiquid = true;
				gmeFire.GetComponent<ParticleSystem>().Stop();
				labObj.chemContainer.iHeatingType = 0;
				if (isFirstXiShou)
				{
					LabRongQi.SendYaoPin(DyyVDbaRvM1YfIq9il.KX0HrYNeb(32346), labObjectChem.chemContainer, labObj.chemContainer, 1f);
					isFirstXiShou = false;
				}
			}
		}
		else
		{
			labObj.parentName = "";
			labObj.chemContainer.parentLabObj = null;
			labObj.chemContainer.isInParentLiquid = false;
			labObjectChem = null;
			fStateTime += Time.deltaTime;
		}
		float fRatio = 0f;
		// Outside any vessel the fraction is fixed at 0.21, which falls in the middle band below
		// and keeps a lit flame burning.
		if (labObjectChem == null)
		{
			fRatio = 0.21f;
		}
		else
		{
			float fMol = 0f;
			int index = labObjectChem.chemContainer.GetYPIndex(DyyVDbaRvM1YfIq9il.KX0HrYNeb(39506));
			if (index != -1)
			{
				fMol = labObjectChem.chemContainer.yp_mol[index];
			}
			// A near-zero gas total gives a fraction of 0, so the flame is smothered.
			if (labObjectChem.chemContainer.all_qiti_mol < 1E-10)
			{
				fRatio = 0f;
			}
			else
			{
				fRatio = fMol / labObjectChem.chemContainer.all_qiti_mol;
			}
		}
		if (labObj.chemContainer.iHeatingType == 3)
		{
			// Above 0.22 only the flame size grows, and fHaveC is not consumed. For example, with
			// fRatio 0.5 and fHaveC 0.05 the size is 0.05*0.29+0.1 = 0.1145.
			if (fRatio > 0.22)
			{
				gmeFire.GetComponent<ParticleSystem>().startSize = (0.05f * (fRatio - 0.21f) + 0.1f) * (fHaveC / 0.05f);
			}
			else if (fRatio > 0.03)
			{
				if (ifireState == 0)
				{
					if (!gmeFire.activeInHierarchy)
					{
						gmeFire.SetActive(true);
					}
					if (!psFire.isPlaying)
					{
						psFire.Play();
					}
					if (fHaveC > 0f)
					{
						// At 0.001 per second, fHaveC falls from 0.05 to the 0.0484 cutoff in
						// about 1.6 s of state-0 burning.
						fHaveC -= 0.001f * Time.deltaTime;
					}
					gmeFire.GetComponent<ParticleSystem>().startSize = _KongQiStartSize * (fHaveC / 0.05f);
					fireRenderer = gmeFire.GetComponent<ParticleSystemRenderer>();
					// The length scale starts at 1 and drops by 0.8 for every 0.001 consumed; at
					// fHaveC 0.0495 it is 0.6.
					fireRenderer.lengthScale = 1f - (0.05f - fHaveC) * 800f;
					// Each color channel drops by the same amount per second, so over the roughly
					// 1.6 s burn the body goes from white to about black.
					MatBody.color = new Color(MatBody.color.r - 0.64705884f * Time.deltaTime, MatBody.color.g - 0.64705884f * Time.deltaTime, MatBody.color.b - 0.64705884f * Time.deltaTime);
				}
				else if (ifireState == 1)
				{
					if (!gmeFire1.activeInHierarchy)
					{
						gmeFire1.SetActive(true);
					}
					if (!psFire1.isPlaying)
					{
						psFire1.Play();
					}
					fLiquidSpend += Time.deltaTime;
					// After 5 s the startSize shrinks by 1 per second; a startSize of 0.3, for
					// example, falls below 0.05 about 0.25 s later and hands over to state 0.
					if (fLiquidSpend > 5f)
					{
						psFire1.startSize -= Time.deltaTime;
					}
					if (psFire1.startSize < 0.05f)
					{
						ifireState = 0;
						fLiquidSpend = 0f;
						psFire1.Stop();
					}
				}
				else if (ifireState == 2)
				{
					// The state-2 timer advances only while heating is 3 and the fraction stays in
					// the middle band, so a 10 s wait can take longer.
					fLiquidSpend += Time.deltaTime;
					if (fLiquidSpend > 10f)
					{
						ifireState = 0;
						fLiquidSpend = 0f;
					}
				}
			}
			else
			{
				// A fraction of 0.03 or less plays smoke and clears heating, so the branch above
				// stops running until a trigger sets heating to 3 again.
				gmeSmoke.GetComponent<ParticleSystem>().Play();
				labObj.chemContainer.iHeatingType = 0;
				gmeFire.GetComponent<ParticleSystem>().Stop();
			}
		}
		// Below the cutoff, the item is hidden, unlinked and parked at (5,0,0); this repeats on
		// every later frame.
		if (fHaveC <= 0.0484f)
		{
			labObj.chemContainer.iHeatingType = 0;
			gmeFire.SetActive(false);
			Lab3D.RemoveLinkTos(labObj, true);
			gmeBodyCube.SetActive(false);
			gmeNieZi.SetActive(false);
			labObj.gmeObj.transform.position = new Vector3(5f, 0f, 0f);
		}
		if (gmeNieZi.activeInHierarchy)
		{
			// The two NieZi parts tilt in opposite directions in proportion to how far the body's
			// x scale is below 1.
			gmeNieZiL.transform.localEulerAngles = new Vector3(0f, 0f, (1f - gmeBodyCube.transform.localScale.x) * -2.5f);
			gmeNieZiR.transform.localEulerAngles = new Vector3(0f, 0f, (1f - gmeBodyCube.transform.localScale.x) * 2.5f);
		}
		// The body is fully opaque when its container holds liquid volume and partly transparent
		// otherwise.
		if (labObj.chemContainer.all_yeti_tiji > 0f)
		{
			MatBody.color = new Color(MatBody.color.r, MatBody.color.g, MatBody.color.b, 1f);
		}
		else
		{
			MatBody.color = new Color(MatBody.color.r, MatBody.color.g, MatBody.color.b, 0.7529412f);
		}
		// Link refresh runs last so it sees this frame's final position.
		Lab3D.UpdateLinkTos(labObj);
		UpdateLinkToPropertys();
		UpdateTransFormForLink();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			// Each property gets the current world position, so linked objects read where this
			// item is now.
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void OnTriggerStay(Collider other)
	{
		// Only colliders with one of the two exact names count.
		if (!other.gameObject.name.Equals(DyyVDbaRvM1YfIq9il.KX0HrYNeb(39340)) && !other.gameObject.name.Equals(DyyVDbaRvM1YfIq9il.KX0HrYNeb(39402)))
		{
			return;
		}
		// Ignition happens only from state -1, which Start sets and an exit from state 2
		// restores.
		if (ifireState != -1)
		{
			return;
		}
		// The checks have a fixed precedence: the first substance gives state 2, otherwise the
		// second gives state 1, otherwise state 0. All three set heating to 3.
		if (labObj.chemContainer.GetYPIndex(DyyVDbaRvM1YfIq9il.KX0HrYNeb(32780)) != -1)
		{
			labObj.chemContainer.iHeatingType = 3;
			ifireState = 2;
		}
		else if (labObj.chemContainer.GetYPIndex(DyyVDbaRvM1YfIq9il.KX0HrYNeb(90936)) != -1)
		{
			labObj.chemContainer.iHeatingType = 3;
			ifireState = 1;
		}
		else
		{
			labObj.chemContainer.iHeatingType = 3;
			ifireState = 0;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void OnTriggerExit(Collider other)
	{
		if (!other.gameObject.name.Equals(DyyVDbaRvM1YfIq9il.KX0HrYNeb(39340)) && !other.gameObject.name.Equals(DyyVDbaRvM1YfIq9il.KX0HrYNeb(39402)))
		{
			return;
		}
		// Only state 2 is reverted, along with its timer, so leaving during that wait allows a
		// fresh ignition check on the next stay.
		if (ifireState == 2)
		{
			ifireState = -1;
			fLiquidSpend = 0f;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		// Nothing moves while the object is on the named layer and the mouse is DOWN.
		if (base.gameObject.layer == LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			if (linkedTo.linkType != DyyVDbaRvM1YfIq9il.KX0HrYNeb(716))
			{
				if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
				{
					labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				}
				// The object becomes kinematic before it snaps, so physics does not pull it away
				// from the partner's position plus the stored offset. With several links, the last
				// one in the list wins.
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			}
			else if (labObj.gmeObj.layer == LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) || labObj.linkedTos.Count == 1)
			{
				if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
				{
					GameObject gmeLink = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
					// Only z is copied from the linked object; x and y stay where they are.
					labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLink.transform.position.z);
				}
			}
		}
	}
}
