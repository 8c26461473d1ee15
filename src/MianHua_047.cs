/*
 * Registers a burnable lab object with the Lab3D scene and models it burning while it is held in a
 * flame or put in liquid. Awake builds a LabObjectChem with placement limits, two link properties
 * and a menu, then adds it to Lab3D.labObjs. Start caches the particle systems and child objects,
 * sets the remaining amount fHaveC to 0.05 and sets ifireState to -1. OnTriggerStay chooses a fire
 * state when a collider with one of two names touches it, based on which substances the container
 * holds. Update then uses the oxygen ratio around the object to burn down fHaveC, darken and
 * shrink the body, and hide the object once fHaveC reaches 0.0484.
 */
using System;
using UnityEngine;
using vJiGl01UUJfXfNWas3;
using Object = UnityEngine.Object;

public class MianHua_047 : MonoBehaviour
{
	private void Awake()
	{
		// The name takes the counter and then increments it, so showName subtracts 1 to get the
		// same number: with ObjNameNO at 5, both end in 5 and the counter becomes 6.
		gameObject.name = DyyVDbaRvM1YfIq9il.KX0HrYNeb(84214) + Lab3D.ObjNameNO++;
		labObj = new LabObjectChem();
		labObj.gmeObj = base.gameObject;
		labObj.name = gameObject.name;
		labObj.showName = DyyVDbaRvM1YfIq9il.KX0HrYNeb(84214) + (Lab3D.ObjNameNO - 1);
		labObj.parentName = "";
		labObj.type = DyyVDbaRvM1YfIq9il.KX0HrYNeb(84214);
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
		// X and z use the desktop bounds unchanged, while the lowest allowed height is raised
		// 0.017 above desktopMin.y.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y + 0.017f, Lab3D.labScene.desktopMin.z + 0f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0f);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		labObj.limitMinEulerAngles = new Vector3(-90f, 0f, 0f);
		Lab3D.LinkToProperty item = new Lab3D.LinkToProperty();
		item.linkType = DyyVDbaRvM1YfIq9il.KX0HrYNeb(32180);
		item.linkNameSW = DyyVDbaRvM1YfIq9il.KX0HrYNeb(84214);
		item.position = new Vector3(0f, 0f, 0f);
		item.xRevType = 1;
		item.rangeMin.x = 0f;
		item.yRevType = 1;
		item.rangeMin.y = 0f;
		item.zRevType = 1;
		item.rangeMin.z = 0.01f;
		labObj.linkToPropertys.Add(item);
		// This second link property allows x and y offsets of ±0.02 through _rangeMin and
		// _rangeMax, on top of the zero rangeMin values.
		item = new Lab3D.LinkToProperty();
		item.linkType = DyyVDbaRvM1YfIq9il.KX0HrYNeb(36676);
		item.linkNameSW = DyyVDbaRvM1YfIq9il.KX0HrYNeb(84214);
		item.position = new Vector3(0f, 0f, 0f);
		item.xRevType = 1;
		item.yRevType = 1;
		item.zRevType = 1;
		item.rangeMin.x = 0f;
		item.rangeMin.y = 0f;
		item.rangeMax.y = 0f;
		item._rangeMin.x = -0.02f;
		item._rangeMax.x = 0.02f;
		item._rangeMin.y = -0.02f;
		item._rangeMax.y = 0.02f;
		item.rangeMin.z = 0f;
		labObj.linkToPropertys.Add(item);
		Lab3D.AddTCBoxA(labObj, DyyVDbaRvM1YfIq9il.KX0HrYNeb(84214));
		// The menu is built with two slots, but only the first slot gets a label and state, and
		// the menu starts disabled.
		labObj.isMenuEnable = false;
		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(35f, 0f, 0f);
		labObj.labMenu.iCount = 2;
		labObj.labMenu.strMenu = new string[2];
		labObj.labMenu.strMenu[0] = DyyVDbaRvM1YfIq9il.KX0HrYNeb(81664);
		labObj.labMenu.iMenuState = new int[2];
		labObj.labMenu.iMenuState[0] = 1;
		Lab3D.labObjs.Add(labObj);
	}

	private void Start()
	{
		// Start runs after Awake, so labObj already exists; gmeFire, gmeFire1, gmeBodyCube and
		// MatBody are dereferenced without checks and must be assigned beforehand.
		gmeSmoke = Lab3D.GetChildGameObjectStartsWith(base.gameObject, DyyVDbaRvM1YfIq9il.KX0HrYNeb(39252));
		psFire = gmeFire.GetComponent<ParticleSystem>();
		psFire1 = gmeFire1.GetComponent<ParticleSystem>();
		// The base flame size is saved before any scaling, and state 0 later multiplies it by
		// fHaveC/0.05.
		_KongQiStartSize = psFire.startSize;
		psFire.Stop();
		psFire1.Stop();
		gmeSmoke.GetComponent<ParticleSystem>().Stop();
		gmeNieZi = Lab3D.GetChildGameObjectStartsWith(base.gameObject, DyyVDbaRvM1YfIq9il.KX0HrYNeb(81968));
		gmeNieZiL = Lab3D.GetChildGameObjectStartsWith(gmeNieZi, DyyVDbaRvM1YfIq9il.KX0HrYNeb(103834));
		gmeNieZiR = Lab3D.GetChildGameObjectStartsWith(gmeNieZi, DyyVDbaRvM1YfIq9il.KX0HrYNeb(103846));
		// 0.05 is a full amount and Update removes the object at 0.0484, so at 0.0005 per second
		// state 0 burns for about 3.2 seconds.
		fHaveC = 0.05f;
		ifireState = -1;
		_bodyScale0 = gmeBodyCube.transform.localScale;
		MatBody.color = new Color(1f, 1f, 1f);
		labObj.chemContainer.iHeatingType = 0;
	}

	private void Update()
	{
		// Scales the starting size by fHaveC/0.05, so the body tracks the remaining amount.
		gmeBodyCube.transform.localScale = _bodyScale0 * (fHaveC / 0.05f);
		// isFirstXiShou starts false, so a submersion only sends a transfer after more than 60
		// seconds have built up outside liquid.
		if (fStateTime > 60f)
		{
			isFirstXiShou = true;
			fStateTime = 0f;
		}
		float fWaterDistance;
		// Returns the container whose region holds the fire point, or null; fWaterDistance reports
		// the height above that container's liquid.
		LabObjectChem labObject = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmeFire.transform.position, out fWaterDistance);
		if (labObject != null)
		{
			labObj.parentName = labObject.name;
			labObj.chemContainer.parentLabObj = labObject;
			// A positive fWaterDistance means the fire point is above the parent's liquid; zero or less means
			// it is submerged, which puts the flame out.
			if (fWaterDistance > 0f)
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
					// Moves an amount of 1 of a substance from the parent container into this one,
					// once per re-arm.
					LabRongQi.SendYaoPin(DyyVDbaRvM1YfIq9il.KX0HrYNeb(32346), labObject.chemContainer, labObj.chemContainer, 1f);
					isFirstXiShou = false;
				}
			}
		}
		else
		{
			labObj.parentName = "";
			labObj.chemContainer.parentLabObj = null;
			labObj.chemContainer.isInParentLiquid = false;
			fStateTime += Time.deltaTime;
		}
		// Open air counts as 0.21. Inside a container it is one substance's share of all gas
		// moles, and a gas total below 1e-10 gives 0 rather than a division by almost nothing.
		float o2Ratio = 0f;
		if (labObject == null)
		{
			o2Ratio = 0.21f;
		}
		else
		{
			float o2Mol = 0f;
			int yPIndex = labObject.chemContainer.GetYPIndex(DyyVDbaRvM1YfIq9il.KX0HrYNeb(39506));
			if (yPIndex != -1)
			{
				o2Mol = labObject.chemContainer.yp_mol[yPIndex];
			}
			if (labObject.chemContainer.all_qiti_mol < 1e-10)
			{
				o2Ratio = 0f;
			}
			else
			{
				o2Ratio = o2Mol / labObject.chemContainer.all_qiti_mol;
			}
		}
		if (labObj.chemContainer.iHeatingType == 3)
		{
			if (o2Ratio > 0.22)
			{
				// Here the flame size grows with oxygen: a ratio of 0.5 at full fHaveC gives
				// 0.05*0.29+0.1 = 0.1145.
				gmeFire.GetComponent<ParticleSystem>().startSize = (0.05f * (o2Ratio - 0.21f) + 0.1f) * (fHaveC / 0.05f);
			}
			else if (o2Ratio > 0.03)
			{
				// State 0 burns the amount itself, state 1 burns a liquid first, and state 2 only
				// waits before changing to state 0.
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
						fHaveC -= 0.0005f * Time.deltaTime;
					}
					gmeFire.GetComponent<ParticleSystem>().startSize = _KongQiStartSize * (fHaveC / 0.05f);
					fireRenderer = gmeFire.GetComponent<ParticleSystemRenderer>();
					// Particle length shortens as the amount burns: at fHaveC 0.049 it is 1 -
					// 0.001*800 = 0.2.
					fireRenderer.lengthScale = 1f - (0.05f - fHaveC) * 800f;
					// Each colour channel drops by about 0.647 per second, so white would reach
					// black in about 1.55 seconds.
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
					// The liquid flame stays full size for 5 seconds and then shrinks by 1 per
					// second until it is below 0.05, when it hands over to state 0.
					fLiquidSpend += Time.deltaTime;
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
				// At 3% oxygen or less the flame stops and smoke plays, but ifireState keeps its
				// value.
				gmeSmoke.GetComponent<ParticleSystem>().Play();
				labObj.chemContainer.iHeatingType = 0;
				gmeFire.GetComponent<ParticleSystem>().Stop();
			}
		}
		// After this point the object is hidden, unlinked and moved to (5,0,0), and this block
		// repeats every frame.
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
			// The two tweezer halves turn in opposite directions as the body shrinks: a scale.x of
			// 0.5 gives ±1.25 degrees.
			gmeNieZiL.transform.localEulerAngles = new Vector3(0f, 0f, (1f - gmeBodyCube.transform.localScale.x) * -2.5f);
			gmeNieZiR.transform.localEulerAngles = new Vector3(0f, 0f, (1f - gmeBodyCube.transform.localScale.x) * 2.5f);
		}
		if (labObj.chemContainer.all_yeti_tiji > 0f)
		{
			MatBody.color = new Color(MatBody.color.r, MatBody.color.g, MatBody.color.b, 1f);
		}
		else
		{
			MatBody.color = new Color(MatBody.color.r, MatBody.color.g, MatBody.color.b, 0.7529412f);
		}
		// Lab3D's links are updated first, then this object's link properties are moved to its
		// position, then the object follows whatever it is linked to.
		Lab3D.UpdateLinkTos(labObj);
		UpdateLinkToPropertys();
		UpdateTransFormForLink();
	}

	private void OnTriggerStay(Collider other)
	{
		// Only colliders with one of these two names can light the object.
		if (!other.gameObject.name.Equals(DyyVDbaRvM1YfIq9il.KX0HrYNeb(39340)) && !other.gameObject.name.Equals(DyyVDbaRvM1YfIq9il.KX0HrYNeb(39402)))
		{
			return;
		}
		// Ignition only happens from -1, which Start sets and OnTriggerExit restores from
		// state 2.
		if (ifireState != -1)
		{
			return;
		}
		// The substances are checked in order and the first match sets the state; every path sets
		// heating type 3, which Update requires before it burns anything.
		if (labObj.chemContainer.GetYPIndex(DyyVDbaRvM1YfIq9il.KX0HrYNeb(32780)) != -1)
		{
			labObj.chemContainer.iHeatingType = 3;
			ifireState = 2;
			return;
		}
		if (labObj.chemContainer.GetYPIndex(DyyVDbaRvM1YfIq9il.KX0HrYNeb(90936)) != -1)
		{
			labObj.chemContainer.iHeatingType = 3;
			ifireState = 1;
			return;
		}
		labObj.chemContainer.iHeatingType = 3;
		ifireState = 0;
	}

	private void OnTriggerExit(Collider other)
	{
		// Leaving the trigger only cancels state 2, so a flame in state 0 or 1 keeps burning.
		if (other.gameObject.name.Equals(DyyVDbaRvM1YfIq9il.KX0HrYNeb(39340)) || other.gameObject.name.Equals(DyyVDbaRvM1YfIq9il.KX0HrYNeb(39402)))
		{
			if (ifireState == 2)
			{
				ifireState = -1;
				fLiquidSpend = 0f;
			}
		}
	}

	public void UpdateLinkToPropertys()
	{
		foreach (var item in labObj.linkToPropertys)
		{
			// This overwrites the zero positions set in Awake with the object's world position on
			// every frame.
			item.position = labObj.gmeObj.transform.position;
		}
	}

	public void UpdateTransFormForLink()
	{
		// While the object is on this layer and Lab3D reports the mouse as down, its links don't
		// move it.
		if (base.gameObject.layer == LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			Vector3 linkPosition;
			if (linkedTo.linkType != DyyVDbaRvM1YfIq9il.KX0HrYNeb(716))
			{
				// For any other link type the object snaps to the linker's position plus an
				// offset, and its Rigidbody is made kinematic so physics doesn't pull it away.
				if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
				{
					labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				}
				labObj.gmeObj.transform.position = linkPosition = linkedTo.linkByProperty.position + linkedTo.relativePosition;
				labObj.gmeObj.transform.position = linkPosition;
			}
			else
			{
				// For this link type only the z coordinate is copied, and only when the object is
				// on the layer or has exactly one link.
				if (labObj.gmeObj.layer != LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && labObj.linkedTos.Count != 1)
				{
					continue;
				}
				if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
				{
					GameObject gmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
					labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObj.transform.position.z);
				}
			}
		}
	}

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

	/// <summary>
	/// The states are -1 unlit, 0 burning the amount, 1 burning a liquid, and 2 waiting.
	/// </summary>
	private int ifireState;

	private ParticleSystem psFire;

	private ParticleSystem psFire1;

	private ParticleSystemRenderer fireRenderer;

	private bool isFirstXiShou;

	private float fStateTime;

	private float fLiquidSpend;
}
