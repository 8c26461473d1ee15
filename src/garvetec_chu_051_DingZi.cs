/*
 * Makes an object snap onto a linked object named with the "garvetec_chu_05_00017_Clamp" prefix,
 * slide into place, and then change its materials once that object's liquid rises past a reference
 * point. Start registers a LabObject with Lab3D. Update then does four things each frame: it runs
 * the Hstate steps (0 to 3), moves Dot2 with the liquid level, stretches two segment objects
 * between Dot1, Dot2 and Dot3, and syncs link data with Lab3D. OnTriggerStay does the attaching
 * and starts the slide and the DelayTime coroutine. StartBianHua launches iTween value tweens
 * whose per-step callbacks are the fun* methods, called by name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class garvetec_chu_051_DingZi : MonoBehaviour
{
    /// <summary>
    /// Child parts are found by name prefix in Start. gmeDingDi and the first child of gmeDingMao
    /// hold the renderers that get recoloured.
    /// </summary>
    private GameObject gmeObjMain;
    private GameObject gmeDingMao;
    private GameObject gmeDingDi;
    private LabObject labObj;

    /// <summary>
    /// Start reassigns all three dots from child objects, so any Inspector values are replaced.
    /// HuaHeng1 spans Dot1 to Dot2, and HuaHeng2 spans Dot2 to Dot3.
    /// </summary>
    public GameObject Dot1;
    public GameObject Dot2;
    public GameObject Dot3;
    /// <summary>
    /// Read once in Awake. Its colour, emission, metallic, glossiness and textures become the
    /// targets the tweens and the Hstate 2 step apply.
    /// </summary>
    public Material MXiu;

    public GameObject gmePanel;
    private GameObject HuaHeng1;
    private GameObject HuaHeng2;

    private float _ScaleZ1, _ScaleZ2;

    /// <summary>
    /// Hstate is 0 while Dot2 follows the liquid, 1 once gmePanel is active, 2 while the tweens
    /// run, and 3 after the final textures and sphere are applied.
    /// </summary>
    private int Hstate;

    private Color _ColorMain;
    private Color _Emission;
    private float _Metallic;
    private float _Smoothness;
    private Texture _Albedotexture;
    private Texture _NormalMap;

    /// <summary>
    /// Hidden at the end of Start and shown at Dot2 when Hstate reaches 3.
    /// </summary>
    private GameObject sphere;

    /// <summary>
    /// isMove and timer drive the half-second slide after attaching; OnTriggerStay sets isMove.
    /// </summary>
    private bool isMove = false;
    private float timer;

    /// <summary>
    /// The clamp object this attached to, recorded in OnTriggerStay.
    /// </summary>
    private GameObject gmeShiGuan;
    private LabObjectChem labShiGuan;

    /// <summary>
    /// The material values are cached in Awake, so they exist before any Update can start tweens
    /// that read them.
    /// </summary>
    void Awake()
    {
        Hstate = 0;


        _ColorMain = MXiu.color;
        _Emission = MXiu.GetColor("_EmissionColor");
        _Metallic = MXiu.GetFloat("_Metallic");
        // "_Glossiness" and "_Bump" are the Standard shader's smoothness and normal-map property
        // names.
        _Smoothness = MXiu.GetFloat("_Glossiness");
        _Albedotexture = MXiu.GetTexture("_MainTex");
        _NormalMap = MXiu.GetTexture("_Bump");
    }

    void Start()
    {
        gmeObjMain = base.gameObject;
        // The shared counter is used and then incremented, giving a unique name. For example, a
        // counter of 5 gives "garvetec_chu_051_DingZi5" and leaves 6. labObj.name copies this name
        // below, so this line must come first.
        base.gameObject.name = "garvetec_chu_051_DingZi" + Lab3D.ObjNameNO++;
        gmeDingMao = Lab3D.GetChildGameObjectStartsWith(gameObject, "garvetec_chu_051_DingZi_m");
        gmeDingDi = Lab3D.GetChildGameObjectStartsWith(gameObject, "garvetec_chu_051_DingZi_d");
        Dot1 = Lab3D.GetChildGameObjectStartsWith(gameObject, "garvetec_chu_051_DingZi_reference1");
        Dot2 = Lab3D.GetChildGameObjectStartsWith(gameObject, "garvetec_chu_051_DingZi_reference2");
        Dot3 = Lab3D.GetChildGameObjectStartsWith(gameObject, "garvetec_chu_051_DingZi_reference3");
        HuaHeng1 = Lab3D.GetChildGameObjectStartsWith(gameObject, "garvetec_chu_051_DingZiHeng1");
        HuaHeng2 = Lab3D.GetChildGameObjectStartsWith(gameObject, "garvetec_chu_051_DingZiHeng2");
        // This hierarchy path must exist; if it doesn't, Find returns null, .gameObject throws,
        // and Start stops before the object is registered.
        sphere = transform.Find("hexiu_00016_DingZi/HuaLv1/HuaLv2/Sphere").gameObject;
        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        labObj = new LabObject();
        labObj.type = "garvetec_chu_05_00017_Clamp";
        labObj.name = gmeObjMain.name;
        labObj.gmeObj = gmeObjMain;
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        linkToProperty.position = gmeObjMain.transform.position;
        // OnTriggerStay only attaches while limitEXType is 0, which is the value set here.
        labObj.limitEXType = 0;
        labObj.limitEYType = 0;
        labObj.limitEZType = 0;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        linkToProperty.isStrong = true;
        labObj.linkToPropertys.Add(linkToProperty);
        linkToProperty.linkNameSW = "garvetec_chu_05_00017_Clamp";
        linkToProperty.zRevType = 1;
        linkToProperty.yRevType = 1;
        linkToProperty.xRevType = 1;
        linkToProperty.linkType = "chu";
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        // The allowed box is the desktop bounds shrunk by 0.04 on each side in x and z, with the
        // floor raised by 0.006. For example, desktopMin.x = -0.5 gives a minimum x of -0.46.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.04f, Lab3D.labScene.desktopMin.y + 0.006f, Lab3D.labScene.desktopMin.z + 0.04f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.04f, Lab3D.labScene.desktopMax.y - 0, Lab3D.labScene.desktopMax.z - 0.04f);
        linkToProperty.rangeMin.x = 0;
        linkToProperty.rangeMin.y = 0;
        linkToProperty.rangeMin.z = 0;
        labObj.mass = 0.02f;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.isRigidbody = false;
        labObj.isCastShadows = true;

        Lab3D.AddTCBoxA(labObj, labObj.type);
        Lab3D.labObjs.Add(labObj);
        sphere.SetActive(false);
    }

    void Update()
    {
        // The slide interpolates local y under the clamp from 0.12 to 0.0025 over 0.5 s. At timer
        // 0.25, t is 0.5 and y is about 0.06125. Lerp clamps t, so the frame that passes 0.5 lands
        // exactly on the end point.
        if (isMove)
        {
            timer += Time.deltaTime;
            if (timer > 0.5f)
            {
                isMove = false;
            }
            transform.localPosition = Vector3.Lerp(new Vector3(0, 0.12f, 0), new Vector3(0, 0.0025f, 0), (timer / 0.5f));
        }

        // While this object is dragged as a ghost with the mouse down and no parent, its rotation
        // is held at zero.
        if (this.gameObject.layer == LayerMask.NameToLayer("Ghost") && Lab3D.mouseState == MouseState.DOWN && this.gameObject.transform.parent == null)
        {
            labObj.gmeObj.transform.eulerAngles = new Vector3(0, 0, 0);
        }

        foreach (Lab3D.LinkedTo LT in labObj.linkedTos)
        {
            float height1, height2;

            // Only non-heat links to objects whose name has the clamp prefix are handled. The
            // lookup by guid repeats for each check.
            if (LT.linkType == "heat") continue;

            if (Lab3D.FindLabObjectByGuid(LT.guid) == null) continue;

            if (!Lab3D.FindLabObjectByGuid(LT.guid).gmeObj.name.StartsWith("garvetec_chu_05_00017_Clamp")) continue;

            LabObjectChem labObjChem = Lab3D.FindLabObjectByGuid(LT.guid) as LabObjectChem;

            // The linked object must carry garvetec_chu_051_ShiGuan, whose LabFenCeng supplies a
            // second liquid layer.
            LabObjectChem labObjFenCheng = labObjChem.gmeObj.GetComponent<garvetec_chu_051_ShiGuan>().LabFenCeng;
            // height1 is that layer's height less 0.00197, or 0 when the layer is empty. For
            // example, a layer of 0.001 gives -0.00097. height2 adds the linked object's own
            // liquid height to this.
            height1 = labObjFenCheng.labRongQi.liquidHeight - 0.00197f;

            if (labObjFenCheng.labRongQi.liquidHeight == 0)
            {
                height1 = 0;
            }

            height2 = labObjChem.labRongQi.liquidHeight + height1;

            // The loop continues only when the total is positive and height1 is not above zero,
            // meaning the second layer is empty or no taller than 0.00197.
            if (!(height2 > 0) || !(height1 <= 0)) continue;

            // The liquid must reach higher than the distance from Dot1 to the linked object's
            // origin.
            if (!(height2 > Vector3.Distance(Dot1.transform.position, labObjChem.gmeObj.transform.position))) continue;

            // In state 0, Dot2 rises with the liquid: y is the linked object's y plus height2, and
            // x is offset by height2 times a fixed sine. Once Dot2 is not below Dot3, it snaps to
            // Dot3, so Dot3 caps it.
            if (Hstate == 0)
            {
                if (Dot2.transform.position.y < Dot3.transform.position.y)
                {
                    Dot2.transform.position = new Vector3(transform.position.x + height2 * Mathf.Sin(0.05235988f), labObjChem.gmeObj.transform.position.y + height2, Dot2.transform.position.z);
                }
                else
                {
                    Dot2.transform.position = Dot3.transform.position;
                }
            }

            if (!(Dot2.transform.position.y > Dot1.transform.position.y)) continue;

            // gmePanel is assigned elsewhere and must be active for the sequence to begin.
            if (gmePanel.activeSelf && Hstate == 0)
            {
                Hstate = 1;
            }

            // States 1 and 2 can both happen in one pass, so StartBianHua runs once and the colour
            // check starts on later frames.
            if (Hstate == 1)
            {
                StartBianHua(true);
                Hstate = 2;
            }
            else if (Hstate == 2)
            {
                // This passes once the HuaHeng1 colour tween has reached its end value. Setting
                // Hstate to 3 makes this block run only once.
                if (HuaHeng1.GetComponent<MeshRenderer>().material.color == new Color(104.0f / 255.0f, 51.0f / 255.0f, 32.0f / 255.0f, 1))
                {
                    HuaHeng1.GetComponent<MeshRenderer>().material.SetTexture("_MainTex", _Albedotexture);
                    HuaHeng2.GetComponent<MeshRenderer>().material.SetTexture("_MainTex", _Albedotexture);
                    sphere.transform.position = Dot2.transform.position;
                    sphere.SetActive(true);
                    gmeDingDi.GetComponent<MeshRenderer>().material.SetTexture("_MainTex", _Albedotexture);
                    gmeDingDi.GetComponent<MeshRenderer>().material.color = new Color(104.0f / 255.0f, 51.0f / 255.0f, 32.0f / 255.0f, 1);
                    gmeDingMao.transform.GetChild(0).GetComponent<MeshRenderer>().material.SetTexture("_MainTex", _Albedotexture);
                    gmeDingMao.transform.GetChild(0).GetComponent<MeshRenderer>().material.color = new Color(104.0f / 255.0f, 51.0f / 255.0f, 32.0f / 255.0f, 1);
                    Hstate = 3;
                }
            }
        }

        // Each segment is centred on the midpoint of its two dots' local positions.
        HuaHeng1.transform.localPosition = new Vector3((Dot1.transform.localPosition.x + Dot2.transform.localPosition.x) * 0.5f, (Dot1.transform.localPosition.y + Dot2.transform.localPosition.y) * 0.5f, (Dot1.transform.localPosition.z + Dot2.transform.localPosition.z) * 0.5f);
        HuaHeng2.transform.localPosition = new Vector3((Dot2.transform.localPosition.x + Dot3.transform.localPosition.x) * 0.5f, (Dot2.transform.localPosition.y + Dot3.transform.localPosition.y) * 0.5f, (Dot2.transform.localPosition.z + Dot3.transform.localPosition.z) * 0.5f);

        // Z scale is the dot distance divided by a fixed length. For example, a Dot1–Dot2 distance
        // of 0.03995 gives a scale of 0.5.
        _ScaleZ1 = 1.0f * (Vector3.Distance(Dot1.transform.localPosition, Dot2.transform.localPosition) / 0.07989998f);
        _ScaleZ2 = 1.0f * (Vector3.Distance(Dot2.transform.localPosition, Dot3.transform.localPosition) / 0.04836906f);
        HuaHeng1.transform.localScale = new Vector3(HuaHeng1.transform.localScale.x, HuaHeng1.transform.localScale.y, _ScaleZ1);
        HuaHeng2.transform.localScale = new Vector3(HuaHeng2.transform.localScale.x, HuaHeng2.transform.localScale.y, _ScaleZ2);

        // Link data is refreshed, Lab3D updates links, and transforms follow the links. Position
        // and velocity are then corrected, and the properties are refreshed again so they hold the
        // corrected position.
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
    /// Each ValueTo tweens from the material's current value to the target over 3 s, calling the
    /// named method on this GameObject at each step. The names must match the callback methods
    /// exactly. When isTrue is set, HuaHeng2 and gmeDingMao's child get the same treatment.
    /// </summary>
    private void StartBianHua(bool isTrue)
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", HuaHeng1.GetComponent<MeshRenderer>().material.color, "to", new Color(104.0f / 255.0f, 51.0f / 255.0f, 32.0f / 255.0f, 1), "time", 3, "onupdate", "fun"));
        iTween.ValueTo(gameObject, iTween.Hash("from", HuaHeng1.GetComponent<MeshRenderer>().material.GetFloat("_Metallic"), "to", _Metallic, "time", 3, "onupdate", "funMetallic"));
        iTween.ValueTo(gameObject, iTween.Hash("from", HuaHeng1.GetComponent<MeshRenderer>().material.GetFloat("_Glossiness"), "to", _Smoothness, "time", 3, "onupdate", "funGlossiness"));
        iTween.ValueTo(gameObject, iTween.Hash("from", HuaHeng1.GetComponent<MeshRenderer>().material.GetColor("_EmissionColor"), "to", _Emission, "time", 3, "onupdate", "funEmissionColor"));
        iTween.ValueTo(gameObject, iTween.Hash("from", gmeDingDi.GetComponent<MeshRenderer>().material.color, "to", new Color(104.0f / 255.0f, 51.0f / 255.0f, 32.0f / 255.0f, 1), "time", 3, "onupdate", "funDingZi"));
        iTween.ValueTo(gameObject, iTween.Hash("from", gmeDingDi.GetComponent<MeshRenderer>().material.GetFloat("_Metallic"), "to", _Metallic, "time", 3, "onupdate", "funDingZi_Metallic"));
        iTween.ValueTo(gameObject, iTween.Hash("from", gmeDingDi.GetComponent<MeshRenderer>().material.GetFloat("_Glossiness"), "to", _Smoothness, "time", 3, "onupdate", "funDingZi_Glossiness"));
        iTween.ValueTo(gameObject, iTween.Hash("from", gmeDingDi.GetComponent<MeshRenderer>().material.GetColor("_EmissionColor"), "to", _Emission, "time", 3, "onupdate", "funDingZi_EmissionColor"));
        if (isTrue)
        {
            iTween.ValueTo(gameObject, iTween.Hash("from", HuaHeng2.GetComponent<MeshRenderer>().material.color, "to", new Color(104.0f / 255.0f, 51.0f / 255.0f, 32.0f / 255.0f, 1), "time", 3, "onupdate", "fun_2"));
            iTween.ValueTo(gameObject, iTween.Hash("from", HuaHeng2.GetComponent<MeshRenderer>().material.GetFloat("_Metallic"), "to", _Metallic, "time", 3, "onupdate", "funMetallic_2"));
            iTween.ValueTo(gameObject, iTween.Hash("from", HuaHeng2.GetComponent<MeshRenderer>().material.GetFloat("_Glossiness"), "to", _Smoothness, "time", 3, "onupdate", "funGlossiness_2"));
            iTween.ValueTo(gameObject, iTween.Hash("from", HuaHeng2.GetComponent<MeshRenderer>().material.GetColor("_EmissionColor"), "to", _Emission, "time", 3, "onupdate", "funEmissionColor_2"));
            iTween.ValueTo(gameObject, iTween.Hash("from", gmeDingMao.transform.GetChild(0).GetComponent<MeshRenderer>().material.color, "to", new Color(104.0f / 255.0f, 51.0f / 255.0f, 32.0f / 255.0f, 1), "time", 3, "onupdate", "funDingMao"));
            iTween.ValueTo(gameObject, iTween.Hash("from", gmeDingMao.transform.GetChild(0).GetComponent<MeshRenderer>().material.GetFloat("_Metallic"), "to", _Metallic, "time", 3, "onupdate", "funDingMao_Metallic"));
            iTween.ValueTo(gameObject, iTween.Hash("from", gmeDingMao.transform.GetChild(0).GetComponent<MeshRenderer>().material.GetFloat("_Glossiness"), "to", _Smoothness, "time", 3, "onupdate", "funDingMao_Glossiness"));
            iTween.ValueTo(gameObject, iTween.Hash("from", gmeDingMao.transform.GetChild(0).GetComponent<MeshRenderer>().material.GetColor("_EmissionColor"), "to", _Emission, "time", 3, "onupdate", "funDingMao_EmissionColor"));
        }
    }

    /// <summary>
    /// Writes the tweened colour to HuaHeng1's renderer material; Unity's .material gives that
    /// renderer its own instance.
    /// </summary>
    void fun(Color value)
    {
        HuaHeng1.GetComponent<MeshRenderer>().material.color = value;
    }

    void funMetallic(float value)
    {
        HuaHeng1.GetComponent<MeshRenderer>().material.SetFloat("_Metallic", value);
    }

    void funGlossiness(float value)
    {
        HuaHeng1.GetComponent<MeshRenderer>().material.SetFloat("_Glossiness", value);
    }

    void funEmissionColor(Color value)
    {
        HuaHeng1.GetComponent<MeshRenderer>().material.SetColor("_EmissionColor", value);
    }

    /// <summary>
    /// The same pattern as the HuaHeng1 callbacks, applied to HuaHeng2.
    /// </summary>
    void fun_2(Color value)
    {
        HuaHeng2.GetComponent<MeshRenderer>().material.color = value;
    }

    void funMetallic_2(float value)
    {
        HuaHeng2.GetComponent<MeshRenderer>().material.SetFloat("_Metallic", value);
    }

    void funGlossiness_2(float value)
    {
        HuaHeng2.GetComponent<MeshRenderer>().material.SetFloat("_Glossiness", value);
    }

    void funEmissionColor_2(Color value)
    {
        HuaHeng2.GetComponent<MeshRenderer>().material.SetColor("_EmissionColor", value);
    }

    /// <summary>
    /// The callbacks for the first child of gmeDingMao.
    /// </summary>
    void funDingMao(Color value)
    {
        gmeDingMao.transform.GetChild(0).GetComponent<MeshRenderer>().material.color = value;
    }

    void funDingMao_Metallic(float value)
    {
        gmeDingMao.transform.GetChild(0).GetComponent<MeshRenderer>().material.SetFloat("_Metallic", value);
    }

    void funDingMao_Glossiness(float value)
    {
        gmeDingMao.transform.GetChild(0).GetComponent<MeshRenderer>().material.SetFloat("_Glossiness", value);
    }

    void funDingMao_EmissionColor(Color value)
    {
        gmeDingMao.transform.GetChild(0).GetComponent<MeshRenderer>().material.SetColor("_EmissionColor", value);
    }

    /// <summary>
    /// The callbacks for gmeDingDi.
    /// </summary>
    void funDingZi(Color value)
    {
        gmeDingDi.GetComponent<MeshRenderer>().material.color = value;
    }

    void funDingZi_Metallic(float value)
    {
        gmeDingDi.GetComponent<MeshRenderer>().material.SetFloat("_Metallic", value);
    }

    void funDingZi_Glossiness(float value)
    {
        gmeDingDi.GetComponent<MeshRenderer>().material.SetFloat("_Glossiness", value);
    }

    void funDingZi_EmissionColor(Color value)
    {
        gmeDingDi.GetComponent<MeshRenderer>().material.SetColor("_EmissionColor", value);
    }

    public void UpdateLinkByPropertys()
    {
    }

    /// <summary>
    /// Copies the current world position into each link property so linked objects see where this
    /// object is.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }
    /// <summary>
    /// Skipped while this object is dragged as a ghost with the mouse down, so links don't fight
    /// the drag.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (this.gameObject.layer == LayerMask.NameToLayer("Ghost") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }
        foreach (Lab3D.LinkedTo LT in labObj.linkedTos)
        {
            // A non-"chu" link makes this object kinematic and places it at the holder's link
            // position plus the stored offset. It also takes the holder's rotation with -3.5 added
            // on z and disables its BoxCollider. A Rigidbody and a BoxCollider must be present.
            if (LT.linkType != "chu")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = LT.linkByProperty.position + LT.relativePosition;
                LabObject holder = Lab3D.FindLabObjectByGuid(LT.guid);
                if (holder != null)
                {
                    labObj.gmeObj.transform.eulerAngles = holder.gmeObj.transform.eulerAngles + new Vector3(0, 0, -3.5f);
                }
                transform.GetComponent<BoxCollider>().enabled = false;
                continue;
            }
            // A "chu" link only aligns z when this object is a ghost or has exactly one link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("Ghost") && labObj.linkedTos.Count != 1)
            {
                continue;
            }
            if (Lab3D.FindLabObjectByGuid(LT.guid) == null)
            {
                continue;
            }
            GameObject gme = Lab3D.FindLabObjectByGuid(LT.guid).gmeObj;
            // Only z is copied from the linked object; x and y stay as they are.
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gme.transform.position.z);
        }
    }

    /// <summary>
    /// Attaches only when released (mouse up) as an unparented ghost over a clamp-named collider.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (!other.name.StartsWith("garvetec_chu_05_00017_Clamp")) return;

        if (transform.parent != null) return;

        if (labObj.limitEXType != 0) return;

        if (gameObject.layer != LayerMask.NameToLayer("Ghost")) return;

        if (Lab3D.mouseState != MouseState.UP) return;

        // This object copies the clamp's local rotation, moves to its "MidPos" child, and is
        // parented to the clamp. The slide in Update then overwrites the position with local
        // values under the clamp.
        gameObject.transform.localEulerAngles = other.transform.localEulerAngles;
        gameObject.transform.position = Lab3D.GetChildGameObjectByName(other.gameObject, "MidPos").transform.position;
        transform.parent = other.transform;
        gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition;
        // Leaving the Ghost layer makes later OnTriggerStay calls return early, so attaching
        // happens once.
        gameObject.layer = 0;
        gameObject.tag = "Untagged";
        Lab3D.UpdatePlayerAndPlayerControl();
        isMove = true;
        StartCoroutine(DelayTime(other.gameObject));
        gmeShiGuan = other.gameObject;
    }

    /// <summary>
    /// Waits the same 0.5 s as the slide, then rotates the clamp back to zero over 0.5 s with
    /// DOTween. It also sets the clamp's container angle to 0 and forces a full redraw.
    /// FindLabObjectByGameObject must return a LabObjectChem here.
    /// </summary>
    IEnumerator DelayTime(GameObject gme)
    {
        yield return new WaitForSeconds(0.5f);

        gme.transform.DORotate(Vector3.zero, 0.5f);
        LabObjectChem labObj = Lab3D.FindLabObjectByGameObject(gme) as LabObjectChem;
        labObj.intDates[0] = 0;
        labObj.labRongQi.forceDeg = labObj.intDates[0];
        labObj.labRongQi.isForceDeg = true;
        labObj.labRongQi.isReDrawAll = true;
    }

    /// <summary>
    /// Returns the vector's angle from the x axis in degrees: acos gives 0 to 180, and the result
    /// is negated when y &gt; 0 and x isn't 0. For example, (1,1) gives -45, (1,-1) gives 45, and
    /// (0,1) stays 90. A zero vector divides 0 by 0 and yields NaN.
    /// </summary>
    private float Angle(Vector2 XiangLiang)
    {
        float angle = Mathf.Acos(XiangLiang.x / Mathf.Sqrt(XiangLiang.x * XiangLiang.x + XiangLiang.y * XiangLiang.y)) * Mathf.Rad2Deg;
        if (XiangLiang.y > 0 && XiangLiang.x != 0)
        {
            angle = -angle;
        }
        return angle;
    }
}
