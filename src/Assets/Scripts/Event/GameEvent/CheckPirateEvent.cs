/*
 * Once run, it compares the year from GetTimeInfo and the hotel's money, ShengWang and GetPosNum
 * against limits that depend on the year. If no limit is reached, the event ends at once.
 * Otherwise it shows a pop-up box whose button calls OpenSelfUrl, and only that click ends the
 * event.
 */
using UnityEngine;

public class CheckPirateEvent : GameEvent
{
    public CheckPirateEvent(int beginTime)
        : base(beginTime)
    {
        EventType = GameEventType.event_checkPirate;
    }

    public CheckPirateEvent():base()
    {
        EventType = GameEventType.event_checkPirate;
    }

    public override bool Update(int day)
    {
        base.Update(day);
        TimeInfo dt = Game.GameDataManager.GetTimeInfo();
        long money          = Game.GameDataManager.HotelMoney;
        long shengwang      = Game.GameDataManager.HotelShengWang;
        long posnum         = Game.GameDataManager.GetPosNum();

        // Limits change by year bracket: up to year 2 any of three values can trigger, year 3 uses
        // higher money and posnum limits, years 4 to 5 and 6 to 10 check only ShengWang with
        // rising limits, and after year 10 nothing triggers.
        bool isCheck        = false;
        if (dt.year <= 2)
        {
            if (99999 <= shengwang || 90000000 <= money || 100000 <= posnum)
                isCheck = true;
        }
        else if (dt.year <= 3)
        {
            if (99999 <= shengwang || 100000000 <= money || 1000000 <= posnum)
                isCheck = true;
        }
        else if (dt.year <= 5)
        {
            if (999999 <= shengwang)
                isCheck = true;
        }
        else if (dt.year <= 10)
        {
            if (9999999 <= shengwang)
                isCheck = true;
        }

        if (isCheck == false)
        {
            IsDone = true;
            return true;
        }

        PopBoxInfo info = new PopBoxInfo("");
        info.title = LgManager.GetLgById(268);
        info.des = string.Format(LgManager.GetLgById(269), GlobaleData.GetQQString());
        info.btnTitle[0] = LgManager.GetLgById(270);
        info.isShowMoney = true;
        info.onClickEvent = BoxClick;
        Game.Instance.PopBox.Show(info);

        return true;
    }

    protected int BoxClick(int type)
    {
        Game.Instance.OpenSelfUrl();
        IsDone = true;
        return 1;
    }
}
