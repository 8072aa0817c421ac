// The host's input: each command is what a player (or Unity's input and UI system) would do.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
    public const float Frame = 0.02f;

    public static void Load(string scene)
    {
        Engine.LoadScene(scene);
        Engine.Step(Frame);
    }

    /// <summary>Runs one command: wait S, key K, hold K|NAME, release K|NAME, click NAME, send NAME METHOD [ARG],
    /// drag X Y [NAME], lift, mouse X Y down|up, load SCENE, show NAME, fail MESSAGE.</summary>
    public static void Execute(string line)
    {
        string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        switch (w[0])
        {
            case "wait": Engine.Run(F(w[1]), Frame); return;
            case "key": Key(w[1], true); Engine.Step(Frame); Key(w[1], false); break;
            case "hold": Key(w[1], true); break;
            case "release": Key(w[1], false); break;
            case "click": Press(w[1], true); Press(w[1], false); Find(w[1])?.SendMessage("OnClick", null); break;
            case "send": Find(w[1])?.SendMessage(w[2], w.Length > 3 ? Arg(w[3]) : null); break;
            case "drag": Drag(F(w[1]), F(w[2]), w.Length > 3 ? w[3] : null); break;
            case "lift": Drag(0, 0, null, true); break;
            case "mouse": Engine.SetMouse(new Vector3(F(w[1]), F(w[2]), 0), w[3] == "down"); break;
            case "load": Load(w[1]); return;
            case "show": Console.WriteLine(Show(w[1])); return;
            case "fail": ServerCallHandler.SimulatedError = string.Join(" ", w, 1, w.Length - 1); return;
            default: Console.WriteLine("Unknown command: " + line); return;
        }
        Engine.Step(Frame);
    }

    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static object Arg(string s)
    {
        bool b; int i; float f;
        if (bool.TryParse(s, out b)) return b;
        if (int.TryParse(s, out i)) return i;
        if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
        return s;
    }

    static GameObject Find(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null) Console.WriteLine("No active object named " + name);
        return go;
    }

    /// <summary>A key name holds or releases that key; any other name is a widget that gets NGUI's OnPress.</summary>
    static void Key(string name, bool down)
    {
        KeyCode key;
        if (Enum.TryParse(name, out key)) Engine.SetKey(key, down);
        else Press(name, down);
    }

    static void Press(string name, bool down)
    {
        GameObject go = Find(name);
        if (go != null) go.SendMessage("OnPress", down, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>Drags the on-screen joysticks: the single stick takes (X, Y) in stick radii; a double-stick pad takes
    /// (X, Y) in screen pixels with full touch force. NAME picks one pad; lift releases them all.</summary>
    static void Drag(float x, float y, string name, bool lift = false)
    {
        foreach (CNJoystick j in UnityEngine.Object.FindObjectsOfType<CNJoystick>())
            if (name == null || j.name == name) { if (lift) j.Lift(); else j.Drag(new Vector3(x, y, 0)); }
        foreach (UMJDemo_Joystick j in UnityEngine.Object.FindObjectsOfType<UMJDemo_Joystick>())
            if (lift || name == null && j.name.StartsWith("Tank") || j.name == name)
            {
                j.JSK_Direction = new Vector2(x, y);
                j.JSK_TouchForce = lift ? 0 : 100;
            }
    }

    /// <summary>What the screen would show of an object: active, position, scale, rotation, and its text, fill, value,
    /// sound, animator parameters or particles.</summary>
    public static string Show(string name)
    {
        GameObject go = GameObject.Find(name) ?? Engine.FindAny(name);
        if (go == null) return name + ": (none)";
        string s = name + ": active=" + go.activeInHierarchy + " position=" + go.transform.position + " scale=" + go.transform.localScale
            + " rotation=" + go.transform.eulerAngles;
        if (go.GetComponent<TextMesh>() != null) s += " text=\"" + go.GetComponent<TextMesh>().text + "\"";
        if (go.GetComponent<UILabel>() != null) s += " text=\"" + go.GetComponent<UILabel>().text + "\"";
        if (go.GetComponent<UISprite>() != null) s += " fill=" + go.GetComponent<UISprite>().fillAmount;
        if (go.GetComponent<UISlider>() != null) s += " value=" + go.GetComponent<UISlider>().value;
        AudioSource a = go.GetComponent<AudioSource>();
        if (a != null) s += " playing=" + a.isPlaying + " played=" + a.PlayCount;
        Animator an = go.GetComponent<Animator>();
        if (an != null) s += " parameters={" + string.Join(", ", an.Parameters.Select(p => p.Key + "=" + p.Value)) + "}";
        if (go.GetComponent<ParticleEmitter>() != null) s += " emit=" + go.GetComponent<ParticleEmitter>().emit;
        if (go.GetComponent<ParticleSystem>() != null) s += " particles=" + go.GetComponent<ParticleSystem>().isPlaying;
        return s;
    }
}
