/*
 * Drives the home scene with scripted input and checks the cauldron, the recipe book and the
 * weapons rack against inventory and UI state. Each test starts "HomeSegment" and plays commands
 * such as wait, click, hover, drag and button. It then reads TMP labels, inventory quantities and
 * the cauldron's ingredient array through the small helpers below. The cauldron counts are traced
 * from the starting stock that the first assertions pin down: five Bluebells and one Dragon Scale.
 */
using System.Linq;
using Example;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VALLATRO;
using VALLATRO.Player;
using VALLATRO.Potion;
using VALLATRO.Potion.Crafting;
using Xunit;

namespace Game.Tests
{
    /// <summary>J8, J9 and J11: the cauldron, the recipe book and the weapons rack in "HomeSegment".</summary>
    public class CraftingTests : WorldTest
    {
        private static string Text(string name) => Find<TMP_Text>(name).text;
        /// <summary>
        /// Looks items up by their inventory name, which can contain spaces ("Fire Root"), while
        /// scene objects and FromShelf keys use the joined form ("FireRoot").
        /// </summary>
        private static int Stock(string item) => InventoryMain.Instance.GetItemByName(item).ItemQuantity;
        private static bool Active(string name) => Host.Find(name).activeInHierarchy;
        /// <summary>
        /// Holds one entry per cauldron slot, with null for an empty slot, so the tests count
        /// non-null entries to get the number of ingredients inside.
        /// </summary>
        private static SO_ItemData[] InCauldron => Object.FindObjectOfType<Cauldron>().Ingredients;

        /// <summary>Drags the item's icon from its shelf slot onto the target.</summary>
        private static string FromShelf(string key, string to = "CauldronPot") => $"drag {key}Slot/{key}Icon(Clone) {to}";

        [Fact]
        public void TheCauldronTakesIngredientsUnderItsRulesBrewsAndGivesBackWhatIsTakenOut()
        {
            Start("HomeSegment");
            // The click at (400, 300) lands on the Cauldron highlight and opens its screen; the
            // hover fills the description panel with the hovered item's name.
            Play("wait 0.1", "click 400 300", "hover BluebellSlot");
            Assert.Equal("5", Text("BluebellCount"));
            Assert.Equal("1", Text("DragonScaleCount"));
            Assert.Equal("Bluebell", Text("DescriptionName"));

            // Three drags move the stock from 5 to 3, so only two of the three Bluebells are taken
            // into the cauldron.
            Play(FromShelf("Bluebell"), FromShelf("Bluebell"), FromShelf("Bluebell"));
            Assert.Equal(3, Stock("Bluebell"));
            Assert.Equal("3", Text("BluebellCount"));
            // Dragging the PotSlot2 icon back onto its shelf slot returns the item, so the stock
            // goes from 3 to 4. The Brew button stays hidden because the contents match no recipe.
            Play("drag PotSlot2/BluebellIcon(Clone) BluebellSlot", FromShelf("Sunpetal"), FromShelf("FireRoot"));
            Assert.Equal(4, Stock("Bluebell"));
            Assert.Equal(5, Stock("Fire Root"));
            Assert.False(Active("BrewButton"));

            // With Sunpetal back on its shelf (stock 5 again), adding Fire Root, Dragon Scale and
            // Phoenix Feather makes a brewable mix. The single Dragon Scale leaves its stock at 0.
            Play("drag PotSlot2/SunpetalIcon(Clone) SunpetalSlot", FromShelf("FireRoot"), FromShelf("DragonScale"), FromShelf("PhoenixFeather"));
            Assert.True(Active("BrewButton"));
            Assert.Equal(5, Stock("Sunpetal"));
            Assert.Equal(0, Stock("Dragon Scale"));
            Assert.Equal(1, Stock("Phoenix Feather"));
            Play(FromShelf("Bluebell"), FromShelf("FireRoot"));
            // Across the two later Fire Root drags the stock falls only from 5 to 4, and the
            // cauldron ends with exactly four filled slots.
            Assert.Equal(4, Stock("Fire Root"));
            Assert.Equal(4, InCauldron.Count(i => i != null));

            // Brewing adds potions, shows the result icon in the display slot, clears every slot
            // and pot icon and hides the button. Bluebell stays at 3 because brewed ingredients
            // are not returned to stock.
            Play("button BrewButton");
            Assert.Equal(3, Stock("Potion of Speed"));
            Assert.NotNull(Host.Find("DisplaySlot/PotionOfSpeedIcon(Clone)"));
            Assert.All(InCauldron, Assert.Null);
            Assert.Null(Host.Find("PotSlot1/BluebellIcon(Clone)"));
            Assert.False(Active("BrewButton"));
            Assert.Equal(3, Stock("Bluebell"));
            // The result icon in the display slot is gone after 1.5 seconds.
            Play("wait 1.5");
            Assert.Null(Host.Find("DisplaySlot/PotionOfSpeedIcon(Clone)"));

            // A load while the cauldron is shut changes the stock; reopened, the special shelf shows it too.
            Play("click 60 1020", "button LoadButton", "click 400 300");
            // (60, 1020) is the back button. The load happens with the cauldron screen shut, and
            // reopening it shows the loaded counts of 5 Fire Root and 1 Dragon Scale.
            Assert.Equal(("5", "1"), (Text("FireRootCount"), Text("DragonScaleCount")));
        }

        [Fact]
        public void ARecipeIsPickedOnlyWhenAllItsCategoriesAreInTheCauldron()
        {
            Start("HomeSegment");
            // Sunpetal and Fire Root alone leave the button hidden. Dragon Scale completes the
            // Strength recipe, whose book text names Sunpetal, Fire Root and a special ingredient.
            Play("wait 0.1", "click 400 300", FromShelf("Sunpetal"), FromShelf("FireRoot"));
            Assert.False(Active("BrewButton"));
            Play(FromShelf("DragonScale"), "button BrewButton");
            Assert.Equal(3, Stock("Potion of Strength"));

            // Two Bluebells and a Fire Root brew Potion of Speed; the brew picked here depends on
            // which recipe's categories are all present.
            Play(FromShelf("Bluebell"), FromShelf("Bluebell"), FromShelf("FireRoot"), "button BrewButton");
            Assert.Equal(3, Stock("Potion of Speed"));
            Assert.Equal(2, Stock("Potion of Health"));
        }

        [Fact]
        public void AnIngredientDroppedBackOnItsCauldronSlotIsInTheCauldronOnce()
        {
            Start("HomeSegment");
            // Dropping the pot icon back onto PotSlot1 must not add a second entry. The next
            // Bluebell goes into PotSlot2, so two leave the shelf: 5 - 2 = 3.
            Play("wait 0.1", "click 400 300", FromShelf("Bluebell"), "drag PotSlot1/BluebellIcon(Clone) PotSlot1");
            Assert.Equal(1, InCauldron.Count(i => i != null));
            Play(FromShelf("Bluebell"));
            Assert.NotNull(Host.Find("PotSlot2/BluebellIcon(Clone)"));
            Assert.Equal(3, Stock("Bluebell"));
        }

        [Fact]
        public void TheRecipeBookOpensOnTheFirstRecipeAndPagesStopAtTheEnds()
        {
            Start("HomeSegment");
            Play("wait 0.1", "click 400 300");
            Assert.False(Active("RecipeBook"));
            // (1800, 100) toggles the recipe book: here it opens on the first recipe, and at the
            // end of the test it closes the book.
            Play("click 1800 100");
            Assert.Equal("Potion of Strength", Text("RecipePotionName"));
            Assert.Equal("Sunpetal, Fire Root and a special ingredient.", Text("RecipeDescription"));
            // (1400, 100) turns back a page; on the first page it stays on Strength.
            Play("click 1400 100");
            Assert.Equal("Potion of Strength", Text("RecipePotionName"));
            // (1600, 100) turns forward. Six presses from the first page reach the last recipe,
            // Wide Strike, and the image sprite carries the same name.
            Play("click 1600 100", "click 1600 100", "click 1600 100", "click 1600 100", "click 1600 100", "click 1600 100");
            Assert.Equal("Potion of the Wide Strike", Text("RecipePotionName"));
            Assert.Equal("Potion of the Wide Strike", Find<Image>("RecipePotionImage").sprite.name);
            Play("click 1400 100");
            Assert.Equal("Potion of Reach", Text("RecipePotionName"));
            Play("click 1800 100");
            Assert.False(Active("RecipeBook"));
        }

        [Fact]
        public void BeltPotionsAndTheReadyChoicesGoIntoTheDungeonAndAPotionTakenOffStaysHome()
        {
            Start("HomeSegment");
            // (300, 750) opens the weapons rack. Each button sets one choice and updates its
            // label.
            Play("wait 0.1", "click 300 750", "button RangedButton", "button WaterElementButton", "button WaterUltimateButton");
            Assert.Equal("Fighting Style: Ranged", Text("WeaponText"));
            Assert.Equal("Water Element", Text("ElementText"));
            Assert.Equal("Water Ultimate", Text("UltimateText"));

            // Belt slots 1 and 3 fill hotbar indices 0 and 2, and the Speed drag takes one potion
            // from stock.
            Play(FromShelf("PotionOfSpeed", "BeltSlot1"), FromShelf("PotionOfHealth", "BeltSlot3"));
            SO_PotionData[] hotbar = InventoryHotbar.Instance.PotionDataSlots;
            Assert.Equal("Potion of Speed", hotbar[0].ItemName);
            Assert.Equal("Potion of Health", hotbar[2].ItemName);
            Assert.Equal(1, Stock("Potion of Speed"));
            // Speed goes into belt slot 2 while slot 1's icon goes back to the shelf, so the stock
            // stays at 1 (1 - 1 + 1) and index 0 becomes null.
            Play(FromShelf("PotionOfSpeed", "BeltSlot2"), "drag BeltSlot1/PotionOfSpeedIcon(Clone) PotionOfSpeedSlot");
            Assert.Equal((null, "Potion of Speed"), (hotbar[0], hotbar[1]?.ItemName));
            Assert.Equal(1, Stock("Potion of Speed"));

            // This goes back, clicks the Door highlight at (1200, 500) and presses Go, which loads
            // the dungeon scene.
            Play("click 60 1020", "click 1200 500", "button GoButton", "wait 1");
            Assert.Equal("MainLevel", SceneManager.GetActiveScene().name);
            // The dungeon HUD mirrors the belt: slot 3 shows Health and slot 1 has no sprite.
            Assert.Equal("Potion of Health", Find<Image>("HotbarSlot3").sprite.name);
            Assert.Null(Find<Image>("HotbarSlot1").sprite);
            PlayerStatsManager player = Object.FindObjectOfType<PlayerStatsManager>();
            // The rack's choices reach the dungeon player's stats as the ranged weapon and Water
            // for both element types.
            Assert.Equal(WeaponEnums.Range, player.CurrentWeapon);
            Assert.Equal(ElementType.Water, player.NormalElementType);
            Assert.Equal(ElementType.Water, player.UltimateElementType);
        }
    }
}
