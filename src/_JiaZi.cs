/*
 * Attaches this object onto GmeShiGuan when its trigger meets it, then each frame sets the heat
 * value of GmeShiGuan's lab entry from where this object sits relative to GmeJiuJingDeng.
 * OnTriggerEnter poses the parts, disables colliders and starts a three-second upward tween.
 * OnComplete then parents this object to GmeShiGuan and turns the colliders back on. OnTriggerExit
 * resets _Left and _Right and re-arms isChose for the next attach. Start must run first: Update
 * dereferences LabShiGuan without a null check.
 */
using DG.Tweening;
using System.Runtime.CompilerServices;
using UnityEngine;

public class _JiaZi : MonoBehaviour
{
    public GameObject GmeShiGuan;
    public GameObject GmeShiGuanZhiJia;
    public GameObject GmeHuoYan;
    public GameObject GmeJiuJingDeng;
    public GameObject[] GmeYiQi;
    public Transform gmeShiGuanCenter;
    private GameObject _Left;
    private GameObject _Right;
    private GameObject _hit;
    /// <summary>
    /// Set in Start from the Lab3D.labObjs entry whose gmeObj is GmeShiGuan; if several match, the
    /// last one wins, and if none match it stays null.
    /// </summary>
    private LabObjectChem LabShiGuan;
    private GameObject CanBeFired;
    private RaycastHit Rayhit;
    private RaycastHit Uphit;
    private GameObject Ray;
    /// <summary>
    /// True when an attach may start; OnTriggerEnter clears it and OnTriggerExit sets it again.
    /// </summary>
    private bool isChose;
    private GameObject choseGme;
    /// <summary>
    /// Previous HCl mol sample; 0 means no sample yet, so the first nonzero reading gives delta 0.
    /// </summary>
    private float _old;
    private bool _canBeMove;
    private bool _CanBeJiaRe;
    private bool _ShiGuanbool;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Start()
    {
        _Left = base.gameObject.transform.Find("左").gameObject;
        _Right = base.transform.Find("右").gameObject;
        _hit = Lab3D.GetChildGameObjectStartsWith(GmeShiGuan, "HitPoint");
        CanBeFired = Lab3D.GetChildGameObjectStartsWith(GmeShiGuan, "试管火源检查");
        Ray = Lab3D.GetChildGameObjectStartsWith(GmeShiGuan, "Ray");
        foreach (var labObject in Lab3D.labObjs)
        {
            if (labObject.gmeObj == GmeShiGuan)
            {
                LabShiGuan = (labObject as LabObjectChem);
            }
        }
        isChose = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Update()
    {
        // Runs only while attached; the object's layer is copied onto GmeShiGuan so both stay
        // reachable or unreachable together.
        if (base.transform.parent == GmeShiGuan.transform)
        {
            LabShiGuan.isMenuEnable = false;
            if (base.gameObject.layer == LayerMask.NameToLayer("TooFarToReach"))
            {
                GmeShiGuan.layer = LayerMask.NameToLayer("TooFarToReach");
            }
            else if (base.gameObject.layer == LayerMask.NameToLayer("OTHER_LAYER"))
            {
                GmeShiGuan.layer = LayerMask.NameToLayer("OTHER_LAYER");
            }
        }

        if (Lab3D.currentSceneName != "实验序言")
        {
            // Casts straight up from the Ray child of GmeShiGuan; a miss clears _ShiGuanbool.
            if (Physics.Raycast(new Ray(Ray.transform.position, Vector3.up), out Uphit))
            {
                bool onRack = false;
                // Reads indices 0 to 5, so GmeYiQi must hold at least six entries or this throws.
                for (int i = 0; i <= 5; i++)
                {
                    if (Uphit.transform.name == GmeYiQi[i].name)
                    {
                        onRack = true;
                        break;
                    }
                }
                if (onRack)
                {
                    // A hit on one of those objects detaches GmeShiGuan from whatever parent it
                    // had.
                    GmeShiGuan.transform.parent = null;
                    _ShiGuanbool = true;
                }
                else
                {
                    _ShiGuanbool = false;
                }
            }
            else
            {
                _ShiGuanbool = false;
            }
        }

        // Sampling happens only above 20 in wendu; if several yp entries are HCl, the last one's
        // mol is used.
        if (LabShiGuan.chemContainer.wendu > 20f)
        {
            float mol = 0f;
            float delta = 0f;
            for (int i = 0; i < LabShiGuan.chemContainer.yp.Count; i++)
            {
                if (LabShiGuan.chemContainer.yp[i].symbol == "HCl")
                {
                    mol = LabShiGuan.chemContainer.yp_mol[i];
                }
                if (LabShiGuan.chemContainer.yp[i].symbol == "H2SO4")
                {
                    if (LabShiGuan.chemContainer.yp_mol[i] > 0f)
                    {
                        _CanBeJiaRe = true;
                    }
                    else
                    {
                        _CanBeJiaRe = false;
                    }
                }
            }
            if (_old != 0f)
            {
                delta = mol - _old;
            }
            _old = mol;
            if (delta == 0f)
            {
                _canBeMove = false;
            }
            else
            {
                _canBeMove = true;
            }
        }

        // Everything below applies only once OnComplete has parented this object to GmeShiGuan.
        if (base.transform.parent != GmeShiGuan.transform)
        {
            return;
        }

        // For example, a y gap of 0.20 gives height 0.06, inside the open range 0.03 to 0.1; an x
        // gap of 0.05 gives |0.05 - 0.023| = 0.027, under 0.06.
        float height = base.transform.position.y - GmeJiuJingDeng.transform.position.y - 0.14f;
        if (Mathf.Abs(gmeShiGuanCenter.position.x - GmeJiuJingDeng.transform.position.x - 0.023f) < 0.06f
            && GmeHuoYan.activeSelf
            && height < 0.1f
            && height > 0.03f)
        {
            LabShiGuan.intDates[0] = -45;
        }
        else
        {
            LabShiGuan.intDates[0] = 0;
        }
        // Set on every attached frame, so the container is redrawn whether or not the value
        // changed.
        LabShiGuan.labRongQi.isReDrawAll = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnTriggerEnter(Collider other)
    {
        if (other.name != GmeShiGuan.name || !isChose)
        {
            return;
        }
        ShowLine.IsResUse = true;
        bool isUpright = true;
        // Exact comparison, so any nonzero rotation on any axis rejects the attach.
        if (GmeShiGuan.transform.eulerAngles != Vector3.zero)
        {
            isUpright = false;
        }
        // Requires exactly one linked object; the non-short-circuit & still evaluates both sides.
        if (!(LabShiGuan.linkedTos.Count == 1 & isUpright))
        {
            return;
        }
        _Right.transform.localEulerAngles = new Vector3(0.0014f, 7.4412f, -0.0002f);
        _Left.transform.localEulerAngles = new Vector3(-0.0016f, -8.8291f, 0.0004f);
        base.transform.position = new Vector3(GmeShiGuan.transform.position.x, GmeShiGuan.transform.position.y - 0.02f, base.transform.position.z);
        base.transform.localEulerAngles = new Vector3(0f, 45f, 0f);
        // These colliders stay off for the whole tween, until OnComplete re-enables them.
        base.transform.GetComponent<BoxCollider>().enabled = false;
        base.transform.GetChild(2).GetComponent<BoxCollider>().enabled = false;
        base.transform.gameObject.layer = 0;
        // Temporary tag; OnComplete later sets it to Chemicals whatever it was before.
        other.gameObject.tag = "TempObj";
        Lab3D.UpdatePlayerAndPlayerControl();
        choseGme = other.gameObject;
        // Starts 0.02 below GmeShiGuan and ends 0.085 above it, so the object rises 0.105 over
        // three seconds.
        base.transform.DOMoveY(GmeShiGuan.transform.position.y + 0.085f, 3f, false).OnComplete(new TweenCallback(OnComplete));
        // Cleared at once, so repeat trigger entries during the tween are ignored.
        isChose = false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnComplete()
    {
        // Parenting here makes Update's attached branch and the heat check take effect.
        base.transform.parent = GmeShiGuan.transform;
        base.transform.GetComponent<BoxCollider>().enabled = true;
        base.transform.GetComponent<CapsuleCollider>().enabled = true;
        base.transform.GetChild(2).GetComponent<BoxCollider>().enabled = true;
        choseGme.tag = "Chemicals";
        Lab3D.UpdatePlayerAndPlayerControl();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnTriggerExit(Collider other)
    {
        // Acts only after an attach has begun, since isChose is false from entry onward.
        if (other.name != GmeShiGuan.name || isChose)
        {
            return;
        }
        _Right.transform.localPosition = new Vector3(0f, 0f, 0f);
        _Right.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        _Left.transform.localPosition = new Vector3(0f, 0f, 0f);
        _Left.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        isChose = true;
    }
}
