/*
 * Drives one handheld lab object through a scripted sequence: it is lowered onto the YaoPing
 * anchor, raised back carrying the _Yan child, carried to the _ShiGuang container and tipped so
 * that 5 units of KMnO4 flow in over one second. Start resolves the anchors and chemistry objects,
 * and seeds the YaoPing container with 80 units of KMnO4. The trigger callbacks detect contact and
 * start iTween moves. Update runs the per-frame parts: the timed transfer, shrinking _Yan, and the
 * rise back to _LinkByCenter1. _gmeYan being active is the shared flag for "loaded", and most
 * branches test it.
 */
using System.Collections.Generic;
using UnityEngine;

public class garvetec_chu_009_YaoShao : MonoBehaviour
{


    public GameObject YaoPing;
    public GameObject _ShiGuang;
    public GameObject _XiKouPingGai;
    /// <summary>
    /// Both lab objects are found in Start by matching the dragged GameObjects against
    /// Lab3D.labObjs, so any value set in the Inspector is replaced.
    /// </summary>
    public LabObjectChem labShiGuan;
    public LabObjectChem labZenvanoMengSuanJia;

    GameObject _Link;
    GameObject _LinkByCenter1, _LinkByCenter2;
    GameObject _gmeYan;
    GameObject YsPos, YsMovepos;

    /// <summary>
    /// Holds Time.time values from stay frames at YsPos. It is cleared only when the object is sent
    /// back to YsMovepos, so its first entry marks the start of a pour.
    /// </summary>
    List<float> _time = new List<float>();
    bool _shangSheng;
    public int stepnum = 0;
    /// <summary>
    /// _isAdding and fAdded track the timed transfer in Update; fAdded counts up toward the fixed
    /// total of 5.
    /// </summary>
    bool _isAdding = false;
    float fAdded = 0;

    void Start()
    {
        _LinkByCenter1 = Lab3D.GetChildGameObjectStartsWith(YaoPing, "_LinkByCenter1");
        _LinkByCenter2 = Lab3D.GetChildGameObjectStartsWith(YaoPing, "_LinkByCenter2");
        transform.localEulerAngles = new Vector3(0f, 0f, 0f);

        YsMovepos = Lab3D.GetChildGameObjectStartsWith(_ShiGuang, "_YsMovepos");

        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == _ShiGuang)
            {
                labShiGuan = labObj as LabObjectChem;

                labShiGuan.chemContainer.fanYingSpeed = 2f;
                labShiGuan.chemContainer.isDissolving = true;
            }
            if (labObj.gmeObj == YaoPing)
            {
                labZenvanoMengSuanJia = labObj as LabObjectChem;

                // Seeds the source container, so each blade contact can later remove 5 units from
                // it.
                labZenvanoMengSuanJia.chemContainer.AddYP_By_g("KMnO4", 80);
                labZenvanoMengSuanJia.isMenuEnable = false;
            }
        }

        _Link = Lab3D.GetChildGameObjectStartsWith(gameObject, "_Link");
        _gmeYan = Lab3D.GetChildGameObjectStartsWith(gameObject, "_Yan");
        // Hidden until the object has reached _LinkByCenter2; its active state is the "loaded"
        // flag for the rest of the script.
        _gmeYan.SetActive(false);
        YsPos = Lab3D.GetChildGameObjectStartsWith(_ShiGuang, "_YsPos");
    }


    // Update is called once per frame
    void Update()
    {
        // When clicked on the Default layer while empty, the object is tilted to -80 on z for
        // scooping. Once it is loaded, the collider becomes solid instead.
        if (transform.gameObject.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == MouseState.DOWN)
        {
            if (!_gmeYan.activeSelf)
            {
                transform.localEulerAngles = new Vector3(0, 0, -80);
                Lab3D.GetChildGameObjectStartsWith(gameObject, "_YaoPing").transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            }
            else
            {
                GetComponent<BoxCollider>().isTrigger = false;
            }
        }

        // The collider becomes a trigger only while empty and positioned straight above
        // _LinkByCenter1, within 0.01 on x. This lets OnTriggerEnter detect YaoPing.
        if (Mathf.Abs(_Link.transform.position.x - _LinkByCenter1.transform.position.x) < 0.01f)
        {
            if (_Link.transform.position.y > _LinkByCenter1.transform.position.y)
            {
                if (!_gmeYan.activeSelf)
                {
                    GetComponent<BoxCollider>().isTrigger = true;
                }
            }
        }

        if (_isAdding)
        {
            // Adds 5 units per second. With deltaTime 0.02, each frame adds 0.1, and the last
            // frame is clipped so the total is exactly 5 after about one second.
            float fAdd = 5 * Time.deltaTime;
            if (fAdded + fAdd >= 5)
            {
                fAdd = 5 - fAdded;
                _isAdding = false;
            }
            labShiGuan.chemContainer.AddYP_By_g("KMnO4", fAdd);
            fAdded += 5 * Time.deltaTime;
            if (_isAdding)
            {
                // Scales _Yan from 1 toward 0 in step with what is left to add. For example, with
                // fAdded at 2.5 the scale is 0.5.
                float fAA = (5 - fAdded) / 5;
                _gmeYan.transform.localScale = new Vector3(fAA, fAA, fAA);
            }
            else
            {
                _gmeYan.transform.Find("_Yan_Guan_Dian").gameObject.SetActive(false);
                _gmeYan.SetActive(false);
                // The exact Euler comparison only matches x of 45 or 315 with zero y and z. Only
                // then is the object rotated back upright.
                if (transform.localEulerAngles == new Vector3(45, 0, 0) || transform.localEulerAngles == new Vector3(315, 0, 0))
                {
                    iTween.RotateTo(gameObject, new Vector3(0f, 0f, 0f), 1f);
                }
            }
        }

        if (transform.position.y >= _LinkByCenter1.transform.position.y)
        {
            _shangSheng = false;
        }
        else if (_shangSheng)
        {
            // While _shangSheng is set, y changes by (c2.y - c1.y)/0.2 per second. When
            // _LinkByCenter2 is below _LinkByCenter1 that difference is negative, so the object
            // rises and crosses the gap in about 0.2 s, stopping at the y check above.
            transform.position = new Vector3(transform.position.x, transform.position.y - (_LinkByCenter2.transform.position.y - _LinkByCenter1.transform.position.y) / 0.2f * Time.deltaTime, transform.position.z);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == YaoPing.name)
        {
            // Descent starts only if the object is empty, the step counter is 0, and nothing is
            // linked to the YaoPing object. Setting mouseState to UP ends the current drag so the
            // iTween move is not overridden.
            if (stepnum == 0 && !_gmeYan.activeSelf && labZenvanoMengSuanJia.linkedBys.Count == 0)
            {
                _gmeYan.transform.localScale = new Vector3(1, 1, 1);
                iTween.MoveTo(gameObject, _LinkByCenter2.transform.position, 1.5f);
                Lab3D.mouseState = MouseState.UP;
            }
        }
        if (other.transform.name == "garvetec_chech_011_Blade" && !_gmeYan.activeSelf && labZenvanoMengSuanJia.linkedBys.Count == 0)
        {
            ZenvanoMengSuanJia();
        }
        if (other.transform.name == _ShiGuang.name && _gmeYan.activeSelf)
        {
            // Only a _ShiGuang tilted to 45–90 or 270–315 degrees on z accepts a pour. The
            // object's rotation matches the tilt offset by 90, the child _YaoPing is flipped for
            // the 270–315 side, and the object then moves to YsPos.
            if (_ShiGuang.transform.localEulerAngles.z >= 45 && _ShiGuang.transform.localEulerAngles.z <= 90)
            {
                transform.localEulerAngles = _ShiGuang.transform.localEulerAngles - new Vector3(0, 0, 90);
                Lab3D.GetChildGameObjectStartsWith(gameObject, "_YaoPing").transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                _ShiGuang.GetComponent<CapsuleCollider>().isTrigger = true;
                iTween.MoveTo(gameObject, YsPos.transform.position, 1.5f);
            }
            else if (_ShiGuang.transform.localEulerAngles.z >= 270 && _ShiGuang.transform.localEulerAngles.z <= 315)
            {
                transform.localEulerAngles = _ShiGuang.transform.localEulerAngles - new Vector3(0, 0, 90);
                Lab3D.GetChildGameObjectStartsWith(gameObject, "_YaoPing").transform.localEulerAngles = new Vector3(0f, 180f, 180f);
                _ShiGuang.GetComponent<CapsuleCollider>().isTrigger = true;
                iTween.MoveTo(gameObject, YsPos.transform.position, 1.5f);
            }
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.transform.name == YaoPing.name)
        {
            // This needs exact float equality with _LinkByCenter2, so it fires only once the
            // iTween move has landed exactly on that point.
            if (transform.position.y == _LinkByCenter2.transform.position.y)
            {
                _shangSheng = true;
                _gmeYan.SetActive(true);
                stepnum = 1;
            }
        }
        // This runs in the same call as the block above, so stepnum returns to 0 at once and the
        // rotation reset to zero starts right after loading.
        if (other.transform.name == YaoPing.name && stepnum == 1)
        {
            iTween.RotateTo(gameObject, new Vector3(0f, 0f, 0f), 1f);
            stepnum = 0;
        }
        if (other.transform.name == _XiKouPingGai.name)
        {
            Vector3 pos = transform.position;
            // Keeps the object at y 0.155 or higher while touching _XiKouPingGai, and also forces
            // z to 0.
            if (transform.position.y < 0.155f)
            {
                transform.position = new Vector3(pos.x, 0.155f, 0);
            }
        }
        if (other.name == _ShiGuang.name)
        {
            GameObject _YaoPing;
            if (Vector3.Distance(_Link.transform.position, YsPos.transform.position) <= 0.001f)
            {
                if (_gmeYan.activeSelf)
                {
                    _time.Add(Time.time);
                    // The difference is zero only when every stored time comes from the current
                    // frame, that is, on the first stay frame after a clear. Only that frame
                    // restarts the transfer.
                    if (_time[_time.Count - 1] - _time[0] <= 0)
                    {
                        _isAdding = true;
                        fAdded = 0f;
                    }
                    if (_ShiGuang.transform.localEulerAngles.z >= 45 && _ShiGuang.transform.localEulerAngles.z <= 90)
                    {
                        _YaoPing = transform.Find("_YaoPing").gameObject;
                        // An x of exactly 0 is nudged to -1, which Unity reads back as 359, so the
                        // > 280 test can then tip the child. From 359 down to 280 is 79 degrees,
                        // which takes 79 / 52.666668 = 1.5 s.
                        if (_YaoPing.transform.localEulerAngles.x == 0)
                        {
                            _YaoPing.transform.localEulerAngles = new Vector3(_YaoPing.transform.localEulerAngles.x - 1, _YaoPing.transform.localEulerAngles.y, _YaoPing.transform.localEulerAngles.z);
                        }
                        if (_YaoPing.transform.localEulerAngles.x > 280)
                        {
                            _YaoPing.transform.localEulerAngles = new Vector3(_YaoPing.transform.localEulerAngles.x - Time.deltaTime * 52.666668f, _YaoPing.transform.localEulerAngles.y, _YaoPing.transform.localEulerAngles.z);
                        }
                    }
                    else if (_ShiGuang.transform.localEulerAngles.z >= 270 && _ShiGuang.transform.localEulerAngles.z <= 315)
                    {
                        _YaoPing = transform.Find("_YaoPing").gameObject;
                        if (_YaoPing.transform.localEulerAngles.x == 0)
                        {
                            _YaoPing.transform.localEulerAngles = new Vector3(_YaoPing.transform.localEulerAngles.x - 1, _YaoPing.transform.localEulerAngles.y, _YaoPing.transform.localEulerAngles.z);
                        }
                        if (_YaoPing.transform.localEulerAngles.x > 280)
                        {
                            _YaoPing.transform.localEulerAngles = new Vector3(_YaoPing.transform.localEulerAngles.x - Time.deltaTime * 52.666668f, _YaoPing.transform.localEulerAngles.y, _YaoPing.transform.localEulerAngles.z);
                        }
                    }
                }
                else
                {
                    // Once unloaded at YsPos, the object goes to YsMovepos and _time is emptied,
                    // ready for the next pour.
                    iTween.MoveTo(gameObject, YsMovepos.transform.position, 1.5f);
                    Lab3D.mouseState = MouseState.UP;
                    _time.Clear();
                }
            }
            // When empty and more than 0.044 from _ShiGuang, the child tilts back up at the same
            // rate. It is clamped at 359, so 280 back to 359 also takes 1.5 s.
            if (!_gmeYan.activeSelf && Vector3.Distance(_Link.transform.position, _ShiGuang.transform.position) > 0.044f)
            {
                _YaoPing = transform.Find("_YaoPing").gameObject;
                if (_YaoPing.transform.localEulerAngles.x > 180 && _YaoPing.transform.localEulerAngles.x < 359)
                {
                    _YaoPing.transform.localEulerAngles = new Vector3(Mathf.Min(_YaoPing.transform.localEulerAngles.x + Time.deltaTime * 52.666668f, 359), _YaoPing.transform.localEulerAngles.y, _YaoPing.transform.localEulerAngles.z);
                }
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
    }

    private void OnCollisionEnter(Collision other)
    {
        // Any physical collision pins the object to the z = 0 plane.
        transform.position = new Vector3(transform.position.x, transform.position.y, 0);
    }

    void fun(Vector3 value)
    {
        // Places the object at the given world position.
        gameObject.transform.position = value;
    }
    


    void ZenvanoMengSuanJia()
    {
        int i;
        // Each KMnO4 entry loses 5 / fenziliang of the KMnO4 entry from its yp_mol. With
        // fenziliang 158, that is about 0.0316. The container is then refreshed after each change.
        for (i = 0; i < labZenvanoMengSuanJia.chemContainer.yp.Count; i++)
        {
            if (labZenvanoMengSuanJia.chemContainer.yp[i].symbol == "KMnO4")
            {
                ChemYP yp_1_KMnO4 = ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("KMnO4")];
                float molOfAdd = 5 / yp_1_KMnO4.fenziliang;

                labZenvanoMengSuanJia.chemContainer.yp_mol[i] -= molOfAdd;

                LabRongQi.UpdateChemContainer(labZenvanoMengSuanJia.chemContainer);
            }
        }
    }
    /// <summary>
    /// 切线方程
    /// </summary>
    float YeMian(LabObjectChem labObj)
    {
        // The angle is forceDeg when isForceDeg is set, and oldQingDaoDeg otherwise. The return
        // value projects cutPlanePosition onto that rotated axis: 0 degrees gives its y, and 90
        // degrees gives its x.
        float fRad;
        if (labObj.labRongQi.isForceDeg)
        {
            fRad = labObj.labRongQi.forceDeg * Mathf.Deg2Rad;
        }
        else
        {
            fRad = labObj.labRongQi.oldQingDaoDeg * Mathf.Deg2Rad;
        }
        return labObj.labRongQi.cutPlanePosition.y * Mathf.Cos(fRad) + labObj.labRongQi.cutPlanePosition.x * Mathf.Sin(fRad);
    }








}
