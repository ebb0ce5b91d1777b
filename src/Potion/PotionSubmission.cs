/*
 * Describes one requested potion by name and sprite, together with whether it has been handed in.
 * Name and sprite are fixed by the constructor, and only Submitted can change afterwards;
 * PotionSubmissionManager creates each new entry with it set to false.
 */
using UnityEngine;

namespace VALLATRO.Potion
{
    public class PotionSubmission
    {
        private string _potionName;
        public string PotionName
        {
            get
            {
                return _potionName;
            }
        }

        private Sprite _potionSprite;

        public Sprite PotionSprite
        {
            get
            {
                return _potionSprite;
            }
        }

        private bool _submitted;

        public bool Submitted
        {
            get
            {
                return _submitted;
            }
            set
            {
                _submitted = value;
            }
        }

        public PotionSubmission(string potionName, Sprite potionSprite, bool submitted)
        {
            _potionName = potionName;
            _potionSprite = potionSprite;
            _submitted = submitted;
        }
    }
}
