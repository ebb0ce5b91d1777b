/*
 * Toggles a pause menu with Escape and pauses or resumes the TimeManager along with it. Time
 * restarts when the dungeon scene loads. Returning home first moves the hotbar potions back into
 * the main inventory.
 */
using VALLATRO.Potion;
using VALLATRO.Potion.Crafting;
using VALLATRO.TimeSystem;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace VALLATRO 
{
    public class CanvasManager : MonoBehaviour
    {
        [SerializeField] private GameObject pauseMenu;

        // Start is called before the first frame update
        private void Start()
        {
            // The handler sits on a static event, so OnDestroy removes it to keep a destroyed
            // manager from being called on later loads.
            SceneManager.sceneLoaded += OnSceneLoaded;

            pauseMenu.SetActive(false);
        }

        private void OnDestroy()
        {
            SceneManager.sceneLoaded -= OnSceneLoaded;
        }
        // Update is called once per frame
        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // activeInHierarchy also reads false when a parent is inactive, and in that case
                // Escape tries to open the menu.
                if (!pauseMenu.activeInHierarchy)
                {
                    pauseMenu.SetActive(true);
                    TimeManager.Instance.StopTime();
                }
                else
                { 
                    pauseMenu.SetActive(false);
                    TimeManager.Instance.StartTime();
                }
            }
        }

        public void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            if (scene.name == "PLAYTEST_WITH_DUNGEON") 
            {
                TimeManager.Instance.StartTime();
            }
        }

        public void ReturnToHomeSegment()
        {
            TimeManager.Instance.StopTime();
            // ClearSlot's return value is added to the main inventory, so each filled hotbar slot
            // ends empty with its potion moved. Empty slots are skipped.
            for(int i = 0; i < VALLATRO.Potion.InventoryHotbar.Instance.PotionDataSlots.Length; i++) 
            {
                if(VALLATRO.Potion.InventoryHotbar.Instance.PotionDataSlots[i] != null) 
                {   
                    InventoryMain.Instance.AddItem(VALLATRO.Potion.InventoryHotbar.Instance.ClearSlot(i));
                }
            }

            // Time stays stopped here, because OnSceneLoaded restarts it only for the dungeon
            // scene.
            SceneManager.LoadScene("HomeSegment");
        }
    }
}
