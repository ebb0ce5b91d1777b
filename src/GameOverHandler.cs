/*
 * Shows the game-over screen: it instantiates the GameOver Resources prefab under this singleton,
 * sets its death message, starts the prefab's fade coroutine on this object and destroys any
 * CanvasManager component it finds.
 */
using VALLATRO;
using TMPro;
using UnityEngine;

public class GameOverHandler : Singleton<GameOverHandler>
{
    
    public void GameOver(string deathMessage)
    {
        var gui = Instantiate(Resources.Load("GameOver") as GameObject, this.transform);
        var gameOverUI = gui.GetComponent<GameOverUI>();
        gameOverUI.DeathMessageText.text = deathMessage;
        StartCoroutine(gameOverUI.GameOverFade());
        var canvasManager = Object.FindObjectOfType<CanvasManager>();
        if (canvasManager != null)
        {
            Destroy(canvasManager);
        }
    }
}
