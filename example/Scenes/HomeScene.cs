/*
 * Assembles the home scene in one pass. It first adds the persistent managers, a
 * HomeSegmentManager given its theme clip and the tutorial lines from GameData.Current, and a
 * transparent end-of-day image. For each entry in Highlights it makes the hover spot, that
 * segment's screen canvas and its back button, then hands the screen to the builder for that
 * segment; the bed builder also gets the end-of-day image. The pause menu and a HUD with money,
 * timer and save/load controls come last. Every reference is written through Host.Set by field
 * name, and GameData.Create must run before Build.
 */
using System;
using System.Linq;
using UnityEngine;
using VALLATRO;
using VALLATRO.DataPersistence;
using VALLATRO.Money;
using VALLATRO.Potion;
using VALLATRO.Potion.Crafting;
using VALLATRO.TimeSystem;
using VALLATRO.UI;

namespace Example
{
    /// <summary>
    /// The scene "HomeSegment", built in code as the Unity scene sets it. The room's highlights sit in
    /// screen pixels (centre, 200 × 200): Cauldron (400, 300), Blackboard (800, 750), Door (1200, 500),
    /// Bed (1600, 300), Chest (1600, 750), WeaponsRack (300, 750); each screen's back button at
    /// (60, 1020). On the cauldron screen (100 × 100): the recipe book's spot (1800, 100), its page
    /// buttons left (1400, 100) and right (1600, 100), the potion rack (1800, 950). Shelf slots are
    /// named after their item (CraftingPrefabs.Key + "Slot", count Key + "Count").
    /// </summary>
    public static class HomeScene
    {
        /// <summary>
        /// Each entry pairs a segment with the centre of its spot; the side length, 200, is passed
        /// where the spot is made.
        /// </summary>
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
            // Black at zero alpha, so the image starts invisible. The same Image object reaches
            // both the manager and the bed controller.
            endOfDay.color = new Color(0f, 0f, 0f, 0f);
            Host.Set(home, "endOfDayImage", endOfDay);

            foreach (var (segment, x, y) in Highlights)
            {
                // The hover spot takes the segment's name, for example Cauldron, and its
                // highlighted sprite takes that name followed by Highlighted.
                Highlight highlight = Hoverable(segment.ToString(), x, y, 200f).AddComponent<Highlight>();
                Host.Set(highlight, "highlightedSprite", GameData.BlankSprite(segment + "Highlighted"));
                Canvas screen = UI.Canvas(segment + "Screen");
                // The field name is the segment name with its first letter lowered, followed by
                // Screen: WeaponsRack gives weaponsRackScreen and Door gives doorScreen. A renamed
                // enum member therefore needs a matching field.
                Host.Set(home, char.ToLower(segment.ToString()[0]) + segment.ToString().Substring(1) + "Screen", screen);
                // The back button is a child of the screen canvas, so each screen carries its own.
                BackButtonHighlight back = Hoverable(segment + "Back", 60f, 1020f, 100f, screen.transform).AddComponent<BackButtonHighlight>();
                Host.Set(back, "highlightedSprite", GameData.BlankSprite("BackHighlighted"));
                // Segments are distinct values, so at most one of these builders runs per entry,
                // and every segment in Highlights has one.
                if (segment == Segments.Cauldron) Cauldron(screen.transform);
                if (segment == Segments.WeaponsRack) WeaponsRack(screen.transform);
                if (segment == Segments.Blackboard) Blackboard(screen.transform);
                if (segment == Segments.Door) Door(screen.transform);
                if (segment == Segments.Bed) Bed(screen.transform, endOfDay);
                if (segment == Segments.Chest) Chest(screen.transform);
            }

            // No goHome is passed, so the menu's Home button calls PauseMenu.OnHomeSegmentButton,
            // and the manager itself goes in as homeSegmentManager. The Canvas is added to the
            // returned root object.
            Host.Set(home, "pauseMenu", MainLevelScene.PauseMenu(null, home).AddComponent<Canvas>());

            GameObject hud = Host.Make("Hud", null, typeof(Canvas));
            // The money, timer and save controllers sit on one HUD object, each with its own text
            // or buttons beneath it.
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
            // The name is also passed as the image argument. The collider's square matches the
            // given size, so 200 makes a 200 × 200 hit area centred on (x, y).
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
                // Object names count from 1 while _index counts from 0, so Order1 has index 0.
                SubmissionUI order = Host.Make($"Order{i + 1}", screen).AddComponent<SubmissionUI>();
                Host.Set(order, "_index", i);
                Host.Set(order, "_potionNameText", UI.Text($"Order{i + 1}Name", order.transform));
                Host.Set(order, "_potionImage", UI.Image($"Order{i + 1}Image", order.transform, null));
                Host.Set(order, "_submitButton", UI.Button($"Order{i + 1}SubmitButton", order.transform));
                // Index 0 goes to _submission1 and index 1 to _submission2; any further pass would
                // also land in _submission2.
                Host.Set(board, i == 0 ? "_submission1" : "_submission2", order);
            }
        }

        /// <summary>Ingredient shelves, the cauldron with its drop area and slots, the brew button, the
        /// potion rack that shows the brewed potion, the description panel and the recipe book.</summary>
        private static void Cauldron(Transform screen)
        {
            // Each shelf takes the combined type, so BlueShelf gets Ingredient | Blue and, since
            // Shelf matches exactly, only Bluebell.
            foreach (ItemDataType colour in new[] { ItemDataType.Blue, ItemDataType.Red, ItemDataType.Yellow, ItemDataType.Green })
                Shelf<CraftingInventory>(colour + "Shelf", screen, Segments.Cauldron, ItemDataType.Ingredient | colour);
            // The special shelf uses Ingredient | Special, which both Dragon Scale and Phoenix
            // Feather carry, and marks its slots as special.
            Shelf<SpecialCraftingInventory>("SpecialShelf", screen, Segments.Cauldron, ItemDataType.Ingredient | ItemDataType.Special, true);

            Cauldron cauldron = Host.Make("CauldronPot", screen, typeof(UnityEngine.UI.Image), typeof(DropArea)).AddComponent<Cauldron>();
            // Three ordinary slots, PotSlot1 to PotSlot3, plus the one slot flagged special below.
            for (int i = 1; i <= 3; i++) Host.Make($"PotSlot{i}", cauldron.transform, typeof(UnityEngine.UI.Image), typeof(Slot));
            Host.Set(Host.Make("PotSpecialSlot", cauldron.transform, typeof(UnityEngine.UI.Image), typeof(Slot)).GetComponent<Slot>(), "_isSpecial", true);
            // The cauldron and the recipe book below both read the one Recipes asset.
            Host.Set(cauldron, "_recipeList", GameData.Current.Recipes);
            // The button calls CreatePotion, starts hidden, and the cauldron keeps a reference to
            // it.
            GameObject brew = UI.Button("BrewButton", screen, cauldron.CreatePotion).gameObject;
            brew.SetActive(false);
            Host.Set(cauldron, "_brewButton", brew);

            // A potion without a top-most transform takes its sixth ancestor in DraggableItem.Start,
            // so the rack's display slot sits that deep.
            GameObject rack = Hoverable("PotionRack", 1800f, 950f, 100f, screen);
            Host.Set(rack.AddComponent<PotionRackHighlight>(), "highlightedSprite", GameData.BlankSprite("PotionRackHighlighted"));
            Host.Set(rack.GetComponent<PotionRackHighlight>(), "_cauldron", cauldron);
            Transform hook = rack.transform;
            // Counting up from a potion in DisplaySlot gives DisplaySlot, RackHook, RackShelf,
            // RackBoard, PotionRack, and then the cauldron screen as the sixth ancestor. Adding or
            // removing a level here changes which object that is.
            foreach (string part in new[] { "RackBoard", "RackShelf", "RackHook" }) hook = Host.Make(part, hook).transform;
            DestructiveSlot display = Host.Make("DisplaySlot", hook, typeof(DestructiveSlot)).GetComponent<DestructiveSlot>();
            // The inner call sets the one-second fade and returns the slot, which then becomes the
            // cauldron's _displaySlot.
            Host.Set(cauldron, "_displaySlot", Host.Set(display, "_fadeDuration", 1f));

            // A single panel on the cauldron screen, holding an image, a name text and a
            // description text.
            DescriptionSetter description = Host.Make("Description", screen).AddComponent<DescriptionSetter>();
            Host.Set(description, "_image", UI.Image("DescriptionImage", description.transform, null));
            Host.Set(description, "_itemName", UI.Text("DescriptionName", description.transform));
            Host.Set(description, "_description", UI.Text("DescriptionText", description.transform));

            GameObject book = Host.Make("RecipeBook", screen);
            BookManager pages = book.AddComponent<BookManager>();
            Host.Set(pages, "_recipeList", GameData.Current.Recipes);
            Host.Set(pages, "_potionImage", UI.Image("RecipePotionImage", book.transform, null));
            Host.Set(pages, "_potionName", UI.Text("RecipePotionName", book.transform));
            Host.Set(pages, "_recipeDescription", UI.Text("RecipeDescription", book.transform));
            // The tuple says which button turns back: PageLeft at x 1400 gets isButtonLeft true
            // and PageRight at 1600 gets false. Both report to the same BookManager.
            foreach (var (name, x, left) in new[] { ("PageLeft", 1400f, true), ("PageRight", 1600f, false) })
            {
                BookHighlights page = Hoverable(name, x, 100f, 100f, book.transform).AddComponent<BookHighlights>();
                Host.Set(page, "highlightedSprite", GameData.BlankSprite(name + "Highlighted"));
                Host.Set(page, "isButtonLeft", left);
                Host.Set(page, "bookManager", pages);
            }
            // The spot is given the whole book object rather than its BookManager.
            PotionHighlight spot = Hoverable("RecipeBookSpot", 1800f, 100f, 100f, screen).AddComponent<PotionHighlight>();
            Host.Set(spot, "highlightedSprite", GameData.BlankSprite("RecipeBookSpotHighlighted"));
            Host.Set(spot, "book", book);
        }

        /// <summary>The potion shelf, the belt's four numbered slots and the ready screen's choices.</summary>
        private static void WeaponsRack(Transform screen)
        {
            // The type is exactly Potion, which Fill gives to all six potions, so the shelf gets
            // one slot per potion.
            Shelf<CraftingInventory>("PotionShelf", screen, Segments.WeaponsRack, ItemDataType.Potion);
            ReadyScreen ready = screen.gameObject.AddComponent<ReadyScreen>();
            Host.Set(ready, "_playerStats", GameData.Current.PlayerStats);
            Host.Set(ready, "_weaponText", UI.Text("WeaponText", screen));
            Host.Set(ready, "_elementText", UI.Text("ElementText", screen));
            Host.Set(ready, "_ultimateText", UI.Text("UltimateText", screen));
            // Host.Set hands back the PotionBelt with its type intact, so the belt is created,
            // linked to the ready screen and kept in one step.
            PotionBelt belt = Host.Set(Host.Make("PotionBelt", screen).AddComponent<PotionBelt>(), "_readyScreen", ready);
            for (int i = 0; i < 4; i++)
                Host.Set(Host.Make($"BeltSlot{i + 1}", belt.transform, typeof(UnityEngine.UI.Image), typeof(NumberedSlot)).GetComponent<NumberedSlot>(), "_number", i);
            // Each tuple pairs a button name with a ReadyScreen setter and the string it passes.
            // The weapon buttons call SetWeapon, the element buttons SetElement and the ultimate
            // buttons SetUltimate.
            foreach (var (name, choose, value) in new (string, Action<string>, string)[]
            {
                ("MeleeButton", ready.SetWeapon, "meele"), ("RangedButton", ready.SetWeapon, "ranged"),
                ("FireElementButton", ready.SetElement, "fire"), ("WaterElementButton", ready.SetElement, "water"),
                ("FireUltimateButton", ready.SetUltimate, "fire"), ("WaterUltimateButton", ready.SetUltimate, "water"),
            })
                UI.Button(name, screen, () => choose(value));
        }

        /// <summary>A shelf of the given item type with one slot per item, each showing its count.</summary>
        private static void Shelf<T>(string name, Transform screen, Segments segment, ItemDataType type, bool special = false) where T : CraftingInventory
        {
            // The shelf records its segment, its exact item type and the screen it sits on.
            T shelf = Host.Make(name, screen).AddComponent<T>();
            Host.Set(shelf, "_containingSegment", segment);
            Host.Set(shelf, "_itemDataType", type);
            Host.Set(shelf, "_parentSegment", screen);
            // The match is exact equality on the full type, so an item is shelved only when its
            // flags equal the shelf's value, with nothing extra or missing. Slots follow the order
            // of Items, and a type that no item has leaves the shelf empty.
            foreach (SO_ItemData item in GameData.Current.Items.Where(i => i.ItemType == type))
            {
                CraftingInventorySlot slot = Host.Make(CraftingPrefabs.Key(item) + "Slot", shelf.transform).AddComponent<CraftingInventorySlot>();
                Host.Set(slot, "_isSpecial", special);
                Host.Set(slot, "_quantity", UI.Text(CraftingPrefabs.Key(item) + "Count", slot.transform));
            }
        }

        private static void Door(Transform screen)
        {
            // Host.Set returns the TEMPSceneManager, so the scene name is set before the Go button
            // is wired to ChangeScene.
            TEMPSceneManager scenes = Host.Set(screen.gameObject.AddComponent<TEMPSceneManager>(), "_sceneName", "MainLevel");
            UI.Button("GoButton", screen, scenes.ChangeScene);
        }

        private static void Bed(Transform screen, UnityEngine.UI.Image endOfDay)
        {
            // The controller sits on the bed screen itself. Its confirmation canvas is nested
            // inside that screen and holds the Yes and No buttons.
            BedSegmentButtonController bed = screen.gameObject.AddComponent<BedSegmentButtonController>();
            Host.Set(bed, "_endOfDayImage", endOfDay);
            Host.Set(bed, "_sleepButton", UI.Button("SleepButton", screen));
            Canvas confirm = UI.Canvas("SleepConfirmation", screen);
            Host.Set(bed, "_conformationWindow", confirm);
            Host.Set(bed, "_yesButton", UI.Button("YesSleepButton", confirm.transform));
            Host.Set(bed, "_noButton", UI.Button("NoSleepButton", confirm.transform));
            // Both dialogue lists come from GameData.Current, the same assets built at start.
            Host.Set(bed, "_successDialogues", GameData.Current.SuccessDialogues);
            Host.Set(bed, "_failureDialogues", GameData.Current.FailureDialogues);
        }

        private static void Chest(Transform screen)
        {
            // Two grid containers and a slot template. The lambda builds an InventorySlot object
            // with quantity and quality labels and an icon, and Engine.Asset receives that
            // builder.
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
