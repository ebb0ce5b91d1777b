/*
 * Builds the inventory grid and mirrors InventoryMain's item list into it. Awake adds six slot
 * prefabs to each of two containers, collects every child of both into grid, and fills it. After
 * that, each OnInventoryChanged event refills the grid while this object is enabled. Filling
 * clears every slot, then gives slot i the i-th inventory item.
 */
using System;
using System.Collections.Generic;
using Unity.VisualScripting;
using UnityEngine;
using UnityEngine.UI;

namespace VALLATRO
{
    public class InventoryUICreator : MonoBehaviour
    {
        [SerializeField]
        private GameObject gridContainer;

        [SerializeField] 
        private Transform[] _gridContainers;

        [SerializeField]
        private GameObject inventorySlotPrefab;

        [SerializeField]
        private GameObject gridContainer2;

        [SerializeField]
        private GameObject inventoryDragItemPrefab;

        [SerializeField]
        private List<GameObject> grid;

        private void Awake()
        {
            grid = new();

            // Children already under the containers are collected too, so grid holds 12 new slots
            // plus any that were already in the scene.
            for (int i = 0; i < 6; i++)
            {
                Instantiate(inventorySlotPrefab, gridContainer.transform);
                Instantiate(inventorySlotPrefab, gridContainer2.transform);
            }

            foreach (Transform child in gridContainer.transform)
            {
                grid.Add(child.gameObject);
            }

            foreach (Transform child in gridContainer2.transform)
            {
                grid.Add(child.gameObject);
            }
            
            DebugLogger.Log(grid.Count);
            
            UpdateUI();
        }
        
        private void OnEnable()
        {
            InventoryMain.Instance.OnInventoryChanged += UpdateUI;
        }

        private void OnDisable()
        {
            InventoryMain.Instance.OnInventoryChanged -= UpdateUI;
        }

        public void UpdateUI()
        {
            // Clearing first empties slots whose item has left the list; for example, after a drop
            // from 5 to 4 items, slot 5 is cleared.
            ClearUI();

            int i = 0;
            DebugLogger.Log(InventoryMain.Instance.Inventory.Count);
            foreach (SO_ItemData item in InventoryMain.Instance.Inventory)
            {
                // Items past the last slot are not shown; with 15 items and 12 slots, items 13 to
                // 15 are skipped.
                if (i >= grid.Count)
                {
                    break;
                }
                DebugLogger.Log($"updating Item {i}");
                grid[i].GetComponent<InventorySlotDalmetor>().UpdateItem(item);
                i++;
            }
        }

        private void ClearUI()
        {
            foreach (var slot in grid)
            {
                slot.GetComponent<InventorySlotDalmetor>().ClearItem();
            }
        }
    }
}
