/*
 * Sets up a scene object as a LabObject record in Awake: its position limits, physics settings,
 * one incoming link point at the "BCenter" child and four outgoing "XTCircle" points, then adds it
 * to Lab3D.labObjs. Start reapplies the stored transform and rigidbody flags, then clamps position
 * and velocity. Each Update changes gravity and shadows depending on whether the object is on the
 * "Desktop" layer while the mouse is down. It also sums its mass with the objects linked to it,
 * moves it to follow the objects it is linked to, clamps it again, and refreshes the link
 * positions before and after that move.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class _ShiMianWang_S : MonoBehaviour
{

    /// <summary>
    /// Child references are looked up once in Awake and used every frame for shadow switching and
    /// the incoming link position.
    /// </summary>
    GameObject gmeObjMain;
    GameObject gmePlane001;
    GameObject gmeCylinder002;
    GameObject linkByCenter;
    LabObject labObj;

	void Awake()
	{
        gmeObjMain = gameObject;
        // The shared counter is post-incremented, so each instance gets its own name: a counter of
        // 4 yields "StaticObj4" and leaves 5; labObj.name copies this name.
        gmeObjMain.name = "StaticObj"+Lab3D.ObjNameNO++;

        //labObj
        labObj = new LabObject();
        labObj.name = gmeObjMain.name;

        labObj.prefabName = "_ShiMianWang_S";
        labObj.parentName = "";
        labObj.gmeObj = gmeObjMain;

        // Children are found by name prefix. Plane001 and Cylinder002 have their shadow casting
        // toggled in Update, and BCenter's world position is published as the incoming link point.
        gmePlane001 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Plane001");
        gmeCylinder002 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Cylinder002");
        linkByCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "BCenter");

        //labObj

        labObj.type = "Lab3DObject";
        // The initial transform is captured here so Start can reapply it after all objects have
        // run Awake.
        labObj.scale0 = transform.localScale;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.position0 = transform.position;
        labObj.isCastShadows = true;

        // The position limits are the desktop bounds shrunk by 0.05 on x and z; y runs from 0.003
        // above the desktop minimum up to 3.0 above the desktop maximum.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.05f, Lab3D.labScene.desktopMin.y + 0.003f, Lab3D.labScene.desktopMin.z + 0.05f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.05f, Lab3D.labScene.desktopMax.y + 3.0f, Lab3D.labScene.desktopMax.z - 0.05f);

        labObj.limitMinEulerAngles = new Vector3(0,0,0);

        labObj.limitEXType = 0;
        labObj.limitPXType = 2;

        labObj.limitEYType = 0;
        labObj.limitPYType = 2;

        labObj.limitEZType = 0;
        labObj.limitPZType = 2;

        if (true)
        {
            labObj.isRigidbody = true;
            labObj.isKinematic = false;
            // This reads the Rigidbody component, so one must be attached. Update later recomputes
            // labObj.mass every frame.
            labObj.mass = gmeObjMain.GetComponent<Rigidbody>().mass;
            labObj.isUseGravity = true;
        }

        // There is one incoming link point of type "XTCBoxA" on BCenter, accepting at most one
        // link, with a box range of ±0.059 on x and z and -0.02 to 0.03 on y.
        Lab3D.LinkByProperty lpCenter = new Lab3D.LinkByProperty();
        lpCenter.linkType = "XTCBoxA";
        lpCenter.linkNameSW = "BCenter";
        lpCenter.maxLinkCount = 1;
        lpCenter.rangeMin.x = -0.059f;
        lpCenter.rangeMin.y = -0.02f;
        lpCenter.rangeMin.z = -0.059f;
        lpCenter.rangeMax.x = 0.059f;
        lpCenter.rangeMax.y = 0.03f;
        lpCenter.rangeMax.z = 0.059f;

        labObj.linkByPropertys.Add(lpCenter);

        Lab3D.AddTCBoxA(labObj, "BCenter");

        //linkToPropertys

        Lab3D.LinkToProperty lp001 = new Lab3D.LinkToProperty();

        // UpdateLinkToPropertys overwrites each outgoing point's position with the object's
        // position every frame, so the zero vectors here are only starting values. lp001 differs
        // from the other three in having y-only reversal flags, rangeMin.y of 0.010 and ry of
        // 0.026.
        lp001.linkType = "XTCircle";
        lp001.linkNameSW = "BCenter";

        lp001.position = new Vector3(0,0,0);
	
        lp001.yRevType = 1;
        lp001.ryRevType = 1;

        lp001.rangeMin.y = 0.010f;

        lp001.ry = 0.026f;

        labObj.linkToPropertys.Add(lp001);

        Lab3D.LinkToProperty lp002 = new Lab3D.LinkToProperty();

        lp002.linkType = "XTCircle";
        lp002.linkNameSW = "BCenter";

        lp002.position = new Vector3(0,0,0);
	
        lp002.xRevType = 1;
        lp002.yRevType = 1;
        lp002.zRevType = 1;

        lp002.rangeMin.x = 0;
        lp002.rangeMin.y = 0;
        lp002.rangeMin.z = 0;

        labObj.linkToPropertys.Add(lp002);

        Lab3D.LinkToProperty lp003 = new Lab3D.LinkToProperty();

        lp003.linkType = "XTCircle";
        lp003.linkNameSW = "BCenter";

        lp003.position = new Vector3(0,0,0);
	
        lp003.xRevType = 1;
        lp003.yRevType = 1;
        lp003.zRevType = 1;

        lp003.rangeMin.x = 0;
        lp003.rangeMin.y = 0;
        lp003.rangeMin.z = 0;

        labObj.linkToPropertys.Add(lp003);

        Lab3D.LinkToProperty lp004 = new Lab3D.LinkToProperty();

        lp004.linkType = "XTCircle";
        lp004.linkNameSW = "BCenter";

        lp004.position = new Vector3(0,0,0);
	
        lp004.xRevType = 1;
        lp004.yRevType = 1;
        lp004.zRevType = 1;

        lp004.rangeMin.x = 0;
        lp004.rangeMin.y = 0;
        lp004.rangeMin.z = 0;

        labObj.linkToPropertys.Add(lp004);

        // Registration happens last, after every link property has been added to the record.
        Lab3D.labObjs.Add(labObj);
	}

    void Start()
    {
        // Rotation is reset to identity and then turned by the stored Euler angles, reproducing
        // the orientation captured in Awake.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // The object is clamped first and the link positions refreshed afterwards, so the
        // published link points match the clamped transform.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

    }
	// Update is called once per frame
	void Update ()
	{
        // While the object is on the Desktop layer with the mouse held down, gravity is off and
        // velocity is zeroed, so it stays put. Otherwise gravity is restored and only vertical
        // velocity is kept, which stops horizontal drift.
        if (gmeObjMain.layer == LayerMask.NameToLayer("Desktop") && Lab3D.mouseState == MouseState.DOWN)
        {
            if(labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else
        {
            if(labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }

        // Shadows are cast when the global flag is set or when the object is on the Desktop layer,
        // and are off otherwise.
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("Desktop"))
        {
            gmePlane001.GetComponent<MeshRenderer>().shadowCastingMode = ShadowCastingMode.On;
            gmeCylinder002.GetComponent<MeshRenderer>().shadowCastingMode = ShadowCastingMode.On;
        }
        else
        {
            gmePlane001.GetComponent<MeshRenderer>().shadowCastingMode = ShadowCastingMode.Off;
            gmeCylinder002.GetComponent<MeshRenderer>().shadowCastingMode = ShadowCastingMode.Off;
        }

        // Mass is rebuilt every frame as the object's own rigidbody mass (0 without one) plus that
        // of each object linked to it. Linked objects on the Desktop layer while the mouse is down
        // are left out. For example, an own mass of 1.0 with linked masses 0.2 and 0.3, where the
        // 0.3 object is being held, gives 1.2.
        labObj.mass = 0;
        Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rb != null)
        {
            labObj.mass = rb.mass;
        }

        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            LabObject linkedObj = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            if (Lab3D.mouseState == MouseState.DOWN && linkedObj.gmeObj.layer == LayerMask.NameToLayer("Desktop"))
            {
                continue;
            }
            labObj.mass += linkedObj.mass;
        }

        // Link positions are refreshed before Lab3D.UpdateLinkTos so it sees current points. They
        // are refreshed again after following and clamping, so they match the final transform.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

    }

    public void UpdateLinkByPropertys()
    {
        // Awake adds exactly one incoming link property, and this keeps it at BCenter's current
        // world position.
        labObj.linkByPropertys[0].position = linkByCenter.transform.position;
    }

    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty p in labObj.linkToPropertys)
        {
            p.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // Following links is skipped while this object is on the Desktop layer with the mouse
        // down.
        if(gmeObjMain.layer == LayerMask.NameToLayer("Desktop") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }
        foreach (Lab3D.LinkedTo link in labObj.linkedTos)
        {
            GameObject gmeTemp;

            //link
            if (link.linkType != "下压")
            {
                // For any link type other than the literal compared above, the rigidbody becomes
                // kinematic and the object snaps to the linked point plus the stored offset. For
                // example, point (1,0,2) with offset (0,0.01,0) places it at (1,0.01,2).
                GetComponent<Rigidbody>().isKinematic = true;
                Vector3 v;
                labObj.gmeObj.transform.position = v = link.linkByProperty.position + link.relativePosition;
                continue;
            }

            // For the compared link type, the object follows only when it is on the Desktop layer
            // or has exactly one link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("Desktop") && labObj.linkedTos.Count != 1)
            {
                continue;
            }

            if(Lab3D.FindLabObjectByGuid(link.guid) == null)
            {
                continue;
            }

            gmeTemp = Lab3D.FindLabObjectByGuid(link.guid).gmeObj;

            // Only z is copied from the linked object; x and y keep their current values.
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeTemp.transform.position.z);

        }
    }

}
