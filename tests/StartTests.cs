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
}
