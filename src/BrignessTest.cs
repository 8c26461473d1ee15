using Baidu.VR;
using UnityEngine;

/// <summary>
/// Inherits Brightness unchanged; both message methods are empty.
/// </summary>
public class BrignessTest : Brightness {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
