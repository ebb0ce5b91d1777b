/*
 * Shows the four hotbar potion icons and consumes a potion when its slot action fires. The potion
 * is removed from the InventoryHotbar singleton, passed to the Potion.PotionConsumed event, and
 * its icon is hidden. Each slot can be used only once during the life of this component.
 */
using VALLATRO.Potion;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

namespace VALLATRO
{
    public class Hotbar : MonoBehaviour
    {
        /// <summary>
        /// One flag per slot. Nothing here clears a flag once set, so a slot refilled later still
        /// cannot be used again by this component.
        /// </summary>
        private bool _isSlot1Used;
        private bool _isSlot2Used;
        private bool _isSlot3Used;
        private bool _isSlot4Used;

        [SerializeField] private Image[] _slots = new Image[4];

        // Start is called before the first frame update
        void Start()
        {
            // Inventory slot i maps to image i. An empty slot leaves its image with whatever
            // sprite it already has.
            SO_PotionData[] potions = InventoryHotbar.Instance.PotionDataSlots;

            for(int i = 0; i < potions.Length; i++) 
            {
                if (potions[i] != null) 
                {
                    _slots[i].sprite = potions[i].ItemIcon;       
                }
            }
        }

        /// <summary>
        /// Input System callbacks arrive for the started, performed and canceled phases; checking
        /// performed makes one press consume once.
        /// </summary>
        public void OnHotbarSlot1(InputAction.CallbackContext context) 
        {

            if (context.performed) 
            {
                if (_isSlot1Used == false) 
                {
                    // Whatever ClearSlot(0) returns goes to the event; it is the same kind of
                    // value CanvasManager adds back to the main inventory.
                    Potion.Potion.PotionConsumed.Invoke(InventoryHotbar.Instance.ClearSlot(0));
                    _slots[0].enabled=false;
                    _isSlot1Used = true;
                    DebugLogger.Log("Slot1");
                }
            }
        }
        /// <summary>
        /// Same steps as slot 1, using index 1.
        /// </summary>
        public void OnHotbarSlot2(InputAction.CallbackContext context)
        {

            if (context.performed)
            {
                if (_isSlot2Used == false)
                {
                    Potion.Potion.PotionConsumed.Invoke(InventoryHotbar.Instance.ClearSlot(1));
                    _slots[1].enabled = false;
                    _isSlot2Used = true;
                    DebugLogger.Log("Slot2");
                }
            }
        }
        /// <summary>
        /// Same steps as slot 1, using index 2.
        /// </summary>
        public void OnHotbarSlot3(InputAction.CallbackContext context)
        {

            if (context.performed)
            {
                if (_isSlot3Used == false)
                {
                    Potion.Potion.PotionConsumed.Invoke(InventoryHotbar.Instance.ClearSlot(2));
                    _slots[2].enabled = false;
                    _isSlot3Used = true;
                    DebugLogger.Log("Slot3");
                }
            }
        }
        /// <summary>
        /// Same steps as slot 1, using index 3.
        /// </summary>
        public void OnHotbarSlot4(InputAction.CallbackContext context)
        {

            if (context.performed)
            {
                if (_isSlot4Used == false)
                {
                    Potion.Potion.PotionConsumed.Invoke(InventoryHotbar.Instance.ClearSlot(3));
                    _slots[3].enabled = false;
                    _isSlot4Used = true;
                    DebugLogger.Log("Slot4");
                }
            }
        }
    }
}
