/*
 * Runs one recruitment drive: it holds the drive's settings (people type, wage range, minimum
 * education), a count of remaining days, and the candidates found so far. BeginZhaoPin adds days.
 * While days remain, each DailySettlement call may add one candidate. To build that candidate,
 * GetWagesAndAbility picks wages, education, age and ability, InitOtherPeoInfo sets sex, and
 * PeopleInfo.ZhaoPinInitData builds the person. Save and Open write and read the same XML
 * attributes plus a nested peoplelist. Cost, daily chance and the candidate cap all grow with the
 * current game year.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System.Text;

public class ZhaoPinInfo : CellDataInfo
{
    /// <summary>
    /// Candidates generated so far. Callers read it through GetZhaoPingList and take people out
    /// with RemovePeople, and Open clears it before loading.
    /// </summary>
    List<PeopleInfo> peopleList = new List<PeopleInfo>();

    /// <summary>
    /// Only the type is set here; the caller assigns the other settings through their setters. Time
    /// starts at 0, so no candidates appear until BeginZhaoPin is called.
    /// </summary>
    public ZhaoPinInfo(ZhaoPingType type)
    {
        this.ZhaoPinType = type;
    }

    /// <summary>
    /// Remaining days of the drive. Only BeginZhaoPin, DailySettlement and Open change it.
    /// </summary>
    public int Time
    {
        get;
        private set;
    }

    public int GetContinueTime()
    {
        return GlobaleData.MonthNum;
    }

    public PeopleType ZhaoPinPeoType
    {
        get;
        set;
    }

    /// <summary>
    /// GetWagesAndAbility rounds both wage bounds down to hundreds and clamps them, so these raw
    /// values may lie outside what is actually offered.
    /// </summary>
    public int ZhaoPinWagesMin
    {
        get;
        set;
    }

    public int ZhaoPinWagesMax
    {
        get;
        set;
    }

    public XueLiType ZhaoPinXuiLiMin
    {
        get;
        set;
    }

    /// <summary>
    /// The year is capped at 20 and charged at 5000 each. Year 3 gives 20000+15000=35000 for shehui
    /// and 15000+15000=30000 for xiaozhao. Every other type falls through to a flat 300.
    /// </summary>
    public int GetCost()
    {
        int year = Game.GameDataManager.GetTimeInfo().year;
        year = Mathf.Min(year, 20);

        int cost = year * 5000;

        if (ZhaoPinType == ZhaoPingType.ZhaoPingType_shehui)
        {
            int all = 20000 + cost;
            return all;
        }
        else
        {
            if (ZhaoPinType == ZhaoPingType.ZhaoPingType_xiaozhao)
            {
                int all = 15000 + cost;
                return all;
            }
        }

        return 300;
    }

    public ZhaoPingType ZhaoPinType
    {
        get;
        private set;
    }

    public override string GetName()
    {
        return LgManager.GetZhaoPingStr(ZhaoPinType);
    }

    /// <summary>
    /// Adds to Time instead of replacing it, so calling it again extends a running drive.
    /// </summary>
    public void BeginZhaoPin(int times)
    {
        this.Time += times * GetContinueTime();
    }

    public int GetCurPeopleCount()
    {
        return this.peopleList.Count;
    }

    /// <summary>
    /// Caps candidates held by one drive at 10 plus twice the year, with the extra capped at 50.
    /// Year 5 gives 20, and the cap never exceeds 60.
    /// </summary>
    public static int GetZhaopinSaveCount()
    {
        TimeInfo info = Game.GameDataManager.GetTimeInfo();
        int y = info.year * 2;
        y = Mathf.Min(y, 50);
        int num = 10 + y;
        return num;
    }

    /// <summary>
    /// Does nothing once Time is 0 or below. The daily chance is 0.15 plus 0.01 per year, with the
    /// year part capped at 0.4, so it runs from 0.15 to 0.55; year 10 gives 0.25. A roll that
    /// passes still adds no one if the candidate found is not acceptable (isOk false).
    /// </summary>
    public override void DailySettlement()
    {
        if (0 < this.Time)
        {
            int num = GetZhaopinSaveCount();
            TimeInfo info = Game.GameDataManager.GetTimeInfo();
            float rate = info.year * 0.01f;
            rate = Mathf.Min(rate, 0.4f);

            rate = 0.15f + rate;

            if (UnityEngine.Random.Range(0f, 1f) < rate
                && this.peopleList.Count < num)
            {
                ZhaoPinResult result = new ZhaoPinResult();
                GetWagesAndAbility(this, ref result);
                if(result.isOk == true)
                {
                    InitOtherPeoInfo(this, ref result);
                    PeopleInfo pinfo = new PeopleInfo();
                    pinfo.ZhaoPinInitData(this,result);
                    peopleList.Add(pinfo);
                }
            }

            // The day is used up whether or not a candidate appeared.
            --this.Time;
            if (Time == 0)
            {
                string str3 = string.Format("{0}:{1}", this.GetName(), "结束招聘");
                UnityEngine.Debug.Log(str3);
            }
        }
    }

    /// <summary>
    /// Appends to the caller's list without clearing it first.
    /// </summary>
    public void GetZhaoPingList(List<CellDataInfo> infoList)
    {
        foreach (PeopleInfo info in peopleList)
        {
            infoList.Add(info);
        }
    }

    public void RemovePeople(PeopleInfo info)
    {
        this.peopleList.Remove(info);
    }

    /// <summary>
    /// Enums are written as their int values, and each person's own Save output sits inside
    /// peoplelist. Open reads these same attribute names back.
    /// </summary>
    public string Save()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("\n<peoplelist>\n");
        int num = this.peopleList.Count;
        for (int i = 0; i < num; ++i)
        {
            sb.Append(this.peopleList[i].Save());
            sb.Append("\n");
        }
        sb.Append("\n</peoplelist>\n");

        string str = string.Format("<zhapin type=\"{0}\" time=\"{1}\" peotype=\"{2}\" wagesmin=\"{3}\" wagesmax=\"{4}\" xuelimin=\"{5}\">{6}</zhapin>",
            (int)ZhaoPinType, Time, (int)ZhaoPinPeoType, ZhaoPinWagesMin, ZhaoPinWagesMax, (int)ZhaoPinXuiLiMin, sb);
        return str;
    }

    /// <summary>
    /// Each attribute must hold an integer, because int.Parse throws on anything else. The element
    /// must also have a peoplelist child.
    /// </summary>
    public void Open(XmlElement zhaopinElm)
    {
        peopleList.Clear();
        ZhaoPinType = (ZhaoPingType)int.Parse(zhaopinElm.GetAttribute("type"));
        this.Time = int.Parse(zhaopinElm.GetAttribute("time"));
        ZhaoPinPeoType = (PeopleType)int.Parse(zhaopinElm.GetAttribute("peotype"));
        ZhaoPinWagesMin = int.Parse(zhaopinElm.GetAttribute("wagesmin"));
        ZhaoPinWagesMax = int.Parse(zhaopinElm.GetAttribute("wagesmax"));
        ZhaoPinXuiLiMin = (XueLiType)int.Parse(zhaopinElm.GetAttribute("xuelimin"));

        XmlNodeList nodelist = zhaopinElm.SelectSingleNode("peoplelist").ChildNodes;
        foreach (XmlElement itemElm in nodelist)
        {
            PeopleInfo pelInfo = new PeopleInfo();
            pelInfo.Open(itemElm);
            peopleList.Add(pelInfo);
        }
    }

    /// <summary>
    /// index is the 500-wide wage step from GetWagesAndAbility, capped at 200. Above step 38
    /// ability grows from 116 by 0.3 to 0.5 per step, so step 48 gives about 116+10*0.4=120. Normal
    /// noise is then added and the result is clamped to 1..250.
    /// </summary>
    float GetAbilityByWages(int index)
    {
        int as1 = 38;
        float ablity = 1;
        float maxAblity = 116;

        index = Mathf.Min(index, 200);
        if (as1 < index)
        {
            ablity = maxAblity + (index-as1) * UnityEngine.Random.Range(0.3f, 0.5f);
        }
        else
        {
            ablity = GlobaleData.ParabolaFunc(0, as1 * 2, 5, maxAblity, index);
        }
        
        ablity += GlobaleData.NormalRand(0f, 2f);
        ablity = Mathf.Max(1f, ablity);
        ablity = Mathf.Min(250, ablity);

        return ablity;
    }

    /// <summary>
    /// Chance that a wage step yields a candidate, set per wage band; wages from 4000 up to 7999
    /// get a flat 0.7. The floor of 0.0001 keeps the chance above zero for very high wages.
    /// </summary>
    float GetZhaoPinRate(int wages)
    {
        float rate = 0f;
        if (wages < 4000)
        {
            rate = GlobaleData.LinearFunc(1000, 4000, 0.1f, 0.7f, wages);
        }
        else if (4000 <= wages && wages < 8000)
        {
            rate = 0.7f;
        }
        else if (8000 <= wages && wages < 20000)
        {
            rate = GlobaleData.LinearFunc(8000, 20000, 0.7f, 0.25f, wages);
        }
        else
        {
            rate = GlobaleData.LinearFunc(20001, 50000, 0.25f, 0.01f, wages);
        }

        rate = Mathf.Max(rate, 0.0001f);

        return rate;
    }

    /// <summary>
    /// Picks education by walking the band's five weights cumulatively against one random draw.
    /// Each weight has its own age draw, and the chosen index sets both the education and
    /// resultinfo.age. Unity's int Random.Range excludes its maximum. Example: wages 6000 and a
    /// draw of 0.5 give running sums 0.15, 0.45, 0.9, so i=2 and the age comes from 22..27.
    /// </summary>
    XueLiType GetZhaoPinXueLiRate(int wages,ref ZhaoPinResult resultinfo)
    {
        float rate1 = 0f;
        float rate2 = 0f;
        float rate3 = 0f;
        float rate4 = 0f;
        float rate5 = 0f;

        int age11 = 25;
        int age12 = 25;

        int age21 = 25;
        int age22 = 25;

        int age31 = 25;
        

        if (wages < 3000)
        {
            rate1 = 0.95f;
            rate2 = 0.04f;
            rate3 = 0.01f;

            age11 = UnityEngine.Random.Range(18, 23);
            age12 = UnityEngine.Random.Range(20, 23);

            age21 = UnityEngine.Random.Range(21, 24);
            age22 = UnityEngine.Random.Range(23, 26);

            age31 = UnityEngine.Random.Range(25, 29);

        }
        else if (3000 <= wages && wages < 5000)
        {
            rate1 = 0.25f;
            rate2 = 0.4f;
            rate3 = 0.3f;
            rate4 = 0.04f;
            rate5 = 0.01f;

            age11 = UnityEngine.Random.Range(19, 24);
            age12 = UnityEngine.Random.Range(20, 23);

            age21 = UnityEngine.Random.Range(21, 24);
            age22 = UnityEngine.Random.Range(23, 26);

            age31 = UnityEngine.Random.Range(25, 29);
        }
        else if (5000 <= wages && wages < 8000)
        {
            rate1 = 0.15f;
            rate2 = 0.3f;
            rate3 = 0.45f;
            rate4 = 0.15f;
            rate5 = 0.05f;

            age11 = UnityEngine.Random.Range(22, 30);
            age12 = UnityEngine.Random.Range(22, 28);

            age21 = UnityEngine.Random.Range(22, 28);
            age22 = UnityEngine.Random.Range(24, 27);

            age31 = UnityEngine.Random.Range(24, 30);
        }
        else if (8000 <= wages && wages < 12000)
        {
            rate1 = 0.1f;
            rate2 = 0.25f;
            rate3 = 0.45f;
            rate4 = 0.12f;
            rate5 = 0.08f;

            age11 = UnityEngine.Random.Range(24, 32);
            age12 = UnityEngine.Random.Range(25, 30);

            age21 = UnityEngine.Random.Range(24, 29);
            age22 = UnityEngine.Random.Range(25, 28);

            age31 = UnityEngine.Random.Range(25, 29);
        }
        else if (12000 <= wages && wages < 20000)
        {
            rate1 = 0.05f;
            rate2 = 0.1f;
            rate3 = 0.35f;
            rate4 = 0.35f;
            rate5 = 0.15f;

            age11 = UnityEngine.Random.Range(27, 34);
            age12 = UnityEngine.Random.Range(25, 30);

            age21 = UnityEngine.Random.Range(25, 30);
            age22 = UnityEngine.Random.Range(25, 30);

            age31 = UnityEngine.Random.Range(25, 29);
        }
        else if (20000 <= wages && wages < 30000)
        {
            rate1 = 0.02f;
            rate2 = 0.08f;
            rate3 = 0.30f;
            rate4 = 0.40f;
            rate5 = 0.20f;

            age11 = UnityEngine.Random.Range(29, 36);
            age12 = UnityEngine.Random.Range(28, 32);

            age21 = UnityEngine.Random.Range(27, 33);
            age22 = UnityEngine.Random.Range(26, 34);

            age31 = UnityEngine.Random.Range(25, 30);
        }
        else if (30000 <= wages && wages < 50000)
        {
            rate1 = 0.01f;
            rate2 = 0.03f;
            rate3 = 0.15f;
            rate4 = 0.46f;
            rate5 = 0.35f;

            age11 = UnityEngine.Random.Range(30, 38);
            age12 = UnityEngine.Random.Range(29, 32);

            age21 = UnityEngine.Random.Range(27, 33);
            age22 = UnityEngine.Random.Range(26, 34);

            age31 = UnityEngine.Random.Range(25, 33);
        }
        else
        {
            rate1 = 0.01f;
            rate2 = 0.02f;
            rate3 = 0.03f;
            rate4 = 0.24f;
            rate5 = 0.7f;

            age11 = UnityEngine.Random.Range(35, 45);
            age12 = UnityEngine.Random.Range(30, 38);

            age21 = UnityEngine.Random.Range(29, 37);
            age22 = UnityEngine.Random.Range(28, 36);

            age31 = UnityEngine.Random.Range(27, 35);
        }

        float[] rateArr = { rate1, rate2, rate3, rate4, rate5 };
        int[] age1Arr = { age11, age12, age21, age22, age31 };
        
        float randRate = UnityEngine.Random.Range(0f, 1f);
        int i = 0;
        float rate = 0f;
        for (; i < rateArr.Length; ++i)
        {
            rate += rateArr[i];
            if (randRate <= rate)
            {
                break;
            }
        }

        // If rounding leaves the draw above the last running sum, the loop ends with i=5, so it is
        // clamped to the last entry.
        i = Mathf.Min(i, 4);
        XueLiType xueli = (XueLiType)i;
        resultinfo.age = age1Arr[i];
        return xueli;
    }

    /// <summary>
    /// Resets result first, so isOk stays false when no step succeeds. Bounds are rounded down to
    /// hundreds; the minimum is at least 1000, and the maximum is at most 100000 and at least the
    /// minimum plus 500. Steps are 500 wide from 1000, and at most 11 are scanned upward. The first
    /// accepted step whose education meets the minimum wins. Example: 5000..9000 gives steps 8 to
    /// 16.
    /// </summary>
    void GetWagesAndAbility(ZhaoPinInfo zhaopInfo,ref ZhaoPinResult result)
    {
        result.isOk = false;
        result.wages = 0;
        result.ablity = 0f;
        result.xueli = XueLiType.XueLi_gaozhong;

        int wagesbase = 1000;
        int maxwage = 100000;

        int minWages = zhaopInfo.ZhaoPinWagesMin;
        int maxWages = zhaopInfo.ZhaoPinWagesMax;
        XueLiType needXueLiMin = zhaopInfo.ZhaoPinXuiLiMin;
        ZhaoPingType tempType = zhaopInfo.ZhaoPinType;

        float br = 1f;
        if (tempType == ZhaoPingType.ZhaoPingType_lietou)
        {
            br = 1.2f;
        }

        int interval = 500;

        int useMinWages = minWages / 100 * 100;
        useMinWages = Mathf.Max(wagesbase, useMinWages);

        int useMaxWages = maxWages / 100 * 100;
        useMaxWages = Mathf.Min(maxwage, useMaxWages);
        useMaxWages = Mathf.Max(useMinWages + interval, useMaxWages);

        int hotelSheng = Game.GameDataManager.HotelShengWang;
        hotelSheng = Mathf.Min(hotelSheng, 120);
        // Reputation is capped at 120, and each point adds 0.1 to the multiplier. Reputation 5
        // gives 1.5, which turns a 0.7 step chance into 1.05, so that step always passes.
        float sheng = 1f + hotelSheng*0.1f;
        sheng = Mathf.Max(sheng, 0.6f);

        int minindex = (useMinWages - wagesbase) / interval;
        int maxindex = (useMaxWages - wagesbase) / interval;

        maxindex = Mathf.Min(maxindex, minindex + 10);
        for (int index = minindex; index <= maxindex; ++index)
        {            
            // The wage falls in [1000+index*500, 1000+(index+1)*500).
            int tempWages = wagesbase + UnityEngine.Random.Range(index * interval, (index + 1) * interval);
            
            float rate = br * GetZhaoPinRate(tempWages) * sheng;
            if (UnityEngine.Random.Range(0f, 1f) < rate)
            {
                tempWages = tempWages / 10 * 10;

                // This also writes result.age even when the education check below fails. A later
                // step overwrites it.
                XueLiType xueli = GetZhaoPinXueLiRate(tempWages,ref result);

                // Compares by enum order, which matches the weight index 0..4 returned above.
                if (needXueLiMin <= xueli)
                {
                    // Ability follows the step index, not the final wage.
                    float tempAblity = GetAbilityByWages(index);
                    if (zhaopInfo.ZhaoPinPeoType == PeopleType.chengxu)
                    {
                        // This raise comes after education and ability are chosen, so it does not
                        // affect them.
                        tempWages += UnityEngine.Random.Range(500, 800);
                        tempWages = tempWages / 10 * 10;
                    }

                    result.isOk = true;
                    result.wages = tempWages;
                    result.xueli = xueli;
                    result.ablity = tempAblity;

                    break;
                }
            }
        }
    }

    void InitOtherPeoInfo(ZhaoPinInfo zhaopInfo,ref ZhaoPinResult result)
    {
        PeopleType type = zhaopInfo.ZhaoPinPeoType;
        if (type == PeopleType.chengxu)
        {//程序员男90 女10
            result.sex = (UnityEngine.Random.Range(0, 100) < 90)?true:false;

        }
        else
        {
            // For every other people type, only 3 in 100 rolls give true.
            result.sex = (UnityEngine.Random.Range(0, 100) < 3)?true:false;
        }
    }
}
