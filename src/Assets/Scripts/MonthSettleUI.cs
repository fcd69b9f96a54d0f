/*
 * Shows a month summary as a scroll list of two-column text cells. Init wires OnUpdateCellInfo as
 * the cell painter. Each Show rebuilds the whole data list through InitDataList and hands it to
 * the ScroViewList. The list holds, in order: a rent and positions cell, a separator, one cell per
 * project with its monthly income and cost, another separator, and a wages and staff count cell.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MonthSettleUI : MonoBehaviour,IUIManager
{
    private ScroViewList scroViewList;

    public void Init()
    {
        scroViewList = transform.Find("Scroll View").GetComponent<ScroViewList>();
        scroViewList.InitInfo();

        // Set right after InitInfo, so the painter is in place before Show first fills the list.
        scroViewList.onUpdateDelegate = OnUpdateCellInfo;

        this.Hide();
    }



    void OnUpdateCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
    {
        // The cast holds because InitDataList adds only StringInfo entries; any other CellDataInfo
        // type here would throw InvalidCastException.
        StringInfo info = (StringInfo)dataInfo;
        Text text1 = cell.transform.Find("text1").GetComponent<Text>();
        Text text2 = cell.transform.Find("text2").GetComponent<Text>();
        text1.text = info.str1;
        text2.text = info.str2;
    }

    public void Show()
    {
        transform.gameObject.SetActive(true);
        this.UpdateList();

        transform.SetAsLastSibling();
    }

    /// <summary>
    /// Builds a fresh list on every call, so the view always reflects current data rather than an
    /// earlier Show.
    /// </summary>
    private void UpdateList()
    {
        List<CellDataInfo> list = new List<CellDataInfo>();

        InitDataList(list);

        scroViewList.UpdateShow(list, true);
    }

    void InitDataList(List<CellDataInfo> list)
    {
        // Text 24 is the format string used for every label and value pair below.
        string des = LgManager.GetLgById(24);
        // Separator cells put this same string in both columns.
        string lineStr = "\n++++++++++\n";
        long rentCost = Game.GameDataManager.GetRentCost();
        int total = Game.GameDataManager.GetPosNum();



        string postr = LgManager.GetLgById(160);
        string post = string.Format(des, postr,LgManager.GetMoneyStr(rentCost));
        string hotelStr = LgManager.GetLgById(182);
        string hotelPost = string.Format(des, hotelStr, total);

        StringInfo stringInfo1 = new StringInfo();
        stringInfo1.str1 = string.Format("{0}\n{1}",post, hotelPost);
        stringInfo1.str2 = string.Empty;
        list.Add(stringInfo1);

        StringInfo stringInfo2 = new StringInfo();
        stringInfo2.str1 = lineStr;
        stringInfo2.str2 = lineStr;
        list.Add(stringInfo2);

        //Project start
        long totalIncome = 0;
        long totalCost = 0;
        List<CellDataInfo> infoList;
        Game.GameDataManager.GetProjectInfoList(out infoList);
        // With no projects the loop adds nothing, and the two separator cells end up next to each
        // other.
        for (int i = 0; i < infoList.Count; i++)
        {
            Projectinfo info = (Projectinfo)infoList[i];
            long income = info.GetProjectMonthIncome();
            long cost = info.GetProjectMonthCost();
            totalIncome += income;
            totalCost += cost;

            string empText = LgManager.GetLgById(95);
            string emp2 = string.Format(des, empText, LgManager.GetProjectName(info));
            string proIncome = LgManager.GetLgById(165);
            string proCost = LgManager.GetLgById(162);
            string pro2 = string.Format(des, proIncome, LgManager.GetMoneyStr(income));
            string pro3 = string.Format(des, proCost, LgManager.GetMoneyStr(cost));


            // Each project becomes one cell: its name on the left, and income over cost on the
            // right.
            StringInfo infoCell = new StringInfo();
            infoCell.str1 = string.Format("{0}",emp2);
            infoCell.str2 = string.Format("{0}\n{1}",pro2,pro3);
            list.Add(infoCell);
        }

        StringInfo lineInfoCell = new StringInfo();
        lineInfoCell.str1 = lineStr;
        lineInfoCell.str2 = lineStr;
        list.Add(lineInfoCell);

        string totalIncomeStr = LgManager.GetLgById(184);
        string totalCostStr = LgManager.GetLgById(185);
        string totalIncomeStr2 = string.Format(des, totalIncomeStr, LgManager.GetMoneyStr(totalIncome));
        string totalCostStr2 = string.Format(des, totalCostStr, LgManager.GetMoneyStr(totalCost));

        long totalWagesMoney = Game.GameDataManager.GetMonthWages();
        string str1 = LgManager.GetLgById(181);
        string totalWageStr = string.Format(des, str1, LgManager.GetMoneyStr(totalWagesMoney));

        int innerTotalNum = 0;
        int outerTotalNum = 0;
        int consumetotalNum = 0;
        // GetTotalPeoCount returns one count and fills the inner and outer counts through ref.
        // With inner 20 and outer 10, the next line reads the formatted count, then "= 20 + 10",
        // then text 174 in brackets.
        consumetotalNum = Game.GameDataManager.GetTotalPeoCount(ref innerTotalNum, ref outerTotalNum);

        string innerOutNumStr = string.Format("{0}   = {1} + {2}  ({3})", LgManager.GetPeoPleNumLg(consumetotalNum), innerTotalNum, outerTotalNum, LgManager.GetLgById(174));
        string empsInfoStr = LgManager.GetLgById(172);
        string staffwages2 = string.Format(des, empsInfoStr, innerOutNumStr);


        StringInfo totalInfo = new StringInfo();
        totalInfo.str1 = string.Format("{0}\n{1}", totalWageStr, staffwages2);
        totalInfo.str2 = string.Empty;
        list.Add(totalInfo);
    }

    public void Hide()
    {
        transform.gameObject.SetActive(false);
    }

    public void BackClick()
    {
        this.Hide();
    }
}
