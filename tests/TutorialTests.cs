/*
 * Plays through the tutorial scene from start to end. Each dialogue pauses time until its button
 * is pressed. Walking forward triggers a second dialogue and then two enemies. Killing them brings
 * a closing line, and dismissing that loads home.
 */
using Example;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using VALLATRO.Enemy;
using Xunit;

namespace Game.Tests
{
    /// <summary>J25: the tutorial room in "CutsceneScene".</summary>
    public class TutorialTests : WorldTest
    {
        [Fact]
        public void TheTutorialTalksSpawnsTheFightTalksAgainAndLeavesForHome()
        {
            Start("CutsceneScene");
            Play("wait 0.5");
            Assert.Contains("Step forward", Find<TextMeshProUGUI>("DialogueText").text);
            // A time scale of 0 shows the dialogue has paused the game, and its button restores it
            // to 1.
            Assert.Equal(0f, Time.timeScale);
            Play("button DialogueButton", "wait 0.2");
            Assert.Equal(1f, Time.timeScale);

            // Move is held at a diagonal of length about 1 to walk the player into the next
            // trigger.
            Play("press Move -0.7071 0.7071", "wait 0.5");
            Assert.Contains("Fresh tracks", Find<TextMeshProUGUI>("DialogueText").text);
            Assert.Equal(0f, Time.timeScale);
            Play("button DialogueButton", "wait 1", "release Move", "wait 3");
            Assert.Equal(1f, Time.timeScale);
            // Once used, the trigger is inactive, and no dialogue text exists while the enemies
            // are alive.
            Assert.False(Host.Find("DialogueTrigger").activeSelf);
            EnemyBase[] enemies = Object.FindObjectsOfType<EnemyBase>();
            Assert.Equal(2, enemies.Length);
            Assert.Null(Host.Find("DialogueText"));
            // Overwhelming damage kills both enemies at once, so the test does not depend on
            // combat.
            foreach (EnemyBase enemy in enemies) enemy.ApplyDamage(1000f);
            Play("wait 0.5");
            Assert.Contains("Well fought", Find<TextMeshProUGUI>("DialogueText").text);

            Play("button DialogueButton", "wait 0.1");
            Assert.Equal("HomeSegment", SceneManager.GetActiveScene().name);
        }
    }
}
