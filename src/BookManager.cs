/*
 * Shows one recipe per page from the assigned recipe list: the potion's name, its icon and the
 * recipe description. A page index starting at 0 is moved by ChangePageLeft and ChangePageRight,
 * which refresh the page and play the page sound. InitializePages shows the first page at Start,
 * without the sound.
 */
using System.Collections.Generic;
using VALLATRO.Potion.Crafting;
using TMPro;
using Unity.VisualScripting;
using UnityEngine;
using UnityEngine.UI;

namespace VALLATRO
{
    public class BookManager : MonoBehaviour
    {
        [SerializeField]
        private SO_RecipeList _recipeList;

        private List<SO_PotionRecipe> _potionRecipeList;

        private SO_PotionRecipe _currentRecipe;

        [SerializeField]
        private Image _potionImage;

        [SerializeField]
        private AudioSource audioSource;

        [SerializeField]
        private TextMeshProUGUI _recipeDescription;

        [SerializeField]
        private TextMeshProUGUI _potionName;

        private int _pageIndex = 0;


        private void Start()
        {
            _potionRecipeList = _recipeList.Recipes;
            
            InitializePages();
        }

        public void ChangePageRight()
        {
            // Keeps the index within 0 to Count - 1. With 5 recipes the index stops at 4, and a
            // further right click does nothing, not even the sound.
            if (_pageIndex < _potionRecipeList.Count - 1)
            {
                _pageIndex++;

                UpdatePages();
            }
        }

        public void ChangePageLeft()
        {
            if (_pageIndex > 0)
            {
                _pageIndex--;

                UpdatePages();
            }
        }

        private void UpdatePages()
        {
            if (audioSource != null)
            {
                audioSource.Play();
            }
            _currentRecipe = _potionRecipeList[_pageIndex];

            string potionName = _currentRecipe.PotionData.ItemName;

            _recipeDescription.text = _currentRecipe.RecipeDescription;
            _potionImage.sprite = _currentRecipe.PotionData.ItemIcon;
            _potionName.text = potionName;
        }

        private void InitializePages()
        {
            // Needs at least one recipe: with an empty list, this index 0 lookup throws
            // ArgumentOutOfRangeException.
            _currentRecipe = _potionRecipeList[_pageIndex];

            string potionName = _currentRecipe.PotionData.ItemName;

            _recipeDescription.text = _currentRecipe.RecipeDescription;
            _potionImage.sprite = _currentRecipe.PotionData.ItemIcon;
            _potionName.text = potionName;
        }
    }
}
