/*
 * While any collider stays in this object's trigger and shares a name with either assigned object,
 * this object is snapped to height _h every physics step.
 */
using UnityEngine;

public class boliTc : MonoBehaviour
{
    public GameObject BoLiPian;
    public GameObject BoLiPian2;
    private bool _TcControler;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public float _h;
    private void OnTriggerStay(Collider other)
    {
                // Matching is by name only, so any collider with the same name counts.
                if (other.transform.name == BoLiPian.transform.name)

                {
                    Vector3 pos = transform.position;
                       // Only x is kept: z is forced to 0, so (3, 1, 5) with _h = 2 becomes (3, 2,
                       // 0).
                       transform.position = new Vector3(pos.x, _h, 0);
                }
                else if (other.transform.name == BoLiPian2.transform.name)
                {

                    Vector3 pos = transform.position;
                    transform.position = new Vector3(pos.x, _h, 0);
                }
    }
    }
