/*
 * Lifts this object while one of two glass pieces stays in its trigger: Start records the offset
 * from a child object found by name prefix, and OnTriggerStay reuses that offset to re-place this
 * object on each physics step that passes its checks.
 */
using UnityEngine;


public partial class MuTiaoTCControl : MonoBehaviour

{

    public GameObject BoLiPian;

    public GameObject BoLiPian2;

    GameObject Fire;

    bool _TcControler = false;

    Vector3 _offset;

    // Start is called before the first frame update

    void Start()

    {

        Fire = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "砝码");

        // Offset from Fire to this object, taken once in Start and reused on every lift.
        _offset = this.transform.position - Fire.transform.position;

    }



    private void OnTriggerStay(Collider other)
    {
        // Each glass piece acts only while its local x is within ±0.031, it is the collider in
        // contact, Fire is at or below it and it carries the tag; the two blocks are independent,
        // so both can run in one call.
        if (Mathf.Abs(BoLiPian.transform.localPosition.x) <= 0.031f)
        {
            if (other.transform.name == BoLiPian.transform.name)
            {
                if (Fire.transform.position.y <= BoLiPian.transform.position.y)
                {
                    if (BoLiPian.transform.tag == "砝码")
                    {
                        // If the offset is unchanged since Start, this raises the object by 0.003
                        // per call, so repeated calls move Fire upward until it passes the glass
                        // height.
                        this.transform.position = _offset + Fire.transform.position
                            + new Vector3(0, 0.003f, 0);
                    }
                }
            }
        }
        if (Mathf.Abs(BoLiPian2.transform.localPosition.x) <= 0.031f)
        {
            if (other.transform.name == BoLiPian2.transform.name)
            {
                if (Fire.transform.position.y <= BoLiPian2.transform.position.y)
                {
                    if (BoLiPian2.transform.tag == "砝码")
                    {
                        this.transform.position = _offset + Fire.transform.position
                            + new Vector3(0, 0.003f, 0);
                    }
                }
            }
        }

    }



    // Update is called once per frame

    void Update()

    {

    }

}
