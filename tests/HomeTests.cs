/*
 * Drives the home scene and checks the day clock, money, saving and loading, dialogue, game over,
 * the highlight screens, orders, sleep, the chest and the trip to the dungeon and back. Tests mix
 * scripted input with direct writes to the time, dialogue and inventory singletons, then read
 * labels, canvases and the save text. Screens are canvases whose enabled flag shows whether they
 * are open. Save reads a file under DataDir as text, so checks match JSON fragments such as
 * "dayCounter" rather than parsing it.
 */
using System.IO;
using System.Linq;
using Example;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VALLATRO;
using VALLATRO.Dialogue;
using VALLATRO.Potion;
using VALLATRO.TimeSystem;
using Xunit;

namespace Game.Tests
{
    /// <summary>J2-J7, J10, J12 and J13: days, money, dialogue, game over and the home's screens in "HomeSegment".</summary>
    public class HomeTests : WorldTest
    {
        private static string Text(string name) => Find<TMP_Text>(name).text;
        /// <summary>
        /// A screen counts as open when its Canvas component is enabled, not when its GameObject is
        /// active.
        /// </summary>
        private static bool Open(string canvas) => Find<Canvas>(canvas).enabled;
        private string Save(string file = "data.fmls") => File.ReadAllText(Path.Combine(DataDir, file));
        /// <summary>
        /// Counts every "GameOver(Clone)" object in the scene.
        /// </summary>
        private static int GameOvers => Engine.SceneObjects().Count(g => g.name == "GameOver(Clone)");
        private static SO_ItemData Item(string name) => InventoryMain.Instance.GetItemByName(name);

        /// <summary>The highlights' centres, as HomeScene places them; the back buttons sit at (60, 1020).</summary>
        private static readonly (string name, int x, int y)[] Highlights =
        {
            ("Cauldron", 400, 300), ("Blackboard", 800, 750), ("Door", 1200, 500),
            ("Bed", 1600, 300), ("Chest", 1600, 750), ("WeaponsRack", 300, 750),
        };

        [Fact]
        public void SaveAndLoadButtonsKeepDayDialogueProgressAndItems()
        {
            Start("HomeSegment");
            Play("wait 0.1");
            // Writes the day, the "bed" dialogue index and the Bluebell quantity straight to the
            // singletons, saves, then changes all three so the load has to put back 3, 2 and 9.
            TimeManager.Instance.DayCounter = 3;
            DialogueManager.Instance.CurrentDialogueIndices["bed"] = 2;
            Item("Bluebell").ItemQuantity = 9;
            Play("button SaveButton");
            Assert.Contains("\"dayCounter\": 3", Save());

            TimeManager.Instance.DayCounter = 4;
            DialogueManager.Instance.CurrentDialogueIndices["bed"] = 0;
            Item("Bluebell").ItemQuantity = 1;
            Play("button LoadButton");
            Assert.Equal(3, TimeManager.Instance.DayCounter);
            Assert.Equal(2, DialogueManager.Instance.CurrentDialogueIndices["bed"]);
            Assert.Equal(9, Item("Bluebell").ItemQuantity);
        }

        [Fact]
        public void TheDayStartsWithTwoOrdersAndTheClockRunsOnlyWhileTimeRunsUntilOneGameOver()
        {
            Start("HomeSegment");
            Play("wait 0.1");
            // The save file already exists right after start, and the day opens with two orders.
            Assert.True(File.Exists(Path.Combine(DataDir, "data.fmls")));
            Assert.Equal(2, PotionSubmissionManager.Instance.PotionSubmissions.Length);
            Play("wait 2");
            // The clock still reads 10:00 after 2 seconds; pausing and resuming with Escape sets
            // it running, and 5 seconds later it reads 09:55.
            Assert.Equal("10:00", Text("TimerText"));

            Play("key Escape", "key Escape", "wait 5");
            Assert.Equal("09:55", Text("TimerText"));
            Play("key Escape", "wait 5");
            // While paused the clock stays at 09:55.
            Assert.Equal("09:55", Text("TimerText"));

            Play("key Escape");
            // The label shows the time left out of 600 seconds, so 599 becomes 00:00 one second
            // later and triggers a single game over for running out of time.
            TimeManager.Instance.CurrentTime = 599f;
            Play("wait 2");
            Assert.Equal(1, GameOvers);
            Assert.Equal("00:00", Text("TimerText"));
            Assert.Equal("You ran out of time", Text("DeathMessage"));
            Play("wait 3");
            // Three seconds later the game over object is gone and the clock is back at 10:00.
            Assert.Equal(0, GameOvers);
            Assert.Equal("10:00", Text("TimerText"));
        }

        [Fact]
        public void MoneyButtonsChangeTheAmountNeverBelowZeroAndTheLabelFollowsALoad()
        {
            Start("HomeSegment");
            // 0 + 5 - 1 = 4, then 4 + 1 - 5 = 0, and the last -1 keeps it at 0.
            Play("wait 0.1", "button AddFiveButton", "button SubtractOneButton");
            Assert.Equal("Money: 4", Text("MoneyText"));
            Play("button AddOneButton", "button SubtractFiveButton", "button SubtractOneButton");
            Assert.Equal("Money: 0", Text("MoneyText"));

            // 5 is saved, the +1 makes 6, and the load brings the label back to 5.
            Play("button AddFiveButton", "button SaveButton", "button AddOneButton", "button LoadButton");
            Assert.Equal("Money: 5", Text("MoneyText"));
        }

        [Fact]
        public void ADialogueShowsItsLinesAdvancesByItsButtonAndAListCountsPerIdInTheSave()
        {
            Start("HomeSegment");
            TutorialManager.Instance.IsTutorialEnabled = true;
            int ended = 0;
            void OnEnded() => ended++;
            // A static event is subscribed here, so the finally block unsubscribes even when an
            // assertion fails.
            DialogueManager.DialogueEnded += OnEnded;
            try
            {
                Play("wait 0.1");
                // With the tutorial on, the start dialogue shows its speaker, first line and
                // sprite; the second button press ends it and destroys the dialogue object.
                Assert.Equal("Witch", Text("SpeakerName"));
                Assert.Equal("Welcome home, apprentice.", Text("DialogueText"));
                Assert.Equal("Witch", Find<Image>("SpeakerImage").sprite.name);
                Play("button DialogueButton");
                Assert.Equal("Look around the room.", Text("DialogueText"));
                Play("button DialogueButton");
                Assert.Null(Host.Find("Dialogue(Clone)"));
                Assert.Equal(1, ended);

                SO_DialogueList list = GameData.Current.SuccessDialogues;
                // The list moves to its next dialogue on each start and then repeats its last: the
                // first, then "Well done again." twice. Together with the start dialogue,
                // DialogueEnded fires 4 times.
                foreach (string line in new[] { "Thank you for the potions!", "Well done again.", "Well done again." })
                {
                    DialogueManager.Instance.StartDialogueFromList(list);
                    Play("wait 0.1");
                    Assert.Equal(line, Text("DialogueText"));
                    Play("button DialogueButton");
                }
                Play("button SaveButton");
                // The save holds the list's progress under its id.
                Assert.Contains("\"success-dialogues\"", Save());
                Assert.Equal(4, ended);
            }
            finally { DialogueManager.DialogueEnded -= OnEnded; }
        }

        [Fact]
        public void GameOverShowsTheMessageFadesInRestoresTheBackupAndStartsANewDayAtHome()
        {
            Start("HomeSegment");
            // The saved money is 5.
            Play("wait 0.1", "button AddFiveButton", "button SaveButton");
            HomeSegmentManager home = Object.FindObjectOfType<HomeSegmentManager>();
            TMP_Text label = Find<TMP_Text>("MoneyText");
            PotionSubmission[] orders = PotionSubmissionManager.Instance.PotionSubmissions;

            GameOverHandler.Instance.GameOver("You died");
            Play("wait 0.1");
            Assert.Equal("You died", Text("DeathMessage"));
            float alpha = Find<Image>("GameOverImage").color.a;
            Play("wait 0.5");
            // The game over image's alpha rises over half a second as it fades in.
            Assert.True(Find<Image>("GameOverImage").color.a > alpha);

            Play("wait 3");
            Assert.Equal(0, GameOvers);
            // Three seconds on, a new HomeSegmentManager and a new order array show a fresh day in
            // a reloaded scene.
            Assert.NotSame(home, Object.FindObjectOfType<HomeSegmentManager>());
            Assert.NotSame(orders, PotionSubmissionManager.Instance.PotionSubmissions);
            // Money reads 0 although 5 was saved above, so the restored state is not that save.
            Assert.Equal("Money: 0", Text("MoneyText"));

            // A load in the new day writes the new scene's label, no longer the left one's.
            Play("button AddFiveButton", "button SaveButton", "button LoadButton");
            // The label held from the left scene keeps "Money: 0"; only the new scene's label
            // takes the loaded 5.
            Assert.Equal(("Money: 5", "Money: 0"), (Text("MoneyText"), label.text));
        }

        [Fact]
        public void HighlightsSwapTheirSpriteAndOpenTheirScreenBackClosesAndEscapePauses()
        {
            Start("HomeSegment");
            // Hovering swaps the cauldron sprite for its highlighted one, and moving the pointer
            // away swaps it back.
            Play("wait 0.1", "mouse 400 300", "wait 0.1");
            Assert.Equal("CauldronHighlighted", Find<Image>("Cauldron").sprite.name);
            Play("mouse 10 10", "wait 0.1");
            Assert.Equal("Cauldron", Find<Image>("Cauldron").sprite.name);

            foreach (var (name, x, y) in Highlights)
            {
                Play($"click {x} {y}");
                Assert.True(Open(name + "Screen"), name);
                Play("click 60 1020");
                Assert.False(Open(name + "Screen"), name);
            }

            Play("key Escape");
            Assert.True(Open("PauseMenu"));
            // Escape pauses the time manager and opens the menu; a second Escape resumes it.
            Assert.Equal(TimeManager.TimeState.PAUSED, TimeManager.Instance.GetTimeState());
            Play("key Escape");
            Assert.False(Open("PauseMenu"));
            Assert.Equal(TimeManager.TimeState.RUNNING, TimeManager.Instance.GetTimeState());
        }

        [Fact]
        public void WithTheTutorialOnEachScreensTutorialDialoguePlaysOnce()
        {
            Start("HomeSegment");
            TutorialManager.Instance.IsTutorialEnabled = true;
            // Marking the start dialogue as played leaves no dialogue at scene start.
            TutorialManager.Instance.HomeSceneStartDialoguePlayed = true;
            Play("wait 0.1");
            foreach (var (name, x, y) in Highlights)
            {
                Play($"click {x} {y}");
                // Door and Chest have no tutorial dialogue. The others show it on the first click
                // and keep their screen shut when it closes; the second click opens the screen
                // with no dialogue.
                bool tutorial = name != "Door" && name != "Chest";
                Assert.Equal(tutorial, Host.Find("Dialogue(Clone)") != null);
                if (tutorial)
                {
                    Play("wait 0.1", "button DialogueButton");
                    Assert.False(Open(name + "Screen"));
                    Play($"click {x} {y}");
                }
                Assert.True(Open(name + "Screen"));
                Assert.Null(Host.Find("Dialogue(Clone)"));
                Play("click 60 1020");
            }
        }

        [Fact]
        public void SubmittedOrdersUseThePotionAndSleepingStartsTheNextDayWithABackupOnDaySeven()
        {
            Start("HomeSegment");
            Play("wait 0.1");
            // Every potion is set to 2 so both orders can be filled.
            foreach (SO_ItemData item in InventoryMain.Instance.GetItemsByType(ItemDataType.Potion)) item.ItemQuantity = 2;
            Play("click 800 750");
            PotionSubmission[] orders = PotionSubmissionManager.Instance.PotionSubmissions;
            Assert.Equal(orders[0].PotionName, Text("Order1Name"));
            Assert.Equal(orders[1].PotionName, Text("Order2Name"));
            // Once Order 1 is submitted its button is disabled, so the third press takes nothing.
            // If both orders ask for the same potion, 2 - 2 = 0 remains, otherwise 2 - 1 = 1.
            Play("button Order1SubmitButton", "button Order2SubmitButton", "button Order1SubmitButton");
            Assert.True(orders.All(o => o.Submitted));
            Assert.False(Find<Button>("Order1SubmitButton").enabled);
            Assert.Equal(orders[0].PotionName == orders[1].PotionName ? 0 : 1, Item(orders[0].PotionName).ItemQuantity);

            // At day 6, sleeping with the orders done plays the success line and moves to day 7.
            // Both the save and its .bak copy then hold 7, and new orders are made.
            TimeManager.Instance.DayCounter = 6;
            Play("click 60 1020", "click 1600 300", "button SleepButton");
            Assert.Equal("Thank you for the potions!", Text("DialogueText"));
            Play("button DialogueButton");
            Assert.Equal(7, TimeManager.Instance.DayCounter);
            Assert.Contains("\"dayCounter\": 7", Save());
            Assert.Contains("\"dayCounter\": 7", Save("data.fmls.bak"));
            Assert.NotSame(orders, PotionSubmissionManager.Instance.PotionSubmissions);
            Play("wait 12");
            // Twelve seconds later the end-of-day image is disabled.
            Assert.False(Find<Image>("EndOfDayImage").enabled);
        }

        [Fact]
        public void SleepingWithOrdersOpenAsksAndYesPlaysTheFailureDialogueAndEndsInGameOver()
        {
            Start("HomeSegment");
            // (1600, 300) is the Bed. With orders still open the confirmation appears, and No
            // closes both it and the bed screen.
            Play("wait 0.1", "click 1600 300", "button SleepButton");
            Assert.True(Open("SleepConfirmation"));
            Play("button NoSleepButton");
            Assert.False(Open("SleepConfirmation") || Open("BedScreen"));

            // Yes plays the failure line, then a game over for missing potions. Afterwards the day
            // counter reads 0.
            Play("click 1600 300", "button SleepButton", "button YesSleepButton");
            Assert.Equal("Where are my potions?", Text("DialogueText"));
            Play("button DialogueButton", "wait 0.1");
            Assert.Equal("You didn't submit all required potions", Text("DeathMessage"));
            Play("wait 3");
            Assert.Equal(0, GameOvers);
            Assert.Equal(0, TimeManager.Instance.DayCounter);
        }

        [Fact]
        public void TheChestGridShowsEachItemsQuantityAndFollowsChanges()
        {
            Start("HomeSegment");
            Play("wait 0.1", "click 1600 750");
            Assert.True(Open("ChestScreen"));
            // Both grids' children are joined in order, so slot i lines up with inventory item i.
            Transform[] slots = Host.Find("ChestGrid1").transform.Cast<Transform>().Concat(Host.Find("ChestGrid2").transform.Cast<Transform>()).ToArray();
            var items = InventoryMain.Instance.Inventory;
            for (int i = 0; i < items.Count; i++)
            {
                Assert.Equal(items[i].ItemQuantity.ToString(), slots[i].Find("Quantity").GetComponent<TMP_Text>().text);
                Assert.Equal(items[i].ItemName, slots[i].Find("Icon").GetComponent<Image>().sprite.name);
            }

            // Adding one item and using another updates their chest labels at once.
            InventoryMain.Instance.AddItem(items[0]);
            InventoryMain.Instance.UseItem(items[1].ID);
            Assert.Equal(items[0].ItemQuantity.ToString(), slots[0].Find("Quantity").GetComponent<TMP_Text>().text);
            Assert.Equal(items[1].ItemQuantity.ToString(), slots[1].Find("Quantity").GetComponent<TMP_Text>().text);

            int bluebells = Item("Bluebell").ItemQuantity;
            // One Bluebell dragged into the cauldron shows as one fewer in its chest slot after
            // reopening.
            Play("click 60 1020", "click 400 300", "drag BluebellSlot/BluebellIcon(Clone) CauldronPot", "click 60 1020", "click 1600 750");
            Assert.Equal((bluebells - 1).ToString(), slots[items.IndexOf(Item("Bluebell"))].Find("Quantity").GetComponent<TMP_Text>().text);
        }

        [Fact]
        public void TheDoorLoadsTheDungeonAndItsExitLeadsHomeWithTheBeltPotionsBack()
        {
            Start("HomeSegment");
            Play("wait 0.1");
            SO_PotionData potion = (SO_PotionData)Item("Potion of Speed");
            int quantity = potion.ItemQuantity;
            // The potion's quantity is read before it is put on belt slot 0.
            InventoryHotbar.Instance.SetHotbarSlot(potion, 0);
            Play("click 1200 500", "button GoButton", "wait 1");
            Assert.Equal("MainLevel", SceneManager.GetActiveScene().name);
            PlayerStatsManager first = Object.FindObjectOfType<PlayerStatsManager>();
            // The first dungeon player's speed is kept to check later that a potion changes only
            // the new player.
            float speed = first.MovementSpeed;

            // Walking down for 2.5 seconds reaches the exit popup. Returning home puts the belt
            // potion back in stock, one above the earlier reading, and empties slot 0.
            Play("press Move 0 -1", "wait 2.5", "release Move");
            Assert.True(Host.Find("ExitPopup").activeInHierarchy);
            Play("button ReturnHomeButton", "wait 0.1");
            Assert.Equal("HomeSegment", SceneManager.GetActiveScene().name);
            Assert.Equal(quantity + 1, potion.ItemQuantity);
            Assert.Null(InventoryHotbar.Instance.PotionDataSlots[0]);

            // The dungeon's own player and HUD come back on the next run, and a potion there acts on that player only;
            // its pause menu's Home hands the belt back too.
            InventoryHotbar.Instance.SetHotbarSlot(potion, 0);
            // Two belt potions go into the second run.
            InventoryHotbar.Instance.SetHotbarSlot(potion, 1);
            Play("click 1200 500", "button GoButton", "wait 1");
            // The new run's HUD shows full health.
            Assert.Equal("100/100", Text("HealthValue"));
            Play("press HotbarSlot2", "wait 0.1");
            // HotbarSlot2 drinks the potion in index 1. The old player keeps its speed while the
            // new one's becomes speed × EffectValue.
            Assert.Equal((speed, speed * potion.EffectValue), (first.MovementSpeed, Object.FindObjectOfType<PlayerStatsManager>().MovementSpeed));
            Play("key Escape", "button HomeButton", "wait 0.1");
            // Of the two potions placed, one was drunk, so Home returns one more, giving quantity
            // + 2 overall.
            Assert.Equal(("HomeSegment", quantity + 2), (SceneManager.GetActiveScene().name, potion.ItemQuantity));
            Assert.Null(InventoryHotbar.Instance.PotionDataSlots[0]);
        }
    }
}
