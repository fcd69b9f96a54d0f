/*
 * Keeps one project's state: its assigned people, its art and code progress toward targets from
 * GlobaleData.GetGameResultInfo, and, once GameShangJia has run, its daily downloads, income and
 * ratings. DailySettlement drives each day. Before ShangJiaTime is set, it advances progress
 * through ArtHandle, CodeHandle and GetAddFinishValue, and releases the staff of each side that is
 * finished. After that, it computes downloads, income and random scores instead. The string
 * methods format these values through LgManager. Save writes the whole state into one XML element
 * that Open reads back, and the later attribute groups are optional on load.
 */
using UnityEngine;
using System.Text;
using System.Xml;
using System.Collections.Generic;

/// <summary>
/// 项目信息
/// </summary>
public class Projectinfo : CellDataInfo {

	/// <summary>
	/// ProjectNum is stamped onto each person in AddPeopleInfo, so it must be set before anyone
	/// joins.
	/// </summary>
	public Projectinfo(int num) {
		ProjectNum = num;
	}
	/// <summary>
	/// Keeps -1 until Open reads the number attribute.
	/// </summary>
	public Projectinfo() {
		ProjectNum = -1;
	}
	
	public int ProjectNum{get;private set;}

	// 项目名
	public string Name{ get; set; }

	// 立项时间
	public int LiXiangTime{ get; set;}
	
	/// <summary>
	/// Zero is the value IsShangJia tests for. GameShangJia sets it to the current day.
	/// </summary>
	public int ShangJiaTime{ get; set;}
	
	// 项目类型
	public ProjectType ProjectType{ get; set;}

	// 是否已效率
	public bool IsAddXiaoLv{ get; set;}
			
	// 项目类型str
	public  string GetProjectTypeStr()
	{
		return LgManager.GetGameTypeInfoLg(ProjectType);
	}

	/// <summary>
	/// Gives art progress as a percentage with two decimals, e.g. 150 of 400 gives "37.50%".
	/// Progress at or past the target returns "100%" before the computed value is used, and that
	/// includes a zero target with non-negative progress.
	/// </summary>
	public string ArtProgressStr()
	{
		float pre = ArtProValue;
		float max = GetArtMaxValue();
		float pre2 = pre/ max * 100f;		
		if(max <= pre)
		{
			return "100%";
		}
		return string.Format("{0}%", pre2.ToString("F2"));
	}

	/// <summary>
	/// Gives the same data as current/max, with progress clamped to the target so any overshoot
	/// never shows.
	/// </summary>
	public  string ArtProgressStr2()
	{		
		int pre = ArtProValue;
		int max = GetArtMaxValue ();
		pre = Mathf.Min (pre, max);
		return LgManager.GetCurAndMax2(pre, max);
	}
	
	/// <summary>
	/// Code counterpart of ArtProgressStr, with the same rules.
	/// </summary>
	public string CodeProgressStr()
	{
		float pre = CodeProValue;
		float max = GetCodeMaxValue();
		float pre2 = pre/ max * 100f;		
		if(max <= pre)
		{
			return "100%";
		}
		return string.Format("{0}%", pre2.ToString("F2"));
	}
	
	public  string CodeProgressStr2()
	{		
		int pre = CodeProValue;
		int max = GetCodeMaxValue ();
		pre = Mathf.Min (pre, max);
		return LgManager.GetCurAndMax2(pre, max);
	}


	/// <summary>
	/// The IsShangJia state wins over IsAddXiaoLv, and text 102 is the fallback.
	/// </summary>
	public string StateStr()
	{
		if(IsShangJia())
		{
			return LgManager.GetLgById(103);
		}
		if(IsAddXiaoLv == true)
		{
			return LgManager.GetLgById(293);
		}
		return LgManager.GetLgById(102);		
	}

	/// <summary>
	/// Anyone whose type is not meishu is counted as chengxu.
	/// </summary>
	public int GetPeoNum(ref int meishu, ref int chengxu)
	{
		int num = peopleInfoList.Count;
		meishu = 0;
		chengxu = 0;
		for(int i = 0; i < num; i++)
		{
			if(peopleInfoList[i].PeoType == PeopleType.meishu)
			{
				meishu ++;
			}
			else
			{
				chengxu ++;
			}
		}
		return num;

	}
	
	/// <summary>
	/// Counts days from LiXiangTime, up to ShangJiaTime once that is set and up to today otherwise,
	/// e.g. LiXiangTime 10 with today 25 gives 15.
	/// </summary>
	public int KaiFaTime()
	{
		int costDay = 0;
		if(IsShangJia())
		{
			costDay = ShangJiaTime - LiXiangTime;
		}
		else
		{
			costDay = Game.GameDataManager.Day - LiXiangTime;
		}
		return costDay ;
	}

	public string TodayDownStr()
	{
		string todayDownStr = LgManager.GetNumStr(todayDown);
		string str = string.Empty;
		// A zero previous day shows "+100%" rather than dividing by zero. Otherwise the change is
		// relative, e.g. 200 then 150 gives "-25.00%".
		if(beforeDown == 0)
		{
			str = "+100%";
		}
		else
		{
			int textChange = todayDown - beforeDown;
			float textChange2 = (textChange * 100f)/ beforeDown;
			if( 0 <= textChange)
			{
				str = string.Format("+{0}%", textChange2.ToString("F2"));
			}
			else
			{
				str = string.Format("{0}%", textChange2.ToString("F2"));
			}
		}
		todayDownStr = string.Format ("{0}   {1}", todayDownStr, str);
		return todayDownStr;
	}

	public string TodayIncomeStr()
	{
		string todayIncomeStr = LgManager.GetMoneyStr(todayIncome);

		string str = string.Empty;
		// Same comparison as TodayDownStr, applied to today's and the previous day's income.
		if(beforeIncome == 0)
		{
			str = "+100%";
		}
		else
		{
			int textChange = todayIncome - beforeIncome;
			float textChange2 = (textChange * 100f)/ beforeIncome;
			if( 0 <= textChange)
			{
				str = string.Format("+{0}%", textChange2.ToString("F2"));
			}
			else
			{
				str = string.Format("{0}%", textChange2.ToString("F2"));
			}
		}
		todayIncomeStr = string.Format ("{0}   {1}", todayIncomeStr, str);
		return todayIncomeStr;
	}

	public  string DownNumStr()
	{
		return LgManager.GetNumStr(DownNum());
	}

	public int DownNum()
	{
		return downNum;
	}
	
	public  bool IsShangJia()
	{
		if(ShangJiaTime == 0)
		{			
			return false;
		}
		return true;
	}
	
	// 初始化的项目数据
	public void InitCreate()
	{		
		LiXiangTime = Game.GameDataManager.Day;
		ShangJiaTime = 0;
		ArtProValue = 0;
		CodeProValue = 0;
		ArtQuality = 0f;
		CodeQuality = 0f;

		downNum = 0;
		gameIncome  = 0;		
		beforeDown = 0;
		beforeIncome = 0;
		todayDown = 0;
		todayIncome = 0;
	}
	// 美术权重
	public int  ArtWeight{get;set;}
	// 程序权重
	public int CodeWeight{get;set;}
	// 广告权重
	public int AdsWidget{get;set;}
	// 美术进度
	public int ArtProValue{get;set;}
	// 程序进度
	public int CodeProValue{get;set;}

	/// <summary>
	/// The art target varies only with ArtWeight; the code and ads weights are passed as 1.
	/// </summary>
	public int GetArtMaxValue()
	{
		return GlobaleData.GetGameResultInfo (ProjectType, ArtWeight, 1, 1).artDiff;
	}
	/// <summary>
	/// The code target varies only with CodeWeight; the art and ads weights are passed as 1.
	/// </summary>
	public int GetCodeMaxValue()
	{
		return GlobaleData.GetGameResultInfo (ProjectType, 1, CodeWeight, 1).codeDiff;
	}
	// 进度是否完成
	public bool IsFinish()
	{
		// Both targets are recomputed on each call, so changing a weight or the type moves the
		// finish line.
		return ArtIsFinish () && CodeIsFinish ();	
	}

	public bool ArtIsFinish()
	{
		return GetArtMaxValue () <= ArtProValue;
	}
	public bool CodeIsFinish()
	{
		return GetCodeMaxValue () <= CodeProValue;
	}
	// 美术品质
	public float ArtQuality{get;set;}
	// 程序品质
	public float CodeQuality{get;set;}

	// 评分获得
	public string GetScoreStr()
	{
		float score = GetScore ();
		// An average with its count is shown only when ShangJiaTime is set and at least one rating
		// exists; otherwise text 122 is returned.
		if (IsShangJia ()) 
		{
			if(scoreCount != 0)
			{
				string count = LgManager.GetNumStr (scoreCount);
				return string.Format("{0} ( {1}{2})",score.ToString("F1"),count, LgManager.GetLgById(157));
			}
		
		}
		return LgManager.GetLgById(122);
	}
	public long GetGameTotalIncome()
	{
		return gameIncome;
	}

	public float GetScore()
	{
		// Returns 0 when there are no ratings. Otherwise, e.g. totalScore 37 over 9 ratings gives
		// about 4.11.
		if(scoreCount == 0)
		{
			return 0;
		}
		float score = totalScore * 1f/ scoreCount;
		return score;
	}
	
	public void GetShowScoreList(List<string> strList)
	{
		// Appends up to three stored samples, though DailySettlement stores at most two.
		int num = 3;
		int scoreNum = scoreList.Count;
		int msum = Mathf.Min (scoreNum, num);
		for(int i = 0;  i < msum; i++)
		{
			GameScoreinfo scoreInfo = scoreList[i];
			strList.Add(LgManager.GetScoreInfo( scoreInfo.score, scoreInfo.scoreId));
		}
	}

	// 获取玩家在这个项目的所有项目成员
	public void GetPeoByType(PeopleType type, List<CellDataInfo> peoList)
	{
		// Appends matches without clearing the caller's list. The overload below differs only in
		// the element type.
		int num = peopleInfoList.Count;
		for(int i = 0; i < num; i++)
		{
			if(peopleInfoList[i].PeoType == type)
			{
				peoList.Add(peopleInfoList[i]);
			}
		}
	}
	public void GetPeoByType(PeopleType type, List<PeopleInfo> peoList)
	{
		int num = peopleInfoList.Count;
		for(int i = 0; i < num; i++)
		{
			if(peopleInfoList[i].PeoType == type)
			{
				peoList.Add(peopleInfoList[i]);
			}
		}
	}
	// 把玩家加入到项目中
	public void AddPeopleInfo(PeopleInfo  peoinfo)
	{
		// Does not check for duplicates, so adding the same person twice lists them twice.
		peopleInfoList.Add (peoinfo);
		peoinfo.ProjectNum = ProjectNum;
	}
	public void RemovePeoPleByType(PeopleType type)
	{
		int num = peopleInfoList.Count;
		// Walks backward so that RemoveAt does not shift entries not yet visited. Each removed
		// person is reset first.
		for(int i = num-1; 0 <= i; i--)
		{
			if(peopleInfoList[i].PeoType == type)
			{
				peopleInfoList[i].ResetProject();
				peopleInfoList.RemoveAt(i);
			}
		}

	}
	public void RemoveAllPeoPle()
	{
		// Resets every member before the list is cleared.
		for(int i = 0; i < peopleInfoList.Count; i++)
		{
			peopleInfoList [i].ResetProject ();
		}
		peopleInfoList.Clear ();
	}
	// 把玩家从项目里开除
	public void RemovePeopleInfo(PeopleInfo peoinfo)
	{		
		// Resets the person even when they were not in the list.
		peopleInfoList.Remove(peoinfo);
		peoinfo.ResetProject();
	}
	
	public override string  GetName()
	{
		return Name;
	}
	
	// 项目上架
	public void GameShangJia()
	{
		// Setting ShangJiaTime switches DailySettlement to its download branch. Quality is artLove
		// plus codeLove, truncated.
		ShangJiaTime = Game.GameDataManager.Day;
		GameResultInfo info = GlobaleData.GetGameResultInfo (ProjectType, ArtWeight, CodeWeight, AdsWidget);
		float gameCount = info.artLove + info.codeLove;
		gameQuality = (int)gameCount;		
		lifeCycle = info.lifeCycle;		
		// The integer range 0 to 99 gives four hits out of a hundred, about 4%. A hit multiplies
		// quality by a random factor from 5 to 10.
		if( UnityEngine.Random.Range( 0, 100) <= 3)
		{
			isVeryGood = true;
			gameQuality = (int)(gameQuality * UnityEngine.Random.Range(5f, 10f));
		}
	}

	public void MonthBegin()
	{
		// Both counters then build up through DailySettlement.
		monthIncome = 0;
		monthCost = 0;
	}

	public override void DailySettlement()
	{
		bool isShangJia = IsShangJia ();
		int day = Game.GameDataManager.Day;
		TimeInfo timeinfo = Game.GameDataManager.GetTimeInfo ();
		// Sets a daily cost per person, e.g. year 2 gives (1+3)*10 = 40, capped at 100 from year
		// 14. It is charged on every day, including days off and after ShangJia.
		float wage = (timeinfo.year * 0.5f + 3)* 10;
		wage = Mathf.Min(100, wage);
		monthCost += (int)(peopleInfoList.Count * wage);
		TimeInfo tinfo = Game.GameDataManager.GetTimeInfo ();
		if(isShangJia == false)
		{
			bool isWork = true;
			// Weekday 6 and 7 are working days only when their flags are on, and GetIsXiuJia also
			// blocks work below.
			if(tinfo.weekDay == 6)
			{
				if(Game.GameDataManager.GetIsSaturday () == false)
					isWork = false;
			}else if(tinfo.weekDay == 7)
			{
				if(Game.GameDataManager.GetIsSunday () == false)
					isWork = false;
			}
			float artValue = 0;
			float codeValue = 0;
			bool isXiuJia = Game.GameDataManager.GetIsXiuJia();
			if(isWork && isXiuJia == false)
			{
				artValue = ArtHandle ();
				codeValue = CodeHandle ();
			}
			
			// These checks run even on days off, so staff leave a finished side on the first
			// settlement after it finishes.
			if(ArtIsFinish() == true)
			{
				RemovePeoPleByType(PeopleType.meishu);
			}
			if(CodeIsFinish() == true)
			{
				RemovePeoPleByType(PeopleType.chengxu);
			}
			if(ArtIsFinish() == true && CodeIsFinish() == true)
			{
				// 判断是否游戏已经完成
				if(gameIncome == -1)
				{
					// This runs once: gameIncome is -1 only after a day with an unfinished side,
					// and it is reset to 0 here.
					Debug.Log( string.Format("项目 {0} 已完成开发", Name));
					gameIncome = 0;
					string name = LgManager.GetProjectName(this);
					Game.GameDataManager.AddReport(string.Format(LgManager.GetLgById(257), name));
					Game.Instance.LogTextUI.Show(string.Format(LgManager.GetLgById(258), name), LogType.LogType_good);
					RemoveAllPeoPle();
					
				}
			}
			else
			{
				// -1 marks "still in progress" so the completion report above fires on the first
				// day both sides finish.
				gameIncome = -1;				
			}
		}
		else
		{
			// 上架以后
			int downDay = day - ShangJiaTime - 1;
			// Counts the days since ShangJia minus one, floored at zero, so the first day after it
			// is 0.
			downDay = Mathf.Max(0, downDay);
			// Sets a weekday multiplier: 1 gives 0.95, 2 to 4 give 1, 5 gives 1.01, and any other
			// value, such as 6 or 7, gives 1.05.
			float jieRi = 1f;
			if(tinfo.weekDay == 1)
			{
				jieRi = 0.95f;
			}
			else if(tinfo.weekDay == 2)
			{
				jieRi = 1.0f;
			}
			else if(tinfo.weekDay == 3)
			{
				jieRi = 1.0f;
			}
			else if(tinfo.weekDay == 4)
			{
				jieRi = 1.0f;
			}
			else if(tinfo.weekDay == 5)
			{
				jieRi = 1.01f;
			}
			else
			{
				jieRi = 1.05f;
			}
			if(Game.GameDataManager.GetPopurGame() == ProjectType)
			{
				jieRi *= Game.GameDataManager.GetExternKeLiuLiangRate();
			}
			// Keeps the previous day's figures for the comparisons in TodayDownStr and
			// TodayIncomeStr.
			beforeDown = todayDown;
			beforeIncome = todayIncome;			
			GameResultInfo info = GlobaleData.GetGameResultInfo(	ProjectType, ArtWeight, CodeWeight, AdsWidget);
			int kehuliuliang = (int)GlobaleData.NormalRand(downDay, 1f);
			kehuliuliang = Mathf.Max(kehuliuliang, 0);
			// Floors lifeCycle at 10 and stores it back, so the decay below never divides by less
			// than 10.
			lifeCycle = Mathf.Max(10,lifeCycle);
			float todayKeLiu = gameQuality * 2f / lifeCycle;
			// Downloads fall linearly to zero at downDay = lifeCycle, e.g. gameQuality 500 with
			// lifeCycle 50, downDay 10 and a multiplier of 1 gives 500*2/50 = 20, then 20/50*40 =
			// 16.
			todayDown =  (int) (todayKeLiu / lifeCycle* (lifeCycle - downDay) * jieRi);
			todayDown = Mathf.Max(todayDown, 0);
			if(todayDown == 0)
			{
				// Once decay reaches zero, a random 0 to 9 downloads a day still come in.
				todayDown = Random.Range(0 ,10);
			}
			downNum += todayDown;
			float moneyrate = GlobaleData.NormalRand(info.moneyrate, 0.001f);
			moneyrate = Mathf.Max(moneyrate, 0.001f);
			// Income is the rate times downloads times adsIncome, rounded up, e.g. 0.05*16*10 = 8.
			float income = moneyrate * todayDown * info.adsIncome;
			income = Mathf.Ceil(income);
			todayIncome = (int)income;
			gameIncome += (int)income;
			Game.GameDataManager.AddMoney(todayIncome);
			monthIncome += todayIncome;
			// 评分
			float count = todayDown * UnityEngine.Random.Range(0.002f, 0.005f);			
			int num = (int)count;
			if(count < 1)	// 小于1利用小数点
			{
				// The integer range 0 to 199 makes this a 1 in 200 chance.
				if(UnityEngine.Random.Range(0, 200) == 1)	// 0.5%的概率ok
				{
					num = 1;
				}
				else
				{
					num = 0;
				}
			}
			// Every rating counts toward scoreCount and totalScore, though only the first few are
			// kept as samples.
			scoreCount += num;
			// AdsWidget 40 or more allows two stored samples; lower values allow one.
			int maxScorenum = AdsWidget >=40 ? 2 : 1;
			while(0 < num)
			{
				int curscore = 1;
				// A higher AdsWidget widens the possible scores downward, and above 70 it also
				// removes the top scores.
				if(AdsWidget <= 10)
				{
					curscore = UnityEngine.Random.Range(4 , 6);	// 4 5
				}
				else if(AdsWidget <= 30)
				{
					curscore = UnityEngine.Random.Range(3 , 6);	// 3 4 5
				}
				else if(AdsWidget <= 50)
				{
					curscore = UnityEngine.Random.Range(2 , 6);	// 2 3 4 5
				}
				else if(AdsWidget <= 70)
				{
					curscore = UnityEngine.Random.Range(1 , 6);	// 1 2 3 4 5
				}
				else if(AdsWidget <= 90)
				{
					curscore = UnityEngine.Random.Range(1 , 5);	// 1 2 3 4 
				}
				else
				{
					curscore = UnityEngine.Random.Range(1 , 4);	// 1 2 3 
				}
				int curNum = scoreList.Count;
				// Samples are added only while the list is below the cap, so the earliest ratings
				// are the ones kept.
				if(curNum < maxScorenum)
				{
					GameScoreinfo scoreInfo = new GameScoreinfo();
					scoreInfo.score = curscore;
					scoreInfo.scoreId = LgManager.RandomScoreIndex(curscore);
					scoreList.Add(scoreInfo);
				}

				totalScore += curscore;
				num--;
			}		
		}
	}
	
	// 用于存档的内容
	public string Save()
	{
		StringBuilder sb = new StringBuilder();
		int scorenum = scoreList.Count;
		// The score samples become a nested scorelist child, inserted as the element's inner text.
		sb.Append ("\n<scorelist>");
		for (int i = 0; i < scorenum; i++) {
			sb.Append (scoreList[i].Save());
			sb.Append("\n");
		}
		sb.Append ("\n</scorelist>\n");
		// Only Name is escaped. The attribute names must match what Open reads, and the people
		// list is not written.
		string saveStr = string.Format("<project number=\"{0}\" name=\"{1}\" xiliang=\"{2}\" shangjia=\"{3}\" type=\"{4}\"  artpro=\"{5}\" codepro=\"{6}\" artqua=\"{7}\" codequa=\"{8}\" artwidget=\"{9}\" codewidget=\"{10}\"  adswidget=\"{11}\" gameincome=\"{12}\" scorecount=\"{13}\" totalscore=\"{14}\" gamequality=\"{15}\" isverygood=\"{16}\" lifecycle=\"{17}\" beforedown=\"{18}\" beforeincome=\"{19}\" todaydown=\"{20}\" todayincome=\"{21}\" monthincome=\"{22}\"  monthcost=\"{23}\"  downnum=\"{24}\"  isaddxiaolv=\"{25}\" >{26}</project>", 
		                               		ProjectNum,
		                               		System.Security.SecurityElement.Escape(Name),
		                               		LiXiangTime,
		                               		ShangJiaTime,
		                               		(int)ProjectType,
		                               		ArtProValue,
		                               		CodeProValue,
		                               		ArtQuality,
		                               		CodeQuality,
		                               		ArtWeight,
		                               		CodeWeight,
		                               		AdsWidget,
		                               		gameIncome, scoreCount,  totalScore,  gameQuality,
		                               		isVeryGood == true ? 1 : 0,  lifeCycle, 
		  									beforeDown,  beforeIncome,  todayDown,  todayIncome,
		  									monthIncome,  monthCost,
		  									downNum,  IsAddXiaoLv == true? 1 : 0,
		  									sb.ToString());
		return saveStr;
	}

	// 从存档里读取游戏
	public void Open(XmlElement projectElm)
	{
		// Clears the lists first so that repeated loads do not pile up entries.
		scoreCount = 0;
		totalScore = 0;
		scoreList.Clear ();
		peopleInfoList.Clear ();
		
		// GetAttribute returns an empty string for a missing attribute, which int.Parse rejects,
		// so these core attributes are required.
		ProjectNum = int.Parse(projectElm.GetAttribute("number"));
		Name = projectElm.GetAttribute("name");
		LiXiangTime = int.Parse(projectElm.GetAttribute("xiliang"));
		ShangJiaTime = int.Parse(projectElm.GetAttribute("shangjia"));
		ProjectType = (ProjectType)int.Parse(projectElm.GetAttribute("type"));
		ArtProValue = int.Parse(projectElm.GetAttribute("artpro"));
		CodeProValue = int.Parse(projectElm.GetAttribute("codepro"));
		ArtQuality = int.Parse(projectElm.GetAttribute("artqua"));
		CodeQuality = int.Parse(projectElm.GetAttribute("codequa"));
		ArtWeight = int.Parse(projectElm.GetAttribute("artwidget"));
		CodeWeight = int.Parse(projectElm.GetAttribute("codewidget"));		
		AdsWidget = int.Parse(projectElm.GetAttribute("adswidget"));
		gameIncome = long.Parse(projectElm.GetAttribute("gameincome"));

		// A scorelist child must exist, or ChildNodes is read from null.
		XmlNodeList scoreNodeList =  projectElm.SelectSingleNode("scorelist").ChildNodes;

		foreach (XmlElement scoreElm in scoreNodeList) {
			GameScoreinfo scoreinfo = new GameScoreinfo();
			scoreinfo.Open(scoreElm);
			scoreList.Add(scoreinfo);
		}

		// These groups are optional. When missing, scoreCount, totalScore, downNum and IsAddXiaoLv
		// fall back to their reset values, while the other fields keep what the object already
		// held.
		if( projectElm.HasAttribute("scorecount") )
		{
			scoreCount = int.Parse(projectElm.GetAttribute("scorecount"));
			totalScore = long.Parse(projectElm.GetAttribute("totalscore"));
		}
		if(projectElm.HasAttribute("gamequality"))
		{
			gameQuality = int.Parse(projectElm.GetAttribute("gamequality"));
			isVeryGood = int.Parse(projectElm.GetAttribute("isverygood")) == 1;
			lifeCycle = int.Parse(projectElm.GetAttribute("lifecycle"));
			beforeDown = int.Parse(projectElm.GetAttribute("beforedown"));
			beforeIncome = int.Parse(projectElm.GetAttribute("beforeincome"));
			todayDown = int.Parse(projectElm.GetAttribute("todaydown"));
			todayIncome = int.Parse(projectElm.GetAttribute("todayincome"));
		}
		if(projectElm.HasAttribute("monthincome"))
		{
			monthIncome = int.Parse(projectElm.GetAttribute("monthincome"));
			monthCost = int.Parse(projectElm.GetAttribute("monthcost"));
		}
		downNum = 0;
		if(projectElm.HasAttribute("downnum"))
		{
			downNum = int.Parse(projectElm.GetAttribute("downnum"));			
		}		
		IsAddXiaoLv = false;
		if(projectElm.HasAttribute("isaddxiaolv"))
		{
			IsAddXiaoLv = int.Parse(projectElm.GetAttribute("isaddxiaolv")) == 1;			
		}
	}	

	// 游戏品质
	int gameQuality;
	/// <summary>
	/// Set only by GameShangJia, and carried through Save and Open.
	/// </summary>
	bool isVeryGood;

	/// <summary>
	/// Set by GameShangJia and raised to at least 10 during daily settlement.
	/// </summary>
	int lifeCycle;
	/// <summary>
	/// Cumulative downloads since ShangJia.
	/// </summary>
	int downNum;
	int beforeDown;
	int beforeIncome;
	int todayDown;
	int todayIncome;
	int monthIncome;
	int monthCost;
	/// <summary>
	/// -1 while a side is unfinished before ShangJia, and cumulative income afterwards.
	/// </summary>
	long gameIncome;
	int scoreCount;
	long totalScore;
	/// <summary>
	/// Keeps only the first one or two ratings.
	/// </summary>
	List<GameScoreinfo> scoreList = new List<GameScoreinfo>();
	/// <summary>
	/// Members join through AddPeopleInfo and leave through the three removal methods.
	/// </summary>
	List<PeopleInfo> peopleInfoList = new List<PeopleInfo>();

		

	// 美术日常操作	
	float ArtHandle()
	{
		// 获得今天的开发进度
		List<PeopleInfo> peoList = new List<PeopleInfo>();
		// Sums each artist's daily value and applies the IsAddXiaoLv percentage bonus, then rounds
		// half up before adding, e.g. 12.6 with a 10 bonus gives 13.86, which adds 14. It returns
		// the new total, not the increment.
		GetPeoByType(PeopleType.meishu, peoList);
	
		int num = peoList.Count;
		if(num == 0)
		{
			return 0;
		}
		TimeInfo tinfo = Game.GameDataManager.GetTimeInfo();
		float finishValue = 0;
		for(int i = 0; i < num; i++)
		{
			finishValue += GetAddFinishValue(peoList[i], tinfo);
		}
		if(IsAddXiaoLv)
		{
			float add = GlobaleData.AddXiaoLv();
			add *= 0.01f;
			finishValue *= 1f + add;
		}
		int add1 = (int)finishValue;
		float remain = finishValue - add1;
		if(remain < 0.5f)
		{
			ArtProValue += add1;
		}
		else
		{
			ArtProValue += add1 + 1;
		}
		
		return ArtProValue;
	}

	int  CodeHandle()
	{
		// 获得今天的开发进度
		List<PeopleInfo> peoList = new List<PeopleInfo>();
		// Same steps as ArtHandle, applied to the chengxu members and CodeProValue.
		GetPeoByType(PeopleType.chengxu, peoList);
		
		int num = peoList.Count;
		if(num == 0)
		{
			return 0;
		}
		TimeInfo tinfo = Game.GameDataManager.GetTimeInfo();
		float finishValue = 0;
		for(int i = 0; i < num; i++)
		{
			finishValue += GetAddFinishValue(peoList[i], tinfo);
		}
		if(IsAddXiaoLv)
		{
			float add = GlobaleData.AddXiaoLv();
			add *= 0.01f;
			finishValue *= 1f + add;
		}
		int add1 = (int)finishValue;
		float remain = finishValue - add1;
		if(remain < 0.5f)
		{
			CodeProValue += add1;
		}
		else
		{
			CodeProValue += add1 + 1;
		}
		return CodeProValue;
	}

	// 获得项目的增加值
	public float GetAddFinishValue(PeopleInfo peoinfo, TimeInfo teiminfo)
	{
		// 得到玩家的上班打卡时间
		int time1 = Game.GameDataManager.GetTime1();
		// Weekend days count the configured hours only when their flag is on, and they use lower
		// rate multipliers.
		int time2 = Game.GameDataManager.GetTime2();
		bool sat = Game.GameDataManager.GetIsSaturday();
		bool sun = Game.GameDataManager.GetIsSunday();
		float baseWorkTime = GlobaleData.GetWorkTime(time1, time2); 

		float modifyRate = 1f;
		float overRate = 0.8f;
		float curWorkTime = 0;
		if(teiminfo.weekDay == 6)
		{
			if(sat)
				curWorkTime = baseWorkTime;
			modifyRate = 0.8f;
			overRate = 0.6f;
		}
		else if(teiminfo.weekDay == 7)
		{
			if(sun)
				curWorkTime = baseWorkTime;
			modifyRate = 0.7f;
			overRate = 0.5f;
		}
		else
		{
			curWorkTime = baseWorkTime;
			modifyRate = 1f;
			overRate = 0.8f;
		}
		
		// 计算进度增值, 获得加值
		float ability = peoinfo.Ability;
		XueLiType xueli = peoinfo.XueLi;
		float normalTime = GlobaleData.GetNormalTime();
		// Any day with more than one hour of work counts the full normalTime, plus overtime at the
		// reduced rate, e.g. 10 weekday hours against a normal 8 give 8*1 + 2*0.8 = 9.6.
		float overTime = curWorkTime - normalTime;		
		overTime = Mathf.Max(0, overTime);
		float changeValue = 0;
		// Days with one hour or less, including weekend days not worked, add no progress and no
		// work time.
		if(1f < curWorkTime)	// 工作时间至少有1小时
		{
			float fakeTime = normalTime * modifyRate +  overTime * overRate;
			changeValue = GlobaleData.GetFinishProcess(ability, fakeTime, xueli , peoinfo.PeoType);
			// 根据加班时间,减少员工的可摸鱼程度
			float fakeLazyTime = overTime *0.06f;
			if(teiminfo.weekDay == 6  || teiminfo.weekDay == 7)
			{
				fakeLazyTime = normalTime * 0.04f + overTime * 0.08f;
			}
			peoinfo.AddWorkTime(fakeLazyTime);
		}
		return changeValue;
	}

	public long GetProjectMonthIncome()
	{
		return monthIncome;
	}

	public long GetProjectMonthCost()
	{
		// Adds a fixed 2000 to the accumulated staff cost.
		return monthCost + 2000;
	}

	public int GetProjectPeoNum(ref int artnum, ref int codenum)
	{
		// Same counting as GetPeoNum: anyone not meishu is counted as code.
		artnum = 0;
		codenum = 0;
		int num = peopleInfoList.Count;
		for(int i = 0; i < num; i++)
		{
			if(peopleInfoList[i].PeoType == PeopleType.meishu)
			{
				artnum ++;
			}
			else
			{
				codenum ++;
			}
		}
		return num;
	}

	public long GetProjectWages(ref long artwages, ref long codewages)
	{
		long wages = 0;
		artwages = 0;
		codewages = 0;
		int num = peopleInfoList.Count;
		for(int i = 0 ; i < num; i++)
		{
			// Sums GetWages per member, and any type other than meishu goes into codewages.
			int singlewage =  peopleInfoList[i].GetWages();
			wages += singlewage ;
			if(peopleInfoList[i].PeoType == PeopleType.meishu)
			{
				artwages += singlewage;
			}
			else
			{
				codewages += singlewage;
			}
		}
		return wages;
	}
}
