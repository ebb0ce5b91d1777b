using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;

namespace VALLATRO.Potion
{
    public class Potion : DraggableItem
    {
        public static UnityEvent<SO_PotionData> PotionConsumed = new UnityEvent<SO_PotionData>();

        public Sprite Sprite => ItemData.ItemIcon;

        // Called by UnityEvent
        public void Use(InputAction.CallbackContext context)
        {
            // Input callbacks fire on started, performed and canceled; acting only on performed
            // consumes the potion once per press.
            if (context.performed)
            {
                PotionConsumed?.Invoke((SO_PotionData)ItemData);
                DebugLogger.Log("PotionConsumed invoked");
                // Listeners get the data asset, not this component, so destroying the GameObject
                // afterwards does not affect them.
                Destroy(this.gameObject);
            }
        }

        private void OnValidate()
        {
            if (ItemData != null && Image != null) // Check for null to avoid MissingReferenceExceptions
            {
                this.Image.sprite = this.Sprite; // Update the image's sprite to that of the sprite field.
            }
        }
    }
}
