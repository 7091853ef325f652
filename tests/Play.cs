using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine is static, as Unity's is: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game through the host's scenes and commands, and keeps what it printed.</summary>
static class Play
{
    static StringWriter output = new StringWriter();

    public static string Start(string scene, params string[] commands)
    {
        output = new StringWriter();
        Console.SetOut(output);
        Host.Start(scene);
        return Do(commands);
    }

    /// <summary>Menu, then a hero chosen by its button ("X" for both): the game scene as it stands once loaded.</summary>
    public static string Hero(string choice) =>
        choice == "X" ? Start("Menu", "press X") : Start("Menu", "click GoToSelectMenu", "click " + choice);

    public static string Do(params string[] commands)
    {
        int from = output.GetStringBuilder().Length;
        foreach (string command in commands) Host.Command(command);
        return output.ToString().Substring(from);
    }

    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    /// <summary>The first egg, standing still at x.</summary>
    public static EnemyEgg Egg(float x)
    {
        EnemyEgg egg = Get<EnemyEgg>("Egg");
        egg.speed = 0;
        egg.transform.position = new Vector3(x, 0, 0);
        return egg;
    }

    public static string Anim(string name) => Get<Spine.Unity.SkeletonAnimation>(name).state.GetCurrent(0).Animation.Name;

    public static string Text(string name) => Get<UnityEngine.UI.Text>(name).text;

    public static int Count(string text, string part) => text.Split('\n').Count(l => l.Trim() == part);
}
