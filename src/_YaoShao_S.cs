/*
 * Moves an object that carries a load of "K+" from the YaoPing container into the _ShiGuang
 * container, and animates that transfer. Start finds marker children and the two containers'
 * LabObjectChem records. The trigger callbacks move the object with iTween, show the _gmeYan load
 * child and advance stepnum. Update then lifts the object, switches its collider between trigger
 * and solid, and meters 5 units of "K+" into _ShiGuang while shrinking the load. These steps
 * coordinate through shared state: _shangSheng, _isAdding, stepnum, _gmeYan's active state and the
 * _time list that OnTriggerStay fills.
 */
using System.Collections.Generic;
using UnityEngine;
public class _YaoShao_S : MonoBehaviour
{

    public GameObject YaoPing;
    public GameObject _ShiGuang;
    public GameObject _XiKouPingGai;
    GameObject _Link;
    GameObject _LinkByCenter1;
    GameObject _LinkByCenter2;
    GameObject _gmeYan;
    GameObject YsPos;
     GameObject YsMovepos;
    public LabObjectChem labShiGuan;
    public LabObjectChem labZenvanoMengSuanJia;

    // Start is called before the first frame update
    void Start()
    {
        // Marker children are found by name prefix and read every frame afterwards, so each named
        // child must exist under its parent.
        _Link = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "_Link");
        _LinkByCenter1 = Lab3D.GetChildGameObjectStartsWith(YaoPing, "LinkByCenter1");
        _LinkByCenter2 = Lab3D.GetChildGameObjectStartsWith(YaoPing, "LinkByCenter2");
        _gmeYan = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "_YaoShao_S");
        YsPos = Lab3D.GetChildGameObjectStartsWith(_ShiGuang, "YsPos");
        YsMovepos = Lab3D.GetChildGameObjectStartsWith(_ShiGuang, "YsMovepos");
        // The load starts hidden; its active state is the main "carrying" flag checked by Update
        // and by every trigger callback.
        _gmeYan.SetActive(false);
        

        this.transform.localEulerAngles = new Vector3(0, 0, 0);
        // Lab objects are matched by GameObject reference; if none matches, the fields keep
        // whatever the inspector assigned.
        foreach (LabObject labObj in Lab3D.labObjs)
        {
                if (labObj.gmeObj == _ShiGuang)
                {
                    labShiGuan = labObj as LabObjectChem;
                    labShiGuan.chemContainer.fanYingSpeed = 2;
                    labShiGuan.chemContainer.isDissolving = true;
                }
                if (labObj.gmeObj == YaoPing)
                {
                    labZenvanoMengSuanJia = labObj as LabObjectChem;
                    // YaoPing is stocked with 80 g of "K+"; each scoop removes 5 g, so this covers
                    // 16 scoops.
                    labZenvanoMengSuanJia.chemContainer.AddYP_By_g("K+", 80);
                    labZenvanoMengSuanJia.isMenuEnable = false;
                }

         
        }

    }
    /// <summary>
    /// Amount already moved in the current metering run, counting from 0 to 5.
    /// </summary>
    float fAdded=0;
    // Update is called once per frame
    void Update()
    {
        if (this.gameObject.layer == LayerMask.NameToLayer("Move"))
        {
            // A press while on the Move layer tilts an empty object to -80 on z, while a loaded
            // one gets a solid collider.
            if (Lab3D.mouseState == MouseState.DOWN)
            {
                if (!_gmeYan.activeSelf)
                {
                    this.transform.localEulerAngles = new Vector3(0, 0, -80);
                    this.transform.Find("YaoShao").localEulerAngles = new Vector3(0, 0, 0);
                }
                      
                else 
                {
                    
                    
                        this.GetComponent<BoxCollider>().isTrigger = false;
                    
                }
            }
        }

        // When _Link sits directly above LinkByCenter1 (x within 0.01) and nothing is carried, the
        // collider becomes a trigger so entering YaoPing fires OnTriggerEnter.
        if (Mathf.Abs(_Link.transform.position.x - _LinkByCenter1.transform.position.x) < 0.01f)
        {
            if (_Link.transform.position.y > _LinkByCenter1.transform.position.y)
            {
                if (!_gmeYan.activeSelf)
                {
                    this.GetComponent<BoxCollider>().isTrigger = true;
                }
            }
        }

        if (_isAdding)
        {
            // The rate is 5 per second, so a run lasts about one second. The last step is clamped
            // to reach exactly 5: with fAdded 4.95 and _add 0.1, only 0.05 is added and the run
            // ends.
            float _add = 5 * Time.deltaTime;
            if (fAdded + _add >= 5)
            {
                _add = 5 - fAdded;
                _isAdding = false;
            }
            labShiGuan.chemContainer.AddYP_By_g("K+", _add);
            fAdded = fAdded + 5 * Time.deltaTime;
            if (_isAdding)
            {
                // Load scale follows the remaining share; for example, fAdded 2 gives a scale of
                // (5-2)/5 = 0.6.
                float _egg = (5 - fAdded) / 5;
                this._gmeYan.transform.localScale = new Vector3(_egg, _egg, _egg);
            }
            else
            {
                _gmeYan.transform.Find("_vfx").gameObject.SetActive(false);
                _gmeYan.SetActive(false);
                // The object is only rotated back when it was left at x 45 or 315.
                if (this.transform.localEulerAngles == new Vector3(45, 0, 0) || this.transform.localEulerAngles == new Vector3(315, 0, 0))
                {
                    iTween.RotateTo(this.gameObject, new Vector3(0, 0, 0), 1f);
                }
            }
        }

        // The lift stops once the object reaches LinkByCenter1's height.
        if (this.transform.position.y >= _LinkByCenter1.transform.position.y)
        {
            _shangSheng = false;
        }
        if (_shangSheng)
        {
            if (this.transform.position.y < _LinkByCenter1.transform.position.y)
            {
                float xiadiao = this.transform.position.y;
                // The step is (LinkByCenter2.y - LinkByCenter1.y) / 0.2 per second, so the gap
                // between the markers is covered in 0.2 s. When LinkByCenter2 is lower,
                // subtracting a negative value raises y.
                xiadiao = xiadiao - (_LinkByCenter2.transform.position.y - _LinkByCenter1.transform.position.y) / 0.2f * Time.deltaTime;
                this.transform.position = new Vector3(this.transform.position.x, xiadiao, this.transform.position.z);
            }
        }
    }

    /// <summary>
    /// Set when the load is picked up at LinkByCenter2, and cleared in Update once the object is
    /// back at LinkByCenter1.
    /// </summary>
    bool _shangSheng;
    public int stepnum;
    private void OnTriggerEnter(Collider other)
    {
        
        if (other.transform.name == YaoPing.name)
        {
            // Scooping requires step 0, no load and nothing linked to YaoPing. Scale is reset
            // because the previous run shrank the load toward 0, and the mouse is released so the
            // drag does not fight the iTween move.
            if (stepnum == 0 && _gmeYan.activeSelf == false && labZenvanoMengSuanJia.linkedBys.Count == 0)
            {
                _gmeYan.transform.localScale = new Vector3(1, 1, 1);
                iTween.MoveTo(this.gameObject, _LinkByCenter2.transform.position, 1.5f);
                Lab3D.mouseState = MouseState.UP;
            }
        }
        // Touching "plane" while empty takes a 5 g portion out of YaoPing through
        // ZenvanoMengSuanJia.
        if (other.transform.name == "plane")
        {
            if (_gmeYan.activeSelf == false && labZenvanoMengSuanJia.linkedBys.Count == 0)
            {
                ZenvanoMengSuanJia();
            }
        }
        if (other.transform.name == _ShiGuang.name)
        {
            if (_gmeYan.activeSelf)
            {
                // The object is aligned to the tube's tilt; in the 270–315 range the YaoShao child
                // is also flipped.
                if (_ShiGuang.transform.localEulerAngles.z >= 45 && _ShiGuang.transform.localEulerAngles.z <= 90)
                {
                    this.transform.localEulerAngles = _ShiGuang.transform.localEulerAngles - new Vector3(0, 0, 90);
                }
                else if (_ShiGuang.transform.localEulerAngles.z >= 270 && _ShiGuang.transform.localEulerAngles.z <= 315)
                {
                    this.transform.localEulerAngles = _ShiGuang.transform.localEulerAngles - new Vector3(0, 0, 90);
                    this.transform.Find("YaoShao").localEulerAngles = new Vector3(0, 180, 180);
                }
                // The tube becomes a trigger so the object can move to YsPos inside it.
                _ShiGuang.GetComponent<CapsuleCollider>().isTrigger = true;
                Vector3 _YsPos = YsPos.transform.position;
                iTween.MoveTo(this.gameObject, _YsPos, 1.5f);
            }
        }
    }
    void ZenvanoMengSuanJia()
    {
        int i = 0;
        while (true)
        {
            if (i >= labZenvanoMengSuanJia.chemContainer.yp.Count)
                break;
            if (labZenvanoMengSuanJia.chemContainer.yp[i].symbol == "K+")
            {
                // Converts 5 g into mol using the ion's fenziliang; for example, a fenziliang of
                // 50 gives 0.1 mol removed for each "K+" entry.
                float s = 5f / ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("K+")].fenziliang;
                labZenvanoMengSuanJia.chemContainer.yp_mol[i] -= s;
                LabRongQi.UpdateChemContainer(labZenvanoMengSuanJia.chemContainer, 0);
            }
            i++;
        }
    }
    float YeMian(LabObjectChem labObj)
    {
        float weizhideg = 0;
        if (labObj.labRongQi.isForceDeg == false)
            weizhideg = labObj.labRongQi.oldQingDaoDeg * Mathf.Deg2Rad;
        else
            weizhideg = labObj.labRongQi.forceDeg * Mathf.Deg2Rad;
        return labObj.labRongQi.cutPlanePosition.y * Mathf.Cos(weizhideg) + labObj.labRongQi.cutPlanePosition.x * Mathf.Sin(weizhideg);
    }
    bool _isAdding;
    private void OnTriggerStay(Collider other)
    {
              
        if (other.transform.name == YaoPing.name)
        {
            // This exact comparison succeeds once iTween has finished at LinkByCenter2's position.
            if (this.transform.position.y == _LinkByCenter2.transform.position.y)
            {
                _shangSheng = true;
                _gmeYan.SetActive(true);
                stepnum = 1;
            }
        }
        // Because stepnum was just set to 1 above, the same call rotates the object back and
        // returns stepnum to 0.
        if (other.transform.name == YaoPing.name)
        {
            if (stepnum == 1)
            {
                iTween.RotateTo(this.gameObject, new Vector3(0, 0, 0), 1f);
                stepnum = 0;
            }
        }
        if (other.transform.name == _XiKouPingGai.name)
        {
            Vector3 pos = this.transform.position;
            // Keeps y at no less than 0.155 and forces z to 0.
            if (this.transform.position.y < 0.155f)
            {
                this.transform.position = new Vector3(pos.x, 0.155f, 0);
            }
        }
        if (other.name == _ShiGuang.name)
        {
            if (Vector3.Distance(_Link.transform.position, YsPos.transform.position) <= 0.06f)
            {
                if (_gmeYan.activeSelf)
                {
                    // Time stamps accumulate for the whole contact, and metering starts only when
                    // the last stamp equals the first. That happens on the first stamp after a
                    // clear, so later frames do not restart the run.
                    _time.Add(Time.time);
                    if (_time[_time.Count - 1] - _time[0] <= 0)
                    {
                        _isAdding = true;
                        fAdded = 0;
                    }
                    if ((_ShiGuang.transform.localEulerAngles.z >= 45 && _ShiGuang.transform.localEulerAngles.z <= 90)
                        || (_ShiGuang.transform.localEulerAngles.z >= 270 && _ShiGuang.transform.localEulerAngles.z <= 315))
                    {
                        GameObject yaoShao = this.transform.Find("YaoShao").gameObject;
                        // An x of 0 would fail the >280 test, and subtracting 1 makes Unity report
                        // 359, which lets the tilt begin.
                        if (yaoShao.transform.localEulerAngles.x == 0)
                        {
                            // Tilts the child downward at a fixed rate per second until its x
                            // angle is at most 280.
                            yaoShao.transform.localEulerAngles = new Vector3(yaoShao.transform.localEulerAngles.x - 1, yaoShao.transform.localEulerAngles.y, yaoShao.transform.localEulerAngles.z);
                        }
                        if (yaoShao.transform.localEulerAngles.x > 280)
                        {
                            yaoShao.transform.localEulerAngles = new Vector3(yaoShao.transform.localEulerAngles.x - Time.deltaTime * 52.666668f, yaoShao.transform.localEulerAngles.y, yaoShao.transform.localEulerAngles.z);
                        }
                    }
                }
                else
                {
                    // Once at YsPos with nothing left to carry, the object moves to YsMovepos and
                    // _time is cleared, so the next loaded contact starts a new run.
                    iTween.MoveTo(this.gameObject, YsMovepos.transform.position, 1.5f);
                    Lab3D.mouseState = MouseState.UP;
                    _time.Clear();
                }
            }
            if (!_gmeYan.activeSelf)
            {
                // Away from the tube centre and empty, the child tilts back toward 359, capped so
                // it does not wrap past 0.
                if (Vector3.Distance(_Link.transform.position, _ShiGuang.transform.position) > 0.044f)
                {
                    GameObject yaoShao = this.transform.Find("YaoShao").gameObject;
                    if (yaoShao.transform.localEulerAngles.x > 180 && yaoShao.transform.localEulerAngles.x < 359)
                    {
                        yaoShao.transform.localEulerAngles = new Vector3(Mathf.Min(yaoShao.transform.localEulerAngles.x + Time.deltaTime * 52.666668f, 359), yaoShao.transform.localEulerAngles.y, yaoShao.transform.localEulerAngles.z);
                    }
                }
            }
        }
       
    }
    void OnTriggerExit(Collider other)
    {
        
        if (other.transform.name == YaoPing.name)
        {
        }
    }
    List<float> _time = new List<float>();
    private void OnCollisionEnter(Collision other)
    {
        // Any collision flattens z to 0, keeping the object in the same plane the other snaps use.
        this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, 0);
    }
    void fun(Vector3 value)
    {
        this.gameObject.transform.position = value;
    }
}
