/*
 * Fills a crafting screen's slots with one draggable item per inventory item of the configured
 * type. It refreshes their quantities whenever HomeSegmentManager reports that this inventory's
 * segment opened. Add and Remove pass straight through to InventoryMain, so dropping an item here
 * returns it to the main inventory and taking one out goes through UseItem.
 */
using UnityEngine;
using VALLATRO.Player;

namespace VALLATRO.Potion.Crafting
{
    public class CraftingInventory : Container
    {
        protected SO_ItemData[] _itemData;
        [SerializeField] protected Segments _containingSegment;
        [SerializeField] private ItemDataType _itemDataType;
        [SerializeField] protected Transform _parentSegment;

        protected virtual void Start()
        {
            HomeSegmentManager.OnSegmentOpened += UpdateItems;
            _itemData = InventoryMain.Instance.GetItemsByType(_itemDataType);

            // Assumes _slots has at least as many entries as _itemData. The exact type test
            // rejects subclasses of CraftingInventorySlot, and a rejected slot only logs a warning
            // and stays empty.
            for (int i = 0; i < _itemData.Length; i++)
            {
                if (_slots[i].GetType() == typeof(CraftingInventorySlot))
                {
                    CraftingInventorySlot currentSlot = (CraftingInventorySlot)_slots[i];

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
        /// The event is static, so without this removal it would keep calling UpdateItems on a
        /// destroyed inventory.
        /// </summary>
        private void OnDestroy()
        {
            HomeSegmentManager.OnSegmentOpened -= UpdateItems;
        }

        protected virtual void UpdateItems(Segments segmentID)
        {
            if (segmentID == _containingSegment)
            {
                for (int i = 0; i < _itemData.Length; i++)
                {
                    if (_slots[i].GetType() == typeof(CraftingInventorySlot))
                    {
                        CraftingInventorySlot currentSlot = (CraftingInventorySlot)_slots[i];

                        currentSlot.UpdateQuantity();
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// Always reports success, with no capacity or type check.
        /// </summary>
        public override bool Add(SO_ItemData itemData)
        {
            InventoryMain.Instance.AddItem(itemData);
            return true;
        }

        public override void Remove(SO_ItemData itemData)
        {
            InventoryMain.Instance.UseItem(itemData);
        }
    }
}
