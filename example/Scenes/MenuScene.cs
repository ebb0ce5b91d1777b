/*
 * Builds the main menu in code. It first runs Managers.Build, then makes a parentless logo and a
 * MainMenu canvas whose ButtonController receives four menu buttons and two confirmation canvases,
 * each with a yes and a no button. Last comes a CreditScreen canvas, which is given the menu root
 * and the same logo. The controller's _creditsScreen is filled only at the end, because the
 * credits object does not exist before that point.
 */
using UnityEngine;
using VALLATRO;

namespace Example
{
    /// <summary>The scene "Menu", built in code as the Unity scene sets it.</summary>
    public static class MenuScene
    {
        public static void Build()
        {
            Managers.Build();
            // The logo is a root object outside both canvases, so the controller and the credit
            // screen can share one instance.
            GameObject logo = UI.Image("Logo", null, "Logo").gameObject;

            GameObject menu = Host.Make("MainMenu", null, typeof(Canvas));
            ButtonController controller = menu.AddComponent<ButtonController>();
            Host.Set(controller, "_logo", logo);
            Host.Set(controller, "_startButton", UI.Button("StartButton", menu.transform));
            Host.Set(controller, "_creditsButton", UI.Button("CreditsButton", menu.transform));
            Host.Set(controller, "_resetButton", UI.Button("ResetButton", menu.transform));
            Host.Set(controller, "_exitButton", UI.Button("ExitButton", menu.transform));
            // Both confirmation canvases are separate roots, not children of MainMenu, and only
            // their yes and no buttons are parented to them.
            Canvas tutorial = UI.Canvas("TutorialConfirmation");
            Host.Set(controller, "_tutorialConformationWindow", tutorial);
            Host.Set(controller, "_yesTutorialButton", UI.Button("YesTutorialButton", tutorial.transform));
            Host.Set(controller, "_noTutorialButton", UI.Button("NoTutorialButton", tutorial.transform));
            Canvas reset = UI.Canvas("ResetConfirmation");
            Host.Set(controller, "_resetConformationWindow", reset);
            Host.Set(controller, "_yesResetButton", UI.Button("YesResetButton", reset.transform));
            Host.Set(controller, "_noResetButton", UI.Button("NoResetButton", reset.transform));

            GameObject credits = Host.Make("CreditScreen", null, typeof(Canvas));
            CreditScreen creditScreen = credits.AddComponent<CreditScreen>();
            Host.Set(creditScreen, "_mainMenuScreen", menu);
            Host.Set(creditScreen, "_logo", logo);
            // This is the only button given a listener in code; the menu and confirmation buttons
            // are made with none.
            Host.Set(creditScreen, "_backButton", UI.Button("CreditsBackButton", credits.transform, creditScreen.OnBackButton));
            Host.Set(controller, "_creditsScreen", credits);
        }
    }
}
