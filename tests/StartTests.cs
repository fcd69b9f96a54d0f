using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

[Collection("engine")]
public class StartTests
{
    static string TextAt(string path)
    {
        return GameObject.Find(path).GetComponent<Text>().text;
    }

    [Fact]
    public void StartShowsMainMenuWithVersionAndHidesTheOtherScreens()
    {
        Game game = Scene.Load();

        Assert.True(game.MainUI.gameObject.activeInHierarchy);
        Assert.Contains(GlobaleData.GetGameVersion(), TextAt("Game/mainUI/version"));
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
    public void AchievementsCountFinishAndSurviveSaveAndInit()
    {
        Scene.Load();
        Game.Instance.BeginGame("测试");
        ChengJiuManager chengjiu = Game.GameDataManager.ChengJiuM;
        List<CellDataInfo> list = new List<CellDataInfo>();
        Assert.Equal(0, chengjiu.GetChengJiuList(list));
        Assert.Equal(24, list.Count);

        chengjiu.AddStudioNameCount();
        for (int i = 0; i < 6; i++)
        {
            chengjiu.AddPalyAdsCount();
        }
        chengjiu.DailySettlement(Game.GameDataManager.Day);
        Assert.Equal(2, chengjiu.GetChengJiuList(new List<CellDataInfo>()));

        chengjiu.Save();
        chengjiu.Reset();
        Assert.Equal(0, chengjiu.GetPlayAdsCount());
        chengjiu.InitInfo();
        list.Clear();
        Assert.Equal(2, chengjiu.GetChengJiuList(list));
        Assert.Equal(6, chengjiu.GetPlayAdsCount());
        Assert.Equal(1, chengjiu.GetStudioNameCount());
        Assert.True(((ChengJiuInfo)list[(int)ChengJiuType.ChengJiuType_playads_5]).IsFinish);
        Assert.False(((ChengJiuInfo)list[(int)ChengJiuType.ChengJiuType_playads_15]).IsFinish);
    }

    [Fact]
    public void ScroViewListShowsReusesHidesCellsAndPassesAPress()
    {
        Scene.Load();
        ScroViewList scroViewList = new GameObject("list").AddComponent<ScroViewList>();
        scroViewList.InitInfo();
        List<string> updated = new List<string>();
        CellDataInfo pressed = null;
        scroViewList.onUpdateDelegate = (cell, data) => updated.Add(cell.name + "=" + ((StringInfo)data).str1);
        scroViewList.onClickDelegate = data => pressed = data;

        StringInfo a = new StringInfo { str1 = "a" };
        StringInfo b = new StringInfo { str1 = "b" };
        scroViewList.UpdateShow(new List<CellDataInfo> { a, b }, true);
        Assert.Equal(new[] { "0=a", "1=b" }, updated);
        GameObject cell1 = GameObject.Find("list/1");
        Assert.True(cell1.activeInHierarchy);

        updated.Clear();
        scroViewList.UpdateShow(new List<CellDataInfo> { b }, false);
        Assert.Equal(new[] { "0=b" }, updated);
        Assert.False(cell1.activeSelf);
        Assert.Same(cell1, GameObject.Find("list/1"));

        GameObject cell0 = GameObject.Find("list/0");
        EventSystem.current.SetSelectedGameObject(cell0);
        cell0.GetComponent<Button>().onClick.Invoke();
        Assert.Same(b, pressed);

        scroViewList.HideAllCell();
        Assert.False(cell0.activeSelf);
        scroViewList.RemoveAllCell();
        Assert.Null(GameObject.Find("list/0"));
    }
}
