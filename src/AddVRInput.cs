using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// With ExecuteInEditMode this runs each time the object loads, in the editor or in play mode. Each
/// run adds an InputFieldMagnger to every active input field below it that does not have one yet.
/// </summary>
[ExecuteInEditMode]
public class AddVRInput:MonoBehaviour
{
    private GameObject t;
	// Use this for initialization
	void Start () {
        t = gameObject;
        InputField[] IPFs = t.GetComponentsInChildren<InputField>();
        for (int i = 0; i < IPFs.Length; i++)
        {
            if (IPFs[i].GetComponent<InputFieldMagnger>() == null)
                IPFs[i].gameObject.AddComponent<InputFieldMagnger>();
        }
        print(gameObject.name+"inpu");
    }

}
