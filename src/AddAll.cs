using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs in the editor as well, but Start is empty, so adding this component has no effect.
/// </summary>
[ExecuteInEditMode]
public class AddAll:MonoBehaviour
{
	// Use this for initialization
	void Start () {

    }

}
