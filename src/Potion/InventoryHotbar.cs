/*
 * Singleton with four potion slots: SetHotbarSlot overwrites a slot, and ClearSlot empties one and
 * returns what it held. A slot number outside 0 to 3 throws.
 */
using VALLATRO.UI;
using UnityEngine;

namespace VALLATRO.Potion
{
    public class InventoryHotbar : Singleton<InventoryHotbar>
    {
        SO_PotionData[] _potionDataSlots = new SO_PotionData[4];

        public SO_PotionData[] PotionDataSlots => _potionDataSlots;

        public void SetHotbarSlot(SO_PotionData potionData, int slot)
        {
            _potionDataSlots[slot] = potionData;
        }

        public SO_PotionData ClearSlot(int slot)
        {
            SO_PotionData potionData = _potionDataSlots[slot];
            _potionDataSlots[slot] = null;

            return potionData;
        }

    }
}
