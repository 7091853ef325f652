/*
 * Drives the menu scene through Play and Host, checking which panels are shown, the button sound,
 * quitting, and which hero the game scene loads. Each test restarts the menu through Start or
 * Hero, which begins a fresh capture of printed output. The string returned by Do holds only what
 * was printed during its own commands.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
    [Fact]
    public void M1_PanelsSwitchWithButtonSound()
    {
        string said = Start("Menu");
        // GameObject.Find only finds active objects, so these checks show that only the main panel
        // is showing at start.
        Assert.True(GameObject.Find("MainMenu") != null);
        Assert.True(GameObject.Find("SelectMenu") == null);
        said += Do("click GoToSelectMenu");
        Assert.True(GameObject.Find("MainMenu") == null);
        Assert.True(GameObject.Find("ChoicAmiya") != null);
        said += Do("click GoToMainMenu");
        Assert.True(GameObject.Find("GoToSelectMenu") != null);
        Assert.True(GameObject.Find("SelectMenu") == null);
        // Count matches whole trimmed lines, so the two clicks must each print the button sound
        // exactly once.
        Assert.Equal(2, Count(said, "sound Button_Voice"));
    }

    [Fact]
    public void M2_QuitEndsTheHost()
    {
        var output = new StringWriter();
        Console.SetOut(output);
        // The scripted input quits first, so the assertion below requires that the later "show"
        // command prints nothing.
        Console.SetIn(new StringReader("click QuitGame\nshow\n"));
        Host.Main(new string[0]);
        Assert.EndsWith("sound Button_Voice\nquit\n", output.ToString().Replace("\r", ""));
    }

    [Theory]
    [InlineData("ChoicAmiya", "Amiya", "Skadi")]
    [InlineData("ChoicSkadi", "Skadi", "Amiya")]
    public void M3_ChoiceKeepsOnlyThatHero(string button, string chosen, string other)
    {
        string said = Hero(button);
        Assert.Contains("loaded scene " + Scenes.Game, said);
        Assert.Equal(chosen, GameData.Instance.MenuChoiceCharacter);
        Assert.True(GameObject.Find(chosen) != null);
        Assert.True(GameObject.Find(other) == null);
    }

    [Fact]
    public void M4_XKeyLoadsBothHeroes()
    {
        // "X" presses the key on the main menu itself, skipping the select panel.
        string said = Hero("X");
        Assert.Contains("sound Button_Voice", said);
        Assert.Equal("Amiya+Skadi", GameData.Instance.MenuChoiceCharacter);
        Assert.True(GameObject.Find("Amiya") != null && GameObject.Find("Skadi") != null);
    }

    [Fact]
    public void M5_GameDataSurvivesAndItsCopyGoes()
    {
        Hero("ChoicSkadi");
        GameData kept = GameData.Instance;
        // The test expects the reloaded menu to drop the GameData copy its scene brings and keep
        // the first instance with its choice.
        Do("press Reset", "wait 0.04");
        Assert.True(GameObject.Find("MenuControll") != null);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<GameData>());
        Assert.Same(kept, UnityEngine.Object.FindObjectOfType<GameData>());
        Assert.Equal("Skadi", GameData.Instance.MenuChoiceCharacter);
    }
}
