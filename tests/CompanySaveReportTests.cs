/*
 * Drives a seeded new game through its UI to check the company screen, the save slots and the
 * report log. Helpers find objects by scene path and press buttons through Scene. Days runs engine
 * frames until the day count grows by n, answering any open pop-up with its second button.
 * StudioWithStaff builds the shared starting state: one hire working on project 1. Save tests work
 * on studio_n.xml files under the persistent data path, and some reload the scene with the same
 * data directory to see what survives.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// 公司概况, 存档/读档, 日志
[Collection("engine")]
public class CompanySaveReportTests
{
    /// <summary>
    /// Scene paths of fixed UI objects; tests append child names such as a slot index or a cell's
    /// text name.
    /// </summary>
    const string Slot = "Game/savefileUI/Scroll View/";
    const string Box = "Game/popBox/plane/des";
    const string Cell2 = "Game/seibeilUI/rootNode/cell2/";
    const string Top = "Game/funcUI/top/";
    const string SheBei = "Game/seibeilUI/rootNode/";

    static GameDataManager Data => Game.GameDataManager;

    static T At<T>(string path) => GameObject.Find(path).GetComponent<T>();

    /// <summary>
    /// Slot n lives in studio_n.xml under the persistent data path; slot 0 is the automatic save,
    /// which the tests expect to be refused by hand.
    /// </summary>
    static string SlotPath(int index) => Path.Combine(Application.persistentDataPath, "studio_" + index + ".xml");

    static void Press(string path) => Scene.Press(path);

    /// <summary>
    /// Renders a list as text: one line per active ScroViewCell, with its active Text labels joined
    /// by '|'. Inactive pooled cells drop out, so only what is shown gets compared.
    /// </summary>
    static string Cells(string listPath)
    {
        return string.Join("\n", GameObject.Find(listPath).GetComponentsInChildren<ScroViewCell>(false)
            .Select(c => string.Join("|", c.gameObject.GetComponentsInChildren<Text>(false).Select(t => t.text))));
    }

    static string[] ReportRows() =>
        GameObject.Find("Game/reportUI/list0/Content").GetComponentsInChildren<Text>(false).Select(t => t.text).ToArray();

    static Game NewGame()
    {
        // A fixed seed keeps applicants and random events the same on each run, so exact texts can
        // be asserted.
        UnityEngine.Random.InitState(7);
        return Scene.NewGame("卡卡");
    }

    // 让时间走 n 天, 弹框一律选第二个按钮, 暂停了就继续
    static void Days(int n)
    {
        // The target is counted from the current day. IsPause is cleared before every frame, so a
        // pause raised during a frame cannot stall the loop; time is left paused at the end.
        int end = Data.Day + n;
        while (Data.Day < end)
        {
            if (Game.Instance.PopBox.IsShowIng())
            {
                Game.Instance.PopBox.BtnClickEvent(1);
            }
            Game.TurnBased.IsPause = false;
            EngineLoop.RunFrame();
        }
        Game.TurnBased.IsPause = true;
    }

    // 校园招聘, 录用第一位应聘者, 立项《星海》并让他开发 (到第10天)
    static PeopleInfo StudioWithStaff(Game game, string projectName = "星海")
    {
        // Starts campus recruiting with wages of 3,000 to 9,000, presses speed twice and waits six
        // days for applicants.
        game.FuncUI.ZhaoPingClick();
        game.ZhaoPingUI.ZhaoPinFunClick(0);
        At<InputField>("Game/zhaopinSetUI/inputfield_wagesMin").text = "3000";
        At<InputField>("Game/zhaopinSetUI/inputfield_wagesMax").text = "9000";
        game.ZhaoPinSetUI.BtnClickEvent(0);
        game.FuncUI.SuDuClick();
        game.FuncUI.SuDuClick();
        Days(6);
        // Hires the first applicant: its button, then the first row of the list shown next, then
        // confirm.
        Press("Game/zhaoPingUI/Scroll View/0/Panel/btn1");
        Press("Game/commonListUI/list/0");
        game.PopBox.BtnClickEvent(0);
        game.CommonLIstUI.BackClick();
        game.ZhaoPingUI.BackClick();

        // Creates project 1 and assigns the hire to it in data rather than through the UI. From
        // day 1, six days plus three end on day 10, the date the save test checks.
        game.FuncUI.NewProjectClick();
        At<InputField>("Game/newprojectSetUI/inputfieldName").text = projectName;
        game.NewProjectUI.BtnClickEvent(0);
        List<CellDataInfo> staff;
        Data.GetPeoPleList(out staff);
        PeopleInfo peo = (PeopleInfo)staff[0];
        Data.GetProjectInfoByNum(1).AddPeopleInfo(peo);
        Days(3);
        return peo;
    }

    [Fact]
    public void Company_ShowsTargetSeatsRent_BuysSeats_SetsHours()
    {
        Game game = NewGame();
        // Tab 2 is the company screen: target, money, and seats 0/10 with 7,000 rent on a new
        // game.
        game.FuncUI.ClickFunc(2);
        Assert.Equal("目标：工作室资金达到20亿", Scene.Text(SheBei + "cell0/text1"));
        Assert.Equal("当前进度     资金：¥500,000", Scene.Text(SheBei + "cell0/text2"));
        Assert.Equal("工位：0/10\n月租金：¥7,000", Scene.Text(SheBei + "cell1/text1"));

        game.SheBeiUI.Time1ToggleClick(0);
        game.SheBeiUI.Time2ToggleClick(3);
        // Sets the Sunday toggle as a click would, then calls its handler.
        At<Toggle>(Cell2 + "time3/Panel/1").isOn = true;
        game.SheBeiUI.Time3ToggleClick(1);

        game.SheBeiUI.AddGongWeiClick();
        // One step on the number picker makes the purchase 2 seats, as the box text 10 → 12 shows.
        // The price comes from GetPosNumCost rather than a fixed figure.
        game.PopBox.NumClickEvent(1);
        int cost = GlobaleData.GetPosNumCost(2, 1);
        Assert.Equal($"购买2个工位\n工位：10 → 12\n费用：{LgManager.GetMoneyStr(cost)}", Scene.Text(Box));
        game.PopBox.BtnClickEvent(0);
        Assert.Equal((500000 - cost, "新增了2个工位"), (Data.HotelMoney, Scene.Text("Game/logTextUI/des")));
        Assert.Equal("工位：0/12\n月租金：¥8,600", Scene.Text(SheBei + "cell1/text1"));

        // Leaving and reopening the tab checks that hours and weekend choices were stored and are
        // redrawn from data.
        game.FuncUI.ClickFunc(0);
        game.FuncUI.ClickFunc(2);
        Assert.Equal((0, 3, false, true), (Data.GetTime1(), Data.GetTime2(), Data.GetIsSaturday(), Data.GetIsSunday()));
        Assert.Equal(new[] { true, true, false, true },
            new[] { "time1/Panel/0", "time2/Panel/3", "time3/Panel/0", "time3/Panel/1" }.Select(p => At<Toggle>(Cell2 + p).isOn));
    }

    [Fact]
    public void Company_HoursDriveProgress_TooLittleMoneyRefused_TargetMet()
    {
        Game game = NewGame();
        PeopleInfo peo = StudioWithStaff(game);
        Projectinfo project = Data.GetProjectInfoByNum(1);
        TimeInfo saturday = GlobaleData.GetTimeInfo(6);
        TimeInfo monday = GlobaleData.GetTimeInfo(8);
        // Monday output is the baseline, and the Saturday day yields 0 with default hours. Longer
        // hours (Time2 option 4) raise Monday output, and the first weekend toggle makes Saturday
        // productive.
        float normal = project.GetAddFinishValue(peo, monday);
        Assert.Equal(0f, project.GetAddFinishValue(peo, saturday));
        game.FuncUI.ClickFunc(2);
        game.SheBeiUI.Time2ToggleClick(4);
        Assert.True(normal < project.GetAddFinishValue(peo, monday));
        At<Toggle>(Cell2 + "time3/Panel/0").isOn = true;
        game.SheBeiUI.Time3ToggleClick(0);
        Assert.True(0f < project.GetAddFinishValue(peo, saturday));

        // Leaves 1,000, too little for a seat: the refusal keeps the box open and changes neither
        // seats nor money.
        Data.DeductMoney(Data.HotelMoney - 1000);
        game.SheBeiUI.AddGongWeiClick();
        game.PopBox.BtnClickEvent(0);
        Assert.Equal("资金不足", Scene.Text("Game/logTextUI/des"));
        Assert.Equal((true, 10, 1000L), (game.PopBox.IsShowIng(), Data.GetPosNum(), Data.HotelMoney));

        // Marking the target met switches the progress text and shows the done image.
        Data.SetFinishTarget();
        game.FuncUI.ClickFunc(2);
        Assert.Equal(("当前进度     资金：目标已达成", true), (Scene.Text(SheBei + "cell0/text2"), GameObject.Find(SheBei + "cell0/Image").activeSelf));
    }

    /// <summary>
    /// Collects the main, staff and company screens plus the recruiting list as one string. It
    /// switches tabs, so it ends on the company tab with recruiting closed.
    /// </summary>
    static string ScreenOf(Game game)
    {
        game.FuncUI.ClickFunc(0);
        string main = string.Concat(new[] { "hotel", "totalMoney", "shengwang", "time" }.Select(t => Scene.Text(Top + t))) + Cells("Game/funcUI/Scroll View");
        game.FuncUI.ClickFunc(1);
        string staff = Cells("Game/yuangongUI/Scroll View");
        game.FuncUI.ClickFunc(2);
        game.FuncUI.ZhaoPingClick();
        string rest = Scene.Text(SheBei + "cell1/text1") + Cells("Game/zhaoPingUI/Scroll View");
        game.ZhaoPingUI.BackClick();
        return string.Join("\n", main, staff, rest);
    }

    [Fact]
    public void SaveToSlot1_ThenLoadInFreshScene_BringsTheStudioBack()
    {
        Game game = NewGame();
        // The '&' in the project name has to pass through the XML save file and back unchanged.
        PeopleInfo peo = StudioWithStaff(game, "星&海");
        game.FuncUI.ClickFunc(2);
        game.SheBeiUI.Time1ToggleClick(4);
        Projectinfo project = Data.GetProjectInfoByNum(1);
        Assert.True(0 < project.CodeProValue);
        string before = ScreenOf(game);
        Assert.True(before.Contains("项目：《星&海》") && before.Contains(peo.GetName() + "|") && before.Contains("应聘人数：1"));
        // Event manager state is kept as its serialized text for comparison after the load.
        string events = Data.GameEventM.Save();

        game.FuncUI.ClickFunc(4);
        game.SetUI.SaveFileClick();
        Press(Slot + "1");
        Assert.Equal("<size=30>卡卡工作室</size>\n资金：" + LgManager.GetMoneyStr(Data.HotelMoney) + "\n声望：30", Scene.Text(Slot + "1/text1"));
        string[] when = Scene.Text(Slot + "1/text2").Split('\n');
        Assert.Equal("第1年1月10日（第10天）", when[0]);

        // Reloading the scene with the same data directory leaves the save file as the only
        // carrier of the studio.
        game = Scene.Load(newDataDir: false);
        game.MainUI.Load();
        Press(Slot + "1");
        Assert.Equal("确定要读取存档1吗？未保存的进度将会丢失。", Scene.Text(Box));
        game.PopBox.BtnClickEvent(0);

        Assert.Equal(before, ScreenOf(game));
        Projectinfo loaded = Data.GetProjectInfoByNum(1);
        Assert.Equal((project.ArtProValue, project.CodeProValue, project.GetScoreStr()), (loaded.ArtProValue, loaded.CodeProValue, loaded.GetScoreStr()));
        List<CellDataInfo> members = new List<CellDataInfo>();
        loaded.GetPeoByType(peo.PeoType, members);
        Assert.Equal(peo.GetName(), members.Single().GetName());
        Assert.Equal((4, 0, false, false), (Data.GetTime1(), Data.GetTime2(), Data.GetIsSaturday(), Data.GetIsSunday()));
        Assert.Equal(events, Data.GameEventM.Save());

        // A hire after loading must get job number 2, so the next job number is restored, not
        // restarted at 1.
        game.FuncUI.ZhaoPingClick();
        Press("Game/zhaoPingUI/Scroll View/0/Panel/btn1");
        Press("Game/commonListUI/list/0");
        game.PopBox.BtnClickEvent(0);
        Data.GetPeoPleList(out List<CellDataInfo> staff);
        Assert.Equal(new[] { 1, 2 }, staff.Cast<PeopleInfo>().Select(p => p.JobNumber));
    }

    [Fact]
    public void SaveSlots_Slot0RefusedByHand_OverwriteAsks_EmptyHeaderIsNull()
    {
        Game game = NewGame();
        game.SetUI.SaveFileClick();
        Press(Slot + "0");
        Assert.Equal(("自动存档不能手动覆盖", false), (Scene.Text("Game/logTextUI/des"), File.Exists(SlotPath(0))));

        Press(Slot + "1");
        // Slot 0 wrote nothing, and a first save into slot 1 asks nothing. A second save asks to
        // overwrite: button 1 cancels and keeps the file, and button 0 writes the new money.
        Assert.False(game.PopBox.IsShowIng());
        string first = File.ReadAllText(SlotPath(1));
        Data.AddMoney(1);
        Press(Slot + "1");
        Assert.Equal("存档1已有记录，确定要覆盖吗？", Scene.Text(Box));
        game.PopBox.BtnClickEvent(1);
        Assert.Equal(first, File.ReadAllText(SlotPath(1)));
        Press(Slot + "1");
        game.PopBox.BtnClickEvent(0);
        Assert.Contains("money=\"500001\"", File.ReadAllText(SlotPath(1)));

        // The header is preset with false and 9 so the test sees OpenFileHeader reset it to empty
        // for a slot without a file.
        FileInfo empty = new FileInfo { Index = 5, IsNull = false, timeLong = 9 };
        Assert.False(Data.OpenFileHeader(empty));
        Assert.Equal((true, 0L), (empty.IsNull, empty.timeLong));
    }

    [Fact]
    public void SaveSlots_UnlockAfterAd_KeptAcrossRuns_CappedAt20()
    {
        Game game = NewGame();
        game.SetUI.SaveFileClick();
        // A new game offers slots 0 and 1. Confirming the ad box, whose ad call reports the ad as
        // watched, unlocks slot 2 and shows slot 3 locked.
        Assert.Equal((false, true), (GameObject.Find(Slot + "1/unlock").activeSelf, GameObject.Find(Slot + "2/unlock").activeSelf));
        Press(Slot + "2");
        Assert.Equal("观看一段广告即可解锁一个新的存档位，确定吗？", Scene.Text(Box));
        game.PopBox.BtnClickEvent(0);
        Assert.Equal((3, false, true), (Data.GetFileCount(), GameObject.Find(Slot + "2/unlock").activeSelf, GameObject.Find(Slot + "3/unlock").activeSelf));

        Scene.Load(newDataDir: false);
        Assert.Equal(3, Data.GetFileCount());
        // Thirty more unlocks take the count from 3 to 33. After a reload it reads 20: slot 19 is
        // open and slot 20 does not exist.
        Enumerable.Range(0, 30).ToList().ForEach(i => Data.AddFileCount());
        Scene.Load(newDataDir: false).MainUI.Load();
        Assert.Equal((20, false), (Data.GetFileCount(), GameObject.Find(Slot + "19/unlock").activeSelf));
        Assert.Null(GameObject.Find(Slot + "20"));
    }

    [Fact]
    public void SaveSlots_DeleteAsks_BackToMenuSavesAndLoadsAuto_ExitSaves()
    {
        Game game = NewGame();
        game.SetUI.SaveFileClick();
        Press(Slot + "1");
        Press(Slot + "1/del");
        Assert.Equal("确定要删除存档1吗？", Scene.Text(Box));
        game.PopBox.BtnClickEvent(0);
        Assert.Equal((false, ""), (File.Exists(SlotPath(1)), Scene.Text(Slot + "1/text1")));

        // Going back to the main menu writes the autosave and chengjiu.xml.
        game.FuncUI.ClickFunc(4);
        game.SetUI.BackMainClick();
        game.PopBox.BtnClickEvent(0);
        Assert.True(game.MainUI.gameObject.activeSelf);
        Assert.True(File.Exists(SlotPath(0)) && File.Exists(Path.Combine(Application.persistentDataPath, "chengjiu.xml")));

        game.MainUI.Load();
        Press(Slot + "0");
        Assert.Equal("确定要读取自动存档吗？", Scene.Text(Box));
        game.PopBox.BtnClickEvent(0);
        Assert.Equal("卡卡工作室", Scene.Text(Top + "hotel"));
        // The autosave is deleted first, so finding it after quitting shows that EndGameClick
        // wrote it.
        File.Delete(SlotPath(0));
        game.SetUI.EndGameClick();
        game.PopBox.BtnClickEvent(0);
        Assert.True(EngineLoop.QuitRequested && File.Exists(SlotPath(0)));
    }

    [Fact]
    public void Reports_ListWhatHappenedInOrder_BackResumes()
    {
        Game game = NewGame();
        PeopleInfo peo = StudioWithStaff(game);
        game.FuncUI.RunClick();
        game.FuncUI.ReportClick();
        // Opening the report pauses time, and its rows match GetReportStr entry for entry.
        Assert.True(Game.TurnBased.IsPause);
        string[] lines = ReportRows();
        Assert.Equal(Data.GetReportStr(), lines);
        Assert.Equal(new[] { "卡卡工作室成立了！", "校园招聘已开始，请耐心等待应聘者。", "♢  第1年1月1日", "-----------------" }, lines.Take(4));
        int paid = System.Array.IndexOf(lines, "获得预约奖励¥100,000");
        int hired = System.Array.IndexOf(lines, "新程序「" + peo.GetName() + "」加入了工作室");
        // The gift is logged after the first day header and before the hire, and the project line
        // directly follows the hire.
        Assert.True(4 < paid && paid < hired && lines[hired + 1] == "新项目《星海》立项了！");
        Assert.Equal("♢  第1年1月10日", lines.Last());

        game.ReportUI.BackClick();
        // Back hides the report and resumes time; 70 frames then take the day from 10 to 11.
        Assert.Equal((false, false), (game.ReportUI.gameObject.activeSelf, Game.TurnBased.IsPause));
        Scene.Frames(70);
        Assert.Equal(11, Data.Day);
    }

    [Fact]
    public void Reports_AfterAMonthShowTheNewestEntries_ScrolledToTheTopTheFirst()
    {
        Game game = NewGame();
        Days(30);
        game.FuncUI.ReportClick();
        string[] rows = ReportRows();
        // After a month the list holds fewer rows than the report has entries and shows the newest
        // ones. It ends at the first day of month 2 and includes the rent line.
        Assert.True(rows.Length < Data.GetReportStr().Count);
        Assert.Equal(Data.GetReportStr().TakeLast(rows.Length), rows);
        Assert.Equal("♢  第1年2月1日", rows.Last());
        Assert.Contains(rows, row => row.StartsWith("租金：¥7,000"));

        // Scrolling to the top (y 1) brings the oldest entry back as the first row.
        GameObject.Find("Game/reportUI/list0").GetComponent<ScrollRect>().normalizedPosition = new Vector2(0, 1);
        Assert.Equal("卡卡工作室成立了！", ReportRows()[0]);
    }

    /// <summary>
    /// One seat costs 12,000 in year 1 and 31,000 in year 30. Bulk buys cost less per seat: 10 for
    /// 108,000 is 10,800 each, and 40 for 360,000 is 9,000 each.
    /// </summary>
    [Theory]
    [InlineData(1, 1, 12000)]
    [InlineData(10, 1, 108000)]
    [InlineData(40, 1, 360000)]
    [InlineData(1, 30, 31000)]
    public void GetPosNumCost(int num, int year, int cost)
    {
        Assert.Equal(cost, GlobaleData.GetPosNumCost(num, year));
    }
}
