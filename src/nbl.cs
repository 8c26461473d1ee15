using UnityEngine;

public class nbl : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Logs only the name of each object this body starts touching.
    /// </summary>
    void OnCollisionEnter(Collision other)
    {
        print(other.gameObject.name);
    }
}
