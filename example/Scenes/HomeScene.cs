using UnityEngine;
using VALLATRO;
using VALLATRO.DataPersistence;
using VALLATRO.Money;
using VALLATRO.TimeSystem;
using VALLATRO.UI;

namespace Example
{
    /// <summary>
    /// The scene "HomeSegment", built in code as the Unity scene sets it (the cauldron's crafting and
    /// the rack's belt are other jobs' parts). The room's highlights sit in screen pixels (centre,
    /// 200 × 200): Cauldron (400, 300), Blackboard (800, 750), Door (1200, 500), Bed (1600, 300),
    /// Chest (1600, 750), WeaponsRack (300, 750); each screen's back button at (60, 1020).
    /// </summary>
    public static class HomeScene
    {
        private static readonly (Segments segment, float x, float y)[] Highlights =
        {
            (Segments.Cauldron, 400, 300), (Segments.Blackboard, 800, 750), (Segments.Door, 1200, 500),
            (Segments.Bed, 1600, 300), (Segments.Chest, 1600, 750), (Segments.WeaponsRack, 300, 750),
        };

        public static void Build()
        {
            Managers.Build();
            GameData data = GameData.Current;
            HomeSegmentManager home = Host.Make("HomeSegmentManager").AddComponent<HomeSegmentManager>();
            Host.Set(home, "_homeSegmentTheme", new AudioClip("HomeTheme", 90f));
            Host.Set(home, "_sceneStartTutorialDialogue", data.HomeStartDialogue);
            Host.Set(home, "_bedTutorialDialogue", data.BedTutorial);
            Host.Set(home, "_blackboardTutorialDialogue", data.BlackboardTutorial);
            Host.Set(home, "_cauldronTutorialDialogue", data.CauldronTutorial);
            Host.Set(home, "_weaponRackTutorialDialogue", data.WeaponRackTutorial);
            UnityEngine.UI.Image endOfDay = UI.Image("EndOfDayImage", null, "EndOfDay");
            endOfDay.color = new Color(0f, 0f, 0f, 0f);
            Host.Set(home, "endOfDayImage", endOfDay);

            foreach (var (segment, x, y) in Highlights)
            {
                Highlight highlight = Hoverable(segment.ToString(), x, y, 200f).AddComponent<Highlight>();
                Host.Set(highlight, "highlightedSprite", GameData.BlankSprite(segment + "Highlighted"));
                Canvas screen = UI.Canvas(segment + "Screen");
                Host.Set(home, char.ToLower(segment.ToString()[0]) + segment.ToString().Substring(1) + "Screen", screen);
                BackButtonHighlight back = Hoverable(segment + "Back", 60f, 1020f, 100f, screen.transform).AddComponent<BackButtonHighlight>();
                Host.Set(back, "highlightedSprite", GameData.BlankSprite("BackHighlighted"));
                if (segment == Segments.Blackboard) Blackboard(screen.transform);
                if (segment == Segments.Door) Door(screen.transform);
                if (segment == Segments.Bed) Bed(screen.transform, endOfDay);
                if (segment == Segments.Chest) Chest(screen.transform);
            }

            Host.Set(home, "pauseMenu", MainLevelScene.PauseMenu(null, home).AddComponent<Canvas>());

            GameObject hud = Host.Make("Hud", null, typeof(Canvas));
            MoneyButtonController money = hud.AddComponent<MoneyButtonController>();
            Host.Set(money, "_moneyText", UI.Text("MoneyText", hud.transform));
            Host.Set(money, "_addOneButton", UI.Button("AddOneButton", hud.transform));
            Host.Set(money, "_addFiveButton", UI.Button("AddFiveButton", hud.transform));
            Host.Set(money, "_sutractOneButton", UI.Button("SubtractOneButton", hud.transform));
            Host.Set(money, "_subtractFiveButton", UI.Button("SubtractFiveButton", hud.transform));
            Host.Set(hud.AddComponent<TimerButtonController>(), "_timerText", UI.Text("TimerText", hud.transform));
            DataPersistenceButtonController saves = hud.AddComponent<DataPersistenceButtonController>();
            Host.Set(saves, "_saveButton", UI.Button("SaveButton", hud.transform));
            Host.Set(saves, "_loadButton", UI.Button("LoadButton", hud.transform));
        }

        /// <summary>A UI object the pointer hovers: Image and BoxCollider2D, in screen pixels.</summary>
        private static GameObject Hoverable(string name, float x, float y, float size, Transform parent = null)
        {
            GameObject go = UI.Image(name, parent, name).gameObject;
            go.transform.position = new Vector3(x, y, 0f);
            go.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
            return go;
        }

        private static void Blackboard(Transform screen)
        {
            BlackboardSegmentUI board = screen.gameObject.AddComponent<BlackboardSegmentUI>();
            for (int i = 0; i < 2; i++)
            {
                SubmissionUI order = Host.Make($"Order{i + 1}", screen).AddComponent<SubmissionUI>();
                Host.Set(order, "_index", i);
                Host.Set(order, "_potionNameText", UI.Text($"Order{i + 1}Name", order.transform));
                Host.Set(order, "_potionImage", UI.Image($"Order{i + 1}Image", order.transform, null));
                Host.Set(order, "_submitButton", UI.Button($"Order{i + 1}SubmitButton", order.transform));
                Host.Set(board, i == 0 ? "_submission1" : "_submission2", order);
            }
        }

        private static void Door(Transform screen)
        {
            ReadyScreen ready = screen.gameObject.AddComponent<ReadyScreen>();
            Host.Set(ready, "_playerStats", GameData.Current.PlayerStats);
            Host.Set(ready, "_weaponText", UI.Text("WeaponText", screen));
            Host.Set(ready, "_elementText", UI.Text("ElementText", screen));
            Host.Set(ready, "_ultimateText", UI.Text("UltimateText", screen));
            TEMPSceneManager scenes = Host.Set(screen.gameObject.AddComponent<TEMPSceneManager>(), "_sceneName", "MainLevel");
            UI.Button("GoButton", screen, scenes.ChangeScene);
        }

        private static void Bed(Transform screen, UnityEngine.UI.Image endOfDay)
        {
            BedSegmentButtonController bed = screen.gameObject.AddComponent<BedSegmentButtonController>();
            Host.Set(bed, "_endOfDayImage", endOfDay);
            Host.Set(bed, "_sleepButton", UI.Button("SleepButton", screen));
            Canvas confirm = UI.Canvas("SleepConfirmation", screen);
            Host.Set(bed, "_conformationWindow", confirm);
            Host.Set(bed, "_yesButton", UI.Button("YesSleepButton", confirm.transform));
            Host.Set(bed, "_noButton", UI.Button("NoSleepButton", confirm.transform));
            Host.Set(bed, "_successDialogues", GameData.Current.SuccessDialogues);
            Host.Set(bed, "_failureDialogues", GameData.Current.FailureDialogues);
        }

        private static void Chest(Transform screen)
        {
            InventoryUICreator chest = screen.gameObject.AddComponent<InventoryUICreator>();
            Host.Set(chest, "gridContainer", Host.Make("ChestGrid1", screen));
            Host.Set(chest, "gridContainer2", Host.Make("ChestGrid2", screen));
            Host.Set(chest, "inventorySlotPrefab", Engine.Asset(() =>
            {
                InventorySlotDalmetor slot = Host.Make("InventorySlot").AddComponent<InventorySlotDalmetor>();
                Host.Set(slot, "quantityLabel", UI.Text("Quantity", slot.transform));
                Host.Set(slot, "qualityLabel", UI.Text("Quality", slot.transform));
                Host.Set(slot, "itemIcon", UI.Image("Icon", slot.transform, null));
                return slot.gameObject;
            }));
        }
    }
}
