/*
 * Wraps single Unity or project calls (activate, log, log to file, quit, destroy, print positions)
 * as small methods on a component, so that UnityEvent bindings in the inspector can target them;
 * AddComponentMenu lists the component under OBRORIO/Tools.
 */
namespace OBRORIO
{
    using System.Runtime.CompilerServices;
    using UnityEngine;

    [AddComponentMenu("OBRORIO/Tools/OBRORIO_Func")]
    public class OBRORIO_Func : MonoBehaviour
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OBRORIO_SetActive(ref GameObject _target, bool _Active)
        {
            _target.SetActive(_Active);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OBRORIO_Log(string _info)
        {
            Debug.Log(_info);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OBRORIO_LogToFile(string _info)
        {
            OBRORIO_OBRORIO.Log(_info);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OBRORIO_AppQuit()
        {
            Application.Quit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OBRORIO_DestroyTarget(GameObject _target)
        {
            // Unity's Destroy defers the actual removal until the end of the current frame, so the
            // target stays usable for the rest of this frame.
            Destroy(_target);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OBRORIO_DestroyThisObj()
        {
            Destroy(this.gameObject);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LogLocalPos()
        {
            // localPosition is relative to the parent transform, while LogWordPos below prints the
            // world-space position.
            Debug.Log(this.gameObject.name + " : " + base.transform.localPosition);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LogWordPos()
        {
            Debug.Log(this.gameObject.name + " : " + base.transform.position);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnTestActiveClickQuit()
        {
            // Quits only when the test flag is set, so the same binding does nothing outside test
            // mode.
            if (OBRORIO_Utility.L_IsTest)
            {
                Application.Quit();
            }
        }
    }
}
