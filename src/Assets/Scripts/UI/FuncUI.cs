/*
 * Drives the main in-game screen: a top bar with date, weekday, a pause indicator, studio name,
 * money, reputation and a sponsorship button, five bottom function buttons, and a scrolling list
 * of projects whose cells offer delete, detail, listing and boost actions. Init resolves the
 * non-serialized widgets by child name and must run before any other method. Most actions pause
 * Game.TurnBased and open a PopBox or another screen with a callback, which later refreshes the
 * list and resumes. Renaming, the boost and sponsorship each play an ad and only take effect when
 * it reports AdsState_playOk, so tempEditName, curProjectInfo and tempMoney carry the chosen value
 * from the dialog to the ad callback.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FuncUI : MonoBehaviour, IUIManager
{
    /// <summary>
    /// Counter that UpdateTime steps through 1, 2, 3, 0 while paused to pick successive pause
    /// strings from GetPauseStr.
    /// </summary>
    int pauseIndex;
    Transform topNode;
    Transform downNode;
    Transform uiNode;
    Text timeText;
    Text weekText;
    Text pauseText;


    /// <summary>
    /// The serialized fields are wired in the inspector; Init does not look them up.
    /// </summary>
    [SerializeField]
    Text projectNumText;
    [SerializeField]
    Text zhaoPinNumText;
    [SerializeField]
    Text hotText;
    [SerializeField]
    GameObject workNode;
    [SerializeField]
    GameObject xiuxiNode;

    Text hotelNameText;
    Text totalMoneyText;
    Text hotelShengWangText;

    Button runBtn;
    Text runtext;

    /// <summary>
    /// Must match both the number of fun0..funN children under the down node and the types 0..4
    /// handled by ClickFunc.
    /// </summary>
    const int funSize = 5;
    Button[] funcBtn;

    Button zhanzhuBtn;

    Text sudutext;


    /// <summary>
    /// 刷新酒店信息
    /// </summary>
    public void UpdateMoney()
    {
        // Text id 24 is used throughout as a two-slot format: the label goes in the first slot and
        // the value in the second.
        string fst = LgManager.GetLgById(24);
        string moneyStr = string.Format(fst,
          LgManager.GetLgById(17),
          LgManager.GetMoneySt3(Game.GameDataManager.HotelMoney));

        totalMoneyText.text = moneyStr;
    }

    public void UpdateShengWang()
    {
        string fst = LgManager.GetLgById(24);
        hotelShengWangText.text = string.Format(fst,
            LgManager.GetLgById(18),
            Game.GameDataManager.HotelShengWang);
    }

    /// <summary>
    /// hotText is cleared first, so it stays empty whenever GetPopurGame returns ProjectType_count
    /// instead of a real type.
    /// </summary>
    public void UpdateHotelInfo()
    {
        hotelNameText.text = Game.GameDataManager.GetHotelName2();
        UpdateMoney();
        UpdateShengWang();
        UpdateZhaoPinNum();
        hotText.text = string.Empty;
        var type = Game.GameDataManager.GetPopurGame();//热门游戏
        if (type != ProjectType.ProjectType_count)
        {
            hotText.text = string.Format("{0}:{1}", LgManager.GetLgById(287), LgManager.GetGameTypeInfoLg(type));

        }


    }

    /// <summary>
    /// Child names are fixed strings; if one is renamed, Find returns null and the following
    /// GetComponent call throws.
    /// </summary>
    public void Init()
    {
        topNode = transform.Find("top");
        downNode = transform.Find("down");
        uiNode = transform.Find("ui");
        timeText = topNode.Find("time").GetComponent<Text>();
        weekText = topNode.Find("week").GetComponent<Text>();
        pauseText = topNode.Find("pause").GetComponent<Text>();

        hotelNameText = topNode.Find("hotel").GetComponent<Text>();
        Button editName = hotelNameText.transform.Find("editname").GetComponent<Button>();


        totalMoneyText = topNode.Find("totalMoney").GetComponent<Text>();

        hotelShengWangText = topNode.Find("shengwang").GetComponent<Text>();

        // Kept in uirect so Show can reset the scroll position.
        uirect = uiNode.GetComponent<ScrollRect>();
        Transform content = uirect.content;


        runBtn = content.Find("run").GetComponent<Button>();

        runtext = runBtn.transform.Find("Text").GetComponent<Text>();


        sudutext = content.Find("sudu").Find("Text").GetComponent<Text>();


        // Button i comes from child "fun{i}", so its index matches the type ClickFunc receives,
        // for example fun2 maps to type 2.
        funcBtn = new Button[funSize];
        for (int i = 0; i < funSize; ++i)
        {
            Button btn = downNode.Find(string.Format("fun{0}", i)).GetComponent<Button>();
            funcBtn[i] = btn;

        }

        zhanzhuBtn = topNode.Find("zhanzhu").GetComponent<Button>();


        scroViewList = transform.Find("Scroll View").GetComponent<ScroViewList>();
        scroViewList.InitInfo();
        // Registers OnUpdateCellInfo as the callback that fills each list cell.
        scroViewList.SpaceRow = 20;
        scroViewList.onUpdateDelegate = OnUpdateCellInfo;

    }

    /// <summary>
    /// True once the sponsorship has been taken this month; set after a successful ad and cleared
    /// by UpdateTime on day 1.
    /// </summary>
    bool isUseZhanZhu;
    public void SetIsUseZhanZhu(bool b)
    {
        isUseZhanZhu = b;
    }
    /// <summary>
    /// The button is shown only on the day equal to GlobaleData.MonthNum, and only until the
    /// sponsorship has been used.
    /// </summary>
    public void UpdateZhanZhuState()
    {
        if (Game.GameDataManager.GetTimeInfo().day == GlobaleData.MonthNum && !isUseZhanZhu)
        {
            zhanzhuBtn.gameObject.SetActive(true);
        }
        else
        {
            zhanzhuBtn.gameObject.SetActive(false);
        }
    }

    public void UpdateZhaoPinNum()
    {
        zhaoPinNumText.text = Game.GameDataManager.ZhaoPinManager.GetZhaoPinInfoString();
    }

    /// <summary>
    /// The limit depends on the current in-game year, so the same project count can be allowed one
    /// year and blocked in another.
    /// </summary>
    void GetCurAndMaxProjectNum(ref int cur,ref  int max)
    {
        cur = Game.GameDataManager.GetProjectCount();
        int year = Game.GameDataManager.GetTimeInfo().year;
        max = GlobaleData.MaxProjectCount(year);
    }


    public void UpdateProjectNum()
    {

        int curpnum = 0;
        int maxpnum = 0;
        GetCurAndMaxProjectNum(ref curpnum,ref maxpnum);
        projectNumText.text = LgManager.GetCurAndMax2(curpnum, maxpnum);
    }





    /// <summary>
    /// Cycles the speed in steps of 0.25 and wraps back to 1: 1 → 1.25 → 1.5 → 1.75, which exceeds
    /// 1.51, so it resets to 1. The limit sits just above 1.5 so that 1.5 is still accepted.
    /// </summary>
    public void SuDuClick()
    {
        float sudu = Game.TurnBased.Speed;
        float maxsudu = 1.51f;

        sudu += 0.25f;

        if (maxsudu < sudu)
        {
            sudu = 1f;
        }

        Game.TurnBased.Speed = sudu;
        UpdateSuDuText();

    }

    void UpdateSuDuText()
    {
        float sudu = Game.TurnBased.Speed;
        sudutext.text = string.Format( LgManager.GetLgById(19), sudu);
    }


    #region 编辑酒店名
    /// <summary>
    /// First step of the rename flow: the InputUI callback (the overload below) opens a confirm
    /// box, confirming plays an ad, and only PlayAdsCallBack actually renames.
    /// </summary>
    public void EditNameClick()
    {
        Game.TurnBased.IsPause = true;
        Game.Instance.UpdateInitPauseState();

        string hotelName = Game.GameDataManager.HotelName;

        InputInfo inputInfo;
        inputInfo = new InputInfo();
        inputInfo.titleStr = string.Empty;
        inputInfo.desStr = string.Empty;
        inputInfo.type = (int)InputInfoType.InputInfoType_editHotelName;
        inputInfo.defaultStr = hotelName;

        inputInfo.onCallback = EditNameClick;

        Game.Instance.InputUI.Show(inputInfo);
    }

    /// <summary>
    /// Returning 1 tells InputUI not to hide or resume, so the input stays open behind the confirm
    /// box; returning 0 lets InputUI close itself. The new name waits in tempEditName until the ad
    /// finishes.
    /// </summary>
    public int EditNameClick(int type,string newName)
    {

        if (type == (int)InputInfoBox_Type.InputInfoBox_type_ok)
        {
           
            tempEditName = newName;
            PopBoxInfo info = new PopBoxInfo(string.Empty);
            info.des = LgManager.GetLgById(120);
            info.btnTitle[0] = LgManager.GetLgById(2);
            info.btnTitle[1] = LgManager.GetLgById(3);
            info.btnTitle[2] = string.Empty;
            info.isReport = false;
            info.isShowMoney = false;

            info.onClickEvent = EditNamePopBoxClick;
            Game.Instance.PopBox.Show(info);


            return 1;
        }

        return 0;
    }
    string tempEditName;


    /// <summary>
    /// OK only starts the ad; the name is applied later in PlayAdsCallBack, and any other button
    /// returns 0 without changes.
    /// </summary>
    int EditNamePopBoxClick(int type)
    {
        if (type ==(int)InputInfoBox_Type.InputInfoBox_type_ok)
        {

            PalyAdsInfo info;
            info = new PalyAdsInfo();
            info.palyAdsCallBack += PlayAdsCallBack;
            AdsManager.Instance.PlayAds(info);


            return 1;
            
        }

        return 0;
    }

    /// <summary>
    /// On a completed ad it renames, then hides both the confirm box and the input box, which were
    /// left open, and updates the counters and top bar. Any other ad state changes nothing and
    /// leaves both boxes open.
    /// </summary>
    private void PlayAdsCallBack(PalyAdsInfo info)
    {
        UnityEngine.Debug.Log("PlayAdsCallBack 1");
        if (info.asdState == AdsState.AdsState_playOk)
        {
            UnityEngine.Debug.Log("PlayAdsCallBack 2");
            Game.GameDataManager.EditHotelName(tempEditName);

            Game.Instance.PopBox.Hide();
            Game.Instance.InputUI.Hide();

            Game.GameDataManager.ChengJiuM.AddStudioNameCount();
            Game.GameDataManager.ChengJiuM.AddPalyAdsCount();
            UpdateHotelInfo();
            UnityEngine.Debug.Log("PlayAdsCallBack 3");
        }
        UnityEngine.Debug.Log("PlayAdsCallBack 4");
    }
    #endregion


    ScroViewList scroViewList;
    ScrollRect uirect;



    /// <summary>
    /// Fills one list cell. Every entry is cast to Projectinfo, so the list must hold only
    /// projects. Listed projects show total income, today's income and today's downloads; others
    /// show art and code progress with staff counts plus the state line.
    /// </summary>
    void OnUpdateCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
    {

        Projectinfo info = (Projectinfo)dataInfo;

        Text indexText = cell.transform.Find("text1").GetComponent<Text>();

        string format = LgManager.GetLgById(24);
        string nameStr = string.Format(format, LgManager.GetLgById(95), LgManager.GetProjectName(info));
        string jinduStr = string.Format(format, LgManager.GetLgById(101),  info.StateStr());


        string cellStr = string.Empty;
        if (info.IsShangJia())
        {
            string totalStr = string.Format(format, LgManager.GetLgById(254), LgManager.GetMoneyStr(info.GetGameTotalIncome()));
            string todayStr = string.Format(format, LgManager.GetLgById(252), info.TodayIncomeStr());
            string todayXiaLiangStr = string.Format(format, LgManager.GetLgById(253), info.TodayDownStr());

            cellStr = string.Format("{0}\n{1}\n{2}\n{3}", nameStr, totalStr, todayStr, todayXiaLiangStr);
        }
        else
        {
            string artProgressStr = string.Format(format, LgManager.GetLgById(97), info.ArtProgressStr());
            string codeProgressStr = string.Format(format, LgManager.GetLgById(98), info.CodeProgressStr());


            int artnum = 0;
            int codenum = 0;
            info.GetPeoNum(ref artnum, ref codenum);


            // A count is drawn red only when that part is unfinished and nobody is assigned, for
            // example art at 40% with artnum 0; finished parts are never red.
            bool isshowArtRed = false;
            if (!info.ArtIsFinish() && artnum == 0)
            {
                isshowArtRed = true;
            }
            artProgressStr = string.Format("{0}  ( {1} )", artProgressStr, LgManager.GetPeoPleNumLgIsRed(artnum, isshowArtRed));
            bool isshowCodeRed = false;
            if (!info.CodeIsFinish() && codenum == 0)
            {
                isshowCodeRed = true;
            }
            codeProgressStr = string.Format("{0}  ( {1} )", codeProgressStr, LgManager.GetPeoPleNumLgIsRed(codenum, isshowCodeRed));

            cellStr = string.Format("{0}\n{1}\n{2}\n{3}", nameStr, artProgressStr, codeProgressStr, jinduStr);
        }


        indexText.text = cellStr;

        Button delBtn = cell.transform.Find("del").GetComponent<Button>();
        // The callback can run again for the same cell; removing before adding keeps a single
        // listener, so a click does not fire the handler several times.
        delBtn.onClick.RemoveListener(DelProjectInfo);
        delBtn.onClick.AddListener(DelProjectInfo);

        Button detailBtn = cell.transform.Find("Panel").Find("btn1").GetComponent<Button>();
        detailBtn.onClick.RemoveListener(DetailProjectInfo);
        detailBtn.onClick.AddListener(DetailProjectInfo);

        Button shangjiaBtn = cell.transform.Find("Panel").Find("btn2").GetComponent<Button>();
        shangjiaBtn.onClick.RemoveListener(ShangjiaProjectInfo);
        shangjiaBtn.onClick.AddListener(ShangjiaProjectInfo);

        Button xiaolvBtn = cell.transform.Find("Panel").Find("btn3").GetComponent<Button>();
        xiaolvBtn.onClick.RemoveListener(AddXiaolvInfo);
        xiaolvBtn.onClick.AddListener(AddXiaolvInfo);


        // The boost marker shows only for an unlisted project whose boost is active.
        bool needAddxiaolv = info.IsAddXiaoLv;

        GameObject jiasuNode = cell.transform.Find("jiasu").gameObject;
        jiasuNode.SetActive(false);
        if (needAddxiaolv && !info.IsShangJia())
        {
            jiasuNode.SetActive(true);
        }


        bool isFinish = info.IsFinish();

        // The listing button appears only for a finished project that is not yet listed.
        if (isFinish && !info.IsShangJia())
        {
            shangjiaBtn.gameObject.SetActive(true);
        }
        else
        {
            shangjiaBtn.gameObject.SetActive(false);
        }

        // The boost button is offered only while the project is unfinished and has no boost yet.
        if (!needAddxiaolv && !isFinish)
        {
            xiaolvBtn.gameObject.SetActive(true);
        }
        else
        {
            xiaolvBtn.gameObject.SetActive(false);
        }



    }


    /// <summary>
    /// Cell listeners take no arguments, so the clicked cell is found through the EventSystem's
    /// selected object. Buttons under "Panel" have the cell as grandparent, while "del" sits
    /// directly under the cell, which is why the parent is tried next. Type 0 deletes, 1 opens the
    /// detail view, 2 lists the project and 3 applies the boost.
    /// </summary>
    void OnCellEvent(int type)
    {
        GameObject btn = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
        ScroViewCell cell = btn.transform.parent.parent.GetComponent<ScroViewCell>();
        if (!cell)
        {
            cell = btn.transform.parent.GetComponent<ScroViewCell>();
        }

        Projectinfo projinfo = (Projectinfo)cell.CellData;
        // curProjectInfo is set before the null check, so it becomes null when the cell holds no
        // data.
        curProjectInfo = projinfo;
        if (projinfo == null)
        {
            return;
        }
        Game.TurnBased.IsPause = true;




        if (type == 0)
        {
            PopBoxInfo popInfo = new PopBoxInfo(string.Empty);
            popInfo.des = string.Format(LgManager.GetLgById(107), LgManager.GetProjectName(curProjectInfo));
            popInfo.btnTitle[0] = LgManager.GetLgById(2);
            popInfo.btnTitle[1] = LgManager.GetLgById(3);
            popInfo.isShowMoney = false;
            popInfo.isReport = false;
            popInfo.onClickEvent = DelProjectInfoBoxClick;
            Game.Instance.PopBox.Show(popInfo);

        }
        else if (type == 1)
        {

            Game.Instance.ProjectDetail.Show(curProjectInfo, ProjectDetailBackCallBack);

        }
        else if (type == 2)
        {

            PopBoxInfo info = new PopBoxInfo(string.Empty);
            info.title = LgManager.GetLgById(153);

            info.des = string.Format(LgManager.GetLgById(154), LgManager.GetProjectName(curProjectInfo));
            info.btnTitle[0] = LgManager.GetLgById(2);
            info.btnTitle[1] = LgManager.GetLgById(3);
            info.isShowMoney = false;
            info.isReport = false;
            info.onClickEvent = ShangJiaProjectInfoBoxClick;

            Game.Instance.PopBox.Show(info);


        }
        else if (type == 3)
        {
            // Gets a day count from GlobaleData.AddXiaoLv and shows it in the confirmation text.
            int day = GlobaleData.AddXiaoLv();
            PopBoxInfo info = new PopBoxInfo(string.Empty);
            info.des = string.Format(LgManager.GetLgById(292), LgManager.GetProjectName(curProjectInfo), day);
            info.btnTitle[0] = LgManager.GetLgById(2);
            info.btnTitle[1] = LgManager.GetLgById(3);
            info.isShowMoney = false;
            info.isReport = false;
            info.onClickEvent = AddXiaoLvBoxClick;
            Game.Instance.PopBox.Show(info);
        }
    }

    /// <summary>
    /// OK starts the ad; the boost is applied only in AddXiaoLvPlayAdsCallBack.
    /// </summary>
    int AddXiaoLvBoxClick(int type)
    {
        if (type == (int)InputInfoBox_Type.InputInfoBox_type_ok)
        {

            PalyAdsInfo info;
            info = new PalyAdsInfo();
            info.palyAdsCallBack += AddXiaoLvPlayAdsCallBack;
            AdsManager.Instance.PlayAds(info);



            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Reads curProjectInfo, which OnCellEvent set when the boost button was clicked.
    /// </summary>
    private void AddXiaoLvPlayAdsCallBack(PalyAdsInfo info)
    {

        if (info.asdState == AdsState.AdsState_playOk)
        {
            curProjectInfo.IsAddXiaoLv = true;

            Game.Instance.PopBox.Hide();
            Game.Instance.InputUI.Hide();

            Game.GameDataManager.ChengJiuM.AddPalyAdsCount();
            UpdateProjectInfoList();
        }
    }

    /// <summary>
    /// Called when the detail view closes; it clears the selection, refreshes the list and resumes.
    /// </summary>
    private void ProjectDetailBackCallBack(Projectinfo info)
    {
        curProjectInfo = null;
        UpdateProjectInfoList();
        Game.Instance.ResumePause();
    }

    void DelProjectInfo()
    {

        OnCellEvent(0);
    }

    void DetailProjectInfo()
    {

        OnCellEvent(1);


    }

    void ShangjiaProjectInfo()
    {
        OnCellEvent(2);
    }

    void AddXiaolvInfo()
    {
        OnCellEvent(3);
    }

    /// <summary>
    /// OK logs and reports the deletion before removing the project, since the message needs its
    /// name, then clears the selection and refreshes. Both branches resume the game and return 0.
    /// </summary>
    int DelProjectInfoBoxClick(int type)
    {
        if (type == (int)InputInfoBox_Type.InputInfoBox_type_ok)
        {

            string desInfo = string.Format(LgManager.GetLgById(108), LgManager.GetProjectName(curProjectInfo));
            Game.Instance.LogTextUI.Show(desInfo, LogType.LogType_good);
            Game.GameDataManager.AddReport(desInfo);

            Game.GameDataManager.RemoveProjectInfo(curProjectInfo);
            curProjectInfo = null;
            UpdateProjectInfoList();
            Game.Instance.ResumePause();
            return 0;
        }
        else
        {
            Game.Instance.ResumePause();
        }
        return 0;
    }


    /// <summary>
    /// Same pattern as deletion, but lists the project through GameShangJia instead of removing it.
    /// </summary>
    int ShangJiaProjectInfoBoxClick(int type)
    {
        if (type == (int)InputInfoBox_Type.InputInfoBox_type_ok)
        {
            string desInfo = string.Format(LgManager.GetLgById(155), LgManager.GetProjectName(curProjectInfo));
            Game.Instance.LogTextUI.Show(desInfo, LogType.LogType_good);
            Game.GameDataManager.AddReport(desInfo);

            curProjectInfo.GameShangJia();
            curProjectInfo = null;
            UpdateProjectInfoList();
            Game.Instance.ResumePause();

        }
        else
        {
            Game.Instance.ResumePause();
        }
        return 0;
    }

      /// <summary>
      /// Project the open dialog acts on; set by OnCellEvent and read by the box and ad callbacks.
      /// </summary>
      Projectinfo curProjectInfo;

    /// <summary>
    /// Sorts by ProjectNum in descending order, so numbers 3, 1, 2 display as 3, 2, 1, then
    /// refreshes the count text.
    /// </summary>
    public void UpdateProjectInfoList()
    {

        List<CellDataInfo> alllist;
        Game.GameDataManager.GetProjectInfoList(out alllist);
        alllist.Sort((CellDataInfo x, CellDataInfo y) =>
        {

            
            Projectinfo px = (Projectinfo)x;
            Projectinfo py = (Projectinfo)y;


            return py.ProjectNum.CompareTo(px.ProjectNum);
        });


        scroViewList.UpdateShow(alllist, false);

        UpdateProjectNum();
    }

    int showIndex;
    /// <summary>
    /// Opening the screen selects function button 0 and refreshes the list, recruiting count and
    /// speed label; normalizedPosition (0,0) puts the scroll view at its bottom-left end.
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);
        UpdateFunState(0);
        UpdateProjectInfoList();
        UpdateZhaoPinNum();
        UpdateSuDuText();

        uirect.normalizedPosition = new Vector2(0,0);//重置    UI的滚动条


    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }


    /// <summary>
    /// Text id 5 receives year, month, day and total days in that order.
    /// </summary>
    public void UpdateTime()
    {



        TimeInfo time = Game.GameDataManager.GetTimeInfo();
        timeText.text = string.Format(LgManager.GetLgById(5), time.year, time.month, time.day, time.totalDay);



        weekText.text = LgManager.GetWeekName(time.weekDay);


        if (Game.TurnBased.IsPause == true)
        {

            pauseText.gameObject.SetActive(true);
            pauseIndex++;

            pauseIndex = pauseIndex % 4;

            pauseText.text = LgManager.GetPauseStr(pauseIndex);
        }
        else
        {

            pauseText.gameObject.SetActive(false);
        }

        //一个月才更新

        if (time.day == 1)
        {
            SetIsUseZhanZhu(false);
        }

        UpdateZhanZhuState();
        UpdateHotelInfo();


        UpdateRunState(Game.TurnBased.IsPause);


        // Days 6 and 7 follow the Saturday and Sunday work settings, other days show work, and a
        // holiday from GetIsXiuJia overrides all of them to rest.
        bool isxiujia = Game.GameDataManager.GetIsXiuJia();
        if (time.weekDay == 6)
        {
            bool isWork = Game.GameDataManager.GetIsSaturday();
            workNode.SetActive(isWork);
            xiuxiNode.SetActive(!isWork);

        }
        else if (time.weekDay == 7)
        {
            bool isWork  = Game.GameDataManager.GetIsSunday();
            workNode.SetActive(isWork);
            xiuxiNode.SetActive(!isWork);
        }
        else
        {
            workNode.SetActive(true);
            xiuxiNode.SetActive(false);
        }

        if(isxiujia)
        {
            workNode.SetActive(false);
            xiuxiNode.SetActive(true);
        }
    }

    /// <summary>
    /// Label id 26 is shown while paused and id 25 while running.
    /// </summary>
    public void UpdateRunState(bool isPause)
    {
        if (isPause)
        {
            runtext.text = LgManager.GetLgById(26);
        }
        else
        {

            runtext.text = LgManager.GetLgById(25);
        }
    }
    /// <summary>
    /// Toggles the pause, then resets the bottom highlight to function 0.
    /// </summary>
    public void RunClick()
    {
        Game.TurnBased.IsPause = !Game.TurnBased.IsPause;
        Game.Instance.UpdateInitPauseState();
        UpdateRunState(Game.TurnBased.IsPause);
        UpdateFunState(0);
    }


    public void ZhaoPingClick()
    {
        Game.TurnBased.IsPause = true;
        Game.Instance.ZhaoPingUI.Show();
    }




    /// <summary>
    /// Callback from NewProjectUI: refreshes the list and resumes; it returns 0.
    /// </summary>
    int NewProjectEvent(Projectinfo info)
    {
        Debug.Log("new game");

        

        UpdateProjectInfoList();

        Game.Instance.ResumePause();
        return 0;
    }

    public void NewProjectClick()
    {
        int curpnum = 0;
        int maxpnum = 0;
        GetCurAndMaxProjectNum(ref curpnum, ref maxpnum);

        // At the limit (for example cur 3, max 3) an error is shown and the game is not paused.
        if(maxpnum <= curpnum)
        {
            Game.Instance.LogTextUI.Show(LgManager.GetLgById(289), LogType.LogType_error);
            return;
        }


        Game.TurnBased.IsPause = true;
        Game.Instance.NewProjectUI.Show(NewProjectEvent);
    }

    public void ReportClick()
    {


        Game.TurnBased.IsPause = true;
        Game.Instance.ReportUI.Show();
    }

    public void OtherClick()
    {
        Game.TurnBased.IsPause = true;
        Game.Instance.OtherUI.Show();
    }

    int tempMoney;
    /// <summary>
    /// Offer = money × a random rate between 1/20 and 1/15, clamped to [80000, 600000]. For
    /// example, 3,000,000 × 0.06 gives 180,000 (kept), 1,000,000 × 0.05 gives 50,000 (raised to
    /// 80,000), and 12,000,000 × 0.066 gives 792,000 (capped to 600,000). The amount waits in
    /// tempMoney until the ad callback.
    /// </summary>
    public void ZhanZhuClick()
    {
        int zuidijinbi = 80000;
        int zuigaojinbi = 600000;

        int lowpr = 20;
        int highpr = 15;

        long moneytt = Game.GameDataManager.HotelMoney;
        float low = 1f / lowpr;
        float high = 1f / highpr;

        float tempper = UnityEngine.Random.Range(low, high);
        tempMoney = (int)(moneytt * tempper);
        tempMoney = Mathf.Max(zuidijinbi, tempMoney);
        tempMoney = Mathf.Min(tempMoney, zuigaojinbi);

        // needtime is only passed into the message text.
        int needtime = 60;

        Game.TurnBased.IsPause = true;
        PopBoxInfo popInfo = new PopBoxInfo(string.Empty);
        popInfo.title = LgManager.GetLgById(266);
        popInfo.des = string.Format(LgManager.GetLgById(265), lowpr, highpr, LgManager.GetMoneyStr(zuidijinbi), LgManager.GetMoneyStr(zuigaojinbi), needtime);
        popInfo.btnTitle[0] = LgManager.GetLgById(2);
        popInfo.btnTitle[1] = LgManager.GetLgById(3);
        popInfo.isShowMoney = true;
        popInfo.onClickEvent = Zhanzhubox;
        Game.Instance.PopBox.Show(popInfo);

    }

    /// <summary>
    /// OK starts the ad; the money is only granted in ZhanzhuPlayAdsCallBack.
    /// </summary>
    int Zhanzhubox(int type)
    {
        if (type == (int)InputInfoBox_Type.InputInfoBox_type_ok)
        {

            PalyAdsInfo info;
            info = new PalyAdsInfo();
            info.palyAdsCallBack += ZhanzhuPlayAdsCallBack;
            AdsManager.Instance.PlayAds(info);

            return 1;
        }

        return 0;
    }
    /// <summary>
    /// Marks this month's sponsorship as used and hides the button before granting anything.
    /// </summary>
    private void ZhanzhuPlayAdsCallBack(PalyAdsInfo info)
    {
        if (info.asdState == AdsState.AdsState_playOk)
        {

            SetIsUseZhanZhu(true);
            UpdateZhanZhuState();


            int shengwang = 0;
            // The integer Random.Range excludes 100, so 59 of the 100 values (0–58) add one
            // reputation, a 59% chance; the report shows 0 or 1.
            if (Random.Range(0, 100) <= 58)
            {
                shengwang = 1;
                Game.GameDataManager.AddShengWang(shengwang);
            }
            Game.GameDataManager.AddMoney(tempMoney);


            Game.Instance.PopBox.Hide();
            Game.Instance.InputUI.Hide();


            Game.GameDataManager.ChengJiuM.AddPalyAdsCount();

            UpdateHotelInfo();

            string str = string.Format(LgManager.GetLgById(267), LgManager.GetMoneyStr(tempMoney), shengwang);

            Game.GameDataManager.AddReport(str);

            Game.Instance.LogTextUI.Show(str, LogType.LogType_good);
        }
    }


  

    /// <summary>
    /// Highlights only the button at index; an index outside 0..4 deselects all of them.
    /// </summary>
    void UpdateFunState(int index)
    {
        showIndex = index;

        for (int i = 0; i < funSize; ++i)
        {
            Button btn = funcBtn[i];
            if (showIndex == i)
            {
                GlobaleData.SetBtnSelState(btn, true);
            }
            else
            {
                GlobaleData.SetBtnSelState(btn, false);
            }
        }
    }

    /// <summary>
    /// Always pauses; types 0–4 switch to their screen state, and any other type only updates the
    /// highlight.
    /// </summary>
    public void ClickFunc(int type)
    {
        UpdateFunState(type);
        Game.TurnBased.IsPause = true;
        if (type == 0)
        {
            Game.Instance.SetGameState(GameState.GameState_funcUI);
        }
        else if (type == 1)
        {
            Game.Instance.SetGameState(GameState.GameState_yuanGongUI);
        }
        else if (type == 2)
        {
            Game.Instance.SetGameState(GameState.GameState_gaikuangUI);
        }
        else if (type == 3)
        {
            Game.Instance.SetGameState(GameState.GameState_chengJiuUI);
        }
        else if (type == 4)
        {
            Game.Instance.SetGameState(GameState.GameState_settUI);
        }
    }



}
