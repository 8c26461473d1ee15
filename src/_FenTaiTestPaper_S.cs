/*
 * Drives a test paper in the lab scene. Awake registers a LabObjectChem with Lab3D and gives it a
 * menu, a link point, position and velocity limits and a 16-entry color table. Start sets up its
 * small chemical container and its starting transform. Each frame, Update caps the liquid held and
 * maps the container's pH to a color taken from that table. When intDates[0] is 1, Update also
 * starts shrinking, fading-in dots on the top and bottom surfaces. It then syncs the rigidbody
 * with the mouse state and runs the link, transform and clamping steps through Lab3D.
 */
using UnityEngine;
using vJiGl01UUJfXfNWas3;

public class _FenTaiTestPaper_S : MonoBehaviour
{
    /// <summary>
    /// Created in Awake and added to Lab3D.labObjs; every other method reads and writes this
    /// object's state through it.
    /// </summary>
    LabObjectChem labObj = null;

    public GameObject gmeSurfaceTop = null;
    public GameObject gmeSurfaceBottom = null;
    public GameObject gmeTestPaper = null;

    /// <summary>
    /// Taken from Renderer.material, which gives each renderer its own instance, so the tinting and
    /// texture changes below affect only this object's surfaces.
    /// </summary>
    Material dotMaterialTop = null;
    Material dotMaterialBottom = null;

    float oldMouseX = 0;
    float oldMouseY = 0;

    /// <summary>
    /// Last pH for which colorPH was recomputed; a change of 0.01 or less keeps the old color.
    /// </summary>
    float fOldPH = 0;
    Color colorPH = new Color();
    /// <summary>
    /// One color for each whole pH from 0 to 15; Awake replaces all 16 entries, so only the values
    /// set there are used.
    /// </summary>
    Color[] colPHS = { new Color(0x90 / 255.0f, 0x90 / 255.0f, 0x90 / 255.0f), new Color(0x90 / 255.0f, 0x90 / 255.0f, 0x90 / 255.0f), new Color(0x90 / 255.0f, 0x90 / 255.0f, 0x90 / 255.0f),
        new Color(0x90 / 255.0f, 0x90 / 255.0f, 0x90 / 255.0f), new Color(0x90 / 255.0f, 0x90 / 255.0f, 0x90 / 255.0f), new Color(0x90 / 255.0f, 0x90 / 255.0f, 0x90 / 255.0f),
        new Color(0x90 / 255.0f, 0x90 / 255.0f, 0x90 / 255.0f), new Color(0x90 / 255.0f, 0x90 / 255.0f, 0x90 / 255.0f), new Color(0x90 / 255.0f, 0x90 / 255.0f, 0x90 / 255.0f),
        new Color(230 / 255.0f, 100 / 255.0f, 129 / 255.0f), new Color(230 / 255.0f, 100 / 255.0f, 129 / 255.0f), new Color(230 / 255.0f, 100 / 255.0f, 129 / 255.0f),
        new Color(230 / 255.0f, 100 / 255.0f, 129 / 255.0f), new Color(230 / 255.0f, 100 / 255.0f, 129 / 255.0f), new Color(230 / 255.0f, 100 / 255.0f, 129 / 255.0f),
        new Color(230 / 255.0f, 100 / 255.0f, 129 / 255.0f) };

    /// <summary>
    /// Texture scale of the top dot. A value of 0 means the top dot is idle; a value above 0
    /// shrinks toward 0.25 and is then set to 0.
    /// </summary>
    float baseScaleTop = 0.25f;
    float baseScaleBottom = 0.25f;

    /// <summary>
    /// Alpha of each dot, rising by 1 per second up to 1.
    /// </summary>
    float col_aTop = 0;
    float col_aBottom = 0;

    Color colorTop = new Color();
    Color colorBottom = new Color();

    /// <summary>
    /// Set on the first request and never cleared, so the bottom dot updates every frame from then
    /// on.
    /// </summary>
    bool isBottomEnabled = false;

    void Awake()
    {
        labObj = new LabObjectChem();
        Lab3D.labObjs.Add(labObj);

        labObj.gmeObj = this.gameObject;
        // Lab3D.ObjNameNO is read and then incremented, so showName uses ObjNameNO - 1 to carry
        // the same number as the name.
        this.gameObject.name = DyyVDbaRvM1YfIq9il.KX0HrYNeb(35732) + Lab3D.ObjNameNO++;
        labObj.prefabName = DyyVDbaRvM1YfIq9il.KX0HrYNeb(35780);
        labObj.name = this.gameObject.name;
        labObj.showName = DyyVDbaRvM1YfIq9il.KX0HrYNeb(35768) + (Lab3D.ObjNameNO - 1);
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        // iCount, strMenu and iMenuState are parallel arrays and must stay the same length.
        labObj.labMenu.iCount = 3;
        labObj.labMenu.strMenu = new string[3];
        labObj.labMenu.strMenu[0] = DyyVDbaRvM1YfIq9il.KX0HrYNeb(20510);
        labObj.labMenu.strMenu[1] = DyyVDbaRvM1YfIq9il.KX0HrYNeb(33560);
        labObj.labMenu.strMenu[2] = DyyVDbaRvM1YfIq9il.KX0HrYNeb(22446);

        labObj.labMenu.iMenuState = new int[3];
        labObj.labMenu.iMenuState[0] = 2;
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.iMenuState[2] = 2;

        labObj.settingDialogName = DyyVDbaRvM1YfIq9il.KX0HrYNeb(33774);

        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;

        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        labObj.isCastShadows = true;

        labObj.parentName = "";
        // gmeSurfaceTop and gmeSurfaceBottom must be assigned and carry a MeshRenderer before
        // Awake runs, or these lines throw.
        dotMaterialTop = gmeSurfaceTop.GetComponent<MeshRenderer>().material;

        dotMaterialBottom = gmeSurfaceBottom.GetComponent<MeshRenderer>().material;

        string strTmp = DyyVDbaRvM1YfIq9il.KX0HrYNeb(35866);

        // Link point offered by this object. Its position is moved onto the object every frame by
        // UpdateLinkToPropertys, and its linkType is the same string Update looks for in
        // linkedTos.
        Lab3D.LinkToProperty linkToPropertyTmp = new Lab3D.LinkToProperty();
        linkToPropertyTmp.position = new Vector3(0, 0, 0);
        linkToPropertyTmp.rangeMin.y = 0;
        linkToPropertyTmp.linkType = DyyVDbaRvM1YfIq9il.KX0HrYNeb(33212);
        linkToPropertyTmp.linkNameSW = strTmp;
        linkToPropertyTmp.yRevType = 1;
        labObj.linkToPropertys.Add(linkToPropertyTmp);

        Lab3D.AddTCBoxA(labObj, strTmp);

        // Update treats intDates[0] == 1 as a request to start new dots and resets it to 0; this
        // class itself only writes 0.
        labObj.intDates.Add(0);

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // Position bounds are inset by 0.005 from the desktop box on x and z but not on y;
        // Lab3D.FixPosition applies them.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.005f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.005f);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;

        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;

        labObj.limitMinVelocity = new Vector3(0, 0, 0);

        // Entries 0 to 8 are light grey and 9 to 15 are pink. Below pH 8 the paper stays grey,
        // from 8 to 9 it blends, and at 9 or above it is pink.
        colPHS[0] = new Color(227 / 255.0f, 227 / 255.0f, 227 / 255.0f);
        colPHS[1] = new Color(227 / 255.0f, 227 / 255.0f, 227 / 255.0f);
        colPHS[2] = new Color(227 / 255.0f, 227 / 255.0f, 227 / 255.0f);
        colPHS[3] = new Color(227 / 255.0f, 227 / 255.0f, 227 / 255.0f);
        colPHS[4] = new Color(227 / 255.0f, 227 / 255.0f, 227 / 255.0f);
        colPHS[5] = new Color(227 / 255.0f, 227 / 255.0f, 227 / 255.0f);
        colPHS[6] = new Color(227 / 255.0f, 227 / 255.0f, 227 / 255.0f);
        colPHS[7] = new Color(227 / 255.0f, 227 / 255.0f, 227 / 255.0f);
        colPHS[8] = new Color(227 / 255.0f, 227 / 255.0f, 227 / 255.0f);
        colPHS[9] = new Color(230 / 255.0f, 100 / 255.0f, 129 / 255.0f);
        colPHS[10] = new Color(230 / 255.0f, 100 / 255.0f, 129 / 255.0f);
        colPHS[11] = new Color(230 / 255.0f, 100 / 255.0f, 129 / 255.0f);
        colPHS[12] = new Color(230 / 255.0f, 100 / 255.0f, 129 / 255.0f);
        colPHS[13] = new Color(230 / 255.0f, 100 / 255.0f, 129 / 255.0f);
        colPHS[14] = new Color(230 / 255.0f, 100 / 255.0f, 129 / 255.0f);
        colPHS[15] = new Color(230 / 255.0f, 100 / 255.0f, 129 / 255.0f);
    }

    void Start()
    {
        labObj.labRongQi.maxHeightQD = 0.1f;
        labObj.labRongQi.cutPlanePosition = Vector3.zero;

        labObj.chemContainer.fMaxV = 0.000001f;
        labObj.chemContainer.fanYingSpeed = 1.0f;

        labObj.chemContainer.isHydrogenion = true;
        labObj.chemContainer.isAutoFanYing = true;

        labObj.chemContainer.isDissolving = false;

        // Reapplies the transform captured in Awake, rotating by eulerAngles0 from identity.
        gameObject.transform.position = labObj.position0;
        gameObject.transform.rotation = Quaternion.identity;
        gameObject.transform.Rotate(labObj.eulerAngles0);
        gameObject.transform.localScale = labObj.scale0;

        // Awake sets isRigidbody to false, so this branch runs only if that flag is changed before
        // Start.
        if (labObj.isRigidbody)
        {
            gameObject.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            gameObject.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        // Update is called directly once here, so the links, dots and clamping are in place before
        // the first rendered frame.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }

    void Update()
    {
        // The collider is solid by default and becomes a trigger only while one of the object's
        // links has the link type set in Awake.
        gmeTestPaper.GetComponent<BoxCollider>().isTrigger = false;
        for (int i = 0; i < labObj.linkedTos.Count; i++)
        {
            if (labObj.linkedTos[i].linkType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(33212))
            {
                gmeTestPaper.GetComponent<BoxCollider>().isTrigger = true;
                break;
            }
        }

        // Scales every species down so the total liquid volume is at most 0.05. For example,
        // all_yeti_tiji 0.1 gives toAdd 0.5, halving each mol, mass and volume. The yp_mol,
        // yp_zhiliang and yp_tiji lists are indexed in step with yp.
        if (labObj.chemContainer.all_yeti_tiji > 0.05f)
        {
            float toAdd = 0.05f / labObj.chemContainer.all_yeti_tiji;

            for (int i = 0; i < labObj.chemContainer.yp.Count; i++)
            {
                labObj.chemContainer.yp_mol[i] = labObj.chemContainer.yp_mol[i] * toAdd;
                labObj.chemContainer.yp_zhiliang[i] = labObj.chemContainer.yp_zhiliang[i] * toAdd;
                labObj.chemContainer.yp_tiji[i] = labObj.chemContainer.yp_tiji[i] * toAdd;
            }
        }

        float fHchLDdata = labObj.chemContainer.GetPH();
        if (Mathf.Abs(fOldPH - fHchLDdata) > 0.01f)
        {
            fOldPH = fHchLDdata;
            // Color.black stays only if no branch below assigns a color, in which case a debug
            // message is logged.
            colorPH = Color.black;
            if (fHchLDdata <= 0.0f)
            {
                colorPH = colPHS[0];
            }
            else if (fHchLDdata >= 15.0f)
            {
                colorPH = colPHS[15];
            }
            else
            {
                // Interpolates linearly between the two table entries around the pH. For pH 8.5: i
                // = 8 and add = 0.5, so the color is midway between grey (227,227,227) and pink
                // (230,100,129), about (228.5,163.5,178) out of 255.
                for (int i = 0; i < 15; i++)
                {
                    if (fHchLDdata >= (float)i && fHchLDdata < (i + 1))
                    {
                        float add = fHchLDdata - (float)i;
                        colorPH = new Color(colPHS[i].r + add * (colPHS[i + 1].r - colPHS[i].r), colPHS[i].g + add * (colPHS[i + 1].g - colPHS[i].g), colPHS[i].b + add * (colPHS[i + 1].b - colPHS[i].b));
                        break;
                    }
                }
            }
            if (colorPH == Color.black)
            {
                Debug.Log(DyyVDbaRvM1YfIq9il.KX0HrYNeb(35900));
            }
        }

        // A request restarts the top dot's fade from alpha 0, and restarts its size at 1 only if
        // it was idle; a dot still shrinking keeps its current size. The bottom dot is initialised
        // only on the first request.
        if (labObj.intDates[0] == 1)
        {
            labObj.intDates[0] = 0;

            colorTop = colorPH;
            col_aTop = 0;

            if (baseScaleTop == 0)
            {
                baseScaleTop = 1.0f;
                col_aTop = 0;
            }

            if (isBottomEnabled == false)
            {
                isBottomEnabled = true;
                baseScaleBottom = 1.0f;
                colorBottom = colorPH;
                col_aBottom = 0;
            }
        }

        if (baseScaleTop > 0)
        {
            // Shrinks by its own value times deltaTime, which is roughly exponential decay; from
            // 1.0 to the 0.25 floor takes about ln 4 ≈ 1.4 seconds.
            baseScaleTop -= baseScaleTop * Time.deltaTime;
            if (baseScaleTop < 0.25f) baseScaleTop = 0.25f;

            col_aTop += 1.0f * Time.deltaTime;
            if (col_aTop > 1.0f) col_aTop = 1.0f;

            // The texture is tiled w by 8w, and an offset of 0.5 - size/2 keeps its center at UV
            // 0.5. For w = 1 the scale is (1,8) and the offset is (0,-3.5).
            float w = baseScaleTop;
            float h = baseScaleTop * 8.0f;

            dotMaterialTop.color = new Color(colorPH.r * 0.9f, colorPH.g * 0.9f, colorPH.b * 0.9f, col_aTop);
            dotMaterialTop.SetTextureScale(DyyVDbaRvM1YfIq9il.KX0HrYNeb(35930), new Vector2(w, h));
            dotMaterialTop.SetTextureOffset(DyyVDbaRvM1YfIq9il.KX0HrYNeb(35930), new Vector2(-w / 2.0f + 0.5f, -h / 2.0f + 0.5f));

            // Once the floor is reached, the top dot goes idle and its material keeps the last
            // color and scale until the next request.
            if (baseScaleTop == 0.25f) baseScaleTop = 0;
        }

        if (isBottomEnabled)
        {
            // Unlike the top dot, the bottom dot is never reset. It stays at scale 0.25 and keeps
            // following colorPH.
            baseScaleBottom -= baseScaleBottom * Time.deltaTime;
            if (baseScaleBottom < 0.25f) baseScaleBottom = 0.25f;

            col_aBottom += 1.0f * Time.deltaTime;
            if (col_aBottom > 1.0f) col_aBottom = 1.0f;

            float w = baseScaleBottom;
            float h = baseScaleBottom * 8.0f;

            // Eases colorBottom toward colorPH by half the remaining gap per second. A gap of 0.4
            // at 60 fps moves about 0.0033 per frame.
            float r = colorPH.r - colorBottom.r;
            float g = colorPH.g - colorBottom.g;
            float b = colorPH.b - colorBottom.b;
            colorBottom = new Color(colorBottom.r + r / 2.0f * Time.deltaTime, colorBottom.g + g / 2.0f * Time.deltaTime, colorBottom.b + b / 2.0f * Time.deltaTime);

            dotMaterialBottom.color = new Color(colorBottom.r * 0.9f, colorBottom.g * 0.9f, colorBottom.b * 0.9f, col_aBottom);
            dotMaterialBottom.SetTextureScale(DyyVDbaRvM1YfIq9il.KX0HrYNeb(35930), new Vector2(w, h));
            dotMaterialBottom.SetTextureOffset(DyyVDbaRvM1YfIq9il.KX0HrYNeb(35930), new Vector2(-w / 2.0f + 0.5f, -h / 2.0f + 0.5f));
        }

        // While on the layer named by key 588 with the mouse down, the rigidbody is held still
        // with gravity off. Otherwise its flags are restored from labObj and its horizontal
        // velocity is zeroed, keeping only y.
        if (gameObject.layer == LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && Lab3D.mouseState == MouseState.DOWN)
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
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        // Refreshes the link data, lets Lab3D update the links, snaps to the linked objects,
        // clamps, then refreshes again so the link points match the clamped position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    /// <summary>
    /// Has no body, so its calls in Start and Update have no effect.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
    }
    /// <summary>
    /// Moves every link point this object offers onto its current world position.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
        {
            ltp.position = labObj.gmeObj.transform.position;
        }
    }
    public void UpdateTransFormForLink()
    {
        // Skipped under the same layer and mouse-down condition Update uses to hold the rigidbody
        // still.
        if (gameObject.layer == LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && Lab3D.mouseState == MouseState.DOWN) return;
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // For links of any type other than key 716, the object becomes kinematic and is placed
            // at the linked property's position plus the stored relative offset; this needs a
            // Rigidbody on gmeObj.
            if (linkedTo.linkType != DyyVDbaRvM1YfIq9il.KX0HrYNeb(716))
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) || labObj.linkedTos.Count == 1)
            {
                // For type 716, only z is copied from the linked object found by guid, and only
                // when on the key-588 layer or when this is the sole link.
                GameObject gmeTmp = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeTmp.transform.position.z);
            }
        }
    }
}
