/*
 * Drives the game from typed lines. It sets the display modes, registers the scene builders of
 * Scenes under build indexes 0 to 2 and runs one frame so the menu gets built and started. It then
 * hands each input line to Command until input ends or Application.quitting turns true. Each
 * command runs one or more PlayerLoop frames, passing in a key, a click or UI actions to run
 * inside the frame, while Find and Show read the current scene back out of PlayerLoop.Objects.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// The host's part that the engine plays: it registers the scenes, runs the frames, takes the
/// player's input as typed commands and prints the screen.
/// </summary>
public static class Program
{
    /// <summary>
    /// Seconds per frame for every command, so wait 1 runs 50 frames.
    /// </summary>
    const float Step = 0.02f;
    static readonly string[] AxisNames = { "Vertical", "Horizontal", "Mouse X", "Mouse Y" };

    public static void Main(string[] args)
    {
        // Makes float parsing and printing use a dot on any machine, so axis Mouse X 0.5 parses.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Screen.resolutions = new[] { (800, 600, 60), (1024, 768, 60), (1280, 720, 60), (1366, 768, 60), (1600, 900, 60), (1920, 1080, 60), (1920, 1080, 144), (2560, 1440, 60) }
            .Select(m => new Resolution { width = m.Item1, height = m.Item2, refreshRate = m.Item3 }).ToArray();
        // The display runs at 60 Hz, or at the rate that the first argument gives.
        int rate = args.Length > 0 ? int.Parse(args[0]) : 60;
        // First throws when no 1920-wide mode has the rate, so only 60 and 144 get past here.
        Screen.currentResolution = Screen.resolutions.First(r => r.width == 1920 && r.refreshRate == rate);
        Screen.SetResolution(1920, 1080, true);
        SceneManager.Register(0, Scenes.Menu);
        SceneManager.Register(1, Scenes.Level);
        SceneManager.Register(2, Scenes.Results);
        // LoadScene only records the index; the frame below builds the menu in its LoadPending
        // step and starts the menu's behaviours in its closing StartShown pass.
        SceneManager.LoadScene(0);
        PlayerLoop.Frame(Step);
        string line;
        while (!Application.quitting && (line = Console.ReadLine()) != null)
            Command(line.Trim());
        if (Application.quitting)
            Console.WriteLine("quit");
    }

    static void Command(string line)
    {
        string[] words = line.Split(' ', 2);
        string rest = words.Length > 1 ? words[1] : "";
        // The text after the last space is the number and the text before it is the name, so axis
        // Mouse X 5 gives Mouse X and 5; with no space, as in wait 2, name and number are both the
        // whole rest.
        int cut = rest.LastIndexOf(' ');
        string name = cut < 0 ? rest : rest.Substring(0, cut);
        string number = rest.Substring(cut + 1);
        bool isNumber = float.TryParse(number, out float value);
        if (words[0] == "key")
        {
            // TryParse also takes numeric text, so IsDefined turns away numbers that match no
            // KeyCode member.
            if (Enum.TryParse(rest, out KeyCode key) && Enum.IsDefined(key))
                PlayerLoop.Frame(Step, key);
            else
                Console.WriteLine("unknown key: " + rest);
        }
        else if (words[0] == "click" && rest == "")
            PlayerLoop.Frame(Step, click: true);
        else if (words[0] == "axis" && isNumber && AxisNames.Contains(name))
        {
            // The value stays in Axes for every later frame, scene loads included, until it is set
            // again.
            PlayerLoop.Axes[name] = value;
            PlayerLoop.Frame(Step);
        }
        else if (words[0] == "press")
        {
            // press takes the whole rest as the name; like slider and dropdown, its action runs as
            // the frame's events, after Start of newly shown behaviours and before Update.
            Button button = Find<Button>(rest);
            if (button != null)
                PlayerLoop.Frame(Step, events: button.onClick.Invoke);
        }
        else if (words[0] == "slider" && isNumber)
        {
            Slider slider = Find<Slider>(name);
            if (slider != null)
                PlayerLoop.Frame(Step, events: () => slider.value = value);
        }
        else if (words[0] == "dropdown" && int.TryParse(number, out int index))
        {
            TMP_Dropdown dropdown = Find<TMP_Dropdown>(name);
            if (dropdown != null)
                PlayerLoop.Frame(Step, events: () => dropdown.value = index);
        }
        else if (words[0] == "wait" && isNumber)
        {
            // Rounded and at least 1, so wait 0.5 runs 25 frames and wait 0 still runs one.
            for (int i = Math.Max(1, (int)Math.Round(value / Step)); i > 0; i--)
                PlayerLoop.Frame(Step);
        }
        else if (line == "show")
            Show();
        else
            Console.WriteLine("unknown command: " + line);
    }

    /// <summary>The control of that type on the object of that name that is active in the hierarchy.</summary>
    static T Find<T>(string name) where T : Component
    {
        // Objects of that name without a T are passed over, so a match is found even when a plain
        // object shares its name.
        T found = PlayerLoop.Objects.Where(o => o.name == name && o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
        if (found == null)
            Console.WriteLine("no " + typeof(T).Name + " named " + name + " is shown");
        return found;
    }

    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.buildIndex);
        Console.WriteLine("cursor " + Cursor.lockState + ", visible " + Cursor.visible);
        Console.WriteLine("timeScale " + Time.timeScale + ", volume " + AudioListener.volume);
        Console.WriteLine("screen " + Screen.width + "x" + Screen.height + ", fullscreen " + Screen.fullScreen);
        // Only the level builds a MovementSystem, so other scenes skip this line.
        MovementSystem player = PlayerLoop.Objects.Select(o => o.GetComponent<MovementSystem>()).FirstOrDefault(m => m != null);
        if (player != null)
            Console.WriteLine("player at " + player.transform.position + ", camera faces " + player.playerCamera.transform.forward + ", field of view " + player.playerCamera.fieldOfView);
        Show(null, "");
    }

    /// <summary>Prints the shown objects under parent, each before its children.</summary>
    static void Show(Transform parent, string indent)
    {
        // Objects come in creation order; a hidden object is left out with its whole subtree,
        // since the recursion never enters it.
        foreach (GameObject o in PlayerLoop.Objects.Where(o => o.transform.parent == parent && o.activeSelf))
        {
            string shown = indent + o.name;
            if (o.TryGetComponent(out TMP_Text text))
                shown += ": \"" + text.text + "\"";
            if (o.TryGetComponent(out Slider slider))
                shown += " [slider " + slider.value + "]";
            if (o.TryGetComponent(out TMP_Dropdown dropdown))
                shown += " [dropdown " + dropdown.caption + " of " + string.Join(", ", dropdown.options) + "]";
            if (o.TryGetComponent(out AudioSource audio) && audio.played != null)
                shown += " (played " + audio.played.name + ")";
            Console.WriteLine(shown);
            Show(o.transform, indent + "  ");
        }
    }
}
