// The start: does Unity's part for the headless build — loads the root objects, runs frames, passes input, shows the screen as text.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Object = UnityEngine.Object;

static class Program
{
    static int Main(string[] args)
    {
        // Both the default culture for new threads and the current one are invariant, so
        // float.Parse reads "1.5" with a dot and numbers print with a dot on any machine.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Console.OutputEncoding = Encoding.UTF8;
        string save = "save";
        int seed = 0;
        // A flag is read only when a value follows it, so a trailing "--seed" is ignored; unknown
        // words are skipped, and a non-integer seed throws before the engine starts.
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--save") save = args[++i];
            else if (args[i] == "--seed") seed = int.Parse(args[++i]);
        }
        string here = AppContext.BaseDirectory;
        Engine.Init(here, Path.GetFullPath(save), seed);
        // Scene files load in ordinal order of their paths, so the order does not depend on
        // culture or file system.
        Assets.LoadScene(Directory.GetFiles(Path.Combine(here, "scene"), "*.json").OrderBy(f => f, StringComparer.Ordinal));
        Engine.Run(0.5f);
        string line;
        // Reading stops when the game asks to quit, when standard input closes, or when Command
        // returns false for "quit".
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // At most three pieces, so "type Name hello world" keeps "hello world" with its spaces
            // as one argument; empty pieces from repeated spaces are dropped.
            var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            try
            {
                // Missing words (IndexOutOfRangeException) and unparsable numbers
                // (FormatException) only print a notice; any other exception leaves Main uncaught.
                if (!Command(words)) break;
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("bad command: " + line.Trim());
            }
        }
        return 0;
    }

    static bool Command(string[] w)
    {
        switch (w[0])
        {
            case "tap":
                var at = new Vector3(float.Parse(w[1]), float.Parse(w[2]));
                Input.SetPointer(at, true); Engine.Frame();
                Input.SetPointer(at, false); Engine.Frame();
                return true;
            case "click":
                Click(w[1]);
                return true;
            case "type":
                if (Find<InputField>(w[1]) is InputField input) { input.EnterText(w.Length > 2 ? w[2] : ""); Engine.Frame(); }
                return true;
            case "slide":
                if (Find<Slider>(w[1]) is Slider slider) { slider.value = float.Parse(w[2]); Engine.Frame(); }
                return true;
            case "wait":
                Engine.Run(float.Parse(w[1]));
                return true;
            case "screen":
                Console.Write(Screen());
                return true;
            case "quit":
                return false;
            default:
                Console.WriteLine("unknown command: " + w[0]);
                return true;
        }
    }

    /// <summary>The active control whose name, or the end of whose path, is PATH; the newest one wins, or with PATH#N the N-th from the top.</summary>
    static T Find<T>(string path) where T : Selectable
    {
        // "OK#2" gives hash 2 and n 2, so the search is for "OK" and takes the second match; hash
        // > 0 means a '#' as the first character is never a suffix, and a non-numeric suffix
        // throws FormatException.
        int hash = path.LastIndexOf('#'), n = hash > 0 ? int.Parse(path.Substring(hash + 1)) : 0;
        if (n > 0) path = path.Substring(0, hash);
        // A path matches whole or as the tail after a '/', so "OK" finds "Canvas/Panel/OK" but not
        // "Canvas/NotOK".
        var all = Object.FindObjectsOfType<T>().Where(s => PathOf(s.transform).EndsWith("/" + path) || PathOf(s.transform) == path);
        // #N takes the N-th match in FindObjectsOfType's order and gives null past the end;
        // without it the last match is taken.
        var found = n > 0 ? all.ElementAtOrDefault(n - 1) : all.LastOrDefault();
        // A control under a canvas with a disabled GraphicRaycaster is reported and returned as
        // null, so callers only check for null.
        if (found == null) Console.WriteLine("not on screen: " + path);
        else if (found.GetComponentInParent<GraphicRaycaster>() is GraphicRaycaster r && !r.enabled) { Console.WriteLine("covered by another window: " + path); return null; }
        return found;
    }

    static void Click(string path)
    {
        var control = Find<Selectable>(path);
        if (control == null || !(control is Button || control is Toggle)) { if (control != null) Console.WriteLine("not a button or toggle: " + path); return; }
        if (!control.IsInteractable()) { Console.WriteLine("not interactable: " + path); return; }
        var data = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left };
        // The pointer goes to the screen centre, not onto the control, since the down, up and
        // click events below are sent to the control directly.
        Input.SetPointer(new Vector3(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f), true);
        EventSystem.MarkPointerOverUI();
        control.OnPointerDown(data);
        Engine.Frame();
        Input.SetPointer(new Vector3(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f), false);
        EventSystem.MarkPointerOverUI();
        control.OnPointerUp(data);
        if (control is IPointerClickHandler h) h.OnPointerClick(data);
        Engine.Frame();
    }

    static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

    /// <summary>The open windows with their active texts and controls, what plays and how loud, the other sounds played since the last print, then the world objects in the camera's view.</summary>
    static string Screen()
    {
        var sb = new StringBuilder();
        foreach (var canvas in Object.FindObjectsOfType<Canvas>())
        {
            // Canvases nested in another canvas are skipped here; Describe prints them as panels
            // inside their root window.
            if (canvas.transform.parent != null && canvas.transform.parent.GetComponentInParent<Canvas>() != null) continue;
            sb.AppendLine("[window " + canvas.name.Replace("(Clone)", "") + "]");
            Describe(canvas.transform, sb, "  ");
        }
        var playing = Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying && s.clip != null).ToList();
        foreach (var source in playing)
            sb.AppendLine("[playing " + source.clip.name + "] volume " + source.volume.ToString("0.##", CultureInfo.InvariantCulture));
        // The shared list is read and cleared under its lock, so each print shows only sounds
        // added since the previous one.
        lock (AudioSource.played)
        {
            // A played clip whose name matches a source still playing is not listed again, since
            // it already has a [playing] line.
            foreach (var (clip, _) in AudioSource.played) if (clip != null && !playing.Any(s => s.clip.name == clip)) sb.AppendLine("[played " + clip + "]");
            AudioSource.played.Clear();
        }
        var cam = Camera.main;
        if (cam != null)
        {
            sb.AppendLine("[world]");
            foreach (var go in Engine.Roots().SelectMany(r => Engine.Tree(r)))
            {
                if (!go.activeInHierarchy || go.GetComponent<Canvas>() != null || go.GetComponentInParent<Canvas>() != null) continue;
                if (go.GetComponent<Collider2D>() == null && go.GetComponent<SpriteRenderer>() == null) continue;
                var p = go.transform.position;
                // A tall collider far above or below the camera is placed at the camera's height
                // clamped into its bounds: camera y 5, size 2.85 and a tree at y 0 spanning 0 to
                // 10 give p.y 5, so the tree is listed.
                if (go.GetComponent<Collider2D>() is Collider2D c && Mathf.Abs(p.y - cam.transform.position.y) > cam.orthographicSize) p.y = Mathf.Clamp(cam.transform.position.y, c.bounds.min.y, c.bounds.max.y);
                var s = cam.WorldToScreenPoint(p);
                if (s.x < 0 || s.y < 0 || s.x > UnityEngine.Screen.width || s.y > UnityEngine.Screen.height) continue;
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "  {0} layer={1} world=({2:F1},{3:F1}) screen=({4:F0},{5:F0})",
                    go.name.Replace("(Clone)", ""), LayerMask.LayerToName(go.layer), p.x, p.y, s.x, s.y));
            }
        }
        return sb.ToString();
    }

    static void Describe(Transform t, StringBuilder sb, string indent)
    {
        foreach (Transform child in t)
        {
            var go = child.gameObject;
            if (!go.activeInHierarchy) continue;
            if (go.GetComponent<Canvas>() != null) { sb.AppendLine(indent + "[panel " + go.name.Replace("(Clone)", "") + "]"); Describe(child, sb, indent + "  "); continue; }
            var sel = go.GetComponent<Selectable>();
            // Every non-empty Text under the control joins the label, with newlines turned into
            // spaces to keep one line.
            string label = string.Join(" ", go.GetComponentsInChildren<Text>().Where(x => !string.IsNullOrEmpty(x.text)).Select(x => x.text.Replace("\n", " ")));
            string state = sel != null && !sel.IsInteractable() ? " (disabled)" : "";
            // These four control types print one line and their children are not visited; anything
            // else falls through to the text check and the recursion.
            switch (sel)
            {
                case Button: sb.AppendLine($"{indent}button {go.name}{state}: {label}"); continue;
                case Toggle tg: sb.AppendLine($"{indent}toggle {go.name}{state} {(tg.isOn ? "on" : "off")}: {label}"); continue;
                case InputField inf: sb.AppendLine($"{indent}input {go.name}{state}: {inf.text}"); continue;
                case Slider sl: sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0}slider {1}{2}: {3:0.##}", indent, go.name, state, sl.value)); continue;
            }
            var text = go.GetComponent<Text>();
            // Text that is disabled, fully transparent or empty is not printed, but its children
            // are still visited.
            if (text != null && text.enabled && text.color.a > 0 && !string.IsNullOrEmpty(text.text)) sb.AppendLine($"{indent}text {go.name}: {text.text.Replace("\n", " ")}");
            Describe(child, sb, indent);
        }
    }
}
