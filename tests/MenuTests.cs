/*
 * Tests the main menu scene by pressing its buttons through scripted Play commands, then checking
 * canvases, button interactability, the active scene and singleton state. A fresh save asks about
 * the tutorial before loading anything, while a save past its first day goes straight home.
 * Credits, reset and exit are checked in one continuous run, where each step relies on the state
 * the previous one left.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VALLATRO;
using VALLATRO.Money;
using VALLATRO.TimeSystem;
using Xunit;

namespace Game.Tests
{
    /// <summary>J1: the main menu in "Menu".</summary>
    public class MenuTests : WorldTest
    {
        /// <summary>
        /// Each row pairs a tutorial answer with the scene it should load and the tutorial flag
        /// expected afterwards.
        /// </summary>
        [Theory]
        [InlineData("YesTutorialButton", "CutsceneScene", true)]
        [InlineData("NoTutorialButton", "HomeSegment", false)]
        public void StartOnAFreshSaveAsksAboutTheTutorialAndLoadsTheChosenScene(string answer, string scene, bool tutorial)
        {
            Start("Menu");
            // Pressing a hidden button returns this message instead of clicking, which proves the
            // dialog starts closed.
            Assert.Equal("YesTutorialButton is not shown", Play("button YesTutorialButton"));
            Assert.False(Find<Canvas>("TutorialConfirmation").enabled);

            Play("button StartButton");
            Assert.True(Find<Canvas>("TutorialConfirmation").enabled);
            // The start button stays disabled while the dialog is open, and the scene stays "Menu"
            // until an answer is given.
            Assert.False(Find<Button>("StartButton").interactable);
            Assert.Equal("Menu", SceneManager.GetActiveScene().name);

            // The short wait lets the scene load finish before the active scene is read.
            Play($"button {answer}", "wait 0.1");
            Assert.Equal(scene, SceneManager.GetActiveScene().name);
            Assert.Equal(tutorial, TutorialManager.Instance.IsTutorialEnabled);
        }

        [Fact]
        public void StartOnALaterDayLoadsHomeAtOnce()
        {
            Start("Menu");
            // Day 2 stands for a save past its start, so pressing start skips the tutorial
            // question.
            TimeManager.Instance.DayCounter = 2;

            Play("button StartButton", "wait 0.1");
            Assert.Equal("HomeSegment", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void CreditsSwapTheScreensResetAsksThenWipesTheSaveAndExitQuits()
        {
            Start("Menu");
            Play("wait 0.1", "button CreditsButton");
            Assert.True(Host("CreditScreen").activeInHierarchy);
            Assert.False(Host("MainMenu").activeInHierarchy);
            Assert.False(Host("Logo").activeInHierarchy);
            Play("button CreditsBackButton");
            Assert.False(Host("CreditScreen").activeInHierarchy);
            Assert.True(Host("MainMenu").activeInHierarchy && Host("Logo").activeInHierarchy);

            // Nonzero money and day values are saved first, so the reset has something to wipe and
            // the file check can see the change.
            MoneyManager.Instance.Money = 5;
            TimeManager.Instance.DayCounter = 3;
            VALLATRO.DataPersistence.DataPersistence.SaveGame();
            Assert.Equal("YesResetButton is not shown", Play("button YesResetButton"));
            Play("button ResetButton");
            Assert.True(Find<Canvas>("ResetConfirmation").enabled);
            Assert.False(Find<Button>("CreditsButton").interactable);
            // Declining closes the dialog, re-enables the other buttons and leaves the day
            // untouched at 3.
            Play("button NoResetButton");
            Assert.False(Find<Canvas>("ResetConfirmation").enabled);
            Assert.True(Find<Button>("CreditsButton").interactable);
            Assert.Equal(3, TimeManager.Instance.DayCounter);

            Play("button ResetButton", "button YesResetButton");
            Assert.False(Find<Canvas>("ResetConfirmation").enabled);
            Assert.True(Find<Button>("StartButton").interactable);
            Assert.Equal(0, MoneyManager.Instance.Money);
            Assert.Equal(0, TimeManager.Instance.DayCounter);
            // The save file on disk is checked as well as the in-memory managers.
            Assert.Contains("\"dayCounter\": 0", File.ReadAllText(Path.Combine(DataDir, "data.fmls")));

            Play("button ExitButton");
            // Exit is checked through the engine's quit flag.
            Assert.True(Engine.QuitRequested);
        }

        private static GameObject Host(string name) => Example.Host.Find(name);
    }
}
