/*
 * Base for inventory-style containers. On every enable it rebuilds its slot lists from child Slot
 * components, sorting them into special and normal slots, and leaves the adding and removing of
 * item data to subclasses.
 */
using System.Collections.Generic;
using UnityEngine;

namespace VALLATRO
{
    public abstract class Container : MonoBehaviour
    {
        [SerializeField] protected List<Slot> _slots;
        [SerializeField] protected List<Slot> _specialSlots;

        public List<Slot> Slots => _slots;

        private void OnEnable()
        {
            // Inactive children are skipped by GetComponentsInChildren by default, and the
            // serialized lists are replaced on each enable.
            Slot[] foundSlots = GetComponentsInChildren<Slot>();
            _specialSlots = new List<Slot>();
            _slots = new List<Slot>();
            
            foreach (var slot in foundSlots)
            {
                if (slot.IsSpecial) _specialSlots.Add(slot);
                else _slots.Add(slot);
            }
        }

        /// <summary>
        /// The result tells Slot.OnDrop whether to keep the dropped item or send it back.
        /// </summary>
        public abstract bool Add(SO_ItemData itemData);

        public abstract void Remove(SO_ItemData itemData);
    }
}
