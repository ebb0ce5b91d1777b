/*
 * A pickup in the scene: when a collider tagged Player enters its trigger, it adds its item data
 * to InventoryMain and destroys itself.
 */
using UnityEngine;

namespace VALLATRO
{
    public class Item3D : MonoBehaviour
    {
        [SerializeField]
        private SO_ItemData _itemData;

        private void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag("Player"))
            {
                InventoryMain.Instance.AddItem(_itemData);
                Destroy(gameObject);
            }
        }
    }
}
