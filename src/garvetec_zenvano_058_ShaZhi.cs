/*
 * Latches onto the first trigger collider that qualifies, snaps onto it, then for four seconds
 * tweens slightly above it with iTween and keeps the captured object's parent on a second layer.
 * OnTriggerEnter records the target and sets the flag, and Update starts the tween, counts time
 * and clears state.
 */
using System.Collections;
using UnityEngine;

public class garvetec_zenvano_058_ShaZhi : MonoBehaviour
{
	private bool MoCaToMeiTiao;

	private float timeToMoCa;

	private GameObject meiTiao;

	private void Start()
	{
	}

	private void Update()
	{
		if (base.gameObject.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)))
		{
			base.transform.GetChild(0).transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		}
		// Runs only on the first Update after capture, because timeToMoCa is still zero here and
		// is incremented below in that same frame.
		if (MoCaToMeiTiao && timeToMoCa == 0f)
		{
			Hashtable param = new Hashtable();
			param.Add((object)vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(75972), (object)(base.transform.position + new Vector3(0f, 0.03f, 0f)));
			param.Add((object)vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(74534), (object)1f);
			param.Add((object)vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(101558), (object)vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(101578));
			iTween.MoveTo(base.gameObject, param);
			if (meiTiao)
			{
				meiTiao.GetComponent<garvetec_zenvano_058_MeiTiao>().isMoCa = true;
			}
		}
		if (MoCaToMeiTiao)
		{
			timeToMoCa += Time.deltaTime;
			// timeToMoCa is never set back to zero, so once the four seconds pass the trigger
			// check stays false and no new capture happens.
			if (timeToMoCa > 4f)
			{
				MoCaToMeiTiao = false;
				meiTiao = null;
				if (GetComponent<iTween>() != null)
				{
					iTween.Stop(base.gameObject);
				}
			}
		}
		if (meiTiao != null)
		{
			meiTiao.transform.parent.gameObject.layer = LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(646));
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (!other.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(65528)))
		{
			return;
		}
		if (other.transform.parent == null)
		{
			return;
		}
		if (base.gameObject.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && timeToMoCa == 0f)
		{
			meiTiao = other.gameObject;
			// Leaving the first layer stops the child-rotation reset in Update and blocks repeat
			// captures.
			base.gameObject.layer = LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(646));
			transform.position = other.transform.position + new Vector3(0f, 0.015f, 0f);
			MoCaToMeiTiao = true;
		}
	}

	public garvetec_zenvano_058_ShaZhi()
	{
		cH8IXcwQY4Peh2qpAn.xrUtBVoaXtCT6B0w6a.pAGeiHyzAbsKF();
	}
}
