/*
 * Registers this GameObject with Lab3D as a lab object and drives an ignition sequence with a
 * visible match and a flare particle system. Awake builds the LabObject: position limits around
 * the desktop, one link-by slot, four link-to slots, a two-entry menu, and the state stored in
 * intDates[0]. Start reads that state back, detaches one marked child when not loading, builds the
 * inner mesh and reapplies the stored transform and rigidbody flags. Each Update advances the
 * ignition states 0→1→2 and resets them whenever exactly one object is linked onto this one. It
 * also keeps rigidbody, link positions and clamping in step, then writes the state back to
 * intDates[0]. OnTriggerStay passes ignition on to a nearby MuTiao_S when the flare plays close
 * under its fire.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using cH8IXcwQY4Peh2qpAn;
using vJiGl01UUJfXfNWas3;

public class _JiuJingDeng_S : MonoBehaviour
{
    #region Fields

    private GameObject gmeObjMain;
    /// <summary>
    /// Child found by name prefix whose world position becomes the link-by point each frame.
    /// </summary>
    private GameObject linkByCenter;
    public GameObject gmeHuoChai;
    public GameObject gmeFire;
    public GameObject gmeFlare_JJD;

    /// <summary>
    /// Child mesh filter that receives the mesh generated in Start.
    /// </summary>
    private MeshFilter innerMeshFilter;
    private Mesh       initMesh;
    /// <summary>
    /// Factor applied to every value in the mesh table; Awake sets it to 1, so the table values are
    /// used unchanged.
    /// </summary>
    private float      initMeshScale;

    /// <summary>
    /// Shared record that Lab3D reads for linking, clamping, menus and saved state; built in Awake
    /// and used by every other method here.
    /// </summary>
    private LabObject labObj;
    public  int       iDianRanState; //是否在点燃状态（0未点燃，1火柴点燃，2酒精灯点燃）

    /// <summary>
    /// Time of the last restarted tween, compared against Time.time so the match tween is reissued
    /// at most once a second while in state 1.
    /// </summary>
    private float _addiTween; //火柴头移动动作的计时

    #endregion

    #region Methods

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()
    {
        #region 子级物体处理

        // Only while loading, the first child whose name contains the marker string is
        // unregistered from labObjs and destroyed at once; break stops after that single match.
        if (Lab3D.isLoading)
        {
            IEnumerator e =
                base.transform.GetEnumerator();

            try
            {

                // Children whose name lacks the marker substring (IndexOf returns -1) are skipped.
                while (e.MoveNext())
                {
                    var childTransform =
                        (Transform)e.Current;

                    if (childTransform.gameObject.name
                                      .IndexOf(DyyVDbaRvM1YfIq9il.KX0HrYNeb(20598))
                        == -1)
                    {
                        continue;
                    }
                    Lab3D.labObjs.Remove(
                        Lab3D.FindLabObjectByGameObject(
                            childTransform.gameObject
                        )
                    );
                    UnityEngine.Object.DestroyImmediate(
                        childTransform.gameObject
                    );
                    break;
                }

            }
            finally
            {
                (e as IDisposable)?.Dispose();
            }
        }

        #endregion

        gmeObjMain = this.gameObject;

        #region 连接参数

        {
            // Must be found before UpdateLinkByPropertys runs at the end of Awake, which reads its
            // position.
            linkByCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, DyyVDbaRvM1YfIq9il.KX0HrYNeb(20182));
            // Flare starts hidden and stopped; it is only turned on when the state reaches 2.
            gmeFlare_JJD.SetActive(false);
            gmeFlare_JJD.GetComponent<ParticleSystem>()
                        .Stop();
            gmeHuoChai.SetActive(false);
            // While hidden, the match is parked far outside the scene so its position cannot lie
            // near any real point.
            gmeHuoChai.transform.position = new Vector3(1e+8f, 1e+8f, 1e+8f);
            // Post-increment uses the current counter and then advances it, so each instance gets
            // a distinct numbered name.
            gmeObjMain.name = DyyVDbaRvM1YfIq9il.KX0HrYNeb(20630) + Lab3D.ObjNameNO++;
            innerMeshFilter =
                Lab3D.GetChildGameObjectStartsWith(gmeObjMain, DyyVDbaRvM1YfIq9il.KX0HrYNeb(20658))
                        .GetComponent<MeshFilter>();
            initMeshScale = 1f;

            labObj       = new LabObject();

            #region 其他

            labObj.gmeObj       = gmeObjMain;
            labObj.name         = gmeObjMain.name;
            labObj.parentName   = "";
            labObj.prefabName =
                DyyVDbaRvM1YfIq9il
                    .KX0HrYNeb(
                        20680);
            labObj.type = DyyVDbaRvM1YfIq9il.KX0HrYNeb(20724);
            labObj.position0 =
                base.transform.position;
            labObj.eulerAngles0 =
                base.transform.eulerAngles;
            labObj.scale0 =
                base.transform.localScale;
            labObj.isCastShadows = true;
            labObj.isSeparateXZ = true;
            labObj.isRigidbody     = true;
            labObj.isUseGravity = true;
            labObj.isKinematic  = false;
            labObj.mass =
                labObj.gmeObj.GetComponent<Rigidbody>()
                      .mass;
            labObj.limitPXType = 2;
            labObj.limitPYType = 2;
            labObj.limitPZType  = 2;
            // Position limits: x and z are inset 0.03 from the desktop bounds and y may rise 3
            // above the desktop top; e.g. desktopMin.x = -1 gives a minimum x of -0.97.
            labObj.limitMinPosition =
                new Vector3(
                    Lab3D.labScene.desktopMin.x +
                    0.03f,
                    Lab3D.labScene.desktopMin.y,
                    Lab3D.labScene.desktopMin.z +
                    0.03f
                );
            labObj.limitMaxPosition =
                new Vector3(
                    Lab3D.labScene.desktopMax.x -
                    0.03f,
                    Lab3D.labScene.desktopMax.y +
                    3f,
                    Lab3D.labScene.desktopMax.z -
                    0.03f
                );
            labObj.limitEXType = 1;
            labObj.limitEYType = 1;
            labObj.limitEZType = 1;
            labObj.limitMinEulerAngles =
                new Vector3(
                    0f,
                    0f,
                    0f
                ); //对应3D物体最小欧拉角度（deg，全部限制）

            #endregion

            #region 联动关系

            #region linkBy

            // Single link-by slot taking at most one partner, accepted within ±0.02 in x and z and
            // with no y tolerance.
            var linkBy = new Lab3D.LinkByProperty();

            linkBy.linkType     = DyyVDbaRvM1YfIq9il.KX0HrYNeb(20724);
            linkBy.linkNameSW   = DyyVDbaRvM1YfIq9il.KX0HrYNeb(20182);
            linkBy.maxLinkCount = 1;
            linkBy.rangeMin.x   = -0.02f;
            linkBy.rangeMax.x   = 0.02f;
            linkBy.rangeMin.y   = 0f;
            linkBy.rangeMax.y   = 0f;
            linkBy.rangeMin.z   = -0.02f;
            linkBy.rangeMax.z   = 0.02f;
            labObj.linkByPropertys.Add(linkBy);

            #endregion

            #region linkTo

            // Four link-to slots; all receive this object's position each frame in
            // UpdateLinkToPropertys.
            var linkTo = new Lab3D.LinkToProperty();

            linkTo.linkType     = DyyVDbaRvM1YfIq9il.KX0HrYNeb(20142);
            linkTo.linkNameSW   = DyyVDbaRvM1YfIq9il.KX0HrYNeb(20724);
            linkTo.position     = new Vector3(0f, 0f, 0f);
            linkTo.yRevType     = 1;
            linkTo.ryRevType    = 1;
            linkTo.rangeMin.y   = 0f;
            linkTo.ry           = 0.01f;
            labObj.linkToPropertys.Add(linkTo);

            linkTo = new Lab3D.LinkToProperty();

            linkTo.linkType     = DyyVDbaRvM1YfIq9il.KX0HrYNeb(20750);
            linkTo.linkNameSW   = DyyVDbaRvM1YfIq9il.KX0HrYNeb(20724);
            linkTo.position     = new Vector3(0f, 0f, 0f);
            linkTo.yRevType     = 1;
            linkTo.rangeMin.y   = 0f;
            labObj.linkToPropertys.Add(linkTo);

            linkTo = new Lab3D.LinkToProperty();

            linkTo.linkType     = DyyVDbaRvM1YfIq9il.KX0HrYNeb(20772);
            linkTo.linkNameSW   = DyyVDbaRvM1YfIq9il.KX0HrYNeb(20724);
            linkTo.position     = new Vector3(0f, 0f, 0f);
            linkTo.yRevType     = 1;
            linkTo.rangeMin.y   = 0f;
            labObj.linkToPropertys.Add(linkTo);

            linkTo = new Lab3D.LinkToProperty();

            linkTo.linkType     = DyyVDbaRvM1YfIq9il.KX0HrYNeb(20788);
            linkTo.linkNameSW   = DyyVDbaRvM1YfIq9il.KX0HrYNeb(20788);
            linkTo.position     = new Vector3(0f, 0f, 0f);
            linkTo.yRevType     = 1;
            linkTo.rangeMin.y   = 0f;
            labObj.linkToPropertys.Add(linkTo);

            #endregion

            #endregion

            Lab3D.AddTCBoxA(
                labObj,
                DyyVDbaRvM1YfIq9il.KX0HrYNeb(20724)
            );

            // Slot 0 of intDates carries the state between frames: Update writes it last, Start
            // reads it back.
            labObj.intDates.Add(iDianRanState);

            #region 右键菜单参数

            labObj.isMenuEnable    = true;
            labObj.labMenu         = new LabMenu();
            labObj.labMenu.menuPosition =
                new Vector3(
                    35f,
                    0f,
                    0f
                );
            // Two entries; entry 0 starts enabled and is recomputed every Update, entry 1 starts
            // disabled.
            labObj.labMenu.iCount  = 2;
            labObj.labMenu.strMenu = new string[2];
            labObj.labMenu.strMenu[0] =
                DyyVDbaRvM1YfIq9il
                    .KX0HrYNeb(
                        20814);
            labObj.labMenu.strMenu[1] =
                DyyVDbaRvM1YfIq9il
                    .KX0HrYNeb(
                        20510);
            labObj.labMenu.iMenuState    = new int[2];
            labObj.labMenu.iMenuState[0] = 1;
            labObj.labMenu.iMenuState[1] = 0;

            #endregion

            Lab3D.labObjs.Add(
                labObj
            ); //将物体加入labObjList列表中
        }

        #endregion

        // Both updates need labObj fully built, which is why they come after the block above.
        UpdateLinkByPropertys();

        #region 联动动态参数

        UpdateLinkToPropertys();

        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Start()
    {
        #region 子级物体处理

        // Outside loading, the first marked child is reparented to this object's parent and, if
        // registered, its lab object records this object's name as parentName.
        if (!Lab3D.isLoading)
        {
            IEnumerator e =
                base.transform.GetEnumerator();

            try
            {

                while (e.MoveNext())
                {
                    var childTransform =
                        (Transform)e.Current;

                    if (childTransform.gameObject.name
                                      .IndexOf(DyyVDbaRvM1YfIq9il.KX0HrYNeb(20598))
                        == -1)
                    {
                        continue;
                    }
                    childTransform.SetParent(
                        base.gameObject.transform.parent
                    ); //取消父子级关系
                    if (Lab3D.FindLabObjectByGameObject(
                            childTransform.gameObject
                        )
                        == null)
                    {
                        // A child with no LabObject keeps the new parent but gets no parentName.
                        break;
                    }
                    Lab3D.FindLabObjectByGameObject(childTransform.gameObject)
                         .parentName = labObj.name;
                    break;
                }

            }
            finally
            {
                (e as IDisposable)?.Dispose();
            }
        }

        #endregion

        // Restores the state from the saved slot so ignition resumes where intDates[0] left it.
        iDianRanState = labObj.intDates[0];

        #region 网格设置

        {
            // Three rows of two values, each multiplied by initMeshScale and passed with n and d
            // to LabMesh.CreatMesh; with scale 1 the first row is 0.008 and 0.0265.
            var n = 3;
            var d = 6f;

            float[,]
                radiusHeights =
                    new float[n, 2];

            radiusHeights[0, 0] = 0.008f * initMeshScale;
            radiusHeights[0, 1] = 0.0265f * initMeshScale;
            radiusHeights[1, 0] = 0.012f * initMeshScale;
            radiusHeights[1, 1] = 0.0267f * initMeshScale;
            radiusHeights[2, 0] = 0.036f * initMeshScale;
            radiusHeights[2, 1] = 0.0395f * initMeshScale;

            initMesh = new Mesh();
            initMesh = LabMesh.CreatMesh(
                n,
                d,
                radiusHeights,
                true,
                true,
                true
            );
        }

        #endregion

        // Replaces the inner child's mesh with the generated one.
        innerMeshFilter.mesh = initMesh;

        #region Transform设置

        labObj.gmeObj.transform.position =
            labObj.position0;
        // Rotation is reset to identity before Rotate so the stored angles apply from a known
        // start instead of on top of the current rotation.
        labObj.gmeObj.transform.rotation =
            Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale =
            labObj.scale0;

        #endregion

        #region 连接设置

        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        #region 默认自身状态改变一次

        // Clamps position and velocity once at start so the object begins inside its limits.
        Lab3D.FixPosition(labObj);

        //FixEulerAngle不需要
        Lab3D.FixVelocity(labObj);

        #endregion

        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void LateUpdate()
    {

    }
    /// <summary>
    /// Ignition passes on only if the root's name is longer than 6 characters and starts with the
    /// marker, this flare is playing, and the root has a MuTiao_S.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnTriggerStay(Collider other)
    {
        var rootGameObject =
            Lab3D.GetRootGameObjectFormChild(
                other.gameObject,
                1
            );

        if (rootGameObject.transform.name.Length > 6 &&
            rootGameObject.transform.name.Substring(0, 6)
            == DyyVDbaRvM1YfIq9il.KX0HrYNeb(20922) &&
            gmeFlare_JJD.GetComponent<ParticleSystem>()
                        .isPlaying &&
            rootGameObject.transform.GetComponent<MuTiao_S>() != null)
        {
            var _MuTiao_S = rootGameObject.transform.GetComponent<MuTiao_S>();

            // Alignment test: flare and target fire within 0.01 in x, target fire less than 0.1
            // above the flare and not below gmeFire. E.g. flare y 0.20, gmeFire y 0.15, target
            // fire y 0.25: 0.05 < 0.1 and 0.10 ≥ 0, so it ignites.
            if (Mathf.Abs(
                    gmeFlare_JJD.transform.position.x -
                    _MuTiao_S.gmeFire.transform.position.x
                )
                < 0.01f &&
                _MuTiao_S.gmeFire.transform.position.y - gmeFlare_JJD.transform.position.y < 0.1f &&
                _MuTiao_S.gmeFire.transform.position.y - gmeFire.transform.position.y >= 0f)
            {
                // Puts the target into its own ignition flow and moves its match to its bottom
                // marker.
                _MuTiao_S.iDianRanState       = 1;
                _MuTiao_S.labObj.isDianRaning = true;
                _MuTiao_S.gmeHuoChai.transform.localPosition = _MuTiao_S.gmeBottom.localPosition;
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Update()
    {
        #region 点燃状态

        // While ignition is requested: state 0 starts the match tween, state 1 waits for arrival,
        // and a single linked-by object cancels the request.
        if (labObj.isDianRaning)
        {
            if (labObj.linkedBys.Count == 1)
            {
                labObj.isDianRaning = false;
                iDianRanState       = 0;
            }
            else if (iDianRanState == 0)
            {
                // The match appears at a fixed local offset, then tweens for 1 second to a world
                // point offset (0.0226, 0.1172, 0) from this object.
                gmeHuoChai.transform.localPosition = new Vector3(
                    0.123f,
                    0.1172f,
                    0f
                );
                gmeHuoChai.SetActive(true);
                iTween.MoveTo(
                    gmeHuoChai,
                    base.gameObject.transform.position +
                    new Vector3(0.0226f, 0.1172f, 0f),
                    1f
                );
                iDianRanState = 1;
            }
            else if (iDianRanState == 1)
            {
                // Arrival means within 0.001 of the target point; only then is the match hidden
                // and parked, the flare started and the state set to 2.
                if (Vector3.Distance(
                        gmeHuoChai.transform.position,
                        base.gameObject.transform.position +
                        new Vector3(0.0226f, 0.1172f, 0f)
                    )
                    < 0.001f)
                {
                    labObj.isDianRaning = false;
                    gmeHuoChai.SetActive(false);
                    gmeHuoChai.transform.position = new Vector3(1e+8f, 1e+8f, 1e+8f);
                    gmeFlare_JJD.SetActive(true);
                    gmeFlare_JJD.GetComponent<ParticleSystem>()
                                .Play();
                    iDianRanState = 2;
                    iTween.Stop(
                        gmeHuoChai
                    );
                }
                else if (Time.time - _addiTween > 1f)
                {
                    iTween.MoveTo(
                        gmeHuoChai,
                        base.gameObject.transform.position +
                        new Vector3(0.0226f, 0.1172f, 0f),
                        1f
                    );
                    _addiTween = Time.time;
                }
            }
        }
        else if (iDianRanState == 2)
        {
            // In state 2, the match is kept hidden and the flare is restarted only when inactive,
            // so Play is not called every frame.
            if (gmeHuoChai.activeSelf)
            {
                gmeHuoChai.SetActive(false);
                gmeHuoChai.transform.position = new Vector3(1e+8f, 1e+8f, 1e+8f);
            }

            if (!gmeFlare_JJD.activeSelf)
            {
                gmeFlare_JJD.SetActive(true);
                gmeFlare_JJD.GetComponent<ParticleSystem>()
                            .Play();
            }

            // labObj.mass drops by 0.00003 per second while above 0.1; e.g. one minute removes
            // 0.0018.
            if (labObj.mass > 0.1f)
            {
                labObj.mass -= 0.00003f * Time.deltaTime;
            }
        }

        #endregion

        // Menu entry 0 is enabled only when unlit and nothing is linked onto this object.
        if (iDianRanState == 0 &&
            labObj.linkedBys.Count <= 0)
        {
            labObj.labMenu.iMenuState[0] = 1;
        }
        else { labObj.labMenu.iMenuState[0] = 0; }

        // Exactly one linked-by object forces state 0 and stops the flare every frame it stays
        // linked.
        if (labObj.linkedBys.Count == 1)
        {
            iDianRanState = 0;
            gmeFlare_JJD.SetActive(false);
            gmeFlare_JJD.GetComponent<ParticleSystem>()
                        .Stop();
        }

        #region 连接脚本的硬编代码

        #region 更新自身状态参数

        // While on the named layer with the mouse down, gravity is off and the body sleeps with
        // zero velocity, so it holds where it is placed.
        if (gmeObjMain.layer == LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) &&
            Lab3D.mouseState == MouseState.DOWN)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity  = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            // At or below y = 0.001 the body becomes kinematic so it cannot fall further; above
            // that the stored flag is restored.
            if (labObj.gmeObj.transform.position.y <= 0.001f)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
            }
            else
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            }
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();

            // Only vertical velocity is kept, so horizontal drift is cancelled every frame.
            labObj.gmeObj.GetComponent<Rigidbody>()
                  .velocity =
                new Vector3(
                    0f,
                    labObj.gmeObj.GetComponent<Rigidbody>()
                          .velocity.y,
                    0f
                );
        }

        #endregion

        // Order matters: refresh this object's link points, let Lab3D resolve links, snap to any
        // partner, clamp, then refresh again so others read the clamped position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();

        //fix
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        #endregion

        // Saves the final state of this frame for Start and for anything reading intDates.
        labObj.intDates[0] = iDianRanState;
    }

    ///<summary>
    ///  对连接的LabObject进行驱动
    ///</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {
        // Assumes the single slot added in Awake exists at index 0.
        labObj.linkByPropertys[0].position = linkByCenter.transform.position;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        foreach (var linkToProperty in labObj.linkToPropertys)
        {
            // All link-to slots share the object's pivot position, since every one was created
            // with a zero offset.
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    ///<summary>
    ///  对连接的LabObject关系进行更新
    ///</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        // Skipped during the mouse-down case so snapping does not fight the placement done in
        // Update.
        if (gmeObjMain.layer == LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588))
            && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }

        foreach (var linkedTo in labObj.linkedTos)
        {
            // For any link type other than the marker one, the body becomes kinematic and is
            // placed at the partner's link-by point plus the stored offset; e.g. (0.1, 0.05, 0) +
            // (0, 0.02, 0) gives (0.1, 0.07, 0).
            if (linkedTo.linkType
                != DyyVDbaRvM1YfIq9il.KX0HrYNeb(716))
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                var pos = labObj.gmeObj.transform.position =
                    linkedTo.linkByProperty.position +
                    linkedTo.relativePosition;
                labObj.gmeObj.transform.position = pos;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) ||
                     labObj.linkedTos.Count
                     == 1)
            {
                // For the marker type, only z is copied from the partner found by guid; a missing
                // partner is skipped.
                var linkedByContect =
                    Lab3D.FindLabObjectByGuid(linkedTo.guid);

                if (linkedByContect == null)
                {
                    continue;
                }
                var linkedGameObject = linkedByContect.gmeObj;
                labObj.gmeObj.transform.position = new Vector3(
                    labObj.gmeObj.transform.position.x,
                    labObj.gmeObj.transform.position.y,
                    linkedGameObject.transform.position.z
                );
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public _JiuJingDeng_S()
    {
        xrUtBVoaXtCT6B0w6a.pAGeiHyzAbsKF();
    }

    #endregion
}
