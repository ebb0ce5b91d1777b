/*
 * An inventory slot that holds at most one DraggableItem and mirrors it into its Container's item
 * data. OnDrop accepts a dragged item only when the slot is empty, the item suits the slot's
 * special flag and the container takes its data. Otherwise it points the item back to where it
 * came from. DraggableItem calls Add and Remove to return an item to the slot or take it out.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace VALLATRO
{
    public class Slot : MonoBehaviour, IDropHandler
    {
        [SerializeField] protected bool _isSlotLocked;
        [SerializeField] protected bool _isSpecial;
        [SerializeField] protected Container _container;
        protected DraggableItem _itemInSlot;
        protected DraggableItem _draggableItem;
        
        public bool IsSlotLocked
        {
            get => _isSlotLocked;
            // Assignments through this setter are discarded, so the lock state comes only from the
            // serialized field.
            set { }
        }
        
        public bool IsSpecial
        {
            get => _isSpecial;
            set => _isSpecial = value;
        }
        
        public Container Container => _container;
        
        public DraggableItem ItemInSlot
        {
            get => _itemInSlot;
            set => _itemInSlot = value;
        }
        
        public DraggableItem DraggableItem
        {
            get => _draggableItem;
            set => _draggableItem = value;
        }

        private void Start()
        {
            if (_container == null)
            {
                // When no container is assigned, the nearest Container up the hierarchy is used.
                _container = GetComponentInParent<Container>();
            }
        }
        
        public virtual void OnDrop(PointerEventData eventData)
        {
            GameObject dropped = eventData.pointerDrag;
            _draggableItem = dropped.GetComponent<DraggableItem>();
            
            // For example, a special slot given a stackable item compares true with true and
            // returns, leaving ParentAfterDrag null as the drag start set it.
            if (_draggableItem != null && _draggableItem.ItemData.IsItemStackable == _isSpecial) return;
        
            if (_itemInSlot == null)
            {
                if (_draggableItem != null)
                {
                    // The container decides whether the item fits; a refusal sends the item back
                    // to its last parent, where OnEndDrag re-adds it to the origin slot.
                    if (!_container.Add(_draggableItem.ItemData))
                    {
                        _draggableItem.ParentAfterDrag = _draggableItem.LastParent;
                        return;
                    }
                    
                    // DraggableItem.OnEndDrag reparents the item to whatever ParentAfterDrag
                    // holds.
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
                // An occupied slot does not swap items; the dragged one is sent back to where it
                // came from.
                _draggableItem.ParentAfterDrag = _draggableItem.LastParent;
            }
        }

        /// <summary>
        /// DraggableItem calls this to return an item to the slot it left; it fills the slot and
        /// re-adds the data to the container.
        /// </summary>
        public virtual void Add(DraggableItem draggableItem)
        {
            _itemInSlot = draggableItem;
            _container.Add(draggableItem.ItemData);
        }

        public virtual void Remove()
        {
            // Needs an item in the slot; DraggableItem calls this at drag start.
            _container.Remove(_itemInSlot.ItemData);
            _itemInSlot = null;
        }
    }
}
