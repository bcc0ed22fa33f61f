// The example host: does Unity's part for the scripts in src/ on the stand-in in stubs/. It builds
// SampleScene and the prefabs (SampleScene.cs), runs frames, and takes typed commands, one a line,
// from standard input until its end.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Keeps no state of its own: the scene, frames and input all live in Engine, and each command runs
/// whatever frames it needs before the next line is read.
/// </summary>
public static class Host
{
    // Frames that pass after each command, so that what it started (a reloaded scene, say) settles.
    const int FramesAfter = 3;

    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                // A failing command is printed and the loop goes on. Scripts are called by
                // reflection, which wraps their exceptions in TargetInvocationException, so the
                // inner one is printed when there is one.
                Console.WriteLine("error: " + (e.InnerException ?? e));
            }
        }
    }

    // Registers the prefabs and the scene, loads it and runs its first frames.
    public static void Start()
    {
        SampleScene.AddPrefabs();
        Engine.AddScene("SampleScene", SampleScene.Build);
        // AddScene only registers the builder, so the first build is done here; later calls to
        // SceneManager.LoadScene rebuild the scene at the end of a frame.
        SampleScene.Build();
        Frames(FramesAfter);
    }

    public static void Frames(int count, ICollection<KeyCode> keysHeld = null)
    {
        // The keys stay held for every frame of the run, so Input.GetKeyDown is true only in the
        // first frame and GetKey in each; null holds none.
        for (int i = 0; i < count; i++) Engine.Frame(keysHeld, null);
    }

    // The first active object of that name, else the first inactive one.
    public static GameObject Find(string name)
    {
        // Engine.All walks each root's tree parents first, so of several active objects with one
        // name the first in that walk wins.
        GameObject inactive = null;
        foreach (GameObject gameObject in Engine.All())
        {
            if (gameObject.name != name) continue;
            if (gameObject.activeInHierarchy) return gameObject;
            inactive = inactive ?? gameObject;
        }
        return inactive;
    }

    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "wait":
                // Seconds become frames at 60 a second, rounded, at least one: wait 0.5 runs 30
                // frames, and wait 0.001 rounds 0.06 down but still runs 1. A bad or missing
                // number reaches the unknown-command line.
                if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) break;
                Frames(Math.Max(1, (int)Math.Round(seconds * 60)));
                return;
            case "key":
                // The key name is matched ignoring case, so "key space 10" holds Space for ten
                // frames; the frames after it hold nothing, so GetKeyUp fires in the first of
                // them.
                if (words.Length < 2 || !Enum.TryParse(words[1], true, out KeyCode key)) break;
                Frames(words.Length > 2 ? int.Parse(words[2]) : 1, new[] { key });
                Frames(FramesAfter);
                return;
            case "show" when words.Length == 1:
                foreach (GameObject root in Engine.All()) if (root.transform.parent == null) Show(root, 0);
                Frames(FramesAfter);
                return;
            case "show":
            case "click":
            case "slide":
            case "hover":
            case "leave":
            case "event":
                if (words.Length < 2) break;
                GameObject target = Find(words[1]);
                // When no object has that name or Act refuses the command, no frames pass.
                if (target == null) Console.WriteLine("no object named " + words[1]);
                else if (Act(words[0], target, words)) Frames(FramesAfter);
                return;
        }
        Console.WriteLine("unknown command: " + line);
    }

    // A command on a named object; false where it can't be done, after a line that says why.
    static bool Act(string command, GameObject target, string[] words)
    {
        // Each action runs as one frame's input, after Start and before Update, and Run then adds
        // FramesAfter frames.
        switch (command)
        {
            case "show":
                if (target.activeInHierarchy) Show(target, 0);
                else Console.WriteLine(target.name + " is not active");
                return true;
            case "click":
                Button button = target.GetComponent<Button>();
                if (button == null || !button.isActiveAndEnabled)
                {
                    Console.WriteLine(target.name + " can't be clicked: " + (button == null ? "no button" : "not active"));
                    return false;
                }
                Engine.Frame(null, button.onClick.Invoke);
                return true;
            case "slide":
                Slider slider = target.GetComponent<Slider>();
                // The slider clamps the parsed value: slide SpeedSlider 50 sets 30, and setting
                // the value it already has calls no listener.
                if (slider == null || words.Length < 3)
                {
                    Console.WriteLine("usage: slide SLIDER VALUE");
                    return false;
                }
                Engine.Frame(null, () => slider.value = float.Parse(words[2], CultureInfo.InvariantCulture));
                return true;
            case "hover":
                // Every pointer handler on the object gets a new, empty PointerEventData; with no
                // handlers the frame still runs and the command counts as done.
                Engine.Frame(null, () => { foreach (IPointerEnterHandler h in target.GetComponents<IPointerEnterHandler>()) h.OnPointerEnter(new PointerEventData()); });
                return true;
            case "leave":
                Engine.Frame(null, () => { foreach (IPointerExitHandler h in target.GetComponents<IPointerExitHandler>()) h.OnPointerExit(new PointerEventData()); });
                return true;
            case "event":
                if (words.Length < 3) break;
                // A fourth word becomes the single int argument; without it the function is called
                // with none.
                Engine.Frame(null, () => AnimationEvent(target, words[2], words.Length > 3 ? int.Parse(words[3]) : (int?)null));
                return true;
        }
        Console.WriteLine("unknown command: " + string.Join(" ", words));
        return false;
    }

    // As Unity's animation events do: calls the function, private ones too, on each script that has it.
    static void AnimationEvent(GameObject target, string function, int? argument)
    {
        foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
        {
            // The name alone picks the method, public or not; scripts without it are skipped, and
            // an argument count that doesn't fit makes Invoke throw.
            MethodInfo method = script.GetType().GetMethod(function, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null) method.Invoke(script, argument == null ? null : new object[] { argument.Value });
        }
    }

    static void Show(GameObject gameObject, int depth)
    {
        if (!gameObject.activeInHierarchy) return;
        string line = new string(' ', depth * 2) + gameObject.name;
        // Each component adds its note in the order it was added: an Animator its speed with up to
        // three decimals (1/3 prints 0.333), a Slider its value, a SpriteRenderer on or off.
        foreach (Component component in gameObject.GetComponents<Component>())
        {
            // An Image is shown only when it has a sprite or partial alpha: FadePanel at first
            // prints as "FadePanel [white alpha 0]".
            if (component is Image image && (image.sprite != null || image.color.a != 255))
            {
                line += " [" + image.sprite?.name + (image.color.a != 255 ? " alpha " + image.color.a : "") + "]";
            }
            else if (component is SpriteRenderer spriteRenderer) line += spriteRenderer.enabled ? " on" : " off";
            else if (component is Animator animator) line += " speed " + animator.speed.ToString("0.###", CultureInfo.InvariantCulture);
            else if (component is Slider slider) line += " value " + slider.value.ToString(CultureInfo.InvariantCulture);
            else if (component is VideoPlayer video) line += video.isPlaying ? " playing" : " stopped";
        }
        Console.WriteLine(line);
        for (int i = 0; i < gameObject.transform.childCount; i++) Show(gameObject.transform.GetChild(i).gameObject, depth + 1);
    }
}
