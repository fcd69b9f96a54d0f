/*
 * Keeps the game's pending timed events in one list, fills it from the calendar and steps them in
 * priority order. DailySettlement takes a day number and queues events whose trigger day comes
 * from GlobaleData's calendar of 30-day months, then always queues a next-day event. UpdateEvent
 * prunes finished events, steps the rest from high to very_low priority, and stops at the first
 * whose Step reports true. Save and Open round-trip the list as XML. Open rebuilds each entry
 * through CreatGameEventByType from its numeric type attribute.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Xml;



public class GameEventManager : IGameManager {

	/// <summary>
	/// Shared by every method and kept in insertion order, so TopGameEvent and stepping within one
	/// priority follow the order events were added. Entries leave only through RemoveGameEvent,
	/// RemoveAllEvent, Open, or RemoveDoneEvent once IsDone is set.
	/// </summary>
	private List<GameEvent> gameEventList = new List<GameEvent>();

	public GameEventManager()
	{

	}

	public void InitInfo()
	{

	}

	public void AddGameEvent(GameEvent gameevent)
	{
		gameEventList.Add(gameevent);
	}

	public void RemoveGameEvent(GameEvent gameevent)
	{
		gameEventList.Remove(gameevent);
	}

	public GameEvent TopGameEvent()
	{
		// Returns the earliest-added entry whether done or not, or null when the list is empty.
		int count = gameEventList.Count;
		if (0 < count)
		{
			return gameEventList[0];
		}
		return null;
	}

    public void RemoveAllEvent()
    {
        gameEventList.Clear();
    }

	public void DailySettlement(int day)
	{
		// Splits the passed day number into calendar fields; totalDay keeps that same number.
		TimeInfo timeinfo = GlobaleData.GetTimeInfo(day);

		int day2 = timeinfo.totalDay;

		if(day2 == 1)
		{
			 
			 
		}

        if (timeinfo.year == 3 && timeinfo.month == 2 && timeinfo.day == 1)
        {
            // Integer Random.Range excludes its upper bound, so the trigger lands 9 to 16 days
            // after day 1 of month 2 in year 3.
            XinGuanEvent xgeven1 = new XinGuanEvent(day2 + GlobaleData.WeekNum + UnityEngine.Random.Range(2,10));
            gameEventList.Add(xgeven1);
        }

		if (timeinfo.day == 1)
		{
			// Month-end day: totalDay 31 (year 1, month 2, day 1) gives 31 + 30 - 1 = 60. Most
			// monthly events are scheduled on it.
			int monthend = GlobaleData.GetTimeMonthEnd(timeinfo);

            PayoffEvent poE = new PayoffEvent(monthend);
            gameEventList.Add(poE);
            // 朋友生日
            OtherBirthdayEvent otherObE = new OtherBirthdayEvent(monthend);
            gameEventList.Add(otherObE);

            if (timeinfo.month == 12)
            {
                // 年终奖
                NianZhongJiangEvent nzjEvent = new NianZhongJiangEvent(monthend);
                gameEventList.Add(nzjEvent);
            }

            TuiXiuEvent txEvent = new TuiXiuEvent(monthend);
            gameEventList.Add(txEvent);

            // 盗版
            if (Game.Instance.PlatformType != MyPlatformType.Platform_Ios)
            {
                // Only in years 2 to 10 on non-iOS platforms, with a trigger 2 to 14 days after
                // the 1st.
                if ((1 < timeinfo.year) && (timeinfo.year <= 10))
                {
                    CheckPirateEvent piratee = new CheckPirateEvent(timeinfo.totalDay + UnityEngine.Random.Range(2, 15));
                    gameEventList.Add(piratee);
                }
            }

			if ( (timeinfo.year == 1) && (timeinfo.month == 2))
			{
			}
            LeaveJobEvent event3 = new LeaveJobEvent(monthend);
            gameEventList.Add(event3);

            // 开发商插入广告
            if ( UnityEngine.Random.Range(0f,1f) <= 0.1f )
            {
                // 10% chance each month, with the trigger 1 to 9 days before month end.
                PlayAdsEvent ads = new PlayAdsEvent(monthend - UnityEngine.Random.Range(1, 10));
                gameEventList.Add(ads);
            }
           
            if (UnityEngine.Random.Range(0f, 1f) <= 0.1f )
            {
                PeiChangEvent peichangevent = new PeiChangEvent(timeinfo.totalDay + UnityEngine.Random.Range(1, 10));
                gameEventList.Add(peichangevent);
            }

            // This sits inside the day-1 branch, so it only applies to totalDay 1 and schedules
            // for day 2.
            if (day2 == 1)
            {
                YuYueEvent yueyue = new YuYueEvent(timeinfo.totalDay + 1);
                gameEventList.Add(yueyue);
            }
           
            // At most one popular-game event is queued at a time. The first is certain in year 1,
            // month 2. After day 40 each month has a 16% chance. The trigger falls 5 to 14 days
            // before month end.
            if (IsHavePopularEvent() == false)
            {
                bool isnext = false;
                // 第一次大卖 ，确保时机
                if ((timeinfo.year == 1) && (timeinfo.month == 2))
                {
                    isnext = true;
                }
                else if (40 < timeinfo.totalDay && UnityEngine.Random.Range(0f, 1f) <= 0.16f)
                {
                    isnext = true;
                }
                if (isnext)
                {
                    PopulargGameEvent pe = new PopulargGameEvent(monthend - UnityEngine.Random.Range(5, 15));
                    gameEventList.Add(pe);
                }
            }

            // Queued last among the month-end events, so among events of the same priority it is
            // stepped after them.
            PauseEvent pauseevent = new PauseEvent(monthend);
            gameEventList.Add(pauseevent);
        }

        // This event and the birthday event below both trigger on the following day.
        if (timeinfo.month == 10 && timeinfo.day == 26)
        {
            // 影响星级
            UpdateStarEvent ustarevent = new UpdateStarEvent(timeinfo.totalDay + 1);
            gameEventList.Add(ustarevent);
        }

		// 卡卡生日
		if (timeinfo.month == 11 && timeinfo.day == 12)
		{
			KakaBirthdayEvent kakaEvent = new KakaBirthdayEvent(day2 + 1);
			gameEventList.Add(kakaEvent);
		}

		// Reads the current day from Game.GameDataManager rather than from the day argument.
		AddNextDayEvent();
	}

    /// <summary>
    /// Done events still in the list count until RemoveDoneEvent prunes them.
    /// </summary>
    private bool IsHavePopularEvent()
    {
        int c = gameEventList.Count;
        for (int id = 0; id < c; id++)
        {
            if (gameEventList[id].EventType == GameEventType.event_populargame)
            {
                return true;
            }
        }
        return false;
    }
	public void AddNextDayEvent()
	{
		TimeInfo timeinfo = Game.GameDataManager.GetTimeInfo();
		NextDayEvent event1 = new NextDayEvent(timeinfo.totalDay);
		AddGameEvent(event1);
	}

	public void AddDailySettlementEvent()
	{
		// AddTimeReport runs before the time is read, so the event carries the day as it stands
		// after that call.
		Game.GameDataManager.AddTimeReport();
		TimeInfo timeinfo = Game.GameDataManager.GetTimeInfo();
		DailySettlementEvent event1 = new DailySettlementEvent(timeinfo.totalDay);
		string str = string.Format("放入每日更新事件：第{0}天", timeinfo.totalDay);
		Debug.Log(str);
		AddGameEvent(event1);
	}

	/// <summary>
	/// Appends rather than replacing, so repeated calls build one list ordered by priority and,
	/// within a priority, by insertion.
	/// </summary>
	void GetEventListByPriority(List<GameEvent> listInfo , EventPriority priority)
	{
		int count = gameEventList.Count;
		for(int i = 0 ; i<count ;++i)
		{
			GameEvent ge = gameEventList[i];
			if (ge.Priority == priority)
			{
				listInfo.Add(ge);
			}
		}
	}

	public bool UpdateEvent(int day)
	{
		// Prunes first so the scan below only sees live events.
		RemoveDoneEvent();

		List<GameEvent> lowPriorityList = new List<GameEvent>();
		// Only events with one of these four priorities are ever stepped.
		GetEventListByPriority(lowPriorityList , EventPriority.high);
		GetEventListByPriority(lowPriorityList , EventPriority.medium);
		GetEventListByPriority(lowPriorityList , EventPriority.low);
		GetEventListByPriority(lowPriorityList , EventPriority.very_low);

		int count = lowPriorityList.Count;
		for(int i = 0 ; i < count ; ++i)
		{
			GameEvent ge = lowPriorityList[i];
			if (ge.IsDone == false)
			{
				// A true result ends the scan, so at most one event fires per call and the rest
				// wait for the next call.
				bool result = ge.Step(day);
				if (result)
				{
					TimeInfo info = Game.GameDataManager.GetTimeInfo();
					string str = string.Format("更新事件：<{0}-{1}-{2}> = {3} -eventtype:{4}" ,
							info.year , info.month , info.day , info.totalDay , ge.EventType);
					Debug.Log(str);

					RemoveDoneEvent();

					// For a fired next-day event the caller gets false, the same as when nothing
					// fired.
					if (ge.EventType == GameEventType.event_nextday)
					{
						// 第二个next 是暂停, 所以要return
						return false;
					}
					return result;
				}
			}
		}
		RemoveDoneEvent();
		return false;
	}

	void RemoveDoneEvent()
	{
		// Walks backwards so RemoveAt does not shift entries that have not been checked yet.
		for(int i = gameEventList.Count-1 ; 0 <= i ; --i)
		{
			if (gameEventList[i].IsDone)
			{
				gameEventList.RemoveAt(i);
			}
		}
	}

    public GameEvent CreateEvent(GameEventType eventType)
    {
        GameEvent ge = null;
        switch (eventType)
        {
            default:
                break;
        }
        return ge;
    }

	/// <summary>
	/// Puts each event's own XML on its own line inside a gameeventlist root; an empty list yields
	/// just the root tags.
	/// </summary>
	public string Save()
	{
		string allOb = string.Empty;
		foreach(var ob in gameEventList)
		{
			string temp = ob.Save();
			allOb = string.Format("{0}\n{1}" , allOb , temp);
		}
		string str = string.Format("<gameeventlist> \n{0}\n</gameeventlist>" , allOb);
		return str;
	}

	public void Open(XmlElement gameeventListElm)
	{
		// The list is cleared before parsing, so a failure partway leaves it empty or partly
		// filled. int.Parse throws on a non-integer type attribute.
		gameEventList.Clear();
		XmlNodeList list = gameeventListElm.ChildNodes;
		foreach(var ob in list)
		{
			XmlElement temp = (XmlElement)ob;
			GameEventType eventType = (GameEventType)int.Parse(temp.GetAttribute("type"));

			// Types without a factory case come back null and are dropped without notice.
			GameEvent ge = CreatGameEventByType(eventType);
			if (ge != null)
			{
				ge.Open(temp);
				gameEventList.Add(ge);
			}
		}
	}

	/// <summary>
	/// Builds a blank event of the given type for Open to fill. event_qiguai and any value outside
	/// the listed cases return null.
	/// </summary>
	public GameEvent CreatGameEventByType(GameEventType type)
	{
		GameEvent temp = null;
		switch (type)
		{
			case GameEventType.event_null:
				temp = new GameEvent();
				break;
			case GameEventType.event_payoff:
				temp = new PayoffEvent();
				break;
			case GameEventType.event_pause:
				temp = new PauseEvent();
				break;
			case GameEventType.event_nextday:
				temp = new NextDayEvent();
				break;
			case GameEventType.event_dailySettlement:
				temp = new DailySettlementEvent();
				break;
			case GameEventType.event_baohufei:
				temp = new BaohufeiEvent();
				break;
			case GameEventType.event_leaveJob:
				temp = new LeaveJobEvent();
				break;
			case GameEventType.event_palyAds:
				temp = new PlayAdsEvent();
				break;
			case GameEventType.event_peichang:
				temp = new PeiChangEvent();
				break;
			case GameEventType.event_dianmingzhou:
				temp = new DianMingZhouEvent();
				break;
			case GameEventType.event_updateStar:
				temp = new UpdateStarEvent();
				break;
            case GameEventType.event_xinguan:
                temp = new XinGuanEvent();
	            break;
            case GameEventType.event_kakaBirthday:
                temp = new KakaBirthdayEvent();
                break;
            case GameEventType.event_otherBirthday:
                temp = new OtherBirthdayEvent();
                break;
            case GameEventType.event_nianzhongjiang:
                temp = new NianZhongJiangEvent();
                break;
            case GameEventType.event_yuyue:
                temp = new YuYueEvent();
                break;
            case GameEventType.event_tuixiu:
                temp = new TuiXiuEvent();
                break;
            case GameEventType.event_populargame:
                temp = new PopulargGameEvent();
                break;
            case GameEventType.event_checkPirate:
                temp = new CheckPirateEvent();
	            break;
			default:
				break;
		}
		return temp;
	}
}
