/*
 * Shows one project's details and runs the dialogs that edit it. Show stores the project and a
 * callback, UpdateInfo rebuilds every text field from that project, and BackClick hands the same
 * project back to the callback before hiding. Renaming goes through the shared input box, a
 * confirmation PopBox and a rewarded ad, with the pending name held in tempEditName between those
 * callbacks. Staff changes open the shared list UI in a mode stored in curPeoType and curFuncType.
 * The list and PopBox callbacks read those fields and curClickPeoPleInfo to decide what to add or
 * remove.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ProjectDetail : MonoBehaviour, IUIManager {
	[SerializeField] Text nameText;
	[SerializeField] Text leixingText;
	[SerializeField] Text jingduText;
	[SerializeField] Text timeText;
	[SerializeField] Text meisupeoText;
	[SerializeField] Text chengxupeoText;
	[SerializeField] Text totalMoneyText;
    
    [SerializeField] Text totalDownText;
	
	[SerializeField] Text totalScoreText;
    [SerializeField] Text scroreList;
    
	/// <summary>
	/// Set by Show(info, callBack). Every method below reads it, so Show(), which does not set it,
	/// only works after that overload has run once.
	/// </summary>
	Projectinfo curProjectInfo;
	ProjectDetailDelegate onCallBack;
    [SerializeField] GameObject addArtPeo;
    [SerializeField] GameObject addCodePeo;
    public void Init(){
        Hide();
    }
	public void Show(Projectinfo info, ProjectDetailDelegate callBack){
		curProjectInfo = info;
		onCallBack = callBack;
		UpdateInfo();

		transform.gameObject.SetActive(true);
		transform.SetAsLastSibling();
	}
    public void Show(){
        transform.gameObject.SetActive(true);
        transform.SetAsLastSibling();
    }

    /// <summary>
    /// Calls the callback with the current project before hiding, so the caller gets the project
    /// after any edits made here.
    /// </summary>
    public void BackClick(){
    	onCallBack(curProjectInfo);
		Hide();
    }

    /// <summary>
    /// The score list appears only when IsShangJia is true. It is a localized header followed by
    /// numbered entries. For example, two entries "a" and "b" give header, then "\n\n1.a", then
    /// "\n\n2.b".
    /// </summary>
    void UpdateScroreList(){
        bool bResult = curProjectInfo.IsShangJia(); 
        scroreList.gameObject.SetActive(bResult);
        if(!bResult){
            return;
        }
        List<string> clist = new List<string>();
        curProjectInfo.GetShowScoreList(clist);
        int num = clist.Count;
        if(num == 0){
            scroreList.text = string.Empty;
            return;
        }
        string strResu = LgManager.GetLgById(248);
        for (int i = 0; i < num; ++i) {
            strResu = string.Format("{0}\n\n{1}.{2}", strResu, i+1, clist[i]);
        }
        scroreList.text = strResu;
    }
    /// <summary>
    /// initstr is a two-slot template, filled with a localized label and its value for almost every
    /// line below.
    /// </summary>
    void UpdateInfo(){
    	Projectinfo info = curProjectInfo;
    	string initstr = LgManager.GetLgById(24);
    	string projecttitle =   string.Format(initstr,LgManager.GetLgById(95), LgManager.GetProjectName(info));
    	nameText.text = projecttitle;
        bool isShangJia = info.IsShangJia();
        // The add-staff controls are shown first and hidden again when IsShangJia is true, so each
        // refresh sets them from the current state.
        addArtPeo.SetActive(true);
        addCodePeo.SetActive(true);
        if(isShangJia){
            addArtPeo.SetActive(false);
            addCodePeo.SetActive(false);
        }
    	//类型
    	string projectType = string.Format(initstr,LgManager.GetLgById(96), info.GetProjectTypeStr());
		string artW = string.Format(initstr,LgManager.GetLgById(109), LgManager.GetCurAndMax2(info.ArtWeight, GlobaleData.WeightMax()));
    	string codew = string.Format(initstr,LgManager.GetLgById(110), LgManager.GetCurAndMax2(info.CodeWeight, GlobaleData.WeightMax()));
		string adsWidget = string.Format(initstr,LgManager.GetLgById(111), LgManager.GetCurAndMax2(info.AdsWidget, GlobaleData.WeightMax()));
		leixingText.text = string.Format("{0}\n{1}\n{2}\n{3}",projectType,artW,codew,adsWidget);
    	//进度
    	string projArtProgress = info.ArtProgressStr();
    	string projCodeProgress = info.CodeProgressStr();
    	// While IsShangJia is false, each progress value gets a second, bracketed form appended.
    	if(!info.IsShangJia()){
    		projArtProgress = string.Format("{0} ( {1} )",projArtProgress,info.ArtProgressStr2());
    		projCodeProgress = string.Format("{0} ( {1} )",projCodeProgress,info.CodeProgressStr2());
    	}
    	string artProgress = string.Format(initstr,LgManager.GetLgById(97), projArtProgress);
    	string codeProgress = string.Format(initstr,LgManager.GetLgById(98), projCodeProgress);
    	string stateStr = string.Format(initstr,LgManager.GetLgById(101), info.StateStr());
    	jingduText.text = string.Format("{0}\n{1}\n{2}",artProgress,codeProgress,stateStr);
    	//时间
    	TimeInfo liXiangTime = GlobaleData.GetTimeInfo(info.LiXiangTime);
        // Starts as a localized placeholder and is replaced by the formatted ShangJiaTime only
        // when IsShangJia is true.
        string shangjiaStr = LgManager.GetLgById(121);
        if(isShangJia){
            TimeInfo shangJiaInfo = GlobaleData.GetTimeInfo(info.ShangJiaTime);
            shangjiaStr = GlobaleData.GetTimeStr(shangJiaInfo);
        }
        string lixiangStr = string.Format(initstr,LgManager.GetLgById(112), GlobaleData.GetTimeStr(liXiangTime));
        string shangjiaStr2 = string.Format(initstr,LgManager.GetLgById(113), shangjiaStr);
        string kaifaTimeStr = string.Format(LgManager.GetLgById(56), info.KaiFaTime());
        string kaifaTimeStr2 = string.Format(initstr,LgManager.GetLgById(114), kaifaTimeStr);
        timeText.text = string.Format("{0}\n{1}\n{2}",lixiangStr,shangjiaStr2,kaifaTimeStr2);
    	//员工
    	int meisuMaxNeed = 0;
    	int chengxuMaxNeed = 0;
    	// GetPeoNum fills the two counts through ref; only those counts are displayed.
    	int cullent = curProjectInfo.GetPeoNum(ref meisuMaxNeed, ref chengxuMaxNeed);
    	string curCurStr = string.Format(initstr,LgManager.GetLgById(99), LgManager.GetPeoPleNumLg(meisuMaxNeed));
    	string curCurStr2 = string.Format(initstr,LgManager.GetLgById(100), LgManager.GetPeoPleNumLg(chengxuMaxNeed));
    	meisupeoText.text = curCurStr;
    	chengxupeoText.text = curCurStr2;
    	//总计
    	long totalMoney = info.GetGameTotalIncome();
    	string totalMoneySt = LgManager.GetMoneySt3(totalMoney);
    	totalMoneyText.text = string.Format(initstr, LgManager.GetLgById(116), totalMoneySt);

        string totalDownStr = string.Format(initstr, LgManager.GetLgById(255), curProjectInfo.DownNumStr());
        totalDownText.text = totalDownStr;

		totalScoreText.text = string.Format(initstr, LgManager.GetLgById(117), curProjectInfo.GetScoreStr());

        // Runs last so the score list shares the refresh with the other fields.
        UpdateScroreList();
    }

    public void Hide(){
        transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// Opens the shared input box with the current name as its default. Its callback is the
    /// two-argument overload below.
    /// </summary>
    public void EditNameClick(){
        InputInfo info = new InputInfo();
        info.titleStr = LgManager.GetLgById(118);
        info.desStr = LgManager.GetLgById(249);
        info.type = 1;
        info.defaultStr = curProjectInfo.GetName();
        info.onCallback = EditNameClick;
        Game.Instance.InputUI.Show(info);        
    }
    string tempEditName;
    /// <summary>
    /// On type 0 the typed name is only held in tempEditName, and a confirmation PopBox opens. The
    /// name is applied later, in PlayAdsCallBack. Returns 1 for type 0 and 0 otherwise.
    /// </summary>
    public int EditNameClick(int type, string newName){
        if(type == 0){
            tempEditName = newName;
            PopBoxInfo info = new PopBoxInfo(string.Empty);
            info.des = LgManager.GetLgById(120);
            info.btnTitle[0] = LgManager.GetLgById(2);
            info.btnTitle[1] = LgManager.GetLgById(3);
            info.isReport = false;
            info.isShowMoney = false;
            info.onClickEvent = EditNamePopBoxClick;
            Game.Instance.PopBox.Show(info);
            return 1;
        }
        return 0;
    } 
    int EditNamePopBoxClick(int type) {
        // Button 0 starts an ad and returns 1, so PopBox stays open while the ad plays. Any other
        // button returns 0 and the box closes.
        if (type == 0) {
            PalyAdsInfo info = new PalyAdsInfo();
            info.palyAdsCallBack = PlayAdsCallBack;
            AdsManager.Instance.PlayAds(info);
            return 1;
        }
        return 0;
    }
    /// <summary>
    /// Acts only when the ad reports AdsState_playOk. Any other state leaves the name unchanged and
    /// both dialogs open.
    /// </summary>
    void PlayAdsCallBack(PalyAdsInfo info){
        if(info.asdState == AdsState.AdsState_playOk){
            // The old name is read before Name is overwritten, so the report can show both names.
            string oldName = LgManager.GetProjectName(curProjectInfo.Name);
            string newName = LgManager.GetProjectName(tempEditName);
            string str = string.Format(LgManager.GetLgById(251), oldName, newName);
            Game.GameDataManager.AddReport(str);
            
            curProjectInfo.Name = tempEditName;
            // The dialogs are hidden here because the confirmation box was kept open by the 1
            // returned above.
            Game.Instance.PopBox.Hide();
            Game.Instance.InputUI.Hide();

            Game.GameDataManager.ChengJiuM.AddProjectNameCount();
            Game.GameDataManager.ChengJiuM.AddPalyAdsCount();
            
            UpdateInfo();
        }
    }
    public void ScoreListClick(){
    }
    public void DelProjectClick(){
    }
    public void MeiShuFuncClick(int type){
        YuanGongFunClick(PeopleType.meishu, type);
    }

    public void ChengXuFuncClick(int type){
        YuanGongFunClick(PeopleType.chengxu, type);
    }
    

    /// <summary>
    /// Shared state for the staff list: the category and mode of the open list, and the person last
    /// picked.
    /// </summary>
    PeopleType curPeoType;
    int curFuncType;
    PeopleInfo curClickPeoPleInfo;
    //公司:该项目的人 1.空缺位置的某类人 2.某类人  点击查看信息 type 0:查看项目成员 1:添加项目成员 2:移除项目成员
    void GetPeoList(PeopleType type,int funcType, List<CellDataInfo> peoList){
         // Modes 0 and 2 list people already in this project. Mode 1 lists people from
         // GetNullPeoPleListByType for the chosen type.
         if(funcType == 0){
            curProjectInfo.GetPeoByType(type,peoList);
        }else if(funcType == 1){
            Game.GameDataManager.GetNullPeoPleListByType(type, peoList); 
        }else if(funcType == 2){
            curProjectInfo.GetPeoByType(type,peoList);
        }
    }
    /// <summary>
    /// Stores the mode before opening the list, because the cell callbacks branch on curFuncType.
    /// It also clears any earlier selection.
    /// </summary>
    private void YuanGongFunClick(PeopleType type,int funcType){
        curPeoType = type;
        curFuncType = funcType;
        curClickPeoPleInfo = null;
        CommonListUIInfo info = new CommonListUIInfo();

        bool isMul = false;
        if(curFuncType == 0){
            isMul = false;
            info.title = string.Format(LgManager.GetLgById(142),LgManager.GetPeoTypeStr(type));
        }else if(curFuncType == 1) {
            // Only mode 1 allows multi-select, which routes the list through OnMulClickPeoCell.
            isMul = true;
            info.title = string.Format(LgManager.GetLgById(143), LgManager.GetPeoTypeStr(type));
        }else if(curFuncType == 2){
            isMul = false;
            info.title = string.Format(LgManager.GetLgById(144), LgManager.GetPeoTypeStr(type));
        }
        
        info.cellDataInfoList = new List<CellDataInfo>();
        GetPeoList(type,funcType,info.cellDataInfoList);
        info.onClickDelegate = OnClickPeoCell;
        info.onMulClickDelegate = OnMulClickPeoCell;
        info.isCanMulSel = isMul;
        // Closing the list calls UpdateInfo, so the detail counts reflect staff changes.
        info.backEvent = OnClosePeoListUI;

        info.titleList = new List<TitelType>();
        info.titleList.Add(TitelType.TitelType_name);
        info.titleList.Add(TitelType.TitelType_ability);
        info.titleList.Add(TitelType.TitelType_age);
        info.titleList.Add(TitelType.TitelType_wages);
        info.titleList.Add(TitelType.TitelType_xueli);
        info.titleList.Add(TitelType.TitelType_sex);
        info.titleList.Add(TitelType.TitelType_entrytime);
        info.titleList.Add(TitelType.TitelType_xiangmu);

        Game.Instance.CommonLIstUI.Show(info);
    }

    /// <summary>
    /// maxnum is the selection size passed by the list. If it is 0 or less, nothing happens. In
    /// mode 1 a PopBox number picker opens, ranging from 1 to maxnum.
    /// </summary>
    void OnMulClickPeoCell(int maxnum){
        int minnum = 1;
        if(maxnum <= 0){
            return;
        }
        if(curFuncType == 0){
            return;
        }else if(curFuncType == 1){
            PopBoxInfo box = new PopBoxInfo(string.Empty);
            box.minNum = minnum;
            box.maxNum = maxnum;
            box.des = AddMulNumDes(minnum,maxnum);
            box.btnTitle[0] = LgManager.GetLgById(2);
            box.btnTitle[1] = LgManager.GetLgById(3);
            box.IsShowNumBtn = true;
            box.isShowMoney = false;
            box.isReport = false;
            box.onClickEvent = AddMulSelBoxClick;
            box.onNumClickEvent = AddMulNumClick;
            Game.Instance.PopBox.Show(box);
        }else if(curFuncType == 2){
            
        }
    }
    string AddMulNumDes(int num, int maxnum){
        string projectNameStr = LgManager.GetProjectName(curProjectInfo);
        string res = string.Format(LgManager.GetLgById(290),num, projectNameStr,maxnum);
        return res;
    }

    /// <summary>
    /// Called by PopBox on each number change to rewrite the description with the new count. PopBox
    /// ignores the return value.
    /// </summary>
    int AddMulNumClick(int num){
        int maxnum = Game.Instance.PopBox.GetMaxNum();
        Game.Instance.PopBox.UpdateDes(AddMulNumDes(num,maxnum));        
        return 0;
    }

    /// <summary>
    /// On button 0, RemoveDataInfoByCount moves up to curNum entries out of the list into peoslist,
    /// and each one is added to the project. The logged count is curNum itself.
    /// </summary>
    int AddMulSelBoxClick(int type){
        if(type == 0){
            List<CellDataInfo> peoslist = new List<CellDataInfo>();
            int curNum = Game.Instance.PopBox.GetCurNum();
            Game.Instance.CommonLIstUI.RemoveDataInfoByCount(curNum, peoslist);
            for (int i = 0; i < peoslist.Count; ++i) {
                curProjectInfo.AddPeopleInfo((PeopleInfo)peoslist[i]);
            }
            string resultPromt = string.Format(LgManager.GetLgById(291), curNum);
            Game.Instance.LogTextUI.Show(resultPromt , LogType.LogType_good);
            Game.GameDataManager.AddReport(resultPromt);
            Game.Instance.CommonLIstUI.DirUpdate(false);
            curClickPeoPleInfo = null;
        }
        // Always returns 0, so PopBox closes after either button.
        return 0;
    }
    //点击单个人
    void OnClickPeoCell(CellDataInfo data) {
        // A cast null, or null data, aborts here, leaving curClickPeoPleInfo null.
        curClickPeoPleInfo = (PeopleInfo)data;
        if(curClickPeoPleInfo == null){
            return;
        }
        string projectName = LgManager.GetProjectName(curProjectInfo);
        // In mode 0, clicking a member asks for confirmation before removing them. In mode 1 the
        // person is added straight away, with no dialog.
        if(curFuncType == 0){
            PopBoxInfo box = new PopBoxInfo(string.Empty);
            box.des = string.Format(LgManager.GetLgById(91), curClickPeoPleInfo.PeoTypeStr(), curClickPeoPleInfo.GetName(), projectName);
            box.btnTitle[0] = LgManager.GetLgById(2);
            box.btnTitle[1] = LgManager.GetLgById(3);
            box.IsShowNumBtn = false;
            box.isShowMoney = false;
            box.isReport = false;
            box.onClickEvent =RemoveProjectBoxClick;
            Game.Instance.PopBox.Show(box);
            
        }else if (curFuncType == 1){
            AddProjectBoxClick(0);
        }else if(curFuncType == 2){
            
        }
    }
    

    void OnClosePeoListUI(){
        UpdateInfo();
    }
    /// <summary>
    /// On button 0 the removal is reported, the person leaves the project, and their cell leaves
    /// the open list. Always returns 0, so the box closes.
    /// </summary>
    int RemoveProjectBoxClick(int type) {
        if (type == 0) {
            Projectinfo projectInfo = curProjectInfo;
            string projectName = LgManager.GetProjectName(projectInfo);
            string resultProump = string.Format(LgManager.GetLgById(92), curClickPeoPleInfo.PeoTypeStr(),curClickPeoPleInfo.GetName(), projectName);
            Game.Instance.LogTextUI.Show(resultProump, LogType.LogType_good);
            Game.GameDataManager.AddReport(resultProump);
            curProjectInfo.RemovePeopleInfo(curClickPeoPleInfo);
            RemoveCommonListCell(curClickPeoPleInfo);
        }

        return 0;
    }
    /// <summary>
    /// Clears curClickPeoPleInfo, so a later confirmation needs a fresh pick.
    /// </summary>
    void RemoveCommonListCell(PeopleInfo info){
        Game.Instance.CommonLIstUI.RemoveDataInfo(info);
        Game.Instance.CommonLIstUI.DirUpdate(false);
        curClickPeoPleInfo = null;
    }
    int AddProjectBoxClick(int type) {
        if (type == 0) {
            Projectinfo info = curProjectInfo;
            // The person is removed from the project before the add call below, which runs after
            // the report is written.
            curProjectInfo.RemovePeopleInfo(curClickPeoPleInfo);

            string projectName = LgManager.GetProjectName(info);
            string resultPromt = string.Format(LgManager.GetLgById(146), curClickPeoPleInfo.PeoTypeStr(),curClickPeoPleInfo.GetName(), projectName);
            Game.Instance.LogTextUI.Show(resultPromt, LogType.LogType_good);
            Game.GameDataManager.AddReport(resultPromt);
            curProjectInfo.AddPeopleInfo(curClickPeoPleInfo);
            RemoveCommonListCell(curClickPeoPleInfo);
        }

        return 0;
    }
}
