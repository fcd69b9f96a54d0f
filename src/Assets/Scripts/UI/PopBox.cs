/*
 * Runs one reusable modal dialog. Init looks up the child widgets by name once and hides the
 * dialog, and Show(PopBoxInfo) copies a caller-built PopBoxInfo into those widgets and brings the
 * dialog to the front. Every later call shares that stored PopBoxInfo. The number buttons change
 * its curNum within minNum..maxNum, and its two delegates report number changes and button clicks
 * back to the caller. A click callback's return value decides whether the dialog stays open, so a
 * caller can chain more steps before closing it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopBox : MonoBehaviour, IUIManager {
    Text titletext;
    Text destext;
    Text moneyText;
    Transform numNode;
    Text numText;
    Button addBtn,reduceBtn;
    /// <summary>
    /// Sized by PopBoxInfo.btnSize. Init fills slot i from the btnlist child whose name is the
    /// digit i, so the prefab needs children named "0" up to btnSize-1.
    /// </summary>
    Button[] funcBtn = new Button[PopBoxInfo.btnSize];
    PopBoxInfo popBoxInfo;
    Button pochan;
    public void Init(){
        Transform plane = transform.Find("plane").transform;
        titletext = plane.Find("title").GetComponent<Text>();
        destext = plane.Find("des").GetComponent<Text>();
        Transform btnlist = plane.Find("btnlist").transform;
        for (int i = 0; i < PopBoxInfo.btnSize; ++i) {
             funcBtn[i] = btnlist.Find(i.ToString()).GetComponent<Button>();
        }
        moneyText = plane.Find("money").GetComponent<Text>();
        numNode = plane.Find("num").transform;
        numText = numNode.Find("num").GetComponent<Text>();
        addBtn = numNode.Find("add").GetComponent<Button>();
        reduceBtn = numNode.Find("reduce").GetComponent<Button>();
        pochan = plane.Find("pochan").GetComponent<Button>();

        // Starts hidden. Show(PopBoxInfo) must follow before any member that reads popBoxInfo is
        // used.
        Hide();
    }
    /// <summary>
    /// The label shows the stored popBoxInfo.des, not strDes, which only goes to the report log
    /// when isReport is set. Callers must store the text first, as UpdateDes and Show(info) do.
    /// </summary>
    void UpdateDesText(string strDes){
        destext.text = popBoxInfo.des;
        if(popBoxInfo.isReport){
            Game.GameDataManager.AddReport(strDes);
        }
    }
    public void UpdateDes(string strDes) {
        popBoxInfo.des = strDes;
        UpdateDesText(strDes);
    }
    void UpdateNum() {
        numText.text = popBoxInfo.curNum.ToString();
    }
    public int GetCurNum() {
        return popBoxInfo.curNum;
    }
    public int GetMaxNum() {
        return popBoxInfo.maxNum;
    }
    public bool IsShowIng() {
        return transform.gameObject.activeSelf;
    }
    public void Show(){
        transform.gameObject.SetActive(true);
        transform.SetAsLastSibling();
    }
    public void Hide(){
        transform.gameObject.SetActive(false);
    }
    /// <summary>
    /// Adds nType and then clamps. For example, with min 1 and max 5, 3 and -1 gives 2, and 5 and
    /// +1 gives 6, clamped to 5. The Min step runs last, so max wins if min exceeds it.
    /// </summary>
    public void NumClickEvent(int nType) {
        popBoxInfo.curNum += nType;
        popBoxInfo.curNum  = Mathf.Max(popBoxInfo.curNum, popBoxInfo.minNum);
        popBoxInfo.curNum  = Mathf.Min(popBoxInfo.curNum, popBoxInfo.maxNum);
        UpdateNum();
        if(popBoxInfo.onNumClickEvent != null){
            popBoxInfo.onNumClickEvent(popBoxInfo.curNum);
        }
    }
    /// <summary>
    /// The callback returns 0 to close the dialog. Any other value keeps it open, and so does
    /// having no callback… no: with no callback the value stays 0 and the dialog hides.
    /// </summary>
    public void BtnClickEvent(int nType) {
        int isUseNoHide = 0;
        if(popBoxInfo.onClickEvent != null){
            isUseNoHide = popBoxInfo.onClickEvent(nType);
        }
        if(isUseNoHide == 0){
            Hide();
        }
    }
    public void MinClickEvent(){
        popBoxInfo.curNum = popBoxInfo.minNum;
        UpdateNum();
        if(popBoxInfo.onNumClickEvent != null){
            popBoxInfo.onNumClickEvent(popBoxInfo.curNum);
        }
    }
    public void MaxClickEvent(){
        popBoxInfo.curNum = popBoxInfo.maxNum;
        UpdateNum();
        if(popBoxInfo.onNumClickEvent != null){
            popBoxInfo.onNumClickEvent(popBoxInfo.curNum);
        }
    }
    public void Show(PopBoxInfo info){
        // An empty title is replaced by a localized default, and this is written back into the
        // caller's info.
        if(info.title == string.Empty){
            info.title = LgManager.GetLgById(55);
        }
        popBoxInfo = info;
        titletext.text = info.title;
        UpdateDesText(info.des);
        for (int i = 0; i < PopBoxInfo.btnSize; ++i) {
            Button button = funcBtn[i];
            Text txt = button.transform.Find("Text").GetComponent<Text>();
            // An empty button title hides that button, so a dialog can show fewer than btnSize
            // buttons.
            if (info.btnTitle[i] == string.Empty) {
                button.gameObject.SetActive(false);
            } else {
                button.gameObject.SetActive(true);
                txt.text = info.btnTitle[i];
            }
        }
        moneyText.gameObject.SetActive(info.isShowMoney);
        if(info.isShowMoney){
            moneyText.text = Game.GameDataManager.GetTotalHotelMoneyStr();
        }

        numNode.gameObject.SetActive(info.IsShowNumBtn);
        if(info.IsShowNumBtn){
            UpdateNum();
        }

        // The pochan button is hidden again on every Show, so ShowPoChan has to be called after
        // this.
        pochan.gameObject.SetActive(false);
        Show();
    }
    public void ShowPoChan(){
        pochan.gameObject.SetActive(true);
    }
    public void PoChanClick(){
        Game.Instance.PoChanUI.Show();
    }
}
