// The start, Unity's part: builds the scenes, runs the frames and passes typed input in (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Each frame lasts 0.02 s, so a line with no number runs 5 frames and a line of 3 runs 150.
    /// </summary>
    public const float Step = 0.02f;

    static void Main()
    {
        Engine.build = index =>
        {
            Console.WriteLine($"scene {index} loaded");
            Scenes.Build(index);
        };
        SceneManager.LoadScene(0);
        // The first pass plays an empty line, so scene 0 is built before any input is read. The
        // loop stops at the end of input or after Application.Quit.
        for (string line = ""; line != null && !Application.quit; line = Console.ReadLine())
        {
            Console.WriteLine("> " + line);
            var before = State();
            Play(line);
            foreach (var (key, value) in State())
            {
                // Only changed, non-empty values print. An object that appeared during this line
                // is not printed as shown, though its texts and sounds are.
                if (value != "" && value != before.GetValueOrDefault(key) && (key is Component || before.ContainsKey(key)))
                {
                    Console.WriteLine($"  {key.name}: {value}");
                }
            }
        }
    }

    public static void Play(string line)
    {
        float seconds = 0.1f;
        foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
            {
                seconds = number;
            }
            else if (Enum.TryParse<KeyCode>(word, out var key))
            {
                // Every word acts before any frame runs. Clicks therefore happen at once, and a
                // key stays down only through the first frame, whose end clears Input.down.
                Input.down.Add(key);
            }
            else
            {
                Use(word.Split('='));
            }
        }
        // The 1e-4 margin absorbs float drift, so 0.1 s gives 5 frames rather than 6, and a line
        // of 0 runs none.
        for (float time = 0f; time < seconds - 1e-4f && !Application.quit; time += Step)
        {
            Engine.Frame(Step);
        }
    }

    // A click or a move reaches only an interactable control.
    static void Use(string[] word)
    {
        // The first object with that name is used. For a toggle, any value but on means off, as in
        // MusicToggle=off.
        var control = Engine.objects.FirstOrDefault(o => o.name == word[0])?.GetComponent<Selectable>();
        if (control == null || !control.interactable)
        {
            Console.WriteLine($"  {word[0]} can't be used now");
        }
        else
        {
            (control as Button)?.onClick?.Invoke();
            (control as Slider)?.value = float.Parse(word[1], CultureInfo.InvariantCulture);
            (control as Toggle)?.isOn = word[1] == "on";
        }
    }

    // What the screen shows: each object shown or hidden, each text, the sounds each source played.
    static Dictionary<UnityEngine.Object, string> State()
    {
        var state = Engine.objects.ToDictionary(o => (UnityEngine.Object)o, o => o.activeSelf ? "shown" : "hidden");
        foreach (var o in Engine.objects)
        {
            Array.ForEach(o.GetComponents<TMP_Text>(), text => state[text] = text.text);
            // The entry lists every clip played so far, so it counts as changed only when a new
            // clip is added.
            Array.ForEach(o.GetComponents<AudioSource>(), source => state[source] = string.Join(", ", source.played.Select(clip => "played " + clip.name)));
        }
        return state;
    }
}
