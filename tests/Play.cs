// Test helpers: a fresh game (engine, PlayerPrefs and the game's statics as at process start), scenes loaded through
// the start's own builders, and the start's commands.
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    // The game's statics as at process start. .NET does not rerun a type initializer invoked by reflection, so the
    // first values are kept and each Fresh puts back copies of them.
    static readonly System.Collections.Generic.List<(FieldInfo f, object v)> start = new System.Collections.Generic.List<(FieldInfo, object)>();

    static Play()
    {
        Scenes.Register();
        foreach (Assembly a in new[] { typeof(MainMenu).Assembly, typeof(LeanTween).Assembly })
            foreach (System.Type t in a.GetTypes().Where(t => !t.IsGenericTypeDefinition))
            {
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsLiteral && !f.IsInitOnly) start.Add((f, f.GetValue(null)));
            }
    }

    // Collections and plain objects are copied so one test's changes don't reach the next.
    static object Copy(object v)
    {
        if (v == null || v is string || v is System.Delegate || v.GetType().IsValueType) return v;
        if (v is System.Array a) return a.Clone();
        if (v is System.Collections.ICollection) return System.Activator.CreateInstance(v.GetType(), v);
        return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
    }

    /// <summary>Starts from a clean slate and loads a scene through the start's builders.</summary>
    public static void Fresh(string scene = null)
    {
        Engine.Clear();
        Engine.Output = null;
        PlayerPrefs.DeleteAll();
        foreach (var (f, v) in start) f.SetValue(null, Copy(v));
        Random.seed = 1;
        if (scene != null) Host.Load(scene);
    }

    public static void Do(params string[] commands)
    {
        foreach (string c in commands) Host.Execute(c);
    }

    /// <summary>The scene object of that name, active or not.</summary>
    public static GameObject Obj(string name)
    {
        return Engine.FindAny(name);
    }

    public static T Get<T>(string name) where T : Component
    {
        return Obj(name).GetComponent<T>();
    }
}
