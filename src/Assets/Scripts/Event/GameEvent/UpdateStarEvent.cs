/*
 * Checks once per Update whether the hotel has reached a fixed money target and reports the
 * outcome in a box. If the target was already finished, the event simply ends. Otherwise, money of
 * 2,000,000,000 or more shows the success box, whose click records the target and adds 100 to
 * ShengWang. Less shows the other box, whose click only ends the event.
 */
using UnityEngine;

public class UpdateStarEvent : GameEvent
{
    public UpdateStarEvent(int beginTime)
        : base(beginTime)
    {
        EventType = GameEventType.event_updateStar;
    }

    public UpdateStarEvent() : base()
    {
        EventType = GameEventType.event_updateStar;
    }

    public override bool Update(int day)
    {
        base.Update(day);
        GameDataManager gdm = Game.GameDataManager;

        if(Game.GameDataManager.GetIsFinishTarget())
        {
            IsDone = true;
            return true;
        }

        // The target fits in a long, and the comparison below is inclusive.
        long TargetMoney = 2000000000;
        long m = gdm.HotelMoney;
        bool isOk = false;
        if(TargetMoney <= m)
        {
            isOk = true;
        }
        

        if (isOk)
        {
            PopBoxInfo info = new PopBoxInfo("");
            info.title = "";
            info.des   =  string.Format(LgManager.GetLgById(234), LgManager.GetLgById(233)); 
            info.btnTitle[0] = LgManager.GetLgById(2);
            info.isShowMoney = true;
            info.onClickEvent = BoxClick;

            Game.Instance.PopBox.Show(info);
        }
        else
        {
            PopBoxInfo info = new PopBoxInfo("");
            info.title = "";
            info.des   = string.Format(LgManager.GetLgById(235), LgManager.GetLgById(233));  
            info.btnTitle[0] = LgManager.GetLgById(2);
            info.isShowMoney = true;
            info.onClickEvent = BoxClick2;

            Game.Instance.PopBox.Show(info);
        }

        return true;
    }

    protected int BoxClick2(int type)
    {
        IsDone = true;
        return 0;
    }

    protected int BoxClick(int type)
    {
        IsDone = true;
        Game.GameDataManager.SetFinishTarget();
        Game.GameDataManager.AddShengWang(100);
        return 0;
    }
}
