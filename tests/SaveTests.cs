using System.IO;
using Example;
using VALLATRO;
using VALLATRO.Dialogue;
using VALLATRO.Money;
using VALLATRO.TimeSystem;
using Xunit;
using Persistence = VALLATRO.DataPersistence.DataPersistence;

namespace Game.Tests
{
    /// <summary>J2: the save file keeps money, day count, dialogue progress and item quantities.</summary>
    public class SaveTests : WorldTest
    {
        [Fact]
        public void SaveWritesTheFileAndLoadReadsItBackAndResetGivesDefaults()
        {
            Start("MainLevel");
            Play("wait 0.1");
            SO_ItemData item = GameData.Current.Items[0];
            MoneyManager.Instance.Money = 42;
            TimeManager.Instance.DayCounter = 3;
            DialogueManager.Instance.CurrentDialogueIndices = new SerializableDictionary<string, int> { ["bed"] = 2 };
            item.ItemQuantity = 7;
            Persistence.SaveGame();
            Assert.Contains("\"money\": 42", File.ReadAllText(Path.Combine(DataDir, "data.fmls")));

            MoneyManager.Instance.Money = 0;
            TimeManager.Instance.DayCounter = 0;
            DialogueManager.Instance.CurrentDialogueIndices = new SerializableDictionary<string, int>();
            item.ItemQuantity = 0;
            Persistence.LoadGame();
            Assert.Equal(42, MoneyManager.Instance.Money);
            Assert.Equal(3, TimeManager.Instance.DayCounter);
            Assert.Equal(2, DialogueManager.Instance.CurrentDialogueIndices["bed"]);
            Assert.Equal(7, item.ItemQuantity);

            Persistence.ResetGame();
            Assert.Equal(0, MoneyManager.Instance.Money);
            Assert.Equal(0, TimeManager.Instance.DayCounter);
            Assert.Empty(DialogueManager.Instance.CurrentDialogueIndices);
        }
    }
}
