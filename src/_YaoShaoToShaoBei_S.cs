/*
 * Drives a spoon that scoops a substance from a bottle and tips it into a beaker. Start registers
 * both containers, putting ypName into the bottle by grams and setting the beaker to dissolve.
 * Trigger callbacks move the spoon down into the bottle, then raise it with its load shown and
 * take the scooped moles out of the bottle. Update then runs a YaoShaoState sequence that moves
 * the loaded spoon to the beaker's Dot, tilts it and adds YaoShaoLiang grams over about one
 * second, shrinking the load until it is hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _YaoShaoToShaoBei_S : MonoBehaviour
{
    public string ypName;
    /// <summary>
    /// Grams of ypName put into the bottle once, in Start.
    /// </summary>
    public float yp_g;
    public float YaoShaoLiang; //药勺盛药量
    public GameObject YaoPing;
    public GameObject _ShaoBei;
    public GameObject _XiKouPingGai; //洗口瓶塞
    /// <summary>
    /// Found in Start by matching its gmeObj to _ShaoBei; receives the grams poured from the spoon.
    /// </summary>
    public LabObjectChem labShaoBei;

    /// <summary>
    /// Found in Start by matching its gmeObj to YaoPing; the bottle the scoop is taken from.
    /// </summary>
    public LabObjectChem labZenvanoMengSuanJia;

    private GameObject _Link;
    private GameObject GmePs;
    private GameObject _LinkByCenter1;
    private GameObject _LinkByCenter2;
    private GameObject _gmeYan;
    private GameObject Dot;
    private GameObject JianCeHit;

    /// <summary>
    /// Set when the spoon reaches _LinkByCenter2 inside the bottle; cleared once it is back at or
    /// above _LinkByCenter1.
    /// </summary>
    private bool _shangSheng;
    /// <summary>
    /// 1 for the single OnTriggerStay call in which the spoon turns up its load; otherwise 0, which
    /// OnTriggerEnter requires before it lowers the spoon again.
    /// </summary>
    public int stepnum = 0;
    List<float> _time;

    private bool _isAdding = false;

    /// <summary>
    /// Grams counted so far in the current pour; reset when YaoShaoState goes from 1 to 2.
    /// </summary>
    private float fAdded = 0;

    private RaycastHit Uphit;
    /// <summary>
    /// 0 idle, 1 moving to Dot, 2 start tilting, 3 pouring or waiting for the load to empty.
    /// </summary>
    private int YaoShaoState;

    // Start is called before the first frame update
    void Start()
    {
        _Link = Lab3D.GetChildGameObjectStartsWith(gameObject, "Link");
        _LinkByCenter1 = Lab3D.GetChildGameObjectStartsWith(YaoPing, "LinkByCenter1");
        _LinkByCenter2 = Lab3D.GetChildGameObjectStartsWith(YaoPing, "LinkByCenter2");
        _gmeYan = Lab3D.GetChildGameObjectStartsWith(gameObject, "gmeyan_1");

        _gmeYan.SetActive(false);

        Dot = Lab3D.GetChildGameObjectStartsWith(_ShaoBei, "Dot");
        GmePs = Lab3D.GetChildGameObjectStartsWith(gameObject, "GmePs");
        JianCeHit = Lab3D.GetChildGameObjectStartsWith(gameObject, "JianCeHit");

        // The spoon starts level; a press while empty tilts it to -80 on z in Update.
        transform.localEulerAngles = new Vector3(0, 0, 0);

        foreach (var labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == _ShaoBei)
            {
                labShaoBei = labObj as LabObjectChem;
                labShaoBei.chemContainer.fanYingSpeed = 2f;

                // Lets what the spoon adds to the beaker dissolve.
                labShaoBei.chemContainer.isDissolving = true;
            }

            if (labObj.gmeObj == YaoPing)
            {
                labZenvanoMengSuanJia = labObj as LabObjectChem;
                labZenvanoMengSuanJia.chemContainer.AddYP_By_g(ypName, yp_g);
                // 高猛先锁定
                labZenvanoMengSuanJia.isMenuEnable = false;
            }
        }
    }

    // Update is called once per frame

    void Update()
    {
        if (gameObject.layer == LayerMask.NameToLayer("Obj"))
        {
            if (Lab3D.mouseState == MouseState.DOWN)
            {
                if (_gmeYan.activeSelf == false)
                {
                    transform.localEulerAngles = new Vector3(0, 0, -80);
                    Lab3D.GetChildGameObjectStartsWith(gameObject, "JuDi").transform.localEulerAngles = new Vector3(0, 0, 0);
                }
            }
        }


        if (gameObject.layer == LayerMask.NameToLayer("Obj"))
        {
            if (Lab3D.mouseState == MouseState.DOWN)
            {
                if (_gmeYan.activeSelf)
                {
                    GetComponent<BoxCollider>().isTrigger = false;
                }
            }
        }


        // When the spoon is directly over the bottle's first link point and above it, the collider
        // becomes a trigger so it can pass into the bottle and raise the trigger callbacks below.
        if (Mathf.Abs(_Link.transform.position.x - _LinkByCenter1.transform.position.x) < 0.01f)
        {
            if (_Link.transform.position.y > _LinkByCenter1.transform.position.y)
            {
                if (_gmeYan.activeSelf == false)
                {
                    GetComponent<BoxCollider>().isTrigger = true;
                }
            }
        }


        if (_gmeYan.activeSelf)
        {
            // The ray from JianCeHit checks that the loaded spoon is over the beaker when the
            // mouse is released, before it is sent to Dot.
            if (Physics.Raycast(new Ray(JianCeHit.transform.position, Vector3.down), out Uphit))
            {
                if (Uphit.transform.name == _ShaoBei.name)
                {
                    if (Lab3D.mouseState == MouseState.UP)
                    {
                        if (YaoShaoState == 0)
                        {
                            YaoShaoState = 1;
                            Lab3D.mouseState = MouseState.UP;
                            iTween.MoveTo(gameObject, Dot.transform.position, 2);
                        }
                    }
                }
            }

            // The MoveTo eases into Dot, so the 0.001 test passes near the end of the 2-second
            // move and starts a pour only once, from state 1.
            if (Vector3.Distance(gameObject.transform.position, Dot.transform.position) < 0.001f)
            {
                if (YaoShaoState == 1)
                {
                    _isAdding = true;
                    fAdded = 0;
                    YaoShaoState = 2;
                }
            }

            if (YaoShaoState == 2)
            {
                iTween.RotateTo(gameObject, new Vector3(300, 0, 0), 1);
                GmePs.SetActive(true);
                YaoShaoState = 3;
            }
        }


        // The cycle resets only after the pour hides the load, so a new scoop can start.
        if (YaoShaoState == 3)
        {
            if (_gmeYan.activeSelf == false)
            {
                YaoShaoState = 0;
            }
        }


        if (_isAdding)
        {
            // The amount per frame is YaoShaoLiang times the frame time, so a pour lasts about one
            // second whatever the amount; with YaoShaoLiang 1 and 0.02 s frames that is 0.02 g per
            // frame for about 50 frames.
            float YaoMoBei = YaoShaoLiang * Time.deltaTime;
            // The last step is cut to what remains, so the beaker gets YaoShaoLiang in total.
            if (fAdded + YaoMoBei >= YaoShaoLiang)
            {
                YaoMoBei = YaoShaoLiang - fAdded;
                _isAdding = false;
            }

            labShaoBei.chemContainer.AddYP_By_g(ypName, YaoMoBei);
            fAdded += YaoShaoLiang * Time.deltaTime;

            if (_isAdding)
            {
                // The load shrinks with what is left; with YaoShaoLiang 1, after one 0.02 g step
                // the scale is 0.98 / 5 = 0.196.
                float s = (YaoShaoLiang - fAdded) / 5;
                _gmeYan.transform.localScale = new Vector3(s, s, s);
            }
            else
            {
                _gmeYan.transform.Find("GmePs").gameObject.SetActive(false);
                _gmeYan.SetActive(false);

                // Returns to level only when the angles equal exactly one of these two values.
                if (transform.localEulerAngles == new Vector3(45, 0, 0) ||
                    transform.localEulerAngles == new Vector3(315, 0, 0))
                {
                    iTween.RotateTo(gameObject, new Vector3(0, 0, 0), 1);
                }
            }
        }


        if (transform.position.y >= _LinkByCenter1.transform.position.y)
        {
            _shangSheng = false;
        }

        //上升
        if (_shangSheng)
        {
            if (transform.position.y < _LinkByCenter1.transform.position.y)
            {
                float y = transform.position.y;
                // Subtracting the Center2-minus-Center1 gap moves the spoon up when Center2 lies
                // below Center1, covering that gap in 0.2 seconds.
                y -= (_LinkByCenter2.transform.position.y - _LinkByCenter1.transform.position.y)
                     / 0.2f * Time.deltaTime;
                transform.position = new Vector3(transform.position.x, y, transform.position.z);
            }
        }
    }


    void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == YaoPing.name)
        {
            if (stepnum == 0)
            {
                if (_gmeYan.activeSelf == false)
                {
                    // The spoon goes in only when the bottle has no linkedBys.
                    if (labZenvanoMengSuanJia.linkedBys.Count == 0)
                    {
                        _gmeYan.transform.localScale = new Vector3(1, 1, 1);
                        // The load scale is reset to full before the spoon moves to the lower link
                        // point; OnTriggerStay takes over when it arrives.
                        iTween.MoveTo(gameObject, _LinkByCenter2.transform.position, 1.5f);
                        Lab3D.mouseState = MouseState.UP;
                    }
                }
            }
        }

        if (other.transform.name == "YaoPingTrigger")
        {
            if (_gmeYan.activeSelf == false)
            {
                if (labZenvanoMengSuanJia.linkedBys.Count == 0)
                {
                    // The scoop is taken from the bottle here, separately from the move into it.
                    ZenvanoMengSuanJia();
                }
            }
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.transform.name == YaoPing.name)
        {
            // Exact equality holds when the MoveTo to _LinkByCenter2 finishes.
            if (transform.position.y == _LinkByCenter2.transform.position.y)
            {
                _shangSheng = true;
                _gmeYan.SetActive(true);
                stepnum = 1;
            }
        }

        // This runs in the same call, right after the step is set to 1, so the spoon turns upright
        // and the step goes back to 0.
        if (other.transform.name == YaoPing.name)
        {
            if (stepnum == 1)
            {
                iTween.RotateTo(gameObject, new Vector3(0, 0, 0), 1);
                stepnum = 0;
            }
        }

        if (other.transform.name == _XiKouPingGai.name)
        {
            // Keeps the spoon at a height of at least 0.155 and at z 0 while it touches this
            // stopper.
            if (transform.position.y < 0.155f)
            {
                transform.position = new Vector3(transform.position.x, 0.155f, 0f);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
    }

    private void OnCollisionEnter(Collision other)
    {
        // Any collision pins the spoon to z 0.
        transform.position = new Vector3(transform.position.x, transform.position.y, 0f);
    }

    void fun(Vector3 value)
    {
        gameObject.transform.position = value;
    }


    /// <summary>
    /// For each bottle entry with the symbol ypName, takes YaoShaoLiang / fenziliang moles away and
    /// refreshes the container; with 2 g and fenziliang 100 that is 0.02 mol.
    /// </summary>
    void ZenvanoMengSuanJia()
    {
        for (int i = 0; i < labZenvanoMengSuanJia.chemContainer.yp.Count; i++)
        {
            if (labZenvanoMengSuanJia.chemContainer.yp[i].symbol == ypName)
            {
                ChemYP newyp = ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index(ypName)];
                float addition = YaoShaoLiang / newyp.fenziliang;
                labZenvanoMengSuanJia.chemContainer.yp_mol[i] -= addition;
                LabRongQi.UpdateChemContainer(labZenvanoMengSuanJia.chemContainer, 0f);
            }
        }
    }

    /// <summary>
    /// Returns the y of cutPlanePosition after rotating it by the tilt angle, using forceDeg when
    /// isForceDeg is set; at 0 degrees it is just cutPlanePosition.y.
    /// </summary>
    float YeMian(LabObjectChem labObj)
    {
        float deg;
        if (!labObj.labRongQi.isForceDeg)
        {
            deg = labObj.labRongQi.oldQingDaoDeg * Mathf.Deg2Rad;
        }
        else
        {
            deg = labObj.labRongQi.forceDeg * Mathf.Deg2Rad;
        }


        return labObj.labRongQi.cutPlanePosition.y * Mathf.Cos(deg) +
               labObj.labRongQi.cutPlanePosition.x * Mathf.Sin(deg);
    }
}
