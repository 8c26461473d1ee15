/*
 * Shows a floating name label for this sphere and highlights it when pointed at. The child "Atom"
 * holds a "text" TextMesh set to the object's name. Its starting visibility follows
 * _CanvasMain_S.XinXiBol. The label turns to face the VR head or the main camera every frame. A
 * mouse hover, or in VR the ShowLine.ShotObj ray, turns the text yellow. If the label was hidden,
 * hovering shows it until the pointer leaves.
 */
using UnityEngine;
public class AtomSphere_S : MonoBehaviour
{
	private GameObject Atom_;

	private TextMesh AtomText;

	private GameObject text;

	private bool Exit_bool;

	private bool VRRay;

	private void Start()
	{
		Atom_ = Lab3D.GetChildGameObjectByName(base.gameObject, "Atom");
		// AtomText and text are the same child; text is kept as a GameObject so its MeshRenderer
		// can be recolored.
		AtomText = Lab3D.GetChildGameObjectByName(Atom_, "text").GetComponent<TextMesh>();
		text = Lab3D.GetChildGameObjectByName(Atom_, "text");
		AtomText.text = base.name;
		Atom_.SetActive(_CanvasMain_S.XinXiBol);
	}

	private void Update()
	{
		if (CameraMain_S.IsVR && ShowLine.VR_Head != null)
		{
			Atom_.transform.LookAt(ShowLine.VR_Head.transform);
		}
		else
		{
			Atom_.transform.LookAt(Camera.main.transform);
		}
		// Outside VR the mouse callbacks below handle hover instead.
		if (!CameraMain_S.IsVR)
		{
			return;
		}
		// A hidden label under the ray shows on the first frame; on the next frame VRRay is set
		// too. On leaving, the Exit_bool branch hides it, and a later frame then resets the color
		// to white.
		if (ShowLine.ShotObj == base.gameObject)
		{
			if (!Atom_.activeSelf)
			{
				Atom_.SetActive(true);
				text.GetComponent<MeshRenderer>().material.color = new Color(1f, 1f, 0f, 1f);
				// Exit_bool records that only the hover made the label visible, so leaving hides
				// it again.
				Exit_bool = true;
			}
			else
			{
				text.GetComponent<MeshRenderer>().material.color = new Color(1f, 1f, 0f, 1f);
				VRRay = true;
			}
		}
		else if (Exit_bool)
		{
			Atom_.SetActive(false);
			Exit_bool = false;
		}
		else if (VRRay)
		{
			text.GetComponent<MeshRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
			VRRay = false;
		}
	}

	private void OnMouseEnter()
	{
		if (!Atom_.activeSelf)
		{
			Atom_.SetActive(true);
			text.GetComponent<MeshRenderer>().material.color = new Color(1f, 1f, 0f, 1f);
			Exit_bool = true;
		}
		else
		{
			text.GetComponent<MeshRenderer>().material.color = new Color(1f, 1f, 0f, 1f);
		}
	}

	private void OnMouseExit()
	{
		text.GetComponent<MeshRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
		if (Exit_bool)
		{
			Atom_.SetActive(false);
			text.GetComponent<MeshRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
			Exit_bool = false;
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		// The left hand touching the sphere writes the name at the sphere's position; leaving
		// clears the text.
		if (other.gameObject.name == "handTrigger_L")
		{
			AtomText.transform.position = base.transform.position;
			AtomText.text = base.name;
			text.GetComponent<MeshRenderer>().material.color = new Color(1f, 1f, 0f, 1f);
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.gameObject.name == "handTrigger_L")
		{
			AtomText.text = "";
			text.GetComponent<MeshRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
		}
	}
}
