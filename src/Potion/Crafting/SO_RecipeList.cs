/*
 * Asset holding the potion recipes that Cauldron reads through Recipes; Add appends a recipe only
 * when the list does not already contain it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace VALLATRO.Potion.Crafting
{
    [CreateAssetMenu]
    public class SO_RecipeList : ScriptableObject
    { 
        [SerializeField] private List<SO_PotionRecipe> _recipes;
        public List<SO_PotionRecipe> Recipes { get { return _recipes; } }

        private static SO_RecipeList _instance;

        public void Add(SO_PotionRecipe recipe)
        {
            if (_recipes.Contains(recipe)) { return; }

            _recipes.Add(recipe);
        }
    }
}
