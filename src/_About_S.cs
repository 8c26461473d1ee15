/*
 * Shows the frame rate on an About panel. Update counts frames and, once more than updateInterval
 * seconds of real time have passed, divides the count by the elapsed time and writes it with two
 * decimals to the Chinese and English texts.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class _About_S : MonoBehaviour
{
	public Text textWWW;

	public Text textUnderLine;

	public Text textFPS;

	public Text textFPS_EN;

	public Text support;

	public Text assit;

	public Text framerate;

	public Text about;

	public Text company;

	public Image logo;

	public float updateInterval;

	private double lastInterval;

	private int frames;

	private float fps;

	public Transform CN;

	public Transform EN;

	private void Start()
	{
		lastInterval = Time.realtimeSinceStartup;
		frames = 0;
	}

	private void Update()
	{
		frames++;
		float realtimeSinceStartup = Time.realtimeSinceStartup;
		if (!(realtimeSinceStartup > lastInterval + (double)updateInterval))
		{
			return;
		}
		// For example, 30 frames over 0.5 s shows 60.00.
		fps = (float)((double)frames / (realtimeSinceStartup - lastInterval));
		frames = 0;
		lastInterval = realtimeSinceStartup;
		textFPS.text = fps.ToString("f2");
		textFPS_EN.text = fps.ToString("f2");
	}

	public void OnWWWEnter()
	{
	}

	public void OnWWWExit()
	{
	}

	public void OnWWWClick()
	{
	}
}
