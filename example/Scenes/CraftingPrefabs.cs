using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using VALLATRO;
using VALLATRO.Potion;

namespace Example
{
    /// <summary>The items' UI prefabs for the shelves, the cauldron and the belt.</summary>
    public static class CraftingPrefabs
    {
        /// <summary>The item's name in title case without spaces ("PotionOfSpeed"): its shelf slot is Key + "Slot",
        /// its icon prefab Key + "Icon".</summary>
        public static string Key(SO_ItemData item) => CultureInfo.InvariantCulture.TextInfo.ToTitleCase(item.ItemName).Replace(" ", "");

        /// <summary>
        /// Gives each item a draggable icon (a Potion for potions) with its image and data; a potion's
        /// prefab made before (with its effect) keeps its parts and gets only what is missing.
        /// </summary>
        public static void Attach(GameData data)
        {
            foreach (SO_ItemData item in data.Items)
            {
                GameObject prefab = item.UIprefab ?? Engine.Asset(() => new GameObject("Icon"));
                prefab.name = Key(item) + "Icon";
                Image image = prefab.GetComponent<Image>() ?? prefab.AddComponent<Image>();
                image.sprite = item.ItemIcon;
                DraggableItem icon = prefab.GetComponent<DraggableItem>()
                                     ?? (item is SO_PotionData ? prefab.AddComponent<Potion>() : prefab.AddComponent<DraggableItem>());
                icon.Image ??= image;
                if (icon.ItemData == null) Host.Set(icon, "_itemData", item);
                Host.Set(item, "_UIprefab", prefab);
            }
        }
    }
}
