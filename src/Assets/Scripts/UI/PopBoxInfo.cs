/*
 * Options bundle for a popup box: title, description, up to three button titles, click callbacks,
 * flags and a number range.
 */
using UnityEngine;
using UnityEngine.UI;

public struct PopBoxInfo
{
    public string title;

    public string des;

    public static int btnSize = 3;

    /// <summary>
    /// The array is a reference, so copies of the struct share the same titles.
    /// </summary>
    public string[] btnTitle;

    public PopBoxDelegate onClickEvent;

    public bool isShowMoney;

    public bool IsShowNumBtn;
    public int curNum;
    public int minNum;
    public int maxNum;
    public PopBoxDelegate onNumClickEvent;

    public bool isReport;

    /// <summary>
    /// Use this constructor, not new PopBoxInfo(): the parameterless form leaves btnTitle null, so
    /// btnTitle[0] would throw. Defaults are a range of 1 to 100 with curNum 1, and isReport true.
    /// </summary>
    public PopBoxInfo(string _title)
    {
        this.title = _title;
        this.des = string.Empty;
        this.btnTitle = new string[btnSize];
        for (int i = 0; i < btnSize; i++)
        {
            this.btnTitle[i] = string.Empty;
        }
        this.onClickEvent = null;
        this.isShowMoney = false;

        this.IsShowNumBtn = false;
        this.minNum = 1;
        this.curNum = minNum;
        this.maxNum = 100;
        this.onNumClickEvent = null;

        this.isReport = true;
    }

}
