// Test helpers: a fresh game (engine, PlayerPrefs and the game's statics as at process start), scenes loaded through
// the start's own builders, and the start's commands.
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    static Play()
    {
        Scenes.Register();
    }

    /// <summary>Starts from a clean slate and loads a scene through the start's builders.</summary>
    public static void Fresh(string scene = null)
    {
        Engine.Clear();
        Engine.Output = null;
        PlayerPrefs.DeleteAll();
        foreach (Assembly a in new[] { typeof(MainMenu).Assembly, typeof(LeanTween).Assembly })
            foreach (System.Type t in a.GetTypes().Where(t => !t.IsGenericTypeDefinition))
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? System.Activator.CreateInstance(f.FieldType) : null);
                if (t.TypeInitializer != null) Rerun(t);
            }
        Random.seed = 1;
        if (scene != null) Host.Load(scene);
    }

    // Runs a type initializer again (ConstructorInfo.Invoke skips one that already ran).
    static void Rerun(System.Type t)
    {
        DynamicMethod d = new DynamicMethod("init", null, null, t, true);
        ILGenerator il = d.GetILGenerator();
        il.Emit(OpCodes.Call, t.TypeInitializer);
        il.Emit(OpCodes.Ret);
        d.Invoke(null, null);
    }

    /// <summary>A fresh game with a country chosen (a level shows its rival's flag); set runs before the scene loads.</summary>
    public static void Level(string scene = "LevelScene2", System.Action set = null)
    {
        Fresh();
        LocaleSelectionManager.SetLocale(0);
        if (set != null) set();
        Host.Load(scene);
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

    public static Vector3 Pos(string name)
    {
        return Obj(name).transform.position;
    }

    public static T Get<T>(string name) where T : Component
    {
        return Obj(name).GetComponent<T>();
    }
}
