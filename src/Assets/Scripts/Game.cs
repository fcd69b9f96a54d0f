/*
 * Acts as the scene's central hub. The single instance is stored in the static Instance, and the
 * GameDataManager and TurnBased components on the same object are exposed statically. Awake sets
 * these up and initialises the data, then every UI panel, and Start shows the main screen.
 * SetGameState swaps which panels are visible and pauses the turns for side screens, while
 * BeginGame and LoadGame reset data and turns before entering play. IsEnterGame and InitPauseState
 * together decide whether ResumePause may restart the turns.
 */
using UnityEngine;

/// <summary>
/// RequireComponent makes Unity add both components, so the GetComponent calls in Awake find them.
/// </summary>
[RequireComponent(typeof(GameDataManager))]
[RequireComponent(typeof(TurnBased))]
public class Game : MonoBehaviour {
    /// <summary>
    /// Assigned in Awake; any read before this object's Awake gets null.
    /// </summary>
    static public Game Instance;
    static public GameDataManager GameDataManager { get; private set;}
    static public TurnBased TurnBased { get; private set;}
    [SerializeField]
    private MainUI mainUI;
    [SerializeField]
    private FuncUI funcUI;
    [SerializeField]
    private YuanGongUI yuangongUI;
    [SerializeField]
    private PopBox popBox;
    [SerializeField]
    private ZhaoPingUI zhaoPingUI;
    [SerializeField]
    private TipsUI tipsUI;
    [SerializeField]
    private LogTextUI logTextUI;
    [SerializeField]
    private MonthSettleUI monthSettleUI;
    [SerializeField]
    private SaveFileUI savefileUI;
    [SerializeField]
    private ChengJiuUI chengjiuUI;
    [SerializeField]
    private SetUI setUI;
    [SerializeField]
    private OtherUI otherUI;
    [SerializeField]
    private PoChanUI pochanUI;
    [SerializeField]
    private InputUI inputUI;
    [SerializeField]
    private ReportUI reportUI;
    [SerializeField]
    private CommonLIstUI commonListUI;
    [SerializeField]
    private ZhaoPinSetUI zhaopinSetUI;
    [SerializeField]
    private NewProjectUI newprojectSetUI;
    [SerializeField]
    private ProjectDetail projectDetailUI;
    [SerializeField]
    private YuanGongDetail yuangongDetailUI;
    [SerializeField]
    private SheBeiUI seibeilUI;
    private GameState gameState;
    public GameState GetGameState()
    {
        return gameState;
    }
    public bool IsEnterGame { 
        get;set;
    }
    /// <summary>
    /// When true, ResumePause leaves the game paused after a menu closes.
    /// </summary>
    public bool InitPauseState { get; set; }
    /// <summary>
    /// Copies TurnBased.IsPause into InitPauseState, so a pause in effect now survives leaving a
    /// menu.
    /// </summary>
    public void UpdateInitPauseState()
    {
        if(TurnBased.IsPause)
        {
            Game.Instance.InitPauseState = true;
        }
        else
        {
            Game.Instance.InitPauseState = false;
        }
    }
    public MyPlatformType PlatformType { get; private set; }
    /// <summary>
    /// Picks a store link by PlatformType; types without a branch use the same link as
    /// Platform_Tap, which Awake sets as the platform.
    /// </summary>
    public void OpenSelfUrl()
    {
        string url = "https://apps.example/tap/game";
        if(PlatformType == MyPlatformType.Platform_Ios)
        {
            url = "https://apps.example/ios/game";
        }
        else if(PlatformType == MyPlatformType.Platform_Tap)
        {
            url = "https://apps.example/tap/game";
        }
        else if(PlatformType == MyPlatformType.Platform_haouyou)
        {
            url = "https://apps.example/hy/game";
        }
        else if(PlatformType == MyPlatformType.Platform_4399)
        {
            url = "http://apps.example/4399/game";
        }
        Application.OpenURL(url);
    }
    /// <summary>
    /// Data is initialised before its achievement part and before the base info is opened, and
    /// TurnBased is fetched before any UI Init runs, so both statics are set before the panels
    /// initialise.
    /// </summary>
    void Awake() {
        IsEnterGame = false;
        PlatformType = MyPlatformType.Platform_Tap;
        Instance = this;
        GameDataManager = GetComponent<GameDataManager>();
        GameDataManager.InitInfo();
        GameDataManager.ChengJiuM.InitInfo();
        GameDataManager.OpenGameBaseInfo();
        TurnBased = GetComponent<TurnBased>();
        TurnBased.InitInfo();
        this.MainUI.Init();
        this.FuncUI.Init();
        this.YuanGongUI.Init();
        this.PopBox.Init();
        this.ZhaoPingUI.Init();
        this.tipsUI.Init();
        this.LogTextUI.Init();
        this.MonthSettleUI.Init();
        this.SaveFileUI.Init();
        this.ChengJiuUI.Init();
        this.SetUI.Init();
        this.OtherUI.Init();
        this.PoChanUI.Init();
        this.InputUI.Init();
        this.ReportUI.Init();
        this.CommonLIstUI.Init();
        this.ZhaoPinSetUI.Init();
        this.NewProjectUI.Init();
        this.ProjectDetail.Init();
        this.YuanGongDetail.Init();
        this.SheBeiUI.Init();
    }
    /// <summary>
    /// GameState_funcUI returns to play and may unpause through ResumePause; each side screen
    /// pauses TurnBased. States without a case change nothing.
    /// </summary>
    public void SetGameState(GameState state)
    {
        switch(state)
        {
            case GameState.GameState_mainUI:
            {
                MainUI.Show();
                FuncUI.Hide();
                this.YuanGongUI.Hide();
                this.SheBeiUI.Hide();
                PopBox.Hide();
                this.InputUI.Hide();
                this.PoChanUI.Hide();
                this.SetUI.Hide();
                this.OtherUI.Hide();
                // Leaving play: with IsEnterGame false, ResumePause will not unpause until a game
                // is begun or loaded again.
                IsEnterGame = false;
            }
            break;
            case GameState.GameState_funcUI:
            {
                MainUI.Hide();
                FuncUI.Show();
                this.YuanGongUI.Hide();
                this.SheBeiUI.Hide();
                this.ChengJiuUI.Hide();
                this.SetUI.Hide();
                ResumePause();
            }
            break;
            case GameState.GameState_yuanGongUI:
            {
                MainUI.Hide();
                this.YuanGongUI.Show();
                this.SheBeiUI.Hide();
                this.ChengJiuUI.Hide();
                this.SetUI.Hide();
                TurnBased.IsPause = true;
            }
            break;

            case GameState.GameState_gaikuangUI:
            {
                MainUI.Hide();
                this.YuanGongUI.Hide();
                this.SheBeiUI.Show();
                this.ChengJiuUI.Hide();
                this.SetUI.Hide();
                TurnBased.IsPause = true;
            }
            break;
            case GameState.GameState_chengJiuUI:
            {
                MainUI.Hide();
                this.YuanGongUI.Hide();
                this.SheBeiUI.Hide();
                this.ChengJiuUI.Show();
                this.SetUI.Hide();
                TurnBased.IsPause = true;
            }
            break;
            case GameState.GameState_settUI:
            {
                MainUI.Hide();
                this.YuanGongUI.Hide();
                this.SheBeiUI.Hide();
                this.ChengJiuUI.Hide();
                this.SetUI.Show();
                TurnBased.IsPause = true;
            }
            break;

        }
    }

    /// <summary>
    /// Pauses first, then resets the data, then shows the main screen.
    /// </summary>
    public void BackToMainUI()
    {
        TurnBased.IsPause = true;
        GameDataManager.Reset();
        SetGameState(GameState.GameState_mainUI);
    }
    public MainUI MainUI
    {
        get
        {
            return mainUI;
        }
    }
    public FuncUI FuncUI
    {
        get
        {
            return funcUI;
        }

    }
    public YuanGongUI YuanGongUI
    {
        get
        {
            return yuangongUI;
        }
    }
    public PopBox PopBox
    {
        get
        {
            return popBox;
        }
    }

    public ZhaoPingUI ZhaoPingUI
    {
        get
        {
            return zhaoPingUI;
        }
    }
    public TipsUI TipsUI
    {
        get
        {
            return tipsUI;
        }
    }
    public LogTextUI LogTextUI
    {
        get
        {
            return logTextUI;
        }
    }

    public MonthSettleUI MonthSettleUI
    {
        get
        {
            return monthSettleUI;
        }
    }

    public SaveFileUI SaveFileUI
    {
        get
        {
            return savefileUI;
        }
    }

    public ChengJiuUI ChengJiuUI
    {
        get
        {
            return chengjiuUI;
        }
    }

    public SetUI SetUI
    {
        get
        {
            return setUI;
        }
    }

    public OtherUI OtherUI
    {
        get
        {
            return otherUI;
        }
    }

    public PoChanUI PoChanUI
    {
        get
        {
            return pochanUI;
        }
    }

    public InputUI InputUI
    {
        get
        {
            return inputUI;
        }
    }

    public ReportUI ReportUI
    {
        get
        {
            return reportUI;
        }
    }
    public CommonLIstUI CommonLIstUI
    {
        get
        {
            return commonListUI;
        }
    }

    public ZhaoPinSetUI ZhaoPinSetUI
    {
        get
        {
            return zhaopinSetUI;
        }
    }

    public NewProjectUI NewProjectUI
    {
        get
        {
            return newprojectSetUI;
        }
    }

    public ProjectDetail ProjectDetail
    {
        get
        {
            return projectDetailUI;
        }
    }
    public YuanGongDetail YuanGongDetail
    {
        get
        {
            return yuangongDetailUI;
        }
    }
    public SheBeiUI SheBeiUI
    {
        get
        {
            return seibeilUI;
        }
    }
    /// <summary>
    /// Settles the data first, so FuncUI's time, project list and recruit count show the settled
    /// state.
    /// </summary>
    public void DailySettlement()
    {
        GameDataManager.DailySettlement();
        FuncUI.UpdateTime();
        FuncUI.UpdateProjectInfoList();
        this.funcUI.UpdateZhaoPinNum();
    }
    /// <summary>
    /// Advances TurnBased before GameDataManager, then refreshes the date shown.
    /// </summary>
    public void NextDay()
    {
        TurnBased.NextDay();
        GameDataManager.NextDay();
        FuncUI.UpdateTime();
    }
    public void PauseDay()
    {
        FuncUI.UpdateTime();
    }
    void Start () {
        SetGameState(GameState.GameState_mainUI);
	}
    public void GamesUrl()
    {
        Application.OpenURL("https://apps.example/developer/games");
    }


    void Update () {
		
	}
    public void UpdateHotelShowInfo()
    {
        FuncUI.UpdateHotelInfo();
    }
    /// <summary>
    /// Unpauses only while in play and only when InitPauseState is false; otherwise the pause
    /// stays.
    /// </summary>
    public void ResumePause()
    {
        if(IsEnterGame)
        {
            if(InitPauseState == false)
            {
                TurnBased.IsPause = false;
            }
        }
    }

    /// <summary>
    /// IsEnterGame stays false while data and turns reset, so the ResumePause call inside
    /// SetGameState(funcUI) does nothing. InitPauseState then set to true keeps the game paused
    /// through later menu changes.
    /// </summary>
    public void BeginGame(string hotelName)
    {
        IsEnterGame = false;
        GameDataManager.NewGame(hotelName);
        TurnBased.Reset();
       SetGameState(GameState.GameState_funcUI);
        FuncUI.UpdateTime();
        InitPauseState = true;
        IsEnterGame = true;
    }

    /// <summary>
    /// Follows the same order as BeginGame but also pauses explicitly. A save whose day equals
    /// GlobaleData.MonthNum additionally switches on SetIsUseZhanZhu in FuncUI.
    /// </summary>
    public void LoadGame(int index)
    {
        IsEnterGame = false;
        GameDataManager.OpenFile(index);
        if(GameDataManager.GetTimeInfo().day == GlobaleData.MonthNum)
        {
            this.FuncUI.SetIsUseZhanZhu(true);
        }
        TurnBased.Reset();
        SetGameState(GameState.GameState_funcUI);
        FuncUI.UpdateTime();
        TurnBased.IsPause = true;
        InitPauseState = true;
        IsEnterGame = true;
    }
    public void ShowPopBoxUI()
    {
        PopBoxInfo info = new PopBoxInfo(string.Empty);
        info.title = "Title 001";
        info.des = "dskdbscbdscsdcjksdjbcsdibcdjksbcsdkcbdskjcsdc";
        info.btnTitle[0] = "ok";
        info.btnTitle[1] = "cancel";
        info.onClickEvent = BoxCallBack;
        this.PopBox.Show(info);
    }
    /// <summary>
    /// Any button of that box unpauses the turns.
    /// </summary>
    private int BoxCallBack(int type)
    {
        TurnBased.IsPause = false;
        return 0;
    }
   
}
