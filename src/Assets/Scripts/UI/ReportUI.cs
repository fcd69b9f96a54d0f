/*
 * Shows the report log as a virtualized scrolling list: only the text cells inside the viewport
 * are active, taken from a reusable pool. InitData measures every report once with the layout
 * prefab, stores each entry's top y in posyList and sizes the content. Every scroll change calls
 * UpdateScroView, which hides the whole pool and reactivates cells for the visible range. Show has
 * to run InitData first, because positions are looked up by report index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ReportUI : MonoBehaviour, IUIManager {
    Text titleText;
	[SerializeField] Text desText;

    ScrollRect scroview;
    RectTransform _scroviewRect;
    RectTransform _contentRect;
    float totalHeight;
    /// <summary>
    /// Vertical gap in pixels between consecutive reports.
    /// </summary>
    private int spaceY = 25;
    /// <summary>
    /// Top y of each report in content coordinates, zero or negative, going down the list.
    /// UpdateScroView needs an entry for every report.
    /// </summary>
    private List<float> posyList = new List<float>();
    [SerializeField] private Text celltextPrefab;
    private RectTransform celltextPrefabRect;
    private List<Text> cellList = new List<Text>();

    public void Init() {
        titleText = transform.Find("title").GetComponent<Text>();
        scroview = transform.Find("list0").GetComponent<ScrollRect>();
        // Registered once in Init, so each scroll movement triggers a relayout of the visible
        // cells.
        scroview.onValueChanged.AddListener(OnScrollRectValueChange);
        _scroviewRect = scroview.GetComponent<RectTransform>();
        _contentRect = scroview.content.GetComponent<RectTransform>();
        celltextPrefabRect = celltextPrefab.GetComponent<RectTransform>();
        Hide();
    }
    void OnScrollRectValueChange(Vector2 vect)
    {
        float curY = _contentRect.anchoredPosition.y;
        UpdateScroView(curY);
    }
    public void Show() {
        int num = InitData();
        // Resetting to (0,0) puts a vertical ScrollRect at its bottom, at the end of the list. The
        // direct call then lays out the cells without waiting for a scroll event.
        scroview.normalizedPosition = new Vector2(0,0);
        OnScrollRectValueChange(Vector2.zero);
        transform.gameObject.SetActive(true);
        transform.SetAsLastSibling();
    }


    void HideAllCell()
    {
        for (int i = 0; i < cellList.Count; ++i) {
            cellList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns the first inactive pooled cell, whose text the caller sets. It creates a new cell
    /// only when every pooled one is in use.
    /// </summary>
    Text Getcell(string str)
    {
        Text result = null;
        for (int i = 0; i < cellList.Count; ++i) {
            if(!cellList[i].gameObject.activeSelf){
                result = cellList[i];
                return result;
            }
        }
        result = Instantiate(celltextPrefab);
        result.text = str;
        result.transform.SetParent(scroview.content.transform);
        result.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        cellList.Add(result);
        result.gameObject.SetActive(true);
        return result;
    }

    int InitData(){
        List<string> clist = Game.GameDataManager.GetReportStr();
        posyList.Clear();
        int num = clist.Count;
        Debug.Log("reportList size = " + num);
        totalHeight = 0;
        int reportListSize = clist.Count;
        float curstarty = 0;
		// Heights are measured on the prefab itself, forcing a rebuild so preferredHeight matches
		// the text. For example, heights 40 and 60 give positions -10 and -75 and end at -160, so
		// the content is 160 tall, or the viewport height if that is larger.
		for (int i = 0; i < reportListSize; ++i)
		{
			celltextPrefab.text = clist[i];
            LayoutRebuilder.ForceRebuildLayoutImmediate(celltextPrefabRect);
			float desNum = celltextPrefab.preferredHeight;
            if(i == 0){
                float firY = -10;
                posyList.Add(firY);
                curstarty = firY - desNum - spaceY;
            }else{
                posyList.Add(curstarty);
                curstarty = curstarty - desNum - spaceY;
            }
		}
        totalHeight = - curstarty;
        totalHeight = Mathf.Max(totalHeight, _scroviewRect.rect.height);
        
        _contentRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, totalHeight);
        LayoutRebuilder.ForceRebuildLayoutImmediate(_contentRect);
        return num;
	}
    
public void UpdateScroView(float y)
{
    HideAllCell();
    // y grows as the content scrolls up, so -y is the top of the viewport in content coordinates
    // and toY is its bottom.
    float clientYPos = -y;
    float height = _scroviewRect.rect.height;
    float toY = clientYPos - height;
    
    List<string> clist = Game.GameDataManager.GetReportStr();
    int num = clist.Count;
    int startIndex = 0;
    // Finds the first report starting at or below the viewport top and steps back one to include
    // the partly visible report above. For example, with y=100 and positions -10, -75 and -160, i
    // is 2 and the start is 1. With no match the start stays 0.
    for (int i = 0; i < num; ++i) {
        float curYPos = posyList[i];
        if(clientYPos < curYPos){
            continue;
        }
        startIndex = i - 1;
        break;
    }
    startIndex = Mathf.Min(startIndex, num - 1);
    startIndex = Mathf.Max(startIndex, 0);

    float posx  =  10;
    int lastIndex = startIndex;
    for (int i = startIndex; i < num; ++i) {
        float curPosy = posyList[i];
        // Stops at the first report whose top lies below the viewport bottom.
        if(curPosy < toY) {
            break;
        }
        Text celltext = Getcell(clist[i]);
        celltext.text = clist[i];
        RectTransform _rect = celltext.GetComponent<RectTransform>();
        LayoutRebuilder.ForceRebuildLayoutImmediate(_rect);

        celltext.gameObject.SetActive(true);
        Vector2 pos = new Vector2(posx, curPosy);
        _rect.anchoredPosition = pos;
        lastIndex = i;
    }
}
    public void Hide() {
    	transform.gameObject.SetActive(false);
    }

    public void BackClick(){
        Hide();
        Game.Instance.ResumePause();
    }
    
}
