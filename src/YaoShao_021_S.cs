/*
 * Drives a hand-held lab tool through one transfer: it picks up a 5 g load of "KMnO" at the
 * YaoPing bottle and pours it into the _ShiGuang tube. Start caches child markers and both
 * containers' chem data. Trigger callbacks move the tool with iTween and set the shared flags
 * (_gmeYan.activeSelf as "loaded", stepnum, _shangSheng). Update does the per-frame work of
 * rising, dosing and shrinking the load. The order is: touch the bottle and glide to Link2, rise
 * to Link1 while loaded, then reach YsPos in a tilted tube, which adds 5 g over about one second.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class YaoShao_021_S : MonoBehaviour
{
    public GameObject YaoPing; //药瓶
    public GameObject _ShiGuang; //试管
    public GameObject _XiKouPingGai; //吸口平盖
    
    /// <summary>
    /// The tool's contact point, compared with the bottle's Link1 marker and the tube's YsPos
    /// marker.
    /// </summary>
    private GameObject _Link; //连接

    private GameObject _LinkByCenter1;
    private GameObject _LinkByCenter2;
    private GameObject _gmeYan;
    private GameObject YsPos;
    private GameObject YsMovepos;
    /// <summary>
    /// Timestamps of stay calls at YsPos while loaded; only the first entry is compared against,
    /// and the list is cleared when the tool is sent away empty.
    /// </summary>
    private List<float> _time = new List<float>(); //时间

    private bool _shangSheng;
    /// <summary>
    /// OnTriggerStay sets this to 1 and resets it to 0 in the same call, so a new pick-up can start
    /// on the next bottle contact.
    /// </summary>
    public int stepnum; //步参数
    bool _isAdding;
    /// <summary>
    /// Running total for the current transfer, built from unclamped per-frame amounts.
    /// </summary>
    float fAdded;
    void Start()
    {
        transform.localEulerAngles = new Vector3(0, 0, 0);
        YsPos = Lab3D.GetChildGameObjectStartsWith(_ShiGuang, "YsPos");
        _Link = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "Link");
        _gmeYan = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "GmeYan");
        _gmeYan.SetActive(false);
        YsMovepos = Lab3D.GetChildGameObjectStartsWith(_ShiGuang, "YsMoveFixedPos");
        _LinkByCenter1 = Lab3D.GetChildGameObjectStartsWith(YaoPing, "Link1");
        _LinkByCenter2 = Lab3D.GetChildGameObjectStartsWith(YaoPing, "Link2");
        // The tube gets reaction speed 2 and dissolving on; the bottle is stocked with 80 g of
        // "KMnO" and its menu disabled.
        foreach (var v in Lab3D.labObjs)
        {
            if (v.gmeObj == _ShiGuang)
            {
                labShiGuan = v as LabObjectChem;
                labShiGuan.chemContainer.fanYingSpeed = 2f;
                labShiGuan.chemContainer.isDissolving = true;
            }
            if (v.gmeObj == YaoPing)
            {
                labZenvanoMengSuanJia = v as LabObjectChem;
                labZenvanoMengSuanJia.chemContainer.AddYP_By_g("KMnO", 80f);
                labZenvanoMengSuanJia.isMenuEnable = false;
            }
        }

    }

    public LabObjectChem labShiGuan;
    public LabObjectChem labZenvanoMengSuanJia;

    private void Update()
    {
        // While held on the "zuoye" layer, an empty tool tilts to -80 degrees about z with its
        // "saimiangai" child reset, and a loaded tool's box collider stops being a trigger.
        if (transform.gameObject.layer == LayerMask.NameToLayer("zuoye") && Lab3D.mouseState == MouseState.DOWN)
        {
            if (_gmeYan.activeSelf == false)
            {
                this.transform.localEulerAngles = new Vector3(0, 0, -80);
                Lab3D.GetChildGameObjectStartsWith(this.gameObject, "saimiangai").transform.localEulerAngles = new Vector3(0, 0, 0);
            }
            else
                GetComponent<BoxCollider>().isTrigger = false;
        }

        // Only an empty tool directly above Link1 (x within 0.01) becomes a trigger, which lets
        // the bottle's trigger callbacks fire.
        if (Mathf.Abs(_Link.transform.position.x - _LinkByCenter1.transform.position.x) < 0.01f)
            if (_Link.transform.position.y > _LinkByCenter1.transform.position.y)
                if (_gmeYan.activeSelf == false)
                    GetComponent<BoxCollider>().isTrigger = true;

        if (_isAdding)
        {
            //本帧添加的高锰酸钾质量
            float dMass = 5 * Time.deltaTime;
            // Clamps the last frame so the tube gets exactly 5 g, e.g. 4.95 g added and dMass 0.1
            // gives 0.05 g and ends the transfer.
            if (fAdded + dMass >= 5)
            {
                dMass = 5 - fAdded;
                _isAdding = false;
            }
            labShiGuan.chemContainer.AddYP_By_g("KMnO", dMass);
            // Grows by the unclamped amount, so it can pass 5 on the last frame; only the clamped
            // dMass reaches the tube.
            fAdded += 5 * Time.deltaTime;
            if (_isAdding)
            {
                // Scales the load by the share still to pour, e.g. 2 g added gives 0.6.
                float left = (5 - fAdded) / 5f;
                _gmeYan.transform.localScale = new Vector3(left, left, left);
            }
            else
            {
                _gmeYan.transform.Find("GmeYanJiuJing").gameObject.SetActive(false);
                _gmeYan.SetActive(false);
                // Levels the tool only when its angles equal 45 or 315 about x exactly.
                if (transform.localEulerAngles == new Vector3(45f, 0f, 0f) || this.transform.localEulerAngles == new Vector3(315f, 0, 0))
                    iTween.RotateTo(this.gameObject, new Vector3(0, 0, 0), 1f);
            }
        }

        if (transform.position.y >= _LinkByCenter1.transform.position.y)
            _shangSheng = false;

        if (_shangSheng == true)
        {
            if (transform.position.y < _LinkByCenter1.transform.position.y)
            {
                float y = transform.position.y;
                // Moves by the Link2-to-Link1 gap every 0.2 s; if Link2 is below Link1 the gap is
                // negative and the tool rises, e.g. a -0.1 gap gives 0.5 units per second.
                y -= (_LinkByCenter2.transform.position.y - _LinkByCenter1.transform.position.y) / 0.2f * Time.deltaTime;
                transform.position = new Vector3(transform.position.x, y, transform.position.z);
            }
        }
    }



    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == YaoPing.name)
        {
            // Needs an idle, empty tool and a bottle with no linked objects; the load is reset to
            // full size, the tool glides 1.5 s to Link2 and the drag is released.
            if (stepnum == 0 && _gmeYan.activeSelf == false && labZenvanoMengSuanJia.linkedBys.Count == 0)
            {
                _gmeYan.transform.localScale = new Vector3(1, 1, 1);
                iTween.MoveTo(this.gameObject, _LinkByCenter2.transform.position, 1.5f);
                Lab3D.mouseState = MouseState.UP;
            }
        }
        // Touching "XiKouPingGai" while empty takes 5 g out of the bottle.
        if (other.transform.name == ("XiKouPingGai"))
        {
            if (_gmeYan.activeSelf == false)
            {
                if (labZenvanoMengSuanJia.linkedBys.Count == 0)
                    ZenvanoMengSuanJia();
            }
        }
        if (other.transform.name == _ShiGuang.name && _gmeYan.activeSelf)
        {
            // Accepts a tube tilted 45-90 or 270-315 degrees about z: the tool sits 90 degrees off
            // the tube, its child is set for that side, the tube's capsule becomes a trigger and
            // the tool glides 1.5 s to YsPos.
            if (_ShiGuang.transform.localEulerAngles.z >= 45 && _ShiGuang.transform.localEulerAngles.z <= 90)
            {
                transform.localEulerAngles = _ShiGuang.transform.localEulerAngles - new Vector3(0, 0, 90);
                Lab3D.GetChildGameObjectStartsWith(this.gameObject, "saimiangai").transform.localEulerAngles = new Vector3(0, 0, 0);
                _ShiGuang.GetComponent<CapsuleCollider>().isTrigger = true;
                var pos = YsPos.transform.position;
                iTween.MoveTo(this.gameObject, pos, 1.5f);
            }
            else if (_ShiGuang.transform.localEulerAngles.z >= 270 && _ShiGuang.transform.localEulerAngles.z <= 315)
            {
                transform.localEulerAngles = _ShiGuang.transform.localEulerAngles - new Vector3(0, 0, 90);
                Lab3D.GetChildGameObjectStartsWith(this.gameObject, "saimiangai").transform.localEulerAngles = new Vector3(0, 180, 180);
                _ShiGuang.GetComponent<CapsuleCollider>().isTrigger = true;
                var pos = YsPos.transform.position;
                iTween.MoveTo(this.gameObject, pos, 1.5f);
            }
        }
    }

    /// <summary>
    /// 高锰酸钾质量变化
    /// </summary>
    private void ZenvanoMengSuanJia()
    {
        for (var i = 0; i < labZenvanoMengSuanJia.chemContainer.yp.Count; i++)
        {

            // Each "KMnO" entry loses 5 g in moles, e.g. a molar mass of 100 removes 0.05 mol, and
            // the container is recalculated.
            if (labZenvanoMengSuanJia.chemContainer.yp[i].symbol != "KMnO")
                continue;

            var gmsj = ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("KMnO")];
            //5克对应的物质的量
            var avgfzl = 5 / gmsj.fenziliang;
            labZenvanoMengSuanJia.chemContainer.yp_mol[i] -= avgfzl;
            LabRongQi.UpdateChemContainer(labZenvanoMengSuanJia.chemContainer, 0f);
        }
    }


    private void OnTriggerStay(Collider other)
    {
        // An exact y match with Link2 means the move from OnTriggerEnter has finished; this marks
        // the tool loaded and starts the rise.
        if (other.transform.name == YaoPing.name)
            if (this.transform.position.y == _LinkByCenter2.transform.position.y)
            {
                _shangSheng = true;
                _gmeYan.SetActive(true);
                stepnum = 1;
            }

        // Runs in the same call right after stepnum is set to 1 above.
        if (other.transform.name == YaoPing.name && stepnum == 1)
        {
            iTween.RotateTo(this.gameObject, new Vector3(0, 0, 0), 1f);
            stepnum = 0;
        }

        if (other.transform.name == _XiKouPingGai.name)
        {
            var pos = transform.position;
            // Keeps the tool at y 0.155 or higher and on z = 0 while touching the cap.
            if (transform.position.y < 0.155f)
                this.transform.position = new Vector3(pos.x, 0.155f, 0f);
        }

        if (other.name == _ShiGuang.name)
        {
            // At YsPos a loaded tool pours; an empty one glides to YsMovepos, the drag is released
            // and the timestamps are cleared.
            if (UnityEngine.Vector3.Distance(_Link.transform.position, YsPos.transform.position) <= 0.001f)
            {
                if (_gmeYan.activeSelf)
                {
                    _time.Add(UnityEngine.Time.time);
                    // True only for stay calls sharing the first entry's Time.time, so adding
                    // starts once per arrival.
                    if (_time[_time.Count - 1] - _time[0] <= 0f)
                    {
                        _isAdding = true;
                        fAdded = 0f;
                    }
                    if ((_ShiGuang.transform.localEulerAngles.z >= 45 && _ShiGuang.transform.localEulerAngles.z <= 90)
                        || (_ShiGuang.transform.localEulerAngles.z >= 270 && _ShiGuang.transform.localEulerAngles.z <= 315))
                    {
                        var obj = transform.Find("saimiangai").gameObject;
                        //旋转塞子
                        if (obj.transform.localEulerAngles.x == 0)
                        {
                            var start = obj.transform.localEulerAngles.x - 1f;
                            obj.transform.localEulerAngles = new Vector3(start, obj.transform.localEulerAngles.y, obj.transform.localEulerAngles.z);
                        }
                        // Tilts the child at 52.666668 degrees per second; 359 down to 280 is 79
                        // degrees, about 1.5 s.
                        if (obj.transform.localEulerAngles.x > 280)
                        {
                            var left = obj.transform.localEulerAngles.x - UnityEngine.Time.deltaTime * 52.666668f;
                            obj.transform.localEulerAngles = new Vector3(left, obj.transform.localEulerAngles.y, obj.transform.localEulerAngles.z);
                        }
                    }
                }
                else
                {
                    iTween.MoveTo(this.gameObject, YsMovepos.transform.position, 1.5f);
                    Lab3D.mouseState = MouseState.UP;
                    _time.Clear();
                }
            }

            if (_gmeYan.activeSelf == false)
            {
                // Once empty and farther than 0.044 from the tube's origin, the child turns back
                // at the same rate, capped at 359.
                if (UnityEngine.Vector3.Distance(_Link.transform.position, _ShiGuang.transform.position) > 0.044f)
                {
                    var obj = transform.Find("saimiangai").gameObject;
                    if (obj.transform.localEulerAngles.x > 180f && obj.transform.localEulerAngles.x < 359f)
                    {
                        var right = Mathf.Min(obj.transform.localEulerAngles.x + UnityEngine.Time.deltaTime * 52.666668f, 359f);
                        obj.transform.localEulerAngles = new Vector3(right, obj.transform.localEulerAngles.y, obj.transform.localEulerAngles.z);
                    }
                }
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
    }

    private void OnCollisionEnter(Collision other)
    {
        // Any collision puts the tool back on the z = 0 plane.
        transform.position = new Vector3(transform.position.x, transform.position.y, 0);
    }


    /// <summary>
    /// Projects cutPlanePosition onto the forced angle or else oldQingDaoDeg, in radians: y cos + x
    /// sin, so 0 degrees gives y and 90 degrees gives x.
    /// </summary>
    private float YeMian(LabObjectChem labObj)
    {
        float ye;
        if (labObj.labRongQi.isForceDeg)
        {
            ye = labObj.labRongQi.forceDeg * (UnityEngine.Mathf.PI / 180);
        }
        else
            ye = labObj.labRongQi.oldQingDaoDeg * (UnityEngine.Mathf.PI / 180);


        var ph = labObj.labRongQi.cutPlanePosition;
        var zjDistance = ph.y * Mathf.Cos(ye) + ph.x * Mathf.Sin(ye);
        return zjDistance;
    }

    void fun(Vector3 value)
    {
        gameObject.transform.position = value;
    }
}
