/*
 * Drives a burnable lab object whose remaining length is stored as the "O2" amount in its own
 * sealed chem container. Awake registers a LabObjectChem with desktop position limits and a menu,
 * and Start seeds the container and finds the bottom point and smoke particles. Each Update steps
 * iDianRanState from the lighting animation through burning to out. While burning, it rescales the
 * body from the remaining amount, finds the container the flame sits in, and turns that
 * container's "O2" share into flame size, heating or extinguishing. _ShakeGame and ZhengDangXiMie
 * lower _KongQiStartSize, which the middle band of that share applies as the flame size.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Runtime.CompilerServices;
using UnityEngine.Networking;
using Color = UnityEngine.Color;
using Image = UnityEngine.UI.Image;

public partial class mutiaoJCH2 : MonoBehaviour
{
    /// <summary>
    /// Material put on gmeHuoXin at the moment the flame lights.
    /// </summary>
    public Material Huox;

    public GameObject gmeHuoXin;
    public GameObject gmeBodyCube;
    public GameObject gmeCubeXin;
    public GameObject gmeFire;
    GameObject gmeSmoke;
    public GameObject gmeHuoChai;

    /// <summary>
    /// Values used by Update: 0 starts the gmeHuoChai animation, 1 waits for it to reach gmeBottom,
    /// 2 runs the burn block, and -1 means out, where the burn block no longer runs.
    /// </summary>
    public int iDianRanState;
    public LabObjectChem labObj;
    public Transform gmeBottom;

    /// <summary>
    /// 3 while the flame is heating and 0 otherwise; the burn block copies it into
    /// chemContainer.iHeatingType at its end.
    /// </summary>
    float iHeatingType_HC;
    /// <summary>
    /// Time.time of the last re-issued iTween move, so the match is re-sent at most once per second
    /// while waiting.
    /// </summary>
    float _addiTween;
    /// <summary>
    /// Flame start size used when the oxygen share is in the middle band; set to 0.03 or 0.04 and
    /// driven toward 0 by shaking and fast movement.
    /// </summary>
    float _KongQiStartSize;
    RaycastHit Rayhit;

    /// <summary>
    /// _zhenDang allows a new shake to start, isShaking marks one in progress and startTimeZD is
    /// when it began.
    /// </summary>
    bool _zhenDang = true;
    float startTimeZD;
    bool isShaking;

    /// <summary>
    /// Last flame position for the speed check; Vector3.zero is treated as having no earlier
    /// sample.
    /// </summary>
    Vector3 OldPos;
    /// <summary>
    /// Pose saved when a shake starts and restored when it ends after 2 seconds.
    /// </summary>
    Vector3 backupPosition;
    Vector3 backupeulerAngles;

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Awake()
    {
        // The shared counter is read and then incremented, and showName uses ObjNameNO - 1, so
        // both carry the same number: with the counter at 5, name is "GameObjectChem5", showName
        // ends in 5, and the counter becomes 6.
        gameObject.name = "GameObjectChem" + Lab3D.ObjNameNO++;
        // The match stays hidden until state 0 shows it.
        gmeHuoChai.SetActive(false);

        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        labObj.showName = "装置部件" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";
        labObj.isFreeObject = true;

        labObj.position0 = transform.position;
        labObj.scale0 = gameObject.transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        // Limit types of 2 on all three position axes, bounded by the desktop box; Update later
        // raises the minimum y (by 0.2 when tilted, and by the burned length while burning).
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x -0, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0);
        // Of the rotation limit types, only Y is set to 1; X and Z are 0.
        labObj.limitEXType = 0;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        Lab3D.AddTCBoxA(labObj, "装置部件");

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(35, 0, 0);
        // Only entry 0 gets a label and a state of 2.
        labObj.labMenu.iCount = 2;
        labObj.labMenu.strMenu = new string[2];
        labObj.labMenu.strMenu[0] = "作为点燃的火焰";
        labObj.labMenu.iMenuState = new int[2];
        labObj.labMenu.iMenuState[0] = 2;
        // Added to Lab3D.labObjs only after every field above is set.
        Lab3D.labObjs.Add(labObj);
    }

    // Start is called before the first frame update
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        // gmeBottom is where the match travels to, and where it is placed when the object is lit
        // by heat.
        gmeBottom = Lab3D.GetChildGameObjectByName(gameObject, "zhyp_9Bottom").transform;
        // The sealed container's 0.1 of "O2" is the full length: the body's y scale is amount /
        // 0.1, so 0.1 gives 1 and 0.05 gives 0.5.
        labObj.chemContainer.isMiFeng = true;
        labObj.chemContainer.AddYP("O2", 0.1f);
        labObj.chemContainer.fMaxV = 1;
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("O2")] = 1;
        labObj.chemContainer.iHeatingType = 0;
        gmeSmoke = Lab3D.GetChildGameObjectStartsWith(gameObject, "ParticleSmoke_Starts");
        // Smoke stays off until burning ends while the heating type was 3.
        gmeSmoke.GetComponent<ParticleSystem>().Stop();
    }

    // Update is called once per frame
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        // On this layer any x tilt is cleared: z is forced to 15 in the two named scenes and kept
        // elsewhere, and the minimum y is raised by 0.2.
        if (gameObject.layer == LayerMask.NameToLayer("ZD1_UITouchLab") && transform.eulerAngles.x != 0)
        {
            if (Lab3D.currentSceneName == "garvetec_scene_01" || Lab3D.currentSceneName == "garvetec_scene_02")
            {
                transform.eulerAngles = new Vector3(0, 0, 15);
            }
            else
            {
                transform.eulerAngles = new Vector3(0, 0, transform.eulerAngles.z);
            }
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0, Lab3D.labScene.desktopMin.y + 0.2f, Lab3D.labScene.desktopMin.z + 0);
        }

        // Reaching above 230 degrees while not already lighting or burning counts as being lit by
        // heat. State 1 is set directly with the hidden match put on the bottom point, so the
        // splint lights at the next check without a match being shown.
        if (labObj.chemContainer.wendu > 230 && !labObj.isDianRaning && iDianRanState != 2)
        {
            iDianRanState = 1;
            labObj.isDianRaning = true;
            gmeHuoChai.transform.position = gmeBottom.position;
        }

        if (labObj.isDianRaning)
        {
            // Exactly one linkedBy entry cancels lighting and resets the state to 0.
            if (labObj.linkedBys.Count == 1)
            {
                labObj.isDianRaning = false;
                iDianRanState = 0;
            }
            else
            {
                if (iDianRanState == 0)
                {
                    // The match starts at a fixed local offset, is shown, and moves to the bottom
                    // point over 1 second.
                    gmeHuoChai.transform.localPosition = new Vector3(0.0148f, -0.1976f, 0);
                    gmeHuoChai.SetActive(true);
                    iTween.MoveTo(gmeHuoChai, gmeBottom.position, 1);
                    iDianRanState = 1;
                }
                if (iDianRanState == 1)
                {
                    // Arrival within 0.001 lights the flame at size 0.03, enters state 2, stops
                    // the tween and returns the hidden match to its start offset.
                    if (Vector3.Distance(gmeHuoChai.transform.position, gmeBottom.position) < 0.001f)
                    {
                        labObj.isDianRaning = false;
                        gmeHuoChai.SetActive(false);
                        gmeFire.SetActive(true);
                        gmeHuoXin.GetComponent<MeshRenderer>().material = Huox;
                        if (!gmeFire.GetComponent<ParticleSystem>().isPlaying)
                        {
                            gmeFire.GetComponent<ParticleSystem>().Play();
                        }
                        _KongQiStartSize = 0.03f;
                        gmeFire.GetComponent<ParticleSystem>().startSize = _KongQiStartSize;
                        iDianRanState = 2;
                        iTween.Stop(gmeHuoChai);
                        gmeHuoChai.transform.localPosition = new Vector3(0.0148f, -0.1976f, 0);
                    }
                    else if (Time.time - _addiTween > 1f)
                    {
                        iTween.MoveTo(gmeHuoChai, gmeBottom.position, 1);
                        _addiTween = Time.time;
                    }
                }
            }
        }

        if (iDianRanState == 2)
        {
            // Heating is assumed each frame; the open-air and extinguish checks below can drop it
            // to 0.
            iHeatingType_HC = 3;
            var fMuTiao = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("O2")];
            gmeBodyCube.transform.localScale = new Vector3(1, fMuTiao / 0.1f, 1);
            // Only at or below 0.095 does the core follow and the minimum y drop. For example,
            // 0.05 gives a core y scale of 0.55 and a minimum y of desktopMin.y + 0.11. At the
            // full 0.1 the core keeps its own scale.
            if (fMuTiao * 10 <= 0.95f)
            {
                gmeCubeXin.transform.localScale = new Vector3(1, fMuTiao / 0.1f + 0.05f, 1);
                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0, Lab3D.labScene.desktopMin.y + fMuTiao * 2 + 0.01f, Lab3D.labScene.desktopMin.z + 0);
            }
            // The core rides the burning end: 0.1 gives a local y of -0.1975, and 0.05 gives
            // -0.0975.
            gmeHuoXin.transform.localPosition = new Vector3(0, -0.2f * (fMuTiao / 0.1f) + 0.0025f, 0);
            gmeFire.transform.position = gmeHuoXin.transform.position;

            LabObjectChem parentLabObject = null;
            string parentNameOld = labObj.parentName;
            var fR = 0f;
            // fR > 0 counts as above the liquid. Otherwise the flame is in liquid: the state
            // becomes -1, and this frame's share below is 0, so it also goes out now.
            parentLabObject = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmeFire.transform.position, out fR);
            if (parentLabObject != null)
            {
                labObj.parentName = parentLabObject.name;
                labObj.chemContainer.parentLabObj = parentLabObject;
                if (fR > 0)
                {
                    labObj.chemContainer.isInParentLiquid = false;
                }
                else
                {
                    labObj.chemContainer.isInParentLiquid = true;
                    iDianRanState = -1;
                }
            }
            else
            {
                labObj.parentName = "";
                labObj.chemContainer.parentLabObj = null;
                labObj.chemContainer.isInParentLiquid = false;
                parentLabObject = null;
            }
            // A change of parent container flags the reaction for recalculation.
            if (parentNameOld != labObj.parentName)
            {
                labObj.chemContainer.isAutoFanYingNeedUpdate = true;
            }

            if (Lab3D.currentSceneName == "garvetec_chu_049")
            {
                // The ray is cast down from the core against all colliders; the hit's root object
                // is then checked.
                Ray ray = new Ray(gmeHuoXin.transform.position, Vector3.down);
                var layerMask = LayerMask.NameToLayer("mutiaoZMG_123_BoLiPing");
                if (Physics.Raycast(ray, out Rayhit))
                {
                    GameObject zhyp_2 = Lab3D.GetRootGameObjectFormChild(Rayhit.transform.gameObject, 1);
                    LabObjectChem zhyp_2Read = Lab3D.FindLabObjectByGameObject(zhyp_2) as LabObjectChem;
                    string zhyp_2Name = zhyp_2.name;
                    bool _bool = false;
                    // The hit counts only if its root name starts with "zhyp_3Canc", it holds a
                    // positive "H2" amount, and it lies within 0.1623 of the core.
                    if (zhyp_2Name.Length >= 10 && zhyp_2Name.Substring(0, 10) == "zhyp_3Canc")
                    {
                        for (int i = 0; i < zhyp_2Read.chemContainer.yp.Count; i++)
                        {
                            if (zhyp_2Read.chemContainer.yp[i].symbol == "H2"
                                && zhyp_2Read.chemContainer.yp_mol[i] > 0
                                && Vector3.Distance(zhyp_2.transform.position, gmeHuoXin.transform.position) <= 0.1623f)
                            {
                                _bool = true;
                            }
                        }
                    }
                    // The "H2" case tints the flame and sets the size to 0.04, removing a little
                    // "H2" each frame. When the ray hits anything, this resets _KongQiStartSize
                    // every frame in this scene, which undoes the decrease from shaking and speed.
                    if (_bool)
                    {
                        gmeFire.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0.212f, 0.766f, 0.867f, 0.0863f));
                        _KongQiStartSize = 0.04f;
                        gmeFire.GetComponent<ParticleSystem>().startSize = _KongQiStartSize;
                        ClearYp_H2(zhyp_2Read, "H2");
                    }
                    else
                    {
                        gmeFire.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(1f, 1f, 1f, 0.0863f));
                        _KongQiStartSize = 0.03f;
                        gmeFire.GetComponent<ParticleSystem>().startSize = _KongQiStartSize;
                    }
                }
            }

            // mol is the share that drives the flame. Inside a container it is the "O2"
            // amount divided by the total gas amount, and it falls to 0 with the tip in the
            // liquid or when the total gas is below 1e-10, to avoid dividing by zero. In open air
            // it is fixed at 0.21.
            var mol = 0f;
            if (parentLabObject != null)
            {
                var tempV = 0f;
                var tempI = parentLabObject.chemContainer.GetYPIndex("O2");
                if (tempI != -1 && !labObj.chemContainer.isInParentLiquid)
                {
                    tempV = parentLabObject.chemContainer.yp_mol[tempI];
                }
                var tempSum = parentLabObject.chemContainer.all_qiti_mol;
                if (tempSum < 0.0000000001)
                {
                    mol = 0;
                }
                else
                {
                    mol = tempV / tempSum;
                }
            }
            else
            {
                // In open air the share is fixed at 0.21. A zero-size or stopped flame stops
                // heating. While heating, the length burns at 0.0005 per second, so a full 0.1
                // lasts 200 seconds. Inside a container the length is not reduced here.
                mol = 0.21f;
                if (gmeFire.GetComponent<ParticleSystem>().startSize == 0 || !gmeFire.GetComponent<ParticleSystem>().isPlaying)
                {
                    iHeatingType_HC = 0;
                }
                if (iHeatingType_HC == 3)
                {
                    var tempM = labObj.chemContainer.GetYPIndex("O2");
                    if (labObj.chemContainer.yp_mol[tempM] > 0)
                    {
                        labObj.chemContainer.yp_mol[tempM] -= 0.0005f * Time.deltaTime;
                    }
                }
            }

            // The share above 0.22 enlarges the flame: 0.5 gives (0.5 - 0.21) * 0.05 + 0.03 =
            // 0.0445. The share of 0.21 in open air falls in the middle band. At 0.03 or below,
            // the flame goes out, greys the core and plays smoke if it was heating.
            if (mol > 0.22)
            {
                gmeFire.GetComponent<ParticleSystem>().startSize = (mol - 0.21f) * 0.05f + 0.03f;
                iHeatingType_HC = 3;
                _KongQiStartSize = 0.03f;
                // Refreshing OldPos here gives the speed check a recent sample when the share
                // drops back into the middle band.
                OldPos = gmeFire.transform.position;
            }
            else if (mol > 0.03)
            {
                gmeFire.GetComponent<ParticleSystem>().startSize = _KongQiStartSize;
                ZhengDangXiMie();
            }
            else
            {
                if (iHeatingType_HC == 3)
                {
                    gmeSmoke.GetComponent<ParticleSystem>().Play();
                }
                iDianRanState = -1;
                iHeatingType_HC = 0;
                gmeHuoXin.GetComponent<MeshRenderer>().material.color = new UnityEngine.Color(0.1f, 0.1f,  0.1f);
                gmeFire.GetComponent<ParticleSystem>().Stop();
            }

            // A used-up length is clamped to 0 and the fire is hidden. The state stays 2, so this
            // repeats every frame.
            if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("O2")] <= 0)
            {
                labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("O2")] = 0;
                if (iHeatingType_HC == 3)
                {
                    gmeSmoke.GetComponent<ParticleSystem>().Play();
                }
                iHeatingType_HC = 0;
                gmeFire.SetActive(false);
                gmeHuoXin.GetComponent<MeshRenderer>().material.color = new UnityEngine.Color(0.1f, 0.1f,  0.1f);
            }

            if (iHeatingType_HC == 3)
            {
                labObj.chemContainer.iHeatingType = 3;
            }
            else
            {
                labObj.chemContainer.iHeatingType = 0;
            }
        }

        // This runs in any state: any active flame with a size in (0, 0.03] gets the speed check,
        // even outside the burn block.
        if (gmeFire.activeSelf
            && gmeFire.GetComponent<ParticleSystem>().startSize <= 0.03f
            && gmeFire.GetComponent<ParticleSystem>().startSize > 0)
        {
            ZhengDangXiMie();
        }
        if (labObj.labRongQi.isZhenDang)
        {
            _ShakeGame();
        }
        // Position and velocity are fixed last, after every transform change in this frame.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
    }

    // 更新连接物体位置

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        // Links are not applied on this layer while the mouse is down.
        if (gameObject.layer == LayerMask.NameToLayer("ZD1_UITouchLab") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // Links that are not "焊接" make the body kinematic and snap it to the link point plus
            // its stored offset.
            if (linkedTo.linkType != "焊接")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                Vector3 toPosition = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                labObj.gmeObj.transform.position = toPosition;
                continue;
            }

            // "焊接" links copy only the linked object's z, and only on this layer or when there is
            // exactly one link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("ZD1_UITouchLab") && labObj.linkedTos.Count != 1)
            {
                continue;
            }

            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
            {
                GameObject gmeLink = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLink.transform.position.z);
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]

    void ZhengDangXiMie()
    {
        // The exact float compare means only a flame at the base size of 0.03 is checked. A speed
        // above 5 units per second puts it out through _KongQiStartSize: moving 0.1 in a
        // 0.016-second frame gives 6.25. The first sample, with OldPos at zero, counts as no
        // movement.
        if (gmeFire.GetComponent<ParticleSystem>().startSize == 0.03f)
        {
            var temp = gmeFire.transform.position;
            float tempDis = 0;
            if(OldPos != Vector3.zero)
            {
                tempDis = Vector3.Distance(temp, OldPos);
            }
            OldPos = temp;

            if(tempDis / Time.deltaTime > 5f)
            {
                _KongQiStartSize = 0;
            }
        }
    }

    // 游戏震

    [MethodImpl(MethodImplOptions.NoInlining)]

    void _ShakeGame()
    {
        // A shake starts only if nothing is linked to this object and it has no links, or just one
        // "焊接" link. Otherwise the request is cleared.
        if (!isShaking && _zhenDang)
        {
            if (labObj.linkedBys.Count == 0
                && (labObj.linkedTos.Count == 0
                    || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "焊接")))
            {
                backupPosition = gameObject.transform.position;
                backupeulerAngles = gameObject.transform.eulerAngles;
                isShaking = true;
                startTimeZD = Time.time;
                _zhenDang = false;
            }
            else
            {
                labObj.labRongQi.isZhenDang = false;
                isShaking = false;
            }
        }

        if (!isShaking)
        {
            return;
        }

        // After 2 seconds the saved pose is restored, the request is cleared, and _KongQiStartSize
        // is set to 0, so a flame in the middle band drops to size 0.
        if (Time.time - startTimeZD > 2f)
        {
            isShaking = false;
            _zhenDang = true;
            gameObject.transform.position = backupPosition;
            gameObject.transform.eulerAngles = backupeulerAngles;
            labObj.labRongQi.isZhenDang = false;
            _KongQiStartSize = 0;
            return;
        }

        // The angle moves by speedZD * deltaTime toward maxRadZD and then back toward minRadZD,
        // with boolZD flipping at each end. Values above 180 are negated first.
        if (labObj.labRongQi.boolZD)
        {
            if (labObj.labRongQi.currentRadZD > 180)
            {
                labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;
            }
            if (labObj.labRongQi.currentRadZD < labObj.labRongQi.maxRadZD)
            {
                labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
            }
            else
            {
                labObj.labRongQi.boolZD = false;
                labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
            }
        }
        else
        {
            if(labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD)
            {
                labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
            }
            else
            {
                labObj.labRongQi.boolZD = true;
                labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
            }
        }
        gameObject.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
        // The object is unparented on every shaking frame.
        transform.parent = null;

        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
        {
            foreach (Lab3D.LinkByProperty linkByProperty in labObj.linkByPropertys)
            {
                linkByProperty.isEnable = false;
            }
            foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
            {
                if (linkToProperty.linkType != "焊接")
                {
                    linkToProperty.isEnable = false;
                }
            }
        }
        else
        {
            foreach (Lab3D.LinkByProperty linkByProperty in labObj.linkByPropertys)
            {
                linkByProperty.isEnable = true;
            }
            foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
            {
                linkToProperty.isEnable = true;
            }
        }

        // Decaying 0.015 per second takes a 0.03 flame to 0 in 2 seconds, matching the shake's
        // length. A negative value is clamped to 0.
        if (_KongQiStartSize >= 0)
        {
            _KongQiStartSize -= 0.015f * Time.deltaTime;
        }
        else
        {
            _KongQiStartSize = 0;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void ClearYp_H2(LabObjectChem chem, string Yp)
    {
        // Every entry with a matching symbol loses 0.000001. Because it is called once per frame,
        // the amount removed depends on the frame rate.
        for (int i = 0; i < chem.chemContainer.yp.Count; i++)
        {
            if (chem.chemContainer.yp[i].symbol == Yp)
            {
                chem.chemContainer.yp_mol[i] -= 0.000001f;
            }
        }
    }
}
