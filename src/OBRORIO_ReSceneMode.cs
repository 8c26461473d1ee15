/*
 * Lets a scene entry reset the global scene mode: when LoadScene receives a target name equal to
 * this object's transform name, the chosen mode is written into OBRORIO_Utility.L_SceneMode, and
 * NONE turns the reset off.
 */
using OBRORIO;
using System.Runtime.CompilerServices;
using UnityEngine;
/// <summary>
/// 自动切换为当前场景模式
/// </summary>
public class OBRORIO_ReSceneMode:MonoBehaviour
{
    [Header("跳转到当前场景时重置场景模式:")]
    public ResetSceneMode resetSceneMode;    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void LoadScene(string _loadTargetSceneName)
    {
        if(resetSceneMode !=  ResetSceneMode.NONE)
        {
            if (_loadTargetSceneName == this.transform.name)
            {
                // The cast goes by integer value, e.g. Guidance (1) becomes the SceneMode whose
                // value is 1.
                OBRORIO_Utility.L_SceneMode = (SceneMode)resetSceneMode;
            }
        }
         
    }

    

    public enum ResetSceneMode:int
    {
        Freedom = 0,
        Guidance = 1,
        Click = 2,
        NONE = 3
    }

}
