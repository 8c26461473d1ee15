/*
 * Averages frame rate over real-time windows: UpDate counts calls and, once the interval is
 * exceeded, divides by elapsed seconds and restarts; Init must run first to set the window start.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeltaFps
{
	float updateInterval = 1.0f;//更新时间多久一次
	float lastIntervas = 0;//上一次更新时间

	int flames = 0;//刷新总帧率

	float _FPS;//帧率

	//初始化
	public void Init()
	{
		lastIntervas = Time.realtimeSinceStartup;
		flames = 0;

	}
	//每帧更新次数
	public void UpDate()
	{
        flames++;
        if (Time.realtimeSinceStartup > lastIntervas + updateInterval)
        {
            // Example: 61 frames in 1.02 seconds gives about 59.80.
            _FPS = flames / (Time.realtimeSinceStartup - lastIntervas);//根据更新次数和帧率计算每帧频率
            flames = 0;
            lastIntervas = Time.realtimeSinceStartup;
        }
	}

	/// <summary>
	/// 输出
	/// </summary>
	/// <param name="text"></param>
	public void OnGui(Text text)
	{
		text.text = _FPS.ToString("f2");//转化频率为字符串输出在屏幕上
	}


}
