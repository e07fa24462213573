/*
 * Runs Controller without the engine. The constructor resets the shared static Input state, builds
 * the named text objects and a Stick holding two labelled buttons, then adds Controller and
 * invokes its private Start by reflection. Each call to Frame turns one line of words into Input
 * and Time values, invokes Update and then OnGUI, and returns Screen's text. Screen reads back the
 * three texts, the first six children of the controller, the stick's place and its labels. Main
 * prints the screen once after Start, then once for each input line until input ends.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part for Controller: builds the objects it looks up, calls Start, then runs one
/// frame for each line of input and shows the screen after it.
/// </summary>
public class Scene {

    /// <summary>
    /// Looked up again by name in Screen, whose first three lines follow this order.
    /// </summary>
    static readonly string[] texts = { "DeviceText", "AxisText", "ButtonText" };
    /// <summary>
    /// Screen shows child i of the controller's transform under pictures[i], so Start must leave at
    /// least six children there.
    /// </summary>
    static readonly string[] pictures = { "A", "B", "X", "Y", "B1", "B2" };
    /// <summary>
    /// Each name becomes a child of Stick with a Button, an Image and a child "Text"; Screen pairs
    /// labels[i] with the i-th Button found under Stick.
    /// </summary>
    static readonly string[] labels = { "X label", "Y label" };

    readonly Controller controller;

    /// <summary>
    /// Input is static and outlives a Scene, so a second Scene, as in each test, would otherwise
    /// inherit the last one's axes and pads.
    /// </summary>
    public Scene() {
        Input.pressed.Clear();
        Input.released.Clear();
        Input.axes.Clear();
        Input.joystickNames = new string[0];
        // With the stub's Find, which returns the newest object of a name, these objects shadow
        // any left by an earlier Scene.
        foreach (string name in texts) {
            new GameObject(name).AddComponent<Text>();
        }
        GameObject stick = new GameObject("Stick");
        foreach (string name in labels) {
            GameObject label = new GameObject(name);
            label.AddComponent<Button>();
            label.AddComponent<Image>();
            label.transform.SetParent(stick.transform);
            new GameObject("Text").AddComponent<Text>().transform.SetParent(label.transform);
        }
        // Controller is added after everything else so that Start, called next, can already find
        // those objects.
        controller = new GameObject("Controller").AddComponent<Controller>();
        Call("Start");
    }

    // Unity calls the script's private methods by name.
    void Call(string method) {
        // If Controller has no private instance method of that name, GetMethod gives null and
        // Invoke throws.
        typeof(Controller).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(controller, null);
    }

    // The words of a line: +KEY presses and -KEY releases a key, AxisN=V sets an axis until set again,
    // dt=S makes the frame last S seconds, and pads= takes the rest of the line as the controllers' names.
    public string Frame(string line) {
        // Key presses and releases last one frame and every frame defaults to 0.1 s, while axes
        // keep their values across frames.
        Input.pressed.Clear();
        Input.released.Clear();
        Time.deltaTime = 0.1f;
        // Everything after the first "pads=", spaces included, is names, so "pads=Pad One," gives
        // "Pad One" and an empty name.
        int pads = line.IndexOf("pads=");
        if (pads >= 0) {
            string names = line.Substring(pads + 5);
            // "pads=" with nothing after it means no controllers, not one empty name.
            Input.joystickNames = names.Length == 0 ? new string[0] : names.Split(',');
            line = line.Substring(0, pads);
        }
        foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
            string[] parts = word.Split('=');
            float value = 0;
            // A value counts only with exactly one '=' and is read in the invariant culture, so
            // "Axis1=0.5" parses anywhere.
            bool number = parts.Length == 2 && float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value);
            // Key words are tried first: "+Space" adds Space to pressed, and "-Return" adds Return
            // to released.
            if ((word[0] == '+' || word[0] == '-') && Enum.IsDefined(typeof(KeyCode), word.Substring(1))) {
                (word[0] == '+' ? Input.pressed : Input.released).Add(Enum.Parse<KeyCode>(word.Substring(1)));
            } else if (number && parts[0].StartsWith("Axis") && int.TryParse(parts[0].Substring(4), out _)) {
                // "Axis16=0.03" stores 0.03 under "Axis16"; the suffix only has to parse as an
                // int.
                Input.axes[parts[0]] = value;
            } else if (number && parts[0] == "dt") {
                Time.deltaTime = value;
            } else {
                // An unknown word is reported and skipped; the rest of the line and the frame
                // still run.
                Console.Error.WriteLine("Unknown word: " + word);
            }
        }
        Call("Update");
        Call("OnGUI");
        return Screen();
    }

    public string Screen() {
        StringBuilder screen = new StringBuilder();
        foreach (string name in texts) {
            // Line breaks become " | ", so the text "a\nb\n" shows as "a | b | ".
            screen.AppendLine(name + ": " + GameObject.Find(name).GetComponent<Text>().text.Replace("\n", " | "));
        }
        for (int i = 0; i < pictures.Length; i++) {
            Image image = controller.transform.GetChild(i).GetComponent<Image>();
            // Shows the sprite's name, the x scale and the local position, the values the tests
            // compare.
            screen.AppendLine(pictures[i] + ": " + image.sprite.name + " scale " + image.transform.localScale.x + " at " + Place(image.transform));
        }
        GameObject stick = GameObject.Find("Stick");
        screen.AppendLine("Stick at " + Place(stick.transform));
        // Inactive labels are included so indices still match labels; the search visits Stick,
        // then its children in order.
        Button[] buttons = stick.GetComponentsInChildren<Button>(true);
        for (int i = 0; i < labels.Length; i++) {
            Color color = buttons[i].GetComponent<Image>().color;
            // Colours match only when exactly equal to the stub's green or yellow; anything else
            // is uncoloured.
            string shade = color.Equals(Color.green) ? "green" : color.Equals(Color.yellow) ? "yellow" : "uncoloured";
            // An inactive label shows as "hidden" instead of its text and shade.
            screen.AppendLine(labels[i] + ": " + (buttons[i].gameObject.activeSelf ? buttons[i].GetComponentInChildren<Text>().text + " " + shade : "hidden"));
        }
        return screen.ToString();
    }

    static string Place(Transform transform) {
        return "(" + transform.localPosition.x + "," + transform.localPosition.y + ")";
    }
}

public static class Program {

    public static void Main() {
        Scene scene = new Scene();
        // The screen as Start left it, before any input.
        Console.WriteLine(scene.Screen());
        string line;
        // ReadLine gives null at end of input, which ends the program.
        while ((line = Console.ReadLine()) != null) {
            Console.WriteLine(scene.Frame(line));
        }
    }
}
