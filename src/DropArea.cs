/*
 * A drop zone covering a group of slots, so the player need not aim at one exact slot. A
 * non-stackable item is forwarded to the special slot, and a stackable item to the first empty
 * normal slot.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace VALLATRO
{
    public class DropArea : MonoBehaviour, IDropHandler
    {
        private List<Slot> _slots;
        private Slot _specialSlot;
        private DraggableItem _itemInSlot;
        private DraggableItem _draggableItem;

        void Start()
        {
            _slots = new List<Slot>();
            var foundSlots = GetComponentsInChildren<Slot>();
            for (int i = 0; i < foundSlots.Length; i++)
            {
                if (foundSlots[i].IsSpecial)
                {
                    // If more than one child slot is special, the last one found is used.
                    _specialSlot = foundSlots[i];
                    continue;
                }
                
                _slots.Add(foundSlots[i]);
            }
        }
        
        public void OnDrop(PointerEventData eventData)
        {
            GameObject dropped = eventData.pointerDrag;
            _draggableItem = dropped.GetComponent<DraggableItem>();

            // This matches Slot.OnDrop, which refuses an item whose stackable flag equals the
            // slot's special flag, so only the special slot takes non-stackable items.
            if (!_draggableItem.ItemData.IsItemStackable)
            {
                _specialSlot.OnDrop(eventData);
                return;
            }
            
            // When every normal slot is full, the drop is ignored and ParentAfterDrag stays as the
            // drag start left it.
            foreach (var slot in _slots)
            {
                if (slot.ItemInSlot == null)
                {
                    slot.OnDrop(eventData);
                    break;
                }
            }
        }
    }
}
