/*
 * Offers a one-off reward of 100000 each time Update runs, with the option to watch an ad for
 * double. BoxClick starts the ad for button 0; any other button pays the single amount at once.
 * The ad callback pays double only when the ad finished playing. ResultEvent applies the money,
 * logs and reports it, hides the box and ends the event.
 */
using UnityEngine;

public class YuYueEvent : GameEvent
{
    int tempMoney = 0;
    public YuYueEvent(int beginTime)
        : base(beginTime)
    {

        EventType = GameEventType.event_yuyue;
    }

    public YuYueEvent() : base()
    {

        EventType = GameEventType.event_yuyue;
    }

    public override bool Update(int day)
    {
        base.Update(day);
        // The 50000 goes into the text only; the amount paid is tempMoney.
        tempMoney     = 100000;
        string des    = string.Format(LgManager.GetEventDes(58), 50000, LgManager.GetMoneyStr(tempMoney));
        PopBoxInfo info = new PopBoxInfo("");
        info.title = LgManager.GetLgById(215);  
        info.des   = des;
        info.btnTitle[0] = LgManager.GetLgById(205);  
        info.btnTitle[1] = LgManager.GetLgById(206);  
        info.isShowMoney = true;
        info.onClickEvent = BoxClick;

        Game.Instance.PopBox.Show(info);
        return true;
    }

    protected int BoxClick(int type)
    {
        if(type == 0)
        {
            PalyAdsInfo ads;
            ads = new PalyAdsInfo();
            ads.palyAdsCallBack = PlayAdsCallBack;
            AdsManager.Instance.PlayAds(ads);
            return 1;
        }
        
        // Any button other than 0 takes the single amount.
        ResultEvent(1);
        IsDone = true;

        return 0;
    }

    void ResultEvent(int type)
    {
        int money = tempMoney;
        int beiNum = 1;
        // Type 0 is the ad path: 100000 becomes 200000 and the ad count is raised.
        if (type == 0)
        {
            beiNum = 2;
            money *= beiNum;
            Game.GameDataManager.ChengJiuM.AddPalyAdsCount();
        }

        string moneystr = LgManager.GetMoneyStr(tempMoney, beiNum);
        string tempStr  = string.Format(LgManager.GetLgById(216), moneystr);
        Game.Instance.LogTextUI.Show(tempStr, LogType.LogType_good);
        Game.GameDataManager.AddMoney(money);
        // Closed here because, on the ad path, the click handler returned 1 before the ad
        // finished.
        Game.Instance.PopBox.Hide();
        Game.GameDataManager.AddReport(tempStr);
        IsDone = true;
    }

    void PlayAdsCallBack(PalyAdsInfo info)
    {
        if(info.asdState == AdsState.AdsState_playOk)
        {
            ResultEvent(0);
        }
    }
}
