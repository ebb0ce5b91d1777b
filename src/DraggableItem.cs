/*
 * A UI item that can be dragged between slots. At drag start it leaves its slot, unless that slot
 * is locked, and is lifted under a top-level transform so it draws above the other UI. Raycasts
 * are turned off so the target beneath the pointer receives the drop. The target's OnDrop sets
 * ParentAfterDrag, and OnEndDrag reparents the item there. If it was sent back, the item is
 * re-added to its origin slot; if no target claimed it, it is handed to the crafting slot.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace VALLATRO
{
    public class DraggableItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        [SerializeField] private Image _image;
        [SerializeField] private SO_ItemData _itemData;
        private Slot _parent;

        private CraftingInventorySlot _craftingSlot;

        public Transform ParentAfterDrag;
        private Transform _lastParent;
        [SerializeField] private Transform _topMostTransform;

        public Image Image
        {
            get { return _image;}
            set { _image = value;}
        }
        public SO_ItemData ItemData => _itemData;
        public Transform LastParent
        {
            get => _lastParent;
            set => _lastParent = value;
        }

        public Transform TopMostTransform
        {
            get => _topMostTransform;
            set => _topMostTransform = value;
        }

        public CraftingInventorySlot CraftingSlot
        {
            get => _craftingSlot;
            set => _craftingSlot = value;
        }

        private void OnValidate()
        {
            if (_itemData != null && Image != null)
            {
                // Editor-only sync that keeps the icon matching the assigned item data.
                Image.sprite = _itemData.ItemIcon;
            }
        }

        public void Start()
        {
            if (_topMostTransform == null)
            {
                // Walks six levels up from the item, so this fallback depends on that exact
                // hierarchy depth.
                _topMostTransform = transform.parent.parent.parent.parent.parent.parent.transform;
            }
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            ParentAfterDrag = transform.parent;
            _parent = ParentAfterDrag.GetComponent<Slot>();
            _lastParent = ParentAfterDrag;
            // Cleared here so that only a drop target sets it; if none does, it is still null in
            // OnEndDrag.
            ParentAfterDrag = null;

            if (!_parent.IsSlotLocked)
            {
                _parent.Remove();

                if (_topMostTransform == null)
                {
                    transform.SetParent(transform.root);
                    transform.SetAsLastSibling();
                }
                else
                {
                    transform.SetParent(_topMostTransform);
                }

                // Without this, the dragged image would sit under the pointer and block the
                // raycast to the slot below.
                _image.raycastTarget = false;
            }
            else
            {
                // Clearing pointerDrag cancels the drag, so OnDrag and OnEndDrag are not sent for
                // an item in a locked slot.
                eventData.pointerDrag = null;
            }
        }

        public void OnDrag(PointerEventData eventData)
        {
            transform.position = Input.mousePosition;
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            // A drop sent back to the last parent re-adds the item to its origin slot, restoring
            // the entry removed at drag start, unless that slot took the item back in its OnDrop.
            if (ParentAfterDrag == _lastParent && _parent.ItemInSlot != this)
            {
                _parent.Add(this);
            }

            if (ParentAfterDrag == null)
            {
                // A null ParentAfterDrag means no drop handler claimed the item, and this path
                // needs _craftingSlot to be assigned.
                _craftingSlot.Add(this);
            }

            transform.SetParent(ParentAfterDrag);
            // Raycasts come back on so the item can be picked up again.
            _image.raycastTarget = true;
        }
    }
}
