/*
 * Builds the Dialogue and GameOver prefab templates through Engine.Asset, along with the small UI
 * helpers that the scenes use as well. Each prefab is a Canvas root, and its UI script receives
 * its child image, texts and button by field name. Each helper makes one named child with the
 * components it needs and sets only what its arguments supply.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using VALLATRO;

namespace Example
{
    /// <summary>The Resources prefabs "Dialogue" and "GameOver".</summary>
    public static class Prefabs
    {
        public static GameObject Dialogue() => Engine.Asset(() =>
        {
            GameObject root = Host.Make("Dialogue", null, typeof(Canvas));
            DialogueUI ui = root.AddComponent<DialogueUI>();
            // Passing null leaves the speaker image without a sprite.
            Host.Set(ui, "_characterImage", UI.Image("SpeakerImage", root.transform, null));
            Host.Set(ui, "_characterNameText", UI.Text("SpeakerName", root.transform));
            Host.Set(ui, "_dialogueText", UI.Text("DialogueText", root.transform));
            Host.Set(ui, "_dialogueButton", UI.Button("DialogueButton", root.transform));
            return root;
        });

        public static GameObject GameOver() => Engine.Asset(() =>
        {
            GameObject root = Host.Make("GameOver", null, typeof(Canvas));
            GameOverUI ui = root.AddComponent<GameOverUI>();
            Host.Set(ui, "_gameOverImage", UI.Image("GameOverImage", root.transform, "GameOverBackground"));
            Host.Set(ui, "_deathMessageText", UI.Text("DeathMessage", root.transform));
            Host.Set(ui, "_gameOverText", UI.Text("GameOverText", root.transform, "Game Over"));
            // The GameOver screen gets a fade-in rate of 2, a background sprite and a text that
            // reads "Game Over".
            Host.Set(ui, "_fadeInRate", 2f);
            return root;
        });
    }

    /// <summary>The UI parts the scenes and prefabs are made of.</summary>
    public static class UI
    {
        public static Canvas Canvas(string name, Transform parent = null) => Host.Make(name, parent, typeof(Canvas)).GetComponent<Canvas>();

        public static Image Image(string name, Transform parent, string sprite)
        {
            Image image = Host.Make(name, parent, typeof(Image)).GetComponent<Image>();
            // The sprite is looked up only for a non-null name; null leaves the Image's default
            // sprite.
            if (sprite != null) image.sprite = GameData.BlankSprite(sprite);
            return image;
        }

        public static TextMeshProUGUI Text(string name, Transform parent, string text = "")
        {
            TextMeshProUGUI label = Host.Make(name, parent, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
            // The text defaults to the empty string, so a label made without text shows nothing.
            label.text = text;
            return label;
        }

        /// <summary>A button; onClick is a listener the inspector wires.</summary>
        public static Button Button(string name, Transform parent, UnityAction onClick = null)
        {
            // The Image is added together with the Button to give it a graphic, and the listener
            // is attached only when one is passed.
            Button button = Host.Make(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
            if (onClick != null) button.onClick.AddListener(onClick);
            return button;
        }
    }
}
