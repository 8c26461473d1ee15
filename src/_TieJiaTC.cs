using UnityEngine;

public class _TieJiaTC : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public GameObject BoLiPian;
    /// <summary>
    /// Touching the glass plate named in BoLiPian locks this clamp's height at 0.1384 while keeping
    /// its x and z.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.name==BoLiPian.transform.name)
        {
            this.transform.position = new Vector3 (this.transform.position.x,0.1384f,this.transform.position.z);
        }
    }
}
