/*
 * A global store of tutorial flags: whether the tutorial is on, and whether each of five tutorial
 * dialogues has already played. It holds no logic, only read/write properties over plain fields.
 */
namespace VALLATRO
{
    public class TutorialManager : Singleton<TutorialManager>
    {
        /// <summary>
        /// Every flag starts false in each new instance and is not saved by this class.
        /// </summary>
        private bool _isTutorialEnabled = false;
        private bool _homeSceneStartDialoguePlayed = false;
        private bool _bedDialoguePlayed = false;
        private bool _blackboardDialoguePlayed = false;
        private bool _cauldronDialoguePlayed = false;
        private bool _weaponRackDialoguePlayed = false;

        public bool IsTutorialEnabled
        {
            get => _isTutorialEnabled;
            set => _isTutorialEnabled = value;
        }

        public bool HomeSceneStartDialoguePlayed
        {
            get => _homeSceneStartDialoguePlayed;
            set => _homeSceneStartDialoguePlayed = value;
        }

        public bool BedDialoguePlayed
        {
            get => _bedDialoguePlayed;
            set => _bedDialoguePlayed = value;
        }

        public bool BlackboardDialoguePlayed
        {
            get => _blackboardDialoguePlayed;
            set => _blackboardDialoguePlayed = value;
        }

        public bool CauldronDialoguePlayed
        {
            get => _cauldronDialoguePlayed;
            set => _cauldronDialoguePlayed = value;
        }

        public bool WeaponRackDialoguePlayed
        {
            get => _weaponRackDialoguePlayed;
            set => _weaponRackDialoguePlayed = value;
        }
    }
}
