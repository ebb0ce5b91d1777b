/*
 * Shows one item's quantity and icon in a slot, and resets the slot to empty with a placeholder
 * icon loaded from Resources.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace VALLATRO
{
    public class InventorySlotDalmetor : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI quantityLabel;
        [SerializeField] private TextMeshProUGUI qualityLabel;
        [SerializeField] private Image itemIcon;
        
        public SO_ItemData nextItem;
        private SO_ItemData currentItem;

        
        public void UpdateItem(SO_ItemData item)
        {
            // The quality label is not touched here; only ClearItem blanks it.
            currentItem = item;
            quantityLabel.text = item.ItemQuantity.ToString();
            itemIcon.sprite = item.ItemIcon;
        }

        public void ClearItem()
        {
            currentItem = null;
            qualityLabel.text = "";
            quantityLabel.text = "";
            // Resources.Load returns null when no sprite exists at Icons/null in a Resources
            // folder, which leaves the image with no sprite.
            itemIcon.sprite = Resources.Load<Sprite>("Icons/null");
        }
    }
}
