/*
 * Builds every data asset a run needs in one pass: the player's base stats, the ingredient and
 * potion items, the recipes that link ingredient categories to potions, and the dialogue lines and
 * lists. Create makes the one instance and publishes it through Current, which the scene builders
 * read, so it has to run before any of them. Inside the constructor the items come before the
 * recipes, because each recipe finds its potion in Items by name. Every asset is a new
 * ScriptableObject whose private fields are written through Host.Set by field name, so those
 * strings must match the fields exactly.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using VALLATRO;
using VALLATRO.Dialogue;
using VALLATRO.Player;
using VALLATRO.Potion;
using VALLATRO.Potion.Crafting;

namespace Example
{
    /// <summary>
    /// The game's data assets, made afresh at each start as ScriptableObject instances with plain
    /// values and blank sprites (quantities live on the assets, so each run needs its own).
    /// </summary>
    public class GameData
    {
        /// <summary>
        /// Null until Create runs. Each later Create call replaces it with a new set of assets,
        /// while objects already wired keep the assets they were given.
        /// </summary>
        public static GameData Current { get; private set; }

        /// <summary>
        /// Holds ingredients and potions together. Scenes filter it by exact ItemType and Recipe
        /// resolves potions in it by ItemName, so names must stay unique for a lookup to reach the
        /// intended item.
        /// </summary>
        public readonly List<SO_ItemData> Items = new List<SO_ItemData>();
        /// <summary>
        /// HomeScene hands this same asset to the weapon rack's ReadyScreen.
        /// </summary>
        public readonly PlayerStats PlayerStats;
        public readonly SO_DialogueLine HomeStartDialogue, BedTutorial, BlackboardTutorial, CauldronTutorial, WeaponRackTutorial;
        public readonly SO_DialogueList SuccessDialogues, FailureDialogues;
        public readonly SO_RecipeList Recipes;

        /// <summary>
        /// Private, so Create is the only way to build an instance and Current always holds the
        /// latest one.
        /// </summary>
        private GameData()
        {
            PlayerStats = Asset<PlayerStats>("PlayerStats");
            PlayerStats._BaseMaxHealth = 100f;
            PlayerStats._BaseMovementSpeed = 6f;
            PlayerStats._BaseDashRange = 5f;
            PlayerStats._BaseDashSpeed = 30f;
            PlayerStats._BaseDashCooldown = 1f;
            // Starting loadout: the melee weapon, with Fire as both the normal and the ultimate
            // element.
            PlayerStats._Weapon = WeaponEnums.Melee;
            PlayerStats._BaseAttackSpeed = 1f;
            PlayerStats._BaseMeleeAttackDamage = 10f;
            PlayerStats._BaseRangeAttackDamage = 8f;
            PlayerStats._BaseCombo2PercentageIncrease = 20f;
            PlayerStats._BaseCombo3PercentageIncrease = 50f;
            PlayerStats._BaseAttackRangeForRangeCombat = 10f;
            PlayerStats._BaseUltimateMaxValue = 100f;
            PlayerStats._SpecialAttack1Cooldown = 5f;
            PlayerStats._SpecialAttack1TeleportDistance = 5f;
            PlayerStats._BaseSpecialAttackDamage = 25f;
            PlayerStats._SpecialAttack1Radius = 4f;
            PlayerStats._SpecialAttack2Cooldown = 6f;
            PlayerStats._SpecialAttack2StayDuration = 3f;
            PlayerStats._NormalElementType = ElementType.Fire;
            PlayerStats._UltimateElementType = ElementType.Fire;
            PlayerStats._BaseHealPercentage = 10f;
            PlayerStats._BaseUltimateDurationWater = 3f;
            PlayerStats._BaseWaterUltimateDamagePerIntervall = 5f;
            PlayerStats._BaseWaterUltimateRadius = 5f;
            PlayerStats._BaseBurnDamagePerIntervall = 2f;
            PlayerStats._BaseBurnDuration = 3f;
            PlayerStats._BaseUltimateDurationFire = 5f;
            PlayerStats._BaseBurstDamageIncreasePercentage = 50f;
            PlayerStats._BaseBurstAttackSpeedIncreasePercentage = 20f;
            PlayerStats._BaseBurstMovementSpeedIncreasePercentage = 20f;
            PlayerStats._BaseBurstBurnDamageIncreasePercentage = 50f;
            PlayerStats._BaseBurstIncreaseBurnDuration = 2f;

            // Ingredient ids run 1 to 4, with five of each. Each type combines the Ingredient flag
            // with one colour, and that combined value is what the cauldron shelves and the
            // recipes match on.
            Items.Add(Item(1, "Bluebell", ItemDataType.Ingredient | ItemDataType.Blue, 5));
            Items.Add(Item(2, "Fire Root", ItemDataType.Ingredient | ItemDataType.Red, 5));
            Items.Add(Item(3, "Sunpetal", ItemDataType.Ingredient | ItemDataType.Yellow, 5));
            Items.Add(Item(4, "Toad Moss", ItemDataType.Ingredient | ItemDataType.Green, 5));
            // Both specials share the type Ingredient | Special, so both land on the special
            // shelf. They start at one each and are the only items made non-stackable.
            Items.Add(Item(10, "Dragon Scale", ItemDataType.Ingredient | ItemDataType.Special, 1, false));
            Items.Add(Item(11, "Phoenix Feather", ItemDataType.Ingredient | ItemDataType.Special, 1, false));
            // Potion arguments are id, name, quantity, effect value and duration; Health is the
            // only potion with a zero duration.
            Items.Add(Potion(100, "Potion of Speed", 2, 1.5f, 5f));
            Items.Add(Potion(101, "Potion of Health", 2, 30f, 0f));
            Items.Add(Potion(102, "Potion of Strength", 2, 1.5f, 10f));
            Items.Add(Potion(103, "Potion of Dashing", 1, 1.5f, 10f));
            Items.Add(Potion(104, "Potion of Reach", 1, 1.5f, 10f));
            Items.Add(Potion(105, "Potion of the Wide Strike", 1, 1.5f, 10f));

            // The cauldron takes the first recipe with the most categories, all of them present.
            Recipes = Asset<SO_RecipeList>("Recipes");
            // Under that rule the list order settles ties. For example, a pot holding Bluebell,
            // Fire Root and Toad Moss meets Speed, Health and Dashing, each with two categories,
            // and Speed wins by coming first. The Wide Strike lists Yellow twice, matching its two
            // Sunpetals.
            Host.Set(Recipes, "_recipes", new List<SO_PotionRecipe>
            {
                Recipe("Potion of Strength", "Sunpetal, Fire Root and a special ingredient.", ItemDataType.Yellow, ItemDataType.Red, ItemDataType.Special),
                Recipe("Potion of Speed", "Bluebell and Fire Root.", ItemDataType.Blue, ItemDataType.Red),
                Recipe("Potion of Health", "Bluebell and Toad Moss.", ItemDataType.Blue, ItemDataType.Green),
                Recipe("Potion of Dashing", "Fire Root and Toad Moss.", ItemDataType.Red, ItemDataType.Green),
                Recipe("Potion of Reach", "Sunpetal and Toad Moss.", ItemDataType.Yellow, ItemDataType.Green),
                Recipe("Potion of the Wide Strike", "Two Sunpetals and a special ingredient.", ItemDataType.Yellow, ItemDataType.Yellow, ItemDataType.Special),
            });

            // The inner Line is built first as an argument, so the outer line's _nextMessage
            // points at it. The chain runs welcome, then look around, and the inner line's null
            // next ends it.
            HomeStartDialogue = Line("Witch", "Welcome home, apprentice.", Line("Witch", "Look around the room."));
            BedTutorial = Line("Witch", "Sleep here once every order is done.");
            BlackboardTutorial = Line("Witch", "The blackboard lists today's orders.");
            CauldronTutorial = Line("Witch", "Brew potions in the cauldron.");
            WeaponRackTutorial = Line("Witch", "Take your weapon and potions from the rack.");
            // Two opening lines for success and one for failure, each a single-line chain; the id
            // also serves as the asset name.
            SuccessDialogues = List("success-dialogues", Line("Customer", "Thank you for the potions!"), Line("Customer", "Well done again."));
            FailureDialogues = List("failure-dialogues", Line("Customer", "Where are my potions?"));
        }

        /// <summary>
        /// Assigns and returns in one expression, so callers can use the result directly or reach
        /// it later through Current.
        /// </summary>
        public static GameData Create() => Current = new GameData();

        /// <summary>
        /// Every asset here and in the scene builders passes through this method, which only
        /// creates the instance and names it; the caller fills in the fields.
        /// </summary>
        public static T Asset<T>(string name) where T : ScriptableObject
        {
            T asset = ScriptableObject.CreateInstance<T>();
            asset.name = name;
            return asset;
        }

        /// <summary>
        /// Each sprite is made from a name alone, for example an item's own name, or a segment name
        /// followed by Highlighted.
        /// </summary>
        public static Sprite BlankSprite(string name) => new Sprite(name);

        /// <summary>
        /// Stackable defaults to true; only the two special ingredients pass false.
        /// </summary>
        public static SO_ItemData Item(int id, string name, ItemDataType type, int quantity, bool stackable = true)
            => Fill(Asset<SO_ItemData>(name), id, name, type, quantity, stackable);

        /// <summary>
        /// Fill is generic, so it returns the object typed as SO_PotionData, and the potion-only
        /// fields can then be set on it. The item type is always Potion, and potions are always
        /// stackable.
        /// </summary>
        public static SO_PotionData Potion(int id, string name, int quantity, float effectValue, float duration)
        {
            SO_PotionData potion = Fill(Asset<SO_PotionData>(name), id, name, ItemDataType.Potion, quantity, true);
            Host.Set(potion, "_effectValue", effectValue);
            Host.Set(potion, "_duration", duration);
            return potion;
        }

        /// <summary>A recipe for the named potion; its categories are ingredient item types.</summary>
        private SO_PotionRecipe Recipe(string potion, string description, params ItemDataType[] categories)
        {
            // The asset is named after its potion, for example Potion of Speed Recipe.
            SO_PotionRecipe recipe = Asset<SO_PotionRecipe>(potion + " Recipe");
            // Each colour is combined with Ingredient so a category equals an item's full type:
            // Blue becomes Ingredient | Blue, the same value Bluebell carries.
            Host.Set(recipe, "_requiredCategories", categories.Select(c => ItemDataType.Ingredient | c).ToArray());
            // List.Find yields null when no item has that name, and the recipe then carries no
            // potion. Items must therefore already hold the potions, which the constructor's order
            // ensures.
            Host.Set(recipe, "_potionData", Items.Find(i => i.ItemName == potion));
            // Host.Set returns its target's type, so the last assignment also serves as the return
            // value.
            return Host.Set(recipe, "_recipeDescription", description);
        }

        /// <summary>A dialogue line; the speaker's name is its picture's name.</summary>
        public static SO_DialogueLine Line(string speaker, string text, SO_DialogueLine next = null)
        {
            // The line's own text is its asset name, so two lines with the same text share a name
            // but remain separate assets.
            SO_DialogueLine line = Asset<SO_DialogueLine>(text);
            Host.Set(line, "_text", text);
            Host.Set(line, "_characterImage", BlankSprite(speaker));
            return Host.Set(line, "_nextMessage", next);
        }

        public static SO_DialogueList List(string id, params SO_DialogueLine[] firstMessages)
        {
            SO_DialogueList list = Asset<SO_DialogueList>(id);
            Host.Set(list, "_id", id);
            return Host.Set(list, "_firstMessages", firstMessages);
        }

        /// <summary>
        /// Writes every common item field. The description repeats the name, and the icon is a
        /// blank sprite named after the item.
        /// </summary>
        private static T Fill<T>(T item, int id, string name, ItemDataType type, int quantity, bool stackable) where T : SO_ItemData
        {
            Host.Set(item, "_iD", id);
            Host.Set(item, "_itemName", name);
            Host.Set(item, "_itemDataType", type);
            Host.Set(item, "_itemQuantity", quantity);
            Host.Set(item, "_isItemStackable", stackable);
            Host.Set(item, "_itemIcon", BlankSprite(name));
            Host.Set(item, "_description", name);
            return item;
        }
    }
}
