/*
 * Holds the game's shared constants and stateless helpers: a calendar of 360-day years with twelve
 * 30-day months and 7-day weeks, UI colour and button-state helpers, and balancing formulas for
 * costs, work output and project results. Most formulas are built from LinearFunc and
 * ParabolaFunc. GetGameResultInfo picks control points per ProjectType and feeds them to
 * GetDiffFunc, GetLoveFunc and GetAdsIncome to fill a GameResultInfo. The date helpers all work
 * from a 1-based totalDay, which GetTimeInfo splits into year, month, day and weekday.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// GameEventManager.Open casts a stored integer back to this enum, so inserting or reordering
/// members changes what saved numbers mean.
/// </summary>
public enum GameEventType
{
	event_null = 0,
	event_payoff,			// 每月财务支出
	event_qiguai,			// 奇怪的信
	event_pause,			// 暂停游戏
	event_nextday,			// 每月大更新
	event_dailySettlement,	// 每天结算
	event_baohufei,			// 服务器托管费	
	event_leaveJob,			// 离职申请
	event_palyAds,			// 开发商插入广告
	event_peichang,			// 赔偿
	event_dianmingzhou,		// 点名周
	event_updateStar,		// 更新星级
    event_xinguan,         // 新馆 
    event_kakaBirthday,    // 卡卡生日 
    event_otherBirthday,    // 别人生日 
    event_nianzhongjiang, // 年终奖 
    event_yuyue, // 约会 
    event_tuixiu, // 退休 
    event_populargame, // 暴红游戏出现 
    event_checkPirate,      // 周五盗版查核 
}

/// <summary>
/// Filled by GetGameResultInfo. artDiff and codeDiff are GetDiffFunc results truncated to int,
/// adsIncome is a multiplier from GetAdsIncome, and the love values are already divided by
/// moneyrate.
/// </summary>
[Serializable]
public class GameResultInfo
{
	// 倾向性value
	public int artDiff;
	public int codeDiff;
	// money 到 热度的比值
	public float artLove;
	public float codeLove;
	// 广告收入
	public float adsIncome;
	// 生命周期 ， （天数）
	public int lifeCycle;

	/// <summary>
	/// Copy of the per-type rateLove chosen in GetGameResultInfo.
	/// </summary>
	public float moneyrate;
}

public static class GlobaleData
{
	  /// <summary>
	  /// All date arithmetic relies on YearNum being exactly 12 times MonthNum.
	  /// </summary>
	  public const int YearNum = 360;
	  public const int MonthNum = 30;
	  public const int WeekNum = 7;
      // 暂定
      public const int MaxFileCount = 20;
      public const string platform_tapTap = "https://apps.example/tap/store";
      public const string platform_AppStore = "https://apps.example/ios/store";
      public const string platform_haoyou = "https://apps.example/hy/store";


    /// <summary>
    /// Colours are written as 0 to 255 and divided by 255 to reach Unity's 0 to 1 range; the first
    /// becomes about (0.41, 0.72, 0.78, 1) and the last has alpha 128/255, about 0.5. The array is
    /// indexed by the UIColor value, so UIColor order must match it.
    /// </summary>
    public static Color GetUIColor(UIColor type)
    {
		Color[] cols = 
		{
			new Color(105 , 184 , 198 ,255f),
			new Color(15,15,15,255),
			new Color(54,54,54,255),
			new Color(154,154,154,255),
			new Color(245 , 247 , 248 , 255),
			new Color(255 , 255 , 255 , 255),
			new Color(220 , 220 , 200 , 255),

			new Color(127 ,127,127,255),
			new Color(190 ,7,2,255),
			new Color(200, 200, 200, 128)
		};
		return cols[(int)type] / 255f;
    }

	/// <summary>
	/// 6 plus 2 per year, capped at 16: year 3 gives 12, and year 5 or later gives 16.
	/// </summary>
	public static int MaxProjectCount(int year)
	{
		int count = 6;
        int temp = year * 2;
		count += temp;

        // 参考顾客量
		count = Mathf.Min(16 , count);

		return count;
	}

	/// <summary>
	/// 3 plus one per year, capped at 8.
	/// </summary>
	public static int MaxZhaoPinCount(int year)
	{
        int count = 3;
        int temp = year;
        count += temp;

        // 参考顾客量
		count = Mathf.Min(8 , count);

		return count;
	}

	public static string GetGameVersion()
	{
		return "版本 1.33";
    }

	/// <summary>
	/// 3000 at posNum 5, plus 800 for each above it (posNum 8 gives 5400). Below 5 it drops 800
	/// each, with no floor.
	/// </summary>
	public static int GetFangZhu(int posNum)
	{
        int fangzhu = 3000;
        int temp = (posNum - 5);
        fangzhu += temp * 800;

		return fangzhu;
    }

	/// <summary>
	/// The unit price is 11000 plus 1000 per year, with at most 20000 extra. A volume rate falls
	/// linearly from 1 at num 1 to 0.9 at num 10 and keeps falling until it is floored at 0.75 from
	/// num 24. Example: num 4 in year 2 gives 13000 × 0.9667 × 4, truncated to 50266.
	/// </summary>
	public static int GetPosNumCost(int num , int year)
	{
		int yearTemp = year * 1000;
		yearTemp = Mathf.Min(20000 , yearTemp);
		int posPrice = 11000;

		posPrice += yearTemp;


		float rate = LinearFunc(1 , 10 , 1f , 0.9f , num);
		rate = Mathf.Max(0.75f , rate);
		
		float cost = rate * posPrice * num;
		return (int)(cost);
	}

	/// <summary>
	/// Both indices are clamped into 0..4, so out-of-range choices take the nearest shift; t1 1 and
	/// t2 2 give 19 - 8.5 = 10.5 hours.
	/// </summary>
	public static float GetWorkTime(int t1 , int t2)
	{
		float[] begin = {8f , 8.5f , 9f , 9.5f , 10f};
		float[] end = {17f , 18f , 19f , 21f , 24f};

		t1 = Mathf.Max(0 , t1);
		t1 = Mathf.Min(t1 , begin.Length - 1);
		t2 = Mathf.Max(0 , t2);
		t2 = Mathf.Min(t2 , end.Length - 1);


		float time = end[t2] - begin[t1];
		return time;
	}

	public static float GetNormalTime()
	{
		return 8f;
    }

	/// <summary>
	/// Ability is capped at 250 and mapped to a rate that rises linearly from r1 at 0 to r2 at 120,
	/// then to rateMax at 250; PeopleType.chengxu gets a wider range. Each unit of the XueLiType
	/// value adds 1%. Time adds 0.1 per unit on a 0.2 base, plus or minus 0.1 at random. Example:
	/// ability 60, another type, time 8, XueLiType value 2 gives 60 × 0.95 × (1.0 ± 0.1) × 1.02,
	/// about 58.1 ± 5.8.
	/// </summary>
	public static float GetFinishProcess(float ability , float time, XueLiType type , PeopleType peotype)
	{
		float maxAbility = 250;
		ability = Mathf.Min(maxAbility , ability);
		float tempLimit = 120;
        float rateMin = 0;

		float r1 = 0.8f;
		float r2 = 1.1f;
		float rateMax = 1.5f;

		if (peotype == PeopleType.chengxu)
		{
			r1 = 0.7f;
			r2 = 1.2f;
			rateMax = 1.6f;
		}

		if (ability <= tempLimit)
		{
			rateMin = LinearFunc(0, tempLimit, r1, r2, ability);
		}
		else
		{
			rateMin = LinearFunc(tempLimit , maxAbility , r2 , rateMax , ability);
		}

        const int baseType = 0;
        float r4 = (int)type * 1f;
		float r5 =  (r4 - baseType) * 0.01f + 1f;
		
        float t1 = 0.1f, t2 = 0.2f;
		float r3 = time * t1 + t2 + UnityEngine.Random.Range(-0.1f , 0.1f);
		float result = ability * rateMin * r3 * r5;
		return result;
	}

	public static string GetNewReplaceStr(string inputStr)
	{
		// The five characters reserved by XML markup become a full-width question mark.
		// WordFilter.filter then writes the filtered text, with "*" as the mask, into temp.
		inputStr = inputStr.Replace("'", "？");
		inputStr = inputStr.Replace("\"", "？");
		inputStr = inputStr.Replace("&", "？");
		inputStr = inputStr.Replace("<", "？");
		inputStr = inputStr.Replace(">", "？");

		string temp = string.Empty;
		WordFilter.filter(inputStr, out temp, 2, false, false, "*");
		return temp;
	}

	public static int WeightMin()
	{
		return 1;
	}

	public static int WeightMax()
	{
		return 100;
	}

    /// <summary>
    /// Returns the date on day offsetDay of info's month; totalDay 40 (month 2, day 10) with
    /// offsetDay 1 gives totalDay 31.
    /// </summary>
    public static TimeInfo GetTimeOffset(TimeInfo info, int offsetDay)
    {
        int offset = offsetDay - info.day;
        int day = info.totalDay + offset;

        return GetTimeInfo(day);
    }

    /// <summary>
    /// Last day of info's month: totalDay 40 (day 10) gives 60, which is the 30th.
    /// </summary>
    public static int GetTimeMonthEnd(TimeInfo info)
    {
        int temp = MonthNum - info.day;
        int day = info.totalDay + temp;
        return day;
    }

	public static string GetTimeStr(TimeInfo timeInfo)
	{
		// Language entry 115 is the format, with year, month and day as arguments 0, 1 and 2.
		string str = string.Format(LgManager.GetLgById(115) , timeInfo.year , timeInfo.month , timeInfo.day);
		return str;
	}

	/// <summary>
	/// totalDay is 1-based: 1 is year 1, month 1, day 1. Exact multiples need the corrections
	/// below. 30 first yields month 2, corrected to month 1 day 30. 360 first yields year 2,
	/// corrected to year 1 month 12 day 30. 31 yields year 1, month 2, day 1.
	/// </summary>
	public static TimeInfo GetTimeInfo(int day)
	{
		int year = YearNum;
		int month = MonthNum;
		int weekDayNum = WeekNum;

		TimeInfo info = new TimeInfo();
		info.totalDay = day;

		// 计算年
		info.year = day / year + 1;


		int offsetYear = day % year;

		if (offsetYear == 0)
		{
			info.year -= 1;
			info.month = 12;
		}
		else
		{
			// 计算月
			info.month = offsetYear / month + 1;

			if (offsetYear % month == 0)
			{
				info.month -= 1;
			}
		}

		info.day = info.totalDay - (info.year - 1) * year - (info.month - 1) * month;
		
		// check weakDay
		info.weekDay = day % weekDayNum;
		if (info.weekDay == 0)
		{
			info.weekDay = weekDayNum;
		}
		return info;
	}

    public static void SetBtnTextState(Button btn , BtnState state)
    {
        // Needs a child named "Text" with a Text component; Transform.Find returns null otherwise,
        // and the call then throws.
        Text title = btn.transform.Find("Text").GetComponent<Text>();
        SetTextState(title , state);
    }

    public static void SetTextState(Text title , BtnState state)
    {
        // A missing or destroyed Text is skipped through Unity's object bool check.
        if (title)
        {
            switch (state)
            {
                case BtnState.BtnState_n:
                    title.color = GetUIColor(UIColor.wenbenhei);
                    break;
                case BtnState.BtnState_p:
                    title.color = GetUIColor(UIColor.xuanzhonglv);
                    break;
                case BtnState.BtnState_h:
                    title.color = GetUIColor(UIColor.xuanzhonglv);
                    break;
                case BtnState.BtnState_d:
                    title.color = GetUIColor(UIColor.disable);
                    break;
                default:
                    break;
            }
        }
    }

	public static void UpdateBtnState(Button btn , int time  , int titleid1 , int titleid2 , bool isForceDis = false)
	{
		Text text = btn.transform.Find("Text").GetComponent<Text>();
		Transform leaveTransform = btn.transform.Find("leave");
		Text leavetext = null;
		if (leaveTransform)
		{
			leavetext = leaveTransform.GetComponent<Text>();
		}
		
		// Disabled while time is positive or when forced. The countdown uses language entry 42
		// with time, but forced disabling hides it again.
		if (0 < time || isForceDis)
		{
			text.text = LgManager.GetLgById(titleid2);
			btn.interactable = false;
			SetBtnTextState(btn , BtnState.BtnState_d);
			if (leavetext)
			{

				leavetext.gameObject.SetActive(true);
				leavetext.text = string.Format(LgManager.GetLgById(42) , time);

				if (isForceDis)
				{
					leavetext.gameObject.SetActive(false);
				}
			}
		}
		else
		{
			text.text = LgManager.GetLgById(titleid1);
			btn.interactable = true;
			SetBtnTextState(btn , BtnState.BtnState_n);

			if (leavetext)
			{
				leavetext.gameObject.SetActive(false);
			}
		}
	}

	public static void SetBtnSelState(Button btn , bool isSel)
	{
		Text text = btn.transform.Find("Text").GetComponent<Text>();

		// A new ColorBlock starts zeroed, so colorMultiplier is set to 1 to keep colours unscaled;
		// fadeDuration stays 0, making state changes instant.
		ColorBlock cb = new ColorBlock();
		cb.colorMultiplier = 1f;

		if (isSel)
		{
			cb.normalColor = GetUIColor(UIColor.xuanzhonglv);
			cb.highlightedColor = GetUIColor(UIColor.xuanzhonglv);
			cb.pressedColor = GetUIColor(UIColor.xuanzhonglv);
			cb.disabledColor = GetUIColor(UIColor.disable);
		}
		else
		{ 
			cb.normalColor = GetUIColor(UIColor.biaotihei);
			cb.highlightedColor = GetUIColor(UIColor.xuanzhonglv);
			cb.pressedColor = GetUIColor(UIColor.xuanzhonglv);
			cb.disabledColor = GetUIColor(UIColor.disable);
		}
		btn.colors = cb;
		text.color = cb.normalColor;
	}

    public static void SetBtnSelState2(Button btn, bool isSel)
    {
        Text text = btn.transform.Find("Text").GetComponent<Text>();

        ColorBlock cb = new ColorBlock();
        cb.colorMultiplier = 1f;

        if (isSel)
        {
            text.color = GetUIColor(UIColor.xuanzhonglv);

            cb.normalColor = GetUIColor(UIColor.xuanzhonglv);
            cb.highlightedColor = GetUIColor(UIColor.xuanzhonglv);
            cb.pressedColor = GetUIColor(UIColor.xuanzhonglv);
            cb.disabledColor = GetUIColor(UIColor.disable);
        }
        else
        {
            text.color = GetUIColor(UIColor.biaotihei);

            // Unselected buttons get fully transparent tints in every state, so only the text
            // colour shows selection.
            Color nocol = new Color(0 ,0,0,0);
            cb.normalColor = nocol;
            cb.highlightedColor = nocol;
            cb.pressedColor = nocol;
            cb.disabledColor = nocol;
        }
        btn.colors = cb;
    }


	public static bool IsWeekend(TimeInfo info)
	{
		// weekDay comes from GetTimeInfo as 1..7, so two days of each 7-day cycle count as
		// weekend.
		return (info.weekDay == 5 || info.weekDay == 6);
	}

	/// <summary>
	/// Box-Muller transform: returns a normally distributed value with mean u and standard
	/// deviation d. A d of zero or less returns u unchanged.
	/// </summary>
	public static float NormalRand(float u , float d)
	{
		if (d <= 0)
		{
			return u;
		}

		// The float.Epsilon lower bound keeps Log away from zero.
		float u1 = UnityEngine.Random.Range(float.Epsilon , 1f);
		float u2 = UnityEngine.Random.Range(0f , 1f);

		float temp = Mathf.Sqrt(-2 * Mathf.Log(u1)) * Mathf.Sin(2 * Mathf.PI * u2);
		float result = u + d * temp;
		return result;
	}

#region
	/// <summary>
	/// Falls by 0.0095 per level, from 1 at level 0 to 0.05 at level 100, and stays at 0.05 beyond
	/// that.
	/// </summary>
	static float GetNengLiRate(int lvl)
	{
		int max = 100;
		float min = 0.05f;
		float x1 = 1f;
		float y1 = x1;
		
		float k = ((0.05f - x1) / max);
	
		float result = k * lvl + y1;
		result = Mathf.Max(min , result);
		return result;
	}
	
	/// <summary>
	/// Parabola that equals yCrossover at x1 and x2 and reaches yVertex halfway between. With 0,
	/// 100, 0, 1.1: a = 1.1 / (50 × -50) = -0.00044, giving 0.825 at x 25. Equal x1 and x2 divide
	/// by zero.
	/// </summary>
	public static float ParabolaFunc(float x1 , float x2 , float yCrossover , float yVertex , float x)
	{
		float xVertex = (x1 + x2) / 2f;
		float a = (yVertex - yCrossover) / ((xVertex - x1) * (xVertex - x2));

		float y = a * (x - x1) * (x - x2) + yCrossover;
		return y;
	}

	/// <summary>
	/// Straight line through (x1, y1) and (x2, y2), extrapolated outside that range; equal x1 and
	/// x2 divide by zero.
	/// </summary>
	public static float LinearFunc(float x1 , float x2 , float y1 , float y2 , float x)
	{
		float y = ((x - x1) / (x2 - x1)) * (y2 - y1) + y1;
		return y;
	}
#endregion

	public static int GetTuiXiuAge()
	{
		return 50;
	}
    const string qqString = "123456789";
	public static string GetQQString()
	{
		return qqString;
	}

    public static void QuitGame()
    {
        Application.Quit();
    }

    #region 结算逻辑
	/// <summary>
	/// Each branch sets three control points per curve: x 1 with the low value, x 90 with the peak
	/// value, and x 100 whose y is a multiplier rather than a position. Integer Random.Range
	/// excludes its upper bound, so lifeCycle is at most one less than the second argument.
	/// </summary>
	public static GameResultInfo GetGameResultInfo(ProjectType type, int artWidget, int codeWidget , int adsWidget)
    {
		List<Vector2> artSet = new List<Vector2>();
		List<Vector2> codeSet = new List<Vector2>();
        List<Vector2> artPaySet = new List<Vector2>();
        List<Vector2> codePaySet = new List<Vector2>();

        // Scales the low and peak y values of every control set.
        float baseRate = 100;
        int adsXLimit = 50;
		float adsYMin = 0.1f;

		int lifeCycle = MonthNum;

		float rateLove = 1f;
        
        // 获得常数信息   
        if (type == ProjectType.xiaoshuo)
        {
            artSet.Add(new Vector2(1 , baseRate * 1 * 15));
            artSet.Add(new Vector2(90 , baseRate * 9 * 380));
            artSet.Add(new Vector2(100 , 1.9f));
            codeSet.Add(new Vector2(1 , baseRate * 1 * 12));
            codeSet.Add(new Vector2(90 , baseRate * 10 * 390));
            codeSet.Add(new Vector2(100 , 1.9f));
            artPaySet.Add(new Vector2(1 , 100));
            artPaySet.Add(new Vector2(100 , 800));
            codePaySet.Add(new Vector2(1 , 100));
            codePaySet.Add(new Vector2(100 , 800));

            adsXLimit = 60;
            adsYMin = 0.67f;
            // 120 - 420
            lifeCycle = UnityEngine.Random.Range(120, 420);
            rateLove = 3f;
        }
        else if (type == ProjectType.dongzuo)
        {
            artSet.Add(new Vector2(1 , baseRate * 1 * 22));
            artSet.Add(new Vector2(90 , baseRate * 11 * 450));
            artSet.Add(new Vector2(100 , 1.9f));
            codeSet.Add(new Vector2(1 , baseRate * 1 * 15));
            codeSet.Add(new Vector2(90 , baseRate * 12 * 400));
            codeSet.Add(new Vector2(100 , 1.9f));

            adsXLimit = 55;
            adsYMin = 0.7f;
            // 120 - 240
            lifeCycle = UnityEngine.Random.Range(120, 240);
            rateLove = 2f;
        }
        else if (type == ProjectType.ertong)
        {
            artSet.Add(new Vector2(1 , baseRate * 1 * 10));
            artSet.Add(new Vector2(90 , baseRate * 3 * 150));
            artSet.Add(new Vector2(100 , 1.2f));
            codeSet.Add(new Vector2(1 , baseRate * 1 * 7));
            codeSet.Add(new Vector2(90 , baseRate * 4 * 130));
            codeSet.Add(new Vector2(100 , 1.4f));

            adsXLimit = 40;
            adsYMin = 0.35f;
            // 90 - 120
            lifeCycle = UnityEngine.Random.Range(90, 120);
            rateLove = 0.5f;
        }
        else if (type == ProjectType.juesebanyan)
        {
            artSet.Add(new Vector2(1 , baseRate * 1 * 20));
            artSet.Add(new Vector2(90 , baseRate * 11 * 390));
            artSet.Add(new Vector2(100 , 1.7f));
            codeSet.Add(new Vector2(1 , baseRate * 1 * 20));
            codeSet.Add(new Vector2(90 , baseRate * 10 * 329));
            codeSet.Add(new Vector2(100 , 1.8f));

            adsXLimit = 65;
            adsYMin = 0.56f;
            // 150 - 450
            lifeCycle = UnityEngine.Random.Range(150, 450);
            rateLove = 3.4f;
        }
        else if (type == ProjectType.jingsu)
        {
            artSet.Add(new Vector2(1 , baseRate * 1 * 10));
            artSet.Add(new Vector2(90 , baseRate * 11 * 240));
            artSet.Add(new Vector2(100 , 1.5f));
            codeSet.Add(new Vector2(1 , baseRate * 1 * 13));
            codeSet.Add(new Vector2(90 , baseRate * 10 * 290));
            codeSet.Add(new Vector2(100 , 1.6f));

            adsXLimit = 55;
            adsYMin = 0.6f;
            // 90 - 150
            lifeCycle = UnityEngine.Random.Range(90, 150);
            rateLove = 0.8f;
        }
        else if (type == ProjectType.kapai)
        {
            artSet.Add(new Vector2(1 , baseRate * 1 * 10));
            artSet.Add(new Vector2(90 , baseRate * 9 * 210));
            artSet.Add(new Vector2(100 , 1.7f));
            codeSet.Add(new Vector2(1 , baseRate * 1 * 15));
            codeSet.Add(new Vector2(90 , baseRate * 11 * 250));
            codeSet.Add(new Vector2(100 , 1.9f));

            adsXLimit = 58;
            adsYMin = 0.6f;
            // 120 - 240
            lifeCycle = UnityEngine.Random.Range(120, 240);
            rateLove = 2f;
        }
        else if (type == ProjectType.moni)
        {
            artSet.Add(new Vector2(1 , baseRate * 1 * 20));
            artSet.Add(new Vector2(90 , baseRate * 9 * 270));
            artSet.Add(new Vector2(100 , 1.75f));
            codeSet.Add(new Vector2(1 , baseRate * 1 * 19));
            codeSet.Add(new Vector2(90 , baseRate * 10 * 290));
            codeSet.Add(new Vector2(100 , 1.93f));

            adsXLimit = 64;
            adsYMin = 0.75f;
            // 150 - 360
            lifeCycle = UnityEngine.Random.Range(150, YearNum);
            rateLove = 4f;
        }
        else if (type == ProjectType.tiyu)
        {
            artSet.Add(new Vector2(1 , baseRate * 1 * 12));
            artSet.Add(new Vector2(90 , baseRate * 12 * 220));
            artSet.Add(new Vector2(100 , 1.71f));
            codeSet.Add(new Vector2(1 , baseRate * 1 * 17));
            codeSet.Add(new Vector2(90 , baseRate * 11 * 250));
            codeSet.Add(new Vector2(100 , 1.83f));

            adsXLimit = 60;
            adsYMin = 0.58f;
            // 120 - 240
            lifeCycle = UnityEngine.Random.Range(120, 240);
            rateLove = 0.9f;
        }
        else if (type == ProjectType.xiuxian)
        {
            artSet.Add(new Vector2(1 , baseRate * 1 * 5));
            artSet.Add(new Vector2(90 , baseRate * 1 * 80));
            artSet.Add(new Vector2(100 , 1.72f));
            codeSet.Add(new Vector2(1 , baseRate * 1 * 4));
            codeSet.Add(new Vector2(90 , baseRate * 1 * 62));
            codeSet.Add(new Vector2(100 , 1.8f));

            adsXLimit = 35;
            adsYMin = 0.55f;
            // 30 - 120
            lifeCycle = UnityEngine.Random.Range(MonthNum , 120);
            rateLove = 0.1f;
        }
        else if (type == ProjectType.yizhi)
        {
            artSet.Add(new Vector2(1 , baseRate * 1 * 3));
            artSet.Add(new Vector2(90 , baseRate * 1 * 49));
            artSet.Add(new Vector2(100 , 1.6f));
            codeSet.Add(new Vector2(1 , baseRate * 1 * 6));
            codeSet.Add(new Vector2(90 , baseRate * 1 * 85));
            codeSet.Add(new Vector2(100 , 1.8f));

            adsXLimit = 40;
            adsYMin = 0.36f;
            // 30 - 120
            lifeCycle = UnityEngine.Random.Range(MonthNum, 120);
            rateLove = 0.2f;
        }
        else
        {
            // default
            artSet.Add(new Vector2(1 , baseRate * 1 * 4));
            artSet.Add(new Vector2(90 , baseRate * 2 * 52));
            artSet.Add(new Vector2(100 , 1.9f));
            codeSet.Add(new Vector2(1 , baseRate * 1 * 5));
            codeSet.Add(new Vector2(90 , baseRate * 3 * 90));
            codeSet.Add(new Vector2(100 , 2.1f));

            adsXLimit = 50;
            adsYMin = 0.7f;
            lifeCycle = UnityEngine.Random.Range(60, 180);

            rateLove = 1.5f;
        }






        // Diff values are truncated to int, and the love values are divided by rateLove inside
        // GetLoveFunc.
        GameResultInfo info = new GameResultInfo();
		info.artDiff = (int)GetDiffFunc(artSet, artWidget);
		info.codeDiff = (int)GetDiffFunc(codeSet, codeWidget);
		info.adsIncome = GetAdsIncome(adsXLimit, adsYMin, adsWidget);

		info.lifeCycle = lifeCycle;
		info.moneyrate = rateLove;

		info.artLove = GetLoveFunc(artSet, artWidget, info.moneyrate);
		info.codeLove = GetLoveFunc(codeSet, codeWidget, info.moneyrate);

		return info;
    }

    /// <summary>
    /// x is clamped to 0..100. Up to xlimit the curve rises from 0 at x 0 to 1.1 at xlimit. Beyond
    /// it, a second parabola with its vertex at x 100 falls to ymin. Example: xlimit 50, ymin 0.7,
    /// x 75 gives a = -0.4 / (50 × -50) = 0.00016 and y = 0.00016 × 25 × -75 + 1.1 = 0.8.
    /// </summary>
    private static float GetAdsIncome(int xlimit , float ymin , int x)
    {
        float ymax = 1.1f;
        int xMax = 100;

		x = Mathf.Max(0 , x);
        x = Mathf.Min(xMax , x);

		float y = 1;

		if (x <= xlimit)
		{
			float xmin = 0;
			float xmax = 2 * xlimit;
			y = ParabolaFunc(xmin , xmax , 0 , ymax , x);
		}
		else
		{
			float xmin = xlimit;
			float xmax = 2 * xMax - xmin;
			y = ParabolaFunc(xmin , xmax , ymax , ymin , x);
		}

        return y;
	}

	/// <summary>
	/// Needs exactly three points; otherwise it logs an error and returns 0. All y values are
	/// scaled by 20000 / 3000, about 6.67. y2 extends the low-to-peak parabola out to x 100. The
	/// final curve runs from 1.1 times the low value at x 1 to 1.2 times y2 at its vertex at x 100
	/// (x3 = 199 mirrors x 1). The result is divided by everyMoney.
	/// </summary>
	private static float GetLoveFunc(List<Vector2> vListInfo , int x , float everyMoney)
	{
		int count = vListInfo.Count;
		if (count != 3)
		{
			Debug.LogError("func size != 3");
			return 0;
		}
		int max = 100;
		x = Mathf.Max(1 , x);
		x = Mathf.Min(max , x);

		float xMax = 3000f;
		float priceAt100 = 20000f;
		float time = priceAt100 / xMax;

		Vector2 oriMin = vListInfo[0];
		oriMin.y *= time;
		Vector2 oriMid = vListInfo[1];
		oriMid.y *= time;
		Vector2 oriMax = vListInfo[2];
		oriMax.y *= time;

		float x1 = oriMin.x;
		float x3 = 2 * oriMax.x - oriMin.x;
		float x4 = oriMin.x - oriMid.x;

		float y2 = ParabolaFunc(x4 , oriMid.x , oriMid.y , oriMin.y , max);
		float y4 = ParabolaFunc(x1 , x3 , oriMin.y * 1.1f , y2 * 1.2f , x);

		float result = y4 / everyMoney;

		return result;
	}

	/// <summary>
	/// Needs exactly three points; otherwise it returns 0 without logging. Up to x 90 it follows a
	/// parabola with vertex mi.y at 0.5 that reaches ma.y at 90. Past 90 it runs linearly to that
	/// parabola's value at 100 times rate.y. Example, xiaoshuo art: 342000 at 90, and about 422340
	/// × 1.9 = 802446 at 100.
	/// </summary>
	private static float GetDiffFunc(List<Vector2> vListInfo , int x)
	{
		int max = 100;
		int count = vListInfo.Count;
		if (count != 3)
		{
			return 0;
		}
		x = Mathf.Max(1 , x);
		x = Mathf.Min(max , x);

		Vector2 mi = vListInfo[0];	
		Vector2 ma = vListInfo[1];
		Vector2 rate = vListInfo[2];

		float result = 0;
		float xLeft = mi.x - ma.x;

		if (x <= (int)ma.x)
		{
			result = ParabolaFunc(xLeft , ma.x , ma.y , mi.y , x);
		}
		else
		{
			float yEnd = ParabolaFunc(xLeft , ma.x , ma.y , mi.y , max);
			yEnd *= rate.y;
			result = LinearFunc(ma.x , max , ma.y , yEnd , x);
		}

		return result;
	}

	/// <summary>
	/// Interpolates linearly between points given in ascending x. x is clamped to 1..100 and to the
	/// last point's x, and any x at or below the first point's x returns that point's y. An empty
	/// list returns 0.
	/// </summary>
	public static float GetResultByFunc(List<Vector2> vListInfo , int x)
	{
		int count = vListInfo.Count;
		if (count == 0)
		{
			return 0;
		}
		x = Mathf.Max(1 , x);
		x = Mathf.Min(100 , x);
		
		int lastx = (int)vListInfo[count-1].x;
		x = Mathf.Min(lastx , x);
		
		for(int i = 0 ; i < count ; ++i)
		{
			int mx = (int)vListInfo[i].x;
			if (x <= mx)
			{
				if (i == 0)
				{
					return vListInfo[0].y;
				}
				Vector2 v1 = vListInfo[i-1];
				Vector2 v2 = vListInfo[i];
				float y = LinearFunc(v1.x , v2.x , v1.y , v2.y , x);
				return y;
			}
		}
		return 0f;
	}
    #endregion

    public static int AddXiaoLv()
    {
        return 30;
    }
}
