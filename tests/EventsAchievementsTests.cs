/*
 * Checks game events and achievements by loading hand-written saves and running the engine until a
 * chosen pop-up appears. LoadSave builds studio_1.xml from the Staff and Project fragments and
 * loads it from the main menu. Run then steps frames, answers other pop-ups with their last active
 * button and resumes time when paused. Until and Days are Run with a pop-up text or a day target.
 * Several tests seed UnityEngine.Random first so the events and their timing repeat.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// 事件, 成就
[Collection("engine")]
public class EventsAchievementsTests
{
    static Game G => Game.Instance;
    static GameDataManager D => Game.GameDataManager;
    static string Des => Scene.Text("Game/popBox/plane/des");

    /// <summary>
    /// Builds n staff entries with ids from firstId. peotype is the id's parity, so ids 1 and 2 get
    /// types 1 and 0. All entries share age, worktime, birthday and 8,000 base wages.
    /// </summary>
    static string Staff(int n, int age, float worktime, int birthday, int firstId = 1) =>
        string.Concat(Enumerable.Range(firstId, n).Select(i =>
            $"<people jobnumber=\"{i}\" surname=\"{i}\" name=\"{i}\" sex=\"1\" age=\"{age}\" birthday=\"{birthday}\" peotype=\"{i % 2}\" xueli=\"2\" zhaopintype=\"0\" basewages=\"8000\" jianlitime=\"1\" jianlitouttime=\"30\" entrytime=\"1\" ability=\"50\" projectnum=\"0\" worktime=\"{worktime}\"/>"));

    static string Project(int num, ProjectType type, int shangjia) =>
        $"<project number=\"{num}\" name=\"P{num}\" xiliang=\"1\" shangjia=\"{shangjia}\" type=\"{(int)type}\" artpro=\"0\" codepro=\"0\" artqua=\"0\" codequa=\"0\" artwidget=\"50\" codewidget=\"50\" adswidget=\"10\" gameincome=\"0\" gamequality=\"50000\" isverygood=\"0\" lifecycle=\"200\" beforedown=\"0\" beforeincome=\"0\" todaydown=\"0\" todayincome=\"0\"><scorelist/></project>";

    // 写存档 1, 从主菜单读档 (存档界面点第 1 格, 确定), 然后运行
    static void LoadSave(int day, long money, string staff = "", string projects = "", string events = "", string extra = "")
    {
        // The file is written after Scene.Load and before the menu's Load, so slot 1 finds it when
        // pressed.
        Scene.Load();
        // gameday sets the starting day and money the cash; extra adds root attributes such as
        // populargame.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "studio_1.xml"),
            $"<kakaku version=\"1\" studioname=\"测试\" hotelLvl=\"1\" money=\"{money}\" shengwang=\"30\" gameday=\"{day}\" time=\"t\" time2=\"1\" pos=\"10\" begintime=\"2\" endtime=\"0\" saturday=\"0\" sunday=\"0\" {extra}>" +
            $"<stafflist>{staff}</stafflist><projectlist>{projects}</projectlist><zhaopinlist></zhaopinlist><gameeventlist>{events}</gameeventlist><tail/></kakaku>");
        G.MainUI.Load();
        Scene.Press("Game/savefileUI/Scroll View/1");
        G.PopBox.BtnClickEvent(0);
        G.FuncUI.RunClick();
    }

    // 运行游戏, 直到出现含 box 的弹框或 done(); 途中的其它弹框按最后一个按钮 (支付/拒绝/不理会/确定)
    static void Run(Func<bool> done, string box = null)
    {
        // The cap of 200,000 frames turns a pop-up that never comes into a test failure naming the
        // awaited text.
        for (int i = 0; i < 200000; i++)
        {
            if (G.PopBox.IsShowIng())
            {
                // A matching pop-up is returned while still open, before done is checked, so the
                // caller can read and answer it.
                if (box != null && Des.Contains(box)) return;
                // Answers with the highest active button among 0 to 2: index 1 on a two-button
                // box, 0 on a one-button box.
                G.PopBox.BtnClickEvent(Enumerable.Range(0, 3).Last(b => GameObject.Find($"Game/popBox/plane/btnlist/{b}").activeSelf));
            }
            else if (done())
            {
                return;
            }
            else if (Game.TurnBased.IsPause)
            {
                G.FuncUI.RunClick();
            }
            EngineLoop.RunFrame();
        }
        Assert.Fail("not reached: " + box);
    }

    static void Until(string box) => Run(() => false, box);

    static void Days(int n)
    {
        int end = D.Day + n;
        Run(() => end <= D.Day);
    }

    /// <summary>
    /// Button 0 takes the gift twice (500,000 + 2 × 100,000 = 700,000); button 1 takes it once, for
    /// 600,000.
    /// </summary>
    [Theory]
    [InlineData(0, 700000, "获得预约奖励¥100,000 x2")]
    [InlineData(1, 600000, "获得预约奖励¥100,000")]
    public void AppointmentGiftOnDayTwo(int button, long money, string log)
    {
        Scene.NewGame();
        G.FuncUI.RunClick();
        Until("预约奖励");
        Assert.Equal(2, D.Day);
        Assert.Contains("¥100,000", Des);
        G.PopBox.BtnClickEvent(button);
        Assert.Equal(money, D.HotelMoney);
        Assert.Equal(log, Scene.Text("Game/logTextUI/des"));
    }

    [Fact]
    public void AchievementsRiseFinishAndStayAfterBackToMainAndAFreshStart()
    {
        Scene.NewGame();
        G.FuncUI.EditNameClick();
        GameObject.Find("Game/inputUI/plane/inputNode/InputField").GetComponent<InputField>().text = "星光";
        G.InputUI.BtnClickEvent(0);
        // The rename is confirmed in a second box. A day after the gift, it counts as achievement
        // 0 done, while entry 7 stands at 2 of 5.
        G.PopBox.BtnClickEvent(0);
        Assert.Equal("星光工作室", Scene.Text("Game/funcUI/top/hotel"));
        G.FuncUI.RunClick();
        Until("预约奖励");
        G.PopBox.BtnClickEvent(0);
        Days(1);

        G.FuncUI.ClickFunc(3);
        Assert.Equal("已完成:1/24", Scene.Text("Game/chengjiuUI/num"));
        Assert.Equal("改头换面", Scene.Text("Game/chengjiuUI/list/0/name"));
        Assert.Equal("条件：修改一次工作室名称\n进度：1/1", Scene.Text("Game/chengjiuUI/list/0/text1"));
        Assert.True(GameObject.Find("Game/chengjiuUI/list/0/finish").activeSelf);
        Assert.Contains("进度：2/5", Scene.Text("Game/chengjiuUI/list/7/text1"));
        Assert.False(GameObject.Find("Game/chengjiuUI/list/7/finish").activeSelf);

        G.FuncUI.ClickFunc(4);
        G.SetUI.BackMainClick();
        G.PopBox.BtnClickEvent(0);
        // Going back to the menu and starting a fresh game with the same data directory must keep
        // the achievement count and progress.
        Scene.NewGame(newDataDir: false);
        G.FuncUI.ClickFunc(3);
        Assert.Equal("已完成:1/24", Scene.Text("Game/chengjiuUI/num"));
        Assert.True(GameObject.Find("Game/chengjiuUI/list/0/finish").activeSelf);
        Assert.Contains("进度：2/5", Scene.Text("Game/chengjiuUI/list/7/text1"));
    }

    [Fact]
    public void RollCallFromASaveAsksEveryFourthDayAndItsBadLuckCountsAcrossRuns()
    {
        // Event type 10 starts at day 30 with step 1. Loaded at day 31, it first asks on day 32
        // for 1,000 and next on day 36 for 1,500.
        LoadSave(31, 3000000, events: "<event type=\"10\" beginday=\"30\" endday=\"-1\" stepday=\"1\" comesize=\"0\" helpcount=\"0\" />");
        Until("资助");
        Assert.Equal(32, D.Day);
        Assert.Contains("¥1,000", Des);
        G.PopBox.BtnClickEvent(0);
        Assert.Equal(2999000, D.HotelMoney);
        Until("资助");
        Assert.Equal(36, D.Day);
        Assert.Contains("又来了，这次希望得到¥1,500", Des);

        // Picks the first seed from 1 to 1000 whose first Range(0, 100) draw is below 4 and
        // reseeds with it, so the draws after the refusal begin with that low value. The game then
        // ends at the main menu, and entry 14 still shows 1/1 in a fresh game.
        int seed = Enumerable.Range(1, 1000).First(s => { UnityEngine.Random.InitState(s); return UnityEngine.Random.Range(0, 100) < 4; });
        UnityEngine.Random.InitState(seed);
        G.PopBox.BtnClickEvent(1);
        Assert.Contains("霉运之神", Des);
        G.PopBox.BtnClickEvent(0);
        Assert.True(G.MainUI.gameObject.activeSelf);

        Scene.NewGame(newDataDir: false);
        G.FuncUI.ClickFunc(3);
        Assert.Contains("进度：1/1", Scene.Text("Game/chengjiuUI/list/14/text1"));
    }

    [Fact]
    public void RetirementTakesTheOldAndLeaveJobTheTiredYoung()
    {
        UnityEngine.Random.InitState(3);
        // Ids 1–2 are 60; ids 3–4 are 30 with worktime 30; ids 5–6 are 30 with none; id 7 is 46
        // with worktime 30.
        LoadSave(120, 3000000, Staff(2, 60, 0, 200, 1) + Staff(2, 30, 30, 200, 3) + Staff(2, 30, 0, 200, 5) + Staff(1, 46, 30, 200, 7));
        Until("光荣退休");
        Assert.StartsWith("2名员工已到50岁", Des);
        G.PopBox.NumClickEvent(1);
        // Two retirees for two years at 8,000 a month: 2 × 2 × 12 × 8,000 = 384,000. Paying with
        // button 1 adds 1 reputation, from 30 to 31.
        Assert.Contains("发放2年工资作为退休金，共需¥384,000", Des);
        long money = D.HotelMoney;
        G.PopBox.BtnClickEvent(1);
        Assert.Equal(money - 384000, D.HotelMoney);
        Assert.Equal(31, D.HotelShengWang);
        G.PopBox.BtnClickEvent(0);
        Until("辞呈");
        Assert.StartsWith("2名员工", Des);
        G.PopBox.BtnClickEvent(0);
        Assert.Equal("离职员工", Scene.Text("Game/commonListUI/title"));
        Assert.Equal("30", Scene.Text("Game/commonListUI/list/0/text_2"));
        Assert.Equal("30", Scene.Text("Game/commonListUI/list/1/text_2"));
        G.PopBox.BtnClickEvent(1);
        D.GetPeoPleList(out var left);
        // The ids left, 5 to 7, show that 1–2 retired and 3–4 resigned; id 7, also with worktime
        // 30, stays.
        Assert.Equal(new[] { 5, 6, 7 }, left.Cast<PeopleInfo>().Select(p => p.JobNumber).OrderBy(n => n));
    }

    [Fact]
    public void BirthdayRedPacketsAndYearEndBonusArePaid()
    {
        UnityEngine.Random.InitState(3);
        // Three staff have birthday 340 and one has 100. Loaded on day 330, the box later lists 3,
        // and the packets cost 3 × 100 = 300.
        LoadSave(330, 3000000, Staff(3, 30, 0, 340) + Staff(1, 30, 0, 100, 4));
        Until("过生日");
        Assert.Equal("今天有3名员工过生日，给每人发个¥100的红包吗？", Des);
        long money = D.HotelMoney;
        G.PopBox.BtnClickEvent(1);
        Assert.Equal(money - 300, D.HotelMoney);
        G.PopBox.BtnClickEvent(0);
        Until("年终奖");
        Assert.Contains("发放1个月工资作为年终奖，共需¥33,600", Des);
        G.PopBox.NumClickEvent(1);
        // Raising the picker to 2 months doubles the bonus: 2 × 33,600 = 67,200, deducted on
        // confirm.
        Assert.Contains("发放2个月工资作为年终奖，共需¥67,200", Des);
        money = D.HotelMoney;
        G.PopBox.BtnClickEvent(0);
        Assert.Equal(money - 67200, D.HotelMoney);
        Assert.Equal("年终奖发下去了，员工们干劲十足！", Des);
    }

    [Fact]
    public void PopularGenreNamesTheHotGenreAndRaisesItsReleasedGamesDownloads()
    {
        UnityEngine.Random.InitState(3);
        // Both projects are on sale with shangjia 20 and differ in number and type. The hot one's
        // downloads over five days must exceed 1.8 times the other's gain.
        LoadSave(29, 3000000, projects: Project(1, ProjectType.xiuxian, 20) + Project(2, ProjectType.xiaoshuo, 20));
        Until("爆款游戏");
        long money = D.HotelMoney;
        G.PopBox.BtnClickEvent(1);
        // The amount paid equals the sum on button 1 and is at least 600,000.
        Assert.Equal(LgManager.GetMoneyStr(money - D.HotelMoney), Scene.Text("Game/popBox/plane/btnlist/1/Text"));
        Assert.True(money - D.HotelMoney >= 600000);
        Assert.Equal("据可靠消息，休闲类游戏即将迎来热潮！", Des);
        G.PopBox.BtnClickEvent(0);
        Projectinfo hot = D.GetProjectInfoByNum(1), other = D.GetProjectInfoByNum(2);
        Days(1);
        int hot0 = hot.DownNum(), other0 = other.DownNum();
        Days(5);
        Assert.Equal("热门游戏:休闲", Scene.Text("Game/funcUI/hotText"));
        Assert.True(hot.DownNum() - hot0 > 1.8 * (other.DownNum() - other0));
    }

    [Fact]
    public void PopularGenreAlsoComesByChanceAfterTheFirstMonths()
    {
        UnityEngine.Random.InitState(3);
        LoadSave(90, 3000000);
        Until("爆款游戏");
        Assert.True(90 < D.Day);
    }

    [Fact]
    public void EpidemicHolidayStopsWorkAndTheDonationRaisesReputation()
    {
        UnityEngine.Random.InitState(3);
        // Both staff are put on project 1, so its progress text can be checked for standing still
        // during the holiday.
        LoadSave(750, 3000000, Staff(2, 30, 0, 200).Replace("projectnum=\"0\"", "projectnum=\"1\""), Project(1, ProjectType.xiuxian, 0));
        Until("新冠疫情爆发");
        Until("开发暂停");
        Days(1);
        string progress = Scene.Text("Game/funcUI/Scroll View/0/text1");
        Assert.Contains("开发中", progress);
        Until("捐款");
        Assert.True(D.GetIsXiuJia());
        Assert.Equal(progress, Scene.Text("Game/funcUI/Scroll View/0/text1"));
        long money = D.HotelMoney;
        G.PopBox.BtnClickEvent(0);
        // The donation costs money and lifts reputation from 30 to 40.
        Assert.Equal(40, D.HotelShengWang);
        Assert.True(D.HotelMoney < money);
        Until("疫情好转");
        Assert.False(D.GetIsXiuJia());
    }

    [Fact]
    public void YearlyTargetMetGivesReputationOnceAndIsNotAskedAgain()
    {
        // 2.1 billion already exceeds the 2 billion target, so the award box comes and adds 100
        // reputation.
        LoadSave(290, 2100000000);
        Until("目标");
        Assert.Equal("恭喜！工作室完成了目标：工作室资金达到20亿，声望+100！", Des);
        G.PopBox.BtnClickEvent(0);
        Assert.Equal(130, D.HotelShengWang);

        D.SaveFile(1);
        string path = Path.Combine(Application.persistentDataPath, "studio_1.xml");
        // Moving gameday to 650 and reloading checks that the met target survives the save and is
        // not awarded again in the next ten days.
        File.WriteAllText(path, File.ReadAllText(path).Replace($"gameday=\"{D.Day}\"", "gameday=\"650\""));
        G.LoadGame(1);
        G.FuncUI.RunClick();
        Days(10);
        Assert.True(D.GetIsFinishTarget());
        Assert.Equal(130, D.HotelShengWang);
    }

    [Fact]
    public void PendingEventsAreSavedAndLoadedWithTheirOwnFields()
    {
        string events = "<event type=\"10\" beginday=\"700\" endday=\"-1\" stepday=\"75\" comesize=\"2\" helpcount=\"1\" />" +
            "<event type=\"18\" beginday=\"700\" endday=\"800\" stepday=\"75\" populartype=\"3\" />" +
            "<event type=\"12\" beginday=\"770\" endday=\"-1\" stepday=\"5\" />";
        // Each event type keeps its own fields through load and save; populargame 3 reads back as
        // juesebanyan.
        LoadSave(775, 3000000, events: events, extra: "populargame=\"3\"");
        string saved = D.GameEventM.Save();
        Assert.Contains("type=\"10\" beginday=\"700\" endday=\"-1\" stepday=\"75\" comesize=\"2\" helpcount=\"1\"", saved);
        Assert.Contains("type=\"18\" beginday=\"700\" endday=\"800\" stepday=\"75\" populartype=\"3\"", saved);
        Assert.Contains("type=\"12\" beginday=\"770\" endday=\"-1\" stepday=\"5\"", saved);
        Assert.Equal(ProjectType.juesebanyan, D.GetPopurGame());

        D.SaveFile(2);
        G.LoadGame(2);
        // Saving to slot 2 and loading it must reproduce the same event text. The type 10 event
        // with comesize 2 then asks for 2,000.
        Assert.Equal(saved, D.GameEventM.Save());
        G.FuncUI.RunClick();
        Until("资助");
        Assert.Contains("¥2,000", Des);
    }
}
