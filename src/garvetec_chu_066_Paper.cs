/*
 * Sets up a paper object for the lab scene, registers it in the shared labObjs list, and each
 * frame draws two kinds of marks on it. While gmeBoLiBang overlaps the paper and is held with the
 * mouse down, it drains that object's liquid and traces a clamped LineRenderer path. When
 * intDates[0] is 1, a spot is spawned under gmeDiGuan's x and grown over about 3.6 seconds. Awake
 * must run before Start, which reads labObj and looks up labBoLiBang. Update then caps the paper's
 * own liquid, handles the Rigidbody while held and re-runs the shared link and limit routines.
 */
using UnityEngine;
using UnityEngine.UI;
using static Lab3D;

public class garvetec_chu_066_Paper : MonoBehaviour
{
    /// <summary>
    /// Scene record for this paper, built in Awake and added to labObjs; every other member depends
    /// on Awake having run.
    /// </summary>
    private LabObjectChem labObj;

    public GameObject SurfaceBottom;
    private GameObject gmeSurfaceBottom;
    public GameObject gmeTestPaper;
    public GameObject gmeDiGuan;
    public GameObject gmeBoLiBang;
    public GameObject Line;
    private LineRenderer lineRender;
    private bool getBLB;
    private float moveTimeByBLB;
    private float timeAttachPaper;

    /// <summary>
    /// Number of spots created so far, which is also the next free index in gmeSurface.
    /// </summary>
    private int DianDiCount;
    /// <summary>
    /// Spot objects filled from index 0 without gaps, which lets the overlap scan in Update stop at
    /// the first null.
    /// </summary>
    private GameObject[] gmeSurface;
    /// <summary>
    /// Set to 1 while the rod draws, so the next intDates[0] == 1 request after a stroke is
    /// consumed without making a spot.
    /// </summary>
    private int DGOrBLB;
    private LabObjectChem labBoLiBang;
    private Material dotMaterialBottom;
    /// <summary>
    /// Countdown from 1 that times the growth of the newest spot; growth stops once it falls below
    /// 0.1.
    /// </summary>
    private float baseScaleBottom;
    private bool isBottomEnabled;
    /// <summary>
    /// Vertex count of the current line; reset to 0 when a new line starts.
    /// </summary>
    private int count;
    /// <summary>
    /// True whenever drawing is inactive, so each separate stroke gets its own LineRenderer object.
    /// </summary>
    private bool isAddLine;
    private void Awake()
    {
        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        // 21 slots match the DianDiCount <= 20 check in Update, which allows indices 0 through 20.
        gmeSurface = new GameObject[21];
        gameObject.name = "选液滴纸片" + ObjNameNO;
        // ObjNameNO is a shared counter read for the name and then incremented, so showName uses
        // ObjNameNO - 1 to get the same number.
        ObjNameNO++;
        labObj.name = gameObject.name;
        labObj.prefabName = "garvetec_c_066_Paper";
        labObj.parentName = "";
        labObj.isMenuEnable = true;
        labObj.showName = "选液_" + (ObjNameNO - 1);
        labObj.scale0 = transform.localScale;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.position0 = transform.position;
        labObj.isKinematic = false;
        labObj.isUseGravity = false;
        labObj.isRigidbody = false;
        labObj.isCastShadows = true;
        // Keeps the paper 0.005 inside the desktop bounds on x and z; y uses the desktop range
        // unchanged.
        labObj.limitMaxPosition = new Vector3(labScene.desktopMax.x - 0.005f, labScene.desktopMax.y, labScene.desktopMax.z - 0.005f);
        labObj.limitMinPosition = new Vector3(labScene.desktopMin.x + 0.005f, labScene.desktopMin.y, labScene.desktopMin.z + 0.005f);
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitMinVelocity = Vector3.zero;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitEXType = 1;
        labObj.limitEYType = 0;
        labObj.limitEZType = 0;
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        labObj.labMenu.iCount = 3;
        labObj.labMenu.strMenu = new string[3];
        labObj.labMenu.strMenu[0] = "设置面板";
        labObj.labMenu.strMenu[1] = "显示隐藏";
        labObj.labMenu.strMenu[2] = "删除";
        labObj.labMenu.iMenuState = new int[3];
        labObj.labMenu.iMenuState[0] = 2;
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.iMenuState[2] = 2;
        labObj.settingDialogName = "选液滴试纸设置";
        AddTCBoxA(labObj, "TC");
        LinkToProperty linkToProperty;
        linkToProperty = new LinkToProperty();
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.linkType = "A";
        linkToProperty.linkNameSW = "TC";
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0;
        labObj.linkToPropertys.Add(linkToProperty);
        // Slot 0 is the drop request read in Update: 1 asks for a spot, and Update resets it to 0.
        labObj.intDates.Add(0);
        labObjs.Add(labObj);
    }
    private void Start()
    {
        // isRigidbody is false from Awake, so these two lines are skipped unless it is changed
        // before Start.
        if (labObj.isRigidbody) labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        if (labObj.isRigidbody) labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
        labObj.gmeObj.transform.localScale = labObj.scale0;
        labObj.gmeObj.transform.position = labObj.position0;
        // Rotation is rebuilt from identity so eulerAngles0 is applied as an absolute rotation.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        FixPosition(labObj);
        FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        labObj.chemContainer.isAutoFanYing = true;
        labObj.chemContainer.fanYingSpeed = 1f;
        labObj.chemContainer.isHydrogenion = true;
        labObj.chemContainer.isDissolving = false;
        labObj.labRongQi.maxHeightQD = 0.03f;
        labObj.labRongQi.cutPlanePosition = Vector3.zero;
        labObj.chemContainer.fMaxV = 0.000001f;

        // Resolves the rod's chem record once; Update reads its all_yeti_tiji every frame while
        // drawing.
        labBoLiBang = FindLabObjectByGameObject(gmeBoLiBang) as LabObjectChem;
        // Runs one Update immediately so the link and limit state is settled before the first
        // frame.
        Update();
    }
    void Update()
    {
        // Drawing needs the rod inside the trigger (getBLB), the mouse down and the rod on the
        // Hand layer.
        if (getBLB && mouseState == MouseState.DOWN && gmeBoLiBang.layer == LayerMask.NameToLayer("Hand"))
        {
            // Clears any pending drop request every drawing frame, so no spot is spawned during a
            // stroke.
            labObj.intDates[0] = 0;
            // With the rod empty, drawing is cancelled until the next trigger entry; the return
            // also skips the rest of this frame's Update, including the link updates.
            if (!(labBoLiBang.chemContainer.all_yeti_tiji > 0))
            {
                getBLB = false;
                return;
            }
            timeAttachPaper = 3;
            DGOrBLB = 1;
            // Drains 0.0005 from the rod each drawing frame, so the drain rate follows the frame
            // rate.
            labBoLiBang.chemContainer.all_yeti_tiji -= 0.0005f;
            timeAttachPaper -= Time.deltaTime;
            if (isAddLine)
            {
                GameObject gmeLine = Instantiate(Line, Line.transform.position, Quaternion.identity);
                // The line is parented to the paper so it moves with it.
                gmeLine.transform.SetParent(transform);
                lineRender = gmeLine.GetComponent<LineRenderer>();
                count = 0;
                isAddLine = false;
            }
            moveTimeByBLB += Time.deltaTime;
            // A vertex is added at most every 0.1 s; count grows by one and the new point goes to
            // index count - 1.
            if (moveTimeByBLB >= 0.1f)
            {
                count++;
                moveTimeByBLB = 0;
                lineRender.SetVertexCount(count);
                float lineX;
                float lineY;
                // Clamps the rod's x to within 0.046 of the paper's centre and y to within 0.032.
                // Example: paper x 0.20, rod x 0.27 gives a difference of 0.07 > 0.046 with the
                // rod to the right, so lineX = 0.246.
                if (Mathf.Abs(gmeBoLiBang.transform.position.x - this.transform.position.x) > 0.046f)
                {
                    if (gmeBoLiBang.transform.position.x < this.transform.position.x)
                        lineX = this.transform.position.x - 0.046f;
                    else
                        lineX = this.transform.position.x + 0.046f;
                }
                else
                {
                    lineX = gmeBoLiBang.transform.position.x;
                }
                if (Mathf.Abs(gmeBoLiBang.transform.position.y - this.transform.position.y) > 0.032f)
                {
                    if (gmeBoLiBang.transform.position.y < this.transform.position.y)
                        lineY = this.transform.position.y - 0.032f;
                    else
                        lineY = this.transform.position.y + 0.032f;
                }
                else
                {
                    lineY = gmeBoLiBang.transform.position.y;
                }
                // z is fixed at -0.001 rather than taken from either object.
                lineRender.SetPosition(count - 1, new Vector3(lineX, lineY, -0.001f));
            }
        }
        else
        {
            // Any frame without drawing resets the timer and requests a fresh line for the next
            // stroke.
            moveTimeByBLB = 0;
            isAddLine = true;
        }

        // Caps the paper's liquid at 0.05 by scaling each substance's volume, moles and mass by
        // one factor. Example: total 0.08 gives d = 0.625, so a 0.02 part becomes 0.0125.
        if (labObj.chemContainer.all_yeti_tiji > 0.05f)
        {
            float d = 0.05f / labObj.chemContainer.all_yeti_tiji;
            for (int i = 0; i < labObj.chemContainer.yp.Count; i++)
            {
                labObj.chemContainer.yp_tiji[i] = labObj.chemContainer.yp_tiji[i] * d;
                labObj.chemContainer.yp_mol[i] = labObj.chemContainer.yp_mol[i] * d;
                labObj.chemContainer.yp_zhiliang[i] = labObj.chemContainer.yp_zhiliang[i] * d;
            }
        }

        if (labObj.intDates[0] == 1)
        {
            // The first drop request after a stroke only clears the flag here.
            if (DGOrBLB == 1)
            {
                DGOrBLB = 0;
            }
            else if (DianDiCount <= 20)
            {
                // Spots land at gmeDiGuan's x, just above the paper's y, with z forced to 0. A
                // spot is made only if no stored one lies within 0.004 on x; once 21 exist,
                // requests only clear the flag.
                Vector3 dropPosition = new Vector3(gmeDiGuan.transform.position.x, transform.position.y + 0.001f, 0);
                bool hasSurface = false;
                for (int h = 0; h < gmeSurface.Length; h++)
                {
                    if (gmeSurface[h] == null)
                    {
                        break;
                    }
                    if (Mathf.Abs(gmeSurface[h].transform.position.x - dropPosition.x) < 0.004f)
                    {
                        hasSurface = true;
                    }
                }
                if (!hasSurface)
                {
                    // A new spot starts at zero scale as a child of the paper; dotMaterialBottom
                    // keeps its material instance.
                    gmeSurfaceBottom = Instantiate(SurfaceBottom);
                    gmeSurface[DianDiCount] = gmeSurfaceBottom;
                    DianDiCount++;
                    gmeSurfaceBottom.transform.SetParent(transform);
                    gmeSurfaceBottom.transform.position = new Vector3(gmeDiGuan.transform.position.x, transform.position.y + 0.001f, 0);
                    gmeSurfaceBottom.transform.localRotation = Quaternion.identity;
                    gmeSurfaceBottom.transform.localScale = new Vector3(0, 0, 0);
                    dotMaterialBottom = gmeSurfaceBottom.GetComponent<MeshRenderer>().material;
                    // Growth restarts only if none is running; a spot created during growth
                    // replaces gmeSurfaceBottom, which is the object the growth code scales.
                    if (!isBottomEnabled)
                    {
                        isBottomEnabled = true;
                        baseScaleBottom = 1;
                    }
                }
            }
            // Reset in every branch, so each request is handled once.
            labObj.intDates[0] = 0;
        }

        if (isBottomEnabled)
        {
            // baseScaleBottom falls 0.25 per second from 1 and stops below 0.1, after about 3.6 s.
            // Meanwhile the scale grows by a quarter of (3, 0.4, 0.2) per second, reaching about
            // 0.9 of it before being snapped to full size.
            baseScaleBottom -= Time.deltaTime / 4;
            gmeSurfaceBottom.transform.localScale += new Vector3(3.0f, 0.4f, 0.2f) * Time.deltaTime / 4;
            if (baseScaleBottom < 0.1f)
            {
                isBottomEnabled = false;
                gmeSurfaceBottom.transform.localScale = new Vector3(3.0f, 0.4f, 0.2f);
            }
        }

        // While held with the mouse down the body sleeps with gravity off and zero velocity;
        // otherwise the stored settings return and horizontal velocity is cleared while y is kept.
        if (base.gameObject.layer == LayerMask.NameToLayer("Hand") && mouseState == MouseState.DOWN)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }

        // Link positions are refreshed before and after the link move and limit clamp, so other
        // objects read this frame's final position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        FixPosition(labObj);
        FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }
    public void UpdateLinkByPropertys()
    {
    }
    /// <summary>
    /// Copies the paper's world position into every link point it offers.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        foreach (LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }
    public void UpdateTransFormForLink()
    {
        // No link is applied while the paper is held with the mouse down.
        if (base.gameObject.layer == LayerMask.NameToLayer("Hand") && mouseState == MouseState.DOWN) return;

        foreach (LinkedTo item in labObj.linkedTos)
        {
            // Links not of type A make the body kinematic and pin the paper to the parent's
            // position plus the stored offset.
            if (item.linkType != "A")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = item.linkByProperty.position + item.relativePosition;
                continue;
            }
            // A type A link moves the paper only when it is on the Hand layer or has exactly one
            // link, and then only its z is taken from the linked object.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("Hand") && labObj.linkedTos.Count != 1)
            {
                continue;
            }
            GameObject tempGameObject = FindLabObjectByGuid(item.guid).gmeObj;
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, tempGameObject.transform.position.z);
        }
    }
    /// <summary>
    /// Only overlap with gmeBoLiBang sets getBLB; Update also clears it when the rod is found
    /// empty.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == this.gmeBoLiBang)
        {
            getBLB = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject == this.gmeBoLiBang)
        {
            getBLB = false;
        }
    }
}
