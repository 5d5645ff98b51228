// The start: plays the Unity host's part. It builds a scene, reads the player's steps from
// standard input, runs the frames through the stand-in engine and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Screen lines printed last time, keyed by object path or by "engine", "text field" and
    /// "skybox". Show compares against it and prints only what differs, so it starts empty and the
    /// first call prints every line.
    /// </summary>
    static Dictionary<string, string> shown = new Dictionary<string, string>();

    public static void Main(string[] args)
    {
        // The invariant culture becomes the threads' default, so output formatting does not follow
        // the machine's locale. The parsing in Step also names it explicitly.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        // Builders must be registered first, because Load looks the name up in Engine.scenes and
        // an unknown name throws KeyNotFoundException.
        Scenes.Register();
        Engine.Load(args.Length > 0 ? args[0] : "Preloader");
        // Printing before any frame runs shows the scene as built, stamped 0.00 s.
        Show();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Step(line);
    }

    /// <summary>
    /// One step: KEY... (one frame with those keys held), wait SECONDS [KEY...], mouse DX DY,
    /// type TEXT, click NAME, set NAME VALUE.
    /// </summary>
    public static void Step(string line)
    {
        // Empty entries are dropped, so repeated spaces are harmless. A blank line has no first
        // word, so it falls to the default case with no keys and runs one frame with nothing held.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var frames = 1;
        var keys = Enumerable.Empty<string>();
        switch (words.FirstOrDefault())
        {
            case "wait":
                // Seconds become frames at 60 per second, rounded: "wait 1.5 W" runs 90 frames
                // holding W, "wait 0.01" rounds 0.6 up to one frame, and "wait 0" runs none.
                frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) * 60);
                keys = words.Skip(2);
                break;
            case "mouse":
                // The delta lasts only for the one frame this step runs, since Frame clears
                // Engine.mouse afterwards; "mouse 5 0" gives Mouse X 5 for that frame.
                Engine.mouse = new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
                break;
            case "type":
                // Everything after the five characters of "type " is kept, inner spaces included,
                // and Input.inputString returns it during the one frame that follows.
                Engine.typed = line.Substring(5);
                break;
            case "click":
                var button = Find<Button>(words[1]);
                // A missing or inactive object, or a button that is not interactable, makes the
                // click do nothing, but the frame still runs.
                if (button && button.interactable) button.onClick.Invoke();
                break;
            case "set":
                var value = words[2];
                // The name is tried as each control type, and every match takes the value in its
                // own format: "set FullScreen false", "set MusicVolume 0.5", "set VSync 2".
                var toggle = Find<Toggle>(words[1]);
                var slider = Find<Slider>(words[1]);
                var dropdown = Find<Dropdown>(words[1]);
                if (toggle) toggle.isOn = bool.Parse(value);
                if (slider) slider.value = float.Parse(value, CultureInfo.InvariantCulture);
                if (dropdown) dropdown.value = int.Parse(value);
                break;
            default:
                keys = words;
                break;
        }
        // Key names must match KeyCode exactly, case included. An unknown one throws here, before
        // any frame of the step runs, and nothing catches it.
        var held = keys.Select(Enum.Parse<KeyCode>).ToArray();
        for (var i = 0; i < frames && !Engine.quit; i++)
        {
            Engine.Frame(held);
            Show();
        }
    }

    /// <summary>The active component of type T on the object named so, if any.</summary>
    public static T Find<T>(string name) where T : Component => Engine.Live().Where(g => g.name == name).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c);

    // Prints the screen lines that changed: one for each active object that shows something,
    // and one for the engine's state.
    static void Show()
    {
        var now = new Dictionary<string, string>();
        foreach (var g in Engine.Live())
        {
            // A part is null when the object lacks that component or the lambda declines, as for a
            // disabled Text or a stopped Animation, and the filter drops it.
            var parts = new[]
            {
                Part<Text>(g, t => t.enabled ? $"\"{t.text}\"" : null),
                Part<Image>(g, i => $"width {i.rectTransform.rect.width}"),
                Part<CanvasGroup>(g, c => $"alpha {c.alpha:0.#}"),
                Part<Slider>(g, s => $"value {s.value:0.#}"),
                Part<Toggle>(g, t => $"on {t.isOn}"),
                Part<Dropdown>(g, d => $"option {d.value}"),
                Part<Button>(g, b => b.interactable ? "button" : "button, not interactable"),
                Part<Animation>(g, a => a.isPlaying ? "playing" : null),
                Part<CharacterController>(g, c => $"at {c.transform.position} facing {c.transform.forward}"),
                Part<Rigidbody>(g, r => $"spin {r.angularVelocity}"),
                Part<Renderer>(g, r => r.material.name + (r.material.GetFloat("_MotionAmount") is var m && m != 0 ? $" _MotionAmount {m:0.##}" : "")),
            }.Where(p => p != null);
            // Objects that show nothing get no line. The key is the hierarchy path, such as
            // "Player/MainCam/Flashlight", so two objects with one path share an entry and the
            // later one wins.
            if (parts.Any()) now[Path(g.transform)] = string.Join(", ", parts);
        }
        now["engine"] = $"scene {Engine.scene}, screen {Screen.width} x {Screen.height}{(Screen.fullScreen ? " full" : "")}, "
            + $"texture limit {QualitySettings.masterTextureLimit}, vSync {QualitySettings.vSyncCount}, anti-aliasing {QualitySettings.antiAliasing}, "
            + $"quality {QualitySettings.GetQualityLevel()}, volume {AudioListener.volume:0.##}, fog {RenderSettings.fog}, "
            + $"ambient {RenderSettings.ambientIntensity:0.##}, cursor {Cursor.lockState}{(Cursor.visible ? "" : " hidden")}, timeScale {Time.timeScale}";
        if (Engine.textField != null) now["text field"] = $"\"{Engine.textField}\"";
        if (RenderSettings.skybox) now["skybox"] = $"rotation {RenderSettings.skybox.GetFloat("_Rotation"):0}";
        // New or changed lines come first, then keys that vanished, printed with "-", such as an
        // object that was just deactivated.
        var changed = now.Where(l => !shown.TryGetValue(l.Key, out var old) || old != l.Value).Select(l => $"  {l.Key}: {l.Value}")
            .Concat(shown.Keys.Except(now.Keys).Select(k => $"  {k}: -")).ToList();
        if (changed.Any()) Console.WriteLine($"[{Time.time:0.00} s]\n{string.Join("\n", changed)}");
        shown = now;
    }

    static string Part<T>(GameObject g, Func<T, string> show) where T : Component
    {
        var c = g.GetComponent<T>();
        return c ? show(c) : null;
    }

    static string Path(Transform t) => t.parent ? Path(t.parent) + "/" + t.name : t.name;
}
