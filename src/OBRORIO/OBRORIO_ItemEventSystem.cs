/*
 * Connects GameObjects listed in three inspector arrays to per-entry UnityEvents by subscribing to
 * events of an OBRORIO_Item component on each object, adding that component when it is absent.
 * Start wires each non-empty list: ItemClick listens for click, ItemRayClick for click plus ray
 * enter and exit, and ItemEventSystems for all five events including up and down. When an
 * OBRORIO_Item raises an event it passes its GameObject, and the matching handler scans its own
 * list for entries holding that object and invokes their UnityEvent. OnDestroy detaches every
 * handler from the objects currently listed.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace OBRORIO
{
    /// <summary>
    /// Routes events raised by OBRORIO_Item components on listed objects to the actions set up for each
    /// list entry.
    /// </summary>
    [AddComponentMenu("OBRORIO/Item/OBRORIO_ItemEventSystem")]
    public class OBRORIO_ItemEventSystem : MonoBehaviour
    {
        /// <summary>
        /// Each member is a single bit: All is 1 on its own, not the union of Click (2) and
        /// RayClick (4), so All | Click is 3.
        /// </summary>
        [Flags]
        public enum EventTtpe
        {
            All = 1,
            Click = 2,
            RayClick = 4
        }

        public EventTtpe eventType;

        /// <summary>
        /// Full entry: its object is subscribed for click, up, down, ray enter and ray exit, and
        /// each UnityEvent fires only for that one kind.
        /// </summary>
        [Serializable]
        public struct ItemEventSystem
        {
            public GameObject OBRORIO_Item;
            public UnityEvent OBRORIO_Click;
            public UnityEvent OBRORIO_Up;
            public UnityEvent OBRORIO_Down;
            public UnityEvent OBRORIO_RayEnter;
            public UnityEvent OBRORIO_RayExit;
        }

        public ItemEventSystem[] ItemEventSystems;

        /// <summary>
        /// Click-only entry; the same object may also sit in the other lists, and each list routes
        /// it separately.
        /// </summary>
        [Serializable]
        public struct Item
        {
            public GameObject OBRORIO_Item;
            public UnityEvent OBRORIO_Click;
        }

        /// <summary>
        /// Entry for click plus pointer ray enter and exit, with no up or down routing.
        /// </summary>
        [Serializable]
        public struct ItemRayClickEvent
        {
            public GameObject OBRORIO_Item;
            public UnityEvent OBRORIO_Click;
            public UnityEvent OBRORIO_RayEnter;
            public UnityEvent OBRORIO_RayExit;
        }

        public Item[] ItemClick;
        public ItemRayClickEvent[] ItemRayClick;

        private void Start()
        {
            // A null array throws here, and so does an entry whose OBRORIO_Item is unset when its list
            // is wired.
            if(ItemClick.Length != 0) OBRORIO_OnInit();
            if(ItemEventSystems.Length != 0) OBRORIO_OnInitEventSystem();
            if(ItemRayClick.Length != 0) OBRORIO_OnInitRayClick();
        }

        /// <summary>
        /// Unlike Start, a null array is skipped here. Removing a handler that was never added
        /// leaves the delegate list unchanged, so all nine removals are tried on every listed
        /// object, whichever list it came from.
        /// </summary>
        private void OnDestroy()
        {
            if(ItemClick != null) foreach(var entry in ItemClick) OBRORIO_Unsubscribe(entry.OBRORIO_Item);
            if(ItemEventSystems != null) foreach(var entry in ItemEventSystems) OBRORIO_Unsubscribe(entry.OBRORIO_Item);
            if(ItemRayClick != null) foreach(var entry in ItemRayClick) OBRORIO_Unsubscribe(entry.OBRORIO_Item);
        }

        private void OBRORIO_Unsubscribe(GameObject item)
        {
            // Unity's == treats a destroyed GameObject as null, so objects destroyed before this
            // router are skipped.
            if(item == null) return;
            var OBRORIO_SC = item.GetComponent<OBRORIO_Item>();
            if(OBRORIO_SC == null) return;
            OBRORIO_SC.OnClick -= On_Click;
            OBRORIO_SC.OnClick -= OnRayClick_Click;
            OBRORIO_SC.OnClick -= EventSystem_Click;
            OBRORIO_SC.OnUp -= EventSystem_Up;
            OBRORIO_SC.OnDown -= EventSystem_Down;
            OBRORIO_SC.OnRayEnter -= OnRayClick_Enter;
            OBRORIO_SC.OnRayEnter -= EventSystem_RayEnter;
            OBRORIO_SC.OnRayExit -= OnRayClick_Exit;
            OBRORIO_SC.OnRayExit -= EventSystem_RayExit;
        }

        private void OBRORIO_OnInit()
        {
            for(var i = 0; i < ItemClick.Length; i++)
            {
                // An OBRORIO_Item is added when missing, so any listed object gets one; each list
                // subscribes its own handler, so an object in two lists fires both.
                var OBRORIO_SC = ItemClick[i].OBRORIO_Item.GetComponent<OBRORIO_Item>();
                if(OBRORIO_SC != null)
                {
                    // Remove-then-add keeps a single On_Click per component: an object listed
                    // twice in ItemClick passes here twice yet is subscribed once, because the
                    // second pass finds the component already in place.
                    OBRORIO_SC.OnClick -= On_Click;
                    OBRORIO_SC.OnClick += On_Click;
                }
                else
                {
                    // A fresh component carries none of this router's handlers, so a plain add is
                    // enough.
                    OBRORIO_SC = ItemClick[i].OBRORIO_Item.AddComponent<OBRORIO_Item>();
                    OBRORIO_SC.OnClick += On_Click;
                }
            }
        }

        /// <summary>
        /// Every entry matching obj fires, in array order: with the object in entries 0 and 2, one
        /// click runs entry 0's event, then entry 2's. The enabled check sits inside the match, so
        /// a disabled router exits at the first match, and an unlisted object costs only the scan.
        /// </summary>
        private void On_Click(GameObject obj)
        {
            for(var i = 0; i < ItemClick.Length; i++)
            {
                if(ItemClick[i].OBRORIO_Item == obj)
                {
                    if(!enabled) return;
                    // A null OBRORIO_Click throws; serialized entries normally hold an empty event
                    // rather than null.
                    ItemClick[i].OBRORIO_Click.Invoke();
                }
            }
        }

        private void OBRORIO_OnInitRayClick()
        {
            for(var i = 0; i < ItemRayClick.Length; i++)
            {
                // Same pattern as OBRORIO_OnInit, for click and both ray events. These handlers
                // are separate from On_Click, so an object in both lists gets two click
                // subscriptions.
                var OBRORIO_SC = ItemRayClick[i].OBRORIO_Item.GetComponent<OBRORIO_Item>();
                if(OBRORIO_SC != null)
                {
                    OBRORIO_SC.OnClick -= OnRayClick_Click;
                    OBRORIO_SC.OnClick += OnRayClick_Click;
                    OBRORIO_SC.OnRayEnter -= OnRayClick_Enter;
                    OBRORIO_SC.OnRayEnter += OnRayClick_Enter;
                    OBRORIO_SC.OnRayExit -= OnRayClick_Exit;
                    OBRORIO_SC.OnRayExit += OnRayClick_Exit;
                }
                else
                {
                    OBRORIO_SC = ItemRayClick[i].OBRORIO_Item.AddComponent<OBRORIO_Item>();
                    OBRORIO_SC.OnClick += OnRayClick_Click;
                    OBRORIO_SC.OnRayEnter += OnRayClick_Enter;
                    OBRORIO_SC.OnRayExit += OnRayClick_Exit;
                }
            }
        }

        /// <summary>
        /// Looks up ItemRayClick only; the same click also reaches On_Click or EventSystem_Click
        /// when the object is listed there too.
        /// </summary>
        private void OnRayClick_Click(GameObject obj)
        {
            for(var i = 0; i < ItemRayClick.Length; i++)
            {
                if(ItemRayClick[i].OBRORIO_Item == obj)
                {
                    if(!enabled) return;
                    ItemRayClick[i].OBRORIO_Click.Invoke();
                }
            }
        }

        /// <summary>
        /// Ray enter and exit follow the same scan, and a null event in a matching entry throws as
        /// in On_Click.
        /// </summary>
        private void OnRayClick_Enter(GameObject obj)
        {
            for(var i = 0; i < ItemRayClick.Length; i++)
            {
                if(ItemRayClick[i].OBRORIO_Item == obj)
                {
                    if(!enabled) return;
                    ItemRayClick[i].OBRORIO_RayEnter.Invoke();
                }
            }
        }

        private void OnRayClick_Exit(GameObject obj)
        {
            for(var i = 0; i < ItemRayClick.Length; i++)
            {
                if(ItemRayClick[i].OBRORIO_Item == obj)
                {
                    if(!enabled) return;
                    ItemRayClick[i].OBRORIO_RayExit.Invoke();
                }
            }
        }

        private void OBRORIO_OnInitEventSystem()
        {
            for(var i = 0; i < ItemEventSystems.Length; i++)
            {
                // Wires all five events; this is the only list that subscribes OnUp and OnDown.
                var OBRORIO_SC = ItemEventSystems[i].OBRORIO_Item.GetComponent<OBRORIO_Item>();
                if(OBRORIO_SC != null)
                {
                    OBRORIO_SC.OnClick -= EventSystem_Click;
                    OBRORIO_SC.OnClick += EventSystem_Click;
                    OBRORIO_SC.OnUp -= EventSystem_Up;
                    OBRORIO_SC.OnUp += EventSystem_Up;
                    OBRORIO_SC.OnDown -= EventSystem_Down;
                    OBRORIO_SC.OnDown += EventSystem_Down;
                    OBRORIO_SC.OnRayEnter -= EventSystem_RayEnter;
                    OBRORIO_SC.OnRayEnter += EventSystem_RayEnter;
                    OBRORIO_SC.OnRayExit -= EventSystem_RayExit;
                    OBRORIO_SC.OnRayExit += EventSystem_RayExit;
                }
                else
                {
                    OBRORIO_SC = ItemEventSystems[i].OBRORIO_Item.AddComponent<OBRORIO_Item>();
                    OBRORIO_SC.OnClick += EventSystem_Click;
                    OBRORIO_SC.OnUp += EventSystem_Up;
                    OBRORIO_SC.OnDown += EventSystem_Down;
                    OBRORIO_SC.OnRayEnter += EventSystem_RayEnter;
                    OBRORIO_SC.OnRayExit += EventSystem_RayExit;
                }
            }
        }

        /// <summary>
        /// Each EventSystem_ handler below differs only in which UnityEvent of the matching
        /// ItemEventSystems entries it invokes.
        /// </summary>
        private void EventSystem_RayEnter(GameObject obj)
        {
            for(var i = 0; i < ItemEventSystems.Length; i++)
            {
                if(ItemEventSystems[i].OBRORIO_Item == obj)
                {
                    if(!enabled) return;
                    ItemEventSystems[i].OBRORIO_RayEnter.Invoke();
                }
            }
        }

        private void EventSystem_RayExit(GameObject obj)
        {
            for(var i = 0; i < ItemEventSystems.Length; i++)
            {
                if(ItemEventSystems[i].OBRORIO_Item == obj)
                {
                    if(!enabled) return;
                    ItemEventSystems[i].OBRORIO_RayExit.Invoke();
                }
            }
        }

        private void EventSystem_Click(GameObject obj)
        {
            for(var i = 0; i < ItemEventSystems.Length; i++)
            {
                if(ItemEventSystems[i].OBRORIO_Item == obj)
                {
                    if(!enabled) return;
                    ItemEventSystems[i].OBRORIO_Click.Invoke();
                }
            }
        }

        private void EventSystem_Up(GameObject obj)
        {
            for(var i = 0; i < ItemEventSystems.Length; i++)
            {
                if(ItemEventSystems[i].OBRORIO_Item == obj)
                {
                    if(!enabled) return;
                    ItemEventSystems[i].OBRORIO_Up.Invoke();
                }
            }
        }

        /// <summary>
        /// Down is routed only for ItemEventSystems entries; an object listed only in ItemClick or
        /// ItemRayClick raises OnDown with no listener from this router.
        /// </summary>
        private void EventSystem_Down(GameObject obj)
        {
            for(var i = 0; i < ItemEventSystems.Length; i++)
            {
                if(ItemEventSystems[i].OBRORIO_Item == obj)
                {
                    if(!enabled) return;
                    ItemEventSystems[i].OBRORIO_Down.Invoke();
                }
            }
        }
    }
}
