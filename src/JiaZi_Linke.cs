/*
 * Registers the attached GameObject as a clip lab object in the shared Lab3D registry and keeps it
 * placed on whatever it is linked to. Awake builds the object's record, its position, velocity and
 * rotation limits, and a single "PN" link point, then adds it to Lab3D.labObjs. Start and each
 * Update copy the current transform position into every link-by and link-to property so that
 * Lab3D's link matching sees current coordinates. In Update, Lab3D refreshes the links before
 * UpdateTransFormForLink moves the object onto its partners, and position and velocity are clamped
 * after that move.
 */
using UnityEngine;

public class JiaZi_Linke : MonoBehaviour {

    private GameObject _Left;
    private GameObject _Right;
    private GameObject _hit;

    private GameObject gmeObjMain;//实验对象
    LabObjectChem labObj;
    #region Unity回调函数
    // 实验对象初始化
    void Awake () {
		// The link point accepts partners within 0.03 of this object on x and z and at the same
		// height (the y range is zero), with at most one link at a time.
		Lab3D.LinkByProperty linkByProp = new Lab3D.LinkByProperty ();
		linkByProp.linkType = "PN";
		linkByProp.rangeMin.z = -0.03f;
		linkByProp.rangeMax.z = 0.03f;
		linkByProp.rangeMin.y = 0f;
		linkByProp.rangeMax.y = 0f;
		linkByProp.rangeMin.x = -0.03f;
		linkByProp.rangeMax.x = 0.03f;
		linkByProp.linkNameSW = "ciaQiang";
		linkByProp.maxLinkCount = 1;

		gmeObjMain = this.gameObject;

		labObj = new LabObjectChem ();
		labObj.name = gmeObjMain.name;
		labObj.gmeObj = gmeObjMain;
		// The display name takes the running object number minus one, so an ObjNameNO of 5 gives
		// "GewuJia4".
		labObj.showName = "GewuJia" + (Lab3D.ObjNameNO - 1);
		labObj.type = "Clip";
		labObj.parentName = "";
		labObj.chemContainer.labObj = labObj;

		labObj.limitPXType = (int)LimitType.Vari;
		labObj.limitPYType = (int)LimitType.Vari;
		labObj.limitPZType = (int)LimitType.Vari;

		labObj.limitVXType = (int)LimitType.NoVari;
		labObj.limitVYType = (int)LimitType.Vari;
		labObj.limitVZType = (int)LimitType.NoVari;

		labObj.limitEXType = (int)LimitType.Undefine;
		labObj.limitEYType = (int)LimitType.NoVari;
		labObj.limitEZType = (int)LimitType.NoVari;

		labObj.limitMinEulerAngles = new Vector3 (0, 0, 0);

		labObj.limitMaxVelocity = new Vector3 (0, 0, 0);
		// Velocity may range only from -10 to 0 on y, so the object can fall but not rise; x and z
		// are marked as not variable.
		labObj.limitMinVelocity = new Vector3 (0, -10, 0);

		Lab3D.AddTCBoxA (labObj, "TopStructure");

		// The object is clamped to the desktop bounds, with the lower y limit set 0.0037 above the
		// desktop minimum.
		labObj.limitMinPosition = new Vector3 (Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.0037f, Lab3D.labScene.desktopMin.z);
		labObj.limitMaxPosition = new Vector3 (Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);

		labObj.linkByPropertys.Add (linkByProp);

		Lab3D.labObjs.Add (labObj);
	}

    //更新链接属性
    void Start()
    {
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }
    //更新链接属性
    void Update()
    {
        for (int ii = 0; ii < labObj.linkedBys.Count; ii++)
        {
            if (labObj.linkedBys[ii].linkType != "PN")
                continue;
            if (Lab3D.FindLabObjectByGuid(labObj.linkedBys[ii].linkByGuid) == null)
                continue;

            string strName = Lab3D.FindLabObjectByGuid(labObj.linkedBys[ii].linkByGuid).name;

            if (strName.StartsWith("Shui"))
            {
                continue;
            }
            if (strName.StartsWith("SYao"))
            {
                continue;
            }
        }

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        // Clamping can shift the object after the link move, so the link properties are refreshed
        // again to match its final position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }
    #endregion

    #region 方法

    //Lab3D以后可以调用该方法来重新链接属性
    public void UpdateLinkByPropertys()
    {
        foreach (Lab3D.LinkByProperty linkByProperty in labObj.linkByPropertys)
        {
            linkByProperty.position = labObj.gmeObj.transform.position;
        }

    }

    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // While the object is on the HandPick layer and the mouse is picking, links do not move
        // it.
        if (gmeObjMain.layer == LayerMask.NameToLayer("HandPick") && Lab3D.mouseState == MouseState.Pick)
        {
            return;
        }
        foreach (Lab3D.LinkedTo at in labObj.linkedTos)
        {
            // For a non-"PN" link, the body becomes kinematic and is placed at the partner's link
            // position plus the stored offset. For example, a partner at (1,0,2) with an offset of
            // (0,0.1,0) gives (1,0.1,2).
            if (at.linkType != "PN")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = at.linkByProperty.position + at.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("HandPick") || labObj.linkedTos.Count == 1)
            {
                // For a "PN" link, this runs only when the object is held or has exactly one link.
                // It copies only z from the partner and keeps x and y.
                if (Lab3D.FindLabObjectByGuid(at.guid) == null)
                {
                    continue;
                }
                GameObject gmeobj1=Lab3D.FindLabObjectByGuid(at.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeobj1.transform.position.z);
            }
        }



    }

    #endregion
}
