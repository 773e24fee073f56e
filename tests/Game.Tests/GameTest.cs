using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh program: the game's static fields back to their first values,
/// no objects, and its own data folder.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Engine.Reset();
        foreach (Type type in typeof(GlobalData).Assembly.GetTypes())
        {
            if (type.IsGenericTypeDefinition)
            {
                continue;
            }
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!f.IsLiteral && !f.IsInitOnly)
                {
                    f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                }
            }
            if (type.TypeInitializer != null)
            {
                // Reflection will not run a type initializer twice; a call from IL does.
                DynamicMethod rerun = new DynamicMethod("rerun", null, Type.EmptyTypes, type.Module, true);
                ILGenerator il = rerun.GetILGenerator();
                il.Emit(OpCodes.Call, type.TypeInitializer);
                il.Emit(OpCodes.Ret);
                ((Action)rerun.CreateDelegate(typeof(Action)))();
            }
        }
        Application.persistentDataPath = dataPath;
    }

    public virtual void Dispose()
    {
        Engine.Reset();
        if (Directory.Exists(dataPath))
        {
            Directory.Delete(dataPath, true);
        }
    }
}
