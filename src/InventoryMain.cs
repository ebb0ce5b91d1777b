/*
 * A global inventory of item data assets in which each count is stored on the asset itself. Adding
 * and using an item change its ItemQuantity and raise OnInventoryChanged for listeners. Lookups
 * scan the serialized list in order and return the first match by ID, name or type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace VALLATRO
{
    public class InventoryMain : Singleton<InventoryMain>
    {
        [SerializeField] private List<SO_ItemData> _inventory;

        public event Action OnInventoryChanged;
        public List<SO_ItemData> Inventory => _inventory;

        /// <summary>
        /// The list itself is never changed; only the asset's quantity is. A stackable item counts
        /// up by one, while a non-stackable item goes from 0 to 1 and stays at 1 on repeated adds.
        /// </summary>
        public void AddItem(SO_ItemData item)
        {
            if (item.IsItemStackable)
            {
                item.ItemQuantity += 1;
            }
            else
            {
                if (item.ItemQuantity == 0)
                {
                    item.ItemQuantity += 1;
                }
            }

            // Raised on every call, even when a non-stackable item's quantity did not change.
            OnInventoryChanged?.Invoke();
        }
        /// <summary>
        /// The quantity never drops below zero, and the event fires even when it was already zero.
        /// </summary>
        public void UseItem(int id)
        {
            var item = GetItemByID(id);
            if (item.ItemQuantity > 0)
            {
                item.ItemQuantity -= 1;
            }
            OnInventoryChanged?.Invoke();
        }

        /// <summary>
        /// Works like the ID overload without the lookup, so the asset does not need to be in the
        /// list.
        /// </summary>
        public void UseItem(SO_ItemData itemData)
        {
            if (itemData.ItemQuantity > 0)
            {
                itemData.ItemQuantity -= 1;
            }
            OnInventoryChanged?.Invoke();
        }

        /// <summary>
        /// Returns the first match, so a later entry with the same ID is never returned. With no
        /// match it logs an error and returns null.
        /// </summary>
        public SO_ItemData GetItemByID(int id)
        {
            for (int i = 0; i < _inventory.Count; i++)
            {
                if (_inventory[i].ID == id)
                {
                    return _inventory[i];
                }
            }
            
            DebugLogger.Error($"Item with ID {id} not found in inventory");
            return null;
        }

        /// <summary>
        /// Uses an exact, case-sensitive string comparison and returns null without logging.
        /// </summary>
        public SO_ItemData GetItemByName(string name)
        {
            for (int i = 0; i < _inventory.Count; i++)
            {
                if (_inventory[i].ItemName == name)
                {
                    return _inventory[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Checks list membership only, not quantity, so an item with quantity 0 still counts.
        /// Unlike HasItemByName, it logs an error when the ID is absent.
        /// </summary>
        public bool HasItemById(int id)
        {
            for (int i = 0; i < _inventory.Count; i++)
            {
                if (_inventory[i].ID == id)
                {
                    return true;
                }
            }

            DebugLogger.Error($"Item with ID {id} not found in inventory");
            return false;
        }

        public bool HasItemByName(string name)
        {
            for (int i = 0; i < _inventory.Count; i++)
            {
                if (_inventory[i].ItemName == name)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Compares the whole flag value with ==, so an item that has extra flags set does not
        /// match. Returns an empty array when nothing matches.
        /// </summary>
        public SO_ItemData[] GetItemsByType(ItemDataType type)
        {
            List<SO_ItemData> items = new List<SO_ItemData>();
            for (int i = 0; i < _inventory.Count; i++)
            {
                if (_inventory[i].ItemType == type)
                {
                    items.Add(_inventory[i]);
                }
            }

            return items.ToArray();
        }

        public SO_ItemData[] GetSpecialIngredients()
        {
            List<SO_ItemData> items = new List<SO_ItemData>();
            for (int i = 0; i < _inventory.Count; i++)
            {
                // Both flags must be set, and other flags may also be present.
                if(_inventory[i].ItemType.HasFlag(ItemDataType.Special)
                   && _inventory[i].ItemType.HasFlag(ItemDataType.Ingredient))
                {
                    items.Add(_inventory[i]);
                }
            }
            
            return items.ToArray();
        }
    }
}
