/*
 * Each test starts from a fresh engine, a fresh data folder and the scripts' static fields back at
 * their defaults, and drives the host's own scene builders and commands.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly Host host = new Host();
    protected readonly string folder = Directory.CreateTempSubdirectory("game-test").FullName;

    /// <summary>The example settings, with the data folder moved into this test's folder.</summary>
    protected readonly JsonNode settings = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "settings.json")));

    /// <summary>Writes this test's settings and points a fresh engine at them.</summary>
    protected void Prepare()
    {
        settings["dataPath"] = Path.Combine(folder, "data");
        string path = Path.Combine(folder, "settings.json");
        File.WriteAllText(path, settings.ToJsonString());
        Engine.SettingsPath = path;
        Engine.Reset();
    }

    protected string Start(string scene)
    {
        Prepare();
        ResetScripts();
        return host.Start(scene);
    }

    /// <summary>A start after the tutorial was passed once: Splash goes to Login.</summary>
    protected string StartAtLogin()
    {
        Prepare();
        PlayerPrefs.SetString("TestPassed", "yes");
        return Start("Splash");
    }

    protected static string Scene
    {
        get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; }
    }

    protected static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static int Count(Piece[,] pieces)
    {
        return pieces.Cast<Piece>().Count(p => p != null);
    }

    /// <summary>Checks that a clock text ("Timer", then minutes:seconds:milliseconds) shows this time.</summary>
    protected static void AssertClock(float time, string clock)
    {
        int[] parts = clock.Split('\n', ':').Skip(1).Select(int.Parse).ToArray();
        Assert.Equal(time, parts[0] * 60 + parts[1] + parts[2] / 1000.0, 0.002);
    }

    /// <summary>Runs the commands and returns everything they printed.</summary>
    protected string Run(params string[] commands)
    {
        return string.Concat(commands.Select(host.Run));
    }

    /// <summary>Puts every static field of the scripts back to its default and runs its initializer again.</summary>
    static void ResetScripts()
    {
        HashSet<Type> types = new HashSet<Type>();
        foreach (Type type in typeof(Piece).Assembly.GetTypes())
        {
            for (Type t = type; t != null && t.Assembly == typeof(Piece).Assembly; t = t.BaseType)
            {
                if (!t.ContainsGenericParameters)
                {
                    types.Add(t);
                }
            }
        }
        foreach (Type type in types)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!field.IsLiteral && !field.IsInitOnly)
                {
                    field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                }
            }
            RunInitializer(type);
        }
    }

    /// <summary>
    /// Runs the type's static initializer again. ConstructorInfo.Invoke does not rerun an initializer
    /// that has already run (the static fields would stay null), so it is called from emitted code.
    /// </summary>
    static void RunInitializer(Type type)
    {
        ConstructorInfo initializer = type.TypeInitializer;
        if (initializer == null)
        {
            return;
        }
        System.Reflection.Emit.DynamicMethod rerun = new System.Reflection.Emit.DynamicMethod("Rerun" + type.Name, null, Type.EmptyTypes, type, true);
        System.Reflection.Emit.ILGenerator il = rerun.GetILGenerator();
        il.Emit(System.Reflection.Emit.OpCodes.Call, initializer);
        il.Emit(System.Reflection.Emit.OpCodes.Ret);
        rerun.Invoke(null, null);
    }

    public void Dispose()
    {
        Directory.Delete(folder, true);
    }
}
