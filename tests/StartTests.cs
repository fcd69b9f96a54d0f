/*
 * Checks start-up: the main menu shows the version, every other screen is inactive and the turn
 * clock is paused. It also runs the example host's Main on scripted console input to show that a
 * line it cannot apply does not stop it from reading later commands.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class StartTests
{
    [Fact]
    public void StartShowsMainMenuWithVersionAndHidesTheOtherScreens()
    {
        Game game = Scene.Load();

        Assert.True(game.MainUI.gameObject.activeInHierarchy);
        Assert.Contains(GlobaleData.GetGameVersion(), Scene.Text("Game/mainUI/version"));
        Component[] others = { game.FuncUI, game.YuanGongUI, game.PopBox, game.ZhaoPingUI, game.TipsUI, game.LogTextUI,
            game.MonthSettleUI, game.SaveFileUI, game.ChengJiuUI, game.SetUI, game.OtherUI, game.PoChanUI, game.InputUI,
            game.ReportUI, game.CommonLIstUI, game.ZhaoPinSetUI, game.NewProjectUI, game.ProjectDetail, game.YuanGongDetail, game.SheBeiUI };
        foreach (Component screen in others)
        {
            Assert.False(screen.gameObject.activeSelf, screen.name);
        }
        Assert.True(Game.TurnBased.IsPause);
    }

    [Fact]
    public void HostGoesOnAfterAnArgumentOfTheWrongForm()
    {
        Scene.NewDataDir();
        EngineLoop.Reset();
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        // Three commands: an unknown sound, a set whose value has the wrong form, then
        // MainUI.Begin; only the third's visible result is checked.
        Console.SetIn(new StringReader("MusicManager.PlayMusic NoSuchSound\nset Game/reportUI/list0=abc\nMainUI.Begin\n"));
        Console.SetOut(output);
        try
        {
            // Main is non-public and static in the Example assembly, so it is located by
            // reflection and called with no arguments.
            Type.GetType("Program, Example").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        }
        finally
        {
            // Console output is restored in finally so later tests do not write into this
            // StringWriter.
            Console.SetOut(console);
        }
        Assert.Contains("Game/popBox/plane/title: 新手指引", output.ToString());
    }
}
