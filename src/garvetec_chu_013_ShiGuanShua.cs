/*
 * Drives the brush that scrubs the test tube. Entering the tube's trigger turns the brush and
 * moves it in; staying in the trigger bounces it between To1 and To2; Update fades both residue
 * meshes while that bounce is active. All target points are children of gmeShiGuan, found by name
 * prefix in Start. The trigger handlers ignore the tube while it is on the Default layer with the
 * mouse down, and OnTriggerExit resets the stroke count so a new entry can scrub again.
 */
using UnityEngine;

public class garvetec_chu_013_ShiGuanShua : MonoBehaviour
{
    public GameObject gmeShiGuan;
    private GameObject From, To1, To2, To3;
    private GameObject gmeWuZi1, gmeWuZi2;
    /// <summary>
    /// OnTriggerEnter sets this flag and the next Update clears it, so the iTween rotation starts
    /// once per entry.
    /// </summary>
    bool _RotateTo;

    /// <summary>
    /// Set to 1 on entry and to 2 once the brush reaches (0, 0, 180); no other values are set.
    /// </summary>
    int State;

    /// <summary>
    /// Counts completed strokes. Together with isRefrush it rises only on a return from To2 (see
    /// OnTriggerStay).
    /// </summary>
    int refrushNum;

    bool isRefrush;

    bool isScrubbing;

    // Start is called before the first frame update
    void Start()
    {
        gmeWuZi1 = Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "Hs");
        From = Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "Tab_from");
        To1 = Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "Tab_To1");
        To2 = Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "Tab_To2");
        To3 = Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "Tab_To3");
        gmeWuZi2 = Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "Bg");
    }

    // Update is called once per frame
    void Update()
    {
        float wuZiAlpha1, wuZiAlpha2;
        if (_RotateTo)
        {
            // The target z is the tube's own z minus 180. With the tube at z = 0 the brush aims
            // for -180, which reads back as 180 in localEulerAngles.
            iTween.RotateTo(this.gameObject, new Vector3(0, 0, gmeShiGuan.transform.localEulerAngles.z - 180), 0.3f);
            _RotateTo = false;
        }
        // While the brush is scrubbing between To1 and To2, each frame takes 0.02 off both
        // residue alphas, clamped at 0.
        if (isScrubbing)
        {
            wuZiAlpha1 = gmeWuZi1.GetComponent<MeshRenderer>().material.GetColor("_TintColor").a;
            wuZiAlpha1 -= 0.02f;
            if (wuZiAlpha1 <= 0)
            {
                wuZiAlpha1 = 0;
            }
            gmeWuZi1.GetComponent<MeshRenderer>().material.SetColor("_TintColor", new Vector4(1, 1, 1, wuZiAlpha1));

            wuZiAlpha2 = gmeWuZi2.GetComponent<MeshRenderer>().material.GetColor("_TintColor").a;
            wuZiAlpha2 -= 0.02f;
            if (wuZiAlpha2 <= 0)
            {
                wuZiAlpha2 = 0;
            }
            gmeWuZi2.GetComponent<MeshRenderer>().material.SetColor("_TintColor", new Vector4(1, 1, 1, wuZiAlpha2));
        }

    }
    void OnTriggerEnter(Collider other)
    {
        if (other.name == gmeShiGuan.name)
        {
            if (gmeShiGuan.layer == LayerMask.NameToLayer("Default"))
            {
                if (Lab3D.mouseState == MouseState.DOWN)
                {
                    return;
                }
            }
            _RotateTo = true;
            State = 1;
            iTween.MoveTo(this.gameObject, To1.transform.position, 1f);
        }
    }
    void OnTriggerStay(Collider other)
    {
        if (other.name == gmeShiGuan.name)
        {
            if (gmeShiGuan.layer == LayerMask.NameToLayer("Default"))
            {
                if (Lab3D.mouseState == MouseState.DOWN)
                {
                    return;
                }
            }
            other.GetComponent<CapsuleCollider>().isTrigger = true;

            // Unity's Vector3 == uses a small tolerance, so this matches once the tween has
            // settled on To1. Trace: the first four arrivals at To1 leave refrushNum at 0, 1, 2
            // and 3, and each sends the brush down to To2; the fifth arrival goes to To3 and ends
            // scrubbing.
            if (this.transform.position == To1.transform.position)
            {
                if (refrushNum >= 3)
                {
                    iTween.MoveTo(this.gameObject, To3.transform.position, 0.1f);
                    isScrubbing = false;
                }
                else
                {
                    if (isRefrush)
                    {
                        refrushNum++;
                        isRefrush = false;
                    }
                    iTween.MoveTo(this.gameObject, To2.transform.position, 0.1f);
                    isScrubbing = true;
                }
            }
            if (this.transform.position == To2.transform.position)
            {
                // Marks that a stroke reached To2, so the next arrival at To1 counts it.
                isRefrush = true;
                iTween.MoveTo(this.gameObject, To1.transform.position, 0.1f);
            }
            if (State == 1)
            {
                // Once the rotation tween reaches (0, 0, 180), the brush is moved over From in x
                // and z while keeping its height. This happens once per entry.
                if (this.transform.localEulerAngles == new Vector3(0, 0, 180))
                {
                    this.transform.position = new Vector3(From.transform.position.x, this.transform.position.y, From.transform.position.z);
                    State = 2;
                }
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.name == gmeShiGuan.name)
        {
            // Leaving the tube resets the stroke count, so the next entry allows a full set of
            // strokes again. State and isRefrush keep their values.
            refrushNum = 0;
            isScrubbing = false;
        }
    }

}
