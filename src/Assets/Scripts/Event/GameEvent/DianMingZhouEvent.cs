/*
 * Runs a recurring money-request event. Every fourth day it asks the player for a growing sum and
 * shows a two-button box, but only if the hotel has that much money. Update sets helpMoney and
 * advances comeSize before the box appears. BoxClick1 then either pays that amount or, on refusal,
 * rolls for one of three follow-up boxes whose handlers end the event. SaveOther writes comeSize
 * and helpCount and OpenOther reads them back, so the ask amount and the reward condition survive
 * a reload.
 */
using UnityEngine;
using System.Xml;

public class DianMingZhouEvent : GameEvent
{
    /// <summary>
    /// Number of asks shown so far. It sets the ask amount, and the event ends once the fifth ask
    /// is paid.
    /// </summary>
    int comeSize;
    /// <summary>
    /// Amount of the ask on screen. Update recomputes it before each box, so it is not saved.
    /// </summary>
    int helpMoney ;
    /// <summary>
    /// Count of paid asks; two or more unlock the 8888 reward branch on refusal.
    /// </summary>
    int helpCount;
    public DianMingZhouEvent(int beginTime)
        : base(beginTime)
    {
        EndDay = -1;
        EventType = GameEventType.event_dianmingzhou;
    }

    public DianMingZhouEvent() : base()
    {
        EndDay = -1;
        EventType = GameEventType.event_dianmingzhou;
    }

    public override string SaveOther()
    {
        string outText = string.Format("comesize=\"{0}\" helpcount=\"{1}\" ", comeSize, helpCount);
        return outText;
    }

    public override void OpenOther(XmlElement elm)
    {
        comeSize =  int.Parse(elm.GetAttribute("comesize"));
        helpCount = int.Parse(elm.GetAttribute("helpcount"));
    }

    public override bool Update(int day)
    {
        base.Update(day);

        string tempStr = "";
            // Only days divisible by 4 can show an ask; other days return false with nothing
            // shown.
            if (day % 4 == 0)
            {
                long nowMoney = Game.GameDataManager.HotelMoney;
                // The ask grows by 500 per earlier ask: comeSize 0 gives 1000, comeSize 3 gives
                // 2500. If the hotel holds less, the day is skipped and comeSize is unchanged, so
                // the same amount is asked next time.
                helpMoney     = comeSize * 500 + 1000;
                if(nowMoney < helpMoney)
                {
                    return false;
                }

                // The first ask uses one description and every later ask uses another.
                if (comeSize == 0)
                {
                    tempStr = string.Format(LgManager.GetEventDes(48), LgManager.GetMoneyStr(helpMoney));
                }
                else
                {
                    tempStr = string.Format(LgManager.GetEventDes(49), LgManager.GetMoneyStr(helpMoney));
                }
                // Counted when shown, not when paid, so refused asks still raise the next amount.
                comeSize++;
            }
            else
            {
                return false;
            }

        PopBoxInfo info = new PopBoxInfo("");
        info.btnTitle[0] = LgManager.GetLgById(139);
        info.btnTitle[1] = LgManager.GetLgById(140);

        info.title       = "";
        info.des         = tempStr;
        info.isShowMoney = true;
        info.onClickEvent =BoxClick1;
        Game.Instance.PopBox.Show(info);
        return true;
    }

    protected int  BoxClick1(int type)
    {
        // Button 0 pays. Since comeSize was already advanced, the event ends when the fifth ask is
        // paid.
        if (type == 0)
        {
            Game.GameDataManager.DeductMoney2(helpMoney);
            helpCount++;
            if (5 <= comeSize)
                IsDone = true;
        }
        else if (type == 1)
        {
            // On refusal the 4% roll comes first. Short-circuit evaluation means the 90% roll is
            // only made when helpCount is at least 2; otherwise the fallback branch runs.
            if (Random.Range(0, 100) < 4)
            {
                PopBoxInfo info = new PopBoxInfo("");
                info.btnTitle[0] = LgManager.GetLgById(141);
                info.title = "";
                info.des = LgManager.GetEventDes(50);
                info.isShowMoney = true;
                info.onClickEvent = BoxClick2;
                Game.Instance.PopBox.Show(info);
                // This branch also pauses the turn loop, and records and saves an achievement
                // count before the player answers.
                Game.TurnBased.IsPause = true;
                Game.GameDataManager.ChengJiuM.AddFeiQiuCount();
                Game.GameDataManager.SaveChengJiu();
            }
            else if (2 <= helpCount && Random.Range(0, 100) < 90)
            {
                PopBoxInfo info = new PopBoxInfo("");

                info.btnTitle[0] = LgManager.GetLgById(143);

                info.title       = "";
                int zjMoney      = 8888;
                info.des = string.Format(LgManager.GetEventDes(52), LgManager.GetMoneyStr(zjMoney));
                info.isShowMoney = true;
                info.onClickEvent = BoxClick3;
                Game.Instance.PopBox.Show(info);
            }
            else
            {
                // The int Random.Range excludes its upper bound, giving 10000 to 19999. The value
                // returned by DeductMoney2 replaces it and is the amount the text shows.
                int tempM = Random.Range(10000, 20000);
                tempM     = Game.GameDataManager.DeductMoney2(tempM);
                PopBoxInfo info = new PopBoxInfo("");
                info.btnTitle[0] = LgManager.GetLgById(34);
                info.title = "";
                info.des = string.Format(LgManager.GetEventDes(51), LgManager.GetMoneyStr(tempM));
                info.isShowMoney = true;
                info.onClickEvent = BoxClick4;
                Game.Instance.PopBox.Show(info);
            }
            return 1;
        }
        return 0;
    }

    protected int BoxClick2(int type)
    {
        Game.Instance.BackToMainUI();
        IsDone = true;

        return 0;
    }

    protected int BoxClick3(int type)
    {
        IsDone = true;
        int zjMoney = 8888;
        // Pays the same 8888 that the offer text showed, then logs it as a good entry.
        Game.GameDataManager.AddMoney(zjMoney);
        string  tempStr = string.Format(LgManager.GetLgById(142), LgManager.GetMoneyStr(zjMoney));
        Game.Instance.LogTextUI.Show(tempStr, LogType.LogType_good);

        return 0;
    }

    protected int BoxClick4(int type)
    {
        IsDone = true;
        return 0;
    }

}
