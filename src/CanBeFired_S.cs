/*
 * Models heating and cooling of a lab object's chemical container. OnTriggerStay sets a heat value
 * and a flag while a flame-named collider touches it; the next FixedUpdate raises the temperature
 * by heat over total mass, otherwise lowers it toward an environment floor. The flag is cleared
 * every FixedUpdate, so heating lasts only while contact keeps being reported. Contact held beyond
 * one second shows a localized warning on the main canvas.
 */
using UnityEngine;

public class CanBeFired_S : MonoBehaviour
{
    LabObject labObj;
    LabObjectChem labObjChem;

	GameObject gmeParent;

	GameObject gmeCanvasMain;
	_CanvasMain_TongBu_S _canvasMain_S;

	float fHeart;
	bool isHeart;

	bool isLabObjectChem;

	float fTimeStay;

	public float HeatSpeed;

	bool isFirstUpdate = true;

	string strWDJ;
	string strZXP;
	string strPDSP;
	string strJQP;
	string strQPFSQ;
	string strLT;
	string strRLP;
	string strSJP;
	string strGKP;
	string strXKP;
	string strBMM;
	string strJJD;
	string strJJPD;

	// Use this for initialization
	void Start ()
	{
		gameObject.layer = LayerMask.NameToLayer("InstanceObjTri_1");

		// In this scene a PaoKuan_0001 child takes its direct parent; elsewhere the root at depth
		// 1 is used.
		if (Lab3D.currentSceneName == "LabVR_NYD" && transform.parent.gameObject.name.StartsWith("PaoKuan_0001"))
		{
			gmeParent = transform.parent.gameObject;
		}
		else
		{
            gmeParent = Lab3D.GetRootGameObjectFormChild(gameObject, 1);
		}

		// There is no break, so the last matching entry wins; with no match labObj stays null and
		// OnTriggerStay returns early.
		foreach (LabObject thisLabObj in Lab3D.labObjs)
		{
			if(thisLabObj.gmeObj == gmeParent)
			{
				labObj = thisLabObj;
				labObjChem = thisLabObj as LabObjectChem;

				if(labObjChem != null)
				{
					isLabObjectChem = true;
				}
				else
				{
					isLabObjectChem = false;
				}
			}
		}


		strWDJ = Lab3D.languagesDic["emFpUL5X"];
		strZXP = Lab3D.languagesDic["Ud68nRe3"];
		strPDSP = Lab3D.languagesDic["QH1540AF"];
		strJQP = Lab3D.languagesDic["28a4IG7r"];
		strQPFSQ = Lab3D.languagesDic["xqoYtCU5"];
		strLT = Lab3D.languagesDic["TS3K8eRA"];
		strRLP = Lab3D.languagesDic["r7RjhZh3"];
		strSJP = Lab3D.languagesDic["BCcnpMZH"];
		strGKP = Lab3D.languagesDic["09buHmRs"];
		strXKP = Lab3D.languagesDic["WSZ6pzLt"];
		strBMM = Lab3D.languagesDic["EymCmSM4"];
		strJJD = Lab3D.languagesDic["4kFwP54o"];
		strJJPD = Lab3D.languagesDic["jKhQhlte"];
	}
	
	void FixedUpdate ()
	{
		float fRongLiang;
		float fZhiLiang;

		// The canvas lookup runs once, on the first physics step, and only for this LabModel.
		if (isFirstUpdate)
		{
			isFirstUpdate = false;

			if (Lab3D.LabModel == "fenxi_xtlr_2019_BanGongQu_4VipJiaoShi")
			{
				gmeCanvasMain = GameObject.Find("_CanvasMain");

				if (gmeCanvasMain != null)
				{
					_canvasMain_S = gmeCanvasMain.GetComponent<_CanvasMain_TongBu_S>();
				}

				if (_canvasMain_S == null)
				{
					Debug.LogError("回复室温");
				}
			}
		}

		if (isLabObjectChem)
		{
			// Example: mass 0.2 gives 0.2 / 4 * 1000 = 50; a non-positive result is forced to 0.1.
			fRongLiang = labObjChem.mass / 4f * 1000f;
			if (fRongLiang <= 0f)
			{
				Debug.LogError("温度小于15度：" + labObjChem.name);
				fRongLiang = 0.1f;
			}
			fZhiLiang = labObjChem.chemContainer.all_zhi_liang + fRongLiang;

			if (labObjChem != null)
			{
				if (isHeart)
				{
					// The rise per step is fHeart / fZhiLiang * deltaTime * speed, e.g. 500 / 100
					// * 0.02 * 3 = 0.3.
					if (Lab3D.currentSceneName == "Lab_3_JiXu")
						labObjChem.chemContainer.wendu += fHeart / fZhiLiang * Time.deltaTime * 3f;
					else
						labObjChem.chemContainer.wendu += fHeart / fZhiLiang * Time.deltaTime * HeatSpeed;

					labObjChem.chemContainer.wenduK = labObjChem.chemContainer.wendu + Lab3D.standardT;

					if (labObjChem.chemContainer.wendu > fHeart)
					{
						labObjChem.chemContainer.wendu = fHeart;
					}
				}
				else
				{
					// Cooling is faster when wenduK is further above environmentT, and it uses the
					// last fHeart, which is 0 until a heat source has been touched.
					if (Lab3D.currentSceneName == "LabVR_Chem")
						labObjChem.chemContainer.wendu -= fHeart / fZhiLiang * Time.deltaTime * (labObjChem.chemContainer.wenduK - Lab3D.environmentT + 50f) * 0.006f;
					else
						labObjChem.chemContainer.wendu -= fHeart / fZhiLiang * Time.deltaTime * (labObjChem.chemContainer.wenduK - Lab3D.environmentT + 50f) * 0.002f;

					labObjChem.chemContainer.wenduK = labObjChem.chemContainer.wendu + Lab3D.standardT;

					// This floor stops the temperature from dropping below the environment level,
					// expressed on the same scale as wendu.
					if (labObjChem.chemContainer.wendu < Lab3D.environmentT - Lab3D.standardT)
					{
						labObjChem.chemContainer.wendu = Lab3D.environmentT - Lab3D.standardT;
					}
				}
			}
		}

		// In Unity's physics step OnTriggerStay runs after FixedUpdate, so this flag is set again
		// for the next step while contact lasts.
		isHeart = false;
    }

    void OnTriggerStay (Collider other)
    {
		// The heat value comes from the source's name prefix; other colliders leave isHeart
		// unchanged.
		if (other.gameObject.name.StartsWith("JiuJingDeng_New"))
		{
			fHeart = 500f;
			isHeart = true;
		}
		else if (other.gameObject.name.StartsWith("FlameObj"))
		{
			fHeart = 1000f;
			isHeart = true;
		}
		else if (other.gameObject.name.StartsWith("ShuiJingDeng_0001"))
		{
			fHeart = 500f;
			isHeart = true;
		}

		if (!isHeart || labObj == null)
		{
			return;
		}

		// Objects whose names match none of these prefixes get no warning.
		string strText;
		if (labObj.name.StartsWith("PaoKuan_0001"))
			strText = strWDJ;
		else if (labObj.name.StartsWith("MeiPing"))
			strText = strZXP;
		else if (labObj.name.StartsWith("QiPingDaiJiTian"))
			strText = strPDSP;
		else if (labObj.name.StartsWith("ShuaJin"))
			strText = strJQP;
		else if (labObj.name.StartsWith("JingGanBaoZhuangHe"))
			strText = strQPFSQ;
		else if (labObj.name.StartsWith("Carbon"))
			strText = strLT;
		else if (labObj.name.StartsWith("HuaXueBaoZhuang_0001"))
			strText = strRLP;
		else if (labObj.name.StartsWith("ShouJiPing"))
			strText = strSJP;
		else if (labObj.name.StartsWith("MaoJin"))
			strText = strGKP;
		else if (labObj.name.StartsWith("KeKaiXi"))
			strText = strXKP;
		else if (labObj.name.StartsWith("PaoKuan_0002"))
			strText = strBMM;
		else if (labObj.name.StartsWith("JingJiu_0001"))
			strText = strJJD;
		else if (labObj.name.StartsWith("Flask"))
			strText = strJJPD;
		else
			return;

		// A PaoKuan_0001 inside a container gets no warning.
		if (labObj.name.StartsWith("PaoKuan_0001"))
		{
			float fSquare;
			if (LabRongQi.WorldPositionInWitchRongQi(labObj.gmeObj.transform.position, out fSquare) != null)
			{
				return;
			}
		}

		// Zero means no contact timer is running; OnTriggerExit resets it to zero.
		if (fTimeStay == 0f)
		{
			fTimeStay = Time.time;
		}

		// After more than a second of contact, every call shows the panel and refreshes
		// fTimeWaring.
		if (Time.time - fTimeStay > 1f)
		{
			if (_canvasMain_S.gmePanelWaring.activeSelf == false)
			{
				_canvasMain_S.gmePanelWaring.SetActive(true);
			}
			_canvasMain_S.fTimeWaring = Time.time;
			_canvasMain_S.textWaring.text = strText;
		}
    }

    void OnTriggerExit (Collider other)
	{
		fTimeStay = 0;
	}
}
