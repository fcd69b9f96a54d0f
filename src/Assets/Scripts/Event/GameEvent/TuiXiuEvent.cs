/*
 * Passes tuixiuList to GameDataManager.TuiXiuEvent and, if the list then holds anyone, totals
 * their yearly wages and shows a pop-up whose number buttons choose a year count. One button lists
 * the people without ending the event. Another adds a report and lowers ShengWang by about a third
 * of the head count. The remaining button pays the yearly wages times the years and raises
 * ShengWang by an amount scaled with head count and years. The follow-up boxes end the event
 * through BoxClick2.
 */
using UnityEngine;
using System.Collections.Generic;

public class TuiXiuEvent : GameEvent
{
    /// <summary>
    /// tempMoney holds the summed yearly wages and tempYear the chosen year count, which
    /// GetTuiXiuDes overwrites on every call.
    /// </summary>
    private List<PeopleInfo> tuixiuList = new List<PeopleInfo>();
    int tempYear;
    long tempMoney;

    public TuiXiuEvent(int beginTime) : base(beginTime)
    {
        EventType = GameEventType.event_tuixiu;
    }

    public TuiXiuEvent() : base()
    {
        EventType = GameEventType.event_tuixiu;
    }

    public override bool Update(int day)
    {
        base.Update(day);
        Game.GameDataManager.TuiXiuEvent(tuixiuList);
        // Emptiness is judged only after TuiXiuEvent has had the list.
        if (tuixiuList.Count == 0)
        {
            IsDone = true;
            return true;
        }

        GetTuiXiuMoney();

        tempYear    = 1;
        PopBoxInfo info = new PopBoxInfo("");
        info.title = "";
        info.des   = GetTuiXiuDes(tempYear);
        info.btnTitle[0] = LgManager.GetLgById(217);  
        info.btnTitle[1] = LgManager.GetLgById(219);  
        info.btnTitle[2] = LgManager.GetLgById(218);  

        info.IsShowNumBtn   = true;
        info.isReport       = false;
        info.isShowMoney    = true;
        info.onNumClickEvent = TuiXiuNumClick;

        info.onClickEvent = BoxClick;
        Game.Instance.PopBox.Show(info);
        return true;
    }

    int TuiXiuNumClick(int num)
    {
        Game.Instance.PopBox.UpdateDes(GetTuiXiuDes(num));
        return 0;
    }

    private string GetTuiXiuDes(int m)
    {
        tempYear    = m;
        long needMoney = tempMoney * tempYear;
        string des  = string.Format(LgManager.GetLgById(221), tuixiuList.Count, tempYear, LgManager.GetMoneyStr(needMoney), GlobaleData.GetTuiXiuAge());
        return  des;
    }

    private void GetTuiXiuMoney()
    {
        tempMoney = 0;
        for (int i = 0; i < tuixiuList.Count; i++)
        {
            PeopleInfo peoInfo = tuixiuList[i];
            // Counts twelve monthly wages per person; for example, wages of 1000 and 2000 sum to
            // 36000.
            tempMoney         += peoInfo.GetWages() * 12;
        }
    }

    protected int BoxClick(int type)
    {
        // Only shows the list and returns without setting IsDone.
        if (type == 0)
        {
            CommonListUIInfo inf;
            inf                     = new CommonListUIInfo();
            inf.title               = LgManager.GetLgById(220);
            inf.cellDataInfoList    = new List<CellDataInfo>();
            for (int i = 0; i < tuixiuList.Count; i++)
                inf.cellDataInfoList.Add(tuixiuList[i]);
            inf.isCanMulSel     = false;
            inf.onClickDelegate = null;
            inf.backEvent       = null;
            inf.titleList = new List<TitelType>();
            inf.titleList.Add(TitelType.TitelType_name);
            inf.titleList.Add(TitelType.TitelType_ability);
            inf.titleList.Add(TitelType.TitelType_age);
            inf.titleList.Add(TitelType.TitelType_wages);
            inf.titleList.Add(TitelType.TitelType_xueli);
            inf.titleList.Add(TitelType.TitelType_zhiwei);
            inf.titleList.Add(TitelType.TitelType_sex);
            inf.titleList.Add(TitelType.TitelType_entrytime);
            inf.titleList.Add(TitelType.TitelType_xiangmu);
            Game.Instance.CommonLIstUI.Show(inf);
            return 1;
        }
        else if (type == 2)
        {
            Game.GameDataManager.AddReport(GetTuiXiuDes(tempYear));
            int count  = tuixiuList.Count;
            // One point per three people, rounded up and at least 1: 7 people give ceil(2.33) = 3,
            // which is subtracted from ShengWang.
            int xinyudu = (int)Mathf.Ceil(count / 3.0f);
            xinyudu     = Mathf.Max(1, xinyudu);
            PopBoxInfo info = new PopBoxInfo("");
            info.title = LgManager.GetLgById(222);
            info.des   = string.Format(LgManager.GetLgById(224), xinyudu);
            info.btnTitle[0] = LgManager.GetLgById(2);  
            info.isShowMoney = true;
            info.onClickEvent = BoxClick2;
            Game.Instance.PopBox.Show(info);
            Game.GameDataManager.AddShengWang(-xinyudu);
            return 1;
        }

        // Any button index other than 0 and 2 reaches this payment path.
        long needMoney = tempMoney * tempYear;
        if (Game.GameDataManager.DeductMoney(needMoney))
        {
            Game.GameDataManager.AddReport(GetTuiXiuDes(tempYear));
            // The factor comes from GlobaleData.LinearFunc for the chosen years and is multiplied
            // by the head count divided by 12.
            float haoganyudu = GlobaleData.LinearFunc(1.0f, 3.0f, 1.0f, 2.0f, tempYear);
            int count        = tuixiuList.Count;
            // The result is truncated and then clamped to 1..10: 6 people with a factor of 1.5
            // give (int)0.75 = 0, which is raised to 1.
            int shengwang    = (int)((count / 12.0f) * haoganyudu);
            shengwang        = Mathf.Max(1, shengwang);
            shengwang        = Mathf.Min(shengwang, 10);
            // Applied after the clamp, so 20 or more people over 10 or more years get 15, above
            // the usual cap of 10.
            if(20 <= count && 10 <= tempYear)
            {
                shengwang    = 15; 
            }
            PopBoxInfo info = new PopBoxInfo("");
            info.title = LgManager.GetLgById(223);
            info.des   = string.Format(LgManager.GetLgById(225), shengwang);
            info.btnTitle[0] = LgManager.GetLgById(2);  
            info.isShowMoney = true;
            info.onClickEvent = BoxClick2;
            Game.Instance.PopBox.Show(info);

            Game.GameDataManager.AddShengWang(shengwang);
        }
        else
        {
            // When the deduction fails, no box is shown and IsDone stays false.
            Game.Instance.LogTextUI.Show(LgManager.GetLgById(46), LogType.LogType_error);
        }
        return 1;
    }

    protected int BoxClick2(int type)
    {
        IsDone = true;
        return 0;
    }
}
