/*
 * Creates a fresh set of potion requests by drawing random potions from the inventory and
 * announces the new set through the static SubmissionsUpdated event.
 */
using System;
using UnityEngine;
using VALLATRO.Player;

namespace VALLATRO.Potion
{
    public class PotionSubmissionManager : Singleton<PotionSubmissionManager>
    {
        private PotionSubmission[] _potionSubmissions;
        public PotionSubmission[] PotionSubmissions
        {
            get
            {
                return _potionSubmissions;
            }
            set
            {
                _potionSubmissions = value;
            }

        }

        public static event System.Action SubmissionsUpdated;

        public void GenerateNewSubmissions(int submissionAmount)
        {
            _potionSubmissions = new PotionSubmission[submissionAmount];
            SO_ItemData[] potions = InventoryMain.Instance.GetItemsByType(ItemDataType.Potion);
            System.Random random = new System.Random();

            // Draws with replacement, so one potion can be requested several times; when
            // submissionAmount is above zero the inventory must hold at least one potion, or
            // indexing into the empty array throws.
            for (int i = 0; i < _potionSubmissions.Length; i++)
            {
                SO_ItemData currentItemData = potions[random.Next(potions.Length)];
                _potionSubmissions[i] = new PotionSubmission(currentItemData.ItemName, currentItemData.ItemIcon, false);
            }

            // Raised even when there are zero submissions; listeners read the new array from
            // PotionSubmissions.
            SubmissionsUpdated?.Invoke();
        }
    }
}
