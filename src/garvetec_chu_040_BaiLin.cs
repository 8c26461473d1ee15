/*
 * Registers this object with Lab3D as a chemistry lab object and, each frame, burns it when it
 * rests at gmeShaoBei inside a flame while enough gas is present. Awake builds labObj with desktop
 * position limits and one link property, then adds it to the shared Lab3D.labObjs list. Start sets
 * container capacities, adds a small starting amount of a substance, finds the fire particle child
 * and the LabObjectChem for gmeShaoBei, then runs Update once. While rs_time is positive, burning
 * shrinks the body, plays P4Fire, counts rs_time down and adds a substance to gmeShaoBei's
 * container. Each Update then sets rigidbody physics from drag state and link count, and runs the
 * link update sequence.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class garvetec_chu_040_BaiLin : MonoBehaviour
{
	private LabObjectChem labObj;

	private GameObject gmeObjMain;

	private Transform gmeShapeBody;

	public GameObject gmeShaoBei;

	private LabObjectChem labShaoBei;

	public ParticleSystem Ps1;

	public ParticleSystem Ps2;

	private Rigidbody tmpRigidbody;

	private ParticleSystem P4Fire;

	private float rs_time;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		gmeObjMain = base.gameObject;
		labObj = new LabObjectChem();
		labObj.gmeObj = gmeObjMain;
		labObj.name = gmeObjMain.name;
		labObj.parentName = "";
		labObj.prefabName = "";
		// The same key is passed to Lab3D.AddTCBoxA below.
		labObj.type = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(19758);
		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		labObj.mass = 0f;
		tmpRigidbody = GetComponent<Rigidbody>();
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
		// The position set here is only a start value; UpdateLinkToPropertys overwrites it with
		// the object's position every frame.
		Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(88442);
		linkToProperty.linkNameSW = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32180);
		linkToProperty.position = new Vector3(0f, 0f, 0f);
		linkToProperty.xRevType = 1;
		linkToProperty.rangeMin.x = 0f;
		linkToProperty.yRevType = 1;
		linkToProperty.rangeMin.y = 0f;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin.z = 0f;
		labObj.linkToPropertys.Add(linkToProperty);
		Lab3D.AddTCBoxA(labObj, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(19758));
		Lab3D.labObjs.Add(labObj);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		gmeShapeBody = base.transform.Find(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(52886));
		// The mass set here replaces the 0 set in Awake.
		labObj.chemContainer.fMaxV = 5f;
		labObj.chemContainer.fMaxSolidV = 3f;
		labObj.mass = 0.1f;
		labObj.chemContainer.AddYP(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(96002), 0.01f);
		P4Fire = Lab3D.GetChildGameObjectByName(base.gameObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(96022)).GetComponent<ParticleSystem>();
		// labShaoBei is null if the found object is not a LabObjectChem, and the burning branch of
		// Update dereferences it.
		labShaoBei = Lab3D.FindLabObjectByGameObject(gmeShaoBei) as LabObjectChem;
		// Running Update once here sets physics and link state before the first regular frame.
		Update();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		// Within 0.01 units the object counts as resting at gmeShaoBei, so gravity is switched off
		// and y is clamped at 0.
		if (Vector3.Distance(base.transform.position, gmeShaoBei.transform.position) < 0.01f)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
			if (labObj.gmeObj.transform.position.y <= 0f)
			{
				labObj.gmeObj.transform.position = new Vector3(base.gameObject.transform.position.x, 0f, base.transform.position.z);
			}
			if (rs_time > 0f)
			{
				// Gas index is looked up on the beaker's container and used in the beaker's array;
				// burning stops when that gas is absent or at most 21% of the beaker's total gas moles.
				int gasIndex = labShaoBei.chemContainer.GetYPIndex(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(39506));
				if (gasIndex < 0 || labShaoBei.chemContainer.yp_mol[gasIndex] <= 0.21f * labShaoBei.chemContainer.all_qiti_mol)
				{
					labObj.chemContainer.fanYingSpeed = 0f;
					if (P4Fire.isPlaying)
					{
						P4Fire.Stop();
					}
				}
				else
				{
					// Ps1 is checked first, so if both systems are playing, only Ps1's particles
					// are tested.
					ParticleSystem flame = null;
					if (Ps1.isPlaying)
					{
						flame = Ps1;
					}
					else if (Ps2.isPlaying)
					{
						flame = Ps2;
					}
					if (flame != null)
					{
						bool inFlame = false;
						// GetParticles returns how many particles it copied, and only that many
						// are scanned.
						ParticleSystem.Particle[] particles = new ParticleSystem.Particle[flame.particleCount];
						int count = flame.GetParticles(particles);
						for (int i = 0; i < count; i++)
						{
							// All three tests must pass for a single particle. For example, an
							// offset of (0.01, 0.02, 0.02) gives a distance of 0.03, |dx| = 0.01
							// and |dy| = 0.02, so the object counts as in the flame.
							if (Vector3.Distance(base.gameObject.transform.position, particles[i].position) < 0.035f
								&& Mathf.Abs(base.gameObject.transform.position.x - particles[i].position.x) < 0.015f
								&& Mathf.Abs(base.gameObject.transform.position.y - particles[i].position.y) < 0.03f)
							{
								inFlame = true;
							}
						}
						if (inFlame)
						{
							labObj.chemContainer.fanYingSpeed = 0.1f;
							// This shrinks the body once per frame, not per second. After 100
							// burning frames the scale is about 0.67 of its start.
							gmeShapeBody.localScale *= 0.996f;
							gmeShapeBody.transform.position -= new Vector3(0f, 9e-06f, 0f);
							rs_time -= Time.deltaTime;
							if (!P4Fire.isPlaying)
							{
								P4Fire.Play();
							}
							// Scaling by deltaTime makes the amount added to gmeShaoBei's
							// container 0.001 per second of burning.
							labShaoBei.chemContainer.AddYP(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(25632), 0.001f * Time.deltaTime);
						}
						else
						{
							labObj.chemContainer.fanYingSpeed = 0f;
							if (P4Fire.isPlaying)
							{
								P4Fire.Stop();
							}
						}
					}
					else if (P4Fire.isPlaying)
					{
						P4Fire.Stop();
					}
				}
			}
			else if (P4Fire.isPlaying)
			{
				P4Fire.Stop();
			}
		}
		// While the object is dragged, or isQingDao is set, it is held still: gravity off,
		// rigidbody asleep, velocity zeroed.
		if ((gmeObjMain.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && Lab3D.mouseState == MouseState.DOWN) || labObj.labRongQi.isQingDao)
		{
			if (tmpRigidbody != null)
			{
				tmpRigidbody.useGravity = false;
				tmpRigidbody.isKinematic = false;
				tmpRigidbody.Sleep();
				tmpRigidbody.velocity = new Vector3(0f, 0f, 0f);
			}
		}
		else if (tmpRigidbody != null && labObj.linkedTos.Count < 2)
		{
			tmpRigidbody.useGravity = true;
			if (base.transform.parent)
			{
				tmpRigidbody.isKinematic = true;
			}
			else
			{
				tmpRigidbody.isKinematic = false;
			}
			tmpRigidbody.WakeUp();
			tmpRigidbody.velocity = new Vector3(0f, tmpRigidbody.velocity.y, 0f);
		}
		else if (tmpRigidbody != null)
		{
			tmpRigidbody.useGravity = false;
			tmpRigidbody.Sleep();
		}
		// Link properties are refreshed before Lab3D resolves links and again after position and
		// velocity are fixed, so the properties hold the final position for the frame.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		// This is applied again after the link pass, so an object with two or more links ends the
		// frame asleep and without gravity.
		if (labObj.linkedTos.Count >= 2)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
			labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkByPropertys()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			// The y clamp runs before the copy, so no link property gets a position below 0.
			if (labObj.gmeObj.transform.position.y <= 0f)
			{
				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, 0f, labObj.gmeObj.transform.position.z);
			}
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		// While the object is being dragged, links do not move it.
		if (gmeObjMain.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}
		foreach (Lab3D.LinkedTo current in labObj.linkedTos)
		{
			// For a link of another type, an unparented object snaps to the link's source position
			// plus its stored offset. A later link in the list overrides an earlier one.
			if (current.linkType != vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(716) && gmeObjMain.transform.parent == null)
			{
				labObj.gmeObj.transform.position = current.linkByProperty.position + current.relativePosition;
				continue;
			}
			// Otherwise, on the drag layer or with exactly one link, only z is aligned to the
			// linked object. A guid that no longer resolves leaves the position unchanged.
			if (labObj.gmeObj.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) || labObj.linkedTos.Count == 1)
			{
				if (Lab3D.FindLabObjectByGuid(current.guid) != null)
				{
					GameObject gmeObjLink = Lab3D.FindLabObjectByGuid(current.guid).gmeObj;
					labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObjLink.transform.position.z);
				}
			}
		}
	}
}
