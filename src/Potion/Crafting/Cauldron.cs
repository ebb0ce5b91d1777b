/*
 * Runs the brewing cauldron. Add and Remove manage four ingredient slots and the counters that
 * enforce the mix rules, and every change calls CheckForValidRecipe to pick the best matching
 * recipe and show or hide the brew button. CreatePotion turns that recipe into a potion shown in
 * the display slot and added to the inventory. A mix holds at most one non-stackable special and
 * three stackable primaries, with at most two primaries per color category from at most two
 * categories. Reset empties everything, and disabling the cauldron first hands unbrewed
 * ingredients back.
 */
using VALLATRO.Player;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace VALLATRO.Potion.Crafting
{
    public class Cauldron : Container
    {
        /// <summary>
        /// Four slots, each filled at the first null index; a slot becomes null again only through
        /// Remove, Reset or OnDisable.
        /// </summary>
        private SO_ItemData[] _ingredients = new SO_ItemData[4]; 

        private List<SO_PotionRecipe> _potionRecipes;
        [SerializeField] private SO_RecipeList _recipeList;

        /// <summary>
        /// Keys are the combined Ingredient-plus-color flags, so a primary's ItemType must equal
        /// exactly one of these four values or the indexer throws KeyNotFoundException.
        /// </summary>
        private Dictionary<ItemDataType, int> _categoryAmounts;
        /// <summary>
        /// _specialAmount is 0 or 1, _ingredientVariety counts the color categories present among
        /// primaries (0 to 2 between calls), and _primaryIn counts primaries (0 to 3).
        /// </summary>
        private int _specialAmount;
        private int _ingredientVariety;
        private int _primaryIn;
        /// <summary>
        /// Best recipe found by the last CheckForValidRecipe; CreatePotion brews from it.
        /// </summary>
        private SO_PotionRecipe _potentialRecipe;

        [SerializeField] private DestructiveSlot _displaySlot;
        [SerializeField] private GameObject _brewButton;

        public SO_ItemData[] Ingredients { get { return _ingredients; } }

        private void Start()
        {
            _potionRecipes = _recipeList.Recipes;
            _categoryAmounts = new Dictionary<ItemDataType, int>(4)
            {
                {ItemDataType.Ingredient | ItemDataType.Blue, 0 },
                {ItemDataType.Ingredient | ItemDataType.Red, 0 },
                {ItemDataType.Ingredient | ItemDataType.Yellow, 0 },
                {ItemDataType.Ingredient | ItemDataType.Green, 0 }
            };
        }

        public override bool Add(SO_ItemData itemData)
        {
            /*Guards*/
            if (!itemData.ItemType.HasFlag(ItemDataType.Ingredient)) { return false; }

            /*Pretty Heavy Type Checking:*/

            //Special Ingredient Types
            if (!itemData.IsItemStackable)
            {
                // Only one special at a time is accepted.
                if (_specialAmount == 0)
                {
                    for (int i = 0; i < _ingredients.Length; i++)
                    {
                        if (_ingredients[i] == null)
                        {
                            _ingredients[i] = itemData;
                            _specialAmount++;
                            CheckForValidRecipe();
                            return true;
                        }
                    }
                    DebugLogger.Log($"Special should have been added but there wasn't a free slot.");
                }
                else
                {
                    DebugLogger.Log($"Cauldron already contains special.");
                }
            }
            //Primary categories
            else
            {
                // Example: with Red, Red inside, a third Red fails the first test; with Red, Red,
                // Blue inside, every primary fails the second.
                if (_categoryAmounts[itemData.ItemType] < 2 && _primaryIn < 3)
                {
                    // Raises variety only when this category's count is still zero, meaning this
                    // is its first ingredient; the rise is tentative and is undone below if the
                    // item is not placed.
                    foreach (var item in _categoryAmounts)
                    {
                        if (item.Key == itemData.ItemType && item.Value + 1 < 2)
                        {
                            _ingredientVariety++;
                            break;
                        }
                    }

                    // Example: Red and Blue present give variety 2; adding Yellow makes it 3, so
                    // Yellow is refused and variety drops back to 2.
                    if (_ingredientVariety <= 2)
                    {
                        for (int i = 0; i < _ingredients.Length; i++)
                        {
                            if (_ingredients[i] == null)
                            {
                                _ingredients[i] = itemData;
                                _categoryAmounts[itemData.ItemType]++;
                                _primaryIn++;
                                CheckForValidRecipe();
                                return true;
                            }
                        }
                        DebugLogger.Log($"Primary ingredient should have been added but there was no free slot.");
                        _ingredientVariety--;
                    }
                    else
                    {
                        DebugLogger.Log($"Cauldron already contains two different categories.");
                        _ingredientVariety--;
                    }
                }
                else
                {
                    DebugLogger.Log($"Cauldron already contains two of this ingredient's category or there are already three primary ingredients.");
                }
            }

            return false;
        }

        private void CheckForValidRecipe()
        {
            List<ItemDataType> tempItemTypes = new List<ItemDataType>();

            for (int i = 0; i < _ingredients.Length; i++)
            {
                if (_ingredients[i] != null)
                {
                    tempItemTypes.Add(_ingredients[i].ItemType);
                }
            }

            // A single ingredient never offers brewing.
            if (tempItemTypes.Count < 2)
            {
                EnableBrewing(false);
                return;
            }

            // Greedy match: each required category uses up one matching ingredient. A recipe is
            // picked only with all its categories present, and has to beat the best count so far,
            // so it needs at least 2 matches, and on a tie the earlier recipe wins.
            int tempValidCategoryMatches = 0;
            // Example: with Red, Red, Blue and recipes [Red, Blue] then [Red, Red, Blue], the
            // first matches 2 and is picked, then the second matches 3 and replaces it; a recipe
            // [Red, Blue, Yellow] stops at Yellow with 2 of 3 and is skipped.
            int tempMostCategoryMatches = 1;
            List<ItemDataType> tempList = tempItemTypes.ToList();

            _potentialRecipe = null;
            foreach (var recipe in _potionRecipes)
            {
                // Each recipe is counted afresh against all the ingredients.
                tempValidCategoryMatches = 0;
                tempList = tempItemTypes.ToList();
                for (int i = 0; i < recipe.RequiredCategories.Length; i++)
                {
                    if (tempList.Contains(recipe.RequiredCategories[i]))
                    {
                        tempValidCategoryMatches++;
                        // Removing each match means a recipe listing Red twice needs two Red
                        // ingredients.
                        tempList.Remove(recipe.RequiredCategories[i]);
                    }
                    else
                    {
                        // A missing category discards this recipe.
                        break;
                    }
                }

                if (tempValidCategoryMatches == recipe.RequiredCategories.Length && tempValidCategoryMatches > tempMostCategoryMatches)
                {
                    _potentialRecipe = recipe;
                    tempMostCategoryMatches = tempValidCategoryMatches;
                }
            }

            if (_potentialRecipe != null)
            {
                DebugLogger.Log($"Found recipe {_potentialRecipe.name} with ingredients.");
                EnableBrewing(true);
                return;
            }

            EnableBrewing(false);
            DebugLogger.Log($"No valid Recipe found.");
        }

        /// <summary>
        /// Shows or hides the brew button, which is the only brewing gate in this class.
        /// </summary>
        public void EnableBrewing(bool enable)
        {
            if (enable)
            {
                _brewButton.SetActive(true);
                return;
            }

            _brewButton.SetActive(false);
        }

        /// <summary>
        /// Needs _potentialRecipe set, as it is after a successful check. The new potion is
        /// parented to the display slot and added to the inventory by its ItemData, then the
        /// displayed copy is handed to DestroyItemOverTime.
        /// </summary>
        public void CreatePotion()
        {
            if (_displaySlot.ItemInSlot != null)
            {
                _displaySlot.DestroyItemImmediately();
            }

            GameObject potionInstance = Instantiate(_potentialRecipe.PotionData.UIprefab);
            potionInstance.transform.SetParent(_displaySlot.transform);
            Potion potionScript = potionInstance.GetComponent<Potion>();

            _displaySlot.ItemInSlot = potionScript;

            InventoryMain.Instance.AddItem(potionScript.ItemData);

            _displaySlot.DestroyItemOverTime();
            // Reset must come after the recipe is read, because it nulls _potentialRecipe; it also
            // discards the ingredients, so brewing consumes them instead of returning them.
            Reset();
            EnableBrewing(false);
        }

        public void Reset()
        {
            // A new array replaces the old one, so an array obtained earlier through Ingredients
            // keeps its old contents.
            _ingredients = new SO_ItemData[4];
            _specialAmount = 0;
            _ingredientVariety = 0;
            _primaryIn = 0;
            _potentialRecipe = null;

            // Iterates a snapshot of the keys, because assigning values while enumerating the
            // dictionary's own Keys collection can invalidate the enumerator.
            foreach (ItemDataType type in _categoryAmounts.Keys.ToList())
            {
                _categoryAmounts[type] = 0;
            }

            // Destroys the first child of every slot and of the first special slot, removing the
            // ingredient items shown there; Destroy takes effect at the end of the frame.
            foreach (var slot in _slots)
            {
                if (slot.transform.childCount > 0)
                {
                    Destroy(slot.transform.GetChild(0).gameObject);
                }
            }

            if (_specialSlots[0].transform.childCount > 0)
            {
                Destroy(_specialSlots[0].transform.GetChild(0).gameObject);
            }
        }

        /// <summary>
        /// Clears the first slot holding this same asset and rolls back what Add raised. A special
        /// resets _specialAmount to 0. A primary lowers its category count, lowers variety when
        /// that count reaches zero, and lowers _primaryIn. Example: removing Blue from Red, Red,
        /// Blue leaves Blue at 0, variety 1 and primaries 2. An item that is not in the cauldron
        /// changes nothing.
        /// </summary>
        public override void Remove(SO_ItemData itemData)
        {
            for (int i = 0; i < _ingredients.Length; i++)
            {
                if (_ingredients[i] == itemData)
                {
                    if (!itemData.IsItemStackable)
                    {
                        _specialAmount = 0;
                    }
                    else
                    {
                        _categoryAmounts[itemData.ItemType]--;
                        foreach (var item in _categoryAmounts)
                        {
                            if (item.Key == itemData.ItemType && item.Value == 0)
                            {
                                _ingredientVariety--;
                                break;
                            }
                        }
                        _primaryIn--;
                    }
                    _ingredients[i] = null;
                    CheckForValidRecipe();
                    return;
                }
            }
        }

        /// <summary>
        /// Ingredients still in the cauldron are handed back to the inventory when it is disabled,
        /// and the cauldron is emptied of them.
        /// </summary>
        private void OnDisable()
        {
            for (int i = 0; i < _ingredients.Length; i++)
            {
                if (_ingredients[i] != null)
                {
                    InventoryMain.Instance.AddItem(_ingredients[i]);
                }
            }
            // Reset runs after the loop because it replaces _ingredients, after which there would
            // be nothing left to hand back.
            Reset();
            EnableBrewing(false);
        }
    }
}
