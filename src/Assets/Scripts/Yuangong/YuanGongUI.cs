/*
 * Lists the employees from GameDataManager in a ScroViewList with nine sortable column headers.
 * Show aligns the cell prefab's text_0..text_8 with the headers' x positions and then applies the
 * default sort. Each header click flips that column's direction, re-fetches and sorts the list,
 * and refreshes the rows. listTitlesState holds one direction per column and curIndex the active
 * column, and the sort comparer reads both. Clicking a row opens YuanGongDetail, whose callback
 * re-sorts by the current column.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class YuanGongUI : MonoBehaviour,IUIManager
{
    private Text peoNumText;

    private int curType = 0;
    private PeopleInfo curPeoPleInfo;

    private ScroViewList scroViewList;

    List<CellDataInfo> peoList = new List<CellDataInfo>();

    /// <summary>
    /// Column content order: text_i in a row shows titelList[i], and the index branches in SortList
    /// follow the same order.
    /// </summary>
    private List<TitelType> titelList = new List<TitelType>();

    private Button[] listTitles;
    bool[] listTitlesState;
    private int curIndex = 0;

    private RectTransform titlesRectT;

    [SerializeField]
    private ScroViewCell cellPrefab;

    public void Init()
    {
        scroViewList = transform.Find("Scroll View").GetComponent<ScroViewList>();
        scroViewList.InitInfo();

        scroViewList.onClickDelegate = OnClickPeoCell;
        scroViewList.onUpdateDelegate = OnUpdateCellInfo;

        peoNumText = transform.Find("num").GetComponent<Text>();

        int listTotal = 9;
        listTitles = new Button[listTotal];
        listTitlesState = new bool[listTotal];
        Transform titlesT = transform.Find("listtitle");

        titlesRectT = titlesT.GetComponent<RectTransform>();
        for (int i = 0; i < listTotal; ++i)
        {
            string btnName = string.Format("title_{0}", i);
            Button btn = titlesT.Find(btnName).GetComponent<Button>();
            listTitles[i] = btn;
            listTitlesState[i] = false;
        }

        titelList.Add(TitelType.TitelType_name);
        titelList.Add(TitelType.TitelType_ability);
        titelList.Add(TitelType.TitelType_age);
        titelList.Add(TitelType.TitelType_wages);
        titelList.Add(TitelType.TitelType_xueli);
        titelList.Add(TitelType.TitelType_zhiwei);
        titelList.Add(TitelType.TitelType_sex);
        titelList.Add(TitelType.TitelType_entrytime);
        titelList.Add(TitelType.TitelType_xiangmu);
    }



    /// <summary>
    /// Find returns null for a missing text_i, so every row must have all nine children. The check
    /// only skips a child without a Text component.
    /// </summary>
    void OnUpdateCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
    {
        PeopleInfo peoPleInfo = (PeopleInfo)dataInfo;
        for (int i = 0; i < titelList.Count; ++i)
        {
            TitelType titleType = titelList[i];
            string name = string.Format("text_{0}", i);
            Text text = cell.transform.Find(name).GetComponent<Text>();
            if (text)
            {
                text.text = string.Format("{0}",  CommonLIstUI.GetPeoCellDataStr(titleType, peoPleInfo));
            }
        }
    }

    private void OnClickPeoCell(CellDataInfo data)
    {
        curPeoPleInfo = (PeopleInfo)data;
        Debug.Log("detail : " + curPeoPleInfo.GetName());
        Game.Instance.YuanGongDetail.Show(curPeoPleInfo, DetailClickEvent);
    }

    /// <summary>
    /// Flips the active column first so that TitleClick's own flip cancels it out: after the detail
    /// view reports back, the list is re-fetched and sorted in the same direction.
    /// </summary>
    private void DetailClickEvent(int type)
    {
        listTitlesState[curIndex] = !listTitlesState[curIndex];
        TitleClick(curIndex);
    }

    /// <summary>
    /// Clears every direction and then clicks column 1, which flips it to true, giving an ascending
    /// sort by Ability.
    /// </summary>
    void SetDefaultSort()
    {
        for (int i = 0; i < listTitlesState.Length; ++i)
        {
            listTitlesState[i] = false;
        }
        TitleClick(1);
    }

    /// <summary>
    /// Rewrites all nine labels from fixed text ids and adds an arrow only to the clicked column,
    /// flipping its direction; true means ascending. type must be below nine to index
    /// listTitlesState.
    /// </summary>
    public void TitleClick(int type)
    {
        int[] langIds = new int[9] { 57, 59, 61, 186, 60, 94, 62, 75, 187};
        for (int i = 0; i < listTitles.Length; ++i)
        {
            Text label = listTitles[i].transform.Find("Text").GetComponent<Text>();
            label.text = LgManager.GetLgById(langIds[i]);
            if (i == type)
            {
                bool b = listTitlesState[i];
                b = !b;
                listTitlesState[i] = b;
                label.text += LgManager.GetArrow(b ? 1 : -1);
            }
        }
        curIndex = type;
        SortList();
        UpdateList();
    }

    /// <summary>
    /// Re-fetches the people list on every sort, so changes since the last show appear. dir is +1
    /// for true and -1 for false and multiplies each CompareTo result. Index 8 or above falls
    /// through to ProjectNum, and curIndex is set before this runs.
    /// </summary>
    private void SortList()
    {
        peoList.Clear();
        Game.GameDataManager.GetPeoPleList(out peoList);
        peoList.Sort((CellDataInfo x, CellDataInfo y) => {
            PeopleInfo a = (PeopleInfo)x;
            PeopleInfo b = (PeopleInfo)y;

            bool bf = listTitlesState[curIndex];
            int dir = bf ? 1 : -1;
            if (curIndex == 0)
            {
                return dir * string.Compare(a.GetName(), b.GetName());
            }
            else if (curIndex == 1)
            {
                return dir * a.Ability.CompareTo(b.Ability);
            }
            else if (curIndex == 2)
            {
                return dir * a.Age.CompareTo(b.Age);
            }
            else if (curIndex == 3)
            {
                return dir * a.GetWages().CompareTo(b.GetWages());
            }
            else if (curIndex == 4)
            {
                return dir *  a.XueLi.CompareTo(b.XueLi);
            }
            else if (curIndex == 5)
            {
                return dir * a.PeoType.CompareTo(b.PeoType);
            }
            else if (curIndex == 6)
            {
                return dir * a.Sex.CompareTo(b.Sex);
            }
            else if (curIndex == 7)
            {
                return dir * a.EntryTime.CompareTo(b.EntryTime);
            }
            else
            {
                return dir * a.ProjectNum.CompareTo(b.ProjectNum);
            }
        });
    }


    /// <summary>
    /// Shows the employee count through format 24 with label 172.
    /// </summary>
    public void UpdatePeoNum(int max)
    {
        string fmt = LgManager.GetLgById(24);
        string es = string.Format(fmt, LgManager.GetLgById(172), max);
        peoNumText.text = es;
    }

    /// <summary>
    /// The layout rebuild has to come before reading anchoredPosition so the header positions are
    /// current. Each text_i in the prefab is emptied and moved to its header's x with y 0, then the
    /// prefab goes to the list and the default sort fills the rows.
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);
        transform.SetAsLastSibling();


        int count = listTitles.Length;
        List<Vector2> cellAnchorPosList = new List<Vector2>();
        LayoutRebuilder.ForceRebuildLayoutImmediate(titlesRectT);
        for (int i =0; i < count; ++i)
        {
            RectTransform rt = listTitles[i].GetComponent<RectTransform>();
            Vector2 v = rt.anchoredPosition;
            cellAnchorPosList.Add(v);
        }

        for (int i = 0; i < count; ++i)
        {
            string name = string.Format("text_{0}", i);
            Transform t = cellPrefab.transform.Find(name);
            if (t)
            {
                Text text = t.GetComponent<Text>();
                text.text = string.Empty;
                if (i < cellAnchorPosList.Count)
                {
                    text.GetComponent<RectTransform>().anchoredPosition = new Vector2(cellAnchorPosList[i].x, 0.0f);
                }
            }

            
        }
        scroViewList.UpdateCellPrefab(cellPrefab);
        SetDefaultSort();
    }

    void UpdateList(bool isReset = true)
    {
        scroViewList.UpdateShow(peoList, isReset);
        UpdatePeoNum(peoList.Count);
    }

    public void Hide()
    {
        // Rows are hidden before the panel is deactivated.
        scroViewList.HideAllCell();
        gameObject.SetActive(false);
    }
}
