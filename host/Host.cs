using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using CnControls;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// What the Unity player does for the game: loads "Cover", runs the frames and hands the player's
/// taps, drags, throttle and the physics engine's trigger events to the scripts.
/// </summary>
public static class Host
{
    public const float FrameTime = 1 / 30f;
    /// <summary>When set, `wait` runs its frames in real time; the tests leave it off.</summary>
    public static bool realTime;

    /// <summary>
    /// Only the ad and billing SDK confirms a watched ad or a purchase: its callbacks, and what they
    /// alone grant, are not taps.
    /// </summary>
    static readonly string[] sdkOnly = { "OnRewardAdCompleted", "BuySucceeded", "Cover.UnlockFreeMode", "Cover.UnlockXMode",
        "RemoveAdPanel.GetReward", "RemoveAdPanel.CloseAd", "OilAdder.WatchADsdPlayerLife" };

    public static void Start()
    {
        Engine.Reset();
        CnInputManager.SetAxis("Vertical", 0);
        Scenes.Register();
        Engine.LoadScene("Cover");
        Frames(0.1f);
    }

    /// <summary>Runs one command line; returns false for one it does not know.</summary>
    public static bool Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return true;
        try
        {
            switch (w[0])
            {
                case "call": Call(w[1], w.Skip(2).ToArray()); break;
                case "wait": Frames(float.Parse(w[1], CultureInfo.InvariantCulture), realTime); return true;
                case "trigger": Find(w[1]).SendMessage("OnTriggerEnter", Find(w[2]).GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver); break;
                case "untrigger": Find(w[1]).SendMessage("OnTriggerExit", Find(w[2]).GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver); break;
                case "axis": CnInputManager.SetAxis(w[1], float.Parse(w[2], CultureInfo.InvariantCulture)); break;
                case "drag": Drag(Find(w[1]), float.Parse(w[2], CultureInfo.InvariantCulture)); break;
                case "show": Console.Write(Show()); return true;
                default: Console.WriteLine("unknown command: " + w[0]); return false;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is InvalidCastException)
        {
            Console.WriteLine("cannot run: " + line + " (" + e.Message + ")");
            return false;
        }
        Frames(0.1f);
        return true;
    }

    /// <summary>Runs frames for that many seconds of game time, in real time if asked.</summary>
    public static void Frames(float seconds, bool inRealTime = false)
    {
        for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / FrameTime)); i++)
        {
            Engine.Frame(FrameTime);
            if (inRealTime) Thread.Sleep(TimeSpan.FromSeconds(FrameTime));
        }
    }

    static GameObject Find(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null) throw new ArgumentException("no active object " + name);
        return go;
    }

    /// <summary>A tap: calls [object/]Type.Method of an active component with the arguments parsed to its parameter types.</summary>
    static void Call(string target, string[] args)
    {
        string objectName = target.Contains('/') ? target.Substring(0, target.LastIndexOf('/')) : null;
        string[] member = target.Substring(target.LastIndexOf('/') + 1).Split('.');
        Type type = typeof(Main).Assembly.GetTypes().FirstOrDefault(t => t.Name == member[0]);
        if (type == null) throw new ArgumentException("no type " + member[0]);
        MethodInfo method = type.GetMethods().FirstOrDefault(m => m.Name == member[1]
            && m.GetParameters().Count(p => !p.IsOptional) <= args.Length && args.Length <= m.GetParameters().Length);
        if (method == null) throw new ArgumentException("no method " + target + " taking " + args.Length + " arguments");
        if (sdkOnly.Contains(method.Name) || sdkOnly.Contains(type.Name + "." + method.Name))
            throw new ArgumentException(target + " is called by the ad and billing SDK only");
        if (method.IsStatic) throw new ArgumentException(target + " is static: a tap reaches a component's own methods only");
        Component component = UnityEngine.Object.FindObjectsOfType<Component>().FirstOrDefault(c => type.IsInstanceOfType(c) && (objectName == null || c.name == objectName));
        if (component == null) throw new ArgumentException("no active " + target);
        object[] values = method.GetParameters().Select((p, i) => i < args.Length
            ? Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture) : p.DefaultValue).ToArray();
        object result = Engine.Call(component, method, values);
        if (result != null) Console.WriteLine(result);
    }

    /// <summary>Pointer down, a drag of dx pixels over frames of at most 100 pixels each, the end of the drag.</summary>
    static void Drag(GameObject go, float dx)
    {
        PointerEventData data = new PointerEventData();
        foreach (IPointerDownHandler h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
        int steps = Math.Max(1, (int)Math.Ceiling(Math.Abs(dx) / 100));
        for (int i = 0; i < steps; i++)
        {
            data.delta = new Vector2(dx / steps, 0);
            data.dragging = true;
            foreach (IDragHandler h in go.GetComponents<IDragHandler>()) h.OnDrag(data);
            Engine.Frame(FrameTime);
        }
        data.dragging = false;
        foreach (IEndDragHandler h in go.GetComponents<IEndDragHandler>()) h.OnEndDrag(data);
        foreach (IPointerUpHandler h in go.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data);
    }

    /// <summary>The loaded scene's name, then each active object (indented under its parent) with its text.</summary>
    public static string Show()
    {
        string text = "scene " + Application.loadedLevelName + "\n";
        foreach (Transform root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null)) text += Show(root, "");
        return text;
    }

    static string Show(Transform t, string indent)
    {
        Text label = t.GetComponent<Text>();
        string text = indent + t.name + (label != null ? " \"" + label.text + "\"" : "") + "\n";
        foreach (Transform child in t)
            if (child.gameObject.activeSelf) text += Show(child, indent + "  ");
        return text;
    }
}
