// The host's part that the Unity engine plays: registers the scenes, loads "MainMenu" and turns the
// player's commands into input and frames.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using Object = UnityEngine.Object;

public static class Host
{
    const float Step = 0.02f;

    public static void Start()
    {
        Engine.Reset();
        Scenes.Register();
        Engine.LoadFirstScene("MainMenu");
        Engine.RunFrame();
    }

    /// <summary>Runs one command and the frames that follow it; false once the game should end.</summary>
    public static bool Run(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        string rest = line.Trim().Substring(words[0].Length).Trim();
        switch (words[0])
        {
            case "press":
                KeyCode[] keys = words.Skip(1).Select(Key).ToArray();
                foreach (KeyCode key in keys) Input.Press(key);
                Engine.RunFrame();
                foreach (KeyCode key in keys) Input.Release(key);
                break;
            case "hold" when words.Length == 3:
                KeyCode held = Key(words[1]);
                Input.Press(held);
                Frames(Seconds(words[2]));
                Input.Release(held);
                Engine.RunFrame();
                break;
            case "click":
                Click(rest);
                Engine.RunFrame();
                break;
            case "type":
                Type(rest);
                Engine.RunFrame();
                break;
            case "wait":
                Frames(Seconds(rest));
                break;
            case "look":
                Console.Write(Look());
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("commands: press KEY [KEY...], hold KEY SECONDS, click NAME, type TEXT, wait SECONDS, look, quit");
                break;
        }
        return !Engine.quitRequested;
    }

    static float Seconds(string text) => float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float s) ? s : 0;

    static void Frames(float seconds)
    {
        for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / Step)); i++) Engine.RunFrame();
    }

    static KeyCode Key(string name)
    {
        if (Enum.TryParse(name, true, out KeyCode key)) return key;
        Console.WriteLine("no key " + name + " (KeyCode names: Z, Escape, Return, RightArrow, F5, Alpha7...)");
        return KeyCode.None;
    }

    /// <summary>The active Button of that name, or else one whose label reads it.</summary>
    static void Click(string name)
    {
        Button[] buttons = Object.FindObjectsOfType<Button>();
        Button button = buttons.FirstOrDefault(b => b.name == name) ?? buttons.FirstOrDefault(b => Label(b) == name);
        if (button == null) { Console.WriteLine("no button " + name); return; }
        if (!button.enabled || !button.interactable) { Console.WriteLine("can't click " + name); return; }
        button.Select();
        button.onClick.Invoke();
    }

    static string Label(Button button) =>
        Object.FindObjectsOfType<Text>().FirstOrDefault(t => t.transform.parent == button.transform)?.text;

    /// <summary>Puts the text into the selected input field and ends the edit.</summary>
    static void Type(string text)
    {
        InputField field = EventSystem.current?.currentSelectedGameObject?.GetComponent<InputField>();
        if (field == null || !field.enabled) { Console.WriteLine("no input field is selected"); return; }
        field.text = text;
        field.onEndEdit.Invoke(text);
    }

    public static string Look()
    {
        var s = new StringBuilder("scene: " + SceneManager.GetActiveScene().name + "\n");
        GameObject player = GameObject.Find("Player");
        if (player != null) s.Append("player: " + player.transform.position + "\n");
        foreach (Component c in Object.FindObjectsOfType<Component>())
        {
            switch (c)
            {
                case Text t when t.enabled && t.canvasRenderer.GetAlpha() > 0 && t.text != "":
                    s.Append("  " + t.name + ": " + t.text.Trim() + "\n");
                    break;
                case TMP_Text t when t.enabled && t.text != "":
                    s.Append("  " + t.name + ": " + t.text + "\n");
                    break;
                case Slider slider:
                    s.Append("  " + slider.name + ": " + slider.value + "/" + slider.maxValue + "\n");
                    break;
                case Button b:
                    s.Append("  [" + b.name + "]" + (b.enabled && b.interactable ? "" : " (can't click)") + "\n");
                    break;
            }
        }
        return s.ToString();
    }
}
