/*
 * The host's commands: look, tap X Y, tap, click NAME, key escape, tilt X Y Z, wait SECONDS,
 * network on|off, quit. After each command it runs frames and returns what was logged, repeated
 * identical lines collapsed with a count.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Host
{
    /// <summary>Frames run after each command (0.6 s of game time).</summary>
    public const int FramesPerCommand = 30;

    readonly List<string> log = new List<string>();
    bool quit;

    public bool Ended
    {
        get { return quit || Engine.QuitRequested; }
    }

    /// <summary>A fresh engine with every scene registered, started in the named scene.</summary>
    public string Start(string scene)
    {
        Engine.Reset();
        Engine.Output = log.Add;
        Scenes.RegisterAll();
        Engine.Start(scene);
        Engine.Frames(FramesPerCommand - 1);
        return Flush();
    }

    public string Run(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return "";
        }
        try
        {
            switch (words[0])
            {
                case "look":
                    return Look();
                case "tap" when words.Length == 3:
                    Engine.PressMouse(Engine.CellToScreen(int.Parse(words[1]), int.Parse(words[2])));
                    break;
                case "tap" when words.Length == 1:
                    Engine.PressMouse(new Vector3(5, 5, 0));
                    break;
                case "click" when words.Length == 2:
                    if (!Click(words[1]))
                    {
                        return Flush();
                    }
                    break;
                case "key" when words.Length == 2 && words[1] == "escape":
                    Engine.PressKey(KeyCode.Escape);
                    break;
                case "tilt" when words.Length == 4:
                    Engine.Tilt(new Vector3(Number(words[1]), Number(words[2]), Number(words[3])));
                    Engine.Frame();
                    break;
                case "wait" when words.Length == 2:
                    Engine.Wait(Number(words[1]));
                    return Flush();
                case "network" when words.Length == 2 && (words[1] == "on" || words[1] == "off"):
                    Engine.SetNetwork(words[1] == "on");
                    Engine.Frame();
                    break;
                case "quit":
                    quit = true;
                    return "";
                default:
                    return "Unknown command: " + line.Trim() + "\n";
            }
        }
        catch (FormatException)
        {
            return "Unknown command: " + line.Trim() + "\n";
        }
        Engine.Frames(FramesPerCommand - 1);
        return Flush();
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>Taps a button or toggle by name; false (with a line of error) when there is none or it cannot be clicked.</summary>
    bool Click(string name)
    {
        GameObject go = Loop().FirstOrDefault(o => o.name == name && (o.GetComponent<Button>() != null || o.GetComponent<Toggle>() != null));
        if (go == null)
        {
            log.Add("No button named " + name);
            return false;
        }
        Button button = go.GetComponent<Button>();
        Toggle toggle = go.GetComponent<Toggle>();
        if (button != null ? !button.CanBeClicked() : !toggle.CanBeClicked())
        {
            log.Add("Button " + name + " cannot be clicked now");
            return false;
        }
        Engine.Frame(() =>
        {
            if (button != null)
            {
                button.Click();
            }
            else
            {
                toggle.Click();
            }
        });
        return true;
    }

    /// <summary>The live objects of the scene (active or not), prefabs left out.</summary>
    static IEnumerable<GameObject> Loop()
    {
        return Engine.Objects();
    }

    string Flush()
    {
        StringBuilder text = new StringBuilder();
        foreach (IGrouping<string, string> group in log.GroupBy(l => l))
        {
            int count = group.Count();
            text.Append(group.Key).Append(count > 1 ? "  (x" + count + ")" : "").Append('\n');
        }
        log.Clear();
        return text.ToString();
    }

    public string Look()
    {
        StringBuilder text = new StringBuilder();
        text.Append("Scene: ").Append(SceneManager.GetActiveScene().name).Append('\n');
        List<GameObject> active = Loop().Where(o => o.activeInHierarchy).ToList();
        foreach (GameObject go in active)
        {
            string shown = go.GetComponent<TextMeshProUGUI>()?.text ?? go.GetComponent<Text>()?.text;
            if (!string.IsNullOrEmpty(shown) && go.GetComponent<Button>() == null)
            {
                text.Append("  ").Append(go.name).Append(": ").Append(shown.Replace("\n", " | ")).Append('\n');
            }
        }
        foreach (GameObject go in active)
        {
            Button button = go.GetComponent<Button>();
            Toggle toggle = go.GetComponent<Toggle>();
            if (button != null)
            {
                text.Append("  [").Append(go.name).Append(button.CanBeClicked() ? "]" : "] (not clickable)").Append('\n');
            }
            else if (toggle != null)
            {
                text.Append("  [").Append(go.name).Append(toggle.isOn ? " on]" : " off]").Append(toggle.CanBeClicked() ? "" : " (not clickable)").Append('\n');
            }
        }
        foreach (AudioSource source in active.Select(o => o.GetComponent<AudioSource>()).Where(s => s != null && s.isPlaying))
        {
            text.Append("  Playing: ").Append(source.clip.name).Append(source.mute ? " (muted)" : "").Append('\n');
        }
        AppendBoard(text, active);
        return text.ToString();
    }

    /// <summary>The board read from the board script's pieces (o marble, . hole, R selected, Y hint, G green) and the tray.</summary>
    static void AppendBoard(StringBuilder text, List<GameObject> active)
    {
        foreach (GameObject go in active)
        {
            foreach (MonoBehaviour script in Engine.Components<MonoBehaviour>(go))
            {
                FieldInfo field = script.GetType().GetField("pieces");
                if (field == null || !(field.GetValue(script) is Piece[,] pieces))
                {
                    continue;
                }
                text.Append("  Board (").Append(script.GetType().Name).Append("):\n");
                for (int y = 6; y >= 0; y--)
                {
                    text.Append("    ").Append(y).Append(' ');
                    for (int x = 0; x < 7; x++)
                    {
                        bool corner = (x < 2 || x > 4) && (y < 2 || y > 4);
                        text.Append(corner ? "  " : " " + Cell(pieces[x, y]));
                    }
                    text.Append('\n');
                }
                text.Append("       0 1 2 3 4 5 6\n");
                List<GameObject> tray = active.Where(o => o.GetComponent<AccelerometerInput>() != null).ToList();
                text.Append("  Tray: ").Append(tray.Count).Append(" captured");
                foreach (GameObject marble in tray)
                {
                    text.Append(' ').Append(marble.transform.position);
                }
                text.Append('\n');
                return;
            }
        }
    }

    static string Cell(Piece piece)
    {
        if (piece == null)
        {
            return ".";
        }
        Color color = piece.GetComponent<Renderer>().material.color;
        return color == Color.red ? "R" : color == Color.yellow ? "Y" : color == Color.green ? "G" : "o";
    }
}
