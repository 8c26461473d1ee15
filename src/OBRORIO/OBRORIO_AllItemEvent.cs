using UnityEngine;
using UnityEngine.Events;
using System.Runtime.CompilerServices;
   
namespace OBRORIO
{
    [AddComponentMenu("OBRORIO/Item/OBRORIO_AllItemEvent")]
    /// <summary>
    /// Calls UnityEvents when the pointer enters, exits, or clicks this object.
    /// </summary>
    public class OBRORIO_AllItemEvent : MonoBehaviour
    {
        /// <summary>
        /// Called when the pointer begins hovering over this object.
        /// </summary>
        public UnityEvent OnRayEnter;

        /// <summary>
        /// Called when this object is clicked.
        /// </summary>
        public UnityEvent OnClick;

        /// <summary>
        /// Called when the pointer stops hovering over this object.
        /// </summary>
        public UnityEvent OnRayExit;

        /// <summary>
        /// Cached so that Current still returns the last selection when OBRORIO_Col.Ray is not
        /// available.
        /// </summary>
        GameObject current = null;

        /// <summary>
        /// The GameObject currently under the pointer.
        /// </summary>
        public GameObject Current { [MethodImpl(MethodImplOptions.NoInlining)] get { if (OBRORIO_Col.Ray) { current = OBRORIO_Col.VRInputModule.CurrentSelectObj; } return current; } }
        /// <summary>
        /// Subscriptions are made in Start, so the ray, input module and input must already exist
        /// by the first frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Start()
        {
            // Item hover events from the ray are used only in OnCanvasClick mode, while hover
            // events from the input module are always used.
            if ( OBRORIO_Utility.L_UseType == OBRORIO_Utility.LiberyUseType.OnCanvasClick )
            {
              OBRORIO_Col.Ray.OnRayItemEnter += Enter;
              OBRORIO_Col.Ray.OnRayItemExit += Exit;
            }
            OBRORIO_Col.VRInputModule.OnRayEnter += Enter;
            OBRORIO_Col.VRInputModule.OnRayExit += Exit;
            OBRORIO_Col.VRInput.OnClick.AddListener(Click);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Enter()
        {
            // A disabled component stays subscribed, so each handler checks enabled itself.
            if (!enabled) return;
            OnRayEnter.Invoke();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Exit()
        {
            if (!enabled) return;
            OnRayExit.Invoke();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Click()
        {
            if (!enabled) return;
            // Unity's null check also treats a destroyed object as absent, so no click event fires
            // with nothing selected.
            if (!Current) return;
            OnClick.Invoke();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnDestroy()
        {
            // Mirrors Start. The mode must match the one at subscription, or the ray handlers stay
            // attached.
            if ( OBRORIO_Utility.L_UseType == OBRORIO_Utility.LiberyUseType.OnCanvasClick )
            {
              OBRORIO_Col.Ray.OnRayItemEnter -= Enter;
              OBRORIO_Col.Ray.OnRayItemExit -= Exit;
            }
            OBRORIO_Col.VRInputModule.OnRayEnter -= Enter;
            OBRORIO_Col.VRInputModule.OnRayExit -= Exit;
            OBRORIO_Col.VRInput.OnClick.RemoveListener(Click);
        }
    }
}
