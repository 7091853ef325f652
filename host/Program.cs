// The start of the game, standing in for the Unity player: it builds the scenes (Scenes.cs), loads
// scene 0 or the one named, and runs frames from typed commands read from standard input.
using System;
using System.Globalization;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    public static void Main(string[] args)
    {
        // With no argument the player starts at build index 0, which Scenes.Register makes the
        // menu.
        Start(args.Length > 0 ? args[0] : "0");
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
            Command(line);
    }

    /// <summary>A new start of the player, at the scene of that name or build index.</summary>
    public static void Start(string scene)
    {
        Scenes.Register();
        Engine.Reset();
        // A number is taken as a build index, anything else as a scene name. FindIndex gives -1
        // for an unknown name, which the range check below turns into scene 0.
        int index = int.TryParse(scene, out int i) ? i : SceneManager.scenes.FindIndex(s => s.name == scene);
        if (index < 0 || index >= SceneManager.scenes.Count)
        {
            Console.WriteLine("no scene " + scene + ", loading scene 0");
            index = 0;
        }
        Engine.Load(index);
    }

    public static void Command(string line)
    {
        // Empty entries are dropped so that repeated spaces do not shift the words.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        // Missing words raise IndexOutOfRangeException and unreadable numbers raise
        // FormatException; only those two are caught, and any other exception leaves the loop.
        try
        {
            switch (w[0])
            {
                case "press": Input.Press(w[1]); Engine.Frame(); break;
                case "axis": Input.SetAxis(w[1], Number(w[2])); Engine.Frame(); break;
                case "click": Pointer<Button>(w[1], b => b.onClick()); break;
                case "touch": PointerEventData down = At(w); Pointer<IPointerDownHandler>(w[1], h => h.OnPointerDown(down)); break;
                case "drag": PointerEventData drag = At(w); Pointer<IDragHandler>(w[1], h => h.OnDrag(drag)); break;
                case "release": PointerEventData up = At(w); Pointer<IPointerUpHandler>(w[1], h => h.OnPointerUp(up)); break;
                case "wait":
                    // Seconds become whole frames: "wait 1" at a deltaTime of 0.02 runs 50 frames.
                    // The loop stops early once a quit is requested.
                    for (int n = (int)Math.Round(Number(w[1]) / Time.deltaTime); n > 0 && !Application.quitRequested; n--) Engine.Frame();
                    break;
                case "show": Show(); break;
                default: Console.WriteLine("unknown command: " + line); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
        {
            Console.WriteLine("incomplete command: " + line);
        }
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same under any system locale.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static PointerEventData At(string[] w) => new PointerEventData { position = new Vector2(Number(w[2]), Number(w[3])) };

    /// <summary>Hands the event to the active object's handler, delivered during the next frame.</summary>
    static void Pointer<T>(string name, Action<T> deliver)
    {
        GameObject go = GameObject.Find(name);
        T handler = go == null ? default : go.GetComponent<T>();
        if (handler == null)
        {
            Console.WriteLine("no active " + name + " to take that");
            return;
        }
        // Only one event is held. The frame run next delivers it, so a later command never
        // overwrites one that is still waiting.
        PointerInput.pending = () => deliver(handler);
        Engine.Frame();
    }

    static void Show()
    {
        foreach (Transform t in Object.FindObjectsOfType<Transform>())
        {
            GameObject go = t.gameObject;
            Vector3 p = t.position;
            // z is printed only when it is not zero.
            string line = FormattableString.Invariant($"{go.name} ({p.x:0.##}, {p.y:0.##}{(p.z != 0 ? $", {p.z:0.##}" : "")})");
            SkeletonAnimation skeleton = go.GetComponent<SkeletonAnimation>();
            // With no clip on track 0, GetCurrent gives null and the anim field prints empty.
            if (skeleton != null) line += " anim=" + skeleton.state.GetCurrent(0)?.Animation.Name + " color=" + skeleton.skeleton.color;
            Text text = go.GetComponent<Text>();
            if (text != null) line += " text=\"" + text.text + "\"";
            Image image = go.GetComponent<Image>();
            if (image != null) line += FormattableString.Invariant($" fill={image.fillAmount:0.##} color={image.color}");
            Console.WriteLine(line);
        }
    }
}

/// <summary>The scene's event system: delivers the host's click or pointer event during Update, as Unity's does.</summary>
public class PointerInput : MonoBehaviour
{
    public static Action pending;

    void Update()
    {
        // The event is cleared before it is invoked, so one that a handler sets while running is
        // kept for the next frame.
        Action deliver = pending;
        pending = null;
        deliver?.Invoke();
    }
}
