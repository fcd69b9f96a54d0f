/*
 * Drives whole games through Scene and EngineLoop to check founding a studio, the day clock, the
 * month-end bill, bankruptcy, sponsorship, save and reload, renaming, calendar math, wages and
 * overdraft refusal. Most tests start from NewGame and read results both from the static
 * Game.GameDataManager and from on-screen texts found by scene path. RunUntil advances frame by
 * frame and answers every open box except the bill, and RunToBill uses it to stop at the first
 * month-end bill. Texts tied to ids are built with Lg, so expectations follow whatever strings are
 * loaded.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// xUnit runs classes in the same collection one at a time, so these tests never overlap while
/// reading and changing the static game, scene and engine state.
/// </summary>
[Collection("engine")]
public class NewGameTimeBillsTests
{
    static string Lg(int id) => LgManager.GetLgById(id);
    /// <summary>
    /// activeSelf is the object's own flag and does not reflect whether a parent is hidden.
    /// </summary>
    static bool Shown(string path) => GameObject.Find(path).activeSelf;
    /// <summary>
    /// The same input field serves both the founding prompt and the rename prompt.
    /// </summary>
    static InputField NameField => GameObject.Find("Game/inputUI/plane/inputNode/InputField").GetComponent<InputField>();
    /// <summary>
    /// Tests read this file's raw text and look for a gameday attribute to tell which day was last
    /// autosaved.
    /// </summary>
    static string SavePath => Application.persistentDataPath + "/studio_0.xml";

    /// <summary>
    /// The default name is the text the rename test expects in the field before any edit.
    /// </summary>
    static Game NewGame(string name = "青柠") => Scene.NewGame(name);

    /// <summary>
    /// The bill is told apart from other boxes only by its title matching Lg(159) while a box is
    /// open.
    /// </summary>
    static bool BillShown(Game game) => game.PopBox.IsShowIng() && Scene.Text("Game/popBox/plane/title") == Lg(159);

    // 像 TurnBased 一样逐帧跑日子, 月底结算以外的事件框选第二个按钮
    static void RunUntil(Game game, System.Func<bool> until)
    {
        // The condition is checked before each frame, so a condition that is already true runs no
        // frames; the 3000 cap ends the loop if the condition never comes true, and the caller's
        // assertions then fail.
        for (int i = 0; i < 3000 && !until(); i++)
        {
            if (game.PopBox.IsShowIng() && !BillShown(game))
            {
                game.PopBox.BtnClickEvent(1);
            }
            // The bill is left open here, so once it appears the loop ends on the next check
            // without the test's own click being taken for it.
            EngineLoop.RunFrame();
        }
    }

    static void RunToBill(Game game)
    {
        game.FuncUI.RunClick();
        RunUntil(game, () => BillShown(game));
        // The first bill opens while Day is still 30, before the date moves into the next month.
        Assert.Equal(30, Game.GameDataManager.Day);
    }

    [Fact]
    public void NewGame_GuideThenNamePromptFoundsTheStudio()
    {
        // Scene.Load gives the main menu without a game; Begin opens the guide box titled Lg(263).
        Game game = Scene.Load();
        game.MainUI.Begin();
        Assert.Equal(Lg(263), Scene.Text("Game/popBox/plane/title"));
        // Four pages: step 0 to 3 maps to ids 259 to 262, button 0 turns the page, and after the
        // fourth click the box closes and the name prompt shows.
        for (int step = 0; step < 4; step++)
        {
            Assert.Equal(Lg(259 + step), Scene.Text("Game/popBox/plane/des"));
            game.PopBox.BtnClickEvent(0);
        }
        Assert.False(game.PopBox.IsShowIng());
        Assert.True(Shown("Game/inputUI"));

        // The first confirm, made before RandomName fills the field, is refused: the prompt stays
        // and IsEnterGame stays false.
        game.InputUI.BtnClickEvent(0);
        Assert.True(Shown("Game/inputUI"));
        Assert.False(game.IsEnterGame);

        // Seeding makes RandomName pick the same name on every run; the test only needs it to be
        // non-empty.
        Random.InitState(3);
        game.InputUI.RandomName();
        string name = NameField.text;
        Assert.NotEqual(string.Empty, name);
        game.InputUI.BtnClickEvent(0);

        Assert.False(Shown("Game/inputUI"));
        Assert.True(game.IsEnterGame);
        Assert.Equal(name + Lg(4), Scene.Text("Game/funcUI/top/hotel"));
        // 500000 appears in 万 short form with no decimals, not in the full-digit form that
        // GetTotalMoneyStr gives for 1234567.
        Assert.Equal("资金：¥50万", Scene.Text("Game/funcUI/top/totalMoney"));
        Assert.Equal(500000, Game.GameDataManager.HotelMoney);
        Assert.Equal("声望：30", Scene.Text("Game/funcUI/top/shengwang"));
        Assert.Equal("第1年1月1日（第1天）", Scene.Text("Game/funcUI/top/time"));
        // A new game begins paused, and the pause marker and TurnBased.IsPause must agree.
        Assert.True(Shown("Game/funcUI/top/pause"));
        Assert.True(Game.TurnBased.IsPause);
        // The first report line records the founding, formatted with Lg(241) and the full studio
        // title.
        Assert.Equal(string.Format(Lg(241), name + Lg(4)), Game.GameDataManager.GetReportStr()[0]);
    }

    [Fact]
    public void Time_RunsDaysRestsOnWeekendPausesAtMonthEndAndAutosaves()
    {
        Random.InitState(1);
        Game game = NewGame();
        // The speed button cycles x1, x1.25, x1.5 and back to x1, so three clicks leave the clock
        // at normal speed for the frame runs below.
        game.FuncUI.SuDuClick();
        Assert.Equal("速度 x1.25", Scene.Text("Game/funcUI/ui/Content/sudu/Text"));
        game.FuncUI.SuDuClick();
        Assert.Equal("速度 x1.5", Scene.Text("Game/funcUI/ui/Content/sudu/Text"));
        game.FuncUI.SuDuClick();
        Assert.Equal("速度 x1", Scene.Text("Game/funcUI/ui/Content/sudu/Text"));

        // Starting the clock sets the run button text to Lg(25) and hides the pause marker.
        game.FuncUI.RunClick();
        Assert.Equal(Lg(25), Scene.Text("Game/funcUI/ui/Content/run/Text"));
        Assert.False(Shown("Game/funcUI/top/pause"));
        RunUntil(game, () => Game.GameDataManager.Day == 6);
        // At day 6 the file still holds gameday 1, so the autosave is not rewritten every day.
        Assert.Contains("gameday=\"1\"", File.ReadAllText(SavePath));
        Assert.Equal("第1年1月6日（第6天）", Scene.Text("Game/funcUI/top/time"));
        Assert.Equal(LgManager.GetWeekName(6), Scene.Text("Game/funcUI/top/week"));
        // Day 6 has weekDay 6; with no weekend work set, the rest node shows instead of the work
        // node.
        Assert.True(Shown("Game/funcUI/xiuxiNode"));
        Assert.False(Shown("Game/funcUI/workNode"));

        // Sunday work is turned on before day 7, which has weekDay 7, so that day shows the work
        // node again.
        Game.GameDataManager.SetSunday(true);
        RunUntil(game, () => Game.GameDataManager.Day == 7);
        Assert.True(Shown("Game/funcUI/workNode"));
        Assert.False(Shown("Game/funcUI/xiuxiNode"));

        RunUntil(game, () => BillShown(game));
        // Button 1 pays the bill; afterwards the clock pauses and the run button shows Lg(26).
        game.PopBox.BtnClickEvent(1);
        // Ten more frames confirm that the clock stays at day 30 instead of running on.
        Scene.Frames(10);
        Assert.True(Game.TurnBased.IsPause);
        Assert.Equal(Lg(26), Scene.Text("Game/funcUI/ui/Content/run/Text"));
        Assert.True(Shown("Game/funcUI/top/pause"));
        Assert.Equal(30, Game.GameDataManager.Day);

        game.FuncUI.RunClick();
        // After resuming, the loop waits until the file holds gameday 31, the first day of month
        // two, in line with the day-1 save seen earlier.
        RunUntil(game, () => File.ReadAllText(SavePath).Contains("gameday=\"31\""));
        Assert.Contains("gameday=\"31\"", File.ReadAllText(SavePath));
        Assert.Equal("第1年2月1日（第31天）", Scene.Text("Game/funcUI/top/time"));
    }

    [Fact]
    public void Bills_DetailsThenPayDeductsRentProjectCostsAndWages()
    {
        Random.InitState(2);
        Game game = NewGame();
        PeopleInfo people = new PeopleInfo();
        // A hire at 6000 on day 1 owes a full month's 6000 at the first bill.
        people.UpdateWages(6000);
        Game.GameDataManager.ZhaoPinPeople(people);
        Projectinfo project = Game.GameDataManager.CreateNewProjectInfo(Game.GameDataManager.GetNewProjectInfoNum());
        project.Name = "小游戏";
        Game.GameDataManager.AddNewProjectInfo(project);

        RunToBill(game);
        // Costs are read after the bill opens, so the box text and the deduction are checked
        // against the same figures.
        long rent = Game.GameDataManager.GetRentCost();
        long cost = Game.GameDataManager.GetProjectMonthCost();
        long wages = Game.GameDataManager.GetMonthWages();
        Assert.Equal(6000, wages);
        string des = Scene.Text("Game/popBox/plane/des");
        // Each bill line is Lg(24) applied to a label id and an amount, and Lg(164) formats the
        // sum of all three.
        Assert.Contains(string.Format(Lg(24), Lg(160), LgManager.GetMoneyStr(rent)), des);
        Assert.Contains(string.Format(Lg(24), Lg(162), LgManager.GetMoneyStr(cost)), des);
        Assert.Contains(string.Format(Lg(24), Lg(163), LgManager.GetMoneyStr(wages)), des);
        Assert.Contains(string.Format(Lg(164), LgManager.GetMoneyStr(rent + cost + wages)), des);

        // Button 0 opens the settlement details instead of paying; BackClick returns to the bill,
        // which is still open for the payment below.
        game.PopBox.BtnClickEvent(0);
        Assert.True(Shown("Game/monthSettleUI"));
        Assert.Equal(string.Format(Lg(24), Lg(95), LgManager.GetProjectName(project)), Scene.Text("Game/monthSettleUI/Scroll View/2/text1"));
        Assert.Contains(string.Format(Lg(24), Lg(162), LgManager.GetMoneyStr(cost)), Scene.Text("Game/monthSettleUI/Scroll View/2/text2"));
        game.MonthSettleUI.BackClick();

        long before = Game.GameDataManager.HotelMoney;
        game.PopBox.BtnClickEvent(1);
        Assert.False(game.PopBox.IsShowIng());
        // Paying subtracts exactly rent + project cost + wages, with wages of 6000 here.
        Assert.Equal(before - rent - cost - wages, Game.GameDataManager.HotelMoney);
    }

    [Fact]
    public void Bills_TooLittleMoneyRefusesThenBankruptcyQuits()
    {
        Random.InitState(2);
        Game game = NewGame("星辰");
        RunToBill(game);
        // The cast to int suits DeductMoney2's argument; the balance is cut to exactly 1000, below
        // the bill's total.
        Game.GameDataManager.DeductMoney2((int)Game.GameDataManager.HotelMoney - 1000);

        // A refused payment leaves the funds untouched, keeps the bill open, logs Lg(46) and shows
        // the pochan button.
        game.PopBox.BtnClickEvent(1);
        Assert.Equal(1000, Game.GameDataManager.HotelMoney);
        Assert.True(game.PopBox.IsShowIng());
        Assert.Equal(Lg(46), Scene.Text("Game/logTextUI/des"));
        Assert.True(Shown("Game/popBox/plane/pochan"));

        game.PopBox.PoChanClick();
        // The bankruptcy text is filled with the studio title and year 1, month 1, day 30.
        Assert.Equal(string.Format(Lg(272), "星辰工作室", 1, 1, 30), Scene.Text("Game/pochanUI/plane/des"));
        game.PoChanUI.PoChangClick();
        // Confirming asks the engine to quit and writes pochan="1" to chengjiu.xml, a file
        // separate from the save.
        Assert.True(EngineLoop.QuitRequested);
        Assert.Contains("pochan=\"1\"", File.ReadAllText(Application.persistentDataPath + "/chengjiu.xml"));
    }

    [Fact]
    public void Sponsor_OnceAMonthOnDay30AddsMoneyAndReports()
    {
        Game game = NewGame();
        // Funds become 500000 + 9500000 = 10000000, so the lower bound before / 20 is 500000 and
        // the allowed gain is 500000 to 600000.
        Game.GameDataManager.AddMoney(9500000);
        // 29 direct NextDay calls, with no frames, move day 1 to day 30, where the zhanzhu button
        // appears.
        for (int i = 1; i < 30; i++)
        {
            game.NextDay();
        }
        Assert.True(Shown("Game/funcUI/top/zhanzhu"));

        // The seed is set just before the click, so the random amount and reputation gain repeat
        // on every run.
        Random.InitState(5);
        long before = Game.GameDataManager.HotelMoney;
        game.FuncUI.ZhanZhuClick();
        Assert.Equal(Lg(266), Scene.Text("Game/popBox/plane/title"));
        game.PopBox.BtnClickEvent(0);

        long gain = Game.GameDataManager.HotelMoney - before;
        Assert.InRange(gain, before / 20, 600000);
        // Reputation starts at 30, so the gain is 0 or 1.
        int reputation = Game.GameDataManager.HotelShengWang - 30;
        Assert.InRange(reputation, 0, 1);
        Assert.Equal(string.Format(Lg(267), LgManager.GetMoneyStr(gain), reputation), Scene.Text("Game/logTextUI/des"));
        // The log line and the newest report line are the same text.
        Assert.Equal(Scene.Text("Game/logTextUI/des"), Game.GameDataManager.GetReportStr()[^1]);
        Assert.False(game.PopBox.IsShowIng());
        Assert.False(Shown("Game/funcUI/top/zhanzhu"));

        // Thirty more days reach day 60, the next month's day 30, where the button is offered
        // again.
        for (int i = 30; i < 60; i++)
        {
            game.NextDay();
        }
        Assert.True(Shown("Game/funcUI/top/zhanzhu"));
    }

    // 存到存档 1 (已有记录时确认覆盖), 重新启动, 从主菜单读取存档 1
    static Game SaveThenLoadSlot1AfterAStart(Game game, bool overwrite)
    {
        // Menu entry 4 leads to SetUI, which opens the slot list.
        game.FuncUI.ClickFunc(4);
        game.SetUI.SaveFileClick();
        Scene.Press("Game/savefileUI/Scroll View/1");
        // An occupied slot asks before overwriting, and button 0 confirms.
        if (overwrite)
        {
            game.PopBox.BtnClickEvent(0);
        }
        // newDataDir: false keeps the data folder, so the slot survives the restart.
        game = Scene.Load(newDataDir: false);
        game.MainUI.Load();
        Scene.Press("Game/savefileUI/Scroll View/1");
        // Button 0 confirms loading the slot; callers must go on with the returned game, not the
        // old one.
        game.PopBox.BtnClickEvent(0);
        return game;
    }

    [Fact]
    public void Sponsor_OfferedInTheMonthOfALoadedSaveButNotAgainByLoadingADay30Save()
    {
        Game game = NewGame();
        for (int i = 1; i < 12; i++)
        {
            game.NextDay();
        }
        // Saved on day 12 and reloaded; reaching day 30 in that loaded month still offers the
        // sponsor.
        game = SaveThenLoadSlot1AfterAStart(game, false);
        Assert.Equal(12, Game.GameDataManager.Day);
        for (int i = 12; i < 30; i++)
        {
            game.NextDay();
        }
        Assert.True(Shown("Game/funcUI/top/zhanzhu"));

        // Saving on day 30 while the button shows and then loading that save hides the button, so
        // the offer is not restored from a day-30 save.
        SaveThenLoadSlot1AfterAStart(game, true);
        Assert.Equal(30, Game.GameDataManager.Day);
        Assert.False(Shown("Game/funcUI/top/zhanzhu"));
    }

    [Fact]
    public void Rename_NewNameAfterAdShownReportedAndCounted()
    {
        Game game = NewGame();
        game.FuncUI.EditNameClick();
        Assert.Equal("青柠", NameField.text);
        // Confirming the unchanged name closes the prompt with no box and counts no rename.
        game.InputUI.BtnClickEvent(0);
        Assert.False(Shown("Game/inputUI"));
        Assert.False(game.PopBox.IsShowIng());
        Assert.Equal(0, Game.GameDataManager.ChengJiuM.GetStudioNameCount());

        game.FuncUI.EditNameClick();
        NameField.text = "星辰";
        game.InputUI.BtnClickEvent(0);
        // A new name brings a box with the text Lg(120); button 0 accepts it, which counts one
        // rename and one ad play.
        Assert.Equal(Lg(120), Scene.Text("Game/popBox/plane/des"));
        game.PopBox.BtnClickEvent(0);

        Assert.False(game.PopBox.IsShowIng());
        Assert.False(Shown("Game/inputUI"));
        Assert.Equal("星辰工作室", Scene.Text("Game/funcUI/top/hotel"));
        // The rename report uses Lg(239) with the full new title.
        Assert.Equal(string.Format(Lg(239), "星辰工作室"), Game.GameDataManager.GetReportStr()[^1]);
        Assert.Equal(1, Game.GameDataManager.ChengJiuM.GetStudioNameCount());
        Assert.Equal(1, Game.GameDataManager.ChengJiuM.GetPlayAdsCount());
    }

    [Theory]
    [InlineData(7, 1, 1, 7, 7)]
    [InlineData(30, 1, 1, 30, 2)]
    [InlineData(360, 1, 12, 30, 3)]
    public void TimeInfo_AcrossMonthAndYearEnds(int day, int year, int month, int dayOfMonth, int weekDay)
    {
        // Worked cases: day 30 gives month 1, day 30 and weekDay 2 (30 = 4 × 7 + 2); day 360 gives
        // year 1, month 12, day 30, so months have 30 days; weekDay runs 1 to 7 with no 0.
        TimeInfo info = GlobaleData.GetTimeInfo(day);
        Assert.Equal((day, year, month, dayOfMonth, weekDay), (info.totalDay, info.year, info.month, info.day, info.weekDay));
    }

    [Fact]
    public void MonthWages_ForSomeoneWhoJoinedMidMonthArePartOfAMonth()
    {
        Game game = NewGame();
        PeopleInfo founder = new PeopleInfo();
        founder.UpdateWages(6000);
        Game.GameDataManager.ZhaoPinPeople(founder);
        for (int i = 1; i < 16; i++)
        {
            game.NextDay();
        }
        // After 15 NextDay calls it is day 16, and days 16 to 30 are 15 of 30, so 6000 becomes
        // 3000.
        PeopleInfo late = new PeopleInfo();
        late.UpdateWages(6000);
        Game.GameDataManager.ZhaoPinPeople(late);
        for (int i = 16; i < 30; i++)
        {
            game.NextDay();
        }

        Assert.Equal(6000, founder.GetMonthWages());
        Assert.Equal(3000, late.GetMonthWages());
        // The studio total is the sum 6000 + 3000.
        Assert.Equal(9000, Game.GameDataManager.GetMonthWages());
    }

    [Fact]
    public void DeductMoney_RefusesMoreThanTheStudioHas()
    {
        NewGame();
        // One more than the 500000 balance is refused and changes nothing; the exact balance is
        // taken and leaves 0, shown as ¥0.
        Assert.False(Game.GameDataManager.DeductMoney(500001));
        Assert.Equal(500000, Game.GameDataManager.HotelMoney);
        Assert.Equal("资金：¥50万", Scene.Text("Game/funcUI/top/totalMoney"));
        Assert.True(Game.GameDataManager.DeductMoney(500000));
        Assert.Equal(0, Game.GameDataManager.HotelMoney);
        Assert.Equal("资金：¥0", Scene.Text("Game/funcUI/top/totalMoney"));
    }
}
