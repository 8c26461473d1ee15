/*
 * Runs on each load, in the editor or in play mode, and sets the local Z of this object and of
 * every active descendant to zero, keeping X and Y.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class Change_PosZ:MonoBehaviour
{
    private GameObject t;
	// Use this for initialization
	void Start () {
        t = gameObject;
        Transform[] cs = t.GetComponentsInChildren<Transform>();
        for (int i = 0; i < cs.Length; i++)
        {
            cs[i].transform.localPosition = new Vector3(cs[i].transform.localPosition.x, cs[i].transform.localPosition.y, 0);
        }
        print(gameObject.name);
    }

}
