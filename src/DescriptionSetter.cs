/*
 * Shows the name, icon and description of whichever crafting slot is hovered, and listens for
 * hovers only while enabled.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace VALLATRO
{
    public class DescriptionSetter : MonoBehaviour
    {
        [SerializeField] private Image _image;
        [SerializeField] private TextMeshProUGUI _description;
        [SerializeField] private TextMeshProUGUI _itemName;

        private void OnEnable()
        {
            // Subscribing here and unsubscribing in OnDisable keeps a disabled or destroyed panel
            // off the static event.
            CraftingInventorySlot.CraftingSlotHover += SetDescription;
        }

        public void SetDescription(SO_ItemData itemData)
        {
            // White leaves the image untinted. The colour is reapplied every time the panel is
            // filled.
            _image.color = Color.white;
            _description.text = itemData.Description;
            _image.sprite = itemData.ItemIcon;
            _itemName.text = itemData.ItemName;
        }

        private void OnDisable()
        {
            CraftingInventorySlot.CraftingSlotHover -= SetDescription;
        }
    }
}
