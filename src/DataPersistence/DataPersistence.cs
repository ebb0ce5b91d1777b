/*
 * Saves and restores game progress as pretty-printed JSON in Unity's persistent data folder.
 * SaveGame gathers money, the day counter, dialogue progress and each inventory item's quantity
 * from the manager singletons into a GameData snapshot and writes it. LoadGame reads the file
 * back, pushes the values into the same managers and then raises Loaded. A single backup copy can
 * be made and restored, and ResetGame wipes both files and reloads defaults. Failures in file
 * access are logged, not thrown, so callers get no error back.
 */
using VALLATRO.Dialogue;
using VALLATRO.Money;
using VALLATRO.TimeSystem;
using System;
using System.IO;
using UnityEngine;

namespace VALLATRO.DataPersistence
{
    public static class DataPersistence
    {
        #region Constants
        private const bool EnableEncryption = false;
        private const string EncryptionCodeWord = "Bird";
        private const string SaveFileName = "data.fmls";
        private const string BackupFileName = "data.fmls.bak";
        #endregion


        #region Public Fields
        /// <summary>
        /// Raised at the end of LoadGame, after every manager and item holds the restored values,
        /// so listeners can refresh from them; RestoreBackup and ResetGame raise it too because
        /// they go through LoadGame.
        /// </summary>
        public static event Action Loaded;
        #endregion

        #region Public Methods
        public static void SaveGame()
        {
            GameData gameData = new GameData();
            gameData.money = MoneyManager.Instance.Money;
            gameData.dayCounter = TimeManager.Instance.DayCounter;
            gameData.currentDialogueIndices = DialogueManager.Instance.CurrentDialogueIndices;

            // Each inventory item's quantity is stored under its ID, and LoadGame matches items
            // back by that same ID.
            foreach (SO_ItemData item in InventoryMain.Instance.Inventory)
            {
                gameData.itemQuantitys.Add(item.ID, item.ItemQuantity);
            }

            SaveToFile(gameData, SaveFileName);
        }

        public static void LoadGame()
        {
            GameData gameData = LoadFromFile(SaveFileName);

            MoneyManager.Instance.Money = gameData.money;
            TimeManager.Instance.DayCounter = gameData.dayCounter;
            DialogueManager.Instance.CurrentDialogueIndices = gameData.currentDialogueIndices;

            // Only items whose ID appears in the save are updated; items missing from the save
            // keep their current quantity.
            foreach (SO_ItemData item in InventoryMain.Instance.Inventory)
            {
                if (gameData.itemQuantitys.ContainsKey(item.ID))
                {
                    item.ItemQuantity = gameData.itemQuantitys[item.ID];
                }
            }

            Loaded?.Invoke();
        }


        public static void CreateBackup()
        {
            string sourcePath = Path.Combine(Application.persistentDataPath, SaveFileName);
            string destPath = Path.Combine(Application.persistentDataPath, BackupFileName);

            try
            {
                // Overwrites any older backup; if the save file does not exist, Copy throws, which
                // is logged and leaves no backup.
                File.Copy(sourcePath, destPath, true);
            }
            catch (Exception e)
            {
                DebugLogger.Log("Error occured when trying to create backup: \n" + e);
            }
        }

        public static void RestoreBackup()
        {
            string savePath = Path.Combine(Application.persistentDataPath, SaveFileName);
            string backupPath = Path.Combine(Application.persistentDataPath, BackupFileName);

            try
            {
                // The reload runs only if the copy succeeded, so a failed restore leaves the
                // managers untouched.
                File.Copy(backupPath, savePath, true);
                LoadGame();
            }
            catch (Exception e)
            {
                DebugLogger.Log("Error occured when trying to restore the backup: \n" + e);
            }
        }

        #endregion

        #region Private Methods
        private static void SaveToFile(GameData data, string fileName)
        {
            string filePath = Path.Combine(Application.persistentDataPath, fileName);

            try
            {
                // Creates the folder if needed; FileMode.Create below truncates an existing file,
                // so each save fully replaces the previous one.
                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                string dataToStore = JsonUtility.ToJson(data, true);

                using (FileStream stream = new FileStream(filePath, FileMode.Create))
                {
                    using (StreamWriter writer = new StreamWriter(stream))
                    {
                        writer.Write(dataToStore);
                    }
                }
            }
            catch (Exception e)
            {
                DebugLogger.Log("Error occured when trying to save data to file: " + filePath + "\n" + e);
            }
        }

        private static GameData LoadFromFile(string fileName)
        {
            string filePath = Path.Combine(Application.persistentDataPath, fileName);
            GameData loadedData = new GameData();

            if (File.Exists(filePath))
            {
                try
                {
                    string dataToLoad = "";
                    using (FileStream stream = new FileStream(filePath, FileMode.Open))
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            dataToLoad = reader.ReadToEnd();
                        }
                    }

                    // If reading or parsing throws, the default GameData created above, with zeros
                    // and empty dictionaries, is returned instead.
                    loadedData = JsonUtility.FromJson<GameData>(dataToLoad);
                }
                catch (Exception e)
                {
                    DebugLogger.Log("Error occured when trying to load file at path: " + filePath + "\n" + e);
                }
            }

            else
            {
                // With no save file yet, the current state is written as a first save, while the
                // caller still receives the default GameData created above.
                SaveGame();
            }

            return loadedData;
        }

        /// <summary>
        /// Deletes the save and the backup, writes a default GameData and loads it, so money and
        /// day become 0 and dialogue progress is emptied; item quantities stay as they are because
        /// the empty map matches no item ID.
        /// </summary>
        public static void ResetGame()
        {
            DeleteFile(SaveFileName);
            DeleteFile(BackupFileName);

            SaveToFile(new GameData(), SaveFileName);
            LoadGame();
        }

        private static void DeleteFile(string fileName)
        {
            string filePath = Path.Combine(Application.persistentDataPath, fileName);

            if (File.Exists(filePath))
            {
                try
                {
                    File.Delete(filePath);
                }
                catch (Exception e)
                {
                    DebugLogger.Log("Error occured when trying to delete the file at path: " + filePath + "\n" + e);
                }
            }
        }

        private static string EncryptDecrypt(string data)
        {
            string modifiedData = "";
            for (int i = 0; i < data.Length; i++)
            {
                modifiedData += (char)(data[i] ^ EncryptionCodeWord[i % EncryptionCodeWord.Length]);
            }
            return modifiedData;
        }
        #endregion

        /// <summary>
        /// Snapshot of saved state whose public fields JsonUtility serializes; the constructor
        /// fills every field, so a fresh instance is a valid empty save.
        /// </summary>
        private class GameData
        {
            public int money;
            public int dayCounter;
            public SerializableDictionary<string, int> currentDialogueIndices;
            public SerializableDictionary<int, int> itemQuantitys;

            public GameData()
            {
                this.money = 0;
                this.dayCounter = 0;
                this.currentDialogueIndices = new SerializableDictionary<string, int>();
                this.itemQuantitys = new SerializableDictionary<int, int>();
            }
        }
    }
}
