using System;
using UnityEngine;
using UnityEngine.UI;
using VALLATRO.Potion;
using static Example.Host;

namespace Example
{
    /// <summary>The potions' prefabs: each potion asset gets its UI prefab and its effect.</summary>
    public static class PotionPrefabs
    {
        /// <summary>The effect each potion carries, by the potion's name.</summary>
        private static readonly (string name, Type effect)[] Effects =
        {
            ("Potion of Speed", typeof(SpeedEffect)),
            ("Potion of Health", typeof(HealthEffect)),
            ("Potion of Strength", typeof(DamageEffect)),
            ("Potion of Dashing", typeof(DashEffect)),
            ("Potion of Reach", typeof(RangeEffect)),
            ("Potion of the Wide Strike", typeof(AoERangeEffect)),
        };

        public static void Attach(GameData data)
        {
            foreach (var (name, effect) in Effects)
                if (data.Items.Find(i => i.ItemName == name) is SO_PotionData potion) Attach(potion, effect);
        }

        /// <summary>
        /// Gives the potion its UI prefab (a draggable Potion with its icon and the effect component) and the
        /// effect, which the editor takes from that prefab.
        /// </summary>
        public static void Attach(SO_PotionData potion, Type effect) => Engine.Asset(() =>
        {
            GameObject ui = new GameObject(potion.ItemName, typeof(Image), typeof(Potion), effect);
            ui.GetComponent<Image>().sprite = potion.ItemIcon;
            Set(ui.GetComponent<Potion>(), "_image", ui.GetComponent<Image>());
            Set(ui.GetComponent<Potion>(), "_itemData", potion);
            Set(potion, "_UIprefab", ui);
            return Set(potion, "_potionEffect", (PotionEffect)ui.GetComponent(effect));
        });
    }
}
