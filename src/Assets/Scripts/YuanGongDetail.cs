/*
 * Detail panel for one person that lists their data and offers a raise, firing, or removal from
 * their project. Show(info, callback) stores the person and the owner's callback. BtnClick records
 * the action in curFunType and FuncBox opens the matching popup. Each popup callback applies its
 * change, writes a report and calls the owner's callback with curFunType, so the owner can refresh
 * its own view.
 */
using UnityEngine;
using UnityEngine.UI;

public class YuanGongDetail : MonoBehaviour, IUIManager
{
    /// <summary>
    /// The person being shown; KaiChuBoxClick sets it to null after a paid firing.
    /// </summary>
    private PeopleInfo curPeoPleInfo;
    private int curFunType;

    private YuanGongDetailDelegate onFunClickEvent;

    private Text destext1;
    private Text destext2;
    private Text moneyText;

    [SerializeField]
    private Button removeBtn;
    /// <summary>
    /// The panel is activated, then hidden, before the text fields under "plane" are found.
    /// </summary>
    public void Init()
    {
        gameObject.SetActive(true);
        Hide();
        var plane = transform.Find("plane");
        destext1 = plane.Find("des1").GetComponent<Text>();
        destext2 = plane.Find("des2").GetComponent<Text>();
        moneyText = plane.Find("money").GetComponent<Text>();

    }

    /// <summary>
    /// Resets curFunType to 0, then fills the texts before showing, so the panel never appears with
    /// the previous person's data.
    /// </summary>
    public void Show(PeopleInfo peoInfo, YuanGongDetailDelegate eventCallBack)
    {
        curFunType = 0;
        curPeoPleInfo = peoInfo;
        onFunClickEvent = eventCallBack;

        UpdateInfo();

        Show();
    }


    /// <summary>
    /// The remove button is shown only when the person's ProjectNum resolves to a project, since
    /// removal needs one.
    /// </summary>
    private void UpdateInfo()
    {
        PeopleInfo info = curPeoPleInfo;
        Projectinfo projectInfo = Game.GameDataManager.GetProjectInfoByNum(info.ProjectNum);

        string desStr = LgManager.GetLgById(24);

        var name = string.Format(desStr, LgManager.GetLgById(57), (info.GetName()));
        var gongling = string.Format(desStr, LgManager.GetLgById(75), (info.GetEntryYearStr()));

        var nengli = string.Format(desStr, LgManager.GetLgById(59), (int)info.Ability);
        var xinchou = string.Format(desStr, LgManager.GetLgById(74), (info.GetWagesStr()));

        var xueli = string.Format(desStr, LgManager.GetLgById(60), (info.XueLiStr()));

        string tempProjectName = LgManager.GetProjectName(projectInfo);

        var corename = string.Format(desStr, LgManager.GetLgById(76), (tempProjectName));

        var shengri = string.Format(desStr, LgManager.GetLgById(190), (info.GetBirthStr()));

        var age = string.Format(desStr, LgManager.GetLgById(61), (info.Age));
        var sex = string.Format(desStr, LgManager.GetLgById(62), (info.SexStr()));

        var zhiwei = string.Format(desStr, LgManager.GetLgById(94), (info.PeoTypeStr()));

        destext1.text = string.Format("{0}\n{1}\n{2}\n{3}\n{4}\n{5}", name, gongling, nengli, xinchou, xueli, corename);
        destext2.text = string.Format("{0}\n{1}\n{2}\n{3}", shengri, age, sex, zhiwei);

        moneyText.text = Game.GameDataManager.GetTotalHotelMoneyStr();

        //岗位显示删除按钮
        if (projectInfo == null)
        {
            removeBtn.gameObject.SetActive(false);
        }
        else
        {
            removeBtn.gameObject.SetActive(true);
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
        transform.SetAsLastSibling();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Passes the action chosen last in BtnClick; the delegate comes from Show(info, callback), so
    /// that overload must have been used first.
    /// </summary>
    private void EventCallBack()
    {
        onFunClickEvent(curFunType);
    }

    /// <summary>
    /// Type 0 only hides the panel. Types 1 to 3 all go to FuncBox, and any other value does
    /// nothing apart from storing curFunType.
    /// </summary>
    public void BtnClick(int type)
    {
        curFunType = type;

        if (type == 0)
        {
            Hide();
            return;
        }
        //加薪
        else if (type == 1)
        {
            FuncBox(curFunType);
        }
        //开除
        else if (type == 2)
        {
            FuncBox(curFunType);
        }
        else if (type == 3)//移出岗位
        {
            FuncBox(curFunType);
        }
    }

    /// <summary>
    /// Does nothing without a person. Chooses the popup by curFunType, which BtnClick set to the
    /// same value it passes here.
    /// </summary>
    private void FuncBox(int type)
    {
        PeopleInfo info = curPeoPleInfo;
        if (info == null)
            return;

        // Three buttons: KaiChuBoxClick treats index 0 as firing with payment and index 1 as
        // firing without it.
        if (curFunType == 2)
        {
            string wages = info.FireWagesString();
            PopBoxInfo boxInfo = new PopBoxInfo(string.Empty);
            boxInfo.title = LgManager.GetLgById(81);
            boxInfo.des = string.Format(LgManager.GetLgById(82), info.GetName(), wages);
            boxInfo.btnTitle[0] = LgManager.GetLgById(83);
            boxInfo.btnTitle[1] = LgManager.GetLgById(84);
            boxInfo.btnTitle[2] = LgManager.GetLgById(3);
            boxInfo.isShowMoney = true;

            boxInfo.isReport = false;
            boxInfo.onClickEvent = KaiChuBoxClick;

            Game.Instance.PopBox.Show(boxInfo);

        }
        else if (curFunType == 1)
        {
            // The number picker starts at 1, so the text is first built for one step.
            PopBoxInfo boxInfo = new PopBoxInfo(string.Empty);
            boxInfo.title = LgManager.GetLgById(81);

            string des = GetAddWagesDes(1);
            boxInfo.des = des;
            boxInfo.btnTitle[0] = LgManager.GetLgById(88);
            boxInfo.btnTitle[1] = LgManager.GetLgById(3);
            //显示涨多少工资
            boxInfo.IsShowNumBtn = true;
            boxInfo.isShowMoney = true;

            boxInfo.isReport = false;
            boxInfo.onClickEvent = AddWagesBoxClick;
            boxInfo.onNumClickEvent = AddWagesNumClick;

            Game.Instance.PopBox.Show(boxInfo);
        }
        else if (curFunType == 3)
        {
            //解聘来的是当前工作岗位名字
            Projectinfo projectInfo = Game.GameDataManager.GetProjectInfoByNum(curPeoPleInfo.ProjectNum);
            string curProjectName = LgManager.GetProjectName(projectInfo);

            PopBoxInfo boxInfo = new PopBoxInfo(string.Empty);
            boxInfo.des = string.Format(LgManager.GetLgById(91), info.PeoTypeStr(), info.GetName(), curProjectName);
            boxInfo.btnTitle[0] = LgManager.GetLgById(2);
            boxInfo.btnTitle[1] = LgManager.GetLgById(3);
            boxInfo.IsShowNumBtn = false;
            boxInfo.isShowMoney = false;

            boxInfo.isReport = false;
            boxInfo.onClickEvent = RemoveProjectBoxClick;

            Game.Instance.PopBox.Show(boxInfo);

        }

    }

    /// <summary>
    /// On button 0 the picked number is turned into a new wage, applied, and a second popup is
    /// shown whose callback refreshes the panel. The report reuses that popup's text, and 1 is
    /// returned.
    /// </summary>
    private int AddWagesBoxClick(int type)
    {
        if (type == 0)
        {
            //涨薪
            int wages = curPeoPleInfo.GetWages();
            int curNum = Game.Instance.PopBox.GetCurNum();
            int newWages = GetNewWages(wages, curNum);

            curPeoPleInfo.UpdateWages(newWages);

            PopBoxInfo boxInfo = new PopBoxInfo(string.Empty);
            boxInfo.title = LgManager.GetLgById(89);
            boxInfo.des = string.Format("{0}", LgManager.GetAddWagesLg());

            boxInfo.btnTitle[0] = LgManager.GetLgById(2);
            boxInfo.IsShowNumBtn = false;
            boxInfo.isShowMoney = false;

            boxInfo.isReport = false;
            boxInfo.onClickEvent = AddWagesThsBoxClick;

            Game.Instance.PopBox.Show(boxInfo);

            string str = string.Format(LgManager.GetLgById(90), curPeoPleInfo.GetName(), curNum, LgManager.GetMoneyStr(wages), LgManager.GetMoneyStr(newWages), boxInfo.des);
            Game.GameDataManager.AddReport(str);
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Any button refreshes the panel and tells the owner.
    /// </summary>
    private int AddWagesThsBoxClick(int type)
    {
        UpdateInfo();
        EventCallBack();
        return 0;
    }

    /// <summary>
    /// The project is looked up again; if it no longer resolves, nothing is removed or reported.
    /// </summary>
    private int RemoveProjectBoxClick(int type)
    {

        if (type == 0)
        {
            Projectinfo projectInfo = Game.GameDataManager.GetProjectInfoByNum(curPeoPleInfo.ProjectNum);
            if (projectInfo != null)
            {
                string curProjectName = LgManager.GetProjectName(projectInfo);
                string str = string.Format(LgManager.GetLgById(92), curPeoPleInfo.PeoTypeStr(), curPeoPleInfo.GetName(), curProjectName);

                Game.Instance.LogTextUI.Show(str, LogType.LogType_good);
                Game.GameDataManager.AddReport(str);
                projectInfo.RemovePeopleInfo(curPeoPleInfo);

                //刷新
                UpdateInfo();
                EventCallBack();
            }
        }


        return 0;
    }


    /// <summary>
    /// Index 0 charges the cost from FireWages; if paid, the person is fired, the field is cleared,
    /// the owner told and the panel hidden; if not, an error shows and 1 is returned. Index 1 fires
    /// without paying and subtracts 1 from shengwang.
    /// </summary>
    private int KaiChuBoxClick(int type)
    {
        if (type == 0)
        {
            int shengwang = 0;
            int cost = curPeoPleInfo.FireWages(ref shengwang);

            if (Game.GameDataManager.DeductMoney(cost))
            {
                string str = string.Format(LgManager.GetLgById(85), curPeoPleInfo.GetName());
                Game.Instance.LogTextUI.Show(str, LogType.LogType_good);

                Game.GameDataManager.KaiChuPeople(curPeoPleInfo);
                Game.GameDataManager.AddReport(str);
                curPeoPleInfo = null;
                EventCallBack();
                Hide();

            }
            else
            {
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(69), LogType.LogType_error);
                return 1;
            }

        }
        else if (type == 1)
        {
            //没钱开除
            int shengwang = 1;
            string str = string.Format(LgManager.GetLgById(86), curPeoPleInfo.GetName(), shengwang);
            Game.Instance.LogTextUI.Show(str, LogType.LogType_good);

            Game.GameDataManager.KaiChuPeople(curPeoPleInfo);
            Game.GameDataManager.AddShengWang(-shengwang);
            Game.GameDataManager.AddReport(str);
            EventCallBack();
            Hide();
        }



        return 0;
    }


    /// <summary>
    /// Raises the wage by num percent and rounds up. Example: 333 with num 10 gives 36630 / 100 =
    /// 366.3, rounded up to 367. The multiplication is done in int before the float division.
    /// </summary>
    private int GetNewWages(int oldwages, int num)
    {
        float temp = oldwages * (100 + num) / 100f;
        int newWages = (int)Mathf.Ceil(temp);
        return newWages;
    }



    private string GetAddWagesDes(int num)
    {
        int wages = curPeoPleInfo.GetWages();
        int newWages = GetNewWages(wages, num);

        string str = string.Format(LgManager.GetLgById(87), curPeoPleInfo.GetName(), num, LgManager.GetMoneyStr(wages), LgManager.GetMoneyStr(newWages));

        return str;
    }

    /// <summary>
    /// Called by the popup's number picker so that the text follows the picked number.
    /// </summary>
    private int AddWagesNumClick(int num)
    {
        Game.Instance.PopBox.UpdateDes(GetAddWagesDes(num));
        return 0;
    }

}
