using System.Runtime.CompilerServices;
using UnityEngine;

namespace OBRORIO
{
    /// <summary>
    /// A state machine behaviour that passes a state's enter, update and exit callbacks to the
    /// shared OBRORIO_AnimatorCol router. It identifies the animator by its GameObject's name,
    /// which the router matches against each handler's Ator.
    /// </summary>
    public class OBRORIO_ClipCol : StateMachineBehaviour {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // Reading Instance creates the router on a new GameObject when none exists.
            if (OBRORIO_AnimatorCol.Instance)
            {
                OBRORIO_AnimatorCol.Instance.OnEnter(animator.name, stateInfo);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (OBRORIO_AnimatorCol.Instance)
            {
                OBRORIO_AnimatorCol.Instance.OnUpdate(animator.name, stateInfo);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (OBRORIO_AnimatorCol.Instance)
            {
                OBRORIO_AnimatorCol.Instance.OnExit(animator.name, stateInfo);
            }
        }
    }

}
