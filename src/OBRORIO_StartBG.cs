/*
 * Keeps this start background only in the server's start scene: after a level loads, its
 * GameObject is destroyed unless the active scene's name equals ServerInfo.StartScene exactly,
 * with case-sensitive comparison.
 */
using OBRORIO;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// 开始背景图
/// </summary>
public class OBRORIO_StartBG : MonoBehaviour
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    void OnLevelWasLoaded(int level)
    {
        SceneManager.GetActiveScene();
        Scene _currentScene = SceneManager.GetActiveScene();
        if (!_currentScene.name.Equals(OBRORIO_Server.ServerInfo.StartScene))
        {
            Destroy(this.gameObject);
        }

    }
}
