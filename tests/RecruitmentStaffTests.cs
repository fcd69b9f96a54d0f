/*
 * Drives the recruitment and staff screens of a freshly started game and checks the results. Each
 * test builds a new game with a fixed random seed and works the UI by calling click handlers or
 * pressing buttons by hierarchy path. It advances days, then checks on-screen text, money,
 * reports, staff and the campaign list in the shared GameDataManager. StartCampaign and
 * OpenApplicants wrap the click chains that tests repeat, so a change in the screen flow needs
 * updating there once.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("engine")]
public class RecruitmentStaffTests
{
    /// <summary>
    /// An expression-bodied property reads Game.GameDataManager on every access, so it follows
    /// whichever game the latest NewGame created.
    /// </summary>
    static GameDataManager Data => Game.GameDataManager;

    /// <summary>
    /// The seed is set after the scene, its random studio name included, is built, so later
    /// applicant draws repeat from run to run and the counts and names the tests compare stay
    /// stable.
    /// </summary>
    static Game NewGame(int seed = 5)
    {
        Game game = Scene.NewGame();
        UnityEngine.Random.InitState(seed);
        return game;
    }

    static void Press(string path) => Scene.Press(path);

    /// <summary>
    /// Setting text from code does not raise onEndEdit, so the handler is invoked by hand with the
    /// same value, as if the player had finished typing.
    /// </summary>
    static void Type(string field, string value)
    {
        InputField input = GameObject.Find("Game/zhaopinSetUI/" + field).GetComponent<InputField>();
        input.text = value;
        input.onEndEdit.Invoke(value);
    }

    /// <summary>
    /// type picks the recruitment method, peoType the job toggle and moreMonths the length step (in
    /// the first test, step 1 turns 30 days into 60); the minimum wage keeps the screen's default
    /// and BtnClickEvent(0) confirms.
    /// </summary>
    static void StartCampaign(int type, string max = "9000", int peoType = 1, int moreMonths = 0)
    {
        Game.Instance.FuncUI.ZhaoPingClick();
        Game.Instance.ZhaoPingUI.ZhaoPinFunClick(type);
        Game.Instance.ZhaoPinSetUI.ZhiWeiToggleClick(peoType);
        Game.Instance.ZhaoPinSetUI.NumClickEvent(moreMonths);
        Type("inputfield_wagesMax", max);
        Game.Instance.ZhaoPinSetUI.BtnClickEvent(0);
    }

    /// <summary>
    /// Settlement runs before NextDay on each day; applicants only appear through settlement, so
    /// skipping it leaves campaigns empty.
    /// </summary>
    static void RunDays(int n)
    {
        for (int i = 0; i < n; i++)
        {
            Game.Instance.DailySettlement();
            Game.Instance.NextDay();
        }
    }

    /// <summary>
    /// In the refusal test the first campaign started is at index 0, so the list follows creation
    /// order there.
    /// </summary>
    static ZhaoPinInfo Campaign(int i) => Data.ZhaoPinManager.zhaoPinList[i];

    /// <summary>
    /// Rows in a list are child objects named by position, and the bound data is read back from the
    /// cell rather than from the text.
    /// </summary>
    static PeopleInfo Row(string list, int i = 0) =>
        (PeopleInfo)GameObject.Find($"{list}/{i}").GetComponent<ScroViewCell>().CellData;

    static PeopleInfo OpenApplicants()
    {
        Press("Game/zhaoPingUI/Scroll View/0/Panel/btn1");
        return Row("Game/commonListUI/list");
    }

    /// <summary>
    /// Passing false skips inactive cells, so rows hidden by the filter are not counted.
    /// </summary>
    static int VisibleCells(string list)
    {
        return GameObject.Find(list).GetComponentsInChildren<ScroViewCell>(false).Length;
    }

    static List<CellDataInfo> Staff()
    {
        Data.GetPeoPleList(out List<CellDataInfo> list);
        return list;
    }

    [Fact]
    public void CampaignFromSetupToHiredApplicant()
    {
        Game game = NewGame();
        game.FuncUI.ZhaoPingClick();
        Assert.True(Game.TurnBased.IsPause);
        Assert.True(GameObject.Find("Game/zhaoPingUI/nodata").activeSelf);
        Assert.Equal("招聘数量：0/4", Scene.Text("Game/zhaoPingUI/num"));

        game.ZhaoPingUI.ZhaoPinFunClick(0);
        Assert.Equal("校园招聘", Scene.Text("Game/zhaopinSetUI/plane/title/title"));
        Assert.Equal("招聘时长：30天\n招聘费用：¥20,000", Scene.Text("Game/zhaopinSetUI/plane/des"));
        Assert.Equal("4000", GameObject.Find("Game/zhaopinSetUI/inputfield_wagesMin").GetComponent<InputField>().text);
        game.ZhaoPinSetUI.XueLiToggleClick(2);
        game.ZhaoPinSetUI.NumClickEvent(1);
        Assert.Equal("招聘时长：60天\n招聘费用：¥39,826", Scene.Text("Game/zhaopinSetUI/plane/des"));
        Type("inputfield_wagesMax", "9000");
        game.ZhaoPinSetUI.BtnClickEvent(0);

        // The 60-day campus campaign costs 39,826, so the opening 500,000 falls to 460,174; the
        // fee for 60 days is less than twice the 30-day 20,000.
        Assert.Equal(500000 - 39826, Data.HotelMoney);
        Assert.Equal("校园招聘已开始，请耐心等待应聘者。", Scene.Text("Game/logTextUI/des"));
        Assert.Contains("校园招聘已开始，请耐心等待应聘者。", Data.GetReportStr());
        Assert.Equal("招聘职位：程序\n薪资范围：¥4,000~¥9,000\n学历要求：本科及以上\n招聘方式：校园招聘\n剩余时间：60天",
            Scene.Text("Game/zhaoPingUI/Scroll View/0/text1"));

        game.ZhaoPingUI.BackClick();
        // Twelve days of settlement with seed 5 leave at least one applicant; the count is read
        // from data and then compared to the row text.
        RunDays(12);
        game.FuncUI.ZhaoPingClick();
        int count = Campaign(0).GetCurPeopleCount();
        Assert.True(count > 0);
        Assert.Equal($"应聘人数：{count}", Scene.Text("Game/zhaoPingUI/Scroll View/0/text2"));

        PeopleInfo peo = OpenApplicants();
        Assert.Equal("校园招聘 : 程序", Scene.Text("Game/commonListUI/title"));
        Assert.Equal(peo.GetName(), Scene.Text("Game/commonListUI/list/0/text_0"));

        Press("Game/commonListUI/list/0");
        Assert.Equal($"确定录用{peo.GetName()}为程序吗？", Scene.Text("Game/popBox/plane/des"));
        game.PopBox.BtnClickEvent(0);

        Assert.Contains(peo, Staff());
        // Hiring removes the applicant from the campaign, so the count drops by one.
        Assert.Equal(count - 1, Campaign(0).GetCurPeopleCount());
        Assert.Equal($"{peo.GetName()}已入职", Scene.Text("Game/logTextUI/des"));
        Assert.Contains($"新程序「{peo.GetName()}」加入了工作室", Data.GetReportStr());
        // Only campus hires count toward this achievement; the headhunter hire in the refusal test
        // leaves it at 0.
        Assert.Equal(1, Data.ChengJiuM.GetXiaoZhaoPeopleCount());
    }

    /// <summary>
    /// After 360 days the same 30-day campus campaign costs ¥25,000 instead of ¥20,000.
    /// </summary>
    [Fact]
    public void CampaignCostRisesWithTheYear()
    {
        Game game = NewGame();
        for (int i = 0; i < 360; i++)
        {
            Data.NextDay();
        }
        game.FuncUI.ZhaoPingClick();
        game.ZhaoPingUI.ZhaoPinFunClick(0);
        Assert.Equal("招聘时长：30天\n招聘费用：¥25,000", Scene.Text("Game/zhaopinSetUI/plane/des"));
    }

    [Fact]
    public void StaffDetailRaiseTakeOffAndFire()
    {
        Game game = NewGame();
        StartCampaign(1, "9000");
        RunDays(20);
        OpenApplicants();
        // After the first hire the next applicant moves up to row 0, so pressing row 0 twice hires
        // two different people.
        Press("Game/commonListUI/list/0");
        game.PopBox.BtnClickEvent(0);
        Press("Game/commonListUI/list/0");
        game.PopBox.BtnClickEvent(0);
        game.CommonLIstUI.BackClick();
        game.ZhaoPingUI.BackClick();

        game.FuncUI.ClickFunc(1);
        Assert.Equal("员工人数：2", Scene.Text("Game/yuangongUI/num"));
        // With two staff, the first click puts the lowest wage in row 0; the second flips to
        // descending (shown as 薪资↓), so the same person moves to row 1.
        game.YuanGongUI.TitleClick(3);
        PeopleInfo low = Row("Game/yuangongUI/Scroll View");
        game.YuanGongUI.TitleClick(3);
        Assert.Equal("薪资↓", Scene.Text("Game/yuangongUI/listtitle/title_3/Text"));
        Assert.Equal(low.GetName(), Scene.Text("Game/yuangongUI/Scroll View/1/text_0"));

        Press("Game/yuangongUI/Scroll View/1");
        Assert.StartsWith($"姓名：{low.GetName()}\n", Scene.Text("Game/yuangongDetailUI/plane/des1"));
        Assert.Equal(Data.GetTotalHotelMoneyStr(), Scene.Text("Game/yuangongDetailUI/plane/money"));

        int wages = low.GetWages();
        game.YuanGongDetail.BtnClick(1);
        // Option 4 is the 5% raise, as the prompt confirms.
        game.PopBox.NumClickEvent(4);
        Assert.StartsWith($"给{low.GetName()}加薪5%", Scene.Text("Game/popBox/plane/des"));
        game.PopBox.BtnClickEvent(0);
        // The raise rounds up: a wage of 8,001 becomes ceil(8,401.05) = 8,402.
        int raised = (int)Mathf.Ceil(wages * 105 / 100f);
        Assert.Equal(raised, low.GetWages());
        Assert.Equal("加薪成功", Scene.Text("Game/popBox/plane/title"));
        Assert.StartsWith($"{low.GetName()}加薪5%", Data.GetReportStr().Last());
        game.PopBox.BtnClickEvent(0);

        // A new project is created and low is put on it, so the remove action (button 3) has
        // something to undo.
        Projectinfo project = Data.CreateNewProjectInfo(Data.GetNewProjectInfoNum());
        Data.AddNewProjectInfo(project);
        project.AddPeopleInfo(low);
        game.YuanGongDetail.BtnClick(3);
        game.PopBox.BtnClickEvent(0);
        Assert.Equal(0, low.ProjectNum);
        Assert.StartsWith($"程序「{low.GetName()}」已移出", Scene.Text("Game/logTextUI/des"));

        long money = Data.HotelMoney;
        int year = 0;
        // Severance is computed before firing, since low leaves the staff list afterwards.
        int severance = low.FireWages(ref year);
        game.YuanGongDetail.BtnClick(2);
        Assert.EndsWith(low.FireWagesString(), Scene.Text("Game/popBox/plane/des"));
        game.PopBox.BtnClickEvent(0);
        Assert.Equal(money - severance, Data.HotelMoney);
        Assert.Equal($"{low.GetName()}已被开除", Scene.Text("Game/logTextUI/des"));
        Assert.DoesNotContain(low, Staff());

        PeopleInfo other = (PeopleInfo)Staff().Single();
        Press("Game/yuangongUI/Scroll View/0");
        game.YuanGongDetail.BtnClick(2);
        // Button 1 fires without paying: money is unchanged and reputation drops by one to 29.
        game.PopBox.BtnClickEvent(1);
        Assert.Equal(money - severance, Data.HotelMoney);
        Assert.Equal(29, Data.HotelShengWang);
        Assert.Equal($"{other.GetName()}已被开除，未支付补偿金，声望-1", Scene.Text("Game/logTextUI/des"));
        Assert.Equal("员工人数：0", Scene.Text("Game/yuangongUI/num"));
    }

    [Fact]
    public void RefusalsAndApplicantChoices()
    {
        Game game = NewGame();
        game.FuncUI.ZhaoPingClick();
        game.ZhaoPingUI.ZhaoPinFunClick(1);
        // Confirming with an empty maximum wage is refused before any money check.
        game.ZhaoPinSetUI.BtnClickEvent(0);
        Assert.Equal("请填写薪资范围", Scene.Text("Game/logTextUI/des"));
        // Only 1,000 is left, too little for a campaign, and the list stays empty.
        Data.DeductMoney(Data.HotelMoney - 1000);
        Type("inputfield_wagesMax", "9000");
        game.ZhaoPinSetUI.BtnClickEvent(0);
        Assert.Equal("资金不足", Scene.Text("Game/logTextUI/des"));
        Assert.Empty(Data.ZhaoPinManager.zhaoPinList);
        Data.AddMoney(1000000);

        StartCampaign(2, "20000");
        // Money is still 1,001,000, so the type-2 campaign takes no fee up front; its fee is
        // charged per hire instead.
        Assert.Equal(1001000, Data.HotelMoney);
        StartCampaign(0);
        StartCampaign(0);
        StartCampaign(0);
        // The fifth attempt is refused at the limit of four.
        game.ZhaoPingUI.ZhaoPinFunClick(0);
        Assert.Equal("招聘数量已达上限", Scene.Text("Game/logTextUI/des"));
        Assert.Equal(4, Data.ZhaoPinManager.zhaoPinList.Count);

        Press("Game/zhaoPingUI/Scroll View/3/Panel/btn2");
        Assert.Equal("确定要取消这次程序招聘吗？", Scene.Text("Game/popBox/plane/des"));
        game.PopBox.BtnClickEvent(0);
        Assert.Equal(3, Data.ZhaoPinManager.zhaoPinList.Count);
        Assert.Equal("招聘数量：3/4", Scene.Text("Game/zhaoPingUI/num"));

        RunDays(20);
        Assert.True(Campaign(0).GetCurPeopleCount() >= 3);
        PeopleInfo peo = OpenApplicants();
        Press("Game/commonListUI/list/0");
        // Hiring through this campaign charges three months' wages as a headhunter fee.
        int fee = peo.GetWages() * 3;
        Assert.EndsWith("需支付猎头费：" + LgManager.GetMoneyStr(fee), Scene.Text("Game/popBox/plane/des"));
        long money = Data.HotelMoney;
        game.PopBox.BtnClickEvent(0);
        Assert.Equal(money - fee, Data.HotelMoney);
        Assert.Equal(0, Data.ChengJiuM.GetXiaoZhaoPeopleCount());

        peo = Row("Game/commonListUI/list");
        Press("Game/commonListUI/list/0");
        // Button 1 rejects the applicant, removing them from both staff and the campaign's
        // applicant list.
        game.PopBox.BtnClickEvent(1);
        Assert.DoesNotContain(peo, Staff());
        List<CellDataInfo> applicants = new List<CellDataInfo>();
        Campaign(0).GetZhaoPingList(applicants);
        Assert.DoesNotContain(peo, applicants);

        // Seats are set equal to staff, so no seat is free and the hire is refused with the popup
        // left open.
        Data.AddPosNum(Data.GetTotalPeopleCount() - Data.GetPosNum());
        Press("Game/commonListUI/list/0");
        game.PopBox.BtnClickEvent(0);
        Assert.Equal("工位不足，请先购买工位", Scene.Text("Game/logTextUI/des"));
        Assert.True(game.PopBox.IsShowIng());
        game.PopBox.BtnClickEvent(2);
        Data.AddPosNum(5);

        // Sixty days without settlement let the listed résumé expire; accepting it then hires no
        // one and staff stays at one.
        for (int i = 0; i < 60; i++)
        {
            game.NextDay();
        }
        peo = Row("Game/commonListUI/list");
        Press("Game/commonListUI/list/0");
        game.PopBox.BtnClickEvent(0);
        Assert.Equal("简历已过期", Scene.Text("Game/popBox/plane/title"));
        Assert.Equal("这份简历已经过期，应聘者已另谋高就。", Scene.Text("Game/popBox/plane/des"));
        Assert.DoesNotContain(peo, Staff());
        Assert.Equal(1, Data.GetTotalPeopleCount());
    }

    [Fact]
    public void ApplicantsCappedAndCampaignSavedAndOpened()
    {
        NewGame();
        StartCampaign(0, "9000", 0, 11);
        ZhaoPinInfo info = Campaign(0);
        for (int i = 0; i < 300; i++)
        {
            // Settling the campaign alone 300 times shows the applicant count stops at 12.
            info.DailySettlement();
        }
        Assert.Equal(12, info.GetCurPeopleCount());

        XmlDocument doc = new XmlDocument();
        doc.LoadXml(info.Save());
        // The constructor is given a different type so the check proves Open restores the campus
        // type from the XML.
        ZhaoPinInfo opened = new ZhaoPinInfo(ZhaoPingType.ZhaoPingType_lietou);
        opened.Open(doc.DocumentElement);
        Assert.Equal(info.Save(), opened.Save());
        Assert.Equal(ZhaoPingType.ZhaoPingType_xiaozhao, opened.ZhaoPinType);
        Assert.Equal(12, opened.GetCurPeopleCount());
    }

    [Theory]
    [InlineData(0, 2)]
    [InlineData(3, 1)]
    public void FilterShowsChosenTypesAndJobs(int dep, int visible)
    {
        Game game = NewGame();
        StartCampaign(0, "9000", 1);
        StartCampaign(1, "9000", 0);
        StartCampaign(2, "9000", 0);
        // Three campaigns exist: job 1 with method 0, and job 0 with methods 1 and 2. Unticking
        // dep_0 leaves 2 rows and dep_3 leaves 1, while the count line still reports all 3
        // campaigns.
        GameObject.Find($"Game/zhaoPingUI/shaixuan/Panel/dep_{dep}").GetComponent<Toggle>().isOn = false;
        game.ZhaoPingUI.ToggleClick();
        // Unticking any single box also turns off the "all" toggle.
        Assert.False(GameObject.Find("Game/zhaoPingUI/shaixuan/Panel/all").GetComponent<Toggle>().isOn);
        Assert.Equal(visible, VisibleCells("Game/zhaoPingUI/Scroll View"));
        Assert.Equal("招聘数量：3/4", Scene.Text("Game/zhaoPingUI/num"));

        GameObject.Find("Game/zhaoPingUI/shaixuan/Panel/all").GetComponent<Toggle>().isOn = true;
        game.ZhaoPingUI.ToggleAllClick();
        Assert.Equal(3, VisibleCells("Game/zhaoPingUI/Scroll View"));
    }
}
