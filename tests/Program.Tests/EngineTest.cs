using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using CandyCoded.HapticFeedback;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the program afresh: engine state cleared, a new persistent data folder, the example's scenes.</summary>
public abstract class EngineTest : IDisposable
{
    protected EngineTest()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "program-test-" + Guid.NewGuid().ToString("N"));
        ResetProcess();
        AndroidDevice.HapticFeedback.Clear();
        Scenes.Register();
    }

    /// <summary>Quits and starts the program again on the same saved data, as a restart on the device does.</summary>
    protected static void Restart(int scene = 0)
    {
        EngineLoop.SendApplicationMessage("OnApplicationQuit");
        ResetProcess();
        SceneManager.LoadScene(scene);
    }

    /// <summary>What a new process starts with: the engine cleared and the game's static fields at their initial values.</summary>
    private static void ResetProcess()
    {
        EngineLoop.Reset();
        foreach (Assembly game in new[] { typeof(Singleton<>).Assembly, typeof(HapticFeedbackController).Assembly })
            foreach (Type type in game.GetTypes().Where(t => !t.ContainsGenericParameters))
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                if (type.TypeInitializer == null) continue;
                var rerun = new DynamicMethod("cctor", null, Type.EmptyTypes, type.Module, true);
                ILGenerator il = rerun.GetILGenerator();
                il.Emit(OpCodes.Call, type.TypeInitializer);
                il.Emit(OpCodes.Ret);
                rerun.Invoke(null, null);
            }
    }

    /// <summary>Holds the on-screen stick for the seconds, then lets go.</summary>
    protected static void Walk(float h, float v, float seconds)
    {
        Joystick stick = UnityEngine.Object.FindObjectOfType<Joystick>();
        stick.SetInput(h, v);
        EngineLoop.Run(seconds);
        stick.SetInput(0f, 0f);
        EngineLoop.Run(0.1f);
    }

    /// <summary>Runs until the condition holds, failing after the seconds given; returns the seconds it took.</summary>
    protected static float RunUntil(Func<bool> condition, float seconds)
    {
        float start = Time.time;
        while (!condition())
        {
            Assert.True(Time.time - start < seconds, "timed out");
            EngineLoop.Step(1f / 60f);
        }
        return Time.time - start;
    }

    protected static void Click(string path) => GameObject.Find(path).GetComponent<UnityEngine.UI.Button>().Click();

    protected static int Money => PlayerManager.Instance.TotalMoney;

    public void Dispose()
    {
        EngineLoop.SendApplicationMessage("OnApplicationQuit");
        EngineLoop.Reset();
    }
}
