/*
 * Loads the scene named in sceneName, from code, events or the component's context menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// 跳转场景
/// </summary>
public class LoadScene : MonoBehaviour {

	public string sceneName;


    [ContextMenu("LoadScene")]
	public void Load()
	{
		SceneManager.LoadScene(sceneName);
	}
}
