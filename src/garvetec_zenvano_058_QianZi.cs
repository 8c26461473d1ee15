/*
 * Lets a lab item be positioned on the desktop and, on touching a configured container, pick up a
 * spawned child object. Awake registers a LabObject with Lab3D carrying desktop bounds and a
 * one-entry menu. Start resolves the container's LabObjectChem and applies the stored transform.
 * Each frame, Update changes the lower height bound depending on whether a child is carried,
 * freezes physics while the item is dragged, and follows its links before clamping. The trigger
 * starts a one-second descent, a wait, a spawn under the item and a lift.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class garvetec_zenvano_058_QianZi : MonoBehaviour
{
    public GameObject gmeGuangKouPing;
    private LabObjectChem labGuangKouPing;
    public GameObject MeiTiaoPrefab;
    public bool isHaveMT;
    /// <summary>
    /// Child created from MeiTiaoPrefab; while it stays parented here, isHaveMT remains true.
    /// </summary>
    private GameObject meiTiao;

    private LabObject labObj;

    void Awake()
    {
        gameObject.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(36564) + Lab3D.ObjNameNO++;
        labObj = new LabObject();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        // ObjNameNO was post-incremented on the name line, so subtracting one reuses the same
        // number: with a counter of 5, the name ends in 5, the counter becomes 6, and showName
        // ends in 6 - 1 = 5.
        labObj.showName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(36590) + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";
        labObj.prefabName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(36600);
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
        // Keeps the item inset from the desktop edges by 0.08 on x and 0.04 on z. For example,
        // desktopMin.x = -1 gives a minimum x of -0.92.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.04f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.08f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.04f);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;
        Lab3D.AddTCBoxA(labObj, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(36676));
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        labObj.labMenu.iCount = 1;
        labObj.labMenu.strMenu = new string[1];
        labObj.labMenu.iMenuState = new int[1];
        labObj.labMenu.strMenu[0] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(20510);
        labObj.labMenu.iMenuState[0] = 0;
        labObj.settingDialogName = "";
        Lab3D.labObjs.Add(labObj);
    }
    void Start()
    {
        // If several entries share the object, the last one wins. The `as` cast leaves null when
        // that entry is not a LabObjectChem.
        foreach (LabObject labObject in Lab3D.labObjs)
        {
            if (labObject.gmeObj == gmeGuangKouPing)
            {
                labGuangKouPing = labObject as LabObjectChem;
            }
        }

        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        // Resets to identity before Rotate so the stored Euler angles are applied absolutely, not
        // added to the current rotation.
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();

        UpdateLinkToPropertys();

        // Runs one frame of logic at once so limits and links are set before the first rendered
        // frame.
        Update();
    }

    void Update()
    {
        if (isHaveMT)
        {
            // While a child hangs 0.07 below the item, the minimum height rises by the same 0.07
            // so the child is not pushed through the desktop.
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y + 0.07f, Lab3D.labScene.desktopMin.z + 0.04f);
            // Clears the flag once the child is destroyed or moved to another parent, which
            // restores the normal bound next frame.
            if (meiTiao == null || meiTiao.transform.parent != transform)
            {
                isHaveMT = false;
            }
        }
        else
        {
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.04f);
        }

        // While the item is on this layer with the mouse held, physics is paused and velocity
        // zeroed so the drag alone moves it.
        if (gameObject.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && Lab3D.mouseState == MouseState.DOWN)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            // Keeps only the vertical velocity when released, so the item falls or rests without
            // sliding sideways.
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        UpdateLinkByPropertys();

        UpdateLinkToPropertys();

        // Links are refreshed before following them and clamping. Link positions are then written
        // again so linked objects see the clamped position.
        Lab3D.UpdateLinkTos(labObj);

        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();

        UpdateLinkToPropertys();
    }

    public void UpdateLinkByPropertys()
    {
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
        // Link following is skipped while the item is being dragged.
        if (gameObject.layer == LayerMask.NameToLayer("Map_Items") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // Link types other than this one pin the item rigidly at the linked property's
            // position plus the stored offset, and make it kinematic so physics does not move it
            // away.
            if (linkedTo.linkType != vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(716))
            {
                Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
                if (rb != null)
                {
                    rb.isKinematic = true;
                }
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) || labObj.linkedTos.Count == 1)
            {
                GameObject gmeTemp = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeTemp.transform.position.z);
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Triggers only when the container has no linked-by entries and the item carries nothing
        // yet.
        if (other.gameObject == gmeGuangKouPing && labGuangKouPing.linkedBys.Count == 0 && !isHaveMT)
        {
            gameObject.transform.position = Lab3D.GetChildGameObjectByName(gmeGuangKouPing, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(20182)).transform.position;
            // Snaps to the container's named child, then sinks 0.06 over one second.
            iTween.MoveTo(gameObject, transform.position - new Vector3(0, 0.06f, 0), 1);
            StartCoroutine(waitForMeiTiao());
        }
    }

    IEnumerator waitForMeiTiao()
    {
        // The one-second wait matches the length of the descent.
        yield return new WaitForSeconds(1);
        meiTiao = Instantiate(MeiTiaoPrefab, transform.position + new Vector3(0, -0.07f, 0), Quaternion.identity);
        meiTiao.transform.SetParent(transform);
        isHaveMT = true;
        Lab3D.UpdatePlayerAndPlayerControl();
        // After the spawn, the item rises 0.15 over one second, carrying the parented child with
        // it.
        iTween.MoveTo(gameObject, transform.position + new Vector3(0, 0.15f, 0), 1);
    }
}
