/*
 * Drives the start screen. Init shows the version text and resets the guide counter. Begin runs a
 * multi-page guide through the shared PopBox, then Begin2 asks for a name through InputUI, and
 * BeginEvent starts the game with that name. Load opens the save panel, and GameClick opens a
 * store page chosen by platform. The guide counter is shared state: once it reaches maxGuideStep
 * it stays there, so later Begin calls skip the guide until Init sets it back to 0.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MainUI : MonoBehaviour, IUIManager
{
    private Button loadBtn;

    private int curGuideStep;

    /// <summary>
    /// Number of guide pages; with 4, text ids 259 to 262 are shown.
    /// </summary>
    private int maxGuideStep = 4;

    public void Init()
    {
        loadBtn = transform.Find("load").GetComponent<Button>();
        Text version = transform.Find("version").GetComponent<Text>();
        version.text = string.Format(LgManager.GetLgById(244), GlobaleData.GetGameVersion());

        curGuideStep = 0;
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

    void Start()
    {
    }

    void Update()
    {
    }

    private void NoviceGuide(int step)
    {
        PopBoxInfo info = new PopBoxInfo(string.Empty);

        info.title = LgManager.GetLgById(263);
        // The page text id grows with step: step 0 reads 259 and step 3 reads 262.
        info.des = LgManager.GetLgById(259 + step);
        info.btnTitle[0] = LgManager.GetLgById(264);
        info.isShowMoney = false;
        info.isReport = false;
        info.onClickEvent = NoviceGuideClick;

        Game.Instance.PopBox.Show(info);
    }

    /// <summary>
    /// The popup calls this on each button press. It returns 1 while another page follows. After
    /// the press on the last page (step 3), curGuideStep becomes 4, equal to maxGuideStep, so it
    /// hides the popup, opens the name input and returns 0.
    /// </summary>
    private int NoviceGuideClick(int type)
    {
        curGuideStep++;
        if (curGuideStep < maxGuideStep)
        {
            NoviceGuide(curGuideStep);
        }
        else
        {
            Game.Instance.PopBox.Hide();
            this.Begin2();
            return 0;
        }

        return 1;
    }



    public void Begin()
    {
        AdsManager.Instance.Ready();

        if (curGuideStep == 0)
        {
            curGuideStep = 0;
            NoviceGuide(curGuideStep);
        }
        else
        {
            this.Begin2();
        }
    }

    public void Begin2()
    {
        InputInfo inputInfo;
        inputInfo = new InputInfo();

        inputInfo.titleStr = string.Empty;
        inputInfo.desStr = string.Empty;
        inputInfo.defaultStr = string.Empty;
        inputInfo.type = 0;
        inputInfo.onCallback = this.BeginEvent;
        Game.Instance.InputUI.Show(inputInfo);
    }

    private int BeginEvent(int type, string inputStr)
    {
        // Only callback type 0 starts a game; any other type just returns 0.
        if (type == 0)
        {
            // The typed name plus the text of id 4 forms the hotel name used only in the report;
            // BeginGame receives the raw input.
            string hotelName = string.Format("{0}{1}", inputStr, LgManager.GetLgById(4));
            string reportStr = string.Format(LgManager.GetLgById(241), hotelName);
            Game.GameDataManager.AddReport(reportStr);

            Game.Instance.BeginGame(inputStr);
        }

        return 0;
    }

    public void Load()
    {
        AdsManager.Instance.Ready();

        Game.Instance.SaveFileUI.Show(SaveType.fetchFile);
    }

    public void GameClick()
    {
        string url = GlobaleData.platform_tapTap;

        // Ios and haouyou get their own links; Tap, 4399 and any other platform use the tapTap
        // link.
        MyPlatformType type = Game.Instance.PlatformType;
        if (type == MyPlatformType.Platform_Ios)
        {
            url = GlobaleData.platform_AppStore;
        }
        else if (type == MyPlatformType.Platform_Tap)
        {
            url = GlobaleData.platform_tapTap;
        }
        else if (type == MyPlatformType.Platform_haouyou)
        {
            url = GlobaleData.platform_haoyou;
        }
        else if (type == MyPlatformType.Platform_4399)
        {
            url = GlobaleData.platform_tapTap;
        }

        Application.OpenURL(url);
    }
}
