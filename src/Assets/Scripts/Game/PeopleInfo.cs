/*
 * Models one person: name ids, sex, age, birthday, XueLi, hiring type, wages, ability and
 * accumulated worktime. An instance is filled either by ZhaoPinInitData from a recruitment result
 * or by Open from a saved people element, and Save writes the same attributes back. Time-based
 * values compare Game.GameDataManager.Day with stored day numbers (JianLiTime, EntryTime,
 * BirthDay) using GlobaleData.MonthNum and YearNum. DailySettlement handles yearly raises,
 * birthdays and worktime decay. LeaveJobEvent and ISGG make random rolls whose chances grow with
 * worktime.
 */
using System.Xml;
using UnityEngine;

public class PeopleInfo : CellDataInfo
{
   
    public int SurnameId { get; private set; }
    public int NameId { get; private set; }

    /// <summary>
    /// Raised by AddWorkTime and lowered by DailySettlement. It drives the chances in LeaveJobEvent
    /// and ISGG and is saved as the worktime attribute.
    /// </summary>
    float worktime = 0f;

    public float GetWorkTime()
    {
        return worktime;
    }

    public void AddWorkTime(float t)
    {
        worktime += t;
    }
    public override string GetName()
    {
        return LgManager.GetPeoName(Sex, SurnameId,NameId);
    }
    public bool Sex { get; private set; }

    public int Age { get; private set; }

    public int BirthDay { get; private set; }


    public PeopleType PeoType { get; set; }


  
    public int ProjectNum { get; set; }
    public void ResetProject()
    {
        ProjectNum = 0;
    }
    public XueLiType XueLi { get; private set; }

    public ZhaoPingType ZhaoPinType { get; private set; }
    public string SexStr()
    {
        return LgManager.GetSex(Sex);
    }
    public string PeoTypeStr()
    {
        return LgManager.GetPeoTypeStr(PeoType);
    }
    public string XueLiStr()
    {
        return LgManager.GetXueLitName(XueLi);
    }


   

    public string GetWagesStr()
    {
        int wages = GetWages();
        return LgManager.GetMoneyStr(wages);
    }
    public int GetWages()
    {
        return peowages;
    }


    public void UpdateWages(int v)
    {
        peowages = v;
    }

    int peowages;
    /// <summary>
    /// deltaday counts the entry day itself as day 1. Once deltaday reaches MonthNum, the full
    /// wages are returned. Before that, the wages are prorated over 30 days and rounded: 10 days at
    /// 3000 gives 1000.
    /// </summary>
    public int GetMonthWages()
    {
        int curday = Game.GameDataManager.Day;
        int deltaday = curday - EntryTime + 1;
        int wages = GetWages();
        if (deltaday / GlobaleData.MonthNum != 0)
        {
            return wages;
        }
        float monthwages = Mathf.Round((deltaday*wages)/30.0f);
        return (int)monthwages;
    }

    public int JianLiTime { get; private set; }
    public int JianLiOutTime { get; private set; }
    public int GetJianLiHaveTime()
    {
        int jianlitime = JianLiTime;
        int curday = Game.GameDataManager.Day;
        int deltaday = curday - jianlitime;
        return deltaday;
    }
    /// <summary>
    /// A person stays in time while the days since JianLiTime are at most JianLiOutTime. Equal
    /// still counts as in time.
    /// </summary>
    public bool IsOutTime()
    {
        int hasTime = GetJianLiHaveTime();
        if (hasTime<= JianLiOutTime)
        {
            return false;
        }
        return true;
    }

    public int EntryTime { get; private set; }

    /// <summary>
    /// Stamps the current day. EntryYear, EntryMonth, GetMonthWages and DailySettlement all count
    /// tenure from it.
    /// </summary>
    public void EntryEvent()
    {
        EntryTime = Game.GameDataManager.Day;
        Debug.Log("EntryEvent");

    }
    /// <summary>
    /// Uses integer division of the inclusive day count, so the result is 0 for the whole first
    /// year.
    /// </summary>
    public int EntryYear()
    {
        int curday = Game.GameDataManager.Day;
        int deltaday = curday - EntryTime + 1;
        int year = deltaday / GlobaleData.YearNum;
        return year;
    }
    public int EntryMonth()
    {
        int curday = Game.GameDataManager.Day;
        int deltaday = curday - EntryTime + 1;
        int month = deltaday / GlobaleData.MonthNum;
        return month;
    }
    /// <summary>
    /// During the first year, months are shown with text 78, raised to at least 1 so a new hire
    /// never shows 0. After that, years are shown with text 79.
    /// </summary>
    public string GetEntryYearStr()
    {
        int intryYear = EntryYear();
        if (intryYear == 0)
        {
            int intryMonth = EntryMonth();
            intryMonth = Mathf.Max(1, intryMonth);
            return string.Format(LgManager.GetLgById(78), intryMonth);
        }
        else
        {
            return string.Format(LgManager.GetLgById(79), intryYear);
        }
    }

    /// <summary>
    /// The tenure factor from LinearFunc is raised to at least 0.08. The base chance comes from
    /// LinearFunc over worktime and is scaled by rate. Below 2 units of worktime the chance is
    /// fixed at 0.0002 and rate is ignored. The final chance is the product of the two.
    /// </summary>
    public bool LeaveJobEvent(float rate)
    {
        float maxt = 0.08f;

        float mulpinglv = GlobaleData.LinearFunc(1,10,1,maxt,EntryYear());        
        mulpinglv = Mathf.Max(mulpinglv, maxt);
        float mint = 4;
        float lv = GlobaleData.LinearFunc(mint, mint+1, 0.08f, 0.15f, worktime)*rate;
        if (worktime<2)
        {
            lv = 0.0002f;
        }

        lv *= mulpinglv;
        if (Random.Range(0f,1f)<lv)
        {
            string str = string.Format("{0}离职 , 离职几率：{1} ,加班时间:{2}", GetName(), lv,worktime);
            Debug.Log(str);
            return true;
        }
        return false;
    }

    /// <summary>
    /// The chance comes from worktime through LinearFunc and is capped at 0.8 before the random
    /// roll.
    /// </summary>
    public bool ISGG()
    {

        float lv = GlobaleData.LinearFunc(18, 23, 0.3f, 0.4f, worktime);
        lv = Mathf.Min(lv, 0.8f);
        if (Random.Range(0f, 1f) < lv)
        {
            return true;
        }
        return false;
    }

    public int JobNumber { get; set; }


    public float Ability { get; private set; }
    /// <summary>
    /// Gives a 5% raise, truncated to an int: 3000 becomes 3150. The ability gain is drawn from
    /// GlobaleData.NormalRand with a mean of 2 plus 0.3 per XueLi enum step (XueLi 2 gives 2.6),
    /// then clamped to between 0 and 10.
    /// </summary>
    void EntryOneYearEvent()
    {
        
        int wages = GetWages();
        peowages += (int)(wages*0.05f);


        //增长内容
        //XueLi
        int xueli = (int)XueLi;
        //平均 2+0.3
        float avg = 2+xueli * 0.3f;

        float addAbility = GlobaleData.NormalRand(avg,0.2f);

        addAbility = Mathf.Max(addAbility, 0);
        addAbility = Mathf.Min(addAbility, 10);
        Ability += addAbility;
        Debug.Log( GetName()+":入职满一年");
    }

    void BirthDayEvent()
    {
        Age++;
    }
    /// <summary>
    /// BirthDay is a 1-based day of the year. If MonthNum were 30, BirthDay 45 would give month 2
    /// and day 15 in GetBirthStr.
    /// </summary>
    public int BirthMonth()
    {
        int month = (BirthDay - 1) / GlobaleData.MonthNum + 1;
        return month;
    }
    public string GetBirthStr()
    {
        int month = BirthMonth();

        int day = (BirthDay - 1) % GlobaleData.MonthNum + 1;

        string str = string.Format(LgManager.GetLgById(191), month,day);
        return str;

    }
    /// <summary>
    /// The displayed formula mirrors FireWages and shows the 0.5 factor under the same
    /// under-six-months condition.
    /// </summary>
    public string FireWagesString()
    {
        int year = 0;
        int month = EntryMonth();
        int needWages = FireWages(ref year);

        string wagesstr = LgManager.GetMoneyStr(needWages);

        string wagespreStr = LgManager.GetMoneyStr(GetWages());
        string strformat = string.Format("{0} = {1} * {2} ", wagesstr, wagespreStr, year);
        if (month<6)
        {
            strformat = string.Format("{0} = {1} * 0.5 * {2} ", wagesstr, wagespreStr, year);
        }
        return strformat;
    }
    /// <summary>
    /// year is set to completed years plus 2 and is also returned through ref for display. month is
    /// the total number of months since entry. Under six months the wages are halved. Examples: 3
    /// months at 3000 gives 1500 * 2 = 3000, and 2 years at 3000 gives 4 * 3000 = 12000.
    /// </summary>
    public int FireWages(ref int year)
    {
        year = EntryYear() + 1 + 1;

        int month = EntryMonth();
        int money = GetWages();

        //按照6个月的标准发放
        if (month < 6)
        {
            money = (int)(money * 0.5);
        }


        int needMoney = year * money;

        return needMoney;
    }

    /// <summary>
    /// The yearly event fires when the inclusive day count is a multiple of YearNum. The birthday
    /// fires when the day of the year matches BirthDay.
    /// </summary>
    public override void DailySettlement()
    {
        //入职时间 ，每一年增加内容
        int curday = Game.GameDataManager.Day;
        int deltaday = curday - EntryTime + 1;

        if (deltaday % GlobaleData.YearNum == 0)
        {
            EntryOneYearEvent();

        }
        
        //出生时间
        if (BirthDay == curday % GlobaleData.YearNum)
        {
            BirthDayEvent();
        }

        // Negative worktime keeps falling by 0.02 with no floor. Otherwise it falls by 0.05 and is
        // clamped at 0.
        if (worktime<-0.01)
        {
            worktime -= 0.02f;

        }
        else
        {
            worktime -= 0.05f;
            worktime = Mathf.Max(0, worktime);
        }
        
    }


    /// <summary>
    /// upgradewages is always written as 0, and Open does not read it back.
    /// </summary>
    public string Save()
    {
    string s=    string.Format("<people jobnumber=\"{0}\" surname=\"{1}\" name=\"{2}\" sex=\"{3}\" age=\"{4}\"  birthday=\"{5}\" peotype=\"{6}\" xueli=\"{7}\" zhaopintype=\"{8}\" basewages=\"{9}\" upgradewages=\"{10}\"  jianlitime=\"{11}\" jianlitouttime=\"{12}\" entrytime=\"{13}\" ability=\"{14}\"  projectnum=\"{15}\" worktime = \"{16}\"></people>",
            JobNumber, SurnameId,NameId, Sex ? 1 : 0, Age, BirthDay, (int)PeoType, (int)XueLi, (int)ZhaoPinType, peowages, 0, JianLiTime, JianLiOutTime, EntryTime, Ability, ProjectNum, worktime);

        return s;

        
    }


    /// <summary>
    /// Every attribute except worktime is required, and a parse throws if one is missing. worktime
    /// defaults to 0 when absent.
    /// </summary>
    public void Open(XmlElement peoElm)
    {
        JobNumber = int.Parse(peoElm.GetAttribute("jobnumber"));
        SurnameId= int.Parse(peoElm.GetAttribute("surname"));
        NameId = int.Parse(peoElm.GetAttribute("name"));
        Sex = int.Parse(peoElm.GetAttribute("sex")) == 1;
        Age = int.Parse(peoElm.GetAttribute("age"));
        BirthDay = int.Parse(peoElm.GetAttribute("birthday"));
        PeoType = (PeopleType)int.Parse(peoElm.GetAttribute("peotype"));
        XueLi = (XueLiType)int.Parse(peoElm.GetAttribute("xueli"));
        ZhaoPinType = (ZhaoPingType)int.Parse(peoElm.GetAttribute("zhaopintype"));
        peowages = int.Parse(peoElm.GetAttribute("basewages"));
        JianLiTime = int.Parse(peoElm.GetAttribute("jianlitime"));
        JianLiOutTime = int.Parse(peoElm.GetAttribute("jianlitouttime"));
        EntryTime = int.Parse(peoElm.GetAttribute("entrytime"));
        Ability = float.Parse(peoElm.GetAttribute("ability"));
        ProjectNum = int.Parse(peoElm.GetAttribute("projectnum"));
        worktime = 0;
        if (peoElm.HasAttribute("worktime"))
        {
            worktime = float.Parse(peoElm.GetAttribute("worktime"));
        }
    }



    /// <summary>
    /// EntryTime is not set here; EntryEvent sets it.
    /// </summary>
    public void ZhaoPinInitData(ZhaoPinInfo zhaopInfo, ZhaoPinResult resultinfo)
    {
        PeoType = zhaopInfo.ZhaoPinPeoType;
        ZhaoPinType = zhaopInfo.ZhaoPinType;
        XueLi = resultinfo.xueli;

        JianLiTime = Game.GameDataManager.Day;
        // The int overload of Random.Range excludes its maximum, so rand is between 1 and 39
        // before LinearFunc maps it. The result is scaled by 40, rounded, and offset by 5.
        int rand = Random.Range(1, 40);

        float lv = GlobaleData.LinearFunc(1, 40, 0.05f, 0.99f, rand);
        int time = (int)Mathf.Round(lv * 40) + 5;

        
        JianLiOutTime = time;

        peowages = resultinfo.wages;
        Ability = resultinfo.ablity;
        Age = resultinfo.age;

        Sex = resultinfo.sex;


       int surNameId = 0, nameId = 0;
        LgManager.RandomName(Sex, ref surNameId, ref nameId);

        SurnameId = surNameId;
        NameId = nameId;

        // Gives a value from 1 to YearNum - 1, so BirthDay is never 0.
        BirthDay = Random.Range(1, GlobaleData.YearNum);
    }


}
