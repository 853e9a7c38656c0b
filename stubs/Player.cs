// The start (the Unity host's part, not a Unity API): loads the first scene, runs frames and takes
// typed commands, one a line: click PATH, key NAME, wait SECONDS, show [PATH], quit.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public static class Player
{
    public const string FirstScene = "SplashScene";

    static Player()
    {
        Engine.SceneLoaded += name => Console.WriteLine("[scene] " + name);
    }

    public static int Main(string[] args)
    {
        int at = Array.IndexOf(args, "--data");
        Start(at >= 0 && at + 1 < args.Length ? args[at + 1] : null);
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            if (!Do(line)) break;
        Console.WriteLine("[quit] exceptions: " + Engine.ExceptionCount);
        return 0;
    }

    /// <summary>Starts anew: the first scene is built and one frame runs.</summary>
    public static void Start(string dataPath = null)
    {
        Engine.Reset();
        if (dataPath != null) Application.persistentDataPath = dataPath;
        Engine.LoadSceneNow(FirstScene);
        Engine.Step();
    }

    /// <summary>Runs one command and the frames after it; false once the game is to end.</summary>
    public static bool Do(string command)
    {
        string[] parts = command.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return true;
        string arg = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0])
        {
            case "click":
                Click(arg);
                break;
            case "key":
                Input.Press(Enum.Parse<KeyCode>(arg, true));
                break;
            case "wait":
                int frames = (int)Math.Ceiling(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture) / Engine.FrameTime - 1e-3);
                for (int i = 1; i < frames && !Engine.QuitRequested; i++) Engine.Step();
                break;
            case "show":
                foreach (GameObject root in arg.Length == 0 ? Engine.Roots.ToList() : new[] { Resolve(arg) }.Where(g => g != null).ToList())
                    Show(root, 0);
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("unknown command: " + parts[0]);
                return true;
        }
        Engine.Step();
        return !Engine.QuitRequested;
    }

    /// <summary>An object by path from a scene root; a segment #N is the N-th child.</summary>
    public static GameObject Resolve(string path)
    {
        string[] parts = path.Trim('/').Split('/');
        GameObject go = null;
        foreach (string part in parts)
        {
            var candidates = go == null ? Engine.Roots.ToList() : go.transform.Cast<Transform>().Select(t => t.gameObject).ToList();
            if (part.StartsWith("#") && int.TryParse(part.Substring(1), out int n))
                go = n < candidates.Count ? candidates[n] : null;
            else
                go = candidates.Where(c => c.name == part).OrderBy(c => c.activeInHierarchy ? 0 : 1).FirstOrDefault();
            if (go == null) return null;
        }
        return go;
    }

    public static void Click(string path)
    {
        Engine.StartPending();
        GameObject target = Resolve(path);
        if (target == null || !target.activeInHierarchy)
        {
            Console.WriteLine("click: no active object " + path);
            return;
        }
        // Unity delivers a click only to what its raycasts hit on press and release; this stub
        // skips raycasts, so a covered object or one that ignores rays still gets the click. It
        // then climbs the parents to the first object with an enabled click handler, as Unity's
        // event system does.
        for (Transform t = target.transform; t != null; t = t.parent)
        {
            var handlers = t.GetComponents<IPointerClickHandler>().Where(h => ((Behaviour)h).isActiveAndEnabled).ToList();
            if (handlers.Count == 0) continue;
            var data = new PointerEventData(EventSystem.current);
            foreach (IPointerClickHandler h in handlers) Engine.Run(() => h.OnPointerClick(data));
            return;
        }
        Console.WriteLine("click: nothing handles " + path);
    }

    static void Show(GameObject go, int depth)
    {
        if (!go.activeInHierarchy) return;
        string line = new string(' ', depth * 2) + go.name;
        var text = go.GetComponent<UnityEngine.UI.Text>();
        if (text != null) line += " \"" + text.text + "\"";
        var image = go.GetComponent<UnityEngine.UI.Image>();
        if (image != null && image.sprite != null) line += " [" + image.sprite.name + "]";
        Console.WriteLine(line);
        foreach (Transform child in go.transform) Show(child.gameObject, depth + 1);
    }
}
