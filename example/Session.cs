using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's side of a game: starts the first scene, turns each command into input and frames of
/// 1/60 s, then prints what the screen shows that changed.
/// </summary>
public class Session
{
    private Dictionary<Text, string> shownTexts = new Dictionary<Text, string>();
    private List<Image> shownImages = new List<Image>();

    public Session()
    {
        Engine.Reset();
        Engine.SceneBuilder = Scenes.Build;
        Engine.Load("Boot");
        Frames(1);
        Print();
    }

    public void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var numbers = words.Skip(1).Select(Number).ToArray();
        switch (words.FirstOrDefault())
        {
            case "mouse" when numbers.Length == 2 && !numbers.Any(float.IsNaN):
                Input.mousePosition = new Vector3(numbers[0], numbers[1], 0);
                Frames(1);
                break;
            case "down" when words.Length == 1:
            case "up" when words.Length == 1:
                Input.SetMouseButton(words[0] == "down");
                Frames(1);
                break;
            case "key" when Enum.TryParse(words.ElementAtOrDefault(1), out KeyCode key) && (words.Length == 2 || words.Length == 3 && numbers[1] >= 1):
                Input.SetKey(key, true);
                Frames(words.Length == 2 ? 1 : (int)numbers[1]);
                Input.SetKey(key, false);
                break;
            case "click" when words.Length == 2:
                var button = GameObject.Find(words[1])?.GetComponent<Button>();
                if (button == null)
                {
                    Console.WriteLine("no shown button " + words[1]);
                    return;
                }
                button.onClick.Invoke();
                Frames(1);
                break;
            case "wait" when numbers.Length == 1 && numbers[0] >= 0:
                Frames((int)Math.Round(numbers[0] / Engine.FrameTime));
                break;
            case "tip" when numbers.Length == 1 && numbers[0] >= 0:
                // In place of the collisions that the stand-in has no physics for.
                var rack = GameObject.Find("pinSpawner");
                var standing = rack == null ? new pinScript[0] : rack.GetComponentsInChildren<pinScript>().Where(p => p.GetStandFlag()).ToArray();
                foreach (var pin in standing.Take((int)numbers[0]))
                {
                    pin.transform.rotation = pin.transform.rotation * Quaternion.Euler(90, 0, 0);
                }
                Frames(1);
                break;
            default:
                Console.WriteLine("not a command: " + line);
                return;
        }
        Print();
    }

    static float Number(string word) => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out var n) ? n : float.NaN;

    /// <summary>A frame that loads a scene is followed by the new scene's first frame, as it is shown
    /// only after that.</summary>
    static void Frames(int count)
    {
        for (int i = 0; i < count; ++i)
        {
            if (Engine.RunFrame()) Engine.RunFrame();
        }
    }

    /// <summary>Each shown Text that is new or changed, and each Image that appeared or went away.</summary>
    void Print()
    {
        var texts = Shown<Text>().ToDictionary(t => t, t => t.text);
        foreach (var text in texts.Where(t => !shownTexts.TryGetValue(t.Key, out var old) || old != t.Value))
        {
            Console.WriteLine(text.Key.name + ": " + text.Value);
        }
        shownTexts = texts;

        var images = Shown<Image>().ToList();
        foreach (var image in images.Except(shownImages)) Console.WriteLine("[" + image.name + "] shown");
        foreach (var image in shownImages.Except(images)) Console.WriteLine("[" + image.name + "] gone");
        shownImages = images;
    }

    static IEnumerable<T> Shown<T>() where T : Component =>
        Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c != null);
}
