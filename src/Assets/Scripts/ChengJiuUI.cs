/*
 * Shows a scrollable list of achievement entries under a completed-over-total count. Init must run
 * before Show, because Show uses the text and list references that Init looks up. Init also
 * registers OnUpdateCellInfo as the list's per-cell fill callback and then hides the panel. Show
 * asks Game.GameDataManager to fill the list and return a count, then displays and raises the
 * panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 成就界面
/// </summary>
public class ChengJiuUI : MonoBehaviour, IUIManager
{

    private Text titleText;
    private Text numText;
    private ScroViewList scroViewList;


    public void Init()
    {
        titleText = transform.Find("title").GetComponent<Text>();
        numText = transform.Find("num").GetComponent<Text>();
        scroViewList = transform.Find("list").GetComponent<ScroViewList>();
        scroViewList.InitInfo();
        // The list calls this delegate each time it binds a cell to a data entry, so every cell is
        // filled by OnUpdateCellInfo.
        scroViewList.onUpdateDelegate = OnUpdateCellInfo;
        Hide();
    }

    /// <summary>
    /// 更新单个cell
    /// </summary>
    /// <param name="cell"></param>
    /// <param name="dataInfo"></param>
    private void OnUpdateCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
    {
        // The cast throws if the list holds anything other than ChengJiuInfo; the entries come
        // from GetChengJiuList in Show.
        ChengJiuInfo info = (ChengJiuInfo)dataInfo;



        Text nameText = cell.transform.Find("name").GetComponent<Text>();
        Text desText = cell.transform.Find("text1").GetComponent<Text>();
        GameObject finishGo = cell.transform.Find("finish").gameObject;
        finishGo.SetActive(info.IsFinish);
        // String 24 is used as a two-placeholder format template, filled once with label 149 and
        // the description and once with label 150 and the progress.
        string lg = LgManager.GetLgById(24);

        string nameDes = info.GetName();

        nameText.text = nameDes;

        string desStr = string.Format(lg, LgManager.GetLgById(149), info.GetDes());

        long curValue = info.GetCurValue();

        // For a current value of 3 and a MaxValue of 10, this gives "3/10".
        string valueStr = string.Format("{0}/{1}", curValue, info.MaxValue);

        string valueLg = string.Format(lg, LgManager.GetLgById(150), valueStr);

        string totalDes = string.Format("{0}\n{1}", desStr, valueLg);


        desText.text = totalDes;
    }

    /// <summary>
    /// 显示界面
    /// </summary>
    public void Show()
    {
        List<CellDataInfo> cellList = new List<CellDataInfo>();
        // The returned count becomes the numerator and cellList.Count the denominator, so the
        // header reads completed entries over all entries.
        int count = Game.GameDataManager.GetChengJiuList(cellList);
        scroViewList.UpdateShow(cellList, true);

        titleText.text = LgManager.GetLgById(147);
        numText.text = string.Format("{0}:{1}/{2}", LgManager.GetLgById(148), count, cellList.Count);


        transform.gameObject.SetActive(true);
        // Moving the panel to the last sibling draws it above the other UI at the same level.
        transform.SetAsLastSibling();


    }

    /// <summary>
    /// 隐藏界面
    /// </summary>
    public void Hide()
    {
        transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// 返回按钮
    /// </summary>
    public void BackClick()
    {
        // The cells are hidden first, so no filled cells stay visible while the panel is inactive.
        scroViewList.HideAllCell();
        Hide();
    }

}
