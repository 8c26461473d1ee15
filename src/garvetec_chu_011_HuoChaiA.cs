/*
 * Makes a draggable lab object that reacts to the object in gmeJiuJingDeng, and keeps it within
 * limits just above the desktop. Awake registers it with Lab3D. Update only acts while that
 * object's iDianRanState is 2. If this object is then held near a point just above it, the object
 * glides into place and Lab3D is frozen. Two real-time seconds later gmePlanes is shown, the mesh
 * is hidden, the object slides aside and Lab3D is unfrozen. UpdateTransFormForLink repositions the
 * object from its link records.
 */
using UnityEngine;
using UnityEngine.UI;

public class garvetec_chu_011_HuoChaiA : MonoBehaviour {

	public GameObject gmeJiuJingDeng;

	public GameObject gmePlanes;

	private _JiuJingDeng_S script_JiuJingDeng;

	private float fTimeStart = 0f;

    private float fTimeEnd = 0f;

	private bool isStart = false;

	private LabObject labObj;

	#region 初始化

	void Awake(){
		labObj = new LabObject ();
        
		labObj.name = gameObject.name;
		labObj.gmeObj = gameObject;
		labObj.type = "";
		labObj.prefabName = "";
		labObj.parentName = "";

		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles; 
		labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;
    
		labObj.isRigidbody = false;
		labObj.isKinematic = false;
		labObj.isUseGravity = false;

		labObj.isSeparateXZ = true;

		labObj.limitPYType = 2;
		// The limits keep the object 0.03 inside the desktop edges on x and z, and from 0.005
		// above to 3 above the desktop's y bounds.
		labObj.limitMinPosition = new Vector3 (Lab3D.labScene.desktopMin.x + 0.03f, Lab3D.labScene.desktopMin.y+0.005f, Lab3D.labScene.desktopMin.z + 0.03f);
		labObj.limitMaxPosition = new Vector3 (Lab3D.labScene.desktopMax.x - 0.03f, Lab3D.labScene.desktopMax.y+3f, Lab3D.labScene.desktopMax.z - 0.03f);
	
	    labObj.limitEXType = 1;
	    labObj.limitPXType = 2;
	    labObj.limitEYType = 1;
	    labObj.limitEZType = 1;
	    labObj.limitPZType = 2;
		labObj.limitMinEulerAngles = new Vector3 (0, 0, 0);

        // The counter is post-incremented, so each instance gets a distinct suffix, and the
        // GameObject is renamed to match.
        labObj.name = labObj.name + Lab3D.ObjNameNO++;
        gameObject.name = labObj.name;

        Lab3D.AddTCBoxA(labObj, "");

		Lab3D.labObjs.Add (labObj);
	}

	#endregion

	void Start () {

        // The component is fetched once here, so gmeJiuJingDeng must be assigned and carry
        // _JiuJingDeng_S, or every Update throws.
        script_JiuJingDeng = gmeJiuJingDeng.GetComponent<_JiuJingDeng_S>();
        gmePlanes.SetActive(false);

    }

    void Update()
    {

        switch (script_JiuJingDeng.iDianRanState)
        {

            case 2:

                // The trigger point is 0.1 above the other object; for example, with it at
                // (0,0.1,0), this object at (0,0.25,0) is 0.05 from (0,0.2,0) and triggers.
                if (Vector3.Distance(gameObject.transform.position, (gmeJiuJingDeng.transform.position + new Vector3(0f, 0.1f, 0f))) < 0.07f)
                {

                    // isStart is never reset, so the start time and first move are recorded only
                    // once per instance.
                    if (!isStart)
                    {

                        fTimeStart = Time.realtimeSinceStartup;

                        // The Ignore Raycast layer keeps the object from being picked by raycasts
                        // while it animates.
                        gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");

                        iTween.MoveTo(gameObject, (gmeJiuJingDeng.transform.position + new Vector3(0f, 0.117f, 0f)), 1f);

                        Lab3D.isFreeze = true;

                        isStart = true;

                    }

                    // realtimeSinceStartup ignores Time.timeScale, so the two-second wait runs
                    // even if game time is scaled.
                    if ((Time.realtimeSinceStartup - fTimeStart) > 2f)
                    {

                        gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");

                        gmePlanes.SetActive(true);

                        gameObject.GetComponent<MeshRenderer>().enabled = false;

                        // The final target is 0.15 along x from the resting point above the other
                        // object.
                        iTween.MoveTo(gameObject, (gmeJiuJingDeng.transform.position + new Vector3(0.15f, 0.117f, 0f)), 1f);

                        Lab3D.isFreeze = false;

                    }

                }

                break;

        }

    }

    public void UpdateTransFormForLink()
    {

        // While the mouse is down and the object sits on the N_TCBox layer, links are not applied.
        if (Lab3D.mouseState == MouseState.DOWN && gameObject.layer == LayerMask.NameToLayer("N_TCBox"))
        {

            return;

        }

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {

            if (linkedTo.linkType == "T")
            {

                // "T" links copy only the linked object's z, and only on the N_TCBox layer or with
                // a single link.
                if (labObj.gmeObj.layer == LayerMask.NameToLayer("N_TCBox") || labObj.linkedTos.Count == 1)
                {

                    GameObject gmeLinkByPosition = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;

                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinkByPosition.transform.position.z);

                }

            }
            else
            {

                // Other link types need a Rigidbody, which is made kinematic before the object is
                // placed at the linked position plus its offset.
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

                labObj.gmeObj.transform.position = labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;

            }

        }

    }

}
