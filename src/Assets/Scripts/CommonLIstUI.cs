/*
 * Shows a people list with up to 11 sortable column headers; the calling code passes in the rows,
 * the visible columns and the callbacks through a CommonListUIInfo. Init collects the header
 * buttons. Show(info) stores the config, shows the requested headers and aligns the cell prefab's
 * text columns under them. Show() then resets sorting through TitleClick(1). TitleClick toggles a
 * column's direction, sorts the shared row list in place and redraws through DirUpdate. The remove
 * methods change that same list, and DirUpdate is what refreshes the display afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CommonLIstUI : MonoBehaviour, IUIManager
{
    /// <summary>
    /// This template is changed in place on every Show(info): its text_i children are cleared and
    /// moved before it is handed to the list.
    /// </summary>
    [SerializeField]
    private ScroViewCell cellPrefab;
    [SerializeField]
    private GameObject mulSelNode;
    private Text peoNumText;
    private Text titleText;
    private Text nodataText;
    private ScroViewList scroViewList;
    /// <summary>
    /// This is set only by Show(info), and sorting, the click handlers and DirUpdate all read it,
    /// so Show(info) must run before any of them.
    /// </summary>
    private CommonListUIInfo commonListUIInfo;



    private RectTransform rectTransform;

    /// <summary>
    /// Indexed by the int value of TitelType; slot i is the header child named title_i.
    /// </summary>
    private Button[] listTitles;
    /// <summary>
    /// A true flag makes SortList keep CompareTo order (ascending) and shows arrow 1; a false flag
    /// reverses the order and shows arrow -1.
    /// </summary>
    private bool[] listTitlesState;

    private TitelType curIndex;
    private RectTransform titlesRectT;

    public void Init()
    {
        // The count 11 must match the number of title_ children, the length of nameIds in
        // TitleClick and every TitelType used as an index.
        int count = 11;
        listTitles = new Button[count];
        listTitlesState = new bool[count];
        Transform titleTran = transform.Find("listtitle");
        titlesRectT = titleTran.GetComponent<RectTransform>();
        for (int i = 0; i < count; i++) {
            string name = string.Format("title_{0}", i);
            Button btn = titleTran.Find(name).GetComponent<Button>();
            listTitles[i] = btn;
            listTitlesState[i] = false;
        }
        peoNumText = transform.Find("num").GetComponent<Text>();
        titleText = transform.Find("title").GetComponent<Text>();
        nodataText = transform.Find("nodataText").GetComponent<Text>();
        scroViewList = transform.Find("list").GetComponent<ScroViewList>();
        Hide();
    }

    /// <summary>
    /// 更新人员数量
    /// </summary>
    /// <param name="num"></param>
    public void UpdatePeoNum(int num)
    {
        string lg = LgManager.GetLgById(24);
        string numStr = string.Format(lg, LgManager.GetLgById(172), num);
        peoNumText.text = numStr;
    }

    /// <summary>
    /// 排序按钮的点击
    /// </summary>
    /// <param name="type"></param>
    public void TitleClick(int type)
    {
        // Label ids are indexed by header position, one for each of the 11 buttons.
        int[] nameIds = new int[] { 57, 59, 61, 186, 60, 94, 62, 75, 190, 63, 187 };
        for (int i = 0; i < listTitles.Length; i++) {
            Text text = listTitles[i].transform.Find("Text").GetComponent<Text>();
            text.text = LgManager.GetLgById(nameIds[i]);
            // Every header gets its plain label back, but only the clicked one flips its flag and
            // gains an arrow; the other columns keep their stored flags for their next click.
            if (i == type) {
                bool curState = listTitlesState[i];
                curState = !curState;
                listTitlesState[i] = curState;
                text.text += LgManager.GetArrow(curState ? 1 : -1);

            }
        }
        // The int argument is used directly as a TitelType and as an array index, so it must be 0
        // to 10.
        curIndex = (TitelType)type;
        SortList();
        DirUpdate(true);

    }

    /// <summary>
    /// 顶部按钮 多选按钮的点击
    /// </summary>
    public void MulSelClick()
    {
        if(commonListUIInfo.onMulClickDelegate != null) {
            // The delegate receives the current number of rows.
            commonListUIInfo.onMulClickDelegate(commonListUIInfo.cellDataInfoList.Count);
        }
    }

    /// <summary>
    ///点击一个人
    /// </summary>
    /// <param name="info"></param>
    private void cellSelClick(CellDataInfo info)
    {
        if(commonListUIInfo.onClickDelegate != null) {
            commonListUIInfo.onClickDelegate(info);
        }
    }

    public void Show(CommonListUIInfo info)
    {
        transform.gameObject.SetActive(true);
        commonListUIInfo = info;
        // DirUpdate can later hide this node when the list becomes empty, but only this line shows
        // it again.
        mulSelNode.SetActive(info.isCanMulSel);
        int count = 11;
        List<Vector2> posList = new List<Vector2>();
        for (int i = 0; i < count; i++) {
            // All headers are hidden first, so only the columns in titleList stay visible; each
            // titleList value is used as an index and must be 0 to 10.
            listTitles[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < info.titleList.Count; i++) {
            int index = (int)info.titleList[i];
            listTitles[index].gameObject.SetActive(true);

        }
        // The layout is rebuilt at once, so the anchoredPosition values read below already reflect
        // the new set of visible headers.
        LayoutRebuilder.ForceRebuildLayoutImmediate(titlesRectT);
        // posList holds the visible headers' positions in button-index order, so its i-th entry is
        // the i-th visible header.
        for (int i = 0; i < count; i++) {
            if (listTitles[i].gameObject.activeSelf) {
                RectTransform rcttran = listTitles[i].GetComponent<RectTransform>();
                Vector2 pos = rcttran.anchoredPosition;
                posList.Add(pos);
            }
        }
        // Prefab child text_i takes the x of the i-th visible header, with y set to 0. Children
        // past posList.Count are only cleared, and missing children are skipped.
        for (int i = 0; i < count; i++) {
            string name = string.Format("text_{0}", i);
            Transform tf = cellPrefab.transform.Find(name);
            if (tf) {
                Text text = tf.GetComponent<Text>();
                text.text = string.Empty;
                if(i < posList.Count) {
                    text.GetComponent<RectTransform>().anchoredPosition = new Vector2(posList[i].x,0);
                }

            }
        }

        scroViewList.UpdateCellPrefab(cellPrefab);
        scroViewList.onUpdateDelegate = OnUpdatePeoCell;
        scroViewList.onClickDelegate = cellSelClick;
        // Calling Show() here also resets the sort to column 1 ascending.
        Show();
    }

    /// <summary>
    /// Maps a column type to the text shown for one person. Any type not matched falls through to
    /// ProjectNum formatted as a number.
    /// </summary>
    public static string GetPeoCellDataStr(TitelType ttype,PeopleInfo info)
    {

        if (ttype == TitelType.TitelType_name) {
            return info.GetName();

        } else if (ttype == TitelType.TitelType_ability) {
            return string.Format("{0}", (int)info.Ability);
        } else if (ttype == TitelType.TitelType_age) {
            return string.Format("{0}", info.Age);

        } else if (ttype == TitelType.TitelType_wages) {
            return info.GetWagesStr();

        } else if (ttype == TitelType.TitelType_xueli) {
            return info.XueLiStr();
        } else if (ttype == TitelType.TitelType_zhiwei) {
            return info.PeoTypeStr();

        } else if (ttype == TitelType.TitelType_sex) {
            return info.SexStr();

        }else if(ttype == TitelType.TitelType_entrytime) {
            return info.GetEntryYearStr();

        } else if(ttype == TitelType.TitelType_birthday) {
            return info.GetBirthStr();

        } else if(ttype == TitelType.TitelType_jianlitime) {
            return string.Format("{0}",info.GetJianLiHaveTime());

        } else if (ttype == TitelType.TitelType_xiangmu) {
            // The project column looks up the person's project by number and formats its name
            // through LgManager.
            Projectinfo tempProject = Game.GameDataManager.GetProjectInfoByNum(info.ProjectNum);
            string str = LgManager.GetProjectName2(tempProject); 
            return str;

        }
        return string.Format("{0}",info.ProjectNum);

    }

    private void OnUpdatePeoCell(ScroViewCell cell,CellDataInfo dataInfo)
    {
        // The cast requires every row to be a PeopleInfo.
        PeopleInfo info = (PeopleInfo)dataInfo;

        for (int i = 0; i < commonListUIInfo.titleList.Count; i++) {
            TitelType titleType = commonListUIInfo.titleList[i];
            // Cell child text_i shows the value for titleList[i].
            string name = string.Format("text_{0}", i);
            Text text = cell.transform.Find(name).GetComponent<Text>();
            if (text) {
                text.text = string.Format("{0}", GetPeoCellDataStr(titleType, info));
            }
        }
    }

    /// <summary>
    /// 显示界面
    /// </summary>
    public void Show()
    {
        transform.gameObject.SetActive(true);
        transform.SetAsLastSibling();
        // Each Show() clears every sort flag and sorts by column 1 again, so any earlier sort
        // choice is dropped.
        SetDefaultSort();
    }
    
    /// <summary>
    /// 按照功能排序
    /// </summary>
    private void SortList()
    {
        // List.Sort reorders the shared cellDataInfoList in place, and the comparer reads curIndex
        // and the flag each time it runs. flg 1 keeps CompareTo order and -1 reverses it.
        // List.Sort is not stable, so rows with equal keys may swap.
        commonListUIInfo.cellDataInfoList.Sort(delegate (CellDataInfo x, CellDataInfo y) {
            PeopleInfo peoX = (PeopleInfo)x;
            PeopleInfo peoY = (PeopleInfo)y;
            bool isDown = listTitlesState[(int)curIndex];
            int flg = isDown == true ? 1 : -1;
            if (curIndex == TitelType.TitelType_name) {
                return flg * string.Compare(peoX.GetName(), peoY.GetName());
            } else if (curIndex == TitelType.TitelType_ability) {
                return flg * peoX.Ability.CompareTo(peoY.Ability);
            } else if (curIndex == TitelType.TitelType_age) {
                return flg * peoX.Age.CompareTo(peoY.Age);
            } else if (curIndex == TitelType.TitelType_wages) {
                return flg * peoX.GetWages().CompareTo(peoY.GetWages());
            } else if (curIndex == TitelType.TitelType_xueli) {
                return flg * peoX.XueLi.CompareTo(peoY.XueLi);
            } else if (curIndex == TitelType.TitelType_zhiwei) {
                return flg * peoX.PeoType.CompareTo(peoY.PeoType);
            } else if (curIndex == TitelType.TitelType_sex) {
                return flg * peoX.Sex.CompareTo(peoY.Sex);

            } else if (curIndex == TitelType.TitelType_entrytime) {
                return flg * peoX.EntryTime.CompareTo(peoY.EntryTime);

            } else if (curIndex == TitelType.TitelType_birthday) {
                return flg * peoX.BirthDay.CompareTo(peoY.BirthDay);

            } else if (curIndex == TitelType.TitelType_jianlitime) {
                return flg * peoX.JianLiTime.CompareTo(peoY.JianLiTime);

            } else if (curIndex == TitelType.TitelType_xiangmu) {
                return flg * peoX.ProjectNum.CompareTo(peoY.ProjectNum);

            } else {
                return flg * peoX.ProjectNum.CompareTo(peoY.ProjectNum);
            }
        }); 
    }

    /// <summary>
    /// 设置默认排序
    /// </summary>
    private void SetDefaultSort()
    {
        // Every flag is cleared first, so TitleClick(1) always turns column 1's flag to true,
        // giving ascending order with arrow 1.
        for (int i = 0; i < listTitlesState.Length; i++) {
            listTitlesState[i] = false;
        }
        TitleClick(1);
    }

    /// <summary>
    /// 隐藏界面
    /// </summary>
    public void Hide()
    {
        transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// 根据数量返回需要删除掉的 数据
    /// </summary>
    /// <param name="count"></param>
    public void RemoveDataInfoByCount(int count,List<CellDataInfo> willremoveList)
    {
        // Rows are taken from the front in the current sort order. For example, count 5 and total
        // 3 give maxLen 3, so all rows are taken.
        int total = commonListUIInfo.cellDataInfoList.Count;
        int maxLen = Mathf.Min(count, total);
        for (int i = 0; i < maxLen; i++) {
            willremoveList.Add(commonListUIInfo.cellDataInfoList[i]);
        }

        // Every entry in willremoveList is removed from the data, including any that were in the
        // list before this call. The display is not refreshed until DirUpdate runs.
        for (int i = 0; i < willremoveList.Count; i++) {
            commonListUIInfo.cellDataInfoList.Remove(willremoveList[i]);
        }
    }

    public void RemoveDataInfo(CellDataInfo info)
    {
        // Only the data list changes; DirUpdate must be called to update the cells and the count.
        commonListUIInfo.cellDataInfoList.Remove(info);
    }
    /// <summary>
    /// Redraws the title, the rows and the row count, and shows the no-data label when the list is
    /// empty. isReset is passed through to UpdateShow unchanged.
    /// </summary>
    public void DirUpdate(bool isReset)
    {
        titleText.text = commonListUIInfo.title;
        scroViewList.UpdateShow(commonListUIInfo.cellDataInfoList,isReset);
        int num = commonListUIInfo.cellDataInfoList.Count;
        nodataText.gameObject.SetActive(num == 0);
        UpdatePeoNum(num);
        if(num == 0) {
            mulSelNode.SetActive(false);
        }
    }
    public void BackClick()
    {
        // Cells are removed before hiding, and backEvent runs last, after the panel is already
        // inactive.
        scroViewList.RemoveAllCell();
        Hide();
        if (commonListUIInfo.backEvent != null) {
            commonListUIInfo.backEvent();
        }
    }
}
