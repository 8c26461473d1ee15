/*
 * Keeps this object and the JiQiPing object from overlapping along x. Start finds this object's
 * lab record, and Update needs it to be non-null. While that record's labRongQi.isDaoZhi is set,
 * Update only holds y at a floor.
 */
using UnityEngine;

public partial class JiQiPingPos : MonoBehaviour
{
	public GameObject JiQiPing;
	private LabObjectChem Labobj;
	private Vector3 _my;
	// Use this for initialization
	void Start ()
	{
		// If no entry matches, or the match isn't a LabObjectChem, Labobj stays null.
		foreach (var labObject in Lab3D.labObjs) {
			if (labObject.gmeObj == this.gameObject) {
				Labobj = labObject as LabObjectChem;
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		_my = this.transform.position;
		Vector3 JiQiPingPos = JiQiPing.transform.position;
		if (this.Labobj.labRongQi.isDaoZhi)
		{
			if (this.transform.position.y <= 0.1341905f)
			{
				this.transform.position = new Vector3(this.transform.position.x, 0.1341905f, this.transform.position.z);
			}
			return;
		}
		// Overlap box half-widths: 0.0751 in x, 0.127 in y and 0.05 in z.
		if (Mathf.Abs(_my.x - JiQiPingPos.x) < 0.0751)
		{
			if (Mathf.Abs(_my.y - JiQiPingPos.y) < 0.127f)
			{
				if (Mathf.Abs(_my.z - JiQiPingPos.z) < 0.05f)
				{
					// JiQiPing moves to the side it already sits on, 0.0751 away. With equal x,
					// neither branch runs.
					if (_my.x > JiQiPingPos.x)
					{
						JiQiPing.transform.position = new Vector3(this.transform.position.x - 0.0751f, JiQiPing.transform.position.y, JiQiPing.transform.position.z);
					}
					else if (_my.x < JiQiPingPos.x)
					{
						JiQiPing.transform.position = new Vector3(this.transform.position.x + 0.0751f, JiQiPing.transform.position.y, JiQiPing.transform.position.z);
					}
				}
			}
		}
		
	}
}
