/*
 * Asset type for one item: its id, type, name, icon, description, a stackable flag, a quantity,
 * and a UI prefab that crafting slots instantiate as a draggable. Description, UIprefab and
 * ItemIcon are read-only; the rest have setters, so runtime code can change the asset itself.
 */
using UnityEngine;

namespace VALLATRO
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Inventory/SO_ItemData")]
    public class SO_ItemData : ScriptableObject
    {
        [SerializeField]
        private int _iD;
        [SerializeField]
        private ItemDataType _itemDataType;
        [SerializeField]
        private string _itemName;
        [SerializeField]
        private Sprite _itemIcon;
        [SerializeField]
        private string _description;

        [SerializeField] 
        private bool _isItemStackable;

        /// <summary>
        /// Held on the shared asset, so every holder of this SO_ItemData reads the same count;
        /// crafting slots lock when it is 0.
        /// </summary>
        [SerializeField] 
        private int _itemQuantity;

        [SerializeField]
        private GameObject _UIprefab;

        public string Description => _description;

        public GameObject UIprefab => _UIprefab;

        public int ID
        {
            get => _iD;
            set => _iD = value;
        }

        public ItemDataType ItemType
        {
            get => _itemDataType;
            set => _itemDataType = value;
        }

        public string ItemName
        {
            get => _itemName;
            set => _itemName = value;
        }

        public Sprite ItemIcon => _itemIcon;

        public int ItemQuantity
        {
            get => _itemQuantity;
            set => _itemQuantity = value;
        }

        public bool IsItemStackable
        {
            get => _isItemStackable;
            set => _isItemStackable = value;
        }
    }
}
