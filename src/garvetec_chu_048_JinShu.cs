/*
 * Controls a metal sample that registers itself with Lab3D as a lab object and can lay a scratch
 * mark on another sample under it while the mouse is down and it is on the Object layer. Awake
 * picks the sample kind from the object name and sets desktop limits, Start finds the ray origin,
 * and Update casts down from it each frame to decide whether the sample beneath may be scratched.
 * The state field drives the scratch: OnTriggerEnter moves it from 0 to 1, Update creates the mark
 * and moves to 2, then stretches the mark's ends, and OnTriggerExit returns it to 0. Each frame
 * ends by syncing linked-object positions.
 */
using UnityEngine;

public partial class garvetec_chu_048_JinShu : MonoBehaviour
{
    private GameObject gmeObjMain;

    private LabObjectChem labObj;
    
    /// <summary>
    /// Set in Awake from the name prefix; it stays null for any other name, so Update then never
    /// changes _CanBeHuaheng.
    /// </summary>
    private string mlType;

    /// <summary>
    /// The mark being drawn; set to null when a scratch ends, which leaves the mark parented to the
    /// block but no longer stretched.
    /// </summary>
    public GameObject gmehh;

    /// <summary>
    /// Child whose name starts with "Dot_"; the downward ray starts here, so Update needs Start to
    /// have run first.
    /// </summary>
    private GameObject Dot;
    
    private GameObject gmehit;
    
    /// <summary>
    /// Hit x from the previous frame; 0 means no reading yet, so the first frame of a mark gives no
    /// offset.
    /// </summary>
    private float _Oldx;

    /// <summary>
    /// Change in hit x since the last frame: previous 0.10 and current 0.12 give +0.02, which
    /// counts as moving right.
    /// </summary>
    private float _Offset;

    /// <summary>
    /// Hit point where the current mark began; neither end may move across its x.
    /// </summary>
    private Vector3 StartDot;

    /// <summary>
    /// Last accepted position of end 1, used to pin it back while the hit moves left.
    /// </summary>
    private Vector3 EndDot1;

    private Vector3 EndDot2;

    /// <summary>
    /// Result of the last ray hit; when the ray misses, the previous value is kept.
    /// </summary>
    private bool _CanBeHuaheng;

    /// <summary>
    /// 0 idle, 1 contact made and mark due, 2 mark being stretched, 3 reset.
    /// </summary>
    private int state = 0;
    
    void Awake()
    {
        gmeObjMain = gameObject;

        if (gmeObjMain.name.StartsWith("garvetec_chu_048_yin"))
        {
            mlType = "金属银";
        }
        else if (gmeObjMain.name.StartsWith("garvetec_chu_048_ding"))
        {
            mlType = "金属锭";
        }
        else if (gmeObjMain.name.StartsWith("garvetec_chu_048_gai"))
        {
            mlType = "金属盖";
        }
        else if (gmeObjMain.name.StartsWith("garvetec_chu_048_hjj"))
        {
            mlType = "黑金锭";
        }

        labObj =new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        // Uses the counter minus one as the display number, so Lab3D.ObjNameNO is expected to have
        // already counted this object.
        labObj.showName = "LabObj_" + (Lab3D.ObjNameNO-1);
        labObj.parentName = "";
        labObj.chemContainer.labObj = labObj;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        // Resting pose; Update restores this angle whenever the sample is not held.
        labObj.limitMinEulerAngles = new Vector3(-90, 0, 0);
        labObj.limitVXType = 1;
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;
        // Limits fall speed on y to between -10 and 0 while x and z stay at 0.
        labObj.limitMinVelocity = new Vector3(0, -10, 0);
        labObj.limitMaxVelocity = new Vector3(0, 0, 0);
        Lab3D.AddTCBoxA(labObj,"1,2,3_4,5");
        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        Dot = Lab3D.GetChildGameObjectStartsWith(gameObject, "Dot_");
    }

    void Update()
    {
        // Held pose: the sample tilts so its z angle is 148, lifted at least 0.14 above the
        // desktop, moving without gravity and with a trigger collider so it passes over other
        // samples and fires trigger events.
        if (Lab3D.mouseState == MouseState.DOWN && gameObject.layer == LayerMask.NameToLayer("Object"))
        {
            labObj.limitMinEulerAngles = new Vector3(0, 180, 148);
            if (labObj.limitMinPosition.y < 0.14f)
            {
                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.14f, Lab3D.labScene.desktopMin.z);
            }
            gameObject.GetComponent<Rigidbody>().isKinematic = false;
            gameObject.GetComponent<Rigidbody>().useGravity = false;
            gameObject.GetComponent<BoxCollider>().isTrigger = true;

            RaycastHit hit;
            if (Physics.Raycast(new Ray(Dot.transform.position, Vector3.down), out hit, 0.5f))
            {
                // Which kinds each sample may scratch: the one named "金属银" scratches ding, gai and
                // hjj; "金属锭" only gai; "金属盖" none; "黑金锭" ding and gai.
                if (mlType == "金属银")
                {
                    if (hit.transform.name.StartsWith("garvetec_chu_048_ding") || hit.transform.name.StartsWith("garvetec_chu_048_gai") ||
                        hit.transform.name.StartsWith("garvetec_chu_048_hjj"))
                    {
                        _CanBeHuaheng = true;
                    }
                    else
                    {
                        _CanBeHuaheng = false;
                    }
                }
                else if (mlType == "金属锭")
                {
                    if (hit.transform.name.StartsWith("garvetec_chu_048_gai"))
                    {
                        _CanBeHuaheng = true;
                    }
                    else
                    {
                        _CanBeHuaheng = false;
                    }
                }
                else if (mlType == "金属盖")
                {
                    _CanBeHuaheng = false;
                }
                else if (mlType == "黑金锭")
                {
                    if (hit.transform.name.StartsWith("garvetec_chu_048_ding") || hit.transform.name.StartsWith("garvetec_chu_048_gai"))
                    {
                        _CanBeHuaheng = true;
                    }
                    else
                    {
                        _CanBeHuaheng = false;
                    }
                }
            }

            // A scratch needs a permitted target, an actual hit and a tilt within 1 degree of 148,
            // so a sample not yet fully rotated draws nothing.
            if (_CanBeHuaheng && hit.transform != null && Mathf.Abs(gameObject.transform.localEulerAngles.z - 148) < 1)
            {
                if (hit.transform.gameObject != null)
                {
                    gmehit = hit.transform.gameObject;
                }

                if (state == 1)
                {
                    // Resets the motion tracking so the new mark's first frame gives no stale
                    // offset.
                    StartDot = hit.point;
                    _Oldx = 0;
                    _Offset = 0;
                    GameObject hengPrefab = Lab3D.GetChildGameObjectStartsWith(hit.transform.gameObject, "garvetec_chu_048_water");
                    // The mark comes from a "garvetec_chu_048_water" child of the struck block and is
                    // parented to it, so it stays on the block when that block is moved.
                    gmehh = Instantiate(hengPrefab, new Vector3(hit.point.x, 0.0055f, hit.point.z), new Quaternion(0, 0, 0, 0));
                    gmehh.transform.SetParent(hit.transform);
                    // Puts end 2 on the start point so it divides hits into the right and left
                    // sides of the mark.
                    Lab3D.GetChildGameObjectStartsWith(gmehh, "garvetec_chu_048_2").transform.position = new Vector3(hit.point.x, 0.0026f, hit.point.z);
                    // Only a created mark advances to stretching; if creation fails the state
                    // stays 1 and the next frame tries again.
                    if (gmehh != null)
                    {
                        state = 2;
                    }
                }
                else if (state == 2)
                {
                    if (gmehh != null)
                    {
                        GameObject GameObject1 = Lab3D.GetChildGameObjectStartsWith(gmehh, "garvetec_chu_048_1");
                        GameObject GameObject2 = Lab3D.GetChildGameObjectStartsWith(gmehh, "garvetec_chu_048_2");
                        if (GameObject1 != null)
                        {
                            float curX = hit.point.x;
                            if (_Oldx != 0)
                            {
                                _Offset = curX - _Oldx;
                            }
                            _Oldx = curX;

                            // End "garvetec_chu_048_2" sits at the start point when the mark is
                            // created, so hits at or right of it extend end 1 and hits left of it
                            // extend end 2, letting the scratch grow both ways.
                            if (hit.point.x >= GameObject2.transform.position.x)
                            {
                                // Moving right with the hit past the start, end 2 and end 1 pushes
                                // end 1 out to the hit; for a start at 0.10 and a hit at 0.13, end
                                // 1 goes to 0.13.
                                if (_Offset > 0)
                                {
                                    if (hit.point.x > StartDot.x && hit.point.x > GameObject2.transform.position.x &&
                                        hit.point.x >= GameObject1.transform.position.x)
                                    {
                                        GameObject1.transform.position = hit.point;
                                        EndDot1 = GameObject1.transform.position;
                                    }
                                }
                                else if (hit.point.x > StartDot.x && hit.point.x > GameObject2.transform.position.x)
                                {
                                    // Moving back left keeps end 1 at its farthest point, so the
                                    // mark never shrinks.
                                    GameObject1.transform.position = EndDot1;
                                }
                            }
                            else
                            {
                                // Mirror of the right side: moving right pins end 2 at its
                                // farthest point, while moving left past the start and end 1
                                // extends end 2 to the hit.
                                if (_Offset > 0)
                                {
                                    if (hit.point.x < StartDot.x && hit.point.x < GameObject1.transform.position.x)
                                    {
                                        GameObject2.transform.position = EndDot2;
                                    }
                                }
                                else if (hit.point.x < StartDot.x && hit.point.x < GameObject1.transform.position.x)
                                {
                                    GameObject2.transform.position = hit.point;
                                    EndDot2 = GameObject2.transform.position;
                                }
                            }
                        }
                    }
                }
                else if (state == 3)
                {
                    // Drops the mark and returns to idle.
                    gmehh = null;
                    state = 0;
                }
            }
        }
        else
        {
            // Released or off the Object layer: the sample returns to its resting angle and
            // desktop floor, with gravity on and a solid collider.
            labObj.limitMinEulerAngles = new Vector3(-90, 0, 0);
            transform.localEulerAngles = new Vector3(-90, 0, 0);
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
            gameObject.GetComponent<Rigidbody>().isKinematic = false;
            gameObject.GetComponent<Rigidbody>().useGravity = true;
            gameObject.GetComponent<BoxCollider>().isTrigger = false;
        }

        // Once the sample reaches the desktop it is frozen kinematic and snapped to desktop height
        // so it cannot fall through.
        if (gameObject.transform.position.y <= Lab3D.labScene.desktopMin.y)
        {
            gameObject.GetComponent<Rigidbody>().useGravity = false;
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, Lab3D.labScene.desktopMin.y, gameObject.transform.position.z);
        }

        // Link syncing runs last so it uses this frame's final position.
        Lab3D.UpdateLinkTos(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        UpdateTransFormForLink();
    }

    /// <summary>
    /// Contact with anything other than itself or a TransparentFX object starts a scratch, but only
    /// when idle and when the last ray allowed it.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == gameObject) return;
        if (other.transform.gameObject.layer != LayerMask.NameToLayer("TransparentFX"))
        {
            if (_CanBeHuaheng && state == 0)
            {
                state = 1;
            }
        }
        if (other.gameObject.name.StartsWith("garvetec_chu_048_yin") || other.gameObject.name.StartsWith("garvetec_chu_048_ding") ||
            other.gameObject.name.StartsWith("garvetec_chu_048_gai") || other.gameObject.name.StartsWith("garvetec_chu_048_hjj"))
        {
            // Raises the floor above another sample: with the desktop at y 0 and that sample at y
            // 0.02, the floor becomes 0.162.
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y + 0.142f + other.gameObject.transform.position.y, Lab3D.labScene.desktopMin.z + 0f);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.transform.gameObject.layer != LayerMask.NameToLayer("TransparentFX"))
        {
            // Leaving contact while stretching ends this mark, so the next contact begins a new
            // one instead of extending it.
            if (gmehh != null && state == 2)
            {
                gmehh = null;
                state = 0;
            }
        }

        if (other.gameObject.name.StartsWith("garvetec_chu_048_yin") || other.gameObject.name.StartsWith("garvetec_chu_048_ding") ||
            other.gameObject.name.StartsWith("garvetec_chu_048_gai") || other.gameObject.name.StartsWith("garvetec_chu_048_hjj"))
        {
            // Leaving a sample resets the floor to 0.142 above the desktop, not to the desktop
            // itself.
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y + 0.142f, Lab3D.labScene.desktopMin.z + 0f);
        }
    }

    /// <summary>
    /// Copies this object's position into each property that linked objects read.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        foreach (Lab3D.LinkByProperty lbp in labObj.linkByPropertys)
        {
            //修改联动物位置
            lbp.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
        {
            //修改联动物位置
            ltp.position = labObj.gmeObj.transform.position;
        }
    }

    /// <summary>
    /// While held the sample moves freely; otherwise it follows what it is linked to. Links of any
    /// type other than "WP-TC-Box-A" make it kinematic and place it at the linked position plus the
    /// stored offset.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (gmeObjMain.layer == LayerMask.NameToLayer("Object") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }
            
        foreach (Lab3D.LinkedTo lt in labObj.linkedTos)
        {
            if (lt.linkType != "WP-TC-Box-A")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                //修改联动物位置
                labObj.gmeObj.transform.position = lt.linkByProperty.position + lt.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("Object") || labObj.linkedTos.Count == 1)
            {
                // A "WP-TC-Box-A" link only matches z to the linked object, and only when on the
                // Object layer or when this is the sole link; x and y stay as they are.
                if (Lab3D.FindLabObjectByGuid(lt.guid) != null)
                {
                    GameObject someoneLinkTo = Lab3D.FindLabObjectByGuid(lt.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,
                        labObj.gmeObj.transform.position.y,someoneLinkTo.transform.position.z); 
                }
            }
        }
    }
}
