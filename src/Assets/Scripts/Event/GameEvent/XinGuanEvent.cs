/*
 * Runs a scripted sequence keyed on the event day from GetWhatDay. Info boxes appear on days 1, 6,
 * 15, 17 and 70, a pay-or-refuse box appears on day 20, and the event ends on day 70. Alongside
 * the boxes it switches the hotel's XiuJia flag on and off over a day range. Update returns true
 * only on days that show a box. BoxClick2 handles the day 20 choice, using tempMoney set just
 * before that box.
 */
using UnityEngine;

public class XinGuanEvent : GameEvent
{
    /// <summary>
    /// Day 20 payment amount, set when that box is shown and read by BoxClick2.
    /// </summary>
    int tempMoney;
    public XinGuanEvent(int beginTime)
        : base(beginTime)
    {
        EndDay    = -1;
        EventType = GameEventType.event_xinguan;
        Priority  = EventPriority.high;
    }

    public XinGuanEvent()
        : base()
    {
        EndDay = -1;
        EventType = GameEventType.event_xinguan;
        Priority = EventPriority.high;
    }

    public override bool Update(int day)
    {
        base.Update(day);
        int whatday  = GetWhatDay(day);
        bool isHandle   = false;
        int XiuJiaStart = 15;
        int XiuJiaEnd   = 70;

        if (whatday == 1)
        {
            PopBoxInfo info = new PopBoxInfo("");
            info.btnTitle[0] = LgManager.GetLgById(2);
            info.title       = "";
            info.des         = LgManager.GetLgById(280);
            info.onClickEvent = BoxClick1;
            Game.Instance.PopBox.Show(info);
            isHandle = true;
        }
        else if (whatday == 6)
        {
            PopBoxInfo info = new PopBoxInfo("");
            info.btnTitle[0] = LgManager.GetLgById(2);
            info.title = "";
            info.des = LgManager.GetLgById(281);
            info.onClickEvent = BoxClick1;
            Game.Instance.PopBox.Show(info);
            isHandle = true;
        }
        else if (whatday == XiuJiaStart)
        {
            PopBoxInfo info = new PopBoxInfo("");
            info.btnTitle[0] = LgManager.GetLgById(2);
            info.title = "";
            info.des = LgManager.GetLgById(282);
            info.onClickEvent = BoxClick1;
            Game.Instance.PopBox.Show(info);
            isHandle = true;
        }
        else if (whatday == 17)
        {
            PopBoxInfo info = new PopBoxInfo("");
            info.btnTitle[0] = LgManager.GetLgById(2);
            info.title = "";
            info.des = LgManager.GetLgById(283);
            info.onClickEvent = BoxClick1;
            Game.Instance.PopBox.Show(info);
            isHandle = true;
        }
        else if (whatday == 20)
        {
            // 5 to 9 times 10000, so 50000 to 90000, because the upper bound is excluded.
            tempMoney        = 10000 * Random.Range(5, 10);
            PopBoxInfo info  = new PopBoxInfo("");
            info.btnTitle[0] = LgManager.GetLgById(286);
            info.btnTitle[1] = LgManager.GetLgById(201);
            info.title       = "";
            info.des         = string.Format(LgManager.GetLgById(284), LgManager.GetMoneyStr(tempMoney));
            info.onClickEvent = BoxClick2;
            Game.Instance.PopBox.Show(info);
            isHandle = true;
        }
        else if (whatday == XiuJiaEnd)
        {
            PopBoxInfo info = new PopBoxInfo("");
            info.btnTitle[0] = LgManager.GetLgById(2);
            info.title = "";
            info.des = LgManager.GetLgById(285);
            info.onClickEvent = BoxClick1;
            Game.Instance.PopBox.Show(info);
            isHandle = true;

            // Ends on the same call that shows the last box.
            IsDone = true;
        }
        else
        {
            isHandle = false;
        }

        // The flag turns on from day 16, strictly after 15. From day 70 the second check runs
        // afterwards and turns it off, so day 70 ends with it off.
        if(XiuJiaStart < whatday)
        {
            Game.GameDataManager.SetIsXiuJia(true);
        }
        if(XiuJiaEnd <= whatday)
        {
            Game.GameDataManager.SetIsXiuJia(false);
        }

    
        return isHandle;
    }

    protected int  BoxClick1(int type)
    {
        return 0;
    }

    protected int BoxClick2(int type)
    {
        if(type == 0)
        {

            // Paying raises SWJiang by 10. Too little money logs an error and returns 1 with no
            // change. Refusing lowers it by 5.
            if (Game.GameDataManager.DeductMoney(tempMoney))
            {
                int sw = 10;
                Game.GameDataManager.SWJiangChange(sw);
            }
            else
            {
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(69), LogType.LogType_error);
                return 1;
            }
            
        }
        else
        {
            int sw = -5;
            Game.GameDataManager.SWJiangChange(sw);
        }
        return 0;
    }
}
