/*
 * Runs the home scene's clickable stations. Each station screen is a canvas that OpenSegment
 * enables and CloseSegments disables, together with the pause canvas. DialogueManager's start and
 * end events set and clear a dialogue flag. AreSegmentsOpen reports whether any screen, the
 * end-of-day image or a dialogue is showing, and the Highlight objects check it before reacting to
 * the mouse. In tutorial mode, the scene's first entry and the first visit to four of the stations
 * each start a one-time dialogue, with the played flags kept on the TutorialManager singleton.
 */
using VALLATRO.Dialogue;
using VALLATRO.TimeSystem;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace VALLATRO
{
    /// <summary>
    /// Highlight parses its GameObject's name into this enum, ignoring case, so those object names
    /// must match these members.
    /// </summary>
    public enum Segments
    {
        Cauldron,
        Blackboard,
        Door,
        Bed,
        Chest,
        WeaponsRack
    }

    public class HomeSegmentManager : MonoBehaviour
    {
        [SerializeField] private Canvas cauldronScreen;
        [SerializeField] private Canvas blackboardScreen;
        [SerializeField] private Canvas doorScreen;
        [SerializeField] private Canvas bedScreen;
        [SerializeField] private Canvas chestScreen;
        [SerializeField] private Canvas weaponsRackScreen;
        [SerializeField] private Canvas pauseMenu;

        /// <summary>
        /// Never set in this class, but AreSegmentsOpen counts it as blocking.
        /// </summary>
        [SerializeField] private Image endOfDayImage;

        [SerializeField] private AudioClip _homeSegmentTheme;

        [SerializeField] SO_DialogueLine _sceneStartTutorialDialogue;

        [SerializeField] SO_DialogueLine _bedTutorialDialogue;
        [SerializeField] SO_DialogueLine _blackboardTutorialDialogue;
        [SerializeField] SO_DialogueLine _cauldronTutorialDialogue;
        [SerializeField] SO_DialogueLine _weaponRackTutorialDialogue;

        /// <summary>
        /// True from DialogueStarted until CloseSegments runs, which DialogueEnded also triggers.
        /// </summary>
        private bool _isDialogueEnabled;

        /// <summary>
        /// The empty default delegate lets the event be raised with no subscribers and no null
        /// check.
        /// </summary>
        public static event Action<Segments> OnSegmentOpened = delegate { }; 

        // Start is called before the first frame update
        void Start()
        {
            cauldronScreen.enabled = false;
            blackboardScreen.enabled = false;
            doorScreen.enabled = false;
            bedScreen.enabled = false;
            chestScreen.enabled=false;
            weaponsRackScreen.enabled=false;
            pauseMenu.enabled = false;

            DialogueManager.DialogueStarted += SetDialogueEnabled;
            DialogueManager.DialogueEnded += CloseSegments;

            SoundManager.Instance.PlayLoop(_homeSegmentTheme);
            // The played flag is set before the dialogue starts, so reloading the scene does not
            // replay it as long as TutorialManager keeps its value.
            if(TutorialManager.Instance.IsTutorialEnabled && !TutorialManager.Instance.HomeSceneStartDialoguePlayed) 
            {
                TutorialManager.Instance.HomeSceneStartDialoguePlayed=true;
                DialogueManager.Instance.StartDialogueFromLine(_sceneStartTutorialDialogue);
            }
        }

        // Update is called once per frame
        void Update()
        {
            // Escape is ignored during dialogue, so the pause menu cannot open over it.
            if (Input.GetKeyDown(KeyCode.Escape) && !_isDialogueEnabled)
            {
                if (!pauseMenu.enabled)
                {
                    pauseMenu.enabled = true;
                    TimeManager.Instance.StopTime();
                }
                else
                {
                    // Resuming with Escape closes every station screen as well as the pause
                    // canvas, not just the menu.
                    CloseSegments();
                    TimeManager.Instance.StartTime();
                }
            }
        }

        public void OpenSegment(Segments segmentID)
        {
            switch (segmentID)
            {
                case Segments.Cauldron:
                    DebugLogger.Log("Open PotionSegment");
                    cauldronScreen.enabled = true;
                    // Only Cauldron and WeaponsRack raise OnSegmentOpened; the other stations just
                    // enable their canvas.
                    OnSegmentOpened(segmentID);

                    if (TutorialManager.Instance.IsTutorialEnabled && !TutorialManager.Instance.CauldronDialoguePlayed)
                    {
                        DialogueManager.Instance.StartDialogueFromLine(_cauldronTutorialDialogue);
                        TutorialManager.Instance.CauldronDialoguePlayed = true;
                    }
                    break;
                case Segments.Blackboard:
                    DebugLogger.Log("Open BlackboardSegment");
                    blackboardScreen.enabled = true;

                    if (TutorialManager.Instance.IsTutorialEnabled && !TutorialManager.Instance.BlackboardDialoguePlayed)
                    {
                        DialogueManager.Instance.StartDialogueFromLine(_blackboardTutorialDialogue);
                        TutorialManager.Instance.BlackboardDialoguePlayed = true;
                    }
                    break;
                case Segments.WeaponsRack:
                    DebugLogger.Log("Open WeaponSegment");
                    weaponsRackScreen.enabled = true;
                    OnSegmentOpened(segmentID);

                    if (TutorialManager.Instance.IsTutorialEnabled && !TutorialManager.Instance.WeaponRackDialoguePlayed)
                    {
                        DialogueManager.Instance.StartDialogueFromLine(_weaponRackTutorialDialogue);
                        TutorialManager.Instance.WeaponRackDialoguePlayed = true;
                    }
                    break;
                case Segments.Bed:
                    DebugLogger.Log("Open BedSegment");
                    bedScreen.enabled = true;

                    if (TutorialManager.Instance.IsTutorialEnabled && !TutorialManager.Instance.BedDialoguePlayed)
                    {
                        DialogueManager.Instance.StartDialogueFromLine(_bedTutorialDialogue);
                        TutorialManager.Instance.BedDialoguePlayed = true;
                    }
                    break;
                // Door and Chest have no tutorial dialogue.
                case Segments.Door:
                    DebugLogger.Log("Open DoorSegment");
                    doorScreen.enabled = true;
                    break;
                case Segments.Chest:
                    DebugLogger.Log("Open ChestSegment");
                    chestScreen.enabled = true;
                    break;
                // Values outside the enum open nothing.
                default:
                    return;
            }
        }

        public void CloseSegments()
        {
            cauldronScreen.enabled = false;
            blackboardScreen.enabled = false;
            doorScreen.enabled = false;
            bedScreen.enabled= false;
            chestScreen.enabled = false;
            weaponsRackScreen.enabled = false;
            pauseMenu.enabled = false;
            // Clearing the flag here is what ends the dialogue block, because this method is the
            // DialogueEnded handler.
            _isDialogueEnabled = false;
        }

        /// <summary>
        /// Any single true value blocks station hovering and clicking. For example, an open chest
        /// screen alone makes this return true.
        /// </summary>
        public bool AreSegmentsOpen()
        {
            if (cauldronScreen.enabled || blackboardScreen.enabled || doorScreen.enabled || bedScreen.enabled || 
                chestScreen.enabled || weaponsRackScreen.enabled || pauseMenu.enabled || endOfDayImage.enabled || 
                _isDialogueEnabled)
            {
                return true;
            }
            return false;
        }

        private void SetDialogueEnabled() { _isDialogueEnabled = true; }

        /// <summary>
        /// The music started in Start stops whenever this component is disabled, which includes
        /// scene unload.
        /// </summary>
        private void OnDisable()
        {
            SoundManager.Instance.StopMusic();
        }

        private void OnDestroy()
        {
            // The events are static, so without this a destroyed manager would still receive them.
            DialogueManager.DialogueStarted -= SetDialogueEnabled;
            DialogueManager.DialogueEnded -= CloseSegments;
        }
    }
}
