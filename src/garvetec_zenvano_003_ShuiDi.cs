/*
 * Grows a drop at startPos until its x scale reaches 0.003, then lets the Rigidbody fall and
 * destroys the object once it drops below endPos.y.
 */
using UnityEngine;

public partial class garvetec_zenvano_003_ShuiDi : MonoBehaviour
{
	public Vector3 startPos;
	public Vector3 endPos;

	private void Start()
	{
		base.transform.localScale = new Vector3(0.002f, 0.003f, 0.002f);
	}

	private void Update()
	{
		if (base.transform.localScale.x < 0.003f)
		{
			base.transform.localScale += new Vector3(0.002f, 0.003f, 0.002f) * Time.deltaTime;
			// Moves down by half of the y scale beyond 0.002, so the drop grows downward from
			// startPos rather than around its centre.
			base.transform.position = startPos - new Vector3(0f, base.transform.localScale.y - 0.002f, 0f) * 0.5f;
		}
		else
		{
			base.GetComponent<Rigidbody>().useGravity = true;
		}
		if (base.transform.position.y < endPos.y)
		{
			Object.DestroyImmediate(base.gameObject);
		}
	}
}
