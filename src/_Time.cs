/*
 * Animates a clock's hour and minute hands from zero up to _ShiJian hours, updating an hour label
 * and a day label as they turn, then hides the parent panel. Awake and Update pick the hand speed
 * and which objects show from _ShiJian. While _Show is true, Update calls Turn each frame. Turn
 * clears _Show once the target angle is reached, so the next Update resets the angles and
 * deactivates the parent. OnEnable rewinds the hands and sets _Show again, so re-enabling the
 * object replays the animation.
 */
using UnityEngine;
using UnityEngine.UI;
public class _Time : MonoBehaviour
{
	public GameObject GmeH;
	public GameObject GmeM;
	public GameObject GmeTianShu;
	private float _H = 0;
	private float _M = 0;
	public float _Speed;
	private GameObject gmeTextTime;
	private Text datTxt;

	public float _ShiJian;
	private float _T;
	public bool _Show;
	private float _HTime;
	void Awake()
	{
		// From 12 up to but not including 24 hours, the minute hand shows and turns at speed 5.
		// Above 24 hours it is hidden, the day label is shown and the speed is 10. A value of
		// exactly 24 matches neither branch, so the speed set in the Inspector is kept.
		if (_ShiJian >= 12)
		{
			if (_ShiJian < 24)
			{
				GmeM.SetActive(true);
				if (GmeTianShu != null)
				{
					GmeTianShu.SetActive(false);
				}
				_Speed = 5;
			}
		}
		if (_ShiJian > 24)
		{
			GmeM.SetActive(false);
			if (GmeTianShu != null)
			{
				GmeTianShu.SetActive(true);
			}
			_Speed = 10;
		}
		if (transform.parent.Find("MenDian_YQ - LYC - 副本 (2)_zhuangshi01") != null)
		{
			gmeTextTime = transform.parent.Find("MenDian_YQ - LYC - 副本 (2)_zhuangshi01").gameObject;
		}
		if (GmeTianShu != null)
		{
			datTxt = GmeTianShu.GetComponent<Text>();
		}
	}
	void Start() 
	{
		_M = 0;
		_H = 0;
		GmeH.transform.localEulerAngles = new Vector3 (0, 0, 0);
		GmeM.transform.localEulerAngles = new Vector3 (0, 0, 0);
		_Show = true;
	}
	private void OnEnable()
	{
		GmeH.transform.localEulerAngles = new Vector3(0, 0, 0);
		GmeM.transform.localEulerAngles = new Vector3(0, 0, 0);
		_H = 0;
		_M = 0;
		_Show = true;
	}
	void Update() 
	{
		if (_Show == true)
		{
			if (_ShiJian >= 12)
			{
				if (_ShiJian < 24)
				{
					GmeM.SetActive(true);
					_Speed = 5;
				}
			}
			if (_ShiJian > 24)
			{
				GmeM.SetActive(false);
				_Speed = 10;
			}
			Turn(_ShiJian, GmeH, GmeM);
		}
		else
		{
			_H = 0;
			_M = 0;
			// This runs on the frame after Turn finishes. Deactivating the parent also stops this
			// Update.
			transform.parent.gameObject.SetActive(false);
			transform.parent.gameObject.GetComponent<Image>().color = new Color(23f / 255, 23f / 255, 23f / 255, 1);
		}
	}
	private void Turn(float _time,GameObject GMEH, GameObject GMEM)
	{
		// Each hour is 30 degrees, so 6 hours gives 180. At speed 5 the hour hand turns 250
		// degrees per second, so 180 degrees takes about 0.72 seconds. Angles grow negative, which
		// turns the hands clockwise.
		float _JiaoDu = _time * 30;
		if (Mathf.Abs(_H) < _JiaoDu)
		{
			_H -= Time.deltaTime * 50 * _Speed;
			GMEH.transform.localEulerAngles = new Vector3(0, 0, _H);
			// The minute hand turns 12 times as far as the hour hand, so it makes one full turn
			// for every 30 degrees of the hour hand.
			_M = 12 * _H;
			GMEM.transform.localEulerAngles = new Vector3(0, 0, _M);
			if (gmeTextTime != null)
			{
				if (Lab3D.currentSceneName == "120-PaoTaLouDongIndoor1F-BXS-MenDian-YQ-SC0029-V01-WL")
				{
					Text textTime = gmeTextTime.GetComponent<Text>();
					float myShiJian = Mathf.Abs(_H) / 30;
					textTime.text = myShiJian.ToString("00") + Lab3D.languagesDic["ShiDian"];
				}
				else
				{
					Text textTime = gmeTextTime.GetComponent<Text>();
					int myShiJian = Mathf.FloorToInt(Mathf.Abs(_H) / 30);
					textTime.text = myShiJian.ToString() + Lab3D.languagesDic["ShiDian"];
				}
			}
			if (datTxt != null)
			{
				// Days are hours divided by 24. For example, 48 hours is 1440 degrees, which shows
				// as 02.
				datTxt.text = Lab3D.languagesDic["SiYue"] + "/" + (Mathf.Abs(_H) / 30 / 24).ToString("00") +Lab3D.languagesDic["Ri"];
			}
		}
		else
		{
			// The last step can overshoot, so the hands snap to the exact target angle here.
			_H = -_JiaoDu;
			GMEH.transform.localEulerAngles = new Vector3(0, 0, _H);
			_M = 12 * _H;
			GMEM.transform.localEulerAngles = new Vector3(0, 0, _M);
			_Show = false;
		}
	}
	private void OnDisable()
	{

	}
	/// <summary>
	/// When _T is true, each call lowers alpha by twice deltaTime and deactivates the parent once
	/// alpha reaches zero. When _T is false, alpha goes back to 1 and the parent is reactivated. A
	/// child without an Image is skipped together with its whole subtree.
	/// </summary>
	private void GetChild(GameObject fatherGmeObj, bool _T)
	{
		float _aValue=0;
		foreach (Transform child in fatherGmeObj.transform)
		{
			if (child == null)
			{
				return;
			}
			if (child.gameObject.GetComponent<Image>() == null)
			{
				continue;
			}
			if (_T == true)
			{
				_aValue = child.gameObject.GetComponent<Image>().color.a;
				_aValue -= Time.deltaTime*2;
				child.gameObject.GetComponent<Image>().color = new Color(child.gameObject.GetComponent<Image>().color.r, child.gameObject.GetComponent<Image>().color.g, child.gameObject.GetComponent<Image>().color.b, _aValue);
				fatherGmeObj.GetComponent<Image>().color = new Color(fatherGmeObj.GetComponent<Image>().color.r, fatherGmeObj.GetComponent<Image>().color.g, fatherGmeObj.GetComponent<Image>().color.b, _aValue);
				if (_aValue <= 0)
				{
					fatherGmeObj.SetActive(false);
				}
			}
			else
			{
				child.gameObject.GetComponent<Image>().color = new Color(child.gameObject.GetComponent<Image>().color.r, child.gameObject.GetComponent<Image>().color.g, child.gameObject.GetComponent<Image>().color.b, 1);
				fatherGmeObj.GetComponent<Image>().color = new Color(fatherGmeObj.GetComponent<Image>().color.r, fatherGmeObj.GetComponent<Image>().color.g, fatherGmeObj.GetComponent<Image>().color.b, 1);
				if (!fatherGmeObj.activeSelf)
				{
					fatherGmeObj.SetActive(true);
				}
			}
			GetChild(child.gameObject, _T);
		}
	}
	public void OnDown()
    {
		Lab3D.isMouseCtrlButton = true;

	}
}
