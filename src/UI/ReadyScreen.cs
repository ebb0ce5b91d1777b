/*
 * Lets the player choose a fighting style, a normal element and an ultimate element by writing
 * into the shared PlayerStats and updating the matching label. Start shows whatever the stats
 * already hold, and each setter maps an exact lowercase string to an enum value and a label text.
 */
using System;
using VALLATRO.Player;
using TMPro;
using UnityEngine;

namespace VALLATRO.UI
{
    public class ReadyScreen : MonoBehaviour
    {
        [SerializeField] private PlayerStats _playerStats;
        [SerializeField] private TextMeshProUGUI _weaponText;
        [SerializeField] private TextMeshProUGUI _elementText;
        [SerializeField] private TextMeshProUGUI _ultimateText;
        private void Start()
        {
            // Any weapon other than Melee is shown as Ranged, and the next two lines show any
            // element other than Fire as Water.
            _weaponText.text = _playerStats._Weapon == WeaponEnums.Melee ? "Fighting Style: Melee" : "Fighting Style: Ranged";
            _elementText.text = _playerStats._NormalElementType == ElementType.Fire ? "Fire Element" : "Water Element";
            _ultimateText.text = _playerStats._UltimateElementType == ElementType.Fire ? "Fire Ultimate" : "Water Ultimate";
        }

        public void SetWeapon(string weapon)
        {
            // Only the exact strings "meele" and "ranged" match; any other spelling or casing
            // leaves both the stats and the label unchanged.
            switch (weapon)
            {
                case "meele":
                    _playerStats._Weapon = WeaponEnums.Melee;
                    _weaponText.text = "Fighting Style: Melee";
                    break;
                case "ranged":
                    _playerStats._Weapon = WeaponEnums.Range;
                    _weaponText.text = "Fighting Style: Ranged";
                    break;
            }
        }

        public void SetElement(string element)
        {
            // An unrecognised string leaves the element and its label as they were; SetUltimate
            // behaves the same way.
            switch (element)
            {
                case "water":
                    _playerStats._NormalElementType = ElementType.Water;
                    _elementText.text = "Water Element";
                    break;
                case "fire":
                    _playerStats._NormalElementType = ElementType.Fire;
                    _elementText.text = "Fire Element";
                    break;
            }
        }

        public void SetUltimate(string element)
        {
            switch (element)
            {
                case "water":
                    _playerStats._UltimateElementType = ElementType.Water;
                    _ultimateText.text = "Water Ultimate";
                    break;
                case "fire":
                    _playerStats._UltimateElementType = ElementType.Fire;
                    _ultimateText.text = "Fire Ultimate";
                    break;
            }
        }
        
    }
}
