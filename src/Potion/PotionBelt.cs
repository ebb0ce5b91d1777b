using VALLATRO.UI;
using UnityEngine;

namespace VALLATRO.Potion
{
    public class PotionBelt : Container
    {
        private SO_PotionData[] _potions = new SO_PotionData[4];

        [SerializeField] private ReadyScreen _readyScreen;

        public override bool Add(SO_ItemData itemData)
        {
            // Adds without a slot are always refused; use the overload that takes a slot number.
            return false;
        }

        public bool Add(SO_ItemData itemData, int slotNumber)
        {
            // The cast throws if itemData is not SO_PotionData.
            _potions[slotNumber] = (SO_PotionData)itemData;
            InventoryHotbar.Instance.SetHotbarSlot(_potions[slotNumber], slotNumber);
            
            return true;
        }

        /// <summary>
        /// Clears one belt position and its hotbar slot; a like potion in another position stays.
        /// </summary>
        public void Remove(int slotNumber)
        {
            _potions[slotNumber] = null;
            InventoryHotbar.Instance.ClearSlot(slotNumber);
        }

        public override void Remove(SO_ItemData itemData)
        {
            // Clears every slot that holds this item, not only the first, and its hotbar slot.
            for (int i = 0; i < _potions.Length; i++)
            {
                if (_potions[i] == itemData)
                {
                    _potions[i] = null;
                    InventoryHotbar.Instance.ClearSlot(i);
                }
            }
        }
    }
}
