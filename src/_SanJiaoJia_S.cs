/*
 * Registers its game object as a physics lab object and keeps that object's link points and
 * placement in step with Lab3D each frame. Awake fills labObj with the starting transform, physics
 * flags, limits inset from the desktop bounds and one link point taken from a child, then adds it
 * to Lab3D.labObjs. Start reapplies those values. Update switches the rigidbody between held and
 * free states, sets child shadows, and refreshes link positions around Lab3D.UpdateLinkTos and the
 * snapping step. Start and Update dereference labObj and linkByCenter, so Awake must run first.
 */
using UnityEngine;
using System.Runtime.CompilerServices;
using static vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il;

public class _SanJiaoJia_S : MonoBehaviour {

	private GameObject gmeObjMain;
	private GameObject linkByCenter;
	private LabObject labObj;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake () {
		Lab3D.LinkByProperty linkByProperty;

		// This component's own object; the rename below gives it a unique name.
		gmeObjMain = gameObject;

		// The child found here must exist, because UpdateLinkByPropertys reads its position every
		// frame. The same prefix string is reused as linkNameSW below.
		linkByCenter = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, KX0HrYNeb(20182));
		// Post-increment: with ObjNameNO at 3, this object gets suffix 3 and the counter becomes
		// 4, so later instances get different names.
		gmeObjMain.name = KX0HrYNeb(21294) + Lab3D.ObjNameNO ++;

		labObj = new LabObject();
		labObj.name = gmeObjMain.name;

		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;

		labObj.parentName = "";
		labObj.prefabName = KX0HrYNeb(21320);
		labObj.gmeObj = gmeObjMain;
		labObj.type = KX0HrYNeb(21362);

		labObj.isUseGravity = true;
		labObj.isRigidbody = true;
		labObj.isKinematic = false;
		labObj.isCastShadows = true;

		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// The x range is inset 0.07 on both sides. The z range is inset 0.05 at the minimum and
		// 0.08 at the maximum. The y range matches the desktop bounds.
		labObj.limitMinPosition = new Vector3 (Lab3D.labScene.desktopMin.x + 0.07f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.05f);
		labObj.limitMaxPosition = new Vector3 (Lab3D.labScene.desktopMax.x - 0.07f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.08f);

		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		labObj.limitMinEulerAngles = new Vector3 (0, 0, 0);

		linkByProperty = new Lab3D.LinkByProperty();
		linkByProperty.maxLinkCount = 1;
		linkByProperty.linkNameSW = KX0HrYNeb(20182);
		linkByProperty.linkType = KX0HrYNeb(21362);

		// The box around the link point runs from -0.04 to 0.04 on x and z, and from -0.02 to 0.03
		// on y.
		linkByProperty.rangeMin.x = -0.04f;
		linkByProperty.rangeMax.x = 0.04f;

		linkByProperty.rangeMin.y = -0.02f;
		linkByProperty.rangeMax.y = 0.03f;

		linkByProperty.rangeMin.z = -0.04f;
		linkByProperty.rangeMax.z = 0.04f;

		// This is entry 0, the only entry UpdateLinkByPropertys writes to.
		labObj.linkByPropertys.Add (linkByProperty);

		Lab3D.AddTCBoxA (labObj, KX0HrYNeb(21362));

		Lab3D.labObjs.Add (labObj);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start () {
		gmeObjMain.transform.position = labObj.position0;

		// Rotation is reset first so Rotate applies eulerAngles0 from zero instead of adding to
		// the current rotation.
		gmeObjMain.transform.rotation = Quaternion.identity;
		gmeObjMain.transform.Rotate (labObj.eulerAngles0);
		gmeObjMain.transform.localScale = labObj.scale0;

		if ( labObj.isRigidbody ) {
			// GetComponent is not null-checked here; isRigidbody is set true in Awake.
			gmeObjMain.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;

			gmeObjMain.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}

		Lab3D.FixPosition (labObj);
		Lab3D.FixVelocity (labObj);

		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update () {
		// While the layer matches and the mouse is down, gravity is off and velocity is zeroed.
		// Otherwise gravity is restored, and x and z velocity are cleared while y is kept, so the
		// object only falls straight down.
		if (gmeObjMain.layer == LayerMask.NameToLayer(KX0HrYNeb(588)) && Lab3D.mouseState == MouseState.DOWN) {
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep ();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3 (0, 0, 0);
			}
		} else if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().WakeUp ();
			labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3 (0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
		}

		// Shadows are set only on the MeshRenderers of direct children.
		if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer(KX0HrYNeb(588))) {
			foreach (Transform child in gmeObjMain.transform){
				MeshRenderer mr = child.gameObject.GetComponent<MeshRenderer>();

				if (mr == null) {
					continue;
				}

				mr.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
			}
		} else {
			foreach (Transform child in gmeObjMain.transform){
				MeshRenderer mr = child.gameObject.GetComponent<MeshRenderer>();

				if (mr == null) {
					continue;
				}

				mr.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
			}
		}

		// Link positions are refreshed before UpdateLinkTos so it sees current positions. They are
		// refreshed again after snapping and clamping so the stored points match the final
		// position.
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();

		Lab3D.UpdateLinkTos (labObj);
				
		UpdateTransFormForLink ();

		Lab3D.FixPosition (labObj);
		Lab3D.FixVelocity (labObj);

		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkByPropertys () {
		labObj.linkByPropertys [0].position = linkByCenter.transform.position;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkToPropertys () {
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys) {
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink () {
		// No snapping happens while the object is held.
		if (gmeObjMain.layer == LayerMask.NameToLayer(KX0HrYNeb(588)) && Lab3D.mouseState == MouseState.DOWN) {
			return;
		}

		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos) {
			if (linkedTo.linkType != KX0HrYNeb(716)) {
				// For links of other types the body becomes kinematic and is placed at the partner
				// point plus the offset. With several links, the last one wins.
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			} else if (labObj.gmeObj.layer == LayerMask.NameToLayer (KX0HrYNeb(588)) || labObj.linkedTos.Count == 1) {
				// The lookup result is used without a null check. Only z is copied from the
				// partner object.
				GameObject gmeObj = Lab3D.FindLabObjectByGuid (linkedTo.guid).gmeObj;

				labObj.gmeObj.transform.position = new Vector3 (labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObj.transform.position.z);
			}
		}
	}
}
