// Stands in for the Unity engine: two things the classroom scripts (OBRORIO) use that the rest of the stand-in lacks.
// - Animator.CrossFade by state hash (layer and time offset), called by OBRORIO_AnimatonEvent. No controller exists,
//   so there is no state to blend to; the call changes nothing.
// - The OnLevelWasLoaded(int level) message: after each scene load (once sceneLoaded has been raised) every live,
//   enabled MonoBehaviour that has the method gets it with the scene's build index (or without, when the method
//   takes none), as Unity sends it.
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class AnimatorCrossFadeByHash
    {
        public static void CrossFade(this Animator animator, int stateHashName, float normalizedTransitionDuration, int layer, float normalizedTimeOffset)
        {
        }
    }

    internal static class LevelWasLoadedMessage
    {
        [ModuleInitializer]
        internal static void Register()
        {
            SceneManager.sceneLoaded += (scene, mode) => Send(scene.buildIndex);
        }

        static void Send(int level)
        {
            object[] args = { level };
            foreach (MonoBehaviour b in World.behaviours.ToArray())
            {
                if (b.m_Destroyed || !b.m_EnableCalled) continue;
                System.Reflection.MethodInfo m = Messages.FindByName(b.GetType(), "OnLevelWasLoaded", true, level);
                if (m != null) Messages.Call(b, m, m.GetParameters().Length == 0 ? null : args);
            }
        }
    }
}
