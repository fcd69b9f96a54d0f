/*
 * Lets the player set up a ZhaoPinInfo before it starts: one choice among two zhiwei toggles and
 * one among five xueli toggles, a min/max wage pair, and a repeat count curNum that multiplies
 * both duration and cost. Show(info, callback) resets the panel to fixed defaults and refreshes
 * the description, and every count change re-runs UpdateDes. BtnClickEvent checks the wage fields,
 * deducts the cost, hands the info and curNum to ZhaoPinManager.BeginZhaoPin, then invokes the
 * callback and hides. Init must run before Show, because it caches the Text and Toggle references
 * the other methods use.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZhaoPinSetUI : MonoBehaviour, IUIManager
{
    private Text titleText;
    private Text moneyText;
    private Text desText;
    private Toggle[] zhiweiToggle;
    private Toggle[] xueliToggle;

    [SerializeField]
    InputField inputfield_wagesMin;

    [SerializeField]
    InputField inputfield_wagesMax;

    ZhaoPinInfo zhaopininfo;
    public ZhaoPinSetUIDelegate zhaopininfoCallBack;

    [SerializeField]
    private Text curNumText;
    private int curNum = 1;
    /// <summary>
    /// Children are found by fixed names (plane/title/title, money, des, Panel/zhiwei/Panel/0..1,
    /// Panel/xueli/Panel/0..4). Transform.Find returns null for a missing child, so the
    /// GetComponent call after it would throw. The panel ends hidden.
    /// </summary>
    public void Init()
    {
        Transform plane = transform.Find("plane");
        titleText = plane.Find("title").Find("title").GetComponent<Text>();
        moneyText = plane.Find("money").GetComponent<Text>();
        desText = plane.Find("des").GetComponent<Text>();
        Transform commonTrans = plane.Find("Panel");

        int zhiweiTotal = 2;
        zhiweiToggle = new Toggle[zhiweiTotal];
        Transform zhiweiTrans = commonTrans.Find("zhiwei");
        Transform zhiweiPanelTrans = zhiweiTrans.Find("Panel");
        for (int i = 0; i < zhiweiTotal; ++i)
        {
            string toggleName = string.Format("{0}", i);
            Toggle toggle = zhiweiPanelTrans.Find(toggleName).GetComponent<Toggle>();
            toggle.isOn = false;
            zhiweiToggle[i] = toggle;
        }

        int xueliTotal = 5;
        xueliToggle = new Toggle[xueliTotal];
        Transform xueliTrans = commonTrans.Find("xueli");
        Transform xueliPanelTrans = xueliTrans.Find("Panel");
        for (int i = 0; i < xueliTotal; ++i)
        {
            string toggleName = string.Format("{0}", i);
            Toggle toggle = xueliPanelTrans.Find(toggleName).GetComponent<Toggle>();
            toggle.isOn = false;
            xueliToggle[i] = toggle;
        }

        Hide();
    }

    /// <summary>
    /// Upper bound for curNum. It starts at 12, grows by 6 per in-game year and is capped at 66:
    /// year 1 gives 12, year 3 gives 24, and year 10 or later gives 66.
    /// </summary>
    int GetMaxZhaoPinTime()
    {
        int year = Game.GameDataManager.GetTimeInfo().year;
        int n = 12 + (year - 1) * 6;
        n = Mathf.Min(66, n);
        return n;
    }

    public void MinClickEvent()
    {
        curNum = 1;
        NumClickEvent(0);
    }

    /// <summary>
    /// Sets curNum to 1 + 24 = 25 before clamping. In year 3 it lands on 24, and from year 4 (bound
    /// 30) it stays at 25.
    /// </summary>
    public void MaxClickEvent()
    {
        curNum = 1;
        NumClickEvent(24);
    }

    /// <summary>
    /// Adds nType as a step and clamps the result to [1, GetMaxZhaoPinTime()]; for example, curNum
    /// 24 with step 5 in year 3 stays 24. zhaopininfo must already be set, because UpdateDes reads
    /// it.
    /// </summary>
    public void NumClickEvent(int nType)
    {
        curNum = curNum + nType;
        curNum = Mathf.Max(curNum, 1);
        curNum = Mathf.Min(curNum, GetMaxZhaoPinTime());
        curNumText.text = curNum.ToString();

        UpdateDes();
    }

    /// <summary>
    /// Acts as a radio group: it turns on only the toggle at index type and stores that index as
    /// the PeopleType, so toggle order must match the enum order. An out-of-range type turns every
    /// toggle off and leaves ZhaoPinPeoType unchanged.
    /// </summary>
    public void ZhiWeiToggleClick(int type)
    {
        for (int i = 0; i < zhiweiToggle.Length; ++i)
        {
            if (i == type)
            {
                zhiweiToggle[i].isOn = true;
                zhaopininfo.ZhaoPinPeoType = (PeopleType)i;
            }
            else
            {
                zhiweiToggle[i].isOn = false;
            }
        }
    }

    /// <summary>
    /// Same radio behaviour for the five xueli toggles, with the index stored as the minimum
    /// XueLiType.
    /// </summary>
    public void XueLiToggleClick(int type)
    {
        for (int i = 0; i < xueliToggle.Length; ++i)
        {
            if (i == type)
            {
                xueliToggle[i].isOn = true;
                zhaopininfo.ZhaoPinXuiLiMin = (XueLiType)i;
            }
            else
            {
                xueliToggle[i].isOn = false;
            }
        }
    }

    void Start()
    {
        inputfield_wagesMin.onEndEdit.AddListener(Wages_minEndValue);
        inputfield_wagesMax.onEndEdit.AddListener(Wages_MaxEndValue);
    }

    /// <summary>
    /// Empty input leaves the field empty, which BtnClickEvent rejects. Any number is raised to at
    /// least 1, so "0" or "-5" become "1", and "0500" is rewritten as "500".
    /// </summary>
    public void Wages_minEndValue(string inp)
    {
        if (inp == string.Empty)
        {
            inputfield_wagesMin.text = string.Empty;
            return;
        }

        int value = int.Parse(inp);
        value = Mathf.Max(1, value);
        inputfield_wagesMin.text = value.ToString();
    }

    public void Wages_MaxEndValue(string inp)
    {
        if (inp == string.Empty)
        {
            inputfield_wagesMax.text = string.Empty;
            return;
        }
        int value = int.Parse(inp);
        value = Mathf.Max(1, value);
        inputfield_wagesMax.text = value.ToString();
    }

    /// <summary>
    /// Per-run duration from the info times curNum, e.g. 5 per run with curNum 3 gives 15.
    /// </summary>
    public int GetZhaoPinTime()
    {
        int d = zhaopininfo.GetContinueTime();
        int t = d * curNum;
        return t;
    }

    /// <summary>
    /// Scales the per-run cost by curNum and by a factor from GlobaleData.LinearFunc that is
    /// floored at 0.70, then truncates the product to int. For example, a per-run cost of 1000,
    /// curNum 3 and a factor below 0.70 give 1000 * 3 * 0.70 = 2100.
    /// </summary>
    public int GetZhaoPinCost()
    {
        int c1 = zhaopininfo.GetCost();

        float cost_p = 0.70f;
        float v1 = GlobaleData.LinearFunc(1.0f, 70.0f, 1.0f, cost_p, curNum);
        v1 = Mathf.Max(v1, cost_p);
        float c2 = (c1 * curNum *  v1);
        return (int)(c2);
    }

    /// <summary>
    /// The lietou type shows the raw GetCost() value with text 49 instead of the scaled cost with
    /// text 48. This matches BtnClickEvent, which charges nothing up front for that type.
    /// </summary>
    public void UpdateDes()
    {
        int totalTime = GetZhaoPinTime();
        int c2 = GetZhaoPinCost();

        if (zhaopininfo.ZhaoPinType == ZhaoPingType.ZhaoPingType_lietou)
        {
            string rs2 = string.Format(LgManager.GetLgById(49), totalTime, zhaopininfo.GetCost());
            desText.text = rs2;
        } else
        {
            string rs2 = string.Format(LgManager.GetLgById(48), totalTime, LgManager.GetMoneyStr(c2));
            desText.text = rs2;
        }
       
    }

    /// <summary>
    /// zhaopininfo must be assigned before NumClickEvent(0), which resets the count display and
    /// calls UpdateDes. Any type, wages or xueli the caller put in info are then overwritten with
    /// fixed defaults.
    /// </summary>
    public void Show(ZhaoPinInfo info, ZhaoPinSetUIDelegate callback)
    {
        zhaopininfo = info;
        zhaopininfoCallBack = callback;
        curNum = 1;
        NumClickEvent(0);

        titleText.text = zhaopininfo.GetName();
        moneyText.text = Game.GameDataManager.GetTotalHotelMoneyStr();

        zhaopininfo.ZhaoPinPeoType = PeopleType.chengxu;
        zhaopininfo.ZhaoPinWagesMin = 4000;
        zhaopininfo.ZhaoPinWagesMax = 8000;
        zhaopininfo.ZhaoPinXuiLiMin = XueLiType.XueLi_gaozhong;

        UpdateInfo();
        Show();
    }

    /// <summary>
    /// Syncs the toggles through the click methods, which also write the selection back into
    /// zhaopininfo. The max wage field is cleared while ZhaoPinWagesMax keeps 8000, so the player
    /// has to type a maximum before confirming.
    /// </summary>
    void UpdateInfo()
    {
        ZhiWeiToggleClick((int)zhaopininfo.ZhaoPinPeoType);
        XueLiToggleClick((int)zhaopininfo.ZhaoPinXuiLiMin);

        inputfield_wagesMin.text = zhaopininfo.ZhaoPinWagesMin.ToString();
        inputfield_wagesMax.text = string.Empty;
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
    /// nType 1 only closes the panel. Any other value needs both wage fields and stores them in
    /// order (entering 9000 and 5000 stores min 5000, max 9000), then charges GetZhaoPinCost, or 0
    /// for lietou. If DeductMoney fails the panel stays open and nothing starts. On success the
    /// callback gets nType before the panel hides.
    /// </summary>
    public void BtnClickEvent(int nType)
    {
        if (nType == 1)
        {
            Hide();
            return;
        }
        if (inputfield_wagesMin.text == string.Empty || inputfield_wagesMax.text == string.Empty)
        {
            Game.Instance.LogTextUI.Show(LgManager.GetLgById(50), LogType.LogType_error);
            return;
        }
        int min = int.Parse(inputfield_wagesMin.text);
        int max = int.Parse(inputfield_wagesMax.text);
        zhaopininfo.ZhaoPinWagesMin = Mathf.Min(min, max);
        zhaopininfo.ZhaoPinWagesMax = Mathf.Max(min, max);

        long zhaopinCost = GetZhaoPinCost();
        if (zhaopininfo.ZhaoPinType == ZhaoPingType.ZhaoPingType_lietou)
        {
            zhaopinCost = 0;
        } 
        

        bool b = Game.GameDataManager.DeductMoney(zhaopinCost);
        if (b)
        {
            string str = string.Format(LgManager.GetLgById(47), zhaopininfo.GetName());
            Game.Instance.LogTextUI.Show(str, LogType.LogType_good);
            Game.GameDataManager.AddReport(str);

            Game.GameDataManager.ZhaoPinManager.BeginZhaoPin(zhaopininfo, curNum);
            
        }
        else
        {
            Game.Instance.LogTextUI.Show(LgManager.GetLgById(46), LogType.LogType_error);
            return;
        }


        if (zhaopininfoCallBack != null)
        {
            zhaopininfoCallBack(nType, zhaopininfo);
        }
        Hide();
    }
}
