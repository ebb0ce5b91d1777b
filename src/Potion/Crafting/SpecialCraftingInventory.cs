/*
 * Variant of CraftingInventory for special ingredients. It fills and refreshes _specialSlots from
 * InventoryMain.GetSpecialIngredients instead of the regular slots and the item-type query.
 * Unsubscribing is left to the inherited OnDestroy, whose removal of the virtual UpdateItems binds
 * to this override just as the subscription here does.
 */
using UnityEngine;
using VALLATRO.Player;

namespace VALLATRO.Potion.Crafting
{
    public class SpecialCraftingInventory : CraftingInventory
    {
        /// <summary>
        /// Does not call base.Start, so it subscribes this UpdateItems override to OnSegmentOpened
        /// itself.
        /// </summary>
        protected override void Start()
        {
            HomeSegmentManager.OnSegmentOpened += UpdateItems;
            _itemData = InventoryMain.Instance.GetSpecialIngredients();

            // Assumes _specialSlots has at least as many entries as there are special ingredients;
            // a slot that is not exactly CraftingInventorySlot is skipped with a warning.
            for (int i = 0; i < _itemData.Length; i++)
            {
                if (_specialSlots[i].GetType() == typeof(CraftingInventorySlot))
                {
                    CraftingInventorySlot currentSlot = (CraftingInventorySlot)_specialSlots[i];

                    GameObject currentItemObject = Instantiate(_itemData[i].UIprefab, currentSlot.transform);
                    DraggableItem currentItem = currentItemObject.GetComponent<DraggableItem>();
                    currentSlot.SetupSlot(currentItem);
                    currentItem.TopMostTransform = _parentSegment;
                }
                else
                {
                    DebugLogger.Warning($"CraftingInventory requires child with CraftingInventorySlot Component.");
                }
            }
        }

        /// <summary>
        /// Runs only for this inventory's own segment and refreshes each special slot's quantity.
        /// </summary>
        protected override void UpdateItems(Segments segmentID)
        {
            if (segmentID == _containingSegment)
            {
                for (int i = 0; i < _itemData.Length; i++)
                {
                    if (_specialSlots[i].GetType() == typeof(CraftingInventorySlot))
                    {
                        CraftingInventorySlot currentSlot = (CraftingInventorySlot)_specialSlots[i];

                        currentSlot.UpdateQuantity();
                        continue;
                    }
                }
            }
        }
    }
}
