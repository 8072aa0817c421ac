// Scene builders: what the scene files hold in Unity (objects, tags, components, wired inspector fields, prefabs),
// written in code. Art is left out: every object is a blank placeholder.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
    public const int Levels = 16;

    /// <summary>Registers every scene the code loads; "MainMenu" is build index 0.</summary>
    public static void Register()
    {
        Engine.RegisterScene("MainMenu", MenuScene);
        Engine.RegisterScene("LocaleSelection", LocaleScene);
        Engine.RegisterScene("LoadingScene", () => Obj("SwitchScreen").AddComponent<SwitchScreenScript>());
        Engine.RegisterScene("ServerLogin", ServerLogin);
        Engine.RegisterScene("LevelScene1", TutorialLevel);
        for (int n = 2; n <= Levels; n++)
        {
            int level = n;
            Engine.RegisterScene("LevelScene" + n, () => CombatLevel(level));
        }
        Engine.RegisterScene("DragonSceneContracts", () => CombatLevel(-1));
        Engine.RegisterScene("LevelScene", () => CombatLevel(0));
    }

    /// <summary>The login belongs to the server stand-in, so this scene only hands on to the menu.</summary>
    static void ServerLogin()
    {
        SwitchScreenScript.Target = "MainMenu";
        Obj("SwitchScreen").AddComponent<SwitchScreenScript>();
    }

    public static GameObject Obj(string name, Transform parent = null, string tag = null, Vector3 position = default(Vector3))
    {
        GameObject go = new GameObject(name);
        if (tag != null) go.tag = tag;
        if (parent != null) go.transform.parent = parent;
        go.transform.localPosition = position;
        return go;
    }

    public static T Add<T>(GameObject go, Action<T> set = null) where T : Component
    {
        T c = go.AddComponent<T>();
        // Unity serializes a script's array fields as empty arrays, never null.
        foreach (FieldInfo f in Fields(typeof(T)))
            if (f.FieldType.IsArray && f.GetValue(c) == null) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
        if (set != null) set(c);
        return c;
    }

    /// <summary>Sets an inspector field by name, private [SerializeField] ones included.</summary>
    public static void Set(object c, string field, object value)
    {
        c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(c, value);
    }

    /// <summary>Fills every unassigned inspector field of c that holds a GameObject, Transform or component with a new
    /// child object named after the field (recursively for the components it creates). Spec entries: "-Field" leaves
    /// that field empty, "Field=N" makes an array of N children (arrays are left empty otherwise).</summary>
    public static T Fill<T>(T c, params string[] spec) where T : Component
    {
        foreach (FieldInfo f in Fields(c.GetType()))
        {
            Type t = f.FieldType;
            object value = f.GetValue(c);
            if (value is UnityEngine.Object && (UnityEngine.Object)value != null || spec.Contains("-" + f.Name)) continue;
            if (t.IsArray && IsObjectType(t.GetElementType()))
            {
                if (value != null && ((Array)value).Length > 0) continue;
                string n = spec.FirstOrDefault(s => s.StartsWith(f.Name + "="));
                Array a = Array.CreateInstance(t.GetElementType(), n == null ? 0 : int.Parse(n.Substring(f.Name.Length + 1)));
                for (int i = 0; i < a.Length; i++) a.SetValue(Child(c.transform, f.Name + i, t.GetElementType()), i);
                f.SetValue(c, a);
            }
            else if (IsObjectType(t)) f.SetValue(c, Child(c.transform, f.Name, t));
        }
        return c;
    }

    static IEnumerable<FieldInfo> Fields(Type t)
    {
        for (; t != typeof(MonoBehaviour) && t != typeof(Component) && t != null; t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) yield return f;
    }

    static bool IsObjectType(Type t)
    {
        return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t) && !t.IsAbstract;
    }

    static object Child(Transform parent, string name, Type t)
    {
        GameObject go = Obj(name, parent);
        if (t == typeof(GameObject)) return go;
        if (t == typeof(Transform)) return go.transform;
        Component c = (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(t).Invoke(go, null);
        Configure(c);
        return c;
    }

    /// <summary>Inspector defaults for components the fill creates.</summary>
    static void Configure(Component c)
    {
        if (c is AnimateTweenUsingPositionArray)
        {
            // A menu panel: index 0 on screen, 1 off screen, where it starts.
            AnimateTweenUsingPositionArray p = (AnimateTweenUsingPositionArray)c;
            p.positionTarget = new[] { Vector3.zero, new Vector3(0, -1000, 0) };
            p.transform.localPosition = p.positionTarget[1];
        }
        if (c is MonoBehaviour && depth < 3) { depth++; Fill(c); depth--; }
    }

    static int depth;
}
