/*
 * Puts the cross-scene managers into whichever scene is being built. These are an inventory that
 * receives GameData.Current.Items, the time, money, dialogue, submission, tutorial, game-over and
 * hotbar managers, and a sound manager. The sound manager's music source is the AudioSource on its
 * own object, and it gets intro, dungeon and boss clips.
 */
using UnityEngine;
using VALLATRO;
using VALLATRO.Dialogue;
using VALLATRO.Money;
using VALLATRO.Potion;
using VALLATRO.TimeSystem;

namespace Example
{
    /// <summary>
    /// The persistent managers that the home and dungeon scenes both carry; a second copy destroys
    /// itself in Singleton.Awake, so the one made first survives scene loads.
    /// </summary>
    public static class Managers
    {
        public static void Build()
        {
            GameObject managers = Host.Make("Managers");
            // Reads GameData.Current, so GameData.Create must run before any scene build.
            Host.Set(managers.AddComponent<InventoryMain>(), "_inventory", GameData.Current.Items);
            Host.Make("TimeManager", null, typeof(TimeManager));
            Host.Make("MoneyManager", null, typeof(MoneyManager));
            Host.Make("DialogueManager", null, typeof(DialogueManager));
            Host.Make("PotionSubmissionManager", null, typeof(PotionSubmissionManager));
            Host.Make("TutorialManager", null, typeof(TutorialManager));
            Host.Make("GameOverHandler", null, typeof(GameOverHandler));
            Host.Make("InventoryHotbar", null, typeof(InventoryHotbar));

            GameObject sound = Host.Make("SoundManager", null, typeof(AudioSource));
            SoundManager soundManager = sound.AddComponent<SoundManager>();
            // Apart from the inventory, this music source and the three clips below are the only
            // fields set; the other managers are added bare.
            Host.Set(soundManager, "_musicSource", sound.GetComponent<AudioSource>());
            Host.Set(soundManager, "_dungeonMusicIntro", new AudioClip("DungeonIntro", 8f));
            Host.Set(soundManager, "_dungeonMusic", new AudioClip("DungeonTheme", 60f));
            Host.Set(soundManager, "_bossTheme", new AudioClip("BossTheme", 60f));
        }
    }
}
