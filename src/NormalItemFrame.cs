/*
 * Displays one item's icon and quantity in an inventory frame and keeps the item it was last
 * given. Its pointer-down and end-drag handlers have empty bodies.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace VALLATRO
{
    public class NormalItemFrame : MonoBehaviour, IPointerDownHandler, IEndDragHandler
    {
        [SerializeField] private Image _image;
        [SerializeField] private TextMeshProUGUI _text;
        private SO_ItemData currentItem;

        // Start is called before the first frame update
        void Start()
        {
        
        }

        // Update is called once per frame
        void Update()
        {
        
        }

        public void OnPointerDown(PointerEventData eventData) 
        {}

        /// <summary>
        /// The quantity is shown as plain digits, so 3 becomes "3". The data must not be null,
        /// because its fields are read directly.
        /// </summary>
        public void UpdateItem(SO_ItemData data) 
        {
            currentItem = data;
            _text.text = data.ItemQuantity.ToString();
            _image.sprite = data.ItemIcon;
        }

        public void OnEndDrag(PointerEventData eventData)
        {}
    }
}
