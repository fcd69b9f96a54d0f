/*
 * Keeps the state of one running game in memory: the hotel record, the project dictionary keyed by
 * project number, the staff list, the recruiting, random-event and achievement managers, and a log
 * of report lines. Other code reads and changes this state through the public methods, and
 * DailySettlement drives the daily update of staff, projects and managers. Staff and projects are
 * linked both ways. Each PeopleInfo keeps a ProjectNum, with 0 meaning unassigned, and each
 * Projectinfo keeps its own member list, so removals go through the project first. SaveFile writes
 * everything to a numbered XML file and OpenFile rebuilds it, relinking people to projects after
 * both lists are loaded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using System.IO;
using System.Xml;

public class GameDataManager : MonoBehaviour , IGameManager
{
    //--------------------------------工作存档记录--------------------------------------
    private int peoplejobNum;
    
    //项目开发列表
    private Dictionary<int, Projectinfo> projectInfoList = new Dictionary<int, Projectinfo>();

    //人员信息列表
    private List<PeopleInfo> peopleInfoList = new List<PeopleInfo>();
    //酒店信息
    private HotelInfo hotelInfo = new HotelInfo();
    //-----------------------------------end-------------------------------------

    //-------------------------------事件记录------------------------------------
    //招聘
    private ZhaoPinManager zhaoPinM = new ZhaoPinManager();
    //游戏里的随机事件
    private GameEventManager gameEventM = new GameEventManager();
    //成就管理
    private ChengJiuManager chengjiuM = new ChengJiuManager();
    //日志
    private List<string> reportStrList = new List<string>();
    //-----------------------------------end-------------------------------------

    //唯一存赞文件数
    private int fileCount = 2;
    ////-------------------------------------------------------------------------
    public GameDataManager()
    {
    }
    //初始化活动
    public void InitInfo()
    {
    }

    

    //生成一个员工编号
    public int GeneralJobNum()
    {
        // The counter is raised before it is returned, so a fresh instance hands out 1 first.
        // After a load, OpenYuanGongList has raised the counter to the highest stored JobNumber,
        // so with staff numbered 3 and 7 the next hire gets 8.
        peoplejobNum++;
        return peoplejobNum;
    }
    //--------------------事件管理器--------------------
    //招聘
    public ZhaoPinManager ZhaoPinManager { get { return zhaoPinM; } }
    //游戏里的随机事件
    public GameEventManager GameEventM { get { return gameEventM; } }
    //成就管理
    public ChengJiuManager ChengJiuM { get { return chengjiuM; } }
    //------------------------------------------end-----------------------------
    //游戏天数
    public int Day { get; private set; }
    //天数加一
    public void NextDay()
    {
        // Day is the only game clock; GetTimeInfo turns it into year, month and day through
        // GlobaleData.
        Day++;
    }
    //是否完成目标游戏
    public void SetFinishTarget()
    {
        hotelInfo.isFinishTarget = true;
    }
    public bool GetIsFinishTarget()
    {
        return hotelInfo.isFinishTarget;
    }

    //酒店位置编号
    public int GetPosNum()
    {
        return hotelInfo.posnum;
    }
    public void AddPosNum(int num)
    {
        hotelInfo.posnum += num;
    }
    //营业时间
    public int GetTime1()
    {
        return hotelInfo.time1;
    }
    public int GetTime2()
    {
        return hotelInfo.time2;
    }
    public bool GetIsSaturday()
    {
        return hotelInfo.isSaturday;
    }

    public bool GetIsSunday()
    {
        return hotelInfo.isSunday;
    }
    public void SetTime1(int index)
    {
        hotelInfo.time1 = index;
    }
    public void SetTime2(int index)
    {
        hotelInfo.time2 = index;
    }
    public void SetSaturday(bool b)
    {
        hotelInfo.isSaturday = b;
    }
    public void SetSunday(bool b)
    {
        hotelInfo.isSunday = b;
    }

    public string HotelName
    {
        get
        {
            return hotelInfo.name;
        }
        set
        {
            hotelInfo.name = value;
        }
    }
    //编辑名称
    public void EditHotelName(string newname)
    {
        HotelName = newname;
        string str = string.Format(LgManager.GetLgById(239), GetHotelName2());
        Game.GameDataManager.AddReport(str);
    }
    public string GetHotelName2()
    {
        // Appends localized text 4 to the current name; the overload below does the same for a
        // name passed in.
        return string.Format("{0}{1}", HotelName, LgManager.GetLgById(4));
    }
    public string GetHotelName2(string name)
    {
        return string.Format("{0}{1}", name, LgManager.GetLgById(4));
    }
    //项目信息
    //获取所有项目信息
    public void GetProjectInfoList(out List<CellDataInfo> list)
    {
        // A new list is built on every call, so callers can reorder or trim it without touching
        // the dictionary, though the Projectinfo objects inside are the stored ones.
        list = new List<CellDataInfo>();
        foreach (Projectinfo info in projectInfoList.Values)
        {
            list.Add(info);
        }
    }
    //获取项目数量
    public int GetProjectCount()
    {
        return projectInfoList.Count;
    }
    //获取新的项目编号
    public int GetNewProjectInfoNum()
    {
        // Returns one more than the largest key, or 1 when there are no projects, so keys {1, 3}
        // give 4 and gaps are never reused.
        int maxnum = 1;
        foreach (int num in projectInfoList.Keys)
        {
            maxnum = Mathf.Max(num + 1, maxnum);
        }
        return maxnum;
    }

    //根据招聘信息创建新项目
    public Projectinfo CreateNewProjectInfo(int num)
    {
        // Only constructs the object; it is not registered or initialised until AddNewProjectInfo
        // runs InitCreate and stores it.
        Projectinfo info = new Projectinfo(num);
        return info;
    }
    //通过编号查找项目信息
    public Projectinfo GetProjectInfoByNum(int num)
    {
        Projectinfo info = null;
        projectInfoList.TryGetValue(num, out info);
        return info;
    }
    //删除项目
    public void RemoveProjectInfo(Projectinfo info)
    {
        // Members are detached through the project before the entry disappears, since afterwards
        // GetProjectInfoByNum can no longer reach it.
        info.RemoveAllPeoPle();
        projectInfoList.Remove(info.ProjectNum);
    }
    //加入项目开发列表
    public bool AddNewProjectInfo(Projectinfo info)
    {
        Projectinfo oldinfo = null;
        // The return value is true when a project with this number already exists, in which case
        // nothing is added; it is false after a successful insert.
        bool sucessed = projectInfoList.TryGetValue(info.ProjectNum, out oldinfo);
        if (sucessed)
        {
            Debug.LogError("same ProjectNum");
        }
        else
        {
            info.InitCreate();
            projectInfoList.Add(info.ProjectNum, info);
        }

        return sucessed;
    }

    //房租
    public long GetRentCost()
    {
        // Rent depends only on the hotel position number, which AddPosNum changes.
        return GlobaleData.GetFangZhu(GetPosNum());
    }

    //项目总月开销
    public long GetProjectMonthCost()
    {
        long cost = 0;
        foreach(Projectinfo info in projectInfoList.Values)
        {
             cost+=info.GetProjectMonthCost();
        }
        return cost;
    }
    //项目月收益
    public long GetProjectMonthIncome()
    {
        long income = 0;
        foreach (Projectinfo info in projectInfoList.Values)
        {
            income += info.GetProjectMonthIncome();
        }
        return income;
    }
    //总月工资
    public long GetMonthWages()
    {
        long allMonthCost=0;
        for (int i = 0, icnt = peopleInfoList.Count; i < icnt; i++)
        {
            // Sums into a long, so many large salaries do not overflow an int.
            allMonthCost += peopleInfoList[i].GetMonthWages();
        }
        return allMonthCost;
    }
    //总工资
    public long GetWages()
    {
        long allcost = 0;
        for (int i = 0, icnt = peopleInfoList.Count; i < icnt; i++)
        {
            allcost += peopleInfoList[i].GetWages();
        }
        return allcost;
    }
    //员工相关
    //开除
    public void GGPeople(PeopleInfo info)
    {
        // If ProjectNum matches no project (for example 0, unassigned), only the staff list is
        // changed. The three methods below follow the same steps.
        Projectinfo pro = GetProjectInfoByNum(info.ProjectNum);
        if (pro != null)
        {
            pro.RemovePeopleInfo(info);
        }
        peopleInfoList.Remove(info);
    }
    //离职
    public void LeaveJobPeople(PeopleInfo info)
    {
        Projectinfo pro = GetProjectInfoByNum(info.ProjectNum);
        if (pro != null)
        {
            pro.RemovePeopleInfo(info);
        }
        peopleInfoList.Remove(info);
    }
    //退休
    public void TuiXiuPeople(PeopleInfo info)
    {
        Projectinfo pro = GetProjectInfoByNum(info.ProjectNum);
        if (pro != null)
        {
            pro.RemovePeopleInfo(info);
        }
        peopleInfoList.Remove(info);
    }
    //开除
    public void KaiChuPeople(PeopleInfo info)
    {
        Projectinfo pro = GetProjectInfoByNum(info.ProjectNum);
        if (pro != null)
        {
            pro.RemovePeopleInfo(info);
        }
        peopleInfoList.Remove(info);
    }
    public void AddMoney(int money)
    {
        // Unlike DeductMoney, this does not refresh the hotel display.
        HotelMoney += money;
    }
    //酒店声望
    public int HotelShengWang
    {
        get
        {
            return hotelInfo.shengwang;
        }
        private set
        {
            hotelInfo.shengwang = value;
        }
    }
    //酒店资金
    public long HotelMoney
    {
        get
        {
            return hotelInfo.money;
        }
        private set
        {
            hotelInfo.money = value;
        }
    }
    //获取酒店资金
    public string GetTotalHotelMoneyStr()
    {
        return LgManager.GetTotalMoneyStr(HotelMoney);
    }
    public string GetHotelMoneyStr()
    {
        return LgManager.GetMoneyStr(HotelMoney);
    }
    public int DeductMoney2(int value)
    {
        int realvalue = value;
        long oldvalue = HotelMoney;
        // The request is clamped to the money on hand. With 100 available and 300 asked, 100 is
        // deducted and returned, so DeductMoney below never refuses it.
        realvalue=(int)Math.Min(value, oldvalue);
        DeductMoney(realvalue);
        return realvalue;
    }
    //扣除费用
    public bool DeductMoney(long value)
    {
        // When funds are short, nothing changes, no refresh happens and false is returned; an
        // exact match is allowed and leaves 0.
        if (HotelMoney < value)
        {
            return false;
        }

        HotelMoney -= value;
        Game.Instance.UpdateHotelShowInfo();
        return true;
    }
    //修改声望
    public void AddShengWang(int value)
    {
        HotelShengWang += value;
        Game.Instance.UpdateHotelShowInfo();
    }
    //声望改变
    public void SWJiangChange(int v)
    {
        int realv = v;
        string log = string.Empty;
        // Zero falls into the else branch and is shown as a good message. Either way the change is
        // logged to the report list before being applied.
        if (realv < 0)
        {
            
            log = string.Format(LgManager.GetLgById(236), realv);
             Game.Instance.LogTextUI.Show(log, LogType.LogType_error);
        }
        else
        {
            log = string.Format(LgManager.GetLgById(237), realv);
            Game.Instance.LogTextUI.Show(log, LogType.LogType_good);
        }
        Game.GameDataManager.AddReport(log);
        Game.GameDataManager.AddShengWang(realv);
    }

    //酒店等级
    public int HotelLvl
    {
        get
        {
            return hotelInfo.level;
        }
        private set
        {
            hotelInfo.level = value;
        }
    }

    //增加游戏时间提示
    public void AddTimeReport()
    {
        TimeInfo curinfo = GetTimeInfo();
        string cur_str = string.Format(LgManager.GetLgById(240), curinfo.year, curinfo.month, curinfo.day);
        string l = string.Format("♢  {0}", cur_str);
        AddReport(l);
    }
    //增加分割线
    public void AddLineReport()
    {
        string log = "-----------------";
        AddReport(log);
    }
    public void AddReport(string str)
    {
        reportStrList.Add(str);
    }
    public List<string> GetReportStr()
    {
        return reportStrList;
    }
    public void HotelUpLvl()
    {
        HotelLvl++;
        // Reaching level 6 jumps straight to 8. From 5 the result is 8, and a further call from 8
        // goes to 9 and back to 8, so level 8 is the ceiling and 6 and 7 are never stored.
        if (6 <= HotelLvl)
        {
            HotelLvl = 8;
        }
        Game.Instance.UpdateHotelShowInfo();
    }

    //增加可留量比例
    public void AddKeLiuLiangRate(float rate)
    {
        // The factor is multiplicative and DailySettlement resets it to 1.0 each day. Two calls
        // with 1.2 and 1.5 on the same day therefore give 1.8 until the next settlement.
        hotelInfo.keliuAddRate *= rate;
    }
    //额外可留动画人数比例
    public float GetExternKeLiuLiangRate()
    {
        return hotelInfo.keliuAddRate;
    }
    //是否休假中
    public bool GetIsXiuJia()
    {
        return hotelInfo.xiujia;
    }
    public void SetIsXiuJia(bool b)
    {
        hotelInfo.xiujia = b;
    }
    public ProjectType GetPopurGame()
    {
        return hotelInfo.curPopulargGame;
    }
    public void SetPopurGame(ProjectType type)
    {
        hotelInfo.curPopulargGame = type;
    }

    public void Reset()
    {
        // Clears the lists, the managers, the report log and the day, but leaves the hotel record
        // and the job-number counter unchanged.
        projectInfoList.Clear();
        peopleInfoList.Clear();
        zhaoPinM.Reset();
        GameEventM.RemoveAllEvent();
        ChengJiuM.Reset();
        Day = 1;
        reportStrList.Clear();
    }
    //获取酒店飙级
    public string GetHotelLvlStr()
    {
        int lvl = HotelLvl;
        return string.Format("{0}", LgManager.GetHotelLvlStr(lvl));
    }

    //招聘员工加入公司
    public void ZhaoPinPeople(PeopleInfo people)
    {

        // The number is assigned before EntryEvent runs, so the entry handling already sees the
        // employee's final JobNumber.
        people.JobNumber=GeneralJobNum();
        people.EntryEvent(); //入职
        peopleInfoList.Add(people);
    }
    //获取成就列表
    public int GetChengJiuList(List<CellDataInfo> infoList)
    {
        return ChengJiuM.GetChengJiuList(infoList);
    }
    //获取招聘列表数据
    public void GetZhaoPingList(out List<CellDataInfo> infoList)
    {
        infoList = new List<CellDataInfo>();
        ZhaoPinManager.GetZhaoPingList(infoList);
    }
    //是否月初
    public bool IsMonthBegin()
    {
        TimeInfo curinfo = GetTimeInfo();
        // Day 1 of the month derived from Day counts as the month's start.
        if (curinfo.day == 1)
        {
            return true;
        }
        return false;
    }
    //是否月末
    public bool IsMonthEnd()
    {
        TimeInfo curinfo = GetTimeInfo();
        // The month end is the day equal to GlobaleData.MonthNum, the number of days per month.
        if (curinfo.day == GlobaleData.MonthNum)
        {
            return true;
        }
        return false;
    }
    public TimeInfo GetTimeInfo()
    {

        return GlobaleData.GetTimeInfo(Day);
    }
    //开始新游戏
    public void NewGame(string inputName)
    {
        // Only the clock, the hotel record and the managers' InitInfo are set here; the staff and
        // project collections are not cleared by this method.
        Day = 1;
        SetPopurGame(ProjectType.ProjectType_count);
        hotelInfo.xiujia = false;
        hotelInfo.isFinishTarget = false;
        hotelInfo.posnum = 10;
        hotelInfo.time1 = 2;
        hotelInfo.time2 = 0;
        hotelInfo.isSaturday = false;
        hotelInfo.isSunday = false;
        HotelShengWang = 30;
        this.ZhaoPinManager.InitInfo();
        GameEventM.InitInfo();
        ChengJiuM.InitInfo();
        hotelInfo.level = 1;
        hotelInfo.name=inputName;
        hotelInfo.money = 500000;

    }
    //员工数量
    public int GetTotalPeopleCount()
    {
        return peopleInfoList.Count;
    }

    public int GetTotalPeoCount(ref int artNum, ref int codeNum)
    {
        // The two ref counters are only incremented, never zeroed, so callers must pass them in at
        // 0. Every type other than meishu is counted in codeNum.
        int totalCount = peopleInfoList.Count;
        for (int i = 0; i < totalCount; i++)
        {
            PeopleInfo peo = peopleInfoList[i];
            if (peo.PeoType == PeopleType.meishu)
            {
                artNum++;
            }
            else
            {
                codeNum++;
            }
        }
        return totalCount;
    }
    //获取员工列表
    public void GetPeoPleList(out List<CellDataInfo> list)
    {
        list = new List<CellDataInfo>();
        for (int i = 0, icnt = peopleInfoList.Count; i < icnt; i++)
        {
            list.Add(peopleInfoList[i]);
        }
    }
    public void GetPeoPleListByType(PeopleType type, List<CellDataInfo> list)
    {

        for (int i = 0, icnt = peopleInfoList.Count; i < icnt; i++)
        {
            if (peopleInfoList[i].PeoType == type)
            {
                list.Add(peopleInfoList[i]);
            }
        }
    }
    public void GetNullPeoPleListByType(PeopleType type, List<CellDataInfo> list)
    {
        for (int i = 0, icnt = peopleInfoList.Count; i < icnt; i++)
        {
            PeopleInfo people = peopleInfoList[i];
            // ProjectNum 0 marks an employee with no project; the next method selects the opposite
            // set.
            if (people.ProjectNum == 0 && people.PeoType == type)
            {
                list.Add(peopleInfoList[i]);
            }
        }
    }
    public void GetNotNullPeoPleListByType(PeopleType type, List<CellDataInfo> list)
    {
        for (int i = 0, icnt = peopleInfoList.Count; i < icnt; i++)
        {
            PeopleInfo people = peopleInfoList[i];
            if (people.ProjectNum != 0 && people.PeoType == type)
            {
                list.Add(peopleInfoList[i]);
            }
        }
    }
    //可配偿的人员
    public PeopleInfo GetPeiChangYuanGong()
    {
        // While the hotel is on holiday, no one is returned.
        if (GetIsXiuJia())
        {
            return null;
        }

        // Scans from the end, so the last-added employee who has a project and for whom ISGG() is
        // true is chosen.
        for (int i = peopleInfoList.Count - 1; 0 <= i; i--)
        {
            PeopleInfo people = peopleInfoList[i];
            if (people.ProjectNum != 0)
            {
                if (people.ISGG())
                {
                    return people;
                }
            }
        }
        return null;
    }
    //离职事件
    public void LeaveJobEvent(List<PeopleInfo> leaveJobList)
    {
        TimeInfo curinfo = Game.GameDataManager.GetTimeInfo();
        // Captured before any removal; the loop below walks backwards, so people removed by
        // LeaveJobPeople only shift entries that have already been visited.
        int totalcount = peopleInfoList.Count;

        //成立前四个月
        if (curinfo.year == 1 && curinfo.month <= 4)
        {
            return;
        }

        if (GetIsXiuJia())
        {
            //放假过程中不会有人离职
            return;
        }

        //计算离职事件
        float feng = 1.0f;
        // Monthly factor passed to each PeopleInfo.LeaveJobEvent: 1.5 in months 1–2, 1.4 in 3–4,
        // 1.2 in 9–10, 0.3 in 11, 0.1 in 12 and 1.0 otherwise. Before this, the first four months
        // of year 1 and any holiday return with no departures.
        if (curinfo.month == 1 || curinfo.month == 2)
        {
            feng = 1.5f;
        }
        else if (curinfo.month == 3 || curinfo.month == 4)
        {
            feng = 1.4f;
        }
        else if (curinfo.month == 9 || curinfo.month == 10)
        {
            feng = 1.2f;
        }
        //11月和12月离职较少
        else if (curinfo.month == 11)
        {
            feng = 0.3f;
        }
        else if (curinfo.month == 12)
        {
            feng = 0.1f;
        }
        // Departures per call are capped at 1 + 30% of the starting staff, truncated. For example,
        // 10 people give 1 + 3 = 4, and even 1 person can leave.
        int cnt = 0;


        //离职数量上限
        int upperlimit = 1 + (int)(totalcount * 0.3f);

        for (int i = totalcount - 1; 0 <= i; i--)
        {
            PeopleInfo people = peopleInfoList[i];
            float mLeaveFeng = feng;
            // Staff aged 45 or more get a factor of 0.
            if (45 <= people.Age)
            {
                mLeaveFeng = 0;
            }

            bool isLeaveJob = people.LeaveJobEvent(mLeaveFeng);
            if (isLeaveJob)
            {
                leaveJobList.Add(people);
                LeaveJobPeople(people);
                cnt++;
            }

            //超出上限
            if (upperlimit <= cnt)
            {
                break;
            }
        }
    }
    //退休
    public void TuiXiuEvent(List<PeopleInfo> tuiixiuList)
    {
        int startAge = GlobaleData.GetTuiXiuAge();
        int totalcount = peopleInfoList.Count;

        // Walks backwards so TuiXiuPeople can remove the current entry without skipping anyone.
        for (int i = totalcount - 1; 0 <= i; i--)
        {
            PeopleInfo people = peopleInfoList[i];
            int age = people.Age;
            if (startAge <= age)
            {
                // Years past the retirement age from GlobaleData feed GlobaleData.LinearFunc,
                // which gives the retirement chance for this check.
                int timeage = age - startAge;
                //在起始值的基础上进行线性增加
                float gailv = GlobaleData.LinearFunc(0, 10, 0.1f, 1, timeage);
                if (UnityEngine.Random.Range(0, 1.0f) <= gailv)
                {
                    tuiixiuList.Add(people);
                    TuiXiuPeople(people);
                }
            }
        }
    }

    //生日事件
    public void BirthdayEvent(List<PeopleInfo> birthdayList)
    {
        TimeInfo curinfo = Game.GameDataManager.GetTimeInfo();
        int curMonth = curinfo.month;
        for (int i = 0, icnt = peopleInfoList.Count; i < icnt; i++)
        {
            PeopleInfo people = peopleInfoList[i];
            // Every employee whose birth month equals the current month is added; the list is
            // appended to, not cleared.
            int birthmonth = people.BirthMonth();
            if (birthmonth == curMonth)
            {
                birthdayList.Add(people);
            }
        }
    }
    //年终奖
    public long NianZhongJiang()
    {
        long value = 0;
        for (int i = 0, icnt = peopleInfoList.Count; i < icnt; i++)
        {
            PeopleInfo people = peopleInfoList[i];
            // Adds up GetWages for every employee, giving the same sum as GetWages() above.
            value += people.GetWages();
        }

        return value;
    }
    public void NianZhongJiangEvent(int month)
    {
        for (int i = 0, icnt = peopleInfoList.Count; i < icnt; i++)
        {
            PeopleInfo people = peopleInfoList[i];
            // Each employee has a 30% chance per call.
            if (UnityEngine.Random.Range(0, 1.0f) < 0.3f)
            {
                float xinshuicha = 0;
                if (month == 0)
                {
                    // With month 0 the value is a positive random amount between 1 and 2.
                    // Otherwise it is the negated month, floored at -20, so 5 gives -5 and 25
                    // gives -20; the value is then passed to AddWorkTime.
                    xinshuicha = UnityEngine.Random.Range(1.0f, 2.0f);
                }
                else
                {
                    xinshuicha = -1.0f * month;
                    xinshuicha = Mathf.Max(-20.0f, xinshuicha);
                }
                people.AddWorkTime(xinshuicha);
            }
        }
    }


    //当天结算
    public void DailySettlement()
    {
        TimeInfo curinfo = GetTimeInfo();
        Debug.Log("更新日常工作= " + curinfo.totalDay);

        if (GlobaleData.IsWeekend(curinfo))
        {
        }

        if (IsMonthBegin())
        {
            //月初 重置项目已经付出的开销
            foreach (Projectinfo info in projectInfoList.Values)
            {
                // At month start, project monthly spending is reset before people and projects run
                // their daily updates, so day 1 is counted toward the new month.
                info.MonthBegin();
            }
        }


        foreach (PeopleInfo info in peopleInfoList)
        {
            info.DailySettlement();
        }

        //成员相关属性更新
        foreach (Projectinfo info in projectInfoList.Values)
        {
            info.DailySettlement();
        }

        // The extra visitor rate lasts for one day only; any AddKeLiuLiangRate calls after this
        // build on a fresh 1.0.
        hotelInfo.keliuAddRate = 1.0f;
        ZhaoPinManager.DailySettlement();
        // The managers settle last, after staff and projects, and receive the raw Day counter.
        GameEventM.DailySettlement(Day);

        ChengJiuM.DailySettlement(Day);
    }
    //---------------------------------------------------存档信息-----------------------------------------------------
    //读档
    //获取文件路径
    private string GetFilePath(int index)
    {
        // Slot index n maps to persistentDataPath/studio_n.xml; SaveGame always uses slot 0.
        string filepath = string.Format("{0}{1}{2}{3}", Application.persistentDataPath, "/studio_", index, ".xml");
        return filepath;
    }

    public bool OpenFileHeader(FileInfo fileinfo)
    {
        int index = fileinfo.Index;

        //填写存档头文件,要能查看
        string filepath = GetFilePath(index);
        // The defaults describe an empty slot; they stay in place and false is returned when the
        // file does not exist.
        fileinfo.IsNull = true;
        fileinfo.timeLong = 0;
        fileinfo.isNew = false;

        if (File.Exists(filepath))
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(filepath);

            // Reads only the attributes of the kakaku root so a slot can be previewed without
            // loading staff or projects.
            XmlElement xml = (XmlElement)xmlDoc.SelectSingleNode("kakaku");
            fileinfo.hotelName = xml.GetAttribute("studioname");
            //去除编码没办法空格
            string newstr = string.Empty;
            newstr = GlobaleData.GetNewReplaceStr(fileinfo.hotelName);
            fileinfo.hotelName = newstr;

            fileinfo.lvl = int.Parse(xml.GetAttribute("hotelLvl"));

            // Applies the same level ceiling as HotelUpLvl, so a stored 6 or 7 is shown as 8.
            if (6 <= fileinfo.lvl)
            {
                fileinfo.lvl = 8;
            }

            fileinfo.day = int.Parse(xml.GetAttribute("gameday"));
            fileinfo.money = long.Parse(xml.GetAttribute("money"));
            fileinfo.shengwang = int.Parse(xml.GetAttribute("shengwang"));
            fileinfo.time = xml.GetAttribute("time");
            // time is the readable save time and time2 is the DateTime.ToFileTime value that
            // SaveFileHeader writes.
            fileinfo.timeLong = long.Parse(xml.GetAttribute("time2"));

            fileinfo.IsNull = false;
            return true;
        }
        return false;
    }

    //读档
    public bool OpenFile(int index)
    {
        //成就系统打开之前先初始化
        ChengJiuM.InitInfo();

        // The achievement manager is initialised first, even when the file turns out to be
        // missing.
        string filepath = GetFilePath(index);
        if (File.Exists(filepath))
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(filepath);

            XmlElement xml = (XmlElement)xmlDoc.SelectSingleNode("kakaku");
            // Required attributes are read through the Attributes indexer, so a missing one raises
            // a NullReferenceException. Bad numbers make int.Parse throw.
            HotelName = xml.Attributes["studioname"].Value;

            //去除编码没办法空格
            string newstr = string.Empty;
            newstr = GlobaleData.GetNewReplaceStr(HotelName);
            HotelName = newstr;

            HotelLvl = int.Parse(xml.Attributes["hotelLvl"].Value);
            Day = int.Parse(xml.Attributes["gameday"].Value);

            HotelShengWang = int.Parse(xml.Attributes["shengwang"].Value);
            HotelMoney = long.Parse(xml.Attributes["money"].Value);
            hotelInfo.posnum = int.Parse(xml.Attributes["pos"].Value);
            hotelInfo.time1 = int.Parse(xml.Attributes["begintime"].Value);
            hotelInfo.time2 = int.Parse(xml.Attributes["endtime"].Value);
            hotelInfo.isSaturday = int.Parse(xml.Attributes["saturday"].Value) == 1;
            hotelInfo.isSunday = int.Parse(xml.Attributes["sunday"].Value) == 1;
            hotelInfo.isFinishTarget = false;
            // isfinish, isxiuxi and populargame are optional; when absent they fall back to false,
            // false and ProjectType_count, the same values NewGame uses.
            if (xml.HasAttribute("isfinish"))
            {
                hotelInfo.isFinishTarget = int.Parse(xml.GetAttribute("isfinish")) == 1;

            }
            hotelInfo.xiujia = false;
            if (xml.HasAttribute("isxiuxi"))
            {
                hotelInfo.xiujia = int.Parse(xml.GetAttribute("isxiuxi")) == 1;

            }
            hotelInfo.curPopulargGame = ProjectType.ProjectType_count;

            if (xml.HasAttribute("populargame"))
            {
                ProjectType type = (ProjectType)int.Parse(xml.GetAttribute("populargame"));
                SetPopurGame(type);
            }


            // Each child section is handed to its loader by element name; unknown names such as
            // the tail element are only logged.
            XmlNodeList nodeList = xmlDoc.SelectSingleNode("kakaku").ChildNodes;
            foreach (XmlElement xe in nodeList)
            {
                Debug.Log("cur node :" + xe.Name);
                if (xe.Name == "stafflist")
                {
                    OpenYuanGongList(xe);
                }
                else if (xe.Name == "projectlist")
                {
                    OpenProjectList(xe);
                }
                else if (xe.Name == "zhaopinlist")
                {
                    OpenZhaoPinList(xe);
                }
                else if (xe.Name == "gameeventlist")
                {
                    gameEventM.Open(xe);
                }
                else
                {
                    Debug.Log("other node :" + xe.Name);
                }
            }
            // Runs after every section has loaded, so people are attached to projects whatever
            // order stafflist and projectlist appear in.
            InitProjectPeo();
            return true;
        }
        Debug.Log("File not exists");
        return false;
    }

    public void DeleteFile(int index)
    {
        string filepath = GetFilePath(index);
        if (File.Exists(filepath))
        {
            File.Delete(filepath);
        }
    }
    //保存成就
    public void SaveChengJiu()
    {
        ChengJiuM.Save();
    }
    //保存
    public void SaveGame()
    {
        SaveFile(0);
        SaveChengJiu();
    }
    //保存员工信息
    private string SaveYuanGongInfo()
    {
        int count = peopleInfoList.Count;
        StringBuilder sb = new StringBuilder();

        for (int i = 0; i < count; i++)
        {
            PeopleInfo info = peopleInfoList[i];
            string text = info.Save();
            sb.Append(text);
            sb.Append("\n");
        }
        // Each staff entry is followed by a newline, and the whole set is wrapped in the stafflist
        // element that OpenFile looks for.
        string str=string.Format( "<stafflist>{0}\n</stafflist>",sb.ToString());
        return str;
    }
    //保存项目信息
    private string SaveProjectInfo()
    {
        StringBuilder sb = new StringBuilder();

        foreach (Projectinfo info in projectInfoList.Values)
        {
            string text = info.Save();
            sb.Append(text);
            sb.Append("\n");
        }
        string str = string.Format("<projectlist>\n{0}\n</projectlist>", sb.ToString());
        return str;
    }
    //保存存档
    public void SaveFile(int index)
    {
        string filepath = GetFilePath(index);
        string str1 = SaveFileHeader();
        string str2 = SaveYuanGongInfo();
        string str3 = SaveProjectInfo();
        string str4 = SaveZhaoPinInfo();
        string str5 = SaveGameEventInfo();
        string str6 = SaveFileTail();
        // The header only opens the kakaku root element, so the closing tag is appended here after
        // the tail. The sections sit in the order header, staff, projects, recruiting, events,
        // tail, and the file is overwritten in one write.
        string alltext = string.Format("{0}\n\n{1}\n\n{2}\n\n{3}\n\n{4}\n\n{5}\n</kakaku>", str1, str2, str3, str4, str5, str6);
        File.WriteAllText(filepath, alltext);
    }
    //保存招聘信息
    private string SaveZhaoPinInfo()
    {
        string str=this.ZhaoPinManager.Save();
        return str;
    }
    //保存事件信息
    private string SaveGameEventInfo()
    {
        string str = gameEventM.Save();
        return str;
    }
    //存档记录
    private string SaveFileHeader()
    {
        // The same moment is stored twice: as readable text and as a file-time number used for
        // sorting or comparison.
        DateTime dateTime = System.DateTime.Now;

        string text = string.Format("<kakaku  官方QQ群=\"{8}\" 郑重声明=\"为了避免存档失效，请勿随意修改存档\" version=\"{0}\" studioname=\"{1}\" hotelLvl=\"{2}\" money=\"{3}\" shengwang=\"{4}\" gameday=\"{5}\" time=\"{6}\" time2=\"{7}\" pos=\"{9}\"  begintime=\"{10}\" endtime=\"{11}\" saturday=\"{12}\" sunday=\"{13}\" isfinish=\"{14}\" isxiuxi=\"{15}\" populargame=\"{16}\">",
            1, //版本号
            HotelName,//公司名称
            HotelLvl,//公司级别
            HotelMoney,//酒店资金
            HotelShengWang,//酒店声望
            Day,//游戏当天
            dateTime.ToString("yyyy-MM-dd HH:mm:ss"), //保存时间
            dateTime.ToFileTime(),
            GlobaleData.GetQQString(),

            GetPosNum(),
            GetTime1(),
            GetTime2(),
            GetIsSaturday() ? 1 : 0,
            GetIsSunday() ? 1 : 0,
            hotelInfo.isFinishTarget ? 1 : 0,
            GetIsXiuJia() ? 1 : 0,
            (int)GetPopurGame()
            );
        return text;
    }
    //文件尾标记
    private string SaveFileTail()
    {
        string str = string.Format("<tail/>");
        return str;
    }

    //读取员工信息 公司开始和结束
    private void OpenYuanGongList(XmlElement elm)
    {
        peopleInfoList.Clear();
        XmlNodeList nodeList = elm.ChildNodes;
        foreach (XmlElement xe in nodeList)
        {
            PeopleInfo  info= new PeopleInfo();
            info.Open(xe);
            // Raises the job-number counter so new hires continue after the highest loaded number.
            peoplejobNum = Mathf.Max(peoplejobNum, info.JobNumber);
            peopleInfoList.Add(info);
        }
    }

    //读取项目信息
    private void OpenProjectList(XmlElement elm)
    {
        projectInfoList.Clear();
        XmlNodeList nodeList = elm.ChildNodes;
        foreach (XmlElement xe in nodeList)
        {
            Projectinfo info = new Projectinfo();
            info.Open(xe);

            // Dictionary.Add throws if two saved projects share a ProjectNum.
            projectInfoList.Add(info.ProjectNum, info);
        }
    }
    private void InitProjectPeo()
    {
        int pcount = peopleInfoList.Count;
        for (int i = 0; i < pcount; i++)
        {
            PeopleInfo peo = peopleInfoList[i];
            // An id of 0 finds no project, because GetNewProjectInfoNum never returns less than 1,
            // so unassigned staff stay unattached.
            int projectid = peo.ProjectNum;
            Projectinfo pro= GetProjectInfoByNum(projectid);
            if (pro != null)
            {
                pro.AddPeopleInfo(peo);
            }
        }
        
    }
    //读取招聘信息
    private void OpenZhaoPinList(XmlElement elm)
    {
        zhaoPinM.Open(elm);
    }
    #region 存档总数量
    //存档数量相关

    //增加存档索引
    public void AddFileCount()
    {
        fileCount++;
        // The slot count grows by one up to GlobaleData.MaxFileCount and is written straight to
        // the base file.
        fileCount = Mathf.Min(GlobaleData.MaxFileCount, fileCount);
        SaveGameBaseInfo();

    }
    //获取存档数量
    public int GetFileCount()
    {
        fileCount = Mathf.Min(GlobaleData.MaxFileCount, fileCount);
        return fileCount;
    }

    //保存存档数量等基础信息
    public void SaveGameBaseInfo()
    {
        string filepath = GetTotalDataPath();
        // The base file holds only the filecount attribute inside a kakaku root with a tail
        // element.
        string str1 =string.Format("<kakaku filecount=\"{0}\">" , fileCount);
        string str2 =string.Empty;
        string str3 = "<tail/>";
        string alltext = string.Format("{0}\n{1}\n{2}</kakaku>", str1, str2, str3);
        File.WriteAllText(filepath, alltext);
    }
    //读取存档数值基础信息
    public void OpenGameBaseInfo()
    {
        string filepath = GetTotalDataPath();
        if (File.Exists(filepath))
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(filepath);

            XmlElement xml = (XmlElement)xmlDoc.SelectSingleNode("kakaku");
            
            // Without a base file, fileCount keeps its previous value, initially 2.
            fileCount = int.Parse(xml.GetAttribute("filecount"));
        }
    }
    //获取存档基础信息的路径
    private string GetTotalDataPath()
    {
        // A single shared file, separate from the numbered slot files.
        string filepath = string.Format("{0}{1}{2}", Application.persistentDataPath, "/studiobase", ".xml");
        return filepath;
    }
    #endregion
}

//列表基础数据
public class CellDataInfo
{
    public CellDataInfo() { }
    public virtual string GetName()
    {
        // Placeholder name; list row types such as PeopleInfo and Projectinfo, which are stored in
        // List<CellDataInfo>, can override it.
        return "XXX";
    }

    //每天计算
    public virtual void DailySettlement()
    {
    }

    //选中状态
    public bool IsSel { get; set; }

}
