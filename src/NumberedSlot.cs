/*
 * A potion belt slot that identifies itself to its container by a fixed number, so the belt tracks
 * items by position. Its drop rules are the same as Slot's, except that acceptance goes through
 * the belt's numbered Add.
 */
using VALLATRO.Potion;
using UnityEngine;
using UnityEngine.EventSystems;

namespace VALLATRO
{
    public class NumberedSlot : Slot
    {
        [SerializeField] private int _number;

        public override void Add(DraggableItem draggableItem)
        {
            // The container is cast to PotionBelt, and the cast throws if it is any other type.
            _itemInSlot = draggableItem;
            ((PotionBelt)_container).Add(draggableItem.ItemData, _number);
        }

        /// <summary>
        /// Removal is by number, so the belt clears whatever it holds at this position.
        /// </summary>
        public override void Remove()
        {
            ((PotionBelt)_container).Remove(_number);
            _itemInSlot = null;
        }

        public override void OnDrop(PointerEventData eventData)
        {
            GameObject dropped = eventData.pointerDrag;
            _draggableItem = dropped.GetComponent<DraggableItem>();
            
            // Returns without setting ParentAfterDrag when the item's stackable flag equals the
            // slot's special flag: a normal slot refuses non-stackable items and a special slot
            // refuses stackable ones.
            if (_draggableItem != null && _draggableItem.ItemData.IsItemStackable == _isSpecial) return;
        
            if (_itemInSlot == null)
            {
                if (_draggableItem != null)
                {
                    if (!((PotionBelt)_container).Add(_draggableItem.ItemData, _number))
                    {
                        // The belt refused the item, so it goes back to its last parent, where
                        // OnEndDrag re-adds it to its origin slot.
                        _draggableItem.ParentAfterDrag = _draggableItem.LastParent;
                        return;
                    }
                    
                    _draggableItem.ParentAfterDrag = transform;
                    _itemInSlot = _draggableItem;
                }
                else
                {
                    DebugLogger.Log("No DraggableItem Component on dropped GameObject found.");
                }
            }
            else
            {
                // An occupied slot does not swap items; the dragged one goes back to where it came
                // from.
                _draggableItem.ParentAfterDrag = _draggableItem.LastParent;
            }
        }
    }
}
