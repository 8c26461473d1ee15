/*
 * Drives one piece of lab equipment in two roles, chosen each frame by comparing the object's name
 * with two fixed strings: a loose piece (the 81960 role) that can be dropped into the test tube
 * gmeShiGuan, or a holder (the 19758 role) that picks up such a piece from the container
 * gmeGuanKouPin. Awake registers the object with Lab3D and sets up the shared hint text. Start
 * resolves child objects and the Lab3D records of the tube and container. Update and the trigger
 * callbacks then advance the step counter _NZstate, adjust positions, colliders and chemical
 * amounts, and finally refresh the Lab3D link data.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using vJiGl01UUJfXfNWas3;

public partial class garvetec_chu_008_YP : MonoBehaviour
{
    /// <summary>
    /// Scene references that are read without null checks in Start, Update and the trigger
    /// callbacks, so they must be set before Start runs.
    /// </summary>
    public GameObject gmeShiGuan;
    public GameObject gmeGuanKouPin;
    public GameObject gmePinGai;
    /// <summary>
    /// Lab3D records whose gmeObj is gmeGuanKouPin or gmeShiGuan, found in Start; their linkedBys
    /// and chemContainer drive most of the conditions below.
    /// </summary>
    LabObjectChem LabGuanKouPin;
    LabObjectChem LabShiGuan;
    GameObject GT;
    GameObject CaCO3_yp;
    GameObject Shiguan_LieWen;

    GameObject TishiText;
    string type = "";

    GameObject P1;
    GameObject P2;
    GameObject NZyp;
    /// <summary>
    /// Step counter set in this file: 1 when the holder touches the object named by 82092 while the
    /// container is unlinked, 2 once a piece has been cloned into the holder, 3 when a piece in the
    /// 81960 role has been placed at GT while at 2.
    /// </summary>
    int _NZstate = 0;
    GameObject nz_yp;
    bool _IsCaCO3 = false;
    /// <summary>
    /// Rewritten as a side effect of every JudgeDistanceFor_Yp call, so its value always belongs to
    /// the last position passed there.
    /// </summary>
    float distance;//记录碳酸钙的极限距离
    /// <summary>
    /// Latch for the drop-onto-container tween: it goes false when the tween starts and true again
    /// only after a frame without a layer-8 mouse drag, so one drag can start at most one tween.
    /// </summary>
    bool isMove;
    GameObject gmeObjMain;
    LabObjectChem labObj;
    bool _NZCanBeRotate;
    Vector3 Yp_rotate;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Awake()
    {
        // This component's own object; the rename below gives it a unique name.
        gmeObjMain = base.gameObject;
        // Builds the Lab3D record for this object from its current transform; Start later searches
        // Lab3D.labObjs for the tube and container records, so each object must have registered
        // there first.
        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.parentName = "";
        labObj.prefabName = "";
        labObj.type = DyyVDbaRvM1YfIq9il.KX0HrYNeb(19758);
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.mass = 0.0f;
        labObj.limitPXType = 0;
        labObj.limitPYType = 0;
        labObj.limitPZType = 0;
        labObj.limitEXType = 0;
        labObj.limitEYType = 0;
        labObj.limitEZType = 0;
        Lab3D.AddTCBoxA(labObj, DyyVDbaRvM1YfIq9il.KX0HrYNeb(19758));
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        // The menu has two slots but only slot 0 is filled; Update toggles its state between 2 and
        // -1 depending on whether the holder holds a piece.
        labObj.labMenu.iCount = 2;
        labObj.labMenu.strMenu = new string[2];
        labObj.labMenu.iMenuState = new int[2];
        labObj.labMenu.strMenu[0] = DyyVDbaRvM1YfIq9il.KX0HrYNeb(23512);
        labObj.labMenu.iMenuState[0] = 2;
        Lab3D.labObjs.Add(labObj);

        // In the 81960 role the hint object is looked up by name; if that fails, or in any other
        // role, a fresh one is built below, so TishiText is never left null after Awake.
        if (gameObject.name == DyyVDbaRvM1YfIq9il.KX0HrYNeb(81960))
        {
            type = DyyVDbaRvM1YfIq9il.KX0HrYNeb(81960);
            TishiText = GameObject.Find(DyyVDbaRvM1YfIq9il.KX0HrYNeb(31608));
        }
        else if (gameObject.name == DyyVDbaRvM1YfIq9il.KX0HrYNeb(81968))
        {
            type = DyyVDbaRvM1YfIq9il.KX0HrYNeb(19758);
        }

        if (TishiText == null)
        {
            // The new hint is placed under the object found by name, pinned at anchored position
            // (0, 25.4) with local z set to 0, and starts hidden with one child switched off.
            TishiText = Instantiate(Resources.Load(DyyVDbaRvM1YfIq9il.KX0HrYNeb(31726)), new Vector3(0, 25.4f, 0), Quaternion.identity) as GameObject;
            TishiText.transform.parent = GameObject.Find(DyyVDbaRvM1YfIq9il.KX0HrYNeb(296)).transform;
            TishiText.GetComponent<RectTransform>().anchoredPosition = new Vector3(0f, 25.4f, 0);
            TishiText.transform.localPosition = new Vector3(TishiText.transform.localPosition.x, TishiText.transform.localPosition.y, 0);
            Lab3D.GetChildGameObjectByName(TishiText, DyyVDbaRvM1YfIq9il.KX0HrYNeb(17332)).SetActive(false);
            TishiText.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            TishiText.SetActive(false);
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Start()
    {
        Shiguan_LieWen = Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, DyyVDbaRvM1YfIq9il.KX0HrYNeb(81984));
        GT = Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, DyyVDbaRvM1YfIq9il.KX0HrYNeb(82016));
        CaCO3_yp = Lab3D.GetChildGameObjectStartsWith(gmeGuanKouPin, DyyVDbaRvM1YfIq9il.KX0HrYNeb(82028));
        // Only the holder role resets its own rotation and sets P1 and P2 to the 272-degree pose,
        // the same pose Update applies while the holder is empty.
        if (type == DyyVDbaRvM1YfIq9il.KX0HrYNeb(19758))
        {
            base.gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            P1 = Lab3D.GetChildGameObjectStartsWith(base.gameObject, DyyVDbaRvM1YfIq9il.KX0HrYNeb(54868));
            P2 = Lab3D.GetChildGameObjectStartsWith(base.gameObject, DyyVDbaRvM1YfIq9il.KX0HrYNeb(82046));
            NZyp = Lab3D.GetChildGameObjectStartsWith(base.gameObject, DyyVDbaRvM1YfIq9il.KX0HrYNeb(82062));
            P1.transform.localEulerAngles = new Vector3(272f, 90f, 270f);
            P1.transform.localPosition = new Vector3(0f, -0.000498288f, 0f);
            P2.transform.localEulerAngles = new Vector3(272f, 270f, 270f);
        }
        // If several records share the same gmeObj, the last one in the list is the one kept.
        foreach (LabObject tc in Lab3D.labObjs)
        {
            if (tc.gmeObj == gmeGuanKouPin)
            {
                LabGuanKouPin = tc as LabObjectChem;
            }
            if (tc.gmeObj == gmeShiGuan)
            {
                LabShiGuan = tc as LabObjectChem;
            }
        }
        distance = 0f;
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        // Running Update here applies the role logic and link refresh once before the first
        // rendered frame.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Update()
    {
        // The role is derived from the name again on every frame, so renaming the object switches
        // its behaviour; a name matching neither string keeps the previous role.
        if (gameObject.name == DyyVDbaRvM1YfIq9il.KX0HrYNeb(81960))
        {
            type = DyyVDbaRvM1YfIq9il.KX0HrYNeb(81960);
        }
        else if (gameObject.name == DyyVDbaRvM1YfIq9il.KX0HrYNeb(81968))
        {
            type = DyyVDbaRvM1YfIq9il.KX0HrYNeb(19758);
        }

        if (type == DyyVDbaRvM1YfIq9il.KX0HrYNeb(81960))
        {
            // A piece already parented to the tube, at or below the tube's origin and within 0.03
            // of it on x, is snapped onto GT and frozen as a kinematic trigger.
            if (base.transform.parent == gmeShiGuan.transform
                && base.transform.position.y <= gmeShiGuan.transform.position.y
                && Mathf.Abs(base.transform.position.x - gmeShiGuan.transform.position.x) <= 0.03f)
            {
                base.transform.position = GT.transform.position;
                GetComponent<BoxCollider>().isTrigger = true;
                base.GetComponent<Rigidbody>().useGravity = false;
                base.GetComponent<Rigidbody>().isKinematic = true;
                if (_NZstate == 2)
                {
                    _NZstate = 3;
                }
            }
            // Reached in the same frame as the snap above, so the piece is consumed right away:
            // 0.01 of symbol 81934 is added to the tube's container and the object is moved aside
            // and removed from Lab3D.
            if (base.transform.position == GT.transform.position)
            {
                LabShiGuan.chemContainer.AddYP(DyyVDbaRvM1YfIq9il.KX0HrYNeb(81934), 0.01f);
                // The exact z == 0 test only passes when the tube is upright; then the mesh of
                // child Shiguan_LieWen is shown, the mesh of the 51312 child is hidden and the
                // hint is shown.
                if (gmeShiGuan.transform.localEulerAngles.z == 0)
                {
                    Shiguan_LieWen.GetComponent<MeshRenderer>().enabled = true;
                    Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, DyyVDbaRvM1YfIq9il.KX0HrYNeb(51312)).gameObject.GetComponent<MeshRenderer>().enabled = false;
                    TishiText.SetActive(true);
                    Debug.Log(DyyVDbaRvM1YfIq9il.KX0HrYNeb(82070));
                }
                base.gameObject.transform.localPosition = new Vector3(100f, 0f, 0f);
                Lab3D.DeleteLabObject(gameObject.name);
            }
        }

        if (type == DyyVDbaRvM1YfIq9il.KX0HrYNeb(19758))
        {
            // The holder counts as loaded only while NZyp has a direct child with the 81960 name;
            // both branches below are chosen by that lookup.
            if (NZyp.transform.Find(DyyVDbaRvM1YfIq9il.KX0HrYNeb(81960)) == null)
            {
                // With step 1 reached and nothing linked to the container, a copy of CaCO3_yp is
                // made under NZyp and renamed, which switches the holder to loaded from the next
                // check on.
                if (_NZstate == 1 && LabGuanKouPin.linkedBys.Count == 0)
                {
                    nz_yp = Instantiate(CaCO3_yp, NZyp.transform.position, new Quaternion(UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360)));
                    nz_yp.SetActive(true);
                    nz_yp.name = DyyVDbaRvM1YfIq9il.KX0HrYNeb(81960);
                    nz_yp.transform.parent = NZyp.transform;
                    Yp_rotate = nz_yp.transform.localEulerAngles;
                    // Every entry in the container whose symbol matches 81934 loses 0.005 mol, and
                    // the container is recalculated after each change.
                    for (int i = 0; i < LabGuanKouPin.chemContainer.yp.Count; i++)
                    {
                        if (LabGuanKouPin.chemContainer.yp[i].symbol == DyyVDbaRvM1YfIq9il.KX0HrYNeb(81934))
                        {
                            LabGuanKouPin.chemContainer.yp_mol[i] -= 0.005f;
                            LabRongQi.UpdateChemContainer(LabGuanKouPin.chemContainer, 0.0f);
                        }
                    }
                    _NZstate = 2;
                }
                // Menu slot 0 is enabled (state 2) while empty and disabled (state -1) while
                // loaded; each branch only flips the other state, so other values are left alone.
                if (labObj.labMenu.iMenuState[0] == -1)
                {
                    labObj.labMenu.iMenuState[0] = 2;
                }
                P1.transform.localEulerAngles = new Vector3(272f, 90f, 270f);
                P1.transform.localPosition = new Vector3(0f, -0.000498288f, 0f);
                P2.transform.localEulerAngles = new Vector3(272f, 270f, 270f);
            }
            else
            {
                if (labObj.labMenu.iMenuState[0] == 2)
                {
                    labObj.labMenu.iMenuState[0] = -1;
                }
                P1.transform.localEulerAngles = new Vector3(271f, 90f, 270f);
                P1.transform.localPosition = new Vector3(0f, -0.0002f, 0f);
                P2.transform.localEulerAngles = new Vector3(271f, 270f, 270f);
            }

            if (NZyp.transform.Find(DyyVDbaRvM1YfIq9il.KX0HrYNeb(81960)) == null)
            {
                gmeGuanKouPin.GetComponent<CapsuleCollider>().enabled = true;
                gmeGuanKouPin.GetComponent<SphereCollider>().enabled = true;
                // Layer 8 with the mouse held down means this object is being dragged; any other
                // frame re-arms isMove.
                if (base.gameObject.layer != 8 || Lab3D.mouseState != MouseState.DOWN)
                {
                    isMove = true;
                }
                else
                {
                    base.transform.localEulerAngles = new Vector3(0f, 0f, 270f);
                    // Example: container at x 0.5, y 0; holder at (0.52, 0.17) gives |0.02| <=
                    // 0.05 and |0.15 - 0.17| = 0.02 < 0.05, so it snaps to (0.5, 0.16, 0) and
                    // moves down to y 0.06 over one second.
                    if (Mathf.Abs(base.gameObject.transform.position.x - gmeGuanKouPin.transform.position.x) <= 0.05f
                        && Mathf.Abs(gmeGuanKouPin.transform.position.y + 0.15f - base.gameObject.transform.position.y) < 0.05f
                        && isMove)
                    {
                        base.gameObject.transform.position = new Vector3(gmeGuanKouPin.transform.position.x, 0.16f, 0f);
                        isMove = false;
                        // Leaving layer 8 takes the object out of the drag branch, so the check
                        // above does not fire again during the tween.
                        base.gameObject.layer = 0;
                        DG.Tweening.ShortcutExtensions.DOMove(base.gameObject.transform, new Vector3(gmeGuanKouPin.transform.position.x, 0.06f, 0), 1).OnComplete(OnComplete);
                    }
                }
            }
            else
            {
                // While loaded, the container's capsule and sphere colliders are switched off;
                // they come back as soon as the holder is empty.
                gmeGuanKouPin.GetComponent<CapsuleCollider>().enabled = false;
                gmeGuanKouPin.GetComponent<SphereCollider>().enabled = false;
                // The holder is turned to z 180 only once it is at least 0.12 from the container
                // and the rotate flag from OnTriggerEnter is still set.
                if (Vector3.Distance(NZyp.transform.position, gmeGuanKouPin.transform.position) >= 0.12f && _NZCanBeRotate)
                {
                    base.transform.localEulerAngles = new Vector3(0f, 0f, 180f);
                }
            }

            // Floor clamp: while the holder is at z 270 its y is held at 0.05605631 or above.
            if (base.transform.localEulerAngles == new Vector3(0f, 0f, 270f) && base.transform.position.y < 0.05605631f)
            {
                base.transform.position = new Vector3(base.transform.position.x, 0.05605631f, base.transform.position.z);
            }
        }

        // Link data is refreshed before Lab3D.UpdateLinkTos, the transform is then moved to follow
        // its links and clamped, and refreshed again so other objects read the final position of
        // this frame.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        // Copies this object's current world position into each of its link-to records.
        foreach (Lab3D.LinkToProperty it in labObj.linkToPropertys)
        {
            it.position = labObj.gmeObj.transform.position;
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        // Skipped while this object is on the named layer and the mouse is down, so link targets
        // do not pull it away from the cursor.
        if (gmeObjMain.layer == LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }
        foreach (Lab3D.LinkedTo iterator in labObj.linkedTos)
        {
            // Links of any type other than 716 place the object at the linked property's position
            // plus the stored offset, overwriting earlier links in the list; a 716 link only
            // matches the linked object's z, and only on the named layer or when it is the sole
            // link.
            if (iterator.linkType != DyyVDbaRvM1YfIq9il.KX0HrYNeb(716))
            {
                labObj.gmeObj.transform.position = iterator.linkByProperty.position + iterator.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) || labObj.linkedTos.Count == 1)
            {
                GameObject gmeLabByLink = Lab3D.FindLabObjectByGuid(iterator.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLabByLink.transform.position.z);
            }
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void OnComplete()
    {
        // Second half of the tween started in Update: after the one-second move down to y 0.06 the
        // holder goes back up to y 0.16 above the container's current x.
        float x = (gmeGuanKouPin.transform.position.x);
        DG.Tweening.ShortcutExtensions.DOMove(base.gameObject.transform, new Vector3(x, 0.16f, 0), 1);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void OnTriggerEnter(Collider other)
    {
        // Only the holder role reacts to entering triggers.
        if (type != DyyVDbaRvM1YfIq9il.KX0HrYNeb(19758))
        {
            return;
        }

        if (other.name == gmeGuanKouPin.name)
        {
            // Entering the container while it is unlinked and the holder empty allows the z 180
            // turn in Update once the holder is moved 0.12 away.
            if (LabGuanKouPin.linkedBys.Count == 0 && NZyp.transform.Find(DyyVDbaRvM1YfIq9il.KX0HrYNeb(81960)) == null)
            {
                _NZCanBeRotate = true;
            }
        }
        else if (other.name == DyyVDbaRvM1YfIq9il.KX0HrYNeb(82092))
        {
            // Touching the object named by 82092 sets the 271-degree P1/P2 pose and, with the
            // container unlinked, sets step 1 so that the next Update clones a piece into the
            // holder.
            P1.transform.localEulerAngles = new Vector3(271f, 90f, 270f);
            P1.transform.localPosition = new Vector3(0f, -0.0002f, 0f);
            P2.transform.localEulerAngles = new Vector3(271f, 270f, 270f);
            if (LabGuanKouPin.linkedBys.Count == 0)
            {
                _NZstate = 1;
            }
        }
        else if (other.name == gmeShiGuan.name)
        {
            if (NZyp.transform.Find(DyyVDbaRvM1YfIq9il.KX0HrYNeb(81960)) != null)
            {
                // A loaded holder entering an upright tube only shows a two-argument message from
                // the language table; in a tilted tube it disables the z 180 turn and takes the
                // tube's local angles minus 90 on z, so tube z 45 gives holder z -45.
                if (gmeShiGuan.transform.eulerAngles.z == 0)
                {
                    TishiText.GetComponent<_Message_S>().ShowMessage(Lab3D.languagesDic[DyyVDbaRvM1YfIq9il.KX0HrYNeb(58458)], 0, 2);
                }
                else
                {
                    _NZCanBeRotate = false;
                    base.transform.localEulerAngles = gmeShiGuan.transform.localEulerAngles - new Vector3(0f, 0f, 90f);
                }
            }
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void OnTriggerExit(Collider other)
    {
        if (type == DyyVDbaRvM1YfIq9il.KX0HrYNeb(19758))
        {
            if (other.name == gmeShiGuan.name)
            {
                // Leaving the tube with an empty holder resets the holder to zero rotation.
                if (NZyp.transform.Find(DyyVDbaRvM1YfIq9il.KX0HrYNeb(81960)) == null)
                {
                    base.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                }
            }
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void OnTriggerStay(Collider other)
    {
        if (type == DyyVDbaRvM1YfIq9il.KX0HrYNeb(81960) && other.name == gmeShiGuan.name)
        {
            // JudgeDistanceFor_Yp runs before distance is read on the right, so the test compares
            // |v|·sin(a) with 0.14·sin(a) and passes when the piece is closer than 0.14 to the
            // tube origin at a non-zero angle.
            if (Lab3D.mouseState == MouseState.UP && base.transform.parent != gmeShiGuan && JudgeDistanceFor_Yp(base.transform.position) < distance)
            {
                GetComponent<BoxCollider>().isTrigger = false;
                GetComponent<Rigidbody>().useGravity = true;
                // The released piece is parented to the tube only while Shiguan_LieWen's mesh is
                // hidden and the 51312 child's mesh is shown; otherwise it is frozen again as a
                // kinematic trigger.
                if (!Shiguan_LieWen.GetComponent<MeshRenderer>().enabled
                    && Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, DyyVDbaRvM1YfIq9il.KX0HrYNeb(51312)).gameObject.GetComponent<MeshRenderer>().enabled)
                {
                    base.transform.SetParent(gmeShiGuan.transform);
                }
                else
                {
                    GetComponent<BoxCollider>().isTrigger = true;
                    GetComponent<Rigidbody>().useGravity = false;
                    GetComponent<Rigidbody>().isKinematic = true;
                }
            }
            // Close to the tube's x (0.01) and below the tube's origin, the piece is moved onto
            // GT, which Update then treats as placed.
            if (Mathf.Abs(base.transform.position.x - gmeShiGuan.transform.position.x) <= 0.01f
                && base.transform.position.y < gmeShiGuan.transform.position.y)
            {
                base.transform.position = GT.transform.position;
            }
            // The trigger is turned back on near the tube origin along y for an upright tube and
            // along x for a tilted one.
            if (gmeShiGuan.transform.localEulerAngles.z == 0)
            {
                if (Mathf.Abs(base.transform.position.y - gmeShiGuan.transform.position.y) <= 0.01f)
                {
                    GetComponent<BoxCollider>().isTrigger = true;
                }
            }
            else if (Mathf.Abs(base.transform.position.x - gmeShiGuan.transform.position.x) <= 0.01f)
            {
                GetComponent<BoxCollider>().isTrigger = true;
            }
        }

        if (type == DyyVDbaRvM1YfIq9il.KX0HrYNeb(19758) && other.name == gmeGuanKouPin.name)
        {
            // While the container is linked, a holder touching it below y 0.1231 is lifted to
            // 0.1232.
            if (LabGuanKouPin.linkedBys.Count != 0 && base.transform.position.y < 0.1231f)
            {
                base.transform.position = new Vector3(base.transform.position.x, 0.1232f, base.transform.position.z);
            }
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    float Juli(Vector3 start, Vector3 end)
    {
        var temp = start - end;
        return Mathf.Sqrt(Mathf.Pow(temp.x, 2) + Mathf.Pow(temp.y, 2) + Mathf.Pow(temp.z, 2));
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    float JudgeDistanceFor_Yp(Vector3 yp)//与试管的中心距离
    {
        Vector3 vectorTop;
        Vector3 vectorYp;
        float _jijiao;
        // Angle a is measured at the tube origin between the direction to GT and the direction to
        // yp; the result is the distance from yp to the line through the tube origin and GT.
        // Example: |v| 0.1 and a 30 degrees give 0.05, with distance set to 0.07.
        vectorTop = GT.transform.position - gmeShiGuan.transform.position;
        vectorYp = yp - gmeShiGuan.transform.position;
        _jijiao = Vector3.Angle(vectorYp.normalized, vectorTop.normalized);
        distance = 0.14f * Mathf.Sin(_jijiao * Mathf.PI / 180);
        vectorYp = yp - gmeShiGuan.transform.position;
        return Mathf.Abs(vectorYp.magnitude * Mathf.Sin(_jijiao * Mathf.PI / 180));
    }
}
