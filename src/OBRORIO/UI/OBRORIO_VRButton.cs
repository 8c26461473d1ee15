using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;

namespace OBRORIO.UI
{
    /// <summary>
    /// Hover swaps Target's sprite and, when IsColorblend is set, its colour; a click invokes
    /// OBRORIO_Click. Ray events come from a OBRORIO_Item on the same object.
    /// </summary>
    public class OBRORIO_VRButton : MonoBehaviour
    {
        private OBRORIO_Item item;
        public Image Target;
        public bool IsColorblend = false;
        public Sprite Normal;
        public Sprite Highlight;
        public Color Normal_Color = Color.white;
        public Color Highlight_Color = Color.white;
        public UnityEvent OBRORIO_Click = new UnityEvent();

        void Start()
        {
            // Reuses an existing OBRORIO_Item or adds one, so the button works without manual
            // setup.
            if (!GetComponent<OBRORIO_Item>())
                item = gameObject.AddComponent<OBRORIO_Item>();
            else
                item = GetComponent<OBRORIO_Item>();
            LoadEvent();
        }
        void Update()
        {
        }

        private void OnRayEnter(GameObject obj)
        {
            SetHighlight();
        }
        private void OnRayExit(GameObject obj)
        {
            SetNormal();
        }
        private void OnClick(GameObject Obj)
        {
            OBRORIO_Click.Invoke();
        }
        public void SetNormal()
        {
            // A null Normal sprite leaves the current sprite in place; colour changes only when
            // IsColorblend is true.
            if (Target && Normal)
                Target.sprite = Normal;
            if (Target && IsColorblend)
                Target.color = Normal_Color;
        }
        public void SetHighlight()
        {
            if (Target && Highlight)
                Target.sprite = Highlight;
            if (Target && IsColorblend)
                Target.color = Highlight_Color;
        }

        public void LoadEvent()
        {
            if (item)
            {
                item.OnRayEnter += OnRayEnter;
                item.OnRayExit += OnRayExit;
                item.OnClick += OnClick;
            }
        }
        /// <summary>
        /// Removes only the hover handlers; OnClick stays subscribed, so clicks still invoke
        /// OBRORIO_Click after this call.
        /// </summary>
        public void UnLoadEvent()
        {
            if (item)
            {
                item.OnRayEnter -= OnRayEnter;
                item.OnRayExit -= OnRayExit;
            }
        }
        public void OnDestroy()
        {
            if (item)
            {
                item.OnRayEnter -= OnRayEnter;
                item.OnRayExit -= OnRayExit;
            }
        }
    }
}
