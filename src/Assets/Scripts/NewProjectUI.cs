/*
 * Form for creating a project: a name field, a type dropdown and three sliders whose values are
 * kept in artWeight, codeWeight and adsWeight. Start sets the slider ranges, fills the dropdown
 * and attaches listeners. Each listener stores its value and calls UpdateInfo, which writes the
 * fields back into the controls and refreshes the labels from GlobaleData.GetGameResultInfo.
 * BtnClickEvent either closes the form or builds a Projectinfo through GameDataManager.
 * Show(callback) stores the delegate that may receive the new project.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewProjectUI : MonoBehaviour, IUIManager
{
    [SerializeField]
    private InputField inputfieldName;

    [SerializeField]
    private Dropdown dropdown;

    [SerializeField]
    private Slider meishuSlider;

    [SerializeField]
    private Text meishuText;

    [SerializeField]
    private Text meishuDiffText;

    [SerializeField]
    private Slider chengxuSlider;

    [SerializeField]
    private Text chengxuText;

    [SerializeField]
    private Text chengxuDiffText;

    [SerializeField]
    private Slider adsSlider;

    [SerializeField]
    private Text adsText;

    [SerializeField]
    private Text moneyText;

    [SerializeField]
    private Text infotext;

    private NewProjectDelegate onCallBack;
    private string strName;
    private ProjectType proType;
    private int artWeight;
    private int codeWeight;
    private int adsWeight;

    /// <summary>
    /// Read when the component is created; Start applies them as the bounds of the meishu and
    /// chengxu sliders, while the ads slider starts at 0.
    /// </summary>
    private int minValue = GlobaleData.WeightMin();
    private int maxValue = GlobaleData.WeightMax();

    /// <summary>
    /// Resets only the three weights, to 20, 10 and 100; the name and type keep their last values
    /// across openings.
    /// </summary>
    public void Show(NewProjectDelegate callback)
    {
        this.onCallBack = callback;
        this.artWeight = 20;
        this.codeWeight = 10;
        this.adsWeight = 100;
        UpdateInfo();
        Show();
    }

    void Start()
    {
        inputfieldName.onEndEdit.AddListener(this.EditNameEnd);

        meishuSlider.minValue = minValue;
        meishuSlider.maxValue = maxValue;

        chengxuSlider.minValue = minValue;
        chengxuSlider.maxValue = maxValue;

        adsSlider.minValue = 0;
        adsSlider.maxValue = maxValue;

        meishuSlider.onValueChanged.AddListener(MeiShuChang);
        chengxuSlider.onValueChanged.AddListener(ChengXuChang);
        adsSlider.onValueChanged.AddListener(AdsChang);

        this.strName = string.Empty;
        this.proType = ProjectType.xiuxian;
        this.artWeight = 20;
        this.codeWeight = 10;
        this.adsWeight = 100;

        //init types
        dropdown.options.Clear();
        // Adds one option per enum value from 0 up to ProjectType_count, so an option index equals
        // the ProjectType value that DropDownSelResult casts back.
        for (int i = 0; i < (int)ProjectType.ProjectType_count; i++)
        {
            Dropdown.OptionData item = new Dropdown.OptionData();
            item.text = LgManager.GetGameTypeInfoLg((ProjectType)i);
            dropdown.options.Add(item);
        }
        dropdown.captionText.text = LgManager.GetGameTypeInfoLg(proType);

        dropdown.onValueChanged.AddListener(DropDownSelResult);
        // Set after the listener is attached, so when it differs from the current index,
        // DropDownSelResult runs and proType and the labels follow the selection.
        dropdown.value = (int)ProjectType.zuanshi;
    }

    public void MeiShuChang(float value)
    {
        // The cast drops the fraction, e.g. 37.8 becomes 37.
        this.artWeight = (int)value;
        UpdateInfo();
    }

    public void ChengXuChang(float value)
    {
        this.codeWeight = (int)value;
        UpdateInfo();
    }

    public void AdsChang(float value)
    {
        adsWeight = (int)value;
        UpdateInfo();
    }

    void DropDownSelResult(int value)
    {
        proType = (ProjectType)value;
        UpdateInfo();
    }

    public void EditNameEnd(string inp)
    {
        // Input is passed through GetNewReplaceStr before it is stored and written back into the
        // field.
        strName = GlobaleData.GetNewReplaceStr(inp);

        UpdateInfo();
    }

    public void RandomName()
    {
        strName = LgManager.RandomProjectName();

        UpdateInfo();
    }

    /// <summary>
    /// Rewrites all controls from the fields. A slider raises its change event only when its value
    /// actually changes, so the listener round trip ends after at most one extra pass.
    /// </summary>
    private void UpdateInfo()
    {
        inputfieldName.text = strName;
        meishuSlider.value = artWeight;
        chengxuSlider.value = codeWeight;
        adsSlider.value = adsWeight;

        meishuText.text = LgManager.GetCurAndMax2(artWeight, maxValue);
        chengxuText.text = LgManager.GetCurAndMax2(codeWeight, maxValue);
        adsText.text = LgManager.GetCurAndMax2(adsWeight, maxValue);

        string des = LgManager.GetLgById(24);

        GameResultInfo resultInfo = GlobaleData.GetGameResultInfo(proType, this.artWeight, this.codeWeight, this.adsWeight);


        int artDiff = resultInfo.artDiff;
        meishuDiffText.text = string.Format(des, LgManager.GetLgById(152), artDiff);
        int codeDiff = resultInfo.codeDiff;
        chengxuDiffText.text = string.Format(des, LgManager.GetLgById(152), codeDiff);


        moneyText.text = Game.GameDataManager.GetTotalHotelMoneyStr();

        // Shows the raw figures from GetGameResultInfo for the current type and weights.
        infotext.text = string.Format("adsincome={0},eneryMoney={1},artlove={2},codelove={3}", resultInfo.adsIncome,resultInfo.moneyrate, resultInfo.artLove, resultInfo.codeLove);
    }

    /// <summary>
    /// 按钮点击事件
    /// </summary>
    /// <param name="nType"></param>
    public void BtnClickEvent(int nType)
    {
        // 1 closes the form; any other value tries to create the project.
        if (nType == 1)
        {
            this.Hide();
        }
        else
        {
            // An empty name shows error text 104 and keeps the form open.
            if (inputfieldName.text == string.Empty)
            {
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(104), LogType.LogType_error);
                return;
            }

            // Name, type and the first two weights are re-read from the controls; adsWeight is
            // taken from the field as AdsChang last set it.
            this.strName = inputfieldName.text;
            this.proType = (ProjectType)dropdown.value;
            this.artWeight = (int)meishuSlider.value;
            this.codeWeight = (int)chengxuSlider.value;

            // The id comes from GetNewProjectInfoNum and goes to CreateNewProjectInfo before the
            // fields are filled and AddNewProjectInfo is called.
            int id = Game.GameDataManager.GetNewProjectInfoNum();
            Projectinfo info = Game.GameDataManager.CreateNewProjectInfo(id);
            info.Name = this.strName;
            info.ProjectType = this.proType;
            info.ArtWeight = this.artWeight;
            info.CodeWeight = this.codeWeight;
            info.AdsWidget = adsWeight;
            bool isSuccess = Game.GameDataManager.AddNewProjectInfo(info);
            if (isSuccess == false)
            {
                string str1 = LgManager.GetLgById(106);
                string str2 = string.Format(str1, LgManager.GetProjectName(info));
                Game.Instance.LogTextUI.Show(str2, LogType.LogType_good);

                Game.GameDataManager.AddReport(str2);

                this.onCallBack(info);
            }

            this.Hide();
        }
    }

    /// <summary>
    /// Activated and then hidden, so the panel starts closed.
    /// </summary>
    public void Init()
    {
        transform.gameObject.SetActive(true);
        Hide();
    }

    public void Show()
    {
        transform.gameObject.SetActive(true);
        transform.SetAsLastSibling();
    }

    public void Hide()
    {
        transform.gameObject.SetActive(false);
    }
}
