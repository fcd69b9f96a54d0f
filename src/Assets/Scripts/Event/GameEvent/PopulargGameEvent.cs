/*
 * Runs a timed popular-game bonus in three phases keyed on the day. On the event's first day
 * Update prices an offer, picks a project type and shows a three-button box. BoxClick routes to an
 * ad, a payment or a decline, and ResultEvent rolls whether the bonus holds. Until EndDay each
 * Update sets the popular game and adds a rate; on or after EndDay it shows a closing box or
 * finishes at once, and clears the popular game. Only popularProtype is saved, and
 * ProjectType_count serves as the no-bonus value throughout.
 */
using UnityEngine;
using System.Xml;

public class PopulargGameEvent : GameEvent
{
    /// <summary>
    /// Offer price; Update recomputes it on every call, so it is not saved.
    /// </summary>
    long tempMoney;
    ProjectType popularProtype;
    public PopulargGameEvent(int beginTime)
        : base(beginTime)
    {
        Priority  = EventPriority.high;
        EventType = GameEventType.event_populargame;
    }

    public PopulargGameEvent()
        : base()
    {
        Priority  = EventPriority.high;
        EventType = GameEventType.event_populargame;
    }

    public override string SaveOther()
    {
        string outText = string.Format("populartype=\"{0}\" ", (int)popularProtype);
        return outText;
    }

    public override void OpenOther(XmlElement elm)
    {
        popularProtype = (ProjectType)int.Parse(elm.GetAttribute("populartype"));
    }

    public override bool Update(int day)
    {
        base.Update(day);
        long hotelMoney = Game.GameDataManager.HotelMoney;
        // 20% of hotel money, clamped to 400000..50000000. For example, 1,000,000 gives 200,000,
        // raised to 400,000; 500,000,000 gives 100,000,000, lowered to 50,000,000.
        tempMoney = (long)(hotelMoney * 0.2f);
        long moneyMin   = 400000;
        long moneyMax   = 50000000;

        int whatday     = GetWhatDay(day);
        if (whatday == 1)
        {
            // The bonus lasts 90 to 179 days from the first day, because the int Random.Range
            // excludes 180.
            this.EndDay = day + Random.Range(90, 180);
            if (tempMoney < moneyMin)
                tempMoney = moneyMin;

            if (tempMoney > moneyMax)
                tempMoney = moneyMax;
            
            int minProject = 0;
            int maxProject = (int)ProjectType.ProjectType_count;
            // Before day 200 the type is fixed; later it is any value below ProjectType_count.
            if (day < 200)
                popularProtype = ProjectType.xiuxian;
            else
                popularProtype = (ProjectType)Random.Range(minProject, maxProject);

            PopBoxInfo info = new PopBoxInfo("");
            info.title = "";
            info.des   = string.Format(LgManager.GetLgById(242), LgManager.GetMoneyStr(tempMoney));
            info.btnTitle[0] = LgManager.GetLgById(245);
            info.btnTitle[1] = string.Format(LgManager.GetLgById(244), LgManager.GetMoneyStr(tempMoney));
            info.btnTitle[2] = LgManager.GetLgById(243);

            info.isReport      = true;
            info.isShowMoney   = true;
            info.onClickEvent  = BoxClick;
            Game.Instance.PopBox.Show(info);
        }
        else if (day < this.EndDay)
        {
            // Uses whatever popularProtype holds, including ProjectType_count after a decline or a
            // failed roll. The float Random.Range includes both ends.
            Game.GameDataManager.SetPopurGame(popularProtype);
            Game.GameDataManager.AddKeLiuLiangRate(Random.Range(1.9f, 2.8f));
        }
        else
        {
            // A live type gets a closing box and finishes on its click; otherwise the event
            // finishes here. Either way the popular game is reset just below.
            if (popularProtype != ProjectType.ProjectType_count)
            {
                PopBoxInfo info = new PopBoxInfo("");
                info.title = "";
                info.des = string.Format(LgManager.GetLgById(256), LgManager.GetGameTypeInfoLg(popularProtype));

                info.btnTitle[0] = LgManager.GetLgById(2);

                info.isReport = true;
                info.isShowMoney = false;
                info.onClickEvent = EndClick;
                Game.Instance.PopBox.Show(info);
                Debug.Log("ok 结束流行游戏加成～～～");
            }
            else
            {
                this.IsDone = true;
                Debug.Log("fail 结束流行游戏加成～～～");
            }
            Game.GameDataManager.SetPopurGame(ProjectType.ProjectType_count);
        }
        return true;
    }

    int EndClick(int type)
    {
        this.IsDone = true;
        return 0;
    }
    protected int BoxClick(int type)
    {
        if (type == 0)
        {
            // Button 0 plays an ad. ResultEvent runs only from the ad callback, and only on
            // success.
            PalyAdsInfo ads;
            ads = new PalyAdsInfo();
            ads.palyAdsCallBack = PlayAdsCallBack;
            AdsManager.Instance.PlayAds(ads);
            return 1;
        }
        else if (type == 1)
        {
            // Button 1 pays tempMoney. If DeductMoney fails, only an error is logged and no result
            // is rolled.
            if (Game.GameDataManager.DeductMoney(tempMoney))
            {
                ResultEvent(false);
            }
            else
            {
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(46), LogType.LogType_error) ;
            }
            return 1;
        }
        // Any other button declines, leaving the no-bonus value for the later phases.
        popularProtype = ProjectType.ProjectType_count;

        return 0;
    }

    protected int FalseBoxClick(int type)
    {
        return 0;
    }

    protected int TrueBoxClick(int type)
    {
        return 0;
    }

    void ResultEvent(bool isPlayAds)
    {
        TimeInfo timeInfo = Game.GameDataManager.GetTimeInfo();
        // Chance that the bonus falls through: 20% when paid, 10% after an ad. In the first year
        // it is -1, which a roll in 0..1 can never beat.
        float gailv = 0.2f;
        if (isPlayAds)
            gailv = 0.1f;

        if (timeInfo.year <= 1)
            gailv = -1;

        if (Random.Range(0.0f, 1.0f) < gailv)
        {
            popularProtype = ProjectType.ProjectType_count;
        }

        PopBoxInfo info = new PopBoxInfo("");
        info.title = "";
        if (popularProtype != ProjectType.ProjectType_count)
        {
            
            info.des   = string.Format(LgManager.GetLgById(246), LgManager.GetGameTypeInfoLg(popularProtype));
            info.onClickEvent = TrueBoxClick;
        }
        else
        {
            info.des = LgManager.GetLgById(247);
            info.onClickEvent = FalseBoxClick;
        }

        info.btnTitle[0] = LgManager.GetLgById(2);

        info.isReport = true;
        info.isShowMoney = false;
        Game.Instance.PopBox.Show(info);
    }

    void PlayAdsCallBack(PalyAdsInfo info)
    {
        // An ad that does not finish leaves the event without a result.
        if (info.asdState == AdsState.AdsState_playOk)
        {
            Game.GameDataManager.ChengJiuM.AddPalyAdsCount();
            ResultEvent(true);
        }
    }
}
