/*
 * Asks GameDataManager for a per-month amount and, when it is nonzero, shows a pop-up where the
 * number buttons pick a month count and the description shows the amount times the months.
 * Accepting deducts that total and applies the result with the chosen months, while declining
 * applies it with 0. Both paths add a report and show a follow-up box whose click ends the event.
 */
using UnityEngine;

public class NianZhongJiangEvent : GameEvent
{
    /// <summary>
    /// money is the per-month amount from NianZhongJiang, and month is the count chosen in the
    /// pop-up, written by GetNianZhongJiangDes.
    /// </summary>
    long money;
    int  month;
    public NianZhongJiangEvent(int beginTime)
        : base(beginTime)
    {
        EventType = GameEventType.event_nianzhongjiang;
    }

    public NianZhongJiangEvent() : base()
    {
        EventType = GameEventType.event_nianzhongjiang;
    }

    public override bool Update(int day)
    {
        base.Update(day);
        GetNianZhongJiangMoney();

        Debug.Log("NianZhongJiang : " + LgManager.GetMoneyStr(money));

        if (money ==  0)
        {
            IsDone = true;
            return true;
        }

        // Resets the count to 1 before the first description is built.
        month = 1;
        PopBoxInfo info = new PopBoxInfo("");
        info.title = "";
        info.des = GetNianZhongJiangDes(month);
        info.btnTitle[0] = LgManager.GetLgById(210); 
        info.btnTitle[1] = LgManager.GetLgById(211); 
        info.onClickEvent = BoxClick;
        info.isReport = false;
        info.isShowMoney = true;

        info.IsShowNumBtn = true;
        info.onNumClickEvent = ExpendNumClick;

        Game.Instance.PopBox.Show(info);
        return true;
    }

    protected int BoxClick(int type)
    {
        if(type == 0)
        {
            // month was last set by GetNianZhongJiangDes through ExpendNumClick; for example,
            // money 5000 with 3 chosen gives 15000.
            long needMoney = money * month;
            if (Game.GameDataManager.DeductMoney(needMoney))
            {
                PopBoxInfo info2 = new PopBoxInfo("");
                info2.title = "";
                info2.des = LgManager.GetLgById(213);
                NianZhongJiangResult(month);
                info2.btnTitle[0] = LgManager.GetLgById(2);
                info2.isShowMoney = true;
                info2.isReport     = true;
                info2.onClickEvent = BoxClick2;
                Game.GameDataManager.AddReport(GetNianZhongJiangDes(month));
                Game.Instance.PopBox.Show(info2);
            }
            else
            {
                // IsDone stays false when the deduction fails, so the event is not finished here.
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(46), LogType.LogType_error);
            }
            return 1;
        }
        PopBoxInfo info1 = new PopBoxInfo("");
        info1.title = "";
        info1.des   = LgManager.GetLgById(214);
        // Declining passes 0 months to the result, but the report below still uses the current
        // month value.
        NianZhongJiangResult(0);
        info1.btnTitle[0] = LgManager.GetLgById(2);
        info1.isShowMoney = true;
        info1.isReport = true;
        info1.onClickEvent = BoxClick2;
        Game.GameDataManager.AddReport(GetNianZhongJiangDes(month));
        Game.Instance.PopBox.Show(info1);
        return 1;
    }

    protected int  BoxClick2(int type)
    {
        IsDone = true;
        return 0;
    }

    private int ExpendNumClick(int num)
    {
        Game.Instance.PopBox.UpdateDes(GetNianZhongJiangDes(num));
        return 0;
    }

    private void GetNianZhongJiangMoney()
    {
        GameDataManager gdm = Game.GameDataManager;
        money               = gdm.NianZhongJiang();
    }

    void NianZhongJiangResult(int m)
    {
        GameDataManager gdm = Game.GameDataManager;
        gdm.NianZhongJiangEvent(m);
    }

    /// <summary>
    /// Also stores m in month, so showing a description is what fixes the count that BoxClick later
    /// charges.
    /// </summary>
    private string GetNianZhongJiangDes(int m)
    {
        month = m;
        long   needMoney = money * month;
        string des       = string.Format(LgManager.GetLgById(212), month, LgManager.GetMoneyStr(needMoney));
        return des;
    }
}
