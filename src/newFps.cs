using UnityEngine;

public class newFps : MonoBehaviour
{
	public UnityEngine.UI.Text ceshi;//输出text
	DeltaFps fps;

	//初始化
	void Start()
	{
		// Start creates fps; Update uses it, and ceshi must be assigned in the inspector.
		fps = new DeltaFps();
		fps.Init();
	}

	//每帧执行次数
	void Update()
	{
		fps.UpDate();//帧率更新
		fps.OnGui(ceshi);//输出帧率
	}



}
