/*
 * Detaches all children of this holder at startup and records gmeFaMaXiang's name as the
 * parentName of each weight's lab object. It then destroys the holder immediately and asks Lab3D
 * to refresh the player and its control.
 */
using UnityEngine;

public class __FaMaXiang_FaMa_S : MonoBehaviour
{
	public GameObject gmeFaMaXiang;
	public GameObject gmeFaMa5g;
	public GameObject gmeFaMa5g2;
	public GameObject gmeFaMa10g;
	public GameObject gmeFaMa10g2;
    public GameObject gmeFaMa20g;
	public GameObject gmeFaMa50g;
	public GameObject gmeFaMa100g;

	void Awake()
	{
	}

    // Start is called before the first frame update
    void Start()
    {
		// Detaching first keeps the weights alive when this holder is destroyed below.
		transform.DetachChildren();
		Lab3D.FindLabObjectByGameObject(gmeFaMa5g).parentName	= gmeFaMaXiang.name;
		Lab3D.FindLabObjectByGameObject(gmeFaMa5g2).parentName	= gmeFaMaXiang.name;
		Lab3D.FindLabObjectByGameObject(gmeFaMa10g).parentName	= gmeFaMaXiang.name;
		Lab3D.FindLabObjectByGameObject(gmeFaMa10g2).parentName	= gmeFaMaXiang.name;
		Lab3D.FindLabObjectByGameObject(gmeFaMa20g).parentName	= gmeFaMaXiang.name;
		Lab3D.FindLabObjectByGameObject(gmeFaMa50g).parentName	= gmeFaMaXiang.name;
		Lab3D.FindLabObjectByGameObject(gmeFaMa100g).parentName	= gmeFaMaXiang.name;
		// DestroyImmediate removes the holder at once, before the player refresh runs.
		DestroyImmediate(gameObject);
		Lab3D.UpdatePlayerAndPlayerControl();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void UpdateLinkByPropertys()
    {
    }

    public void UpdateLinkToPropertys()
    {
    }
}
