/*
 * Reloads the material's main texture from Resources under LabMaterials, using the name up to its
 * first underscore, e.g. "Label_2 (Instance)" gives "LabMaterials/Label".
 */
using UnityEngine;

public class ChangeBiaoPian : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	void OnChangeBiaoPian ()
	{
		Material material = transform.GetComponent<MeshRenderer>().material;
        string strPath;
		if(material.name.IndexOf("_") != -1)
		{
			strPath = "LabMaterials/" + material.name.Substring(0, material.name.IndexOf("_"));
		}
		else
		{
			strPath = "LabMaterials/" + material.name;
		}
		material.mainTexture = Resources.Load(strPath) as Texture;
    }
}
