/*
 * A Container whose Add always reports success and whose Remove does nothing, so it holds no
 * items.
 */
using UnityEngine;

namespace VALLATRO
{
    public class TempInventory : Container
    {
        public override bool Add(SO_ItemData itemData)
        {
            return true;
        }

        public override void Remove(SO_ItemData itemData)
        {
        }
    }
}
