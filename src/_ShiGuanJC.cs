/*
 * Tracks whether this object overlaps a collider named exactly jiujingdeng02_jc_ch: InFire becomes
 * true on entering it and false on leaving it.
 */
using UnityEngine;

public class _ShiGuanJC : MonoBehaviour {

    public bool InFire = false;

    void Start () {
		
	}
	
	void Update ()
    {
		
	}

    private void OnTriggerEnter(Collider other)
    {
        if (other.name=="jiujingdeng02_jc_ch")
        {
            InFire = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.name == "jiujingdeng02_jc_ch")
        {
            InFire = false;
        }
    }
}
