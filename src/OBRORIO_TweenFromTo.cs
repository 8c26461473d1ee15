using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Has no behavior. Start and Update are empty.
/// </summary>
public class OBRORIO_TweenFromTo : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
