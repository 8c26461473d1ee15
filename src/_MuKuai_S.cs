/*
 * Registers a physics block with the shared Lab3D registry and keeps its link data in step with
 * the object every frame. Awake builds a LabObject with the spawn transform, desktop position
 * limits, one attach point other objects can link to and one link the block can make to the
 * ground, then adds it to Lab3D.labObjs. Start reapplies the saved transform and rigidbody flags.
 * Update handles the held-mouse state, moves the attach point, resolves links through Lab3D and
 * calls Lab3D.FixPosition and FixVelocity, refreshing link positions before and after those calls.
 */
using UnityEngine;

public class _MuKuai_S : MonoBehaviour
{
	GameObject gmeObjMain;
	/// <summary>
	/// Child found by name prefix whose position is published as the block's attach point; Update
	/// keeps it 0.08 above the block's origin.
	/// </summary>
	GameObject linkByCenter;
    LabObject labObj;
    Rigidbody tmpRigidbody;

	void Awake ()
	{
        // The block is taken from this component's own object and then renamed to "#B" plus the
        // shared counter, which keeps each block's name distinct.
        gmeObjMain = gameObject;
		gmeObjMain.name = "#B" + Lab3D.ObjNameNO++;
        linkByCenter = Lab3D.GetChildGameObjectStartsWith( gmeObjMain, "@Link_ByCenter" );
        tmpRigidbody = GetComponent<Rigidbody>();

        labObj = new LabObject();

        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
		labObj.parentName = "";
        labObj.prefabName = "MuKuai";
        labObj.type = "MuKuai";
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = true;
        labObj.isKinematic = false;
        labObj.mass = gmeObjMain.GetComponent<Rigidbody>().mass;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The x and z limits sit 0.05 inside the desktop bounds, while y uses the desktop's own
        // min and max.
        labObj.limitMinPosition = new Vector3( Lab3D.labScene.desktopMin.x + 0.05f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.05f );
        labObj.limitMaxPosition = new Vector3( Lab3D.labScene.desktopMax.x - 0.05f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.05f );

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitMinEulerAngles = new Vector3( 0, 0, 0 );


        Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = "MuKuai";
        linkByProperty.linkNameSW = "@Link_ByCenter";
        linkByProperty.maxLinkCount = 1;
        // With the attach point 0.08 above the block, this y range spans 0.06 to 0.11 above the
        // block's origin; at most one object may link here.
        linkByProperty.rangeMin = new Vector3( -0.05f, -0.02f, -0.05f );
        linkByProperty.rangeMax = new Vector3( 0.05f, 0.03f, 0.05f );


        labObj.linkByPropertys.Add( linkByProperty );


        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "Ground";
        linkToProperty.linkNameSW = "MuKuai";
        linkToProperty.position = new Vector3( 0, 0.0f, 0 );
        linkToProperty.xRevType = 2;
        linkToProperty.rangeMin = new Vector3( -0.02f, 0.0f, 0.0f );
        linkToProperty.rangeMax.x = 0.02f;
        linkToProperty.yRevType = 1;
        linkToProperty.zRevType = 1;


        labObj.linkToPropertys.Add( linkToProperty );

        Lab3D.AddTCBoxA( labObj, "MuKuai" );

        Lab3D.labObjs.Add( labObj );

        // Link positions are filled in at once, so the entry just added to the registry holds real
        // coordinates before the first frame.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    } 

	void Start()
	{
        gmeObjMain.transform.position = labObj.position0;

        gmeObjMain.transform.localScale = labObj.scale0;
        // Rotation is reset to identity before the saved Euler angles are applied, so no earlier
        // rotation adds to them.
        gmeObjMain.transform.rotation = Quaternion.identity;
        gmeObjMain.transform.Rotate( labObj.eulerAngles0 );


			
        if ( labObj.isRigidbody )
		{
            gmeObjMain.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            gmeObjMain.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		
		}
        Lab3D.FixPosition( labObj );
        Lab3D.FixVelocity( labObj );

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
	}

    private void Update ()
    {
        // On the "Beyond" layer with the mouse down, gravity is switched off, the body is put to
        // sleep and velocity is zeroed, so it neither falls nor drifts.
        if ( gmeObjMain.layer == LayerMask.NameToLayer( "Beyond" ) && Lab3D.mouseState == MouseState.DOWN )
        {
            if ( tmpRigidbody )
            {
                tmpRigidbody.useGravity = false;
                tmpRigidbody.isKinematic = false;
                tmpRigidbody.Sleep();
                tmpRigidbody.velocity = new Vector3( 0.0f, 0.0f, 0.0f );
            }
        }
        else if ( tmpRigidbody )
        {
            // Otherwise only vertical velocity survives, with x and z zeroed, so the block can
            // fall but not slide sideways.
            tmpRigidbody.WakeUp();
            tmpRigidbody.useGravity = labObj.isUseGravity;
            tmpRigidbody.velocity = new Vector3( 0.0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0.0f );
        }

        // While an iTween component is present the child BoxCollider becomes a trigger, so tweened
        // motion passes through other colliders.
        if ( gameObject.GetComponent<iTween>() )
        {
            gameObject.GetComponentInChildren<BoxCollider>().isTrigger = true;
        }
        else
        {
            gameObject.GetComponentInChildren<BoxCollider>().isTrigger = false;
        }
		linkByCenter.transform.position = gmeObjMain.transform.position + new Vector3( 0.0f, 0.08f, 0.0f );

        // Links are refreshed, resolved by Lab3D, then applied to the transform; the later refresh
        // makes link positions match the position left by FixPosition.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos( labObj );
        UpdateTransFormForLink();

        Lab3D.FixPosition( labObj );
        Lab3D.FixVelocity( labObj );

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
	}
	public  void UpdateLinkByPropertys()
	{
		// Index 0 is the single by-property added in Awake.
		labObj.linkByPropertys[0].position = linkByCenter.transform.position ;

	}
	public  void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			// Each to-link sits at the block's origin, replacing the zero position set in Awake.
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}

	public void UpdateTransFormForLink()
	{
        // Same held-mouse test as Update, so links never move the block during that state.
        if ( gmeObjMain.layer == LayerMask.NameToLayer( "Beyond" ) && Lab3D.mouseState == MouseState.DOWN )
        {
			return;
		}

		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // For links other than "FuCai_J" the block turns kinematic and is placed at the
            // partner's attach point plus the stored offset; attach (1, 0.5, 2) with offset (0,
            // 0.01, 0) gives (1, 0.51, 2).
            if ( linkedTo.linkType != "FuCai_J" )
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }

            // For "FuCai_J" links, only z is copied from the linked object, and only on the
            // "Beyond" layer or when this is the sole link.
            if ( labObj.gmeObj.layer == LayerMask.NameToLayer( "Beyond" ) || labObj.linkedTos.Count == 1 )
            {
                if ( Lab3D.FindLabObjectByGuid( linkedTo.guid ) != null )
                {
                    GameObject gmeObjTo = Lab3D.FindLabObjectByGuid( linkedTo.guid ).gmeObj;

                    labObj.gmeObj.transform.position = new Vector3(  labObj.gmeObj.transform.position.x,
                                                                labObj.gmeObj.transform.position.y, 
                                                                gmeObjTo.transform.position.z );
                }
            }
		}

	}
}
