/*
 * Runs one lab scene in which a beaker's contents are moved into a flask, then swirled and
 * inverted there. Start binds the scene's lab objects to the inspector GameObjects, seeds their
 * contents and zeroes some menu entries. Update moves iState through 2, 3 and 4 as balance
 * readings, beaker volume, rinse count and the swirl flag meet their thresholds, and it shows
 * prompts and an error panel along the way. The handlers DianDao and YaoHuang only set rlpTurnStep
 * and isShake. Update turns those two values into frame-by-frame rotation of the flask around the
 * rotateAround pivot.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class garvetec_zenvano_006_S : MonoBehaviour
{
	public GameObject gmeShaoBei;
	public GameObject gmeXiKouPing;
	public GameObject gmeGuangKouPing;
	public GameObject gmeRongLiangPing;//容量瓶gameobject
	private LabObjectChem labShaoBei;
	private LabObjectChem labXiKouPing;
	private LabObjectChem labGuangKouPing;
	private LabObjectChem labRLP;//容量瓶labobject

	public GameObject gmeTuoPanTP;
	private _TuoPanTianPing_S TuoPanTP;

	public GameObject messageTiShi;
	private Text textMessage;//实验提示
	private Text textNum;//次数
	private Text TiShi_error;//错误提示
	public GameObject rotateAround;
    private GameObject buttonDD;
    private GameObject buttonYaoH;
	public GameObject gmeBoLiBang;
	private GameObject gmeBoLiBangLs;

	/// <summary>
	/// Update sets this to 2 on every frame that both pan masses are in range, even when it is
	/// already 3 or 4.
	/// </summary>
	private int iState;
	/// <summary>
	/// Selects the RotateAround direction: 1 turns by a negative angle, 2 turns by a positive
	/// angle, and 0 does not turn.
	/// </summary>
	private int isZheng;
	/// <summary>
	/// -1 means idle, -2 means the swirl is running and -3 means the swirl is done. 0 to 3 are
	/// inversion steps, 4 finishes the inversion and 5 means it is done.
	/// </summary>
	private int rlpTurnStep = -1;
	private bool isShake;
	/// <summary>
	/// Seconds spent swirling; the swirl stops once this reaches 4.
	/// </summary>
	private float time_Shake;

	/// <summary>
	/// Counts each time the beaker was filled above 0.2 and then emptied below 0.2 while iState is
	/// 3.
	/// </summary>
	int xiDi_num = 0;
	bool HaveWater_SB;//烧杯中是否有水

	float water_Xkp;
	/// <summary>
	/// Flask volume from the previous frame, used to detect a change.
	/// </summary>
	float water_Rlp;
	float water_Sb;

	private void Start ()
	{
		Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.130f, -0.65f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.100f, 0);
		Lab3D.labScene.initfieldOfView1 = 60;
		Lab3D.labScene.backGroundColor1 = new Color(80f / 255, 80f / 255, 80f / 255, 1f);
		Lab3D.labScene.initCamrea(GameObject.Find(EncryptedString.Decrypt(272)).GetComponent<Camera>(), 1);
		Lab3D.currentSceneName = EncryptedString.Decrypt(58678);
		Lab3D.currentSceneTitleName = EncryptedString.Decrypt(106990);
		Lab3D.currentSceneNotesName = EncryptedString.Decrypt(107020);
		Lab3D.titleNamePY = EncryptedString.Decrypt(107106);

		// Matches each lab object to an inspector reference by GameObject identity; objects that
		// match none of them fall through to the name-prefix test.
		foreach (LabObject labObject in Lab3D.labObjs)
		{
			if (labObject.gmeObj == gmeShaoBei)
			{
				labShaoBei = labObject as LabObjectChem;
				labShaoBei.chemContainer.AddYP(EncryptedString.Decrypt(32780), 3.5f);
				labShaoBei.chemContainer.isDissolving = true;
				// Entries from index 2 upward are set to 0, so the first two entries keep their
				// state.
				for (int i = 2; i < labObject.labMenu.iCount; i++)
				{
					labObject.labMenu.iMenuState[i] = 0;
				}
				labShaoBei.chemContainer.rongJieSpeed *= 3;
			}
			else if (labObject.gmeObj == gmeXiKouPing)
			{
				for (int i = 2; i < labObject.labMenu.iCount; i++)
				{
					labObject.labMenu.iMenuState[i] = 0;
				}
				labXiKouPing = labObject as LabObjectChem;
				labXiKouPing.chemContainer.AddYP(EncryptedString.Decrypt(32780), 5);
				// Scales speedXiShuQD to a fifth of its value.
				labXiKouPing.labRongQi.speedXiShuQD *= 0.2f;
			}
			else if (labObject.gmeObj == gmeGuangKouPing)
			{
				labGuangKouPing = labObject as LabObjectChem;
				labGuangKouPing.chemContainer.AddYP(EncryptedString.Decrypt(90530), 1);
				labGuangKouPing.isMenuEnable = false;
			}
			else if (labObject.gmeObj == gmeRongLiangPing)
			{
				// Starts at index 3, so the flask keeps three menu entries.
				for (int i = 3; i < labObject.labMenu.iCount; i++)
				{
					labObject.labMenu.iMenuState[i] = 0;
				}
				labRLP = labObject as LabObjectChem;
				labRLP.isMenuEnable = false;
				labRLP.labRongQi.maxHeightQD = 0.17f;
			}
			else if (!labObject.gmeObj.name.StartsWith(EncryptedString.Decrypt(32180)) && labObject.gmeObj.name.StartsWith(EncryptedString.Decrypt(43722)))
			{
				for (int i = 2; i < labObject.labMenu.iCount; i++)
				{
					labObject.labMenu.iMenuState[i] = 0;
				}
			}
		}
		TuoPanTP = gmeTuoPanTP.GetComponent<_TuoPanTianPing_S>();

		textMessage = Lab3D.GetChildGameObjectByName(messageTiShi, EncryptedString.Decrypt(101472)).GetComponent<Text>();
		textNum = Lab3D.GetChildGameObjectByName(messageTiShi, EncryptedString.Decrypt(107136)).GetComponent<Text>();
		TiShi_error = GameObject.Find(EncryptedString.Decrypt(17356)).GetComponent<Text>();
		// The error panel is the Text's grandparent, and it is shown and hidden that way
		// throughout.
		TiShi_error.transform.parent.parent.gameObject.SetActive (false);
		buttonDD = GameObject.Find(EncryptedString.Decrypt(107158));
		// GameObject.Find returns only active objects, so both buttons must be looked up before
		// they are hidden.
		buttonDD.SetActive(false);
		buttonYaoH = GameObject.Find(EncryptedString.Decrypt(107178));
		buttonYaoH.SetActive(false);
		gmeBoLiBangLs = gmeBoLiBang.transform.GetChild(0).gameObject;
	}

	private void Update()
    {
		//提示语
		if (labRLP.labRongQi.liquidV > 102)
		{
			TiShi_error.text = EncryptedString.Decrypt(107202);
			TiShi_error.transform.parent.parent.gameObject.SetActive(true);
		}
		// Both pans must read between 0.0067 and 0.0069 inclusive. For example, 0.0068 on each
		// side passes, while 0.0070 on either side fails.
		if (TuoPanTP.massLeft <= 0.0069f && TuoPanTP.massLeft >= 0.0067f && TuoPanTP.massRight <= 0.0069f && TuoPanTP.massRight >= 0.0067f)
		{
			textMessage.text = EncryptedString.Decrypt(107238);
			textNum.text = EncryptedString.Decrypt(107328);
			iState = 2;
		}
		if (iState == 2)
		{
			// Once the beaker holds 0.2 or less, state 3 begins and the swirl button appears.
			if (labShaoBei.labRongQi.liquidV <= 0.2f)
			{
				textMessage.text = EncryptedString.Decrypt(107340);
				textNum.text = EncryptedString.Decrypt(107426);
				iState = 3;
				buttonYaoH.SetActive(true);
			}
			else if (labShaoBei.labRongQi.isQingDao)
			{
				// While the beaker is pouring, any remaining solid shows the error; with no solid
				// left the panel is hidden.
				if (labShaoBei.labRongQi.solidV > 0)
				{
					TiShi_error.text = EncryptedString.Decrypt(107438);
					TiShi_error.transform.parent.parent.gameObject.SetActive(true);
				}
				else
				{
					TiShi_error.transform.parent.parent.gameObject.SetActive(false);
				}
			}
		}
		else if (iState == 3)
		{
			// Liquid above 0.2 arms HaveWater_SB, and dropping below 0.2 disarms it and counts one
			// rinse. For example, volumes 0, then 5, then 0.1 give xiDi_num 1.
			if (labShaoBei.labRongQi.liquidV > 0.2f)
			{
				HaveWater_SB = true;
			}
			if (HaveWater_SB && labShaoBei.labRongQi.liquidV < 0.2f)
			{
				HaveWater_SB = false;
				xiDi_num++;
			}
			// Needs two rinses and a started swirl; it then moves to state 4 and shows the invert
			// button.
			if (xiDi_num >= 2 && isShake)
			{
				textMessage.text = EncryptedString.Decrypt(107480);
				textNum.text = EncryptedString.Decrypt(107590);
				iState = 4;
				buttonDD.SetActive(true);
			}
			float totalMass;
			// While solid remains, the masses of both substances are added; otherwise only the
			// second one counts. For example, a total of 5.8 passes and 5.4 shows the low message.
			// Neither branch hides the panel.
			if (labRLP.labRongQi.solidV > 0)
			{
				totalMass = labRLP.chemContainer.yp_zhiliang[labRLP.chemContainer.GetYPIndex(EncryptedString.Decrypt(90530))] + labRLP.chemContainer.yp_zhiliang[labRLP.chemContainer.GetYPIndex(EncryptedString.Decrypt(90576))];
			}
			else
			{
				totalMass = labRLP.chemContainer.yp_zhiliang[labRLP.chemContainer.GetYPIndex(EncryptedString.Decrypt(90576))];
			}
			if (totalMass < 5.5f)
			{
				TiShi_error.text = EncryptedString.Decrypt(107602);
				TiShi_error.transform.parent.parent.gameObject.SetActive(true);
			}
			else if (totalMass > 6.1f)
			{
				TiShi_error.text = EncryptedString.Decrypt(107640);
				TiShi_error.transform.parent.parent.gameObject.SetActive(true);
			}
		}

		//容量瓶旋转
		if (rlpTurnStep >= 0 && rlpTurnStep < 4)
		{
			if (rlpTurnStep == 0)
			{
				gmeRongLiangPing.transform.GetChild(8).gameObject.SetActive(true);
				gmeRongLiangPing.transform.position += new Vector3(0f, 0.05f, 0f);
				rotateAround.transform.position = gmeRongLiangPing.transform.position + new Vector3(0f, 0.09f, 0f);
				// Kinematic mode keeps physics from acting on the flask while it is rotated by
				// hand around the pivot, which sits 0.09 above the lifted flask.
				labRLP.isKinematic = true;
			}
			// The layer is reapplied on every frame of the turn.
			gmeRongLiangPing.layer = LayerMask.NameToLayer(EncryptedString.Decrypt(646));
			// A z angle in [180,270) turns the flask back at -180°/s. At 270 or more, or exactly
			// 0, it turns forward at 180°/s and advances rlpTurnStep.
			if (gmeRongLiangPing.transform.eulerAngles.z >= 180 && gmeRongLiangPing.transform.eulerAngles.z < 270)
			{
				isZheng = 1;
			}
			else if (gmeRongLiangPing.transform.eulerAngles.z >= 270 || gmeRongLiangPing.transform.eulerAngles.z == 0)
			{
				isZheng = 2;
				rlpTurnStep++;
			}
			if (isZheng == 1)
			{
				gmeRongLiangPing.transform.RotateAround(rotateAround.transform.position, Vector3.forward, -180 * Time.deltaTime);
			}
			else if (isZheng == 2)
			{
				gmeRongLiangPing.transform.RotateAround(rotateAround.transform.position, Vector3.forward, 180 * Time.deltaTime);
			}
		}
		else if (rlpTurnStep == 4)
		{
			// Restores physics, zeroes the rotation and hides child 8. It then moves to 5, which
			// no branch handles, so the inversion runs only once.
			labRLP.isKinematic = false;
			gmeRongLiangPing.transform.eulerAngles = Vector3.zero;
			gmeRongLiangPing.transform.GetChild(8).gameObject.SetActive(false);
			rlpTurnStep++;
		}

		// The swirl only runs after YaoHuang sets isShake. Setup happens once at -1, and rlpTurnStep then
		// moves to -2 so the setup is not repeated.
		if (isShake && rlpTurnStep > -3 && rlpTurnStep < 0)
		{
			if (rlpTurnStep == -1)
			{
				gmeRongLiangPing.transform.position += new Vector3(0f, 0.05f, 0f);
				gmeRongLiangPing.transform.GetChild(9).gameObject.SetActive(true);
				rotateAround.transform.position = gmeRongLiangPing.transform.position + new Vector3(0f, 0.09f, 0f);
				labRLP.isKinematic = true;
				isZheng = 1;
				rlpTurnStep--;
			}
			if (time_Shake < 4)
			{
				gmeRongLiangPing.layer = LayerMask.NameToLayer(EncryptedString.Decrypt(646));
				time_Shake += Time.deltaTime;
				// Starting at z 0 with isZheng 1, the flask turns negatively into the 300–330 band
				// and then switches to positive until it reaches 30–60. It keeps rocking at 90°/s
				// this way until time_Shake reaches 4.
				if (gmeRongLiangPing.transform.eulerAngles.z >= 30 && gmeRongLiangPing.transform.eulerAngles.z <= 60)
				{
					isZheng = 1;
				}
				else if (gmeRongLiangPing.transform.eulerAngles.z <= 330 && gmeRongLiangPing.transform.eulerAngles.z >= 300)
				{
					isZheng = 2;
				}
				if (isZheng == 1)
				{
					gmeRongLiangPing.transform.RotateAround(rotateAround.transform.position, Vector3.forward, -90 * Time.deltaTime);
				}
				else if (isZheng == 2)
				{
					gmeRongLiangPing.transform.RotateAround(rotateAround.transform.position, Vector3.forward, 90 * Time.deltaTime);
				}
			}
			else
			{
				// Setting -3 ends this branch for good and restores the flask's physics, rotation
				// and child 9.
				rlpTurnStep = -3;
				labRLP.isKinematic = false;
				gmeRongLiangPing.transform.eulerAngles = Vector3.zero;
				gmeRongLiangPing.transform.GetChild(9).gameObject.SetActive(false);
			}
		}

		// Set when either container's pour ray hits the flask; the panel is hidden only if neither
		// ray hit it.
		bool isPourError = false;
		// Runs only on frames where the flask volume changed from a nonzero previous value and
		// stays below 102. The first frame is skipped because water_Rlp starts at 0.
		if (labRLP.labRongQi.liquidV != water_Rlp && water_Rlp != 0 && labRLP.labRongQi.liquidV < 102)
		{
			if (labShaoBei.labRongQi.isQingDao && labShaoBei.labRongQi.liquidV > 0)
			{
				Vector3 pointSb = labShaoBei.gmeObj.transform.TransformPoint(labShaoBei.labRongQi.qingDaoPoint);
				Ray raySb = new Ray(pointSb, Vector3.down);
				// Casts 0.5 units straight down from the pour point on a single named layer. A hit
				// whose root object is the flask counts as pouring straight into it.
				int layerMaskSb = 1 << LayerMask.NameToLayer(EncryptedString.Decrypt(2284));
				RaycastHit hitSb;
				if (Physics.Raycast(raySb, out hitSb, 0.5f, layerMaskSb) && Lab3D.GetRootGameObjectFormChild(hitSb.transform.gameObject, 1) == gmeRongLiangPing)
				{
					TiShi_error.text = EncryptedString.Decrypt(107678);
					TiShi_error.transform.parent.parent.gameObject.SetActive(true);
					isPourError = true;
				}
			}
			if (labXiKouPing.labRongQi.isQingDao && labXiKouPing.labRongQi.liquidV > 0)
			{
				Vector3 pointXkp = labXiKouPing.gmeObj.transform.TransformPoint(labXiKouPing.labRongQi.qingDaoPoint);
				Ray rayXkp = new Ray(pointXkp, Vector3.down);
				int layerMaskXkp = 1 << LayerMask.NameToLayer(EncryptedString.Decrypt(2284));
				RaycastHit hitXkp;
				if (Physics.Raycast(rayXkp, out hitXkp, 0.5f, layerMaskXkp) && Lab3D.GetRootGameObjectFormChild(hitXkp.transform.gameObject, 1) == gmeRongLiangPing)
				{
					TiShi_error.text = EncryptedString.Decrypt(107678);
					TiShi_error.transform.parent.parent.gameObject.SetActive(true);
					isPourError = true;
				}
			}
			if (!isPourError)
			{
				TiShi_error.transform.parent.parent.gameObject.SetActive(false);
			}
		}
		// Stored after the checks so that the next frame compares against this frame's volume.
		water_Rlp = labRLP.labRongQi.liquidV;
	}

	public void DianDao ()
	{
		Lab3D.isMouseCtrlButton = true;
		// A glass rod within 0.05 in x and 0.15 in y of the flask is moved 0.07 left of it and
		// 0.15 above it.
		if (Mathf.Abs(gmeRongLiangPing.transform.position.x - gmeBoLiBang.transform.position.x) < 0.05f && Mathf.Abs(gmeRongLiangPing.transform.position.y - gmeBoLiBang.transform.position.y) < 0.15f)
		{
			gmeBoLiBang.transform.position = gmeRongLiangPing.transform.position - new Vector3(0.07f, -0.15f, 0);
		}
		// Inverting is refused until the volume exceeds 98. It is also refused until the flask is
		// sealed, and both of these conditions return before rlpTurnStep is set.
		if (labRLP.labRongQi.liquidV <= 98)
		{
			TiShi_error.text = EncryptedString.Decrypt(107716);
			TiShi_error.transform.parent.parent.gameObject.SetActive(true);
			return;
		}
		// Between 98 and 102 the panel is hidden; at 102 or more it is left as Update set it.
		if (labRLP.labRongQi.liquidV < 102)
		{
			TiShi_error.transform.parent.parent.gameObject.SetActive(false);
		}
		if (!labRLP.chemContainer.isMiFeng)
		{
			TiShi_error.text = EncryptedString.Decrypt(107762);
			TiShi_error.transform.parent.parent.gameObject.SetActive(true);
			return;
		}
		TiShi_error.transform.parent.parent.gameObject.SetActive(false);
		Lab3D.isMouseCtrlButton = true;
		// rlpTurnStep is reset to 0 only when it is negative, so the inversion cannot restart while it is
		// still running.
		if (rlpTurnStep <= -1)
		{
			rlpTurnStep = 0;
		}
	}

	public void YaoHuang ()//摇匀
	{
		// Uses the same rod-snapping test and offset as DianDao.
		if (Mathf.Abs(gmeRongLiangPing.transform.position.x - gmeBoLiBang.transform.position.x) < 0.05f && Mathf.Abs(gmeRongLiangPing.transform.position.y - gmeBoLiBang.transform.position.y) < 0.15f)
		{
			gmeBoLiBang.transform.position = gmeRongLiangPing.transform.position - new Vector3(0.07f, -0.15f, 0);
		}
		Lab3D.isMouseCtrlButton = true;
		// isShake is never cleared; both the swirl branch and the state 3 check read it.
		isShake = true;
		buttonYaoH.SetActive (false);//防止重复点击
	}

	public void CXSY ()
	{
		Lab3D.isMouseCtrlButton = true;
		// Lab3D is cleared and reinitialised before the scene load is requested.
		Lab3D.RemoveAllLinkeds();
		Lab3D.Init1();
		SceneManager.LoadScene(EncryptedString.Decrypt(107788));
	}

	//外部动作(通用)
	public void button()
	{
		// Only sets the flag that every handler here also sets.
		Lab3D.isMouseCtrlButton = true;
	}
}
