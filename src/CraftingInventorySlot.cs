/*
 * Shows one crafting ingredient with its count, read from the item's ItemQuantity. A count of 0
 * locks the slot and dims the icon to half opacity; any other count unlocks it at full colour.
 * SetupSlot links a draggable item to this slot and must run before UpdateQuantity, which reads
 * it. Add hands a dropped copy back to the container and destroys it. Remove takes one out and
 * spawns a fresh draggable in place, and hovering raises the static CraftingSlotHover with the
 * item data.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace VALLATRO
{
    public class CraftingInventorySlot : Slot, IPointerEnterHandler
    {
        [SerializeField]
        private TextMeshProUGUI _quantity;
        
        public TextMeshProUGUI Quantity
        {
            get { return _quantity; }
            set
            {
                _quantity = value;
            }
        }

        /// <summary>
        /// White with half alpha: the icon keeps its colours but is drawn half transparent.
        /// </summary>
        private Color _lockedColor = new Color(1, 1, 1, .5f);

        public static event Action<SO_ItemData> CraftingSlotHover;

        public void SetupSlot(DraggableItem draggableItem)
        {
            _itemInSlot = draggableItem;
            _itemInSlot.ParentAfterDrag = transform;
            _draggableItem = draggableItem;
            _draggableItem.CraftingSlot = this;
            UpdateQuantity();
        }

        public void UpdateQuantity()
        {
            int quantity = _draggableItem.ItemData.ItemQuantity;
            _quantity.text = quantity.ToString();
            if (quantity == 0)
            {
                _isSlotLocked = true;
                if (_itemInSlot != null)
                {
                    _itemInSlot.Image.color = _lockedColor;
                }
            }
            else
            {
                _isSlotLocked = false;
                if (_itemInSlot != null)
                {
                    _itemInSlot.Image.color = Color.white;
                }
            }
        }
        
        private void Update()
        {
            if (ItemInSlot == null)
            {
                DebugLogger.Log(ItemInSlot);
            }
        }

        /// <summary>
        /// This override is empty, so a drop event on this slot changes nothing here.
        /// </summary>
        public override void OnDrop(PointerEventData eventData)
        {
        }

        public override void Add(DraggableItem draggableItem)
        {
            // Unlocks the slot and restores full colour whatever the count, then destroys the
            // dropped object.
            _container.Add(draggableItem.ItemData);
            _quantity.text = _draggableItem.ItemData.ItemQuantity.ToString();
            _isSlotLocked = false;
            _itemInSlot.Image.color = Color.white;
            Destroy(draggableItem.gameObject);
        }

        public override void Remove()
        {
            // At a count of 0 nothing is spawned, and only the label is refreshed.
            if (_itemInSlot.ItemData.ItemQuantity > 0)
            {
                //remove the item from the list
                _container.Remove(_itemInSlot.ItemData);
                
                // The new draggable replaces the slot's item reference. It takes the old item's
                // TopMostTransform and points back at this slot.
                DraggableItem newDraggableItem = Instantiate(_itemInSlot.ItemData.UIprefab, transform).GetComponent<DraggableItem>();
                newDraggableItem.TopMostTransform = _itemInSlot.TopMostTransform;
                newDraggableItem.CraftingSlot = this;
                _itemInSlot = newDraggableItem;

                // Checked after the container call, so the slot locks when the count left is 0.
                if (_itemInSlot.ItemData.ItemQuantity == 0)
                {
                    _isSlotLocked = true;
                    _itemInSlot.Image.color = _lockedColor;
                }
            }
            _quantity.text = _itemInSlot.ItemData.ItemQuantity.ToString();
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (_itemInSlot != null)
            {
                CraftingSlotHover(_itemInSlot.ItemData);
            }
        }
    }
}
