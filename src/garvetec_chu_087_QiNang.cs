/*
 * Registers its object in Lab3D's shared object list, then runs an on/off switch that drives an
 * animation and a timer. Awake fills labObj with name, transform, position limits and one link
 * point, and Start copies that stored transform back onto the object. FixedUpdate turns a click on
 * KaiGuan into a flip of labObj.fSwitch2. Update reads fSwitch2 to set the animation speed, the
 * switch rotation and the running time. Each frame Update also keeps the link positions in step
 * with the object and moves it onto whatever it is linked to.
 */
using static Lab3D;
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
public class garvetec_chu_087_QiNang : MonoBehaviour
{
		/// <summary>
		/// Holds the entry added to Lab3D.labObjs; its fSwitch2 is the on/off state written by
		/// FixedUpdate and read by Update.
		/// </summary>
		private LabObjectChem labObj;
		private GameObject gmeBody;
		public GameObject linkByCenter;
		public GameObject Cylinder;
		public GameObject KaiGuan;
		public TextMesh tiShi;
		private Animator ani;
		/// <summary>
		/// Start looks up both types on the same scene object; Update uses this one when it is
		/// present and the 088 type otherwise.
		/// </summary>
		private garvetec_chu_087_S chmchu087;
		private garvetec_chu_088_S chmchu088;
		private string strOpen;
		private string strClose;
		private string strTiShi;
		private bool _switchbool;
		private bool isPlayAni;
		/// <summary>
		/// Adds Time.deltaTime only while fSwitch2 is 1; Update compares it with 30, 100 and 180
		/// seconds.
		/// </summary>
		private float timeForStart;
		private void Awake()
		{
				// A speed of zero holds the animation until the switch is turned on.
				this.ani = base.transform.GetChild(0).GetComponent<Animator>();
				this.ani.speed = 0f;
				// ObjNameNO is post-incremented here, so showName below subtracts one to reuse the
				// same number: with ObjNameNO at 5 the name gets 5, the counter becomes 6, and 6 -
				// 1 gives 5 again.
				base.gameObject.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(58860) + Lab3D.ObjNameNO++;
				this.labObj = new LabObjectChem();
				this.labObj.gmeObj = base.gameObject;
				this.labObj.name = base.gameObject.name;
				this.labObj.showName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(58888) + (Lab3D.ObjNameNO - 1);
				this.labObj.parentName = "";
				this.labObj.prefabName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(58900);
				this.labObj.position0 = base.transform.position;
				this.labObj.eulerAngles0 = base.transform.eulerAngles;
				this.labObj.scale0 = base.transform.localScale;
				this.labObj.isCastShadows = true;
				this.labObj.isRigidbody = true;
				this.labObj.isUseGravity = false;
				this.labObj.isKinematic = false;
				this.labObj.mass = this.labObj.gmeObj.GetComponent<Rigidbody>().mass;
				this.labObj.limitPXType = 2;
				this.labObj.limitPYType = 2;
				this.labObj.limitPZType = 2;
				// Keeps the object 0.05 inside the desktop bounds on x and z; y uses the bounds as
				// they are.
				this.labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.05f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.05f);
				this.labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.05f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.05f);
				this.labObj.limitEXType = 1;
				this.labObj.limitEYType = 1;
				this.labObj.limitEZType = 0;
				this.labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
				// Adds one link point that accepts at most one link, with a tolerance of ±0.01 on
				// x and y and ±0.0001 on z; UpdateLinkByPropertys reads index 0, so this must stay
				// the first entry.
				Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
				linkByProperty.linkType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(21680);
				linkByProperty.linkNameSW = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(58978);
				linkByProperty.maxLinkCount = 1;
				linkByProperty.rangeMin.x = -0.01f;
				linkByProperty.rangeMax.x = 0.01f;
				linkByProperty.rangeMin.y = -0.01f;
				linkByProperty.rangeMax.y = 0.01f;
				linkByProperty.rangeMin.z = -0.0001f;
				linkByProperty.rangeMax.z = 0.0001f;
				this.labObj.linkByPropertys.Add(linkByProperty);
				Lab3D.AddTCBoxA(this.labObj, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(59028));
				this.labObj.floatDates.Add(90f);
				Lab3D.labObjs.Add(this.labObj);
		}
		private void Start()
		{
				this.chmchu087 = GameObject.Find(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14256)).GetComponent<garvetec_chu_087_S>();
				this.chmchu088 = GameObject.Find(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14256)).GetComponent<garvetec_chu_088_S>();
				// Resets rotation to identity before Rotate, so the stored Euler angles are
				// applied from zero rather than added to the current rotation.
				this.labObj.gmeObj.transform.position = this.labObj.position0;
				this.labObj.gmeObj.transform.rotation = Quaternion.identity;
				this.labObj.gmeObj.transform.Rotate(this.labObj.eulerAngles0);
				this.labObj.gmeObj.transform.localScale = this.labObj.scale0;
				if (this.labObj.isRigidbody)
				{
						this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = this.labObj.isUseGravity;
						this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = this.labObj.isKinematic;
				}
				Lab3D.FixPosition(this.labObj);
				Lab3D.FixVelocity(this.labObj);
				this.UpdateLinkByPropertys();
				this.UpdateLinkToPropertys();
				this.labObj.chemContainer.isMiFeng = true;
				this.labObj.chemContainer.isAutoFanYing = false;
				this.labObj.chemContainer.fMaxV = 1f;
				// The label starts with the same text as strClose, which Update compares against
				// after 100 seconds.
				this.strOpen = Lab3D.languagesDic[vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(92184)];
				this.strClose = Lab3D.languagesDic[vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(92174)];
				this.strTiShi = Lab3D.languagesDic[vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(94436)];
				this.tiShi.text = Lab3D.languagesDic[vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(92174)];
				// One early Update places the switch and the links before the first frame.
				this.Update();
		}
		private void Update()
		{
				// For the first 100 seconds the switch angle follows fSwitch2 (1 gives 0°, 0 gives
				// 90°); after that it follows the label text.
				if (this.timeForStart < 100f)
				{
						this.KaiGuan.transform.localEulerAngles = new Vector3(270f, 90f - this.labObj.fSwitch2 * 90f);
				}
				else if (this.tiShi.text == this.strClose)
				{
						this.KaiGuan.transform.localEulerAngles = new Vector3(270f, 90f);
				}
				else
				{
						this.KaiGuan.transform.localEulerAngles = new Vector3(270f, 0f);
				}
				// Past 180 seconds the switch is forced off. Once fSwitch2 is 0 the timer stops
				// growing, so this branch keeps running on later frames.
				if (this.timeForStart > 180f)
				{
						this.labObj.fSwitch2 = 0f;
						if (this.chmchu087 != null)
						{
								this.chmchu087.message.ShowMessage(this.strTiShi, 0, 5f);
						}
						else
						{
								this.chmchu088.message.ShowMessage(this.strTiShi, 0, 5f);
						}
				}
				// Runs the animation at 0.007 for the first 30 seconds of on time, then at 0.015.
				if (this.labObj.fSwitch2 == 1f)
				{
						this.timeForStart += Time.deltaTime;
						if (this.timeForStart > 30f)
						{
								this.ani.speed = 0.015f;
						}
						else
						{
								this.ani.speed = 0.007f;
						}
				}
				else
				{
						this.ani.speed = 0f;
				}
				// While the object is on the drag layer and the mouse is down, it is held still
				// with no gravity. Otherwise its stored physics settings come back and horizontal
				// velocity is cleared, keeping only y.
				if (base.gameObject.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && Lab3D.mouseState == MouseState.DOWN)
				{
						if (this.labObj.gmeObj.GetComponent<Rigidbody>() != null)
						{
								this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
								this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
								this.labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
								this.labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
						}
				}
				else if (this.labObj.gmeObj.GetComponent<Rigidbody>() != null)
				{
						this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = this.labObj.isUseGravity;
						this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = this.labObj.isKinematic;
						this.labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
						this.labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, this.labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
				}
				// Shows the cylinder only while something is linked through this link name.
				if (Lab3D.FindLinkedByByLinkNameSW(this.labObj, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(58978)) != null)
				{
						this.Cylinder.GetComponent<Renderer>().enabled = true;
				}
				else
				{
						this.Cylinder.GetComponent<Renderer>().enabled = false;
				}
				// Link positions are refreshed before linking and snapping, and again after
				// FixPosition, so they match where the object ends up.
				this.UpdateLinkByPropertys();
				this.UpdateLinkToPropertys();
				Lab3D.UpdateLinkTos(this.labObj);
				this.UpdateTransFormForLink();
				Lab3D.FixPosition(this.labObj);
				Lab3D.FixVelocity(this.labObj);
				this.UpdateLinkByPropertys();
				this.UpdateLinkToPropertys();
		}
		private void FixedUpdate()
		{
				// Acts only on a press while KaiGuan is on the clickable layer. Setting mouseState
				// to UP and moving KaiGuan to another layer use up the click so it toggles only
				// once.
				if (this.KaiGuan.layer != LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) || Lab3D.mouseState != MouseState.DOWN)
				{
						return;
				}
				Lab3D.mouseState = MouseState.UP;
				this.KaiGuan.layer = LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(646));
				ShowLine.IsResUse = true;
				if (this.labObj.fSwitch2 != 1f)
				{
						this.tiShi.text = this.strOpen;
						this.labObj.fSwitch2 = 1f;
				}
				else
				{
						this.tiShi.text = this.strClose;
						this.labObj.fSwitch2 = 0f;
				}
		}
		/// <summary>
		/// Relies on the link point added in Awake being at index 0.
		/// </summary>
		public void UpdateLinkByPropertys()
		{
			labObj.linkByPropertys[0].position = linkByCenter.transform.position;
		}
		/// <summary>
		/// Each link-to point follows the object's own position.
		/// </summary>
		public void UpdateLinkToPropertys()
		{
				foreach (Lab3D.LinkToProperty current in this.labObj.linkToPropertys)
				{
						current.position = this.labObj.gmeObj.transform.position;
				}
		}
		public void UpdateTransFormForLink()
		{
				// Does nothing while the object is being dragged.
				if (base.gameObject.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && Lab3D.mouseState == MouseState.DOWN)
				{
						return;
				}
				foreach (Lab3D.LinkedTo linkedTo in this.labObj.linkedTos)
				{
						// A link of any other type makes the object kinematic and places it at the
						// link point plus the stored offset.
						if (linkedTo.linkType != vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(716))
						{
								this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
								this.labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
								continue;
						}
						// For this link type, the object aligns its z with the target only when it
						// is on the drag layer or has exactly one link. An object at (1,2,3) with
						// a target at z 5 moves to (1,2,5).
						if (this.labObj.gmeObj.layer != LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && this.labObj.linkedTos.Count != 1)
						{
								continue;
						}
						// Skips links whose target is no longer registered.
						if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
						{
								continue;
						}
						GameObject target = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
						this.labObj.gmeObj.transform.position = new Vector3(this.labObj.gmeObj.transform.position.x, this.labObj.gmeObj.transform.position.y, target.transform.position.z);
				}
		}
}
