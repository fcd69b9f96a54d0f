/*
 * Takes projects through the new-project screen, staffing, daily work, finishing, release, income,
 * speed-up, deletion and save/open. Hire builds a worker straight from a ZhaoPinResult,
 * CreateProject fills and confirms the new-project form, and Days pairs DailySettlement with
 * NextDay for each day. Most checks compare log, report and row texts built from LgManager ids
 * with the project name in 《》. NewGame seeds Unity's random generator with 7, so tests that start
 * with it repeat their random draws.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// 项目从立项到上架
[Collection("engine")]
public class ProjectTests
{
    static Game NewGame()
    {
        UnityEngine.Random.InitState(7);
        return Scene.NewGame();
    }

    static PeopleInfo Hire(PeopleType type)
    {
        // Wage 5000, ability 60, age 25 and the rest are fixed, and the worker is added to the
        // studio directly with no hiring screen.
        ZhaoPinInfo zhaopin = new ZhaoPinInfo(ZhaoPingType.ZhaoPingType_xiaozhao);
        zhaopin.ZhaoPinPeoType = type;
        ZhaoPinResult result = new ZhaoPinResult { isOk = true, wages = 5000, ablity = 60, xueli = XueLiType.XueLi_benke, age = 25, sex = true };
        PeopleInfo people = new PeopleInfo();
        people.ZhaoPinInitData(zhaopin, result);
        Game.GameDataManager.ZhaoPinPeople(people);
        return people;
    }

    static GameObject Go(string path) => GameObject.Find(path);
    static string Log() => Scene.Text("Game/logTextUI/des");

    static Projectinfo CreateProject(Game game, int type, int art, int code)
    {
        // One frame after opening lets the form's controls be found before they are set.
        game.FuncUI.NewProjectClick();
        Scene.Frames(1);
        game.NewProjectUI.RandomName();
        Go("Game/newprojectSetUI/dropdown").GetComponent<Dropdown>().value = type;
        Go("Game/newprojectSetUI/meishuSlider").GetComponent<Slider>().value = art;
        Go("Game/newprojectSetUI/chengxuSlider").GetComponent<Slider>().value = code;
        game.NewProjectUI.BtnClickEvent(0);
        // GetNewProjectInfoNum - 1 is the number just taken, for example 1 for the first project.
        return Game.GameDataManager.GetProjectInfoByNum(Game.GameDataManager.GetNewProjectInfoNum() - 1);
    }

    static void Days(int n)
    {
        for (int i = 0; i < n; i++)
        {
            // The day's work is settled first, then the date moves on; NextDay alone adds no work
            // progress.
            Game.Instance.DailySettlement();
            Game.Instance.NextDay();
        }
    }

    [Fact]
    public void ProjectFromIdeaToRelease()
    {
        Game game = NewGame();
        // The two artists are kept in a list so the one who gets assigned can be found later.
        var artists = new List<PeopleInfo> { Hire(PeopleType.meishu), Hire(PeopleType.meishu) };
        Hire(PeopleType.chengxu);
        Hire(PeopleType.chengxu);

        game.FuncUI.NewProjectClick();
        Scene.Frames(1);
        Dropdown dropdown = Go("Game/newprojectSetUI/dropdown").GetComponent<Dropdown>();
        // Eleven project types, with xiuxian at index 8, the type that other tests pass as 8.
        Assert.Equal(11, dropdown.options.Count);
        Assert.Equal(LgManager.GetGameTypeInfoLg(ProjectType.xiuxian), dropdown.options[8].text);
        Slider art = Go("Game/newprojectSetUI/meishuSlider").GetComponent<Slider>();
        Assert.Equal((1f, 100f), (art.minValue, art.maxValue));
        game.NewProjectUI.RandomName();
        string name = Go("Game/newprojectSetUI/inputfieldName").GetComponent<InputField>().text;
        dropdown.value = 8;
        // The difficulty text is captured after the type is chosen and before the sliders move; it
        // must change once both drop to 5 and begins with Lg(152).
        string diff = Scene.Text("Game/newprojectSetUI/meishuDiffText");
        art.value = 5;
        Go("Game/newprojectSetUI/chengxuSlider").GetComponent<Slider>().value = 5;
        Assert.NotEqual(diff, Scene.Text("Game/newprojectSetUI/meishuDiffText"));
        Assert.StartsWith(LgManager.GetLgById(152), diff);
        game.NewProjectUI.BtnClickEvent(0);

        Projectinfo info = Game.GameDataManager.GetProjectInfoByNum(1);
        Assert.Equal((name, ProjectType.xiuxian, 5), (info.Name, info.ProjectType, info.ArtWeight));
        Assert.Equal(string.Format(LgManager.GetLgById(106), "《" + name + "》"), Log());
        // A new row shows 0.00% progress, the red zero-staff text and Lg(102).
        string cell = Scene.Text("Game/funcUI/Scroll View/0/text1");
        Assert.Contains("0.00%", cell);
        Assert.Contains(LgManager.GetPeoPleNumLgIsRed(0, true), cell);
        Assert.Contains(LgManager.GetLgById(102), cell);

        // btn1 on a row opens the detail screen.
        Scene.Press("Game/funcUI/Scroll View/0/Panel/btn1");
        Assert.True(game.ProjectDetail.gameObject.activeSelf);
        game.ProjectDetail.MeiShuFuncClick(1);
        // The candidate count line reads 2, one for each hired artist.
        Assert.Equal(string.Format(LgManager.GetLgById(24), LgManager.GetLgById(172), 2), Scene.Text("Game/commonListUI/num"));
        // Which artist the first entry assigns is not fixed, so the test finds the assigned one
        // afterwards by ProjectNum == 1.
        Scene.Press("Game/commonListUI/list/0");
        PeopleInfo added = artists.Find(p => p.ProjectNum == 1);
        Assert.Equal(string.Format(LgManager.GetLgById(146), LgManager.GetPeoTypeStr(PeopleType.meishu), added.GetName(), "《" + name + "》"), Log());
        game.CommonLIstUI.BackClick();
        game.ProjectDetail.ChengXuFuncClick(1);
        game.CommonLIstUI.MulSelClick();
        // NumClickEvent(1) and a confirm assign two programmers, as the Lg(291) log with 2 shows.
        game.PopBox.NumClickEvent(1);
        game.PopBox.BtnClickEvent(0);
        Assert.Equal(string.Format(LgManager.GetLgById(291), 2), Log());
        game.CommonLIstUI.BackClick();
        game.ProjectDetail.MeiShuFuncClick(1);
        game.CommonLIstUI.MulSelClick();
        game.PopBox.BtnClickEvent(0);
        game.CommonLIstUI.BackClick();
        // List 0 takes one programmer back off: the final counts are 2 artists and 2 − 1 = 1
        // programmer, 3 in total.
        game.ProjectDetail.ChengXuFuncClick(0);
        Scene.Press("Game/commonListUI/list/0");
        game.PopBox.BtnClickEvent(0);
        Assert.EndsWith("《" + name + "》", Log());
        game.CommonLIstUI.BackClick();
        int artnum = 0, codenum = 0;
        Assert.Equal(3, info.GetPeoNum(ref artnum, ref codenum));
        Assert.Equal((2, 1), (artnum, codenum));

        // Renaming goes through the shared input prompt and then a confirm box; it counts once and
        // reports the old and new names in 《》.
        game.ProjectDetail.EditNameClick();
        Go("Game/inputUI/plane/inputNode/InputField").GetComponent<InputField>().text = "星海";
        game.InputUI.BtnClickEvent(0);
        game.PopBox.BtnClickEvent(0);
        Assert.Equal("星海", info.Name);
        Assert.Equal(1, Game.GameDataManager.ChengJiuM.GetProjectNameCount());
        Assert.Contains(string.Format(LgManager.GetLgById(251), "《" + name + "》", "《星海》"), Game.GameDataManager.GetReportStr());
        game.ProjectDetail.BackClick();
        Assert.False(game.ProjectDetail.gameObject.activeSelf);
        Assert.Contains("《星海》", Scene.Text("Game/funcUI/Scroll View/0/text1"));

        Days(3);
        // Three settled days give both art and code progress, while the release button btn2 stays
        // hidden until the project finishes.
        Assert.True(0 < info.ArtProValue && 0 < info.CodeProValue);
        Assert.False(Go("Game/funcUI/Scroll View/0/Panel/btn2").activeSelf);
        // Up to 60 more days run, stopping as soon as IsFinish is true, and one extra day follows.
        for (int i = 0; i < 60 && !info.IsFinish(); i++)
        {
            Days(1);
        }
        Days(1);
        Assert.True(info.IsFinish());
        // By then every worker is released, with ProjectNum back to 0 and no staff counted on the
        // project.
        Assert.Equal(0, info.GetPeoNum(ref artnum, ref codenum));
        Assert.All(artists, p => Assert.Equal(0, p.ProjectNum));
        Assert.Equal(string.Format(LgManager.GetLgById(258), "《星海》"), Log());
        Assert.Contains(string.Format(LgManager.GetLgById(257), "《星海》"), Game.GameDataManager.GetReportStr());

        // btn2 on the finished row plus a confirm puts the game on sale.
        Scene.Press("Game/funcUI/Scroll View/0/Panel/btn2");
        game.PopBox.BtnClickEvent(0);
        Assert.True(info.IsShangJia());
        Assert.Equal(string.Format(LgManager.GetLgById(155), "《星海》"), Log());
        long money = Game.GameDataManager.HotelMoney;
        Days(10);
        Assert.True(info.DownNum() > 0);
        Assert.True(info.GetGameTotalIncome() > 0);
        // Over these ten days the balance changes by exactly the game's total income.
        Assert.Equal(money + info.GetGameTotalIncome(), Game.GameDataManager.HotelMoney);
        Assert.True(Game.GameDataManager.GetProjectMonthIncome() > 0);
        Assert.Contains(LgManager.GetLgById(253), Scene.Text("Game/funcUI/Scroll View/0/text1"));

        Scene.Press("Game/funcUI/Scroll View/0/Panel/btn1");
        Assert.Contains(info.DownNumStr(), Scene.Text("Game/projectDetailUI/totalDownText"));
        // The detail screen shows total income in GetMoneySt3's short form.
        Assert.Contains(LgManager.GetMoneySt3(info.GetGameTotalIncome()), Scene.Text("Game/projectDetailUI/totalMoneyText"));
        Assert.Contains(LgManager.GetLgById(103), Scene.Text("Game/projectDetailUI/jingduText"));
    }

    [Fact]
    public void SpeedUpAndDelete()
    {
        Game game = NewGame();
        PeopleInfo artist = Hire(PeopleType.meishu);
        Projectinfo first = CreateProject(game, 8, 5, 5);
        Projectinfo second = CreateProject(game, 8, 5, 5);
        // Only the first project gets the artist.
        first.AddPeopleInfo(artist);

        // Row 0 is the newer project, so rows list newest first: speeding up row 0 marks second,
        // and deleting row 1 removes first.
        Scene.Press("Game/funcUI/Scroll View/0/Panel/btn3");
        game.PopBox.BtnClickEvent(0);
        Assert.True(second.IsAddXiaoLv);
        Assert.False(first.IsAddXiaoLv);
        Assert.True(Go("Game/funcUI/Scroll View/0/jiasu").activeSelf);
        Assert.False(Go("Game/funcUI/Scroll View/0/Panel/btn3").activeSelf);
        Assert.Contains(LgManager.GetLgById(293), Scene.Text("Game/funcUI/Scroll View/0/text1"));

        Scene.Press("Game/funcUI/Scroll View/1/del");
        game.PopBox.BtnClickEvent(0);
        Assert.Equal(string.Format(LgManager.GetLgById(108), LgManager.GetProjectName(first)), Log());
        // Deleting frees the project's staff and leaves one project.
        Assert.Null(Game.GameDataManager.GetProjectInfoByNum(first.ProjectNum));
        Assert.Equal(0, artist.ProjectNum);
        Assert.Equal(1, Game.GameDataManager.GetProjectCount());
    }

    [Fact]
    public void Refusals()
    {
        Game game = NewGame();
        game.FuncUI.NewProjectClick();
        Scene.Frames(1);
        // Confirming without RandomName is refused with Lg(104), and no project is made.
        game.NewProjectUI.BtnClickEvent(0);
        Assert.Equal(LgManager.GetLgById(104), Log());
        Assert.Equal(0, Game.GameDataManager.GetProjectCount());

        int max = GlobaleData.MaxProjectCount(1);
        // At level 1 the cap is 8; i % 11 is just i here, so the types used are 0 to 7.
        Assert.Equal(8, max);
        for (int i = 0; i < max; i++)
        {
            CreateProject(game, i % 11, 10, 10);
        }
        Assert.Equal(max, Game.GameDataManager.GetProjectCount());
        game.FuncUI.NewProjectClick();
        // At the cap the new-project click only logs Lg(289) and does not open the form.
        Assert.Equal(LgManager.GetLgById(289), Log());
        Assert.False(game.NewProjectUI.gameObject.activeSelf);
    }

    [Fact]
    public void GameResultInfoRules()
    {
        Scene.Load();
        UnityEngine.Random.InitState(3);
        // For every type, difficulty grows strictly as the art and code values go 5, 50, 100 with
        // the third argument fixed at 50; the type name is the failure message.
        for (int t = 0; t < (int)ProjectType.ProjectType_count; t++)
        {
            ProjectType type = (ProjectType)t;
            GameResultInfo low = GlobaleData.GetGameResultInfo(type, 5, 5, 50);
            GameResultInfo mid = GlobaleData.GetGameResultInfo(type, 50, 50, 50);
            GameResultInfo high = GlobaleData.GetGameResultInfo(type, 100, 100, 50);
            Assert.True(low.artDiff < mid.artDiff && mid.artDiff < high.artDiff, type.ToString());
            Assert.True(low.codeDiff < mid.codeDiff && mid.codeDiff < high.codeDiff, type.ToString());
            Assert.True(0 < low.lifeCycle && 0 < high.lifeCycle, type.ToString());
            Assert.True(0 < mid.moneyrate && 0 < mid.adsIncome, type.ToString());
        }
    }

    [Theory]
    [InlineData(6, false, false, false)]
    [InlineData(7, false, false, false)]
    [InlineData(6, true, false, true)]
    [InlineData(3, false, true, false)]
    [InlineData(3, false, false, true)]
    public void DailyWorkOnlyOnWorkDays(int weekDay, bool weekendWork, bool epidemic, bool works)
    {
        Game game = NewGame();
        Projectinfo info = CreateProject(game, 8, 50, 50);
        PeopleInfo artist = Hire(PeopleType.meishu);
        info.AddPeopleInfo(artist);
        info.AddPeopleInfo(Hire(PeopleType.chengxu));
        Game.GameDataManager.SetSaturday(weekendWork);
        Game.GameDataManager.SetSunday(weekendWork);
        Game.GameDataManager.SetIsXiuJia(epidemic);
        // NextDay only moves the calendar, so the one DailySettlement below is the only source of
        // progress.
        while (Game.GameDataManager.GetTimeInfo().weekDay != weekDay)
        {
            Game.Instance.NextDay();
        }
        info.DailySettlement();
        Assert.Equal(works, 0 < info.ArtProValue);
        Assert.Equal(works, 0 < info.CodeProValue);
        // Work time is logged only for weekDay 6 with weekend work, not for ordinary weekday work.
        Assert.Equal(works && weekDay == 6, 0 < artist.GetWorkTime());
    }

    [Fact]
    public void SaveOpenRoundTrip()
    {
        Game game = NewGame();
        Projectinfo info = CreateProject(game, 10, 5, 5);
        // Progress is set to its maximum and the game put on sale directly, skipping the work
        // days.
        info.ArtProValue = info.GetArtMaxValue();
        info.CodeProValue = info.GetCodeMaxValue();
        info.IsAddXiaoLv = true;
        info.GameShangJia();
        // Forty settled days on sale give a nonzero score to compare after the reopen.
        for (int i = 0; i < 40; i++)
        {
            Game.Instance.NextDay();
            info.DailySettlement();
        }
        Assert.True(info.GetScore() > 0);
        var scores = new List<string>();
        info.GetShowScoreList(scores);

        var doc = new XmlDocument();
        // Save returns XML text, and Open reads from the root element of the parsed text.
        doc.LoadXml(info.Save());
        var opened = new Projectinfo();
        opened.Open(doc.DocumentElement);

        // Saving the reopened copy must give identical text; the score, the speed-up flag and the
        // on-sale flag are checked separately as well.
        Assert.Equal(info.Save(), opened.Save());
        Assert.Equal(info.GetScoreStr(), opened.GetScoreStr());
        var openedScores = new List<string>();
        opened.GetShowScoreList(openedScores);
        Assert.Equal(scores, openedScores);
        Assert.True(opened.IsAddXiaoLv && opened.IsShangJia());
    }
}
