using UnityEngine;

namespace VALLATRO.Potion.Crafting
{
    /// <summary>
    /// A recipe is its list of required ingredient categories plus the potion it produces; Cauldron
    /// compares the categories by exact ItemType value.
    /// </summary>
    [CreateAssetMenu(fileName = "New PotionRecipe", menuName = "ScriptableObjects/Potion Recipe")]
    public class SO_PotionRecipe : ScriptableObject
    {
        /// <summary>
        /// Defaults to three entries; Cauldron picks the recipe only when all of them are in it.
        /// </summary>
        [SerializeField] private ItemDataType[] _requiredCategories = new ItemDataType[3];
        [SerializeField] private SO_PotionData _potionData;
        [SerializeField] private string _recipeDescription;
        public ItemDataType[] RequiredCategories { get { return _requiredCategories; } }
        public SO_PotionData PotionData { get { return _potionData; }  }
        public string RecipeDescription { get { return _recipeDescription; } }
    } 
} 
