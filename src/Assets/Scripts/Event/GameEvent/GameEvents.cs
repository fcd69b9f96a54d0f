/*
 * Defines the game's scripted events, each a GameEvent subclass whose constructors set EventType
 * and, for some, Priority. Each Update override first calls base.Update and then either acts at
 * once or opens a PopBox. Events that act at once, or find nothing to do, set IsDone in Update.
 * Popup events leave IsDone false and finish later from their BoxClick handler or from an ad
 * callback. Amounts worked out in Update are kept in fields, so those later handlers use the same
 * figures the player was shown. In these handlers a return of 0 always comes with IsDone being
 * set, and a return of 1 with the event left open.
 */
using System.Collections.Generic;
using UnityEngine;

public class NextDayEvent : GameEvent
{
    /// <summary>
    /// Only this constructor sets very_low priority; the parameterless one leaves Priority as
    /// GameEvent sets it.
    /// </summary>
    public NextDayEvent(int beginTime) : base(beginTime)
    {
        EventType = GameEventType.event_nextday;
        Priority = EventPriority.very_low;
    }
    public NextDayEvent() 
    {
        EventType = GameEventType.event_nextday;
    }
    public override bool Update(int day)
    {
        // Achievement settlement and the line report run for the given day before Game.NextDay
        // advances both the turn counter and the game data.
        base.Update(day);
        Game.GameDataManager.ChengJiuM.DailySettlement(day);
        Game.GameDataManager.AddLineReport();
        Game.Instance.NextDay();
        IsDone = true;
        return true;
    }
}

public class DailySettlementEvent : GameEvent
{
    public DailySettlementEvent(int beginTime) : base(beginTime)
    {
        Priority = EventPriority.medium;
        EventType = GameEventType.event_dailySettlement;
    }
    public DailySettlementEvent()
    {
        Priority = EventPriority.medium;
        EventType = GameEventType.event_dailySettlement;
    }
    public override bool Update(int day)
    {
        base.Update(day);
        // Game.DailySettlement settles the data and then refreshes the time, project list and
        // recruit count in FuncUI.
        Game.Instance.DailySettlement();
        IsDone = true;
        return true;
    }
}

public class PauseEvent : GameEvent
{
    public PauseEvent(int beginTime) : base(beginTime)
    {
        EventType = GameEventType.event_pause;
    }
    public PauseEvent()
    {
        EventType = GameEventType.event_pause;
    }
    public override bool Update(int day)
    {
        base.Update(day);
        // Pausing and then copying IsPause into InitPauseState marks this pause as one to keep, so
        // Game.ResumePause will not lift it when a menu closes.
        Game.TurnBased.IsPause = true;
        Game.Instance.UpdateInitPauseState();
        IsDone = true;
        return true;
    }
}
public class PayoffEvent : GameEvent
{
    /// <summary>
    /// Sum of rent, project upkeep and wages, set in Update; BoxClick deducts this stored figure
    /// when a button is pressed later.
    /// </summary>
    long totalMonthPay;
    public PayoffEvent(int beginTime) : base(beginTime)
    {
        EventType = GameEventType.event_payoff;
    }
    public PayoffEvent()
    {
        EventType = GameEventType.event_payoff;
    }
    public override bool Update(int day)
    {
        base.Update(day);
        long rentCost = Game.GameDataManager.GetRentCost();//租金支出
        long projectMonthCost = Game.GameDataManager.GetProjectMonthCost();//项目维护费
        long monthWages = Game.GameDataManager.GetMonthWages();//一个月员工工资
        long projectMonthIncome = Game.GameDataManager.GetProjectMonthIncome();//一个月项目工资
        // Project income is shown but not deducted; only the three costs make up the bill.
        totalMonthPay = rentCost + projectMonthCost + monthWages;
        string format = LgManager.GetLgById(24);
        string re1 = string.Format(format,LgManager.GetLgById(160),LgManager.GetMoneyStr(rentCost));
        string re2 = string.Format(format,LgManager.GetLgById(162),LgManager.GetMoneyStr(projectMonthCost));
        string re3 = string.Format(format,LgManager.GetLgById(163),LgManager.GetMoneyStr(monthWages));
        string re4 = string.Format(format, LgManager.GetLgById(165), LgManager.GetMoneyStr(projectMonthIncome));
        string restr = string.Format(LgManager.GetLgById(164), LgManager.GetMoneyStr(totalMonthPay));
        // Net shown to the player. Example: 500,000 income against 700,000 costs gives -200,000,
        // so the text is built from 200,000 with a leading minus added.
        long incomeAndPay = projectMonthIncome - totalMonthPay;
        string incomeAndPaystr = string.Empty;
        if(incomeAndPay<0)
        {
            incomeAndPaystr = LgManager.GetMoneyStr(-incomeAndPay);
            incomeAndPaystr = string.Format("-{0}", incomeAndPaystr);
        }
        else
        {
            incomeAndPaystr = LgManager.GetMoneyStr(incomeAndPay);
        }
        string restr2 = string.Format(LgManager.GetLgById(169), incomeAndPaystr);
        // Four cost and income lines, a blank line, then the total, the net and a closing line.
        string strRe = string.Format("{0}\n{1}\n{2}\n{3}\n\n{4}\n{5}\n{6}", 
        re1, re2, re3,re4, restr, restr2, LgManager.GetLgById(166));
        PopBoxInfo info = new PopBoxInfo(string.Empty);
        info.title = LgManager.GetLgById(159);
        info.des = strRe;
        info.btnTitle[0] = LgManager.GetLgById(168);
        info.btnTitle[1] = LgManager.GetLgById(167);
        info.btnTitle[2] = string.Empty;
        info.isShowMoney = true;
        info.onClickEvent = BoxClick;
        Game.Instance.PopBox.Show(info);
        // IsDone stays false here; the event ends only when BoxClick manages to pay the bill.
        return true;
    }

    /// <summary>
    /// Button 0 opens the month settlement screen and keeps the box open. Any other button tries to
    /// pay; if DeductMoney reports false, an error is logged, the bankruptcy box is shown and the
    /// event stays unfinished.
    /// </summary>
    protected virtual int BoxClick(int type)
    {
        if(type == 0)
        {
            Game.Instance.MonthSettleUI.Show();
            return 1;
        }
        if(Game.GameDataManager.DeductMoney(totalMonthPay) == false)
        {
            Game.Instance.LogTextUI.Show(LgManager.GetLgById(46), LogType.LogType_error);
            Game.Instance.PopBox.ShowPoChan();
            return 1;
        }
        IsDone = true;
        return 0;
    }
}
public class BaohufeiEvent : GameEvent
{
    public BaohufeiEvent(int beginTime) : base(beginTime)
    {
        EventType = GameEventType.event_baohufei;
    }
    public BaohufeiEvent()
    {
        EventType = GameEventType.event_baohufei;
    }
    public int Money { get; set; }
    public override bool Update(int day)
    {
        base.Update(day);
        PopBoxInfo info = new PopBoxInfo(string.Empty);
        info.title = string.Empty;
        long hotelMoney = Game.GameDataManager.HotelMoney;
        // Random 5%–8% of hotel money, clamped to 20,000..2,000,000. Example: hotel money 100,000
        // gives 5,000–8,000, which is raised to 20,000; 1,000,000 gives 50,000–80,000, which is
        // kept as is.
        Money = (int)(UnityEngine.Random.Range(0.05f, 0.08f) * hotelMoney);
        Money = UnityEngine.Mathf.Max(20000, Money);
        Money = UnityEngine.Mathf.Min(Money,2000000);
        info.des = string.Format(LgManager.GetEventDes(0), LgManager.GetMoneyStr(Money));
        info.btnTitle[0] = LgManager.GetLgById(115);
        info.btnTitle[1] = LgManager.GetLgById(237);
        info.isShowMoney = true;
        info.onClickEvent = BoxClick;
        Game.Instance.PopBox.Show(info);
        return true;
    }
    private void SWJiangChange(int v)
    {
        Game.GameDataManager.SWJiangChange(v);
    }

    protected int BoxClick(int type)
    {
        return 1;
    }
    private int BoxClick2(int type)
    {
        IsDone = true;
        return 0;
    }
}
public class LeaveJobEvent : GameEvent
{
    /// <summary>
    /// Shared by Update and BoxClick: Update hands it to GameDataManager.LeaveJobEvent, and
    /// BoxClick lists the same people.
    /// </summary>
    List<PeopleInfo> leaveList = new List<PeopleInfo>();
    public LeaveJobEvent(int beginTime) : base(beginTime)
    {
        EventType = GameEventType.event_leaveJob;
    }
    public LeaveJobEvent()
    {
        EventType = GameEventType.event_leaveJob;
    }
    public override bool Update(int day)
    {
        base.Update(day);
        Game.GameDataManager.LeaveJobEvent(leaveList);
        // An empty list means no popup; the event ends at once.
        if(leaveList.Count == 0)
        {
            IsDone = true;
            return true;
        }
        PopBoxInfo info = new PopBoxInfo(string.Empty);
        info.title = string.Empty;
        info.des = string.Format(LgManager.GetEventDes(4), leaveList.Count);
        info.btnTitle[0] = LgManager.GetLgById(217);
        info.btnTitle[1] = LgManager.GetLgById(2);
        info.onClickEvent = BoxClick;
        Game.Instance.PopBox.Show(info);
        return true;
    }
    /// <summary>
    /// Button 0 shows the leaving staff in the common list with single selection and no click or
    /// back handler, and keeps the event open; any other button ends it.
    /// </summary>
    protected int BoxClick(int type)
    {
        if(type == 0)
        {
            CommonListUIInfo info = new CommonListUIInfo();
            info.title = LgManager.GetLgById(226);
            info.cellDataInfoList = new List<CellDataInfo>();
            for(int i=0;i<leaveList.Count;i++)
            {
                // PeopleInfo entries go in as they are, so PeopleInfo must be a CellDataInfo.
                info.cellDataInfoList.Add(leaveList[i]);
            }
            info.isCanMulSel = false;
            info.onClickDelegate = null;
            info.backEvent = null;
            info.titleList = new List<TitelType>();
            info.titleList.Add(TitelType.TitelType_name);
            info.titleList.Add(TitelType.TitelType_ability);
            info.titleList.Add(TitelType.TitelType_age);
            info.titleList.Add(TitelType.TitelType_wages);
            info.titleList.Add(TitelType.TitelType_xueli);
            info.titleList.Add(TitelType.TitelType_zhiwei);
            info.titleList.Add(TitelType.TitelType_sex);
            info.titleList.Add(TitelType.TitelType_entrytime);
            info.titleList.Add(TitelType.TitelType_xiangmu);
            Game.Instance.CommonLIstUI.Show(info);
            return 1;
        }
        else
        {
            IsDone = true;
            return 0;
        }

        
    }
}
public class PlayAdsEvent : GameEvent
{
    /// <summary>
    /// Reward drawn in Update and paid only in PlayAdsCallBack.
    /// </summary>
    long money;
    public PlayAdsEvent(int beginTime) : base(beginTime)
    {
        EventType = GameEventType.event_palyAds;
    }
    public PlayAdsEvent()
    {
        EventType = GameEventType.event_palyAds;
    }
    public override bool Update(int day)
    {
        base.Update(day);
        long hotelMoney = Game.GameDataManager.HotelMoney;
        // Range bounds scale with hotel money. Example: 3,000,000 gives min 200,000 and max
        // 300,000. Hotel money 0 gives min 80,000 and max 180,000. Hotel money 15,000,000 gives
        // min 800,000 after the cap and max 1,500,000.
        long minMoney = hotelMoney / 15;
        minMoney = (long)Mathf.Max(80000,minMoney);
        minMoney = (long)Mathf.Min(800000,minMoney);
        long maxMoney = hotelMoney / 10;
        maxMoney = (long)Mathf.Max(100000,maxMoney);
        // Keeps max at least 100,000 above min. Because min is capped at 800,000, the 2,000,000
        // cap on the next line never undoes that gap.
        maxMoney = (long)Mathf.Max(maxMoney,minMoney+100000);
        maxMoney = (long)Mathf.Min(2000000,maxMoney);
        // These long bounds resolve to Unity's float overload of Random.Range, and the result is
        // cast back to long.
        money = (long)UnityEngine.Random.Range(minMoney,maxMoney);
        int[] tmpids = {6,7,8,9,10,11,12};
        // Integer Random.Range excludes the upper bound, so index runs 0..6 and picks one of the
        // seven description ids.
        int index = UnityEngine.Random.Range(0,tmpids.Length);
        PopBoxInfo info = new PopBoxInfo(string.Empty);
        info.title = string.Empty;
        string des = string.Format("{0}\n( {1} ~ {2} )",
        LgManager.GetEventDes(tmpids[index]),
        LgManager.GetMoneyStr(minMoney), LgManager.GetMoneyStr(maxMoney));
        info.des = des;
        info.btnTitle[0] = LgManager.GetLgById(227);
        info.btnTitle[1] = LgManager.GetLgById(211);
        info.isShowMoney = true;
        info.onClickEvent = BoxClick;
        Game.Instance.PopBox.Show(info);
        return true;
    }
    /// <summary>
    /// Button 0 starts an ad and leaves the event open until the callback; any other button
    /// declines and ends the event.
    /// </summary>
    protected int BoxClick(int type)
    {
        if(type == 0)
        {
            PalyAdsInfo infItem = new PalyAdsInfo();
            infItem.palyAdsCallBack = PlayAdsCallBack;
            AdsManager.Instance.PlayAds(infItem);
            return 1;
        }
        else
        {
            IsDone = true;
            return 0;
        }
    }
    private void PlayAdsCallBack(PalyAdsInfo info)
    {
        // Only a finished ad pays out and ends the event; any other ad state leaves the event
        // open.
        if(info.asdState == AdsState.AdsState_playOk)
        {
            string lastData = string.Format(LgManager.GetLgById(228),LgManager.GetMoneyStr(money));
            Game.Instance.LogTextUI.Show(lastData,LogType.LogType_good);
            Game.GameDataManager.AddMoney((int)money);
            Game.GameDataManager.AddReport(lastData);
            Game.Instance.PopBox.Hide();
            IsDone = true;
            Game.GameDataManager.ChengJiuM.AddPalyAdsCount();
        }
    }
}
public class PeiChangEvent : GameEvent
{
    /// <summary>
    /// Staff member chosen in Update and passed to GGPeople when the box is closed.
    /// </summary>
    PeopleInfo ggpeople;
    public PeiChangEvent(int beginTime) : base(beginTime)
    {
        EventType = GameEventType.event_peichang;
    }

    public PeiChangEvent()
    {
        EventType = GameEventType.event_peichang;
    }
    public int Money { get; set; }
    public override bool Update(int day)
    {
        base.Update(day);
        TimeInfo timeInfo = Game.GameDataManager.GetTimeInfo();
        // On week days 6 and 7 the event ends without a popup.
        if(timeInfo.weekDay == 6 || timeInfo.weekDay == 7)
        {
            IsDone = true;
            return true;
        }
        ggpeople = Game.GameDataManager.GetPeiChangYuanGong();
        if(ggpeople == null)
        {
            IsDone = true;
            return true;
        }
        // Random.Range(20,60) gives 20..59, so Money is 200,000..590,000 in steps of 10,000.
        Money = UnityEngine.Random.Range(20,60) * 10000;
        Projectinfo info = Game.GameDataManager.GetProjectInfoByNum(ggpeople.ProjectNum);
        string prostr = LgManager.GetProjectName(info);
        string peoName = ggpeople.GetName();
        string peotype = ggpeople.PeoTypeStr();
        string peostr = string.Format("{0}--{1}",peotype,peoName);
        PopBoxInfo boxinfo = new PopBoxInfo(string.Empty);
        boxinfo.title = string.Empty;
        boxinfo.des = string.Format(LgManager.GetLgById(238),prostr,peostr,LgManager.GetMoneyStr(Money));
        boxinfo.btnTitle[0] = LgManager.GetLgById(2);
        boxinfo.isShowMoney = true;
        boxinfo.onClickEvent = BoxClick;
        Game.Instance.PopBox.Show(boxinfo);
        return true;
    }
    /// <summary>
    /// The box has one button, so any click pays Money through DeductMoney2, lowers SWJiang by a
    /// random 5..10 (the upper bound of 11 is excluded) and hands the stored person to GGPeople.
    /// </summary>
    protected int BoxClick(int type)
    {
        Game.GameDataManager.DeductMoney2(Money);
        IsDone = true;
        int sworkerlvl = UnityEngine.Random.Range(5,11);
        Game.GameDataManager.SWJiangChange(-sworkerlvl);//施工员降低
        Game.GameDataManager.GGPeople(ggpeople);
        return 0;
    }
}
public class KakaBirthdayEvent : GameEvent
{
    int money;
    public KakaBirthdayEvent(int beginTime) : base(beginTime)
    {
        EventType = GameEventType.event_kakaBirthday;
    }
    public KakaBirthdayEvent()
    {
        EventType = GameEventType.event_kakaBirthday;
    }
    public override bool Update(int day)
    {
        base.Update(day);
        long hotelMoney = Game.GameDataManager.HotelMoney;
        // 10% of hotel money, clamped to 100,000..5,000,000. Example: 20,000,000 gives 2,000,000;
        // 500,000 gives 50,000, which is raised to 100,000.
        money = (int)(hotelMoney * 0.1f);
        money = Mathf.Max(100000,money);
        money = Mathf.Min(5000000,money);
        string hongbao = string.Format(LgManager.GetLgById(208), LgManager.GetMoneyStr(money));
        string strRe = string.Format("{0}\n{1}",LgManager.GetKakaBirthday(),hongbao);

        PopBoxInfo info = new PopBoxInfo(string.Empty);
        info.title = LgManager.GetLgById(207);
        info.des = strRe;
        info.btnTitle[0] = LgManager.GetLgById(205);
        info.btnTitle[1] = LgManager.GetLgById(206);
        info.isShowMoney = true;
        info.onClickEvent = BoxClick;
        Game.Instance.PopBox.Show(info);
        return true;
    }
    /// <summary>
    /// Button 0 plays an ad, and a finished ad pays double through ResultEvent(0); any other button
    /// pays the single amount at once through ResultEvent(1).
    /// </summary>
    protected int BoxClick(int type)
    {
        if(type == 0)
        {
            PalyAdsInfo infItem = new PalyAdsInfo();
            infItem.palyAdsCallBack = PlayAdsCallBack;
            AdsManager.Instance.PlayAds(infItem);
            return 1;
        }
        else
        {
            ResultEvent(1);
            IsDone = true;
            return 0;
        }
    }
    /// <summary>
    /// Type 0 doubles the payout and counts an ad view; any other type pays the amount once.
    /// Example: money 300,000 pays 600,000 after an ad. The box is hidden and IsDone is set here,
    /// so both paths end the event.
    /// </summary>
    private void ResultEvent(int type)
    {
        int getMoney = money;
        int multiple = 1;
        if(type == 0)
        {
            multiple = 2;
            getMoney *= multiple;
            Game.GameDataManager.ChengJiuM.AddPalyAdsCount();
        }
            string mstr = LgManager.GetMoneyStr(money,multiple);
            string lastData = string.Format(LgManager.GetLgById(209),mstr);
            Game.Instance.LogTextUI.Show(lastData,LogType.LogType_good);
            Game.GameDataManager.AddMoney(getMoney);
            Game.Instance.PopBox.Hide();
            Game.GameDataManager.AddReport(lastData);
            IsDone = true;
    }
    private void PlayAdsCallBack(PalyAdsInfo info)
    {
        // Any other ad state pays nothing and leaves the event open.
        if(info.asdState == AdsState.AdsState_playOk)
        {
            ResultEvent(0);
        }
    }
}
public class OtherBirthdayEvent : GameEvent
{
    int money;
    /// <summary>
    /// Handed to GameDataManager.BirthdayEvent in Update and reused by every BoxClick branch.
    /// </summary>
    List<PeopleInfo> birthdayList = new List<PeopleInfo>();
    public OtherBirthdayEvent(int beginTime) : base(beginTime)
    {
        EventType = GameEventType.event_otherBirthday;
    }
    public OtherBirthdayEvent()
    {
        EventType = GameEventType.event_otherBirthday;
    }
    public override bool Update(int day)
    {
        base.Update(day);
        Game.GameDataManager.BirthdayEvent(birthdayList);
        if(birthdayList.Count == 0)
        {
            IsDone = true;
            return true;
        }
        // Gift per person is 100 per in-game year, capped at year 10. Example: in year 3 each gift
        // is 300, so four birthdays cost 1,200.
        int year =Game.GameDataManager.GetTimeInfo().year;
        year = Mathf.Min(year,10);
        money = year * 100;
        string hongbao = string.Format(LgManager.GetLgById(198), birthdayList.Count, LgManager.GetMoneyStr(money));
        PopBoxInfo info = new PopBoxInfo(string.Empty);
        info.title = LgManager.GetLgById(197);
        info.des = hongbao;
        info.btnTitle[0] = LgManager.GetLgById(199);
        info.btnTitle[1] = LgManager.GetLgById(202);
        info.btnTitle[2] = LgManager.GetLgById(201);
        info.onClickEvent = BoxClick;
        Game.Instance.PopBox.Show(info);
        return true;
    }
    /// <summary>
    /// Button 0 lists the people and keeps the box open; button 1 pays the gifts; any other button
    /// gives no gift but may add work time.
    /// </summary>
    protected int BoxClick(int type)
    {
        if(type == 0)
        {
            CommonListUIInfo info = new CommonListUIInfo();
            info.title = LgManager.GetLgById(199);
            info.cellDataInfoList = new List<CellDataInfo>();
            for(int i=0;i<birthdayList.Count;i++)
            {
                info.cellDataInfoList.Add(birthdayList[i]);
            }
            info.isCanMulSel = false;
            info.onClickDelegate = null;
            info.backEvent = null;
            info.titleList = new List<TitelType>();
            info.titleList.Add(TitelType.TitelType_name);
            info.titleList.Add(TitelType.TitelType_ability);
            info.titleList.Add(TitelType.TitelType_age);
            info.titleList.Add(TitelType.TitelType_wages);
            info.titleList.Add(TitelType.TitelType_xueli);
            info.titleList.Add(TitelType.TitelType_zhiwei);
            info.titleList.Add(TitelType.TitelType_sex);
            info.titleList.Add(TitelType.TitelType_birthday);
            info.titleList.Add(TitelType.TitelType_xiangmu);
            Game.Instance.CommonLIstUI.Show(info);
            return 1;
        }
        else if(type == 1)
        {
            // Total gift is money times head count. If the payment succeeds, a follow-up box opens
            // whose only button (BoxClick2) ends the event; if DeductMoney fails, an error is
            // logged and the event stays open.
            int re = money * birthdayList.Count;
            if(Game.GameDataManager.DeductMoney(re))
            {
                string msg = LgManager.GetOtherPeopleBirthday();
                PopBoxInfo info = new PopBoxInfo(string.Empty);
                info.title = LgManager.GetLgById(200);
                info.des = msg;
                info.btnTitle[0] = LgManager.GetLgById(2);
                info.isShowMoney = true;
                info.onClickEvent = BoxClick2;
                Game.Instance.PopBox.Show(info);
                
            }
            else
            {
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(46), LogType.LogType_error);
            }
            return 1;
           
        }
        else
        {
            for(int i=0;i<birthdayList.Count;i++)
            {
                PeopleInfo item = birthdayList[i];
                int years = item.EntryYear();
                // The chance per person is 0.3 times the LinearFunc value for their years since
                // entry. For example, t = 1 gives a 30% chance of adding 0.1..0.3 work time.
                float t = GlobaleData.LinearFunc(1f,2f,1f,0.8f,years);
                float v = 0.3f * t;
                float r = UnityEngine.Random.Range(0f,1f);
                if(r < v)
                {
                    item.AddWorkTime(UnityEngine.Random.Range(0.1f,0.3f));
                }
                
            }
            IsDone = true;
            return 0;
        }
        
    }

    protected int BoxClick2(int type)
    {
 
        IsDone = true;
        return 0;
    }
}
