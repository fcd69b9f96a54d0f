/*
 * Shows the running ZhaoPinInfo entries from GameDataManager in a ScroViewList, filtered by five
 * toggles plus an "all" toggle, and handles everything reached from a row. A row's detail button
 * opens CommonLIstUI with that entry's people, and a click on a person there opens a three-button
 * pop box to take or drop them. A row's cancel button asks for confirmation before removing the
 * entry. New entries start through ZhaoPinFunClick, which passes a fresh ZhaoPinInfo to
 * ZhaoPinSetUI and refreshes the list in its callback. curZhaoPinInfo and curpeopleInfo carry the
 * selection from a click to the later pop-box callback, so those callbacks assume the matching
 * click came first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class ZhaoPingUI : MonoBehaviour, IUIManager
{
    private Text noDataText;
    private Text numText;

    PeopleInfo curpeopleInfo;
    /// <summary>
    /// Entry whose row was clicked last, or the fresh one from ZhaoPinFunClick. ZhaoPingPeopleBox
    /// and its callback take the cost and the people type from it.
    /// </summary>
    private ZhaoPinInfo curZhaoPinInfo; 
    private ScroViewList scroViewList;

    private int curType = 0;

    private Toggle allToggle;
    private Toggle[] depToggle;

    /// <summary>
    /// Dep toggles are found as dep_0..dep_4 under shaixuan/Panel and start off.
    /// GetCurZhaoPinInfoList depends on this index order.
    /// </summary>
    public void Init()
    {
        scroViewList = transform.Find("Scroll View").GetComponent<ScroViewList>();
        scroViewList.InitInfo();
        scroViewList.onUpdateDelegate = OnUpdateCellInfo;


        noDataText = transform.Find("nodata").GetComponent<Text>();
        numText = transform.Find("num").GetComponent<Text>();


        int depTotal = 5;
        depToggle = new Toggle[depTotal];
        Transform depT = transform.Find("shaixuan").Find("Panel");
        for (int i = 0; i < depTotal; ++i)
        {
            string toggleName = string.Format("dep_{0}", i);
            Toggle toggle = depT.Find(toggleName).GetComponent<Toggle>();
            toggle.isOn = false;
            depToggle[i] = toggle;
        }
        allToggle = depT.Find("all").GetComponent<Toggle>();

        Hide();
    }

    public void SelAllDep()
    {
        allToggle.isOn = true;
        ToggleAllClick();
    }

    /// <summary>
    /// Copies the all toggle's state onto every dep toggle and rebuilds the list with reset.
    /// </summary>
    public void ToggleAllClick()
    {
        bool b = allToggle.isOn;
        Debug.Log("all ison:" + b);
        for (int i = 0; i < depToggle.Length; ++i)
        {
            depToggle[i].isOn = b;
        }
        UpdateList(true);
    }

    /// <summary>
    /// Recomputes the all toggle from the dep toggles: it is on only when every one is on, so
    /// clearing any single toggle clears it too.
    /// </summary>
    public void ToggleClick()
    {
        bool new_b = true;
        for (int i = 0; i < depToggle.Length; ++i)
        {
            if (!depToggle[i].isOn)
            {
                new_b = false;
            }
        }

        allToggle.isOn = new_b;
        Debug.Log("ToggleClick");
        UpdateList(true);
    }


    /// <summary>
    /// Fills one row. text1 gets five label/value lines built through format 24 (people type, wage
    /// range, xueli, name, time), and text2 gets the current people count.
    /// </summary>
    void OnUpdateCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
    {
        ZhaoPinInfo zhaopinInfo = (ZhaoPinInfo)dataInfo;

        Text text1 = cell.transform.Find("text1").GetComponent<Text>();
        Text text2 = cell.transform.Find("text2").GetComponent<Text>();


        string fmt = LgManager.GetLgById(24);
        string name = zhaopinInfo.GetName();
        string s1 = LgManager.GetLgById(27);
        string rs1 = string.Format(fmt, s1, name);
        string s1x = LgManager.GetLgById(28);
        string rs1x = string.Format(fmt, s1x, LgManager.GetPeoTypeStr(zhaopinInfo.ZhaoPinPeoType));

        string v2 = string.Format("{0}~{1}", LgManager.GetMoneyStr(zhaopinInfo.ZhaoPinWagesMin), LgManager.GetMoneyStr(zhaopinInfo.ZhaoPinWagesMax));
        string s2 = LgManager.GetLgById(29);
        string rs2 = string.Format(fmt, s2, v2);

        string v3 = string.Format(LgManager.GetLgById(53), LgManager.GetXueLitName(zhaopinInfo.ZhaoPinXuiLiMin));
        string s3 = LgManager.GetLgById(52);
        string rs3 = string.Format(fmt, s3, v3);

        string v4 = string.Format(LgManager.GetLgById(56), zhaopinInfo.Time);
        string s4 = LgManager.GetLgById(30);
        string rs4 = string.Format(fmt, s4, v4);

        
        string v11 = string.Format("{0}\n{1}\n{2}\n{3}\n{4}",rs1x, rs2, rs3, rs1,rs4);
        text1.text = v11;


        string s5 = LgManager.GetLgById(32);
        string rs5 = string.Format(fmt, s5, zhaopinInfo.GetCurPeopleCount());
        text2.text = rs5;

        Transform cellTransform = cell.transform.Find("Panel").transform;
        Button detailsBtn = cellTransform.transform.Find("btn1").GetComponent<Button>();
        // Removing before adding keeps one listener per button however often the same cell is
        // refilled. The handlers take no row argument, so FuncClick finds the row from the clicked
        // button.
        detailsBtn.onClick.RemoveListener(DetailsClick);
        detailsBtn.onClick.AddListener(DetailsClick);

        Button cancleBtn = cellTransform.transform.Find("btn2").GetComponent<Button>();
        cancleBtn.onClick.RemoveListener(CancleZhaoPinClick);
        cancleBtn.onClick.AddListener(CancleZhaoPinClick);
    }


    private void DetailsClick()
    {
        FuncClick(0);
    }

    private void CancleZhaoPinClick()
    {
        FuncClick(1);
    }

    /// <summary>
    /// Finds the row from the selected button: first its grandparent (cell/Panel/btn), then its
    /// parent as a fallback. Type 1 opens a yes/no box whose answer reaches DelZhaoPinBox. Any
    /// other type opens CommonLIstUI with the entry's people, eight columns and single selection,
    /// and OnBackToZhaoPinUI refreshes this list when the player returns.
    /// </summary>
    void FuncClick(int type)
    {
        curType = type;
        GameObject obj = EventSystem.current.currentSelectedGameObject;
        ScroViewCell cell = obj.transform.parent.parent.GetComponent<ScroViewCell>();
        if (!cell)
        {
            cell = obj.transform.parent.GetComponent<ScroViewCell>();
        }
        ZhaoPinInfo info = (ZhaoPinInfo)cell.CellData;
        curZhaoPinInfo = info;
        if (info == null)
        {
            return;
        }

        if (curType == 1)
        {
            PopBoxInfo boxInfo = new PopBoxInfo(string.Empty);
            boxInfo.des = string.Format(LgManager.GetLgById(54), LgManager.GetPeoTypeStr(info.ZhaoPinPeoType));
            boxInfo.btnTitle[0] = LgManager.GetLgById(2);
            boxInfo.btnTitle[1] = LgManager.GetLgById(3);
            boxInfo.isReport = false;
            boxInfo.onClickEvent = DelZhaoPinBox;
            Game.Instance.PopBox.Show(boxInfo);
        }
        else
        {

            CommonListUIInfo commonListUIInfo = new CommonListUIInfo();
            commonListUIInfo.title = $"{curZhaoPinInfo.GetName()} : {LgManager.GetPeoTypeStr(curZhaoPinInfo.ZhaoPinPeoType)}";
            commonListUIInfo.cellDataInfoList = new List<CellDataInfo>();
            curZhaoPinInfo.GetZhaoPingList(commonListUIInfo.cellDataInfoList);
            commonListUIInfo.onClickDelegate = OnClickZhaoPingPeoCell;
            commonListUIInfo.backEvent = OnBackToZhaoPinUI;
            commonListUIInfo.isCanMulSel = false;

            commonListUIInfo.titleList = new List<TitelType>();
            commonListUIInfo.titleList.Add(TitelType.TitelType_name);
            commonListUIInfo.titleList.Add(TitelType.TitelType_ability);
            commonListUIInfo.titleList.Add(TitelType.TitelType_age);
            commonListUIInfo.titleList.Add(TitelType.TitelType_wages);
            commonListUIInfo.titleList.Add(TitelType.TitelType_xueli);
            commonListUIInfo.titleList.Add(TitelType.TitelType_sex);
            commonListUIInfo.titleList.Add(TitelType.TitelType_birthday);
            commonListUIInfo.titleList.Add(TitelType.TitelType_jianlitime);

            Game.Instance.CommonLIstUI.Show(commonListUIInfo);
        }
    }

    /// <summary>
    /// Button 0 of the confirmation removes the entry and refreshes the list; other buttons only
    /// close the box. Always returns 0.
    /// </summary>
    int DelZhaoPinBox(int type)
    {
        if (type == 0)
        {
            Game.GameDataManager.ZhaoPinManager.RemoveZhaoPinInfo(curZhaoPinInfo);
            curZhaoPinInfo = null;
            UpdateList(false);
        }
        return 0;
    }

    void OnClickZhaoPingPeoCell(CellDataInfo data)
    {
        ZhaoPingPeopleBox((PeopleInfo)data);
    }

    void OnBackToZhaoPinUI()
    {
        UpdateList(false);
    }

    /// <summary>
    /// SelAllDep already refreshes the list; the second UpdateList runs after activation with
    /// reset.
    /// </summary>
    public void Show()
    {
        SelAllDep();
        gameObject.SetActive(true);
        UpdateList(true);
    }

    /// <summary>
    /// When all is on, copies every entry. Otherwise an entry is kept only if both its type toggle
    /// (index = ZhaoPingType) and its people toggle (index = 3 + PeopleType) are on; type 1 with
    /// PeopleType 1 needs dep_1 and dep_4. Returns the unfiltered total, so UpdateList's empty
    /// label and count reflect all entries rather than the visible ones.
    /// </summary>
    int GetCurZhaoPinInfoList(out List<CellDataInfo> cellDataList)
    {
        cellDataList = new List<CellDataInfo>();

        List<CellDataInfo> tempList = new List<CellDataInfo>();
        Game.GameDataManager.GetZhaoPingList(out tempList);

        bool isAllDep = allToggle.isOn;
        if (isAllDep)
        {
            for (int i = 0; i < tempList.Count; ++i)
            {
                cellDataList.Add(tempList[i]);
            }
        }
        else
        {
            for (int i = 0; i < tempList.Count; ++i)
            {
                ZhaoPinInfo zhaopinInfo = (ZhaoPinInfo)tempList[i];
                ZhaoPingType zhaopingtype = zhaopinInfo.ZhaoPinType;
                PeopleType peopleType = zhaopinInfo.ZhaoPinPeoType;

                int index1 = (int)zhaopingtype;
                int index2 = 3 + (int)peopleType;
                if (depToggle[index1].isOn && depToggle[index2].isOn)
                {
                    cellDataList.Add(zhaopinInfo);
                }
            }
        }
        return tempList.Count;
    }

    /// <summary>
    /// isReset goes to ScroViewList.UpdateShow: filter changes and Show pass true, and refreshes
    /// after a callback pass false.
    /// </summary>
    void UpdateList(bool isReset)
    {
        List<CellDataInfo> cellDataList;
        int count = GetCurZhaoPinInfoList(out cellDataList);
        scroViewList.UpdateShow(cellDataList, isReset);

        if (count == 0)
        {
            noDataText.gameObject.SetActive(true);
        }
        else
        {
            noDataText.gameObject.SetActive(false);
        }
        UpdateNum(count);
    }

    int MaxZhaoPinCount()
    {
        int year = Game.GameDataManager.GetTimeInfo().year;
        int max = GlobaleData.MaxZhaoPinCount(year);
        return max;
    }

    /// <summary>
    /// Shows v1 against the yearly maximum from GlobaleData.MaxZhaoPinCount, through format 24 with
    /// label 204.
    /// </summary>
    public void UpdateNum(int v1)
    {
        int v2 = MaxZhaoPinCount();
        string fmt = LgManager.GetLgById(24);
        string s3 = LgManager.GetCurAndMax2(v1, v2);
        string s = string.Format(fmt, LgManager.GetLgById(204), s3);
        numText.text = s;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides the rows before the panel, then refreshes the hotel display and resumes the game
    /// through Game.Instance.ResumePause.
    /// </summary>
    public void BackClick()
    {
        scroViewList.HideAllCell();
        Hide();
        Game.Instance.UpdateHotelShowInfo();
        Game.Instance.ResumePause();
    }

    public void HelpClick()
    {
    }

    /// <summary>
    /// The lietou fee is the person's wages times the entry's GetCost() divided by 100 in integer
    /// arithmetic; wages 6000 and cost 15 give 900. Other types show no money. This reads
    /// curZhaoPinInfo, so the people list must have been opened through FuncClick.
    /// </summary>
    public void ZhaoPingPeopleBox(PeopleInfo info)
    {
        curpeopleInfo = info;
        if (info == null)
        {
            return;
        }

        PopBoxInfo boxInfo = new PopBoxInfo(string.Empty);
        boxInfo.title = LgManager.GetLgById(64);
        ZhaoPinInfo zhaoPinInfo = curZhaoPinInfo;
        if (info.ZhaoPinType == ZhaoPingType.ZhaoPingType_lietou)
        {
            int cost = info.GetWages() * zhaoPinInfo.GetCost() / 100;
            string s2 = LgManager.GetMoneyStr(cost);
            boxInfo.isShowMoney = true;
            
            boxInfo.des = string.Format(LgManager.GetLgById(65), info.GetName(), LgManager.GetPeoTypeStr(zhaoPinInfo.ZhaoPinPeoType), s2);
        } else
        {
            boxInfo.isShowMoney = false;

            boxInfo.des = string.Format(LgManager.GetLgById(66), info.GetName(), LgManager.GetPeoTypeStr(zhaoPinInfo.ZhaoPinPeoType));
        }

        boxInfo.btnTitle[0] = LgManager.GetLgById(67);
        boxInfo.btnTitle[1] = LgManager.GetLgById(68);
        boxInfo.btnTitle[2] = LgManager.GetLgById(69);
        boxInfo.isReport = false;
        boxInfo.onClickEvent = ZhaoPingPeopleBoxCallBack;
        Game.Instance.PopBox.Show(boxInfo);
    }

    void RemovePeoPleInfo(PeopleInfo info)
    {
        Game.GameDataManager.ZhaoPinManager.RemovePeople(curZhaoPinInfo, info);

        Game.Instance.CommonLIstUI.RemoveDataInfo(info);
        Game.Instance.CommonLIstUI.DirUpdate(false);
    }

    /// <summary>
    /// Button 0 takes the person, button 1 drops them, and any other button does nothing and
    /// returns 0. For button 0, an out-of-time person only gets a notice but is still removed, with
    /// result 1. A full roster (GetPosNum not above the people count) or a failed payment returns 1
    /// and keeps the person listed. The fee is 0 except for lietou, where it repeats
    /// ZhaoPingPeopleBox's formula.
    /// </summary>
    int ZhaoPingPeopleBoxCallBack(int nType)
    {
        if (nType == 0)
        {
            // 招聘
            int result = 0;
            if (curpeopleInfo.IsOutTime())
            {
                PopBoxInfo boxInfo = new PopBoxInfo(string.Empty);
                boxInfo.title = LgManager.GetLgById(70);
                boxInfo.des = LgManager.GetLgById(71);
                boxInfo.btnTitle[0] = LgManager.GetLgById(2);
                boxInfo.onClickEvent = null; 
                Game.Instance.PopBox.Show(boxInfo);
                result = 1;
            }
            else
            {
                int cost = 0;
                ZhaoPinInfo zhaoPinInfo = curZhaoPinInfo;
                if (curpeopleInfo.ZhaoPinType == ZhaoPingType.ZhaoPingType_lietou)
                {
                    cost = curpeopleInfo.GetWages() * zhaoPinInfo.GetCost() / 100;
                }
                int maxPosCount = Game.GameDataManager.GetPosNum();
                int curTotalPeopleCount = Game.GameDataManager.GetTotalPeopleCount();
                if (maxPosCount <= curTotalPeopleCount)
                {
                    Game.Instance.LogTextUI.Show(LgManager.GetLgById(196), LogType.LogType_error);
                    return 1;
                }

                bool b = Game.GameDataManager.DeductMoney(cost);
                if (b)
                {
                    Game.GameDataManager.ZhaoPinPeople(curpeopleInfo);

                    string str = string.Format(LgManager.GetLgById(72), curpeopleInfo.GetName());
                    Game.Instance.LogTextUI.Show(str, LogType.LogType_good);


                    string rs = string.Format(LgManager.GetLgById(73), LgManager.GetPeoTypeStr(zhaoPinInfo.ZhaoPinPeoType), curpeopleInfo.GetName());
                    Game.GameDataManager.AddReport(rs);
                }
                else
                {
                    Game.Instance.LogTextUI.Show(LgManager.GetLgById(46), LogType.LogType_error);
                    return 1;
                }

                
                // Counted only after a successful hire, because both failure branches above have
                // already returned.
                if (curpeopleInfo.ZhaoPinType == ZhaoPingType.ZhaoPingType_xiaozhao)
                {
                    Game.GameDataManager.ChengJiuM.AddXiaoZhaoYGCount();
                }
            }

            // Removes the person from the entry and from the open CommonLIstUI list, both after a
            // hire and after the out-of-time notice.
            RemovePeoPleInfo(curpeopleInfo);
            curpeopleInfo = null;
            return result;
        }

        if (nType == 1)
        {
            RemovePeoPleInfo(curpeopleInfo);
            curpeopleInfo = null;
            return 0;
        }

        return 0;
    }

    /// <summary>
    /// Passed to ZhaoPinSetUI.Show. It refreshes without reset once the player has confirmed there.
    /// </summary>
    public int BeginZhaoPinCallBack(int type, ZhaoPinInfo info)
    {
        UpdateList(false);
        return 0;
    }

    /// <summary>
    /// Refuses when the number of running entries has reached the yearly maximum, and casts type
    /// directly to ZhaoPingType. This method stores the new info nowhere else; ZhaoPinSetUI passes
    /// it to ZhaoPinManager.BeginZhaoPin only after payment succeeds.
    /// </summary>
    public void ZhaoPinFunClick(int type)
    {
        List<CellDataInfo> zhaopingList;
        Game.GameDataManager.GetZhaoPingList(out zhaopingList);

        int curCount = zhaopingList.Count;
        int maxCount = MaxZhaoPinCount();

        if (maxCount <= curCount)
        {
            Game.Instance.LogTextUI.Show(LgManager.GetLgById(288), LogType.LogType_error);
            return;
        }
             

        ZhaoPinInfo info = new ZhaoPinInfo((ZhaoPingType)type);
        curZhaoPinInfo = info;
        Game.Instance.ZhaoPinSetUI.Show(info, BeginZhaoPinCallBack);
    }

}
