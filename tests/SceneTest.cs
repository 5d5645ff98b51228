using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a reset engine and its own data folder, builds its scene with the
/// example's builders and plays it with the example's steps.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.Reset();
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Directory.CreateTempSubdirectory().FullName);
        Scenes.Register();
    }

    protected static void Run(params string[] steps) => Array.ForEach(steps, Program.Step);
    protected static T Find<T>(string name) where T : Component => Program.Find<T>(name);
}
