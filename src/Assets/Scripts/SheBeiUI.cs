/*
 * Settings panel that shows the target state, the number of people against positions with the
 * rent, and three toggle groups for schedule choices kept in GameDataManager. The first two groups
 * work as single choices and the third holds two independent flags. Show re-reads every value from
 * the game data each time. AddGongWeiClick opens a popup with a number picker to buy positions;
 * AddPosNumClick updates its text as the number changes and AddPosBoxClick pays and applies it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SheBeiUI : MonoBehaviour, IUIManager
{
    private Text targetText1;
    private Text targetText2;
    private GameObject finishImg;
    private Text gongweiText;
    /// <summary>
    /// Assigned in the inspector; Init looks for cell0, cell1 and cell2 under it.
    /// </summary>
    [SerializeField]
    private Transform rootNode;

    /// <summary>
    /// Five toggles in the first two groups and two in the third. Index 0 of the third group is
    /// Saturday and index 1 is Sunday.
    /// </summary>
    private Toggle[] time1Toggle;
    private Toggle[] time2Toggle;
    private Toggle[] time3Toggle;

    public void Init()
    {
        var cell = rootNode.Find("cell0");
        targetText1 = cell.Find("text1").GetComponent<Text>();
        targetText2 = cell.Find("text2").GetComponent<Text>();
        finishImg = cell.Find("Image").gameObject;

        var cell2 = rootNode.Find("cell1");
        gongweiText = cell2.Find("text1").GetComponent<Text>();



        var time1 = rootNode.Find("cell2").Find("time1").Find("Panel");

        // The toggles are found by child names "0" to "4", so a toggle's index is the same int
        // that the click handlers pass on and that the game data stores.
        int time1Num = 5;
        time1Toggle = new Toggle[time1Num];
        for (int i = 0; i < time1Num; i++)
        {
            string path = string.Format("{0}", i);
            var tempToggle = time1.Find(path).GetComponent<Toggle>();
            tempToggle.isOn = false;
            time1Toggle[i] = tempToggle;
        }


        var time2 = rootNode.Find("cell2").Find("time2").Find("Panel");

        int time2Num = 5;
        time2Toggle = new Toggle[time2Num];
        for (int i = 0; i < time2Num; i++)
        {
            string path = string.Format("{0}", i);
            var tempToggle = time2.Find(path).GetComponent<Toggle>();
            tempToggle.isOn = false;
            time2Toggle[i] = tempToggle;
        }


        var time3 = rootNode.Find("cell2").Find("time3").Find("Panel");

        int time3Num = 2;
        time3Toggle = new Toggle[time3Num];
        for (int i = 0; i < time3Num; i++)
        {
            string path = string.Format("{0}", i);
            var tempToggle = time3.Find(path).GetComponent<Toggle>();
            tempToggle.isOn = false;
            time3Toggle[i] = tempToggle;
        }



        Hide();
    }


    public void Time1ToggleClick(int type)
    {
        SetTime1(type);
    }


    public void Time2ToggleClick(int type)
    {
        SetTime2(type);
    }

    /// <summary>
    /// Unlike the other groups, this passes the toggle's own on/off state, so the two day flags are
    /// set independently.
    /// </summary>
    public void Time3ToggleClick(int type)
    {
        SetTime3(type, time3Toggle[type].isOn);
    }



    /// <summary>
    /// Makes the group act as a single choice. Example: type 2 turns on only index 2. A type
    /// outside 0 to 4 turns all off but is still stored.
    /// </summary>
    private void SetTime1(int type)
    {
        for (int i = 0; i < time1Toggle.Length; i++)
        {
            if (i == type)
            {
                time1Toggle[i].isOn = true;
            }
            else
            {
                time1Toggle[i].isOn = false;
            }
        }
        Game.GameDataManager.SetTime1(type);
    }

    private void SetTime2(int type)
    {
        for (int i = 0; i < time2Toggle.Length; i++)
        {
            if (i == type)
            {
                time2Toggle[i].isOn = true;
            }
            else
            {
                time2Toggle[i].isOn = false;
            }
        }
        Game.GameDataManager.SetTime2(type);
    }


    /// <summary>
    /// Type 0 sets Saturday; any other value sets Sunday.
    /// </summary>
    private void SetTime3(int type, bool b)
    {
        if (type == 0)
        {
            time3Toggle[0].isOn = b;

            Game.GameDataManager.SetSaturday(b);
        }
        else
        {
            time3Toggle[1].isOn = b;
            Game.GameDataManager.SetSunday(b);
        }
    }

    /// <summary>
    /// Rebuilds all texts from the game data. A reached target shows fixed texts and the finish
    /// image; otherwise it shows the hotel money string.
    /// </summary>
    private void UpdateInfo()
    {
        //任务信息
        string str = LgManager.GetLgById(24);
        targetText1.text = string.Format(str, LgManager.GetLgById(232), LgManager.GetLgById(233));

        bool isFinish = Game.GameDataManager.GetIsFinishTarget();
        string textStr = string.Empty;
        string textStr2 = string.Empty;
        if (isFinish)
        {
            textStr2 = string.Format(str, LgManager.GetLgById(230), LgManager.GetLgById(231));
        }
        else
        {
            textStr2 = string.Format(str, LgManager.GetLgById(230), Game.GameDataManager.GetHotelMoneyStr());
        }
        textStr = string.Format("{0}     {1}", LgManager.GetLgById(229), textStr2);
        targetText2.text = textStr;

        finishImg.SetActive(isFinish);

        //公寓
        int num = Game.GameDataManager.GetTotalPeopleCount();
        int num2 = Game.GameDataManager.GetPosNum();
        string str1 = string.Format(str, LgManager.GetLgById(194), LgManager.GetCurAndMax2(num, num2));

        long price = Game.GameDataManager.GetRentCost();
        string str2 = string.Format(str, LgManager.GetLgById(195), LgManager.GetMoneyStr(price));

        gongweiText.text = string.Format("{0}\n{1}", str1, str2);


        int time1 = Game.GameDataManager.GetTime1();
        int time2 = Game.GameDataManager.GetTime2();

        // Applies the stored choices to the toggles through the same setters, which also write the
        // same values back to the game data.
        SetTime1(time1);
        SetTime2(time2);

        bool isSaturday = Game.GameDataManager.GetIsSaturday();
        bool isSunday = Game.GameDataManager.GetIsSunday();

        SetTime3(0, isSaturday);
        SetTime3(1, isSunday);
    }

    public void Show()
    {
        gameObject.SetActive(true);

        //更新
        UpdateInfo();
    }




    public void Hide()
    {
        gameObject.SetActive(false);
    }





    /// <summary>
    /// Opens the buy popup with its text computed for one position; the number picker then calls
    /// AddPosNumClick.
    /// </summary>
    public void AddGongWeiClick()
    {

        PopBoxInfo boxInfo = new PopBoxInfo(string.Empty);

        string desStr = GetAddPosDes(1);
        boxInfo.des = desStr;

        boxInfo.btnTitle[0] = LgManager.GetLgById(2);
        boxInfo.btnTitle[1] = LgManager.GetLgById(3);

        //显示购买多少份
        boxInfo.IsShowNumBtn = true;
        boxInfo.isShowMoney = true;

        boxInfo.isReport = false;
        boxInfo.onClickEvent = AddPosBoxClick;
        boxInfo.onNumClickEvent = AddPosNumClick;

        Game.Instance.PopBox.Show(boxInfo);
    }



    /// <summary>
    /// Button 0 reads the number picked in the popup and prices it by the current year. On payment
    /// the positions are added, logged and the panel refreshed. If DeductMoney fails, an error
    /// shows and 1 is returned instead of 0.
    /// </summary>
    private int AddPosBoxClick(int type)
    {
        if (type == 0)
        {
            TimeInfo timeInfo = Game.GameDataManager.GetTimeInfo();

            int curNum = Game.Instance.PopBox.GetCurNum();
            int cost = GlobaleData.GetPosNumCost(curNum, timeInfo.year);
            if (Game.GameDataManager.DeductMoney(cost))
            {
                Game.GameDataManager.AddPosNum(curNum);

                string str = string.Format(LgManager.GetLgById(192), curNum);
                Game.Instance.LogTextUI.Show(str, LogType.LogType_good);
                Game.GameDataManager.AddReport(str);

                //更新
                UpdateInfo();
            }
            else
            {
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(46), LogType.LogType_error);
                return 1;
            }
        }
        return 0;
    }


    /// <summary>
    /// Example: buying 3 with 10 positions fills the text with 3, 10, 13 and the formatted cost of
    /// 3 for this year.
    /// </summary>
    private string GetAddPosDes(int num)
    {
        TimeInfo tempTimeInfo = Game.GameDataManager.GetTimeInfo();
        int cost = GlobaleData.GetPosNumCost(num, tempTimeInfo.year);

        int curNum = Game.GameDataManager.GetPosNum();
        string str = string.Format(LgManager.GetLgById(193), num, curNum, curNum + num, LgManager.GetMoneyStr(cost));

        return str;
    }


    private int AddPosNumClick(int num)
    {
        Game.Instance.PopBox.UpdateDes(GetAddPosDes(num));

        return 0;
    }
}
